using System.Collections.Generic;
using System.Text;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// A top-level Data Factory entity: one JSON file, or one resource of an ARM template. Name is
    /// what is written ("[concat(parameters('factoryName'), '/x')]" in ARM mode), RawName the plain
    /// name. ArmTemplateId and ArmTemplateResourceId are the two forms other resources name it by in
    /// their ArmTemplateDependencies; the dependency waves match dependencies against both.
    /// </summary>
    public abstract class RootArmTemplateResourceBase : NamedItem
    {
        protected RootArmTemplateResourceBase(IFrameworkItem parentItem)
            : base(parentItem)
        {
            ArmTemplateDependencies = new List<string>();
        }

        public string RawName { get; set; }

        public List<string> ArmTemplateDependencies { get; private set; }

        /// <summary>The collection name under the factory ("linkedServices", "datasets", ...).</summary>
        protected virtual string ArmTemplateResourceCoreType
        {
            get { return null; }
        }

        public virtual string ArmTemplateName
        {
            get { return "[concat(parameters('factoryName'), '/" + RawName + "')]"; }
        }

        public virtual string ArmTemplateId
        {
            get { return "[concat(variables('factoryId'), '/" + ArmTemplateResourceCoreType + "/" + RawName + "')]"; }
        }

        public virtual string ArmTemplateResourceId
        {
            get { return "[resourceId('Microsoft.DataFactory/factories/" + ArmTemplateResourceCoreType + "', parameters('factoryName'), '" + RawName + "')]"; }
        }

        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            var target = (RootArmTemplateResourceBase)targetItem;
            target.RawName = RawName;
            target.ArmTemplateDependencies.AddRange(ArmTemplateDependencies);
        }
    }

    /// <summary>A Data Factory entity whose definition is a properties object of type T.</summary>
    public abstract class FactoryResource<T> : RootArmTemplateResourceBase where T : AstNode
    {
        protected FactoryResource(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public T Properties { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            WriteObject(builder, "properties", Properties, ref includeLeadingComma);
        }
    }

    public class Dataset : FactoryResource<DatasetProperties>
    {
        public Dataset(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        protected override string ArmTemplateResourceCoreType
        {
            get { return "datasets"; }
        }

        public static string ArmTemplateResourceType
        {
            get { return "Microsoft.DataFactory/factories/datasets"; }
        }
    }

    public class Pipeline : FactoryResource<PipelineProperties>
    {
        public Pipeline(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        protected override string ArmTemplateResourceCoreType
        {
            get { return "pipelines"; }
        }

        public static string ArmTemplateResourceType
        {
            get { return "Microsoft.DataFactory/factories/pipelines"; }
        }
    }
}
