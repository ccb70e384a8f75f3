using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A WPF button wrapped in a UserControl; the content is a text or any element, such as an Image.
    /// </summary>
    public partial class Button : UserControl
    {
        public Button()
        {
            InitializeComponent();
        }

        public void SetContent(object content)
        {
            TheButton.Content = content;
        }

        /// <summary>
        /// Handlers accumulate; each call adds another one.
        /// </summary>
        public void OnClick(RoutedEventHandler handler)
        {
            TheButton.Click += handler;
        }

        /// <summary>
        /// Runs every handler added through OnClick, as a click by the user would.
        /// </summary>
        public void InvokeOnClick()
        {
            TheButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TheButton));
        }
    }
}
