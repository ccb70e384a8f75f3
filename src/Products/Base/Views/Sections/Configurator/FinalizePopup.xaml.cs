/*
 * Popup shown when finishing a configuration, with four buttons stacked in this order: save the
 * config as a signal file, upload it to a device, preview it as a PDF in a temporary file, or save
 * it as a PDF. The upload action comes from the caller, and the handler registered through OnSave
 * runs after an upload and after a confirmed save, so OnSave must be called before either button
 * is used. PDF generation shows a load indicator while printing and then opens the result with the
 * shell's default application.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using IxviDor.Main.Models.Configurator.PrintDocument;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Properties;
using Button = IxviDor.Main.Views.Items.Button;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Base.Views.Sections.Configurator
{
    public partial class FinalizePopup : UserControl
    {
        private readonly ConfigBase _config;
        private readonly Action _configUploadAction;

        private RoutedEventHandler _saveHandler;

        public FinalizePopup(ConfigBase config, Action configUploadAction)
        {
            _config = config;
            _configUploadAction = configUploadAction;

            InitializeComponent();

            var button = new Button();
            button.SetContent(Properties.Resources.LinkSave);
            button.Margin = new Thickness(0, 0, 0, 10);
            
            TheStackPanel.Children.Add(button);
            button.OnClick(SaveConfigToFilenameButton_OnClick);

            button = new Button();
            button.SetContent(Properties.Resources.LinkToDevice);
            button.Margin = new Thickness(0, 0, 0, 10);
            
            TheStackPanel.Children.Add(button);
            button.OnClick(UploadToDeviceButton_OnClick);
            
            button = new Button();
            button.SetContent(Properties.Resources.LinkGetPdfFromKonfiguration);
            button.Margin = new Thickness(0, 0, 0, 10);
            
            button.OnClick(DisplayPdfFromConfigButton_OnClick);

            TheStackPanel.Children.Add(button);
            
            button = new Button();
            button.SetContent(Properties.Resources.LinkSavePdfConfiguration);
            button.Margin = new Thickness(0, 0, 0, 10);
            
            button.OnClick(SavePdfConfigurationButton_OnClick);

            TheStackPanel.Children.Add(button);
        }

        private void SavePdfConfigurationButton_OnClick(object sender, RoutedEventArgs args)
        {
            // The PDF is written only if the user confirms the dialog, and this path is not added
            // to the recent files.
            FileDialog.GetSavePdfDialog(filePath => { CreateAndShowPdfFile(_config, filePath); });
        }

        private void DisplayPdfFromConfigButton_OnClick(object sender, RoutedEventArgs args)
        {
            string targetFilePath = null;

            // Tries up to five random names in the temp folder and stops at the first one that
            // does not exist yet; if none is free, the fifth candidate is still used.
            int tries = 0;
            while (tries++ < 5)
            {
                targetFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()+".pdf");

                if (!File.Exists(targetFilePath))
                {
                    break;
                }
            }

            if (targetFilePath == null)
            {
                throw new Exception("Could not create a temporary file.");
            }

            CreateAndShowPdfFile(_config, targetFilePath);
        }

        private void UploadToDeviceButton_OnClick(object sender, RoutedEventArgs args)
        {
            // The upload runs first, then the save handler, which receives the upload button's
            // sender and event args.
            _configUploadAction.Invoke();
            _saveHandler.Invoke(sender, args);
        }

        private void SaveConfigToFilenameButton_OnClick(object sender, RoutedEventArgs args)
        {
            FileDialog.GetSaveSignalDialog(
                s =>
                {
                    // Runs only after the user confirms the save dialog, so cancelling also skips
                    // the save handler.
                    _config.CreateConfigFile().WriteTo(s);

                    _saveHandler.Invoke(sender, args);
                }
            );
        }

        private static void CreateAndShowPdfFile(ConfigBase config, string targetFilePath)
        {
            // The indicator is hidden in the finally block even when paginating or writing throws;
            // an exception also skips Process.Start, so only a successfully written file is
            // opened.
            Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_PdfGenerationInProgress);

            try
            {
                var printer = new PdfPrinter(config.InvokePrintDocumentPaginator());
                
                printer.WriteTo(targetFilePath);
            }
            finally
            {
                Section.GetInstance().HideLoadIndicator();
            }

            // UseShellExecute makes the shell open the .pdf with its associated application
            // instead of starting it as an executable.
            Process.Start(new ProcessStartInfo
            {
                FileName = targetFilePath,
                UseShellExecute = true
            });
        }

        public void OnSave(RoutedEventHandler handler)
        {
            _saveHandler = handler;
        }
    }
}
