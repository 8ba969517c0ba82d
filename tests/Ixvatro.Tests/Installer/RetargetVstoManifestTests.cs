/*
 * Drives the RetargetVstoManifest installer custom action against real Office Open XML workbooks.
 * Run builds a Session that logs to a StringWriter and points CAMANIFESTBASEDIR at a directory,
 * then calls the action, which works on the fixed workbook name there. WriteWorkbook builds a
 * minimal package by hand with System.IO.Packaging, including a custom property of its own. The
 * tests then read the custom properties back with CustomProperties and count phrases in the log.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Deployment.WindowsInstaller;
using VstoCustomActions;
using Xunit;

namespace Ixvatro.Tests.Installer
{
    public class RetargetVstoManifestTests : IDisposable
    {
        /// <summary>
        /// WriteWorkbook and CustomProperties both use this namespace, so the elements written and
        /// the elements read match.
        /// </summary>
        private static readonly XNamespace Cp = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        /// <summary>
        /// Each test instance gets one temp root, which Dispose removes.
        /// </summary>
        private readonly string _root = Directory.CreateTempSubdirectory("ixvatro-ca-").FullName;
        private readonly StringWriter _log = new StringWriter();

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void LinksTheWorkbookAndASecondInstallReplacesTheLink()
        {
            var first = Directory.CreateDirectory(Path.Combine(_root, "first")).FullName;
            var second = Directory.CreateDirectory(Path.Combine(_root, "second")).FullName;
            // Only the first directory gets a freshly built workbook; the second receives a copy
            // that is already linked.
            WriteWorkbook(Path.Combine(first, "BimlFlex.xlsx"));

            Assert.Equal(ActionResult.Success, Run(first));
            // Copying after the first run carries its link into the second directory, so the
            // second run must replace an existing link.
            File.Copy(Path.Combine(first, "BimlFlex.xlsx"), Path.Combine(second, "BimlFlex.xlsx"));
            Assert.Equal(ActionResult.Success, Run(second));

            var properties = CustomProperties(Path.Combine(second, "BimlFlex.xlsx"));
            // Author, written by WriteWorkbook, keeps its first place. The action adds the two
            // link properties after it, and the second run does not duplicate them.
            Assert.Equal(new[] { "Author", "_AssemblyName", "_AssemblyLocation" }, properties.Select(p => (string)p.Attribute("name")));
            Assert.Equal("4E3C66D5-58D4-491E-A7D4-64AF99AF6E8B", properties[1].Value);
            // The location is the file URI of the add-in manifest in the second directory,
            // followed by two bar-separated fields. A path left over from the first directory
            // fails here.
            Assert.Equal(new Uri(Path.Combine(second, "BimlFlexAddin.vsto")).AbsoluteUri + "|4155437f-43db-423d-b9ed-bc96e551bc37|vstolocal", properties[2].Value);
            var log = _log.ToString();
            // Split yields one more piece than there are matches, so Length - 1 counts
            // occurrences. The first run finds nothing to remove and the second removes once,
            // while both runs add.
            Assert.Equal(1, log.Split("Removing Customization").Length - 1);
            Assert.Equal(2, log.Split("Added Customization").Length - 1);
        }

        [Fact]
        public void MissingWorkbookSucceedsAndTouchesNothing()
        {
            // With no workbook in the directory, the action still reports success.
            Assert.Equal(ActionResult.Success, Run(_root));

            // The action creates no workbook when it finds none.
            Assert.Empty(Directory.EnumerateFileSystemEntries(_root));
            // The expected workbook path is logged even though the file is absent.
            Assert.Contains("Document Path: " + Path.Combine(_root, "BimlFlex.xlsx"), _log.ToString());
            Assert.DoesNotContain("Adding Customization", _log.ToString());
        }

        [Fact]
        public void ErrorIsLoggedAndRethrown()
        {
            // Plain text under the workbook name cannot be opened as a package.
            File.WriteAllText(Path.Combine(_root, "BimlFlex.xlsx"), "not a workbook");

            // ThrowsAny accepts any exception type. The full name of whatever type is thrown must
            // then appear in the log.
            var error = Assert.ThrowsAny<Exception>(() => Run(_root));

            Assert.Contains("Ixvatro - CA - ERROR: " + error.GetType().FullName, _log.ToString());
        }

        private ActionResult Run(string baseDir)
        {
            // The session writes its log to _log, which the assertions read afterwards.
            var session = new Session(_log);
            session["CAMANIFESTBASEDIR"] = baseDir;
            return CustomActions.RetargetVstoManifest(session);
        }

        // A minimal workbook: one empty sheet, plus a custom property of its own that must survive.
        private static void WriteWorkbook(string path)
        {
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rels = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            // FileMode.Create overwrites any file already at the path, and disposing the package
            // writes it to disk.
            using (var package = Package.Open(path, FileMode.Create))
            {
                // The sheet entry in this XML refers to relationship id rId1, which the sheet
                // relationship below must carry.
                var workbook = AddPart(package, "/xl/workbook.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml",
                    "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + rels + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                package.CreateRelationship(workbook.Uri, TargetMode.Internal, rels + "/officeDocument");
                var sheet = AddPart(package, "/xl/worksheets/sheet1.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml",
                    "<worksheet xmlns=\"" + main + "\"><sheetData/></worksheet>");
                // The explicit id ties this relationship to the r:id attribute in the workbook
                // XML.
                workbook.CreateRelationship(sheet.Uri, TargetMode.Internal, rels + "/worksheet", "rId1");
                // One Author property with pid 2. It comes first in the part, and the first test
                // expects it to survive in that place.
                var custom = AddPart(package, "/docProps/custom.xml", "application/vnd.openxmlformats-officedocument.custom-properties+xml",
                    "<Properties xmlns=\"" + Cp.NamespaceName + "\" xmlns:vt=\"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes\">"
                    + "<property fmtid=\"{D5CDD505-2E9C-101B-9397-08002B2CF9AE}\" pid=\"2\" name=\"Author\"><vt:lpwstr>Ixvatro</vt:lpwstr></property></Properties>");
                package.CreateRelationship(custom.Uri, TargetMode.Internal, rels + "/custom-properties");
            }
        }

        private static PackagePart AddPart(Package package, string uri, string contentType, string xml)
        {
            // Package part URIs are relative and start with a slash.
            var part = package.CreatePart(new Uri(uri, UriKind.Relative), contentType);
            using (var stream = part.GetStream())
            {
                // The using block closes the stream as soon as the XML bytes are written.
                stream.Write(Encoding.UTF8.GetBytes(xml));
            }
            return part;
        }

        private static XElement[] CustomProperties(string path)
        {
            using (var package = Package.Open(path, FileMode.Open, FileAccess.Read))
            using (var stream = package.GetPart(new Uri("/docProps/custom.xml", UriKind.Relative)).GetStream())
            {
                // Elements come back in document order, which the first test's order check relies
                // on.
                return XElement.Load(stream).Elements(Cp + "property").ToArray();
            }
        }
    }
}
