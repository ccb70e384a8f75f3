/*
 * Shortens a file path to fit a pixel width by cutting characters off the end of the directory
 * part and marking the cut with "...\". The file name is always kept whole.
 */
using System.Windows.Media;
using System.Globalization;
using System.IO;
using System.Linq;

namespace IxviDor.Products.Base.Models.Utilities
{
    public class FormattedPath
    {

        /// <summary>
        /// Trims the filePath to fit in given width
        /// </summary>
        public static string Trim(string filePath, FontFamily fontFamily, double fontSize, double width)
        {
            var filename = Path.GetFileName(filePath);
            var directory = Path.GetDirectoryName(filePath);
            var hasBeenTrimmed = false;
            do
            {
                // Width is measured with the font's first typeface. For C:\Data\file.txt the
                // passes try C:\Data...\file.txt, then C:\Dat...\file.txt, and so on. The first
                // pass already includes the marker, and if it fits, the unchanged path is
                // returned.
                var formattedText = new FormattedText(directory + "...\\" + filename, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, fontFamily.GetTypefaces().First(), fontSize, new SolidColorBrush(Colors.Black));
                if (formattedText.Width < width)
                {
                    if (!hasBeenTrimmed)
                    {
                        return filePath;
                    }

                    return directory + "...\\" + filename;
                }

                hasBeenTrimmed = true;
                directory = directory.Substring(0, Math.Max(0, directory.Length - 1));
            } while (directory.Length != 0);

            // When the directory runs out without a fit, the file name with the marker alone is
            // returned without being measured.
            return "...\\" + filename;
        }
    }
}
