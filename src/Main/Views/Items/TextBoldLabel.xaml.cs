/*
 * A control that shows the given text in its TextBlock, which SetContent can replace.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxviDor.Main.Views.Items
{
    public partial class TextBoldLabel : UserControl
    {
        public TextBoldLabel(string text)
        {
            InitializeComponent();
            SetContent(text);
        }

        public void SetContent(string content)
        {
            TextBlock.Text = content;
        }
    }
}
