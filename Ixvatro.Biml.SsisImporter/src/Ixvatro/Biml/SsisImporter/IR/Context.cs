using System;
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.Translator;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.IR
{
    /// <summary>
    /// The state of one import: its options and results, the connection translator, the package
    /// being translated and the nodes made so far by SSIS id (so references by DTSID resolve).
    /// The data-flow translators keep their state in another part of this class.
    /// </summary>
    public partial class Context
    {
        public Context(Ixvatro.SsisImportOptions ssisImportOptions, SsisImportResults ssisImportResults)
        {
            SsisImportOptions = ssisImportOptions;
            SsisImportResults = ssisImportResults;
            IdToTaskMapping = new Dictionary<Guid, AstTaskNode>();
            IdToVariableBaseMapping = new Dictionary<Guid, AstVariableBaseNode>();

            // The results tag what they register with the package this context translates.
            ssisImportResults.Context = this;
        }

        public Ixvatro.SsisImportOptions SsisImportOptions { get; private set; }

        public SsisImportResults SsisImportResults { get; private set; }

        public ConnectionManagerTranslator ConnectionManagerTranslator { get; set; }

        public IPackage CurrentPackage { get; set; }

        public Dictionary<Guid, AstTaskNode> IdToTaskMapping { get; private set; }

        public Dictionary<Guid, AstVariableBaseNode> IdToVariableBaseMapping { get; private set; }
    }
}
