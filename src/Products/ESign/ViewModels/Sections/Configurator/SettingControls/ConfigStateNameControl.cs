/*
 * Builds the name cell for each state. The cell holds a button labelled with the state's name that
 * opens an 800 by 800 state-editing popup. While there are fewer states than the maximum, it also
 * holds a duplicate button. When the popup finishes, it refreshes the configurator view through
 * the Section singleton and closes itself, without calling InvokeOnChange. A duplicate gets the
 * next free pin combination and is inserted in front of the original, then the change is
 * signalled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Main.Views.Sections.Configurator;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Views.Sections.Configurator;
using IxviDor.Properties;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;
using Button = System.Windows.Controls.Button;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStateNameControl : AbstractSettingControl
    {
        /// <summary>
        /// Hosts the state-editing popup, which is shown by assigning it to PopupContent.
        /// </summary>
        private ViewContext viewContext;

        public ConfigStateNameControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, ViewContext viewContext, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.viewContext = viewContext;
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            IxviDor.Products.ESign.Models.Configurator.Config.State state = (IxviDor.Products.ESign.Models.Configurator.Config.State)item;
            ContentControl contentControl = new ContentControl();
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Horizontal;
            ButtonSmall buttonSmall = new ButtonSmall();
            // Caps the name button at 300 pixels wide so long state names cannot widen the cell
            // further.
            buttonSmall.MaxWidth = 300;
            buttonSmall.VerticalAlignment = VerticalAlignment.Center;
            buttonSmall.SetContent(state.Name);
            buttonSmall.OnClick(delegate
            {
                PopupBase popup = new PopupBase(800, 800, "", viewContext);
                // The completion callback reaches the configurator through Section.GetInstance()
                // and casts its ContentControl to the ESign Configurator view so it can call
                // Update.
                SetStatePopup setStatePopup = new SetStatePopup(Config, state, delegate
                {
                    ((IxviDor.Products.ESign.Views.Sections.Configurator.Configurator)Section.GetInstance().SectionConfigurator.ContentControl).Update();
                    popup.Close();
                });
                popup.AddContent(setStatePopup);
                viewContext.PopupContent = popup;
            });
            stackPanel.Children.Add(buttonSmall);
            // The duplicate button is offered only while the state count is below
            // GetMaximumStates, so duplicating cannot exceed the maximum.
            if (Config.GetStates().Count < Config.GetMaximumStates())
            {
                Image image = new Image();
                image.Source = (Application.Current.FindResource("IconCopy") as ImageSource);
                image.VerticalAlignment = VerticalAlignment.Center;
                image.HorizontalAlignment = HorizontalAlignment.Center;
                image.Width = 20.0;
                image.Height = 20.0;
                Button button = new Button();
                button.ToolTip = Resources.SectionConfiguration_Duplicate_Tooltipp;
                button.BorderBrush = Brushes.Transparent;
                button.Background = Brushes.Transparent;
                button.Style = (Application.Current.FindResource("ButtonHoverTransparentStyles") as Style);
                button.Content = image;
                button.VerticalAlignment = VerticalAlignment.Center;
                button.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
                button.Click += delegate
                {
                    // The index is read at click time, and inserting there places the copy before
                    // the original; for example, with states A, B, duplicating B at index 1 gives
                    // A, copy, B.
                    int stateIndex = Config.GetStates().IndexOf(state);
                    IxviDor.Products.ESign.Models.Configurator.Config.State copy = state.Duplicate(Config);
                    // The copy's pin combination is replaced with the next free one rather than
                    // keeping whatever Duplicate produced.
                    copy.PinCombination = Config.GetNextFreePinCombination();
                    Config.GetStates().Insert(stateIndex, copy);
                    InvokeOnChange();
                };
                stackPanel.Children.Add(button);
            }
            contentControl.Content = stackPanel;
            return contentControl;
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            // Each row is 80 pixels per Span unit of the item mapped to that row, so a state with
            // Span 3 gets 240 pixels.
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Pixel);
        }
    }
}
