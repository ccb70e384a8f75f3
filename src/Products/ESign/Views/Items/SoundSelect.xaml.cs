/*
 * Wraps a combo box of sound items with a preset selection, lets callers subscribe to its
 * selection changes, and can fire those handlers on demand.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using IxviDor.Products.ESign.Models.Views;

namespace IxviDor.Products.ESign.Views.Items
{
    /// <summary>
    /// Interaction logic for SoundSelect.xaml
    /// </summary>
    public partial class SoundSelect : UserControl
    {
        public SoundSelect(List<SoundSelectItem> items, int selectedIndex)
        {
            InitializeComponent();
            TheComboBox.ItemsSource = items;
            TheComboBox.SelectedIndex = selectedIndex;
        }

        public void OnChange(SelectionChangedEventHandler onChangeHandler)
        {
            TheComboBox.SelectionChanged += onChangeHandler;
        }

        public void TriggerOnChange()
        {
            // Handlers can only subscribe after construction, so the initial SelectedIndex never
            // reaches them; this raises SelectionChanged by hand with empty added and removed
            // lists, so handlers must read the selection from the control.
            SelectionChangedEventArgs raiser = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<ComboBoxItem>(), new List<ComboBoxItem>());
            TheComboBox.RaiseEvent(raiser);
        }

        public int GetSelectedIndex()
        {
            return TheComboBox.SelectedIndex;
        }
    }
}
