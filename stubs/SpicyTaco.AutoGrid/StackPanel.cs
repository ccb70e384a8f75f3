// Stand-in for SpicyTaco.AutoGrid's StackPanel: StateBox.xaml sets none of its own properties, so the WPF StackPanel
// does the layout.
namespace AutoGrid
{
    public class StackPanel : System.Windows.Controls.StackPanel
    {
    }
}
