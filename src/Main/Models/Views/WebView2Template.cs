/*
 * Builds an HTML page from a template resource by replacing each "[KEY]" marker with its
 * registered value. jQuery is registered under JQUERY by the constructor. The template is re-read
 * and filled on every BuildHtml call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Main.Models.Views;

public class WebView2Template
{
    private readonly Dictionary<string, string> _replacements = new();
    private readonly Uri _uri;

    public WebView2Template(Uri uri)
    {
        _uri = uri;

        _replacements.Add("JQUERY",
            PackUri.ReadUnicodeFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/jQuery.js"))
        );
    }

    public void AddReplacement(string key, string value)
    {
        // Dictionary.Add throws on a duplicate key, JQUERY included.
        _replacements.Add(key, value);
    }

    public string BuildHtml()
    {
        var template = PackUri.ReadUnicodeFrom(_uri);
        template = _replacements
            .Aggregate(
                template,
                (current, keyValuePair) => current.Replace("[" + keyValuePair.Key + "]", keyValuePair.Value)
            );
        // In DEBUG builds the result is written to webView2Template.html in the working directory;
        // elsewhere the Conditional attribute removes this call.
        WriteTemplateToFileOnDebug(template);

        return template;
    }

    [Conditional("DEBUG")]
    private static void WriteTemplateToFileOnDebug(string template)
    {
        File.WriteAllText("webView2Template.html", template);
    }
}
