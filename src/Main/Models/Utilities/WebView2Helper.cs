/*
 * Checks whether the WebView2 runtime is installed and shows an error popup that ends the
 * application when it is not. It also hides or deletes the folder named after the executable with
 * a ".WebView2" suffix. Only a runtime-not-found exception is turned into false; any other
 * exception from the check propagates. Both folder operations do nothing when that folder does not
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Web.WebView2.Core;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;

namespace IxviDor.Main.Models.Utilities;

using static Application;

internal class WebView2Helper
{
    public static bool IsRuntimeAvailable()
    {
        try
        {
            // Throws WebView2RuntimeNotFoundException when no runtime is installed; the returned
            // version string itself is not needed.
            CoreWebView2Environment.GetAvailableBrowserVersionString();
            return true;
        }
        catch (WebView2RuntimeNotFoundException)
        {
        }

        return false;
    }

    public static void ShowErrorMessage()
    {
        // Either button, or closing the popup, shuts the application down.
        var buttons = new List<MessagePopupButtonItem>
        {
            new(Properties.Resources.WebView2_Error_ButtonOpenDirectLinkInMyBrowser, () =>
            {
                // UseShellExecute lets the operating system open the address in the default
                // browser.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "https://go.microsoft.com/fwlink/p/?LinkId=2124703",
                    UseShellExecute = true
                });
                Current.Shutdown();
            }),

            new(Properties.Resources.WebView2_Error_ButtonExit, () =>
            {
                Current.Shutdown();
            })
        };

        var messagePopup = MessagePopup.CreateErrorMessagePopup(
            Properties.Resources.WebView2_Error_Title,
            Properties.Resources.WebView2_Error_Text,
            buttons
        );
        messagePopup.OnClose(() => { Current.Shutdown(); });
        messagePopup.Show();
    }

    private static string GetTemporaryDirectory()
    {
        // Full executable path plus ".WebView2". Null tells callers the folder is absent.
        var path = Process.GetCurrentProcess().MainModule!.FileName + ".WebView2";

        if (Directory.Exists(path))
        {
            return path;
        }

        return null;
    }

    public static void HideTemporaryDirectory()
    {
        var tempDir = GetTemporaryDirectory();
        if (tempDir is not null)
        {
            var directoryInfo = new DirectoryInfo(tempDir);
            directoryInfo.Attributes |= FileAttributes.Hidden;
        }
    }

    public static void RemoveTemporaryDirectory()
    {
        var tempDir = GetTemporaryDirectory();
        if (tempDir is not null)
        {
            try
            {
                // Recursive delete. Any failure, such as a file still in use, is swallowed and
                // leaves the folder in place.
                Directory.Delete(tempDir, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
