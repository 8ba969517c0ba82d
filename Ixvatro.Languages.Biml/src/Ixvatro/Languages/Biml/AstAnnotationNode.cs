/*
 * Defines the annotation kinds and a node whose type, tag and text are plain auto-properties bound
 * to markup names by attributes, with none of the change notification, read-only checks or
 * validation that the other nodes use.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml
{
    public enum AnnotationType
    {
        Tag,
        Description,
        CodeComment,
        Documentation,
    }

    /// <summary>&lt;Annotation AnnotationType="Tag" Tag="Name"&gt;text&lt;/Annotation&gt;, under any node's &lt;Annotations&gt;.</summary>
    public class AstAnnotationNode : AstNode
    {
        public AstAnnotationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("AnnotationType")]
        public AnnotationType AnnotationType { get; set; }

        [AstXNameBinding("Tag")]
        public string Tag { get; set; }

        [AstXNameBinding("__self")]
        public string Text { get; set; }
    }
}
