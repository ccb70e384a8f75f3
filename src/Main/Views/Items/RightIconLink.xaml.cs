using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A text link with its icon on the right. A null icon leaves the text alone.
    /// </summary>
    public partial class RightIconLink : UserControl
    {
        public event RoutedEventHandler Click
        {
            add => LinkButton.Click += value;
            remove => LinkButton.Click -= value;
        }

        public RightIconLink(string text, ImageSource? icon, RoutedEventHandler? onClick)
        {
            InitializeComponent();
            LinkText.Text = text;
            LinkIcon.Source = icon;
            if (icon == null)
            {
                LinkIcon.Visibility = Visibility.Collapsed;
            }

            if (onClick != null)
            {
                Click += onClick;
            }
        }

        /// <summary>
        /// A disabled link is dimmed to 0.4 and takes no clicks.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            Opacity = enabled ? 1.0 : 0.4;
        }
    }
}
