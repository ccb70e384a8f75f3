/*
 * Wraps the WPF open and save file dialogs: each helper configures a dialog, shows it modally and
 * calls the given callback with the chosen path only when the user confirms. The signal-file
 * helpers wrap the callback so that the path is also appended to the recent-files list after the
 * caller's action has run, while the PDF helper passes the callback through unchanged. The dialog
 * object is returned after it has closed, so callers can still read its properties.
 */
using System;
using Microsoft.Win32;
using IxviDor.Main.Models.Storage;
using IxviDor.Properties;

namespace IxviDor.Products.Base.Models.Utilities
{
    public class FileDialog
    {
        public static SaveFileDialog GetSaveSignalDialog(Action<string> action)
        {
            // The recent-files entry is added after the caller's action, so it is skipped if that
            // action throws.
            return GetSaveDialog(Resources.FileDialog_NameOfSignalFiles + " (*.signal)|*.signal", "signal",
                s =>
                {
                    action.Invoke(s);
                    RecentFiles.GetInstance().Append(s);
                });
        }

        public static OpenFileDialog GetOpenSignalDialog(Action<string> action)
        {
            return GetOpenDialog(Resources.FileDialog_NameOfSignalFiles + " (*.signal)|*.signal", "signal",
                s =>
                {
                    action.Invoke(s);
                    RecentFiles.GetInstance().Append(s);
                });
        }
        
        public static SaveFileDialog GetSavePdfDialog(Action<string> action)
        {
            // PDF paths are not recorded in the recent files.
            return GetSaveDialog(Resources.FileDialog_NameOfPdfFiles + " (*.pdf)|*.pdf", "pdf", action);
        }

        public static SaveFileDialog GetSaveDialog(string filter, string @extension, Action<string> action)
        {
            var saveFileDialog = new SaveFileDialog
            {
                CheckPathExists = true,
                DefaultExt = @extension,
                Filter = filter,
                FilterIndex = 2,
                RestoreDirectory = true
            };

            // ShowDialog returns null or false on cancel, and GetValueOrDefault treats both as
            // "not confirmed", so the callback never runs in that case.
            bool? dialogResponse = saveFileDialog.ShowDialog();

            if (dialogResponse.GetValueOrDefault())
            {
                action.Invoke(saveFileDialog.FileName);
            }

            return saveFileDialog;
        }

        public static OpenFileDialog GetOpenDialog(string filter, string @extension, Action<string> action)
        {
            var dialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = @extension,
                Filter = filter,
                FilterIndex = 2,
                RestoreDirectory = true,
                ReadOnlyChecked = true,
                ShowReadOnly = true
            };

            bool? dialogResponse = dialog.ShowDialog();

            if (dialogResponse.GetValueOrDefault())
            {
                action.Invoke(dialog.FileName);
            }

            return dialog;
        }
    }
}
