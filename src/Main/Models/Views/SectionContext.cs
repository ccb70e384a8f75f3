/*
 * Holds the section title label and the content area so views reach both through one object; both
 * are fixed at construction.
 */
using System.Windows.Controls;

namespace IxviDor.Main.Models.Views;

public class SectionContext
{
    private readonly ContentControl _contentControl;
    private readonly Label _title;

    public SectionContext(Label title, ContentControl contentControl)
    {
        _contentControl = contentControl;
        _title = title;
    }

    public Label GetTitle()
    {
        return _title;
    }

    public ContentControl GetContentControl()
    {
        return _contentControl;
    }
}
