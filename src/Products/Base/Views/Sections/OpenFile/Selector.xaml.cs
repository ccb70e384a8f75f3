/*
 * Thin wrapper around the panel defined in XAML that lets callers append preview controls and read
 * how many are shown so far.
 */
using System.Windows.Controls;

namespace IxviDor.Products.Base.Views.Sections.OpenFile
{
    public partial class Selector : UserControl
    {
        public Selector()
        {
            InitializeComponent();
        }

        public void Append(ContentControl contentControl)
        {
            Panel.Children.Add(contentControl);
        }

        public int GetChildrenCount()
        {
            return Panel.Children.Count;
        }
    }
}
