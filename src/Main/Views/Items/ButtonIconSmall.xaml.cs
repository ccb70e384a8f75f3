using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A small button with an icon, a text or both; the icon comes first.
    /// </summary>
    public partial class ButtonIconSmall : UserControl
    {
        public ButtonIconSmall()
        {
            InitializeComponent();
        }

        public void SetContent(ImageSource icon)
        {
            SetContent(null, icon);
        }

        public void SetContent(string text)
        {
            SetContent(text, null);
        }

        /// <summary>
        /// A null icon or an empty text collapses that part.
        /// </summary>
        public void SetContent(string? text, ImageSource? icon)
        {
            IconImage.Source = icon;
            IconImage.Visibility = icon == null ? Visibility.Collapsed : Visibility.Visible;
            TextBlock.Text = text;
            TextBlock.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        }

        public Image getIconImage()
        {
            return IconImage;
        }

        public void OnClick(RoutedEventHandler handler)
        {
            Button.Click += handler;
        }
    }
}
