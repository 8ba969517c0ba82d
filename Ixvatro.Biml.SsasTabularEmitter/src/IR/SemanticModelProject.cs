/*
 * Builds a tabular semantic-model project file by loading an embedded template project XML when
 * constructed and editing it in memory. AddName, AddDeploymentServerInfo and ModifyAllTags
 * overwrite the text of every element with a given tag name. AddCodeFile inserts a Compile item
 * into the template's first MSBuild ItemGroup. Save then writes the edited document to disk, so
 * edits must come before Save to be included.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.IR
{
    using System.Globalization;
    using System.Xml;
    using System.Xml.XPath;
    using Ixvatro.Utility.Files;
    using Ixvatro.Biml.SsasTabularEmitter.Properties;

    internal class SemanticModelProject
    {
        public string Name { get; private set; }

        private readonly XmlDocument _projectXmlDocument;

        public SemanticModelProject(string projectName)
        {
            this.Name = projectName;
            _projectXmlDocument = new XmlDocument();
            // Each instance gets its own freshly loaded copy of the template, so edits never leak
            // between projects.
            _projectXmlDocument.Load(GetType().Assembly.GetManifestResourceStream("Ixvatro.Biml.SsasTabularEmitter.Content.AnalysisProject.smproj"));
        }

        public void Save(string ssasPath)
        {
            if (_projectXmlDocument != null)
            {
                // The file name is the project Name, a dot, then the resource extension; for Name
                // "Sales" the file is "Sales." plus that extension, placed under ssasPath.
                string projectPath = PathManager.AddSubpath(ssasPath, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Name, Resources.ExtensionSsasSemanticModelProjectFile));
                _projectXmlDocument.Save(projectPath);
            }
        }

        public void AddName(string name)
        {
            // Every matching element is rewritten, not just the first, so duplicate Name elements
            // all get the same value.
            XmlNodeList nameCollection = this._projectXmlDocument.GetElementsByTagName("Name");

            for (int i = 0; i < nameCollection.Count; ++i)
            {
                XmlNode nameNode = nameCollection.Item(i);

                if (nameNode != null)
                {
                    nameNode.InnerText = name;
                }
            }
        }

        public void AddDeploymentServerInfo(string serverName, string databaseName, string modelName)
        {
            this.ModifyAllTags("DeploymentServerName", serverName);
            this.ModifyAllTags("DeploymentServerDatabase", databaseName);
            this.ModifyAllTags("DeploymentServerCubeName", modelName);
        }

        public void ModifyAllTags(string tagName, string value)
        {
            XmlNodeList tagCollection = this._projectXmlDocument.GetElementsByTagName(tagName);

            for (int i = 0; i < tagCollection.Count; ++i)
            {
                XmlNode tagNode = tagCollection.Item(i);

                if (tagNode != null)
                {
                    tagNode.InnerText = value;
                }
            }
        }

        public void AddCodeFile(string fileName)
        {
            const string Namespace = "http://schemas.microsoft.com/developer/msbuild/2003";

            // Matching uses the MSBuild namespace, so ItemGroup elements in any other namespace
            // are ignored; only the first match is edited.
            XPathNodeIterator itemGroupSelector = this._projectXmlDocument.CreateNavigator().SelectDescendants("ItemGroup", Namespace, false);

            itemGroupSelector.MoveNext();

            XPathNavigator itemGroupNav = itemGroupSelector.Current;

            itemGroupNav.PrependChildElement(string.Empty, "Compile", Namespace, string.Empty);
            // Moves onto the Compile element just prepended, so the Include attribute and the
            // SubType child land on it, giving Compile Include=fileName containing SubType "Code".
            itemGroupNav.MoveToFirstChild();
            itemGroupNav.CreateAttribute(string.Empty, "Include", string.Empty, fileName);
            itemGroupNav.AppendChildElement(string.Empty, "SubType", Namespace, "Code");
        }
    }
}
