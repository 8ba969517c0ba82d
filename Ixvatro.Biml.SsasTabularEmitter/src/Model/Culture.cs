/*
 * Culture is a named model node with two optional child nodes, LinguisticMetadata and
 * Translations, and every member handles them the same way: base class work first, then
 * LinguisticMetadata, then Translations. The property setters ignore writes while the node is
 * read-only. Otherwise they store the child, tag it with the name of the property that holds it
 * and raise change notifications. Copying goes through Duplicate: each overload ends in the
 * two-argument form, which gets a source-to-duplicate mapping and then fills the copy with
 * DuplicateInto. JSON output, Biml output, structural equality, the defined-node list and
 * reference gathering all add the two children after the base class output.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
using System;
using System.ComponentModel;
using Ixvatro.Biml.Extensions;
using Ixvatro.Biml.Extensions.SsasTabular;
using Ixvatro.Biml.SsasTabularEmitter;
using Ixvatro.Biml.SsasTabularEmitter.Model;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using System.Collections.Generic;
using Ixvatro.Utility.ComponentModel;
using VColl = Ixvatro.Utility.Collections;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Common;
using System.Reflection;
using System.Linq;
using System.Text;
using Ixvatro.Utility;

public class Culture : NamedItem
{
    /// <summary>
    /// Backing field for an owned child node; null means the element is absent, and
    /// DefinedAstNodes, equality and both serializers then skip it.
    /// </summary>
    private LinguisticMetadata _linguisticMetadata;
    private ObjectTranslation _translations;

    /// <summary>
    /// InitializeAstNode is empty, so the constructor only hands the parent to the base class.
    /// </summary>
    public Culture(IFrameworkItem parentItem) : 
            base(parentItem)
    {
        this.InitializeAstNode();
    }

    [AstXNameBinding("LinguisticMetadata", PropertyRole.OneElement, SchemaType.NotApplicable)]
    public LinguisticMetadata LinguisticMetadata
    {
        get
        {
            return this._linguisticMetadata;
        }
        set
        {
            // A write to a read-only node is silently dropped, with no exception, unless the
            // global override flag is set.
            if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
            {
                // Fast path that stores the value with no equality check, no XmlMapping update and
                // no notifications, so a child assigned here keeps whatever PropertyName it
                // already had.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    this._linguisticMetadata = value;
                    return;
                }
                // This is a reference comparison, so assigning the instance already held raises no
                // notification.
                if (this._linguisticMetadata != value)
                {
                    LinguisticMetadata oldValue = this._linguisticMetadata;
                    this._linguisticMetadata = value;
                    if (this._linguisticMetadata != null)
                    {
                        // Records which parent property holds the child, in the same
                        // XmlMapping.PropertyName field that GetSchemaLocalName reads on this
                        // node.
                        this._linguisticMetadata.XmlMapping.PropertyName = "LinguisticMetadata";
                    }
                    // The old value is captured before the overwrite so the change call receives
                    // both the previous and the new child.
                    this.VulcanOnPropertyChanged("LinguisticMetadata", oldValue, this._linguisticMetadata);
                    // A second, optional notification channel, used only when a target has been
                    // attached.
                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LinguisticMetadata"));
                    }
                }
            }
        }
    }

    [AstXNameBinding("Translations", PropertyRole.OneElement, SchemaType.NotApplicable)]
    public ObjectTranslation Translations
    {
        get
        {
            return this._translations;
        }
        set
        {
            // Same gating, fast path, tagging and notification sequence as the LinguisticMetadata
            // setter, applied to Translations.
            if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
            {
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    this._translations = value;
                    return;
                }
                if (this._translations != value)
                {
                    ObjectTranslation oldValue = this._translations;
                    this._translations = value;
                    if (this._translations != null)
                    {
                        this._translations.XmlMapping.PropertyName = "Translations";
                    }
                    this.VulcanOnPropertyChanged("Translations", oldValue, this._translations);
                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Translations"));
                    }
                }
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
        // Lookup by exact, case-sensitive name; any other name is handed to the base class.
        if (propertyName == "LinguisticMetadata")
        {
            return this.LinguisticMetadata;
        }
        if (propertyName == "Translations")
        {
            return this.Translations;
        }
        return base.GetPropertyValue(propertyName);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
    {
        // Copying by this route always throws, so callers must use Duplicate or DuplicateInto.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
        // Merging always throws as well.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
    }

    private void InitializeAstNode()
    {
    }

    public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
    {
        // A new collection is built on each call: the base nodes first, then each non-null child
        // in fixed order, so it holds from zero to two more items than the base list.
        VulcanCollection<IFrameworkItem> definedItems = new VulcanCollection<IFrameworkItem>();
        definedItems.AddRange(base.DefinedAstNodes());
        if (this._linguisticMetadata != null)
        {
            definedItems.Add(this._linguisticMetadata);
        }
        if (this._translations != null)
        {
            definedItems.Add(this._translations);
        }
        return definedItems;
    }

    public override string GetSchemaLocalName()
    {
        // Inside a collection property named Cultures the element takes the singular name Culture;
        // in any other position the base class chooses it.
        if (this.XmlMapping.PropertyName == "Cultures")
        {
            return "Culture";
        }
        return base.GetSchemaLocalName();
    }

    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
        // This node is the only scope boundary it reports.
        return new List<IScopeBoundary> { this.ScopeBoundary };
    }

    public override IFrameworkItem Duplicate()
    {
        // The overloads chain together: no parent given means the current parent, and no mapping
        // given means a new empty dictionary, so all of them reach the two-argument form.
        return this.Duplicate(this.ParentItem);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        return this.Duplicate(this.ParentItem, duplicateMapping);
    }

    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
        return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // Fills duplicateMapping with source-to-duplicate entries; the entry for this node is read
        // next through the indexer, which throws KeyNotFoundException if it was not added.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

        this.DuplicateInto(duplicateMapping[this], duplicateMapping);
        return duplicateMapping[this];
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        base.DuplicateInto(targetItem, duplicateMapping);
        // The target must be a Culture or a subclass of it; null or any other type raises
        // ArgumentException.
        if ((targetItem == null) || (typeof(Culture).IsAssignableFrom(targetItem.GetType()) == false))
        {
            throw new System.ArgumentException("Provided target node is not of the correct type.");
        }

        Culture typedTargetItem = (Culture)targetItem;
        if (this.LinguisticMetadata != null)
        {
            // A child that has an entry in the mapping is replaced by its duplicate, which is then
            // filled recursively; a child with no entry is shared by reference between the source
            // and the copy.
            if (duplicateMapping.ContainsKey(this.LinguisticMetadata) == true)
            {
                typedTargetItem.LinguisticMetadata = (LinguisticMetadata)duplicateMapping[this.LinguisticMetadata];
                // Assigning before recursing lets the setter tag the duplicate child's
                // PropertyName before its own contents are copied.
                this.LinguisticMetadata.DuplicateInto(duplicateMapping[this.LinguisticMetadata], duplicateMapping);
            }
            else
            {
                typedTargetItem.LinguisticMetadata = this.LinguisticMetadata;
            }
        }
        else
        {
            // A null source child also clears any child the target already held.
            typedTargetItem.LinguisticMetadata = null;
        }
        if (this.Translations != null)
        {
            if (duplicateMapping.ContainsKey(this.Translations) == true)
            {
                typedTargetItem.Translations = (ObjectTranslation)duplicateMapping[this.Translations];
                this.Translations.DuplicateInto(duplicateMapping[this.Translations], duplicateMapping);
            }
            else
            {
                typedTargetItem.Translations = this.Translations;
            }
        }
        else
        {
            typedTargetItem.Translations = null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
        // Creates an empty Culture under the given parent with the same XmlMapping names and no
        // children; DuplicateInto fills it afterwards.
        IFrameworkItem duplicatedItem = new Culture(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        return duplicatedItem;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(System.Text.StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
        // includeLeadingComma shows whether a property has already been written. For example, if
        // the base wrote a Name property the flag is true, and LinguisticMetadata comes out as
        // ,"LinguisticMetadata": { ... }.
        base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        if (this.LinguisticMetadata == null)
        {
            // A null child is written as null only when includeNullValues is set; otherwise it is
            // left out and the comma flag stays unchanged.
            if (includeNullValues == true)
            {
                builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma == true ? "," : string.Empty, camelCaseNames == true ? "linguisticMetadata" : "LinguisticMetadata");
                includeLeadingComma = true;
            }
        }
        else
        {
            builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma == true ? "," : string.Empty, camelCaseNames == true ? "linguisticMetadata" : "LinguisticMetadata");
            // A fresh false flag means the nested object's first property gets no leading comma;
            // overrideProperties is not passed down.
            bool __ixvatro__recursion_escape__ = false;
            this.LinguisticMetadata.GetJson(builder, null, ref __ixvatro__recursion_escape__, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Closes the nested object and ends the line.
            builder.AppendLine(" } ");
            includeLeadingComma = true;
        }

        if (this.Translations == null)
        {
            if (includeNullValues == true)
            {
                builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma == true ? "," : string.Empty, camelCaseNames == true ? "translations" : "Translations");
                includeLeadingComma = true;
            }
        }
        else
        {
            builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma == true ? "," : string.Empty, camelCaseNames == true ? "translations" : "Translations");
            bool __ixvatro__recursion_escape__ = false;
            this.Translations.GetJson(builder, null, ref __ixvatro__recursion_escape__, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            builder.AppendLine(" } ");
            includeLeadingComma = true;
        }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
        // The path is split at its first slash. One segment maps to a property of Culture, and a
        // head/tail pair hands the tail to the child's type; for example, Translations/X becomes
        // ObjectTranslation.GetReflectionInfoFromXmlParsePath("X").
        int pos = input.IndexOf('/');
        if (pos < 0)
        {
            if (input == @"LinguisticMetadata")
            {
                return typeof(Culture).GetProperty(@"LinguisticMetadata");
            }
            if (input == @"Translations")
            {
                return typeof(Culture).GetProperty(@"Translations");
            }
        }
        else
        {
            string head = input.Substring(0, pos);
            string tail = input.Substring(pos + 1);
            if (head == @"LinguisticMetadata")
            {
                return LinguisticMetadata.GetReflectionInfoFromXmlParsePath(tail);
            }
            if (head == @"Translations")
            {
                return ObjectTranslation.GetReflectionInfoFromXmlParsePath(tail);
            }
        }
        // Any unmatched path, split or not, is passed whole to NamedItem.
        return NamedItem.GetReflectionInfoFromXmlParsePath(input);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
        // The only parent property listed for a Culture is Model.Cultures.
        return new List<PropertyInfo>() { typeof(Model).GetProperty(@"Cultures") };
    }
    public override bool StructureEquals(object value)
    {
        // null or a non-Culture value compares unequal.
        Culture typedValue = value as Culture;
        return typedValue != null && StructureEquals(typedValue);
    }

    private bool StructureEquals(Culture value)
    {
        if (!base.StructureEquals(value))
        {
            return false;
        }
        // The same reference, including both null, counts as equal; otherwise this side must be
        // non-null and structurally equal, so a null here against a non-null value returns false.
        if (this.LinguisticMetadata != value.LinguisticMetadata)
        {
            if ((this.LinguisticMetadata == null) || !this.LinguisticMetadata.StructureEquals(value.LinguisticMetadata))
            {
                return false;
            }
        }
        if (this.Translations != value.Translations)
        {
            if ((this.Translations == null) || !this.Translations.StructureEquals(value.Translations))
            {
                return false;
            }
        }
        return true;
    }

    public static new string FriendlyTypeNameStatic
    {
        get
        {
            return "Culture";
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName
    {
        get
        {
            return FriendlyTypeNameStatic;
        }
    }

    public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
    {
        List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> returnList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        // The base references come first, then those reported by each present child.
        returnList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
        if (this.LinguisticMetadata != null)
        {
            returnList.AddRange(this.LinguisticMetadata.GetAllItemsReferencedByDefinedSuccessors());
        }
        if (this.Translations != null)
        {
            returnList.AddRange(this.Translations.GetAllItemsReferencedByDefinedSuccessors());
        }
        return returnList;
    }

    public new static object GetDefaultValue(string propertyName)
    {
        // Culture adds no defaults of its own, so every lookup is answered by NamedItem.
        return NamedItem.GetDefaultValue(propertyName);
    }

    public new static T GetDefaultValue<T>(string propertyName)
    {
        // A plain cast, so a T that does not match the stored default throws InvalidCastException.
        return (T)GetDefaultValue(propertyName);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        // The tag comes from GetSchemaLocalName, so one instance may be written as Culture or
        // under a name from the base class, depending on where it sits.
        string tag = this.GetSchemaLocalName();
        builder.Append(indentCount, @"<{0}", tag);
        this.GetBimlAttributeFragment(builder);
        if (includeDefaultNamespace)
        {
            // Only the outermost call adds the namespace; children are always written with false.
            builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
        }
        // With no child content the element closes itself as <Culture ... />; otherwise the
        // children are indented one level deeper and an explicit closing tag follows.
        if (!this.HasAnyBimlChildNodes())
        {
            builder.AppendLine(" />");
            return;
        }
        builder.AppendLine(">");

        this.GetBimlChildFragment(builder, indentCount + 1);
        builder.AppendLine(indentCount, @"</{0}>", tag);
    }

    protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
    {
        // True if the base class or either child wrote anything.
        bool childPropertyFound = base.GetBimlChildFragment(builder, indentCount);
        if (this.LinguisticMetadata != null)
        {
            childPropertyFound = true;
            this.LinguisticMetadata.GetBimlFragment(builder, indentCount, false);
        }
        if (this.Translations != null)
        {
            childPropertyFound = true;
            this.Translations.GetBimlFragment(builder, indentCount, false);
        }
        return childPropertyFound;
    }

    protected override bool HasAnyBimlChildNodes()
    {
        // This check must match what GetBimlChildFragment writes, or an element could self-close
        // while it has children, or open and close with nothing inside.
        return (this.LinguisticMetadata != null) || (this.Translations != null) || base.HasAnyBimlChildNodes();
    }
}
}
