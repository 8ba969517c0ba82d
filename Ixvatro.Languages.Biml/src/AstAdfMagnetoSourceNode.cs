/*
 * Models a source node that reads from a dataset node and requires a query. Its Dataset reference
 * is set by name: parsing queues the DatasetName attribute as an unbound binding, and
 * BindReference later resolves it by scoped search and assigns the property. The setter keeps the
 * dataset's References list in step with each assignment. So every path that changes Dataset
 * (binding, copy, merge, duplication, ForceNull) leaves that back-reference correct. Outgoing, the
 * dataset is written as a name in XML and Biml and as its Guid in JSON.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Tuples;

namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>
    /// Type corresponding to the AdfMagnetoSource schema type.
    /// </summary>
    public class AstAdfMagnetoSourceNode : AstAdfQueryableSourceBaseNode
    {
        /// <summary>
        /// Holds the referenced dataset. It is changed only through the Dataset setter, which keeps
        /// the References lists of the old and new datasets consistent.
        /// </summary>
        private AstAdfMagnetoDatasetNode _dataset;

        /// <param name="parentItem">Parent item to attach newly created item to.</param>
        public AstAdfMagnetoSourceNode(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            InitializeAstNode();
        }

        public override void CustomValidate(ValidationReporter validationReporter)
        {
            base.CustomValidate(validationReporter);

            // Whitespace counts as missing, so a query of "  " reports the same error as null.
            if (string.IsNullOrWhiteSpace(Query))
            {
                validationReporter.Report(this, "Query", Severity.Error, ValidationCode.InvalidRequiredPropertyValue, string.Format("The 'Query' property for '{0}' must be specified.", ItemLabel), "Please supply a value for 'Query'.");
            }
        }

        /// <summary>
        /// Exposes the typed dataset to base-class code that works with any dataset type.
        /// </summary>
        public override AstAdfDatasetBaseNode DatasetBase { get { return Dataset; } }
        
        [AstXNameBinding(schemaName: "DatasetName", propertyRole: PropertyRole.Primary, schemaType: SchemaType.None)]
        public AstAdfMagnetoDatasetNode Dataset
        {
            get { return _dataset; }
            set
            {
                // Assignments on a read-only node are ignored unless the global override is on.
                if (!IsAstNodeReadOnly || VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Back-references are kept even with events disabled. When the value
                        // really changes, the old dataset drops this node's reference and the new
                        // one gains it, but no event is raised.
                        var update = !(_dataset == value);
                        if (update && _dataset != null)
                        {
                            _dataset.Unreference(this, "Dataset");
                        }

                        _dataset = value;

                        if (update && _dataset != null)
                        {
                            _dataset.Reference(this, "Dataset");
                        }
                    }
                    else if (_dataset != value)
                    {
                        // The old dataset is unreferenced before the field changes and the new one
                        // is referenced after. Each dataset's References thus holds an entry for
                        // this node only while it is the current value.
                        if (_dataset != null)
                        {
                            _dataset.Unreference(this, "Dataset");
                        }

                        var __oldValue = _dataset;
                        _dataset = value;

                        if (_dataset != null)
                        {
                            _dataset.Reference(this, "Dataset");
                        }

                        // The change is raised only after the references are updated, so handlers
                        // see both datasets already in their new state.
                        base.VulcanOnPropertyChanged("Dataset", __oldValue, _dataset);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Dataset"));
                        }
                    }
                }
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Dataset")
            {
                return Dataset;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);

            var source = frameworkItem as AstAdfMagnetoSourceNode;
            if (source != null)
            {
                Dataset = source.Dataset;
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // The source's pending bindings are read before the base merge runs, and the later
            // null check relies on them.
            HashSet<BindingItem> unboundPropertiesList = unboundReferences[frameworkItem];
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            var source = frameworkItem as AstAdfMagnetoSourceNode;
            if (source != null)
            {
                if (source.Dataset == null)
                {
                    // A null Dataset on the source clears this node's dataset only when the source
                    // has no pending Dataset binding. A name still waiting to be bound therefore
                    // does not wipe the current value.
                    if(!unboundPropertiesList.Any(item => item.PropertyName == "Dataset"))
                    {
                        Dataset = null;
                    }
                }
                else
                {
                    Dataset = source.Dataset;
                }
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Nothing is synced until the XML mapping is complete, and the base properties are
            // handled before Dataset.
            if (!XmlMapping.IsMappingComplete)
            {
                return;
            }

            base.EmitXmlForAction(action);
            if (action.PropertyName == "Dataset") { Dataset_EmitSingletonXml(); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            if (!XmlMapping.IsMappingComplete) return;

            base.EmitXmlForProperty(propertyName, index);
            if (propertyName == "Dataset") { Dataset_EmitSingletonXml(); }
        }

        /// <exclude/>
        private void Dataset_EmitSingletonXml()
        {
            var xObject = XmlMapping.GetXObject() as XElement;
            if (xObject == null) return;

            // A null Dataset removes the DatasetName attribute instead of writing it empty.
            if (Dataset == null)
            {
                var attribute = xObject.Attribute(XName.Get("DatasetName"));
                if (attribute != null) { attribute.Remove(); }
                return;
            }

            var name = XName.Get("DatasetName");
            // The value comes from XmlEmitter.GetLeastQualifiedName with this node as context, the
            // same form that GetBimlAttributeFragment writes.
            xObject.SetAttributeValue(name, Dataset == null ? string.Empty : XmlEmitter.GetLeastQualifiedName(Dataset, this));
        }

        private void InitializeAstNode()
        {
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // Reports a missing dataset only if no RequiredPropertyNotSpecified error already
            // names this node and Dataset, so the same gap is not reported twice. The report also
            // names the DatasetName attribute for markup authors.
            if (Dataset == null && validationReporter.Errors.Any(error => error.ValidationCode == ValidationCode.RequiredPropertyNotSpecified && error.InvalidItem == this && error.PropertyName == "Dataset") == false)
            {
                validationReporter.Report(this, "Dataset", "DatasetName", Severity.Error, ValidationCode.InvalidRequiredPropertyValue, string.Format("Required property 'Dataset' was not supplied for '{0}'.", ItemLabel), "Supply a value for 'Dataset'. In Biml, supply the corresponding 'DatasetName' attribute.");
            }
        }
        /// <summary>
        /// Retrieves a list of all scope items that the bindings for this item are visible from.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>
        /// Duplicate this item and return the duplicate.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            var parentItem = ParentItem;

            return Duplicate(parentItem);
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            var parentItem = ParentItem;

            return Duplicate(parentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicate this item, reassign ParentItem to <paramref name="parentItem"/> and return it.
        /// </summary>
        /// <param name="parentItem">The new parent item to be assigned to the duplicate object</param>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            var duplicateMapping = new Dictionary<IFrameworkItem, IFrameworkItem>();
            return Duplicate(parentItem, duplicateMapping);
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // All Duplicate overloads end here. The symbol table call must leave an entry for this
            // node in duplicateMapping, because both indexer lookups below depend on it.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // The base copies its properties before the type is checked, so with a wrong target
            // the base part has already been written when the exception is thrown.
            if (targetItem == null || !typeof(AstAdfMagnetoSourceNode).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            var target = (AstAdfMagnetoSourceNode)targetItem;

            if (Dataset == null) 
            { 
                target.Dataset = null; 
                return; 
            }

            // Inside a larger duplication the dataset may already have been copied, and then the
            // copy points at that duplicate. Otherwise it shares the original. Example:
            // duplicating a container that holds both nodes links copy to copy, while duplicating
            // this node alone keeps the original dataset.
            if (duplicateMapping.ContainsKey(Dataset))
            {
                target.Dataset = (AstAdfMagnetoDatasetNode)duplicateMapping[Dataset];
                return;
            }

            target.Dataset = Dataset;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node of this type under parentItem with only the XML mapping names
            // copied, and Dataset left null.
            return new AstAdfMagnetoSourceNode(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // A null Dataset is written only when nulls are requested. includeLeadingComma is
            // shared with the base so fields stay comma-separated.
            if (Dataset == null)
            {
                if (!includeNullValues) return;

                builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataset" : "Dataset");
                includeLeadingComma = true;
            }
            else
            {
                // The dataset is written as its Guid, not as a nested object. Example: with the
                // leading comma false and camel case, the output is "dataset": "<guid>".
                builder.AppendFormat("{0}\"{1}\": \"{2}\"", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataset" : "Dataset", Dataset.Guid);
                includeLeadingComma = true;
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The markup attribute is DatasetName while the property is Dataset, so that bare name
            // maps to the Dataset property and every other path goes to the base.
            if (input.IndexOf("/", System.StringComparison.Ordinal) < 0 && input == "DatasetName") { return typeof(AstAdfMagnetoSourceNode).GetProperty("Dataset"); }
            return AstAdfQueryableSourceBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Returns an empty list, so no parent property is named for this node type.
            return new List<PropertyInfo>()
            {
            };
        }

        /// <exclude/>
        public override bool StructureEquals(object value)
        {
            var node = value as AstAdfMagnetoSourceNode;
            return node != null && StructureEquals(node);
        }

        /// <exclude/>
        private bool StructureEquals(AstAdfMagnetoSourceNode value)
        {
            if (!base.StructureEquals(value)) { return false; }

            // Dataset is compared with == rather than with StructureEquals.
            if (Dataset != value.Dataset) { return false; }

            return true;
        }

        /// <exclude/>
        public static string FriendlyTypeNameStatic { get { return "AdfMagnetoSource"; } }

        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <exclude/>
        public override IEnumerable<Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var value = new List<Tuple<IFrameworkItem, string, IReferenceableItem>>();

            value.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // Adds this node's own reference as referrer, property name and target, after the
            // references gathered by the base.
            if (Dataset != null) { value.Add(new Tuple<IFrameworkItem, string, IReferenceableItem>(this, "Dataset", Dataset)); }

            return value;
        }

        /// <exclude/>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // DatasetName is not resolved here, because the dataset it names may not have been
            // parsed yet. A BindingItem is queued instead and is resolved later through
            // BindReference.
            if (attribute.Name == "DatasetName")
            {
                var binding = new BindingItem("Dataset", FriendlyTypeName, context.LanguageSettings.AddToHeadOfCollectionByDefault, context.DisableXObjectRebinding, attribute, this, context.BimlFile);
                context.UnboundReferences.Add(binding);
                return;
            }

            base.ParseAttribute(attribute, context);
        }

        /// <exclude/>
        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            if (propertyName == "Dataset")
            {
                // Searches the symbol table from this node's scope for a dataset of this type. A
                // missing or differently typed match falls through to the base, which then decides
                // the result.
                var item = symbolTable.ScopedSearch(value, this, typeof(AstAdfMagnetoDatasetNode)) as AstAdfMagnetoDatasetNode;
                if (item != null)
                {
                    Dataset = item;
                    return true;
                }
            }

            return base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, value, index, disableXObjectRebinding);
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void ForceNull(string propertyName, int collectionIndex)
        {
            // Clearing through the setter also removes this node from the old dataset's
            // References, and this happens before the base handles its own properties.
            if (propertyName == "Dataset") { Dataset = null; }
            base.ForceNull(propertyName, collectionIndex);
        }

        /// <exclude/>
        public static new object GetDefaultValue(string propertyName) { return AstAdfQueryableSourceBaseNode.GetDefaultValue(propertyName); }

        /// <exclude/>
        public static new T GetDefaultValue<T>(string propertyName) { return (T)GetDefaultValue(propertyName); }
        
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string localName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) { builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\""); }

            // Without child nodes the element is closed inline. Otherwise the children are written
            // one indent level deeper, between the open and close tags.
            if (HasAnyBimlChildNodes() == false)
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", localName);
        }

        /// <exclude/>
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // DatasetName is always written, so a null Dataset produces DatasetName="".
            builder.Append(" DatasetName=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Dataset == null ? string.Empty : XmlEmitter.GetLeastQualifiedName(Dataset, this)));
        }
    }
}
