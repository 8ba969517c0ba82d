/*
 * Models the properties object of each Data Factory entity kind, and of pipeline activities, with
 * each kind rendering its members in a fixed order through the AstNode writing helpers.
 * ResourcePropertiesBase fixes the common sequence and leaves a WriteMembers hook, which each kind
 * overrides to place its own members between description and annotations. Collections are created
 * in the constructors through TypeProperties.NewList with this node as owner, so they are never
 * null, and an empty one is simply left out of the JSON. Activity follows the same pattern on its
 * own, as a named node rather than a properties object.
 */
using System.Collections.Generic;
using System.Text;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// The "properties" object of a Data Factory entity: its type, description, annotations and
    /// typeProperties, the members of the entity kind, then the user's raw JSON (RawJsonProperties
    /// into this object, RawJsonTypeProperties into typeProperties), which win over the generated
    /// members of the same name.
    /// </summary>
    public abstract class ResourcePropertiesBase : AstNode
    {
        protected ResourcePropertiesBase(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Created here, so Annotations is never null; annotations are written as bare values
            // through the type property path of WriteArray.
            Annotations = TypeProperties.NewList<TypePropertyBase>(this, "Annotations");
        }

        public string Type { get; set; }

        public string Description { get; set; }

        public TypeProperties TypeProperties { get; set; }

        public VulcanCollection<TypePropertyBase> Annotations { get; private set; }

        public string RawJsonProperties { get; set; }

        public string RawJsonTypeProperties { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Output order: override properties, type, description, the members of the kind,
            // annotations, typeProperties, then the raw properties. The raw properties therefore
            // follow everything generated, including typeProperties.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            WriteString(builder, "type", Type, ref includeLeadingComma);
            WriteString(builder, "description", Description, ref includeLeadingComma);
            WriteMembers(builder, ref includeLeadingComma);
            WriteArray(builder, "annotations", Annotations, ref includeLeadingComma);
            WriteTypeProperties(builder, TypeProperties, RawJsonTypeProperties, ref includeLeadingComma);
            AppendRawJson(builder, RawJsonProperties, ref includeLeadingComma);
        }

        /// <summary>The members of the entity kind.</summary>
        protected virtual void WriteMembers(StringBuilder builder, ref bool includeLeadingComma)
        {
        }
    }

    public class IntegrationRuntimeProperties : ResourcePropertiesBase
    {
        public IntegrationRuntimeProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class LinkedServiceProperties : ResourcePropertiesBase
    {
        public LinkedServiceProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public LinkedServiceConnectVia ConnectVia { get; set; }

        protected override void WriteMembers(StringBuilder builder, ref bool includeLeadingComma)
        {
            // connectVia is written only when it is set, as an object of its members.
            WriteObject(builder, "connectVia", ConnectVia, ref includeLeadingComma);
        }
    }

    public class DatasetProperties : ResourcePropertiesBase
    {
        public DatasetProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The structure columns and schema entries start empty and stay out of the JSON until
            // something is added.
            Structure = TypeProperties.NewList<DatasetStructureColumn>(this, "Structure");
            Schema = TypeProperties.NewList<TypePropertyBase>(this, "Schema");
        }

        public LinkedServiceReference LinkedServiceName { get; set; }

        public NestedTypeProperty Parameters { get; set; }

        public NestedTypeProperty Folder { get; set; }

        public VulcanCollection<DatasetStructureColumn> Structure { get; private set; }

        public VulcanCollection<TypePropertyBase> Schema { get; private set; }

        protected override void WriteMembers(StringBuilder builder, ref bool includeLeadingComma)
        {
            // Within the members of a dataset the order is linkedServiceName, parameters, folder,
            // structure, schema, and each absent one is skipped.
            WriteObject(builder, "linkedServiceName", LinkedServiceName, ref includeLeadingComma);
            WriteObject(builder, "parameters", Parameters, ref includeLeadingComma);
            WriteObject(builder, "folder", Folder, ref includeLeadingComma);
            WriteArray(builder, "structure", Structure, ref includeLeadingComma);
            WriteArray(builder, "schema", Schema, ref includeLeadingComma);
        }
    }

    public class TriggerProperties : ResourcePropertiesBase
    {
        public TriggerProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Pipelines = TypeProperties.NewList<TypePropertyBase>(this, "Pipelines");
        }

        public VulcanCollection<TypePropertyBase> Pipelines { get; private set; }

        protected override void WriteMembers(StringBuilder builder, ref bool includeLeadingComma)
        {
            // A tumbling window trigger runs one pipeline, written as "pipeline".
            if (Type == "TumblingWindowTrigger" && Pipelines.Count == 1)
            {
                // Example: type TumblingWindowTrigger with exactly one entry writes a single
                // pipeline object. WriteObject renders that entry as a braced object of its
                // members rather than through WriteValue, as the array form would. With zero or
                // two entries, or any other type, a pipelines array is written instead, and an
                // empty one is left out.
                WriteObject(builder, "pipeline", Pipelines[0], ref includeLeadingComma);
            }
            else
            {
                WriteArray(builder, "pipelines", Pipelines, ref includeLeadingComma);
            }
        }
    }

    public class DataflowProperties : ResourcePropertiesBase
    {
        public DataflowProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public NestedTypeProperty Folder { get; set; }

        protected override void WriteMembers(StringBuilder builder, ref bool includeLeadingComma)
        {
            WriteObject(builder, "folder", Folder, ref includeLeadingComma);
        }
    }

    public class PipelineProperties : ResourcePropertiesBase
    {
        public PipelineProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Activities start empty, and a pipeline without activities gets no activities member
            // at all.
            Activities = TypeProperties.NewList<Activity>(this, "Activities");
        }

        public VulcanCollection<Activity> Activities { get; private set; }

        public NestedTypeProperty Parameters { get; set; }

        public NestedTypeProperty Variables { get; set; }

        public NestedTypeProperty Folder { get; set; }

        public NestedTypeProperty Policy { get; set; }

        /// <summary>The number of concurrent runs; 0 (unset) is left out.</summary>
        public int Concurrency { get; set; }

        protected override void WriteMembers(StringBuilder builder, ref bool includeLeadingComma)
        {
            WriteArray(builder, "activities", Activities, ref includeLeadingComma);
            WriteObject(builder, "parameters", Parameters, ref includeLeadingComma);
            WriteObject(builder, "variables", Variables, ref includeLeadingComma);
            WriteObject(builder, "folder", Folder, ref includeLeadingComma);
            WriteObject(builder, "policy", Policy, ref includeLeadingComma);
            // Written as a bare JSON number; any nonzero value, including a negative one, is
            // written as it is.
            if (Concurrency != 0)
            {
                builder.AppendFormat("{0}\"concurrency\": {1}", includeLeadingComma ? "," : string.Empty, Concurrency);
                includeLeadingComma = true;
            }
        }
    }

    /// <summary>One activity of a pipeline or of a container activity.</summary>
    public class Activity : NamedItem
    {
        public Activity(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // All four collections exist from construction, so translators can add to them without
            // null checks.
            UserProperties = TypeProperties.NewList<TypePropertyBase>(this, "UserProperties");
            DependsOn = TypeProperties.NewList<DependsOnReference>(this, "DependsOn");
            Inputs = TypeProperties.NewList<InputOutputTable>(this, "Inputs");
            Outputs = TypeProperties.NewList<InputOutputTable>(this, "Outputs");
        }

        public string Type { get; set; }

        public string Description { get; set; }

        public TypeProperties TypeProperties { get; set; }

        public LinkedServiceReference LinkedServiceName { get; set; }

        public ActivityPolicy Policy { get; set; }

        public VulcanCollection<TypePropertyBase> UserProperties { get; private set; }

        public VulcanCollection<DependsOnReference> DependsOn { get; private set; }

        public VulcanCollection<InputOutputTable> Inputs { get; private set; }

        public VulcanCollection<InputOutputTable> Outputs { get; private set; }

        public string RawJsonProperties { get; set; }

        public string RawJsonTypeProperties { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Activity order: override properties, name from NamedItem, then type, description,
            // dependsOn, policy, userProperties, linkedServiceName, typeProperties, inputs and
            // outputs, with the raw properties last.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            WriteString(builder, "type", Type, ref includeLeadingComma);
            WriteString(builder, "description", Description, ref includeLeadingComma);
            WriteArray(builder, "dependsOn", DependsOn, ref includeLeadingComma);
            WriteObject(builder, "policy", Policy, ref includeLeadingComma);
            WriteArray(builder, "userProperties", UserProperties, ref includeLeadingComma);
            WriteObject(builder, "linkedServiceName", LinkedServiceName, ref includeLeadingComma);
            WriteTypeProperties(builder, TypeProperties, RawJsonTypeProperties, ref includeLeadingComma);
            WriteArray(builder, "inputs", Inputs, ref includeLeadingComma);
            WriteArray(builder, "outputs", Outputs, ref includeLeadingComma);
            // Raw JSON here is appended to the activity object itself, next to name and type, not
            // to a nested properties object.
            AppendRawJson(builder, RawJsonProperties, ref includeLeadingComma);
        }
    }
}
