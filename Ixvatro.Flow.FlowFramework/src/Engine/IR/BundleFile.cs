using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Ixvatro.Flow.FlowFramework.Engine.IR
{
    /// <summary>
    /// A Biml bundle (.bimlb): a zip archive of Biml documents with a manifest entry
    /// <c>bundle.xml</c> whose root carries the bundle's <c>Version</c>. A settings file of
    /// <c>&lt;Setting Name="" Value=""/&gt;</c> elements overrides the bundle's settings.
    /// </summary>
    public class BundleFile
    {
        public const string ManifestEntryName = "bundle.xml";

        public BundleFile(string filePath, bool isDebugged)
        {
            FilePath = filePath;
            IsDebugged = isDebugged;
            Settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Documents = new Dictionary<string, XDocument>(StringComparer.OrdinalIgnoreCase);
            using (var archive = ZipFile.OpenRead(filePath))
            {
                foreach (var entry in archive.Entries)
                {
                    bool isManifest = string.Equals(entry.FullName, ManifestEntryName, StringComparison.OrdinalIgnoreCase);
                    if (!isManifest && !entry.FullName.EndsWith(".biml", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    XDocument document;
                    using (var stream = entry.Open())
                    {
                        document = XDocument.Load(stream, LoadOptions.SetLineInfo);
                    }

                    if (isManifest)
                    {
                        Version = (string)document.Root.Attribute("Version");
                        foreach (var setting in document.Root.Elements("Setting"))
                        {
                            Settings[(string)setting.Attribute("Name")] = (string)setting.Attribute("Value");
                        }
                    }
                    else
                    {
                        Documents[entry.FullName] = document;
                    }
                }
            }
        }

        public string FilePath { get; private set; }

        public bool IsDebugged { get; private set; }

        /// <summary>The version named by the manifest; null when the bundle has none.</summary>
        public string Version { get; private set; }

        public IDictionary<string, string> Settings { get; private set; }

        /// <summary>The Biml documents of the bundle by entry name.</summary>
        public IDictionary<string, XDocument> Documents { get; private set; }

        public string SettingsFilePath { get; set; }

        /// <summary>Applies the settings file over the bundle's own settings.</summary>
        public void RestoreSettings()
        {
            if (string.IsNullOrWhiteSpace(SettingsFilePath))
            {
                return;
            }

            foreach (var setting in XDocument.Load(SettingsFilePath).Root.Elements().Where(e => e.Name.LocalName == "Setting"))
            {
                Settings[(string)setting.Attribute("Name")] = (string)setting.Attribute("Value");
            }
        }
    }
}
