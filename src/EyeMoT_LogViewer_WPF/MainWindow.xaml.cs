/*
 * Loads gaze samples from a CSV file, draws them as a gaze plot over a computed background, and
 * saves the plot as PNG, BMP and CSV. Open parses the size, radius and font settings, then fills
 * CSV_DataXY, which the save handlers read along with gazeplot.gazeplot_bitmap. Both save handlers
 * do nothing until an Open has loaded at least one sample.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using EyeMoT_GameViewer;

namespace EyeMoT_LogViewer_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private FileIO fileIO = new FileIO();
        private Background background = new Background();
        private Gazeplot gazeplot = new Gazeplot();

        /// <summary>
        /// One row per sample, holding X in column 0 and Y in column 1; it stays null until Open
        /// reads a valid sample.
        /// </summary>
        private int[,] CSV_DataXY;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            int width, height, radius, font_size;
            // All four settings are checked before the file dialog opens, so a bad value stops the
            // handler before any file is read.
            if (!int.TryParse(WidthBox.Text, out width) || !int.TryParse(HeightBox.Text, out height) || !int.TryParse(RadiusBox.Text, out radius) || !int.TryParse(FontSizeBox.Text, out font_size))
            {
                MessageBox.Show("Width, Height, Radius and Font size must be whole numbers.");
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "CSV|*.csv|All files|*.*";
            if (dialog.ShowDialog() != true) return;

            List<int> data_xy = new List<int>();
            foreach (string line in FileIO.FileRead(new StreamReader(dialog.FileName)))
            {
                string[] fields = line.Split(',');
                int x, y;
                // Rows with fewer than two fields, or whose first two fields are not integers, are
                // skipped, so a header "X,Y" is dropped and "120,340,7" yields the sample
                // (120,340).
                if (fields.Length >= 2 && int.TryParse(fields[0], out x) && int.TryParse(fields[1], out y))
                {
                    data_xy.Add(x);
                    data_xy.Add(y);
                }
            }
            if (data_xy.Count == 0)
            {
                MessageBox.Show("No gaze sample (X,Y in pixels) in " + dialog.FileName);
                return;
            }

            // Samples are always added as pairs, so the count is even; six values give three rows.
            int DataCount = data_xy.Count / 2;
            CSV_DataXY = new int[DataCount, 2];
            for (int i = 0; i < DataCount; i++)
            {
                CSV_DataXY[i, 0] = data_xy[i * 2];
                CSV_DataXY[i, 1] = data_xy[i * 2 + 1];
            }
            int[] Resolution = { width, height };

            // The background is computed first because its bitmap is passed into the gaze plot.
            background.Calc(Resolution);
            gazeplot.Calc(null, null, null, CSV_DataXY, Resolution, 0, DataCount, radius, true, null, background.background_bitmap, font_size);
            PlotImage.Source = gazeplot.gazeplot_bitmap;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (CSV_DataXY == null) return;

            // All three outputs share this one timestamp, so their names match.
            string DateTimeNow = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            WriteableBitmap bitmap = new WriteableBitmap(gazeplot.gazeplot_bitmap);
            fileIO.SaveImage_png(bitmap, "log/" + DateTimeNow + ".png");
            fileIO.SaveImage_bmp(bitmap, DateTimeNow + ".bmp");

            List<string> data_set = new List<string>();
            for (int i = 0; i < CSV_DataXY.GetLength(0); i++)
            {
                data_set.Add(CSV_DataXY[i, 0] + "," + CSV_DataXY[i, 1] + "\n");
            }
            FileIO.FileWrite(data_set, DateTimeNow);
        }

        private void SaveAs_Click(object sender, RoutedEventArgs e)
        {
            if (CSV_DataXY == null) return;

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "PNG|*.png|BMP|*.bmp";
            if (dialog.ShowDialog() != true) return;

            WriteableBitmap bitmap = new WriteableBitmap(gazeplot.gazeplot_bitmap);
            // The extension is lowercased, so ".BMP" also saves as BMP; any other extension, or
            // none, saves as PNG.
            if (Path.GetExtension(dialog.FileName).ToLower() == ".bmp")
            {
                fileIO.SaveasImage_bmp(bitmap, dialog.FileName);
            }
            else
            {
                fileIO.SaveasImage_png(bitmap, dialog.FileName);
            }
        }
    }
}
