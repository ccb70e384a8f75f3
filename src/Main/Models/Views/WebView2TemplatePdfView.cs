/*
 * Supplies one shared legal-notice template with the PDF embedded as a base64 data URI under
 * BASE64DATA. Lazy builds it on the first request, so the PDF is read and encoded once and every
 * caller gets the same instance.
 */
using System;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Main.Models.Views;

public static class WebView2TemplatePdfView
{
    private static readonly Lazy<WebView2Template> _legalNotice = new(InitializeLegalNotice);

    private static WebView2Template InitializeLegalNotice()
    {
        var pdfFile = new Uri("pack://application:,,,/Assets/LegalNotice.pdf");

        var template = new WebView2Template(
            new Uri("pack://application:,,,/Assets/WebViews/PdfView/index.html"));

        template.AddReplacement("BASE64DATA", PackUri.ReadBase64FileFrom(pdfFile, "application/pdf"));

        return template;
    }

    public static WebView2Template BuildLegalNotice()
    {
        return _legalNotice.Value;
    }
}
