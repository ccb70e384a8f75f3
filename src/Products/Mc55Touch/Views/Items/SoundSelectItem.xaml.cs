/*
 * Wraps a combo box of sound choices. The constructor fills it and sets the initial selection,
 * OnChange subscribes callers to selection changes, and GetSelectedIndex reads the current choice.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using IxviDor.Products.Mc55Touch.Models.Views;

namespace IxviDor.Products.Mc55Touch.Views.Items
{
    public partial class SoundSelectItem
    {
        public SoundSelectItem(List<Models.Views.SoundSelectItem> items, int selectedIndex)
        {
            InitializeComponent();
            TheComboBox.ItemsSource = items;
            TheComboBox.SelectedIndex = selectedIndex;
        }

        public void OnChange(SelectionChangedEventHandler onChangeHandler)
        {
            // Each call adds another handler, and none are removed here.
            TheComboBox.SelectionChanged += onChangeHandler;
        }

        public int GetSelectedIndex()
        {
            return TheComboBox.SelectedIndex;
        }
    }
}
