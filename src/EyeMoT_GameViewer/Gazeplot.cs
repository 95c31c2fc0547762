using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Globalization;

namespace EyeMoT_GameViewer
{
    class Gazeplot
    {
        DrawingVisual drawVisual = new DrawingVisual();
        FormattedText formattedText = new FormattedText(
            "",
            CultureInfo.GetCultureInfo("en-us"),
            FlowDirection.LeftToRight,
            new Typeface("Verdana"),
            4,
            Brushes.Black);

        private Brush brush_ellipse;
        private Brush brush_edge;
        private DrawingContext drawContext;

        public RenderTargetBitmap gazeplot_bitmap;
        public unsafe void Calc(float[] Color_a, float[] PointvalueColor, float[,] pointvalue_calc, int[,] CSV_DataXY, int[] Resolution, int before_DataCount, int DataCount, int radius, bool gazeplot_bool, float[,] pointvalue_before, RenderTargetBitmap bitmap_before, int font_size)
        {
            int num = 0;
            int radius_increase = 10;
            int andpoint_before = 0;
            int andpoint_now = 0;
            int andpoint_x_before = 0;
            int andpoint_y_before = 0;
            int sum = 0;

            gazeplot_bitmap = bitmap_before;
            Brush brush_ellipse = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 200, 255));
            drawContext = drawVisual.RenderOpen();
            
            fixed(int* px= &CSV_DataXY[0, 0])
            {
                for (int i = 0; i <= DataCount; i++)
                {

                    if (i != 0 && i != DataCount && Math.Sqrt((px[i * 2] - px[(i - 1) * 2]) * (px[i * 2] - px[(i - 1) * 2]) + (px[i * 2 + 1] - px[(i - 1) * 2 + 1]) * (px[i * 2 + 1] - px[(i - 1) * 2 + 1])) < radius)
                    {

                        if (sum == 0)
                        {
                            andpoint_before += px[(i - 1) * 2];
                            andpoint_now += px[(i - 1) * 2 + 1];
                            andpoint_before += px[i * 2];
                            andpoint_now += px[i * 2 + 1];
                            sum++;
                        }
                        else
                        {
                            andpoint_before += px[i * 2];
                            andpoint_now += px[i * 2 + 1];
                        }
                        radius_increase++;
                        sum++;
                    }

                    else if (i != 0)
                    {
                        if (sum == 0)
                        {
                            andpoint_before = px[(i - 1) * 2];
                            andpoint_now = px[(i - 1) * 2 + 1];
                        }
                        else
                        {
                            andpoint_before /= sum;
                            andpoint_now /= sum;
                        }

                        if (num != 0)
                        {

                            drawContext.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 2), new System.Windows.Point(andpoint_x_before, Resolution[1] - andpoint_y_before), new System.Windows.Point(andpoint_before, Resolution[1] - andpoint_now));
                        }
                        drawContext.DrawEllipse(brush_ellipse, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 2), new System.Windows.Point(andpoint_before, Resolution[1] - andpoint_now), radius_increase + 3, radius_increase + 3);
                        drawContext.DrawText(new FormattedText(num.ToString(), CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Verdana"), font_size, Brushes.Black), new System.Windows.Point(andpoint_before - font_size/2* ((num.ToString().Length)-.3), Resolution[1] - andpoint_now - font_size/2));

                        radius_increase = 10;
                        num++;
                        sum = 0;
                        andpoint_x_before = andpoint_before;
                        andpoint_y_before = andpoint_now;
                        andpoint_before = 0;
                        andpoint_now = 0;
                    }
                }
            }
            drawContext.Close();

            gazeplot_bitmap.Render(drawVisual);
        }
    }
}
