// Stand-in for the PdfSharp.Xps library (an XPS-to-PDF converter), which no registry serves. It holds only the
// member the program calls, XpsConverter.Convert(XpsDocument, string, int): each page of the chosen document is
// rendered to a bitmap by WPF, and PDFsharp writes the bitmaps as the pages of the PDF, one page each, at the
// page's own size. The text of the PDF is therefore not selectable.
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>
        /// Pages are rendered at this resolution (WPF measures in 1/96 inch, PDF in 1/72 inch).
        /// </summary>
        private const double Dpi = 192;

        /// <summary>
        /// Writes the document at docIndex of the XPS file's document sequence to pdfFilename.
        /// </summary>
        public static void Convert(XpsDocument xpsDocument, string pdfFilename, int docIndex)
        {
            var document = xpsDocument.GetFixedDocumentSequence().References[docIndex].GetDocument(false);
            var paginator = document.DocumentPaginator;
            using var pdf = new PdfDocument();
            for (var i = 0; i < paginator.PageCount; i++)
            {
                var page = paginator.GetPage(i);
                var bitmap = new RenderTargetBitmap((int)(page.Size.Width * Dpi / 96), (int)(page.Size.Height * Dpi / 96),
                    Dpi, Dpi, PixelFormats.Pbgra32);
                bitmap.Render(page.Visual);
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using var stream = new MemoryStream();
                encoder.Save(stream);
                stream.Position = 0;

                var pdfPage = pdf.AddPage();
                pdfPage.Width = XUnit.FromPoint(page.Size.Width * 72 / 96);
                pdfPage.Height = XUnit.FromPoint(page.Size.Height * 72 / 96);
                using var graphics = XGraphics.FromPdfPage(pdfPage);
                using var image = XImage.FromStream(stream);
                graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
            }

            pdf.Save(pdfFilename);
        }
    }
}
