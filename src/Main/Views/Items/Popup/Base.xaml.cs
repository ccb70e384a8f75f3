/*
 * A popup frame with a width, an optional title and a close button, which hides the language
 * selector while it is open. When created, it records whether a section is being shown, or
 * otherwise the previous popup content. Close runs the registered close actions, detaches the
 * frame from its parent and restores what was recorded. Dispose disposes every disposable child
 * added through AddContent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;

namespace IxviDor.Main.Views.Items.Popup
{
    public partial class Base : UserControl, IDisposable
    {
        /// <summary>
        /// The section shown when the popup opened, or null if there was none.
        /// </summary>
        private readonly AbstractSection _currentSection;
        private readonly ViewContext _context;
        private readonly object _previousPopupContent;
        private readonly List<Action> _onCloseActions = new List<Action>();

        public Base(int width, int height, string title, ViewContext context)
        {
            _context = context;
            InitializeComponent();
            LanguageSelector.GetInstance().View.Visibility = Visibility.Collapsed;
            SetWidth(width);
            if (title == null)
            {
                TitleLabel.Visibility = Visibility.Collapsed;
            }
            else
            {
                TitleLabel.Content = title;
            }

            // Reads the section area's current content; a non-section content fails the cast.
            _currentSection = (AbstractSection) context.SectionContext.GetContentControl().Content;
            if (_currentSection == null)
            {
                // Saved so that closing this popup can put the earlier popup content back.
                _previousPopupContent = context.PopupContent;
            }
            else
            {
                _currentSection.Restore(context);
            }

            IconCloseButton.Click += (sender, args) =>
            {
                this.Close();
            };
        }

        public void SetWidth(int width)
        {
            InnerBorder.Width = width;
        }

        public void OnClose(Action action)
        {
            _onCloseActions.Add(action);
        }

        public void Close()
        {
            // The close actions run on every call, even when the frame is not attached to a
            // parent.
            _onCloseActions.ForEach(action => { action.Invoke();});
            // A frame that is not attached has nothing to restore.
            if (this.Parent == null)
            {
                return;
            }
            ((ContentControl) this.Parent).Content = null;
            // When popup content is restored, the language selector stays hidden. It is shown
            // again only when a section is reactivated.
            if (_currentSection == null)
            {
                _context.PopupContent = _previousPopupContent;
                return;
            }
            _currentSection.Activate(_context);
            LanguageSelector.GetInstance().View.Visibility = Visibility.Visible;
        }

        public void AddContent(UserControl control)
        {
            ContentStackPanel.Children.Add(control);
        }

        public void Dispose()
        {
           // Children that do not implement IDisposable are skipped.
           foreach (var child in ContentStackPanel.Children)
           {
               (child as IDisposable)?.Dispose();
           }
        }
    }
}
