using System;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>How a language's documents are parsed: their XML namespace and the type of their root node.</summary>
    public class LanguageSettings
    {
        public LanguageSettings(string defaultXmlNamespace, Type rootType)
        {
            DefaultXmlNamespace = defaultXmlNamespace;
            RootType = rootType;
        }

        public string DefaultXmlNamespace { get; private set; }

        public Type RootType { get; private set; }

        public bool ForceDisableIncrementalChangeTracking { get; set; }

        public bool AddToHeadOfCollectionByDefault { get; set; }
    }
}
