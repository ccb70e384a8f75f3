/*
 * Code-behind that only loads the XAML layout of the search input.
 */
using System.Windows.Controls;

namespace IxviDor.Main.Views.Items.Form
{
    public partial class SearchInput : UserControl
    {
        public SearchInput()
        {
            InitializeComponent();
        }
    }
}
