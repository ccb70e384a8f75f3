using System;
using System.IO;
using System.IO.Packaging;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using PdfSharp.Xps;

namespace IxviDor.Main.Models.Configurator.PrintDocument
{
    public class PdfPrinter
    {
        public PdfPrinter(DocumentPaginatorBase paginator)
        {
            this.paginator = paginator;
        }

        private DocumentPaginatorBase paginator;

        public void WriteTo(string targetFilePath)
        {
            // The paginator is first written to an in-memory XPS package and then converted to
            // PDF.
            var package = Package.Open(new MemoryStream(), FileMode.Create);
            var xpsDocument = new XpsDocument(package);
            var writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
            writer.Write(paginator);
            xpsDocument.Close();

            var uri = new Uri("memorystream://print-document.xps");
            // The XpsDocument reading the package finds it by this URI in PackageStore. The URI is
            // registered only for the conversion and removed afterwards, also when it fails.
            PackageStore.AddPackage(uri, package);
            try
            {
                XpsConverter.Convert(new XpsDocument(package, CompressionOption.SuperFast, uri.AbsoluteUri), targetFilePath, 0);
            }
            finally
            {
                PackageStore.RemovePackage(uri);
                package.Close();
            }
        }
    }
}
