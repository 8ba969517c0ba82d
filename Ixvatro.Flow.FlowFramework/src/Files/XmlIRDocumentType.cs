namespace Ixvatro.Flow.FlowFramework.Files
{
    /// <summary>
    /// The role of a document in a build. Model files are the regular documents whose contents are
    /// emitted; includes and templates only contribute to them.
    /// </summary>
    public enum XmlIRDocumentType
    {
        Unknown = -1,
        ModelFile = 0,
        Regular = 0,
        ModelInclude = 1,
        TemplateFile = 2,
        ConnectionManager = 3,
        ConfigurationMetadata = 4,
        Project = 5,
    }
}
