// Stand-in for Microsoft.VisualStudio.Tools.Applications.ServerDocument (the Office/VSTO runtime's
// Microsoft.VisualStudio.Tools.Applications.ServerDocument.dll; Windows-only, not on NuGet).
// Only the static members the installer custom action calls. Like the runtime, it links a workbook
// to its add-in through the custom document properties _AssemblyName (the VSTO loader's CLSID) and
// _AssemblyLocation ("<deployment manifest URL>|<solution id>", with "|vstolocal" when run as local),
// kept in the package's docProps/custom.xml. Cached data (nonpublicCachedDataMembers) is not read.
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.VisualStudio.Tools.Applications
{
    public static class ServerDocument
    {
        private const string LoaderClsid = "4E3C66D5-58D4-491E-A7D4-64AF99AF6E8B";
        private const string AssemblyNameProperty = "_AssemblyName";
        private const string AssemblyLocationProperty = "_AssemblyLocation";
        private const string CustomPropertiesRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties";
        private const string CustomPropertiesContentType = "application/vnd.openxmlformats-officedocument.custom-properties+xml";
        private const string UserDefinedFmtId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        private static readonly XNamespace Cp = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        private static readonly XNamespace Vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        private static readonly Uri CustomPropertiesUri = new Uri("/docProps/custom.xml", UriKind.Relative);

        public static bool IsCustomized(string documentPath)
        {
            using (var package = Package.Open(documentPath, FileMode.Open, FileAccess.Read))
            {
                var properties = ReadProperties(package);
                return Find(properties, AssemblyNameProperty) != null && Find(properties, AssemblyLocationProperty) != null;
            }
        }

        public static void RemoveCustomization(string documentPath)
        {
            using (var package = Package.Open(documentPath, FileMode.Open, FileAccess.ReadWrite))
            {
                var properties = ReadProperties(package);
                if (Find(properties, AssemblyNameProperty) == null || Find(properties, AssemblyLocationProperty) == null)
                {
                    // This stub throws InvalidOperationException, whereas the runtime's
                    // RemoveCustomization throws DocumentNotCustomizedException for a document
                    // without a customization.
                    throw new InvalidOperationException("The document is not customized: " + documentPath);
                }
                Find(properties, AssemblyNameProperty).Remove();
                Find(properties, AssemblyLocationProperty).Remove();
                WriteProperties(package, properties);
            }
        }

        public static void AddCustomization(string documentPath, string assemblyName, Guid solutionId, Uri deploymentManifestUrl, bool runAsLocal, out string[] nonpublicCachedDataMembers)
        {
            using (var package = Package.Open(documentPath, FileMode.Open, FileAccess.ReadWrite))
            {
                var properties = ReadProperties(package);
                if (Find(properties, AssemblyNameProperty) != null || Find(properties, AssemblyLocationProperty) != null)
                {
                    // This stub throws InvalidOperationException, whereas the runtime's
                    // AddCustomization throws DocumentCustomizedException for a document that
                    // already has a customization.
                    throw new InvalidOperationException("The document is already customized: " + documentPath);
                }
                var location = deploymentManifestUrl.AbsoluteUri + "|" + solutionId.ToString() + (runAsLocal ? "|vstolocal" : string.Empty);
                AddProperty(properties, AssemblyNameProperty, LoaderClsid);
                AddProperty(properties, AssemblyLocationProperty, location);
                WriteProperties(package, properties);
            }
            nonpublicCachedDataMembers = new string[0];
        }

        private static XElement ReadProperties(Package package)
        {
            if (!package.PartExists(CustomPropertiesUri))
            {
                return new XElement(Cp + "Properties", new XAttribute(XNamespace.Xmlns + "vt", Vt));
            }
            using (var stream = package.GetPart(CustomPropertiesUri).GetStream(FileMode.Open, FileAccess.Read))
            {
                return XElement.Load(stream);
            }
        }

        private static XElement Find(XElement properties, string name)
        {
            return properties.Elements(Cp + "property").FirstOrDefault(p => (string)p.Attribute("name") == name);
        }

        private static void AddProperty(XElement properties, string name, string value)
        {
            // Property ids of user-defined properties start at 2 and are unique in the part.
            var pid = properties.Elements(Cp + "property").Select(p => (int)p.Attribute("pid")).DefaultIfEmpty(1).Max() + 1;
            properties.Add(new XElement(Cp + "property",
                new XAttribute("fmtid", UserDefinedFmtId),
                new XAttribute("pid", pid),
                new XAttribute("name", name),
                new XElement(Vt + "lpwstr", value)));
        }

        private static void WriteProperties(Package package, XElement properties)
        {
            PackagePart part;
            if (package.PartExists(CustomPropertiesUri))
            {
                part = package.GetPart(CustomPropertiesUri);
            }
            else
            {
                part = package.CreatePart(CustomPropertiesUri, CustomPropertiesContentType, CompressionOption.Normal);
                package.CreateRelationship(CustomPropertiesUri, TargetMode.Internal, CustomPropertiesRelationship);
            }
            using (var stream = part.GetStream(FileMode.Create, FileAccess.Write))
            {
                new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), properties).Save(stream);
            }
        }
    }
}
