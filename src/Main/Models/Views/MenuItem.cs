/*
 * Drives a sidebar menu entry made of a button and two images, one for the normal state and one
 * for the active state. Activate and Restore only set the active flag and redraw. Show chooses the
 * background, border and visible image from that flag, while Hide clears everything regardless of
 * it.
 */
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Extensions;

namespace IxviDor.Main.Models.Views;

public class MenuItem
{
    public Button button;

    public Image image;
    public Image imageActive;
    /// <summary>
    /// Read inside the delegates that ShowButton and ShowImage pass to InvokeOnMainThread.
    /// </summary>
    private bool isActive;

    public MenuItem(Button button, Image image, Image imageActive)
    {
        this.image = image;
        this.button = button;
        this.imageActive = imageActive;
    }

    public void Activate()
    {
        isActive = true;
        Show();
    }

    public void Restore()
    {
        isActive = false;
        Show();
    }

    /// <summary>
    /// Sets the properties directly rather than through InvokeOnMainThread, so WPF requires this
    /// call on the thread that owns the controls.
    /// </summary>
    public void Hide()
    {
        button.Visibility = System.Windows.Visibility.Hidden;
        button.Background = Brushes.Transparent;
        button.BorderBrush = Brushes.Transparent;
        image.Visibility = System.Windows.Visibility.Hidden;
        imageActive.Visibility = System.Windows.Visibility.Hidden;
    }

    public void Show()
    {
        ShowButton();
        ShowImage();
    }

    private void ShowButton()
    {
        button.InvokeOnMainThread(() =>
        {
            button.Visibility = System.Windows.Visibility.Visible;
            // The active state takes its background and left-border brushes from application
            // resources; the inactive state is transparent.
            button.Background = isActive ? (Brush)Application.Current.Resources["MenuItemActiveBackground"]! : Brushes.Transparent;
            button.BorderBrush = isActive ? (Brush)Application.Current.Resources["MenuItemActiveLeftBorderColor"]! : Brushes.Transparent;
        });
    }

    private void ShowImage()
    {
        // Exactly one image is visible: the active image when active, the normal one otherwise.
        image.InvokeOnMainThread(() => image.Visibility = isActive ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible);
        imageActive.InvokeOnMainThread(() => imageActive.Visibility = isActive ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
    }
}
