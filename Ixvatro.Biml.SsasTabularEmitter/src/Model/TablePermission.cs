/*
 * Models a permission entry that carries one optional filter expression string and hooks it into
 * the framework's shared item machinery. The FilterExpression setter ignores writes to read-only
 * items and counts every accepted write. It raises change notifications only when the value really
 * differs, unless change infrastructure is globally disabled. Every Duplicate overload ends in the
 * two-argument form, which looks up the target in the symbol table mapping and copies state
 * through DuplicateInto, base class first. JSON and Biml output, equality, default-value and
 * reflection lookups each handle FilterExpression here and pass every other name or property to
 * NamedItem.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
	using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
	using System.Text;
	using System.Xml.Serialization;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Metrics;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Online;
	using Ixvatro.Utility.Xml;
    
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Designers need to be able to reference the types.")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Code exists for scenarios where it is not used in this case.")]
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId="System.String.Concat(System.String,System.String)", Justification = "These strings are not passed to the user.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Some methods are not currently using instance data but may in the future.")]
    public class TablePermission : NamedItem
    {
        /// <summary>
        /// Backing value for FilterExpression; it starts as null, matching
        /// FilterExpressionDefaultValue, and this class only ever writes it through the property
        /// setter.
        /// </summary>
        private string _filterExpression;
        /// <summary>
        /// Becomes true on the first write that changes the value, and nothing in this class resets
        /// it; writing the current value again leaves it unchanged.
        /// </summary>
        private bool _isFilterExpressionExplicitlySet;
        /// <summary>
        /// Counts every write that passes the read-only check, including writes of an unchanged
        /// value; for example, setting null twice on a new item yields 2 while the explicit-set
        /// flag stays false.
        /// </summary>
        private int _countSetFilterExpression;
        
        public TablePermission(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The initialization hook has an empty body in this class, so construction state comes
            // entirely from the base constructor.
            this.InitializeAstNode();
        }
        
        [AstXNameBinding("FilterExpression", PropertyRole.Undefined, SchemaType.Undefined, false)]
        public string FilterExpression
        {
            get
            {
                return this._filterExpression;
            }
            set
            {
                // Writes are accepted when the node is not read-only, or when the global override
                // flag allows changing read-only items; otherwise the assignment is dropped
                // silently, with no exception and no counter change.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetFilterExpression++;
                    // With the global change infrastructure disabled, the value is stored and the
                    // flag updated, but no change event fires and no notification target is
                    // contacted.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._filterExpression != value)
                        {
                            _isFilterExpressionExplicitlySet = true;
                        }

                        this._filterExpression = value;
                    }
                    else
                    {
                        // Only a real change takes this path; string inequality is an ordinal,
                        // case-sensitive value comparison, so assigning an equal string raises
                        // nothing.
                        if (this._filterExpression != value)
                        {
                            // The old value is captured before the overwrite so the change event
                            // can report both the old and the new value.
                            string oldValue = this._filterExpression;
                            this._filterExpression = value;

                            _isFilterExpressionExplicitlySet = true;

                            // The item's own change event fires before the external notification
                            // target is told, and both see the already updated field.
                            this.VulcanOnPropertyChanged("FilterExpression", oldValue, this._filterExpression);
                            // The notification target is optional; when none is attached, only the
                            // item-level event is raised.
                            if (this.PropertyChangeNotificationTarget != null)
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FilterExpression"));
                            }
                        }
                    }
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            
            // Answers only the exact, case-sensitive name FilterExpression here; every other name
            // goes to the base class.
            if (propertyName == "FilterExpression")
            {
                return this.FilterExpression;
            }
            else
            {
                return base.GetPropertyValue(propertyName);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws, so state copying between existing items of this type goes through
            // DuplicateInto.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws as well, so no merge of another item's state into this one is possible
            // through this type.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        private void InitializeAstNode()
        {
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Code exists for scenarios where it is not used in this case.")]
        public override string GetSchemaLocalName()
        {
            // The element name depends on which parent property holds the item: under
            // TablePermissions it is TablePermission, otherwise the base class chooses.
            if (this.XmlMapping.PropertyName == "TablePermissions")
            {
                return "TablePermission";
            }
            else
            {
                return base.GetSchemaLocalName();
            }
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Code exists for scenarios where it is not used in this case.")]
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new single-element list holding this item's own scope boundary.
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Deep copy is not safe.")]
        public override IFrameworkItem Duplicate()
        {
            // Duplicates under the current parent; the chain goes through Duplicate(parentItem),
            // which supplies a new empty mapping.
            return Duplicate(this.ParentItem);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Provided by BFF.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Deep copy is not safe.")]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Keeps the caller's mapping so this duplicate is recorded in the same source-to-copy
            // table as the rest of that pass.
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A new, empty mapping is created, so this call starts its own duplication pass.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "duplicateMapping", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidDllImports", Justification = "Required to make BFF interact with SQL Server outside Visual Studio.")]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The next two lines index duplicateMapping[this], so this call has to leave an entry
            // for this item in the mapping; without one the dictionary indexer throws
            // KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Fills the mapped target with this item's state before it is returned, so the caller
            // gets a populated duplicate rather than a bare husk.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "duplicateMapping", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Deep copy is not safe.")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidDllImports", Justification = "Required to make BFF interact with SQL Server outside Visual Studio.")]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base-class properties are copied first, then this type adds its one field.
            base.DuplicateInto(targetItem, duplicateMapping);

            // A null target, or one that is neither TablePermission nor a subclass, is rejected
            // with ArgumentException.
            if (targetItem == null || !typeof(TablePermission).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            ((TablePermission)targetItem).FilterExpression = this.FilterExpression;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "parentItem", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Some method signatures are similar to other entities or part of a shared interface. Therefore the parameters may not be used in the specific case.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Provided by NodeBase.")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Deep copy is not safe.")]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The nested initializer assigns onto the new item's existing XmlMapping instead of
            // replacing it, and the right-hand XmlMapping is this item's. The husk therefore keeps
            // the same property and element names while FilterExpression stays null.
            return new TablePermission(parentItem)
            {
                XmlMapping = 
                {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName,
                },
            };
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Provided by BFF.")]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Base properties are written first and may update includeLeadingComma, which this
            // method then reads to decide whether FilterExpression needs a separating comma.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null value is skipped unless includeNullValues is set; includeDefaultValues is not
            // consulted, so a non-null value is always written.
            if (this.FilterExpression != null || includeNullValues)
            {
                // Example: with a leading comma pending, camelCaseNames on and a null value under
                // includeNullValues, this appends ,"filterExpression": null.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? ",": string.Empty, camelCaseNames ? "filterExpression" : "FilterExpression", this.FilterExpression == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.FilterExpression.ToString()) + "\"");
                // Set so that whatever is written next into the same object gets a comma in front
                // of it.
                includeLeadingComma = true;
            }
        }
    
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves only the bare name FilterExpression to its PropertyInfo; any other input,
            // including slash-separated paths, is handed to NamedItem, and a null input throws at
            // IndexOf.
            if (input.IndexOf("/", System.StringComparison.Ordinal) < 0 && input == "FilterExpression")
            {
                return typeof(TablePermission).GetProperty("FilterExpression");
            }
            else
            {
                return NamedItem.GetReflectionInfoFromXmlParsePath(input);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Declares Role.TablePermissions as the single property that may hold this type; each
            // call returns a new list.
            return new List<PropertyInfo> { typeof(Role).GetProperty("TablePermissions") };
        }
        
        public override bool StructureEquals(object value)
        {
            // A null or differently typed argument yields false without calling the base
            // comparison.
            TablePermission typedValue = value as TablePermission;
            return typedValue != null && this.StructureEquals(typedValue);
        }

        private bool StructureEquals(TablePermission value)
        {
            // Base structural equality is checked first, so a difference there ends the comparison
            // before FilterExpression is looked at.
            if (base.StructureEquals(value) == false)
            {
                return false;
            }
            
            // Ordinal, case-sensitive comparison; two nulls count as equal, but null does not
            // equal an empty string.
            if (this.FilterExpression != value.FilterExpression) 
            {
                return false;
            }
            
            return true;
        }
        /// <summary>The friendly type name of this type.</summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "TablePermission";
            }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                // The instance form returns the static name, so both give the same string here.
                return FriendlyTypeNameStatic;
            }
        }
        
        /// <summary>The default value of the <see cref="FilterExpression" /> property during parsing.</summary>
        public static string FilterExpressionDefaultValue
        {
            get
            {
                // Null matches the backing field's initial value, so a freshly constructed item
                // already holds its parse default.
                return null;
            }
        }
        
        public static object GetDefaultValue(string propertyName)
        {
            // Unknown names fall through to NamedItem, which decides their defaults.
            if (propertyName == "FilterExpression")
            {
                return FilterExpressionDefaultValue;
            }
            else
            {
                return NamedItem.GetDefaultValue(propertyName); 
            }
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // A plain cast of the boxed default: for FilterExpression, T of string or object gives
            // null, while a non-nullable value type T throws NullReferenceException on unboxing
            // null.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name is computed once and reused for the opening and closing tags so
            // they always match.
            string xmlTypeName = this.GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", xmlTypeName);
            // Attributes are appended while the start tag is still open, before the optional
            // namespace and before deciding on self-closing.
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // Added only when the caller asks for it, after all attributes.
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // Use self closing if possible.
            if (this.HasAnyBimlChildNodes() == false)
            {
                // With no child nodes the element closes itself on one line; for a filter of x
                // this gives <TablePermission, the base attributes, FilterExpression="x" and then
                // />.
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Children are indented one level deeper than the element, and the closing tag returns
            // to the element's own indent.
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", xmlTypeName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Base attributes come first, so FilterExpression follows everything the base class
            // writes.
            base.GetBimlAttributeFragment(builder);
            // A null filter writes no attribute, while an empty string writes FilterExpression="",
            // so the two produce different markup.
            if (this.FilterExpression != null)
            {
                builder.Append(" FilterExpression=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.FilterExpression == null ? String.Empty : this.FilterExpression.ToString()));
            }
        }
    }
}
