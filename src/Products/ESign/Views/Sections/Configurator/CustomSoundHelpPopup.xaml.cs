/*
 * Initializes a user control whose content comes entirely from its markup.
 */
using System.Windows.Controls;

namespace IxviDor.Products.ESign.Views.Sections.Configurator
{
    public partial class CustomSoundHelpPopup : UserControl
    {
        public CustomSoundHelpPopup()
        {
            InitializeComponent();
        }
    }
}
