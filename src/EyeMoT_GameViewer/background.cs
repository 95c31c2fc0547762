/*
 * Builds a fresh 96-DPI bitmap at the given resolution filled with light grey, to act as a base
 * layer. Each Calc call replaces the previous bitmap object.
 */
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;

namespace EyeMoT_GameViewer
{
    class Background
    {
        DrawingVisual drawVisual = new DrawingVisual();

        private Brush brush_background;
        private DrawingContext drawContext;

        public RenderTargetBitmap background_bitmap;

        public void Calc(int[] Resolution)
        {
            background_bitmap = new RenderTargetBitmap(Resolution[0], Resolution[1], 96, 96, PixelFormats.Pbgra32);
            
            brush_background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 240, 240, 240));
            drawContext = drawVisual.RenderOpen();
            // The outline uses the fill brush, so the 2-pixel stroke blends into the fill.
            drawContext.DrawRectangle(brush_background, new System.Windows.Media.Pen(brush_background, 2), new System.Windows.Rect(0, 0, Resolution[0], Resolution[1]));
            drawContext.Close();

            background_bitmap.Render(drawVisual);

        }
    }
}
