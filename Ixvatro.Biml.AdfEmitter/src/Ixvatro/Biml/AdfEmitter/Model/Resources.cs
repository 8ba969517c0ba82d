/*
 * Models two Azure Data Factory ARM resources, an integration runtime and a linked service, as
 * nodes in a framework tree. Each node holds a single properties child and otherwise relies on
 * RootArmTemplateResourceBase. Both classes follow the same pattern: the Properties setter
 * attaches the child, stamping its XML property name and raising change notifications. Most tree
 * operations (defined nodes, referenced items, duplication, structural equality, JSON and BIML
 * output, XML path lookup) combine the base result with that child. Duplication runs in two
 * phases: the symbol table first fills a source-to-copy map, then DuplicateInto wires each copy's
 * child from that map. Copying and merging throw instead.
 */
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.AnalysisServices.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Tuples;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Ixvatro.Biml.AdfEmitter.Model
{
/// <summary>
/// Integration runtime retrieved from Azure Data Factory.
/// </summary>
public class IntegrationRuntime 
    : RootArmTemplateResourceBase
{
    #region Initialization

    /// <summary>
    /// Backing store for Properties; in this class only the setter writes it, so it stays null
    /// until a properties child is bound or assigned.
    /// </summary>
    private IntegrationRuntimeProperties _properties;

    /// <summary>
    /// Instantiates a new <see cref="IntegrationRuntime"/> instance.
    /// </summary>
    /// <param name="parentItem">Parent framework item.</param>
    public IntegrationRuntime(IFrameworkItem parentItem) : base(parentItem)
    {
        InitializeAstNode();
    }

    #endregion

    #region Resource Properties

    /// <inheritdoc />
    protected override string ArmTemplateResourceCoreType => ArmTemplateResourceCoreTypeBase;

    /// <summary>
    /// Core ARM resource collection type.
    /// </summary>
    protected static string ArmTemplateResourceCoreTypeBase => "integrationRuntimes";

    /// <summary>
    /// Fully qualified ARM resource type.
    /// </summary>
    public static string ArmTemplateResourceType => "Microsoft.DataFactory/factories/" + ArmTemplateResourceCoreTypeBase;

    /// <summary>
    /// Definition of the integration runtime.
    /// </summary>
    [AstXNameBinding("properties", PropertyRole.Normal, SchemaType.Element, false)]
    public IntegrationRuntimeProperties Properties
    {
        get
        {
            return this._properties;
        }

        // Assignment runs in a fixed order: the read-only check, then a fast path when change
        // events are globally disabled, then a reference-change check so reassigning the same
        // object raises nothing.
        set
        {
            // On a read-only node the assignment is silently ignored unless the global override
            // flag is set; no exception is thrown and the old value stays.
            if ((!Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) && (this.IsAstNodeReadOnly)) return;
            if (Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
            {
                // With the change infrastructure disabled, the field is written directly: the
                // child's XML property name is not stamped and no events fire.
                this._properties = value;
            }
            else
            {
                // The comparison is by reference, not structure, so an equal but distinct object
                // still counts as a change.
                if (!ReferenceEquals(this._properties, value))
                {
                    // Kept so the change handler receives both the old and the new child.
                    IntegrationRuntimeProperties oldValue = this._properties;
                    this._properties = value;
                    // Stamps the child's mapping with the parent property that holds it; a null
                    // assignment has nothing to stamp.
                    if (this._properties != null) this._properties.XmlMapping.PropertyName = "Properties";
                    // Raised after the field is updated, so handlers that read Properties see the
                    // new value.
                    VulcanOnPropertyChanged("Properties", oldValue, this._properties);
                    // The notification target is optional; when present it is also told about this
                    // single-valued property change.
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Properties"));
                }
            }
        }
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
        // Matching is exact and case-sensitive, so any other name, including "properties", is
        // answered by the base class.
        if (propertyName == "Properties") return Properties; // Reference Type | Is Collection = False | Is Key = False | Is Name = False
        return base.GetPropertyValue(propertyName);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
    {
        // Throws on every call; Duplicate is the copy path this class implements.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
        // Throws on every call, whatever the arguments, including mergeBoundXObjects.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
    }

    #endregion

    #region Helper Code

    private void InitializeAstNode()
    {
        
    }

    /// <inheritdoc />
    public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
    {
        // A fresh collection is built on each call, with the base nodes first and the properties
        // child last when present.
        VulcanCollection<IFrameworkItem> baseDefinedAstNodes = new VulcanCollection<IFrameworkItem>();
        baseDefinedAstNodes.AddRange(base.DefinedAstNodes());
        // Reads the field directly; the getter adds no logic, so this gives the same value as
        // Properties.
        if (this._properties != null) baseDefinedAstNodes.Add(this._properties);
        return baseDefinedAstNodes;
    }

    /// <inheritdoc />
    public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
        // The result holds exactly one entry, this node's ScopeBoundary.
        return new System.Collections.Generic.List<IScopeBoundary> { ScopeBoundary };
    }

    #endregion

    #region Duplicate

    /// <inheritdoc />
    public override IFrameworkItem Duplicate()
    {
        // The copy keeps the same parent as the source.
        return Duplicate(ParentItem);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // Reusing a caller's map lets a larger duplication share one source-to-copy mapping.
        return Duplicate(ParentItem, duplicateMapping);
    }

    /// <inheritdoc />
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
        // A fresh map makes this node the root of its own duplication.
        return Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // First phase: the symbol table adds entries to duplicateMapping, and the indexer on the
        // next lines needs an entry for this node, otherwise it throws KeyNotFoundException.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
        // Second phase: copies this source's contents into its mapped copy.
        DuplicateInto(duplicateMapping[this], duplicateMapping);
        return duplicateMapping[this];
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        base.DuplicateInto(targetItem, duplicateMapping);

        // Base copying has already run by the time this type check can throw, so a wrong target
        // may already hold base state. Derived types pass, because IsAssignableFrom accepts
        // subclasses.
        if (targetItem == null || !typeof(IntegrationRuntime).IsAssignableFrom(targetItem.GetType()))
            throw new System.ArgumentException("Provided target node is not of the correct type.");

        IntegrationRuntime targetNode = (IntegrationRuntime)targetItem;
        if (this.Properties != null)
        {
            // Only a child that has an entry in the map is deep-copied; an unmapped child is
            // shared by reference between source and copy.
            if (duplicateMapping.ContainsKey(this.Properties))
            {
                // Assigning through the setter stamps the copy's property name and raises
                // notifications; the cast throws if the map holds a different type.
                targetNode.Properties = (IntegrationRuntimeProperties)duplicateMapping[this.Properties];
                // Recurses with the same map, so the child's copy receives the child's state and
                // its nested items resolve against the same entries.
                this.Properties.DuplicateInto(duplicateMapping[this.Properties], duplicateMapping);
            }
            else
            {
                // The same child object now sits under both nodes, and the setter stamps its
                // property name again.
                targetNode.Properties = this.Properties;
            }
        }
        else
        {
            // Clears any child the target already held, so the target mirrors the source.
            targetNode.Properties = null;
        }
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
        // Creates an empty node of the same type that carries over only the XML property name and
        // element name.
        return new IntegrationRuntime(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
    }

    #endregion

    #region JSON Export

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
        // Base members are written first and may set includeLeadingComma, which decides whether a
        // comma comes before the properties member.
        base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        if (this.Properties != null)
        {
            // For example, after a prior member with camelCaseNames set, this writes
            // ,"properties": { and the nested members follow inside the braces.
            builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
            // The nested object tracks its own commas, so its first member has no leading comma.
            bool subLeadingComma = false;
            // Override values are passed as null here, so they reach only the base members of this
            // node and not the child.
            this.Properties.GetJson(builder, null, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            builder.AppendLine(" } ");
            // Tells later writers that a member has already been emitted.
            includeLeadingComma = true;
        }
        else if (includeNullValues)
        {
            // Without a child, the member appears as null only when includeNullValues is set;
            // otherwise it is left out and the comma flag is unchanged.
            builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
            includeLeadingComma = true;
        }
    }

    #endregion

    #region XML Fragment Parsing

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
        // Paths are split at the first slash, found by ordinal search; for example, properties/x
        // splits into the field "properties" and the remainder "x".
        int separatorIndex = input.IndexOf("/", System.StringComparison.Ordinal);
        if (separatorIndex < 0)
        {
            // A bare "properties" resolves to this class's Properties PropertyInfo.
            if (input == "properties") return typeof(IntegrationRuntime).GetProperty("Properties");
        }
        else
        {
            string field = input.Substring(0, separatorIndex);
            string remainder = input.Substring(separatorIndex + 1);

            // Deeper paths under properties go to the child type with the first segment removed,
            // and its result is returned as is.
            if (field == "properties") return IntegrationRuntimeProperties.GetReflectionInfoFromXmlParsePath(remainder);
        }

        // Any other path, including a differently cased "Properties", is resolved by the base
        // class.
        return RootArmTemplateResourceBase.GetReflectionInfoFromXmlParsePath(input);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
        // Returns a new empty list, so no potential parent properties are reported for this type.
        return new System.Collections.Generic.List<PropertyInfo>();
    }    

    #endregion

    #region Structure Equality

    /// <inheritdoc />
    public override bool StructureEquals(object value)
    {
        // A null value or a value of another type gives false without further checks.
        IntegrationRuntime other = value as IntegrationRuntime;
        return other != null && StructureEquals(other);
    }

    private bool StructureEquals(IntegrationRuntime value)
    {
        // Base members are compared first, and a mismatch there skips the child comparison.
        if (!base.StructureEquals(value)) return false;

        // The same reference, including both sides null, counts as equal without a deep
        // comparison.
        if (!ReferenceEquals(this.Properties, value.Properties))
        {
            // Here at most one side is null: null on this side means unequal, while null on the
            // other side is left to the child's StructureEquals.
            if (this.Properties == null) return false;
            if (!this.Properties.StructureEquals(value.Properties)) return false;
        }

        return true;
    }

    #endregion

    #region Metadata

    /// <summary>
    /// Friendly type name.
    /// </summary>
    public static string FriendlyTypeNameStatic => "IntegrationRuntime";

    /// <inheritdoc />
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName => FriendlyTypeNameStatic;

    #endregion

    #region Referenceable Items

    /// <inheritdoc />
    public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
    {
        // The base items come first, then the child's; entries are concatenated without removing
        // duplicates.
        System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> itemList = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        itemList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
        if (this.Properties != null) itemList.AddRange(this.Properties.GetAllItemsReferencedByDefinedSuccessors());
        return itemList;
    }

    #endregion

    #region Default Properties

    /// <summary>
    /// Gets the BIML-defined default value of the requested resource-defined property.
    /// </summary>
    /// <param name="propertyName">Name of the resource-defined property for which the default value should be retrieved.</param>
    /// <returns>The default value of the requested resource-defined property.</returns>
    public static object GetDefaultValue(string propertyName)
    {
        // No defaults are declared at this level; every name is answered by the base class.
        return RootArmTemplateResourceBase.GetDefaultValue(propertyName);
    }

    /// <summary>
    /// Gets the BIML-defined default value of the requested resource-defined property, strongly typed.
    /// </summary>
    /// <typeparam name="T">Expected type of the requested property.</typeparam>
    /// <param name="propertyName">Name of the resource-defined property for which the default value should be retrieved.</param>
    /// <returns>The default value of the requested resource-defined property.</returns>
    public static T GetDefaultValue<T>(string propertyName)
    {
        // The cast is checked only at run time: a mismatched T throws InvalidCastException, and a
        // null default cast to a value type throws NullReferenceException.
        return (T)GetDefaultValue(propertyName);
    }

    #endregion

    #region BIML Fragments

    /// <summary>
    /// Generates the BIML fragment required to produce an exact copy of this element.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetBimlFragment(Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        // The element is named by the schema local name and self-closes when it has no children;
        // with a properties child at indent 0, the output is the open tag, the child at indent 1,
        // then the closing tag.
        string schemaName = GetSchemaLocalName();
        builder.Append(indentCount, "<{0}", schemaName);
        GetBimlAttributeFragment(builder);
        // Only the outermost call adds the default namespace; child output below passes false.
        if (includeDefaultNamespace) builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
        // Checked before ">" is written, so an element without children becomes a single
        // self-closing tag rather than an empty pair of tags.
        if (!HasAnyBimlChildNodes())
        {
            builder.AppendLine(" />");
            return;
        }

        builder.AppendLine(">");
        // Children are indented one level deeper than this element.
        GetBimlChildFragment(builder, indentCount + 1);
        builder.AppendLine(indentCount, "</{0}>", schemaName);
    }

    /// <inheritdoc />
    protected override bool GetBimlChildFragment(Utility.Common.CulturedStringBuilder builder, int indentCount)
    {
        // The result tells whether the base or this override wrote any child.
        bool baseValue = base.GetBimlChildFragment(builder, indentCount);

        if (this.Properties != null)
        {
            baseValue = true;
            // The child is written without the namespace attribute because it inherits it from the
            // enclosing element.
            this.Properties.GetBimlFragment(builder, indentCount, false);
        }

        return baseValue;
    }

    /// <inheritdoc />
    protected override bool HasAnyBimlChildNodes()
    {
        // This must agree with GetBimlChildFragment: if it returned false while a child exists,
        // GetBimlFragment would self-close and the child would never be written.
        return (this.Properties != null || base.HasAnyBimlChildNodes());
    }

    #endregion
}

/// <summary>
/// Linked service retrieved from Azure Data Factory.
/// </summary>
public class LinkedService 
    : RootArmTemplateResourceBase
{
    #region Initialization

    /// <summary>
    /// Holds the linked service's single properties child; it stays null until assigned.
    /// </summary>
    private LinkedServiceProperties _properties;

    /// <summary>
    /// Instantiates a new <see cref="LinkedService"/> instance.
    /// </summary>
    /// <param name="parentItem">Parent framework item.</param>
    public LinkedService(IFrameworkItem parentItem) : base(parentItem)
    {
        InitializeAstNode();
    }

    #endregion

    #region Resource Properties

    /// <inheritdoc />
    protected override string ArmTemplateResourceCoreType => ArmTemplateResourceCoreTypeBase;

    /// <summary>
    /// Core ARM resource collection type.
    /// </summary>
    protected static string ArmTemplateResourceCoreTypeBase => "linkedServices";

    /// <summary>
    /// Fully qualified ARM resource type.
    /// </summary>
    public static string ArmTemplateResourceType => "Microsoft.DataFactory/factories/" + ArmTemplateResourceCoreTypeBase;

    /// <summary>
    /// Definition of the linked service.
    /// </summary>
    [AstXNameBinding("properties", PropertyRole.Normal, SchemaType.Element, false)]
    public LinkedServiceProperties Properties
    {
        get
        {
            return this._properties;
        }

        set
        {
            // On a read-only node the assignment is silently dropped unless the global override is
            // on.
            if ((!Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) && (this.IsAstNodeReadOnly)) return;
            // When change events are globally disabled, the value is written directly, with no
            // name stamping and no notification.
            if (Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
            {
                this._properties = value;
            }
            else
            {
                // Only a different object reference triggers stamping and events.
                if (!ReferenceEquals(this._properties, value))
                {
                    LinkedServiceProperties oldValue = this._properties;
                    this._properties = value;
                    // Stamping records which parent property owns the child.
                    if (this._properties != null) this._properties.XmlMapping.PropertyName = "Properties";
                    // The handler receives the old and the new value after the field is set.
                    VulcanOnPropertyChanged("Properties", oldValue, this._properties);
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Properties"));
                }
            }
        }
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
        // Only the exact, case-sensitive name Properties is handled here; all others go to the
        // base class.
        if (propertyName == "Properties") return Properties; // Reference Type | Is Collection = False | Is Key = False | Is Name = False
        return base.GetPropertyValue(propertyName);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
    {
        // Throws for every input, so this type can be duplicated but not copied.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
        // Throws for every input, so merging into this type is not possible.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
    }

    #endregion

    #region Helper Code

    private void InitializeAstNode()
    {
        
    }

    /// <inheritdoc />
    public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
    {
        VulcanCollection<IFrameworkItem> baseDefinedAstNodes = new VulcanCollection<IFrameworkItem>();
        baseDefinedAstNodes.AddRange(base.DefinedAstNodes());
        // The child, when present, is appended after the base nodes.
        if (this._properties != null) baseDefinedAstNodes.Add(this._properties);
        return baseDefinedAstNodes;
    }

    /// <inheritdoc />
    public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
        // Returns a single-entry list containing this node's scope boundary.
        return new System.Collections.Generic.List<IScopeBoundary> { ScopeBoundary };
    }

    #endregion

    #region Duplicate

    /// <inheritdoc />
    public override IFrameworkItem Duplicate()
    {
        return Duplicate(ParentItem);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        return Duplicate(ParentItem, duplicateMapping);
    }

    /// <inheritdoc />
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
        // A new map makes this node the root of the duplication.
        return Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // After this call the map must contain this node, or the indexer below throws
        // KeyNotFoundException.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
        DuplicateInto(duplicateMapping[this], duplicateMapping);
        return duplicateMapping[this];
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        base.DuplicateInto(targetItem, duplicateMapping);

        // Derived targets pass this check because IsAssignableFrom accepts subclasses.
        if (targetItem == null || !typeof(LinkedService).IsAssignableFrom(targetItem.GetType()))
            throw new System.ArgumentException("Provided target node is not of the correct type.");

        LinkedService targetNode = (LinkedService)targetItem;
        if (this.Properties != null)
        {
            // A mapped child is deep-copied; an unmapped child is shared by reference.
            if (duplicateMapping.ContainsKey(this.Properties))
            {
                targetNode.Properties = (LinkedServiceProperties)duplicateMapping[this.Properties];
                // Recursion reuses the same map, so nested items resolve against the same
                // source-to-copy entries.
                this.Properties.DuplicateInto(duplicateMapping[this.Properties], duplicateMapping);
            }
            else
            {
                targetNode.Properties = this.Properties;
            }
        }
        else
        {
            // A null source child clears the target's child.
            targetNode.Properties = null;
        }
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
        // Builds an empty node that carries only the XML property and element names.
        return new LinkedService(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
    }

    #endregion

    #region JSON Export

    /// <summary>
    /// Gets the JSON fragment.
    /// </summary>
    /// <param name="builder">String builder.</param>
    /// <param name="overrideProperties">Overridden properties.</param>
    /// <param name="includeLeadingComma">Specifies whether to include a leading comma.</param>
    /// <param name="includeGuid">Specifies whether to include the GUID.</param>
    /// <param name="includeScopedName">Specifies whether to include the scoped name.</param>
    /// <param name="camelCaseNames">Specifies whether to use camel case names.</param>
    /// <param name="includeObjectType">Specifies whether to include the object type.</param>
    /// <param name="includeDefaultValues">Specifies whether to include the default values for properties.</param>
    /// <param name="includeNullValues">Specifies whether to include null values.</param>
    /// <param name="includeEmptyCollections">Specifies whether to include empty collections.</param>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
        // Base output may set includeLeadingComma before the properties member is written.
        base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        if (this.Properties != null)
        {
            builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
            // Nested members track their commas separately from this level.
            bool subLeadingComma = false;
            this.Properties.GetJson(builder, null, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // AppendLine ends the nested object with a closing brace and a line break.
            builder.AppendLine(" } ");
            includeLeadingComma = true;
        }
        else if (includeNullValues)
        {
            // Written as an explicit null only when null values are requested.
            builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
            includeLeadingComma = true;
        }
    }

    #endregion

    #region XML Fragment Parsing

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
        // Only the first slash splits the path; for example, properties/a/b passes a/b to the
        // child type.
        int separatorIndex = input.IndexOf("/", System.StringComparison.Ordinal);
        if (separatorIndex < 0)
        {
            if (input == "properties") return typeof(LinkedService).GetProperty("Properties");
        }
        else
        {
            string field = input.Substring(0, separatorIndex);
            string remainder = input.Substring(separatorIndex + 1);

            if (field == "properties") return LinkedServiceProperties.GetReflectionInfoFromXmlParsePath(remainder);
        }

        // Paths not matched here are resolved by the base class.
        return RootArmTemplateResourceBase.GetReflectionInfoFromXmlParsePath(input);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
        // Always an empty list; this type reports no potential parent properties.
        return new System.Collections.Generic.List<PropertyInfo>();
    }    

    #endregion

    #region Structure Equality

    /// <inheritdoc />
    public override bool StructureEquals(object value)
    {
        LinkedService other = value as LinkedService;
        // A null value or a value of any other type gives false.
        return other != null && StructureEquals(other);
    }

    private bool StructureEquals(LinkedService value)
    {
        if (!base.StructureEquals(value)) return false;

        // Reference-equal children, including two nulls, need no deeper check.
        if (!ReferenceEquals(this.Properties, value.Properties))
        {
            // A null child here against a non-null one on the other side means unequal.
            if (this.Properties == null) return false;
            if (!this.Properties.StructureEquals(value.Properties)) return false;
        }

        return true;
    }

    #endregion

    #region Metadata

    /// <summary>
    /// Friendly type name.
    /// </summary>
    public static string FriendlyTypeNameStatic => "LinkedService";

    /// <inheritdoc />
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName => FriendlyTypeNameStatic;

    #endregion

    #region Referenceable Items

    /// <inheritdoc />
    public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
    {
        System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> itemList = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        itemList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
        // The child's references are appended after the base's, without removing duplicates.
        if (this.Properties != null) itemList.AddRange(this.Properties.GetAllItemsReferencedByDefinedSuccessors());
        return itemList;
    }

    #endregion

    #region Default Properties

    /// <summary>
    /// Gets the BIML-defined default value of the requested resource-defined property.
    /// </summary>
    /// <param name="propertyName">Name of the resource-defined property for which the default value should be retrieved.</param>
    /// <returns>The default value of the requested resource-defined property.</returns>
    public static object GetDefaultValue(string propertyName)
    {
        // Every default comes from the base class.
        return RootArmTemplateResourceBase.GetDefaultValue(propertyName);
    }

    /// <summary>
    /// Gets the BIML-defined default value of the requested resource-defined property, strongly typed.
    /// </summary>
    /// <typeparam name="T">Expected type of the requested property.</typeparam>
    /// <param name="propertyName">Name of the resource-defined property for which the default value should be retrieved.</param>
    /// <returns>The default value of the requested resource-defined property.</returns>
    public static T GetDefaultValue<T>(string propertyName)
    {
        // Throws at run time if the default cannot be cast to T.
        return (T)GetDefaultValue(propertyName);
    }

    #endregion

    #region BIML Fragments

    /// <summary>
    /// Generates the BIML fragment required to produce an exact copy of this element.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetBimlFragment(Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        string schemaName = GetSchemaLocalName();
        // The opening tag is written at the given indent, and attributes follow on the same line.
        builder.Append(indentCount, "<{0}", schemaName);
        GetBimlAttributeFragment(builder);
        // The namespace attribute is added only on the outermost call.
        if (includeDefaultNamespace) builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
        // With no children, the tag self-closes and the method returns early.
        if (!HasAnyBimlChildNodes())
        {
            builder.AppendLine(" />");
            return;
        }

        builder.AppendLine(">");
        GetBimlChildFragment(builder, indentCount + 1);
        // The closing tag goes back to the element's own indent.
        builder.AppendLine(indentCount, "</{0}>", schemaName);
    }

    /// <inheritdoc />
    protected override bool GetBimlChildFragment(Utility.Common.CulturedStringBuilder builder, int indentCount)
    {
        bool baseValue = base.GetBimlChildFragment(builder, indentCount);

        if (this.Properties != null)
        {
            // Set to true whenever the child is written, whatever the base returned.
            baseValue = true;
            this.Properties.GetBimlFragment(builder, indentCount, false);
        }

        return baseValue;
    }

    /// <inheritdoc />
    protected override bool HasAnyBimlChildNodes()
    {
        // Either the child or any base child makes the element non-empty.
        return (this.Properties != null || base.HasAnyBimlChildNodes());
    }

    #endregion
}
}
