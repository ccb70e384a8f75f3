/*
 * Builds the RightIconLink instances that sections share, taking label text from Resources and
 * icons from the application's resource dictionary. Two factories attach their own click action:
 * one activates the templates section through the Section singleton, the other runs the open-file
 * dialog action. Every other factory returns a link with no handler, so its caller must subscribe
 * to Click itself.
 */
using System.Windows;
using System.Windows.Media;
using IxviDor.Products.Base.ViewModels.Sections;
using IxviDor.Properties;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// Builds the links shared by the sections. Links whose callers attach no click get the
    /// action their name says; for the others the caller attaches it.
    /// </summary>
    public static class IconLinkFactory
    {
        /// <summary>
        /// A null icon collapses the icon, and a null handler leaves Click without subscribers.
        /// </summary>
        public static RightIconLink CreateTextOnly(string text)
        {
            return new RightIconLink(text, null, null);
        }

        public static RightIconLink CreateNewFromTemplateLink()
        {
            return new RightIconLink(Resources.LinkNewFromTemplate, GetIcon("IconNewActive"), (_, _) =>
            {
                Section.GetInstance().Activate(Section.GetInstance().GetTemplatesSection());
            });
        }

        public static RightIconLink CreateOpenExistingConfigurationIconLink()
        {
            return new RightIconLink(Resources.LinkLoadFromFile, GetIcon("IconOpenFile"), (_, _) =>
            {
                LinkActionBuilder.GetOpenFileDialogAction().Invoke();
            });
        }

        public static RightIconLink CreateOpenFileIconLink()
        {
            return new RightIconLink(Resources.LinkOpenFile, GetIcon("IconOpenFile"), null);
        }

        public static RightIconLink CreateOpenManualIconLink()
        {
            return CreateTextOnly(Resources.LinkOpenManual);
        }

        public static RightIconLink CreateEditIconLink()
        {
            return new RightIconLink(Resources.LinkEdit, GetIcon("IconConfigurationActive"), null);
        }

        public static RightIconLink CreateToDeviceIconLink()
        {
            return CreateTextOnly(Resources.LinkToDevice);
        }

        public static RightIconLink CreateUseTemplateIconLink()
        {
            return new RightIconLink(Resources.LinkUseTemplate, GetIcon("IconNewActive"), null);
        }

        /// <summary>
        /// FindResource throws if the key is absent from the application resources, and the cast
        /// fails if the resource found is not an ImageSource.
        /// </summary>
        private static ImageSource GetIcon(string key)
        {
            return (ImageSource) Application.Current.FindResource(key);
        }
    }
}
