/*
 * Wraps a WPF slider with a range, a tick spacing and a label. The label shows either the numeric
 * value or an entry from a list of strings. The label is refreshed on every value change, and
 * callers can attach more change handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace IxviDor.Main.Views.Items.Form
{
    public partial class Slider : UserControl
    {
        private readonly List<string> _labels;

        public Slider(int value, int minimum, int maximum, int ticksInterval, bool showLabel, List<string> labels = null)
        {
            _labels = labels;
            InitializeComponent();
            TheSlider.Minimum = minimum;
            TheSlider.Maximum = maximum;
            // Value is set after Minimum and Maximum, so it is checked against the final range
            // rather than the slider's defaults.
            TheSlider.Value = value;
            TheSlider.TickFrequency = ticksInterval;
            if (!showLabel)
            {
                TheLabel.Visibility = Visibility.Collapsed;
            }
            // The first label is set once here, and the ValueChanged handler keeps it current
            // afterwards.
            UpdateLabel();
            TheSlider.ValueChanged += (object sender, RoutedPropertyChangedEventArgs<double> args) =>
            {
                UpdateLabel();
            };
        }

        public double GetValue()
        {
            return TheSlider.Value;
        }

        public void SetValue(double value)
        {
            TheSlider.Value = value;
        }

        public void SetMaximum(int maximum)
        {
            TheSlider.Maximum = maximum;
        }

        private void UpdateLabel()
        {
            if (_labels == null)
            {
                TheLabel.Content = TheSlider.Value;
            }
            else
            {
                // The label index is the number of whole ticks above Minimum. For example, with
                // minimum 0, tick 5 and value 12, the index is floor(2.4) = 2. The list needs an
                // entry for each tick step from Minimum to Maximum.
                var labelIndex = (int) Math.Floor((TheSlider.Value - TheSlider.Minimum) / TheSlider.TickFrequency);
                TheLabel.Content = _labels[labelIndex];
                // The tooltip shows the label text only while the label itself is hidden.
                TheSlider.ToolTip = TheLabel.Visibility == Visibility.Collapsed ? _labels[labelIndex] : null;
            }
        }

        public void OnChange(RoutedPropertyChangedEventHandler<double> onChangeHandler)
        {
            TheSlider.ValueChanged += onChangeHandler;
        }
    }
}
