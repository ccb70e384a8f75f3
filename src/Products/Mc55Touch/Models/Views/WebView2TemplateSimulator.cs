using System;
using IxviDor.Main.Models.Views;

namespace IxviDor.Products.Mc55Touch.Models.Views
{
    /// <summary>
    /// Builds the simulator page template once and hands every caller the same instance. The page
    /// needs no images: it draws the tower from the posted device config.
    /// </summary>
    public static class WebView2TemplateSimulator
    {
        static readonly Lazy<WebView2Template> _lazyTemplate = new Lazy<WebView2Template>(
            () => new WebView2Template(new Uri("pack://application:,,,/Assets/WebViews/Simulator/mc55touch/index.html"))
        );

        public static WebView2Template Build() => _lazyTemplate.Value;
    }
}
