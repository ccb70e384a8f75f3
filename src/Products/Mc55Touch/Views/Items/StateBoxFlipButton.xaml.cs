/*
 * Builds one side switch for StateBox. An active button is fully opaque with no border. An
 * inactive one is at 40% opacity with a border on its right and bottom edges if it is the top
 * button, or on its top and right edges if not.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Thickness = System.Windows.Thickness;

namespace IxviDor.Products.Mc55Touch.Views.Items;

public partial class StateBoxFlipButton
{
	public StateBoxFlipButton(ImageSource imageSource, string label, Action clickAction, bool isActive, bool isTopButton)
	{
		InitializeComponent();

		Image.Source = imageSource;
		Image.Width = 20d;
		Image.HorizontalAlignment = HorizontalAlignment.Center;
		Label.Content = label;
		// A click only forwards to clickAction; the button never restyles itself, so StateBox
		// recreates both buttons after a flip.
		Button.Click += (_, _) => clickAction.Invoke();

		if (isActive)
		{
			Button.Opacity = 1d;
			Border.BorderThickness = new Thickness(0d);
		}
		else
		{
			Button.Opacity = 0.4d;
			if (isTopButton)
			{
				Border.BorderThickness = new Thickness(0d, 0d, 1d, 1d);
			}
			else
			{
				Border.BorderThickness = new Thickness(0d, 1d, 1d, 0d);
			}
		}
	}
}
