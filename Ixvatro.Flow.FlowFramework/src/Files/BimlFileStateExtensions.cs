using System.IO;

namespace Ixvatro.Flow.FlowFramework.Files
{
    /// <summary>
    /// The editing state of a Biml file as the generated model nodes read it. In a build every file
    /// is read from disk once, with no template code pending and no edits written back.
    /// </summary>
    public static class BimlFileStateExtensions
    {
        extension(BimlFile file)
        {
            /// <summary>The file's XML could be read.</summary>
            public bool IsParseable
            {
                get { return file.Document != null; }
            }

            /// <summary>A parse of newer text is waiting (never during a build, which parses each file once).</summary>
            public bool IsParsePending
            {
                get { return false; }
            }

            /// <summary>The file is produced by template code; the build reads plain Biml files.</summary>
            public bool HasTemplate
            {
                get { return false; }
            }

            /// <summary>The file has no copy on disk.</summary>
            public bool IsInMemoryOnly
            {
                get { return string.IsNullOrEmpty(file.FilePath) || !File.Exists(file.FilePath); }
            }

            /// <summary>Edits of the nodes are written back into the file's XML (not part of a build).</summary>
            public bool SupportIncrementalXmlEmission
            {
                get { return false; }
            }
        }
    }
}
