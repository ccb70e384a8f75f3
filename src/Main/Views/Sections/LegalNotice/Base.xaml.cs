/*
 * Shows the legal notice as a document in a web view hosted in this section's content control.
 * Dispose releases the web view once and drops the template reference. DuplicateStateful builds a
 * fresh instance with its own web view instead of sharing this one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Models.Views;
using UserControl = System.Windows.Controls.UserControl;

namespace IxviDor.Main.Views.Sections.LegalNotice;

public partial class Base : AbstractSection, IDisposable
{
    private readonly WebView2 _webView;
    private bool _isDisposed;
    private WebView2Template? _template;

    public Base()
    {
        InitializeComponent();
        // Each instance builds its own web view over the one shared legal notice template.
        _template = WebView2TemplatePdfView.BuildLegalNotice();
        _webView = new WebView2(_template);
        ContentControl.Content = _webView;
    }

    public override AbstractSection DuplicateStateful()
    {
        return new Base();
    }

    public void Dispose()
    {
        // Repeated calls return here, so the web view is disposed only once.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _webView?.Dispose();
        _template = null;
    }
}
