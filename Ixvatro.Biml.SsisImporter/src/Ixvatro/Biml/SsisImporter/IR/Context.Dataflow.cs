using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.Translator.Components;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.IR
{
    /// <summary>The data-flow state of an import: the pipeline being translated, its ids, and every component translated so far with its node.</summary>
    public partial class Context
    {
        private readonly Dictionary<Component, AstTransformationNode> _masterComponentMapping = new Dictionary<Component, AstTransformationNode>();

        public Pipeline CurrentPipeline { get; set; }

        public DataflowIdManager DataflowIdManager { get; set; }

        public Dictionary<Component, AstTransformationNode> MasterComponentMapping
        {
            get { return _masterComponentMapping; }
        }

        public void MergeToMasterDictionary(Dictionary<Component, AstTransformationNode> componentMapping)
        {
            foreach (var pair in componentMapping)
            {
                _masterComponentMapping[pair.Key] = pair.Value;
            }
        }
    }
}
