/*
 * Models the translations of a tabular model into one culture as a tree that mirrors the model. A
 * culture holds model translations, which hold table, calculation-group and perspective
 * translations. Tables hold column, measure and hierarchy translations, and hierarchies hold level
 * translations. Every node inherits a translated caption and description from one base class. Each
 * node names the object it translates by a plain string, so it links to that object by name only,
 * not through a node reference.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Tabular
{
    /// <summary>The translations of a model into one culture (LocaleName, e.g. fr-FR).</summary>
    public class AstTabularTranslationCultureNode : AstNode
    {
        public AstTabularTranslationCultureNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("LocaleName")]
        public string LocaleName { get; set; }

        /// <summary>
        /// The name Model is bound twice: here it binds child elements, while on
        /// AstTabularModelTranslationNode it binds the string naming the translated model.
        /// </summary>
        [AstXNameBinding("Model")]
        public VulcanCollection<AstTabularModelTranslationNode> Models { get; private set; }
    }

    /// <summary>A caption and description in the culture of the enclosing translation.</summary>
    public abstract class AstTabularTranslationBaseNode : AstNode
    {
        protected AstTabularTranslationBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Shared by every translation node below. Either value may be left null independently of
        /// the other.
        /// </summary>
        [AstXNameBinding("TranslatedCaption")]
        public string TranslatedCaption { get; set; }

        [AstXNameBinding("TranslatedDescription")]
        public string TranslatedDescription { get; set; }
    }

    public class AstTabularModelTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularModelTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The model's name as plain text, not a reference to the model node.
        /// </summary>
        [AstXNameBinding("Model")]
        public string Model { get; set; }

        /// <summary>
        /// As with Model on the culture, Table binds child elements here and the name string on
        /// AstTabularTableTranslationNode.
        /// </summary>
        [AstXNameBinding("Table")]
        public VulcanCollection<AstTabularTableTranslationNode> Tables { get; private set; }

        [AstXNameBinding("CalculationGroup")]
        public VulcanCollection<AstTabularCalculationGroupTranslationNode> CalculationGroups { get; private set; }

        [AstXNameBinding("Perspective")]
        public VulcanCollection<AstTabularPerspectiveTranslationNode> Perspectives { get; private set; }
    }

    public class AstTabularTableTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularTableTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Table")]
        public string Table { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTabularColumnTranslationNode> Columns { get; private set; }

        [AstXNameBinding("Measure")]
        public VulcanCollection<AstTabularMeasureTranslationNode> Measures { get; private set; }

        [AstXNameBinding("Hierarchy")]
        public VulcanCollection<AstTabularHierarchyTranslationNode> Hierarchies { get; private set; }
    }

    public class AstTabularCalculationGroupTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularCalculationGroupTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("CalculationGroup")]
        public string CalculationGroup { get; set; }

        /// <summary>
        /// Calculation groups translate only their columns, and they reuse the same column
        /// translation node that tables use.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstTabularColumnTranslationNode> Columns { get; private set; }
    }

    public class AstTabularColumnTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularColumnTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }
    }

    public class AstTabularMeasureTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularMeasureTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Measure")]
        public string Measure { get; set; }

        /// <summary>
        /// Measures and hierarchies carry a translated display folder. Columns do not.
        /// </summary>
        [AstXNameBinding("TranslatedDisplayFolder")]
        public string TranslatedDisplayFolder { get; set; }
    }

    public class AstTabularHierarchyTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularHierarchyTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Hierarchy")]
        public string Hierarchy { get; set; }

        [AstXNameBinding("TranslatedDisplayFolder")]
        public string TranslatedDisplayFolder { get; set; }

        /// <summary>
        /// Levels are matched to the hierarchy's levels by the Level name string on each child.
        /// </summary>
        [AstXNameBinding("Level")]
        public VulcanCollection<AstTabularHierarchyLevelTranslationNode> Levels { get; private set; }
    }

    public class AstTabularHierarchyLevelTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularHierarchyLevelTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Level")]
        public string Level { get; set; }
    }

    public class AstTabularPerspectiveTranslationNode : AstTabularTranslationBaseNode
    {
        public AstTabularPerspectiveTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Perspectives carry only the caption and description from the base class, keyed by this
        /// name.
        /// </summary>
        [AstXNameBinding("Perspective")]
        public string Perspective { get; set; }
    }
}
