/*
 * Gives sections access to two shared host areas, the popup area and the load-indicator area, plus
 * the section context. This object owns popup content: replacing it disposes the old content when
 * it implements IDisposable, and Dispose disposes the current content. Load-indicator content is
 * read and written directly, with no disposal.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxviDor.Main.Models.Views;

public class ViewContext : IDisposable
{
    private ContentControl _loadIndicatorContentControl;
    private ContentControl _popupContentControl;
    private bool _isDisposed = false;

    public SectionContext SectionContext { get; }

    public ViewContext(
        ContentControl popupContentControl,
        ContentControl loadIndicatorContentControl,
        SectionContext sectionContext)
    {
        _popupContentControl = popupContentControl;
        _loadIndicatorContentControl = loadIndicatorContentControl;
        SectionContext = sectionContext;
    }

    public object PopupContent
    {
        get { return _popupContentControl.Content; }
        set { SetPopupContent(value); }
    }

    public object LoadIndicatorContent {
        get { return _loadIndicatorContentControl.Content; }
        set { _loadIndicatorContentControl.Content = value; }
    }

    /// <summary>
    /// The old content is disposed after the new one is shown. Assigning the object already shown
    /// keeps it.
    /// </summary>
    private void SetPopupContent(object popupContent)
    {
        var previousPopupContent = _popupContentControl.Content;
        _popupContentControl.Content = popupContent;

        if (previousPopupContent != popupContent)
        {
            (previousPopupContent as IDisposable)?.Dispose();
        }
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }
        _isDisposed = true;

        (_popupContentControl.Content as IDisposable)?.Dispose();

        // With both references cleared, any later use of PopupContent or LoadIndicatorContent
        // throws a NullReferenceException.
        _loadIndicatorContentControl = null;
        _popupContentControl = null;
    }
}
