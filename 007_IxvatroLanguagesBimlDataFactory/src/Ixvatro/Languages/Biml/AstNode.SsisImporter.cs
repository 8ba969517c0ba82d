using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml
{
    public enum BimlBoolean
    {
        False,
        True,
    }

    public abstract partial class AstNode
    {
        /// <summary>The Name a named node has until one is given.</summary>
        public const string NameDefaultValue = null;
    }

    public static class AstNodeExtensions
    {
        /// <summary>Adds an annotation (a Tag names its tag) to the node.</summary>
        public static AstAnnotationNode AddAnnotation(this AstNode node, AnnotationType annotationType, string text, string tag)
        {
            var annotation = new AstAnnotationNode(node) { AnnotationType = annotationType, Text = text, Tag = tag };
            node.Annotations.Add(annotation);
            return annotation;
        }

        /// <summary>Takes the node out of its parent: out of the list that holds it, or off the property that refers to it.</summary>
        public static void RemoveFromParent(this AstNode node)
        {
            foreach (var property in node.ParentItem?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var value = property.GetValue(node.ParentItem);
                if (value == node && property.CanWrite)
                {
                    property.SetValue(node.ParentItem, null);
                }
                else if (value is System.Collections.IList list && !(value is string) && list.Contains(node))
                {
                    list.Remove(node);
                }
            }
        }
    }
}
