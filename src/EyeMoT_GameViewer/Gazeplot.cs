/*
 * Turns a sequence of gaze samples into a numbered scan-path drawing. Runs of samples that each
 * lie closer than radius to their predecessor merge into one fixation at their integer mean. Each
 * fixation is drawn as a circle that grows with its sample count, labelled with its order and
 * joined by a line to the previous fixation. Everything is rendered over the caller's bitmap, so
 * earlier content stays underneath.
 */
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
            int point_x = 0;
            int point_y = 0;
            int point_x_before = 0;
            int point_y_before = 0;
            int sample_count = 0;

            // This shares the caller's bitmap object rather than copying it, so the final render
            // draws onto bitmap_before itself.
            gazeplot_bitmap = bitmap_before;
            Brush brush_ellipse = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 200, 255));
            drawContext = drawVisual.RenderOpen();
            
            // Flat indexing assumes two columns per row, with x at i*2 and y at i*2+1, and at
            // least DataCount rows.
            fixed(int* px= &CSV_DataXY[0, 0])
            {
                // The loop runs to DataCount inclusive. On the last pass it only flushes the
                // pending fixation, and at i == 0 it does nothing.
                for (int i = 0; i <= DataCount; i++)
                {

                    if (i != 0 && i != DataCount && Math.Sqrt((px[i * 2] - px[(i - 1) * 2]) * (px[i * 2] - px[(i - 1) * 2]) + (px[i * 2 + 1] - px[(i - 1) * 2 + 1]) * (px[i * 2 + 1] - px[(i - 1) * 2 + 1])) < radius)
                    {

                        // The first close pair adds both samples, so the count reaches 2. For
                        // example, (100,100), (102,100), (104,100) with radius 5 average to
                        // (102,100) with radius_increase 12, which is drawn at radius 15.
                        if (sample_count == 0)
                        {
                            point_x += px[(i - 1) * 2];
                            point_y += px[(i - 1) * 2 + 1];
                            point_x += px[i * 2];
                            point_y += px[i * 2 + 1];
                            sample_count++;
                        }
                        else
                        {
                            point_x += px[i * 2];
                            point_y += px[i * 2 + 1];
                        }
                        radius_increase++;
                        sample_count++;
                    }

                    else if (i != 0)
                    {
                        // A sample with no close successor is flushed alone at its own position,
                        // at the base size 13.
                        if (sample_count == 0)
                        {
                            point_x = px[(i - 1) * 2];
                            point_y = px[(i - 1) * 2 + 1];
                        }
                        else
                        {
                            point_x /= sample_count;
                            point_y /= sample_count;
                        }

                        if (num != 0)
                        {

                            // Y is flipped against Resolution[1], so sample coordinates have their
                            // origin at the bottom left.
                            drawContext.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 2), new System.Windows.Point(point_x_before, Resolution[1] - point_y_before), new System.Windows.Point(point_x, Resolution[1] - point_y));
                        }
                        drawContext.DrawEllipse(brush_ellipse, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 2), new System.Windows.Point(point_x, Resolution[1] - point_y), radius_increase + 3, radius_increase + 3);
                        // Shifts the label left to roughly centre it. With font_size 20 and num
                        // 12, the offset is 10 * 1.7 = 17, because font_size/2 uses integer
                        // division.
                        drawContext.DrawText(new FormattedText(num.ToString(), CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Verdana"), font_size, Brushes.Black), new System.Windows.Point(point_x - font_size/2* ((num.ToString().Length)-.3), Resolution[1] - point_y - font_size/2));

                        radius_increase = 10;
                        num++;
                        sample_count = 0;
                        point_x_before = point_x;
                        point_y_before = point_y;
                        point_x = 0;
                        point_y = 0;
                    }
                }
            }
            // The drawing context must be closed before Render, or the visual has no committed
            // content.
            drawContext.Close();

            gazeplot_bitmap.Render(drawVisual);
        }
    }
}
