/*
 * A control whose TextBlock starts empty until SetContent is called.
 */
using System.Windows.Controls;

namespace IxviDor.Main.Views.Items
{
    public partial class TextLabel : UserControl
    {
        public TextLabel()
        {
            InitializeComponent();
        }

        public void SetContent(string content)
        {
            TextBlock.Text = content;
        }
    }
}
