/*
 * Holds one lazily created instance that owns a Select dropdown for English, German and Chinese,
 * with the starting entry taken from the current UI culture. Choosing an entry sets the thread
 * culture, UI culture and resource culture. It then rebuilds the dropdown, updates the layout of
 * every section, reactivates the active section and refreshes all windows.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Properties;

namespace IxviDor.Main.ViewModels
{
    public class LanguageSelector {
        public Select View { get; private set; }

        private LanguageSelector() {
            InitView();
        }

        public static LanguageSelector GetInstance() {
            return _instance.Value;
        }

        private void InitView() {
            var currentCulture = Thread.CurrentThread.CurrentUICulture;
            var items = new System.Collections.Generic.List<SelectItem> {
                new SelectItem(Resources.LanguageSelector_LanguageEnglish, true),
                new SelectItem(Resources.LanguageSelector_LanguageGerman, true),
                new SelectItem(Resources.LanguageSelector_LanguageChinese, true)
            };
            // A culture name starting with "de" selects index 1 and one starting with "zh" selects
            // index 2. Any other name selects English at index 0. For example, "de-AT" gives index
            // 1.
            var selectIndex = currentCulture.Name.IndexOf("de", StringComparison.Ordinal) == 0 ? 1 : 0;
            if (currentCulture.Name.IndexOf("zh", StringComparison.Ordinal) == 0) {
                selectIndex = 2;
            }
            View = new Select(items, selectIndex);
            View.OnChange((object sender, System.Windows.Controls.SelectionChangedEventArgs args) => {
                // The handler reads the index from the current View. Indexes other than 0, 1 or 2,
                // including -1 for no selection, throw an exception.
                if (View.GetSelectedIndex() == 0) {
                    ChangeLanguage("en-EN");
                }
                else if (View.GetSelectedIndex() == 1) {
                    ChangeLanguage("de-DE");
                }
                else if (View.GetSelectedIndex() == 2) {
                    ChangeLanguage("zh-CN");
                }
                else {
                    throw new Exception("Missing implementation");
                }
            });
        }

        private void ChangeLanguage(string cultureName) {
            var newCulture = new CultureInfo(cultureName);
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
            Resources.Culture = newCulture;

            // Replaces View with a new Select whose labels are read under the new culture. The
            // change handler is attached only to that new Select.
            InitView();
            
            foreach (var section in Section.GetInstance().GetSections())
            {
                section.UpdateLayout();
            }
            // The active section is activated again after all sections have updated their layout.
            Section.GetInstance().Activate(Section.GetInstance().ActiveSection);
            WindowMain.UpdateContentsInAllWindows();
        }

        /// <summary>
        /// Lazy creates the instance on the first GetInstance call.
        /// </summary>
        private static readonly Lazy<LanguageSelector> _instance = new Lazy<LanguageSelector>(
            () => new LanguageSelector());
    }
}
