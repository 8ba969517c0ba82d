using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml
{
    public enum BimlBoolean
    {
        False,
        True,
    }

    /// <summary>The Biml element names of tasks, as task translators' mapping attributes name them.</summary>
    public static class LanguageConstants
    {
        public const string AzureBlobDownloadTask = "AzureBlobDownload";
        public const string BulkInsertTask = "BulkInsert";
        public const string CheckDatabaseIntegrityTask = "CheckDatabaseIntegrity";
        public const string ExpressionTask = "Expression";
        public const string HadoopFileSystemTask = "HadoopFileSystem";
    }

    /// <summary>The SSIS executable types of those tasks.</summary>
    public static class CatalogConstants
    {
        public const string AzureBlobDownloadTask = "CopyFromBlobTask";
        public const string BulkInsertTask = "Microsoft.BulkInsertTask";
        public const string CheckDatabaseIntegrityTask = "Microsoft.DbMaintenanceCheckIntegrityTask";
        public const string ExpressionTask = "Microsoft.ExpressionTask";
        public const string HadoopFileSystemTask = "HadoopFileSystemTask";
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
