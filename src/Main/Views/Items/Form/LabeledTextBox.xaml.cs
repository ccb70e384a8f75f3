/*
 * A user control that pairs a label with a text box whose text can be read and set. It can also
 * show an optional "?" button, which opens an information popup with the label as title and the
 * help text as message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IxviDor.Main.Views.Items.Form
{
    using Button = System.Windows.Controls.Button;

    public partial class LabeledTextBox : UserControl
    {
        private Button helpButton;
        private string helpText;

        public LabeledTextBox(string label, string value)
        {
            InitializeComponent();
            TheLabel.Content = label;
            SetValue(value);
        }

        public string GetValue()
        {
            return TheTextBox.Text;
        }

        public void SetValue(string value)
        {
            TheTextBox.Text = value;
        }

        /// <summary>
        /// The text is stored on every call, but the button is created only on the first call.
        /// Later calls only change the text, which the click handler reads when it is clicked.
        /// </summary>
        public void SetHelpText(string helpText)
        {
            this.helpText = helpText;
            if (helpButton != null)
            {
                return;
            }

            helpButton = new Button();
            helpButton.BorderBrush = Brushes.Transparent;
            helpButton.Background = Brushes.Transparent;
            // FindResource throws if no resource with this key exists in the application's
            // resources.
            helpButton.Style = (Style) Application.Current.FindResource("ButtonHoverTransparentStyles");
            helpButton.Content = "?";
            helpButton.VerticalAlignment = VerticalAlignment.Center;
            helpButton.HorizontalAlignment = HorizontalAlignment.Right;
            helpButton.Click += (object sender, RoutedEventArgs args) =>
            {
                // The label content is cast to string, so it must be a string or null.
                MessagePopup
                    .CreateInformationMessagePopup((string) TheLabel.Content, this.helpText)
                    .Show();
            };
            // The button goes into column 1 of the first row grid, to the right of the label.
            FirstRowGrid.Children.Add(helpButton);
            Grid.SetColumn(helpButton, 1);
        }
    }
}
