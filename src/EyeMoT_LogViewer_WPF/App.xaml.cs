using System.Windows;

namespace EyeMoT_LogViewer_WPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application { }
}
