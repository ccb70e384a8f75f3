/*
 * Wraps a ComboBox filled with SelectItem entries and an initial selection. Callers can read or
 * set the selected index, subscribe to selection changes and raise the change event by hand.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using IxviDor.Main.Models.Views;

namespace IxviDor.Main.Views.Items.Form
{
    public partial class Select : UserControl
    {
        public Select(List<SelectItem> items, int selectedIndex)
        {
            InitializeComponent();
            TheComboBox.ItemsSource = items;
            // The selection is set before any OnChange subscription exists, so handlers added
            // later do not run for it.
            TheComboBox.SelectedIndex = selectedIndex;
        }

        public void OnChange(SelectionChangedEventHandler onChangeHandler)
        {
            TheComboBox.SelectionChanged += onChangeHandler;
        }

        /// <summary>
        /// Raises SelectionChanged with empty removed and added lists, so handlers must read the
        /// current SelectedIndex rather than the event arguments.
        /// </summary>
        public void TriggerOnChange()
        {
            var eventArgs = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<ComboBoxItem>(), new List<ComboBoxItem>());
            TheComboBox.RaiseEvent(eventArgs);
        }

        public int GetSelectedIndex()
        {
            return TheComboBox.SelectedIndex;
        }

        public int SelectedIndex
        {
            get => GetSelectedIndex();
            set => TheComboBox.SelectedIndex = value;
        }
    }
}
