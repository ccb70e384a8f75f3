/*
 * Builds, once per process, the HTML template for the simulator view, filling placeholder keys
 * with base64 images read from packed application resources. The first Build call runs Initialize
 * through a Lazy, and every later call returns the same template object. As a result, the
 * SimulatorTheme value read at that first call fixes which model images are embedded for the rest
 * of the run. Each replacement pairs a placeholder name with the image encoded together with its
 * MIME type.
 */
using System;
using System.Windows;
using IxviDor.Main.Models.Utilities;
using IxviDor.Main.Models.Views;

namespace IxviDor.Products.ESign.Models.Views
{
    public static class WebView2TemplateSimulator
    {
        /// <summary>
        /// If Initialize throws, for example because a resource is missing, Lazy keeps that
        /// exception and every later Build rethrows it.
        /// </summary>
        static readonly Lazy<WebView2Template> _lazyTemplate = new Lazy<WebView2Template>(Initialize);

        /// <summary>
        /// Application.Current must be non-null here, since every model file name includes its
        /// SimulatorTheme resource. If that resource is absent, the null-conditional yields null,
        /// which concatenates as empty text, so the V15 key would read V15_model_.jpg.
        /// </summary>
        static private WebView2Template Initialize()
        {
            WebView2Template template = new WebView2Template(new Uri("pack://application:,,,/Assets/WebViews/Simulator/esign/index.html"));

            // Plain model pictures, one per variant: with a theme value X, the V15 key reads
            // V15_model_X.jpg.
            template.AddReplacement("IMG_V15_MODEL", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + ".jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V9_MODEL", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V9_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + ".jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V6_MODEL", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V6_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + ".jpg"), "image/jpeg"));

            // Siren variants add _siren after the theme, for example V9_model_X_siren.jpg.
            template.AddReplacement("IMG_V15_MODEL_SIREN", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren.jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V9_MODEL_SIREN", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V9_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren.jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V6_MODEL_SIREN", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V6_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren.jpg"), "image/jpeg"));

            // White variants add _white after the theme.
            template.AddReplacement("IMG_V15_MODEL_WHITE", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_white.jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V9_MODEL_WHITE", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V9_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_white.jpg"), "image/jpeg"));
            // The V6 white picture is a PNG, as is its siren-white counterpart below, so both are
            // encoded as image/png instead of image/jpeg.
            template.AddReplacement("IMG_V6_MODEL_WHITE", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V6_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_white.png"), "image/png"));

            template.AddReplacement("IMG_V15_MODEL_SIREN_WHITE", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren_white.jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V9_MODEL_SIREN_WHITE", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V9_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren_white.jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V6_MODEL_SIREN_WHITE", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V6_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren_white.png"), "image/png"));

            // Covers segment numbers 1 to 15 inclusive, with seven replacements each, giving 105
            // in total. Unlike the model pictures, these file names carry no theme.
            for (int segmentNumber = 1; segmentNumber <= 15; segmentNumber++)
            {
                // The key is the number followed directly by a suffix. For segment 12 this gives
                // IMG_V15_SEGMENT12_, IMG_V15_SEGMENT121, IMG_V15_SEGMENT122 and
                // IMG_V15_SEGMENT123, each read from the file with the same ending.
                template.AddReplacement("IMG_V15_SEGMENT" + segmentNumber + "_", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "_.png"), "image/png"));
                template.AddReplacement("IMG_V15_SEGMENT" + segmentNumber + "1", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "1.png"), "image/png"));
                template.AddReplacement("IMG_V15_SEGMENT" + segmentNumber + "2", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "2.png"), "image/png"));
                template.AddReplacement("IMG_V15_SEGMENT" + segmentNumber + "3", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "3.png"), "image/png"));

                // The ROTATING keys reuse the three numbered files above, so each of those files
                // is read a second time per segment under another name.
                template.AddReplacement("IMG_SEGMENT" + segmentNumber + "_ROTATING1", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "1.png"), "image/png"));
                template.AddReplacement("IMG_SEGMENT" + segmentNumber + "_ROTATING2", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "2.png"), "image/png"));
                template.AddReplacement("IMG_SEGMENT" + segmentNumber + "_ROTATING3", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/models/esign/V15_segment" + segmentNumber + "3.png"), "image/png"));
            }

            return template;
        }

        /// <summary>
        /// The first call runs Initialize under Lazy's default thread-safe mode. All callers share
        /// the returned object, so any later AddReplacement on it is seen by every caller.
        /// </summary>
        public static WebView2Template Build() => _lazyTemplate.Value;
    }
}
