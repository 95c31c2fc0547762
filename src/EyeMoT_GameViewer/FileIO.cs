/*
 * Reads text streams into line lists and writes log data and bitmaps to disk. Each write method
 * creates a relative log folder under the current directory first. Every write method catches its
 * own exceptions and shows them in a message box instead of rethrowing, so callers get no failure
 * signal. The CSV writer appends to its file, while the image writers replace any existing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows;

namespace EyeMoT_GameViewer
{
    class FileIO
    {

        /// <summary>
        /// Collects every line until the end of the stream. The using block disposes the caller's
        /// reader, so it cannot be read again afterwards.
        /// </summary>
        public static List<string> FileRead(StreamReader st)
        {
            List<string> data_set = new List<string>();

            using (StreamReader sr = st)
            {
                while (sr.EndOfStream != true)
                {
                    data_set.Add(sr.ReadLine());
                }
            }
            st.Close();
            return data_set;
        }

        /// <summary>
        /// Appends the strings to log/&lt;DateTimeNow&gt;.csv using Write, not WriteLine, so each
        /// entry must carry its own separators and line breaks. The list is cleared only after the
        /// loop, so an exception during the loop leaves the caller's data in place.
        /// </summary>
        public static void FileWrite(List<string> data_set, string DateTimeNow)
        {
            try
            {
                string _path = @"log";
                DirectoryUtils.SafeCreateDirectory(_path);
                Boolean append = true;
                using (var outputfile = new StreamWriter(@"log/"+ DateTimeNow + ".csv", append))
                {
                    for (var i = 0; i < data_set.Count; i++)
                    {
                        outputfile.Write(data_set[i]);
                    }
                    data_set.Clear();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Saves a BMP inside the log folder. FileMode.Create replaces an existing file of the same
        /// name.
        /// </summary>
        public void SaveImage_bmp(WriteableBitmap bitmap, string fileName)
        {
            try
            {
                string _path = @"log";
                DirectoryUtils.SafeCreateDirectory(_path);
                using (FileStream stream = new FileStream(@"log/"+fileName, FileMode.Create, FileAccess.Write))
                {
                    BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    encoder.Save(stream);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Unlike SaveImage_bmp, fileName is used as the whole path, so the image lands in log only
        /// if the path says so, though the folder is still created.
        /// </summary>
        public void SaveasImage_bmp(WriteableBitmap bitmap, string fileName)
        {
            try
            {
                string _path = @"log";
                DirectoryUtils.SafeCreateDirectory(_path);
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    encoder.Save(stream);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Writes a PNG to fileName as given, not under log, replacing any existing file.
        /// </summary>
        public void SaveImage_png(WriteableBitmap bitmap, string fileName)
        {
            try
            {
                string _path = @"log";
                DirectoryUtils.SafeCreateDirectory(_path);
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    encoder.Save(stream);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }
        public void SaveasImage_png(WriteableBitmap bitmap, string fileName)
        {
            try
            {
                string _path = @"log";
                DirectoryUtils.SafeCreateDirectory(_path);
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    encoder.Save(stream);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }
    }
}
