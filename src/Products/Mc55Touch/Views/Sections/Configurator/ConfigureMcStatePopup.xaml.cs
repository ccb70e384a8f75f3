/*
 * Popup that edits an `McState`'s `msToEscalation`, showing it in seconds but storing it in
 * milliseconds. The constructor builds the input through `AddInputs` before it creates the save
 * button. The save click parses the text with the current culture, converts it to milliseconds,
 * clamps it to 100 through 3,600,000 and writes it back. `OnSave` attaches further handlers to the
 * same save button.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Views;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator
{
    /// <summary>
    /// Interaction logic for ConfigureMcStatePopup.xaml
    /// </summary>
    public partial class ConfigureMcStatePopup : UserControl
    {
        private readonly McState mcState;
        /// <summary>
        /// Set by `AddInputs` and read when save is clicked, so `AddInputs` has to run first.
        /// </summary>
        private LabeledTextBox msToEscalationTextBox;
        private Main.Views.Items.Button saveButton;

        public ConfigureMcStatePopup(
            Models.Configurator.Config.McState mcState
        )
        {
            this.mcState = mcState;
            InitializeComponent();
            AddInputs(Combination1Label, this.mcState);

            saveButton = new Main.Views.Items.Button();
            saveButton.Margin = new Thickness(0, 0, 10, 0);
            ControlContentControl.Content = saveButton;
            saveButton.SetContent(Properties.Resources.SectionConfigurator_ConfigurePinPopup_SaveButton);
            saveButton.OnClick(
                (sender, args) =>
                {
                    // Worked examples: "2,5" under a comma-decimal culture gives 2.5, which
                    // becomes 2500 ms. Unparsable text becomes 0 and is clamped to 100 ms. An
                    // entry of 7200 becomes 7,200,000 and is clamped to 3,600,000 ms.
                    double msToEscalation;
                    var success = double.TryParse(
                        msToEscalationTextBox.GetValue(),
                        CultureInfo.CurrentCulture,
                        out msToEscalation
                    );
                    if (!success)
                    {
                        msToEscalation = 0;
                    }

                    msToEscalation *= 1000;

                    if (msToEscalation < 100)
                    {
                        msToEscalation = 100;
                    }

                    if (msToEscalation > 3600000)
                    {
                        msToEscalation = 3600000;
                    }

                    // The cast drops any fraction: 1.2345 s becomes 1234.5, which is stored as
                    // 1234.
                    this.mcState.msToEscalation = (int) msToEscalation;
                }
            );
        }

        private void AddInputs(Label label, McState mcState)
        {
            label.Content = Properties.Resources.SectionConfigurator_ConfigureMcStatePopup_LabelMsToEscalation;
            label.Margin = new Thickness(0, 13, 0, 0);

            var msToEscalationInput = new LabeledTextBox(
                "",
                (double.Parse(mcState.msToEscalation.ToString()) / 1000).ToString(CultureInfo.CurrentCulture)
            );
            TheGrid.Children.Add(msToEscalationInput);
            msToEscalationInput.Margin = new Thickness(0, -5, 10, -5);
            Grid.SetColumn(msToEscalationInput, 0);
            Grid.SetRow(msToEscalationInput, 1);

            msToEscalationTextBox = msToEscalationInput;
        }

        public void OnSave(RoutedEventHandler handler)
        {
            saveButton.OnClick(handler);
        }
    }
}
