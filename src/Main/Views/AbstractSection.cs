/*
 * Base for section views. Activate puts this view into the shared content control from the
 * context's section and blanks the section title, with both changes run on the UI thread. Restore
 * empties that content control again.
 */
using System.Windows.Controls;
using IxviDor.Main.Extensions;
using IxviDor.Main.Models.Views;

namespace IxviDor.Main.Views;

public abstract class AbstractSection : UserControl
{
    /// <summary>
    /// Returns a new instance for the section to show in place of this one.
    /// </summary>
    public abstract AbstractSection DuplicateStateful();

    /// <summary>
    /// Overrides should call this base method so that the content and the title are still set.
    /// </summary>
    public virtual void Activate(ViewContext context)
    {
        ActivateContentControl(context);
        ActivateTitle(context);
    }

    private void ActivateContentControl(ViewContext context)
    {
        var sectionBaseContentControl = context.SectionContext.GetContentControl();
        sectionBaseContentControl.InvokeOnMainThread(() => { sectionBaseContentControl.Content = this; });
    }

    private static void ActivateTitle(ViewContext context)
    {
        var sectionBaseTitle = context.SectionContext.GetTitle();
        sectionBaseTitle.InvokeOnMainThread(() =>
        {
            sectionBaseTitle.Content = "";
        });
    }

    public virtual void Restore(ViewContext context)
    {
        this.InvokeOnMainThread(() => { context.SectionContext.GetContentControl().Content = null; });
    }
}
