#pragma warning disable 1591

using Ixvatro.Flow.FlowFramework.ErrorDetection;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using System.ComponentModel;
using System.Collections.Generic;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Tuples;
using System.Xml;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using System;
using System.Linq;
using System.Text;
using Ixvatro.Utility;
using Ixvatro.Flow.FlowFramework.Metadata;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Flow.FlowFramework.Extensions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using System.Reflection;
using Ixvatro.Translation.DataStrings;
using Ixvatro.Biml.CoreLowerer;
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    public partial class ObjectTranslation : MetadataObject
    {
        #region Instance Fields
        /// <summary>
        /// Backing field for Model. It is written directly only by the Model setter, so every
        /// change passes the read-only gate below.
        /// </summary>
        private ObjectTranslationModel _model;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for ObjectTranslation
        /// </summary>
        public ObjectTranslation(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem){ InitializeAstNode(); }
        #endregion

        #region Instance Properties
        /// <summary>
        /// Tabular object model
        /// </summary>
        [AstXNameBinding("Model", PropertyRole.Default, SchemaType.Element, false)]
        public ObjectTranslationModel Model
        {
            get { return _model; }
            set
            {
                // Writes are ignored without error while the node is read-only, unless the global
                // override flag is on. A caller cannot tell from the setter that an assignment was
                // dropped.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)

                {
                    // When the change-event infrastructure is globally disabled, the value is
                    // stored and nothing else happens. The child's XmlMapping.PropertyName is not
                    // stamped and no notification is raised on this path.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _model = value;
                        return;
                    }

                    // This is a reference comparison. Assigning the same instance again raises no
                    // event, and neither does assigning null when the field is already null.
                    if (_model != value)
                    {
                        var oldValue = _model;
                        _model = value;
                        // Stamping the child's mapping name makes it serialize under the "Model"
                        // element. It must happen before the change event so listeners see the
                        // final mapping.
                        if (_model != null) _model.XmlMapping.PropertyName = "Model";
                        // The old value is captured before the field is overwritten, so listeners
                        // receive both instances.
                        VulcanOnPropertyChanged("Model", oldValue, _model);
                        if (PropertyChangeNotificationTarget != null)
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Model"));
                    }
                }
            }
        }
        #endregion

        #region Interface Implementations
        #region IFrameworkItem Members
        /// <summary>
        /// This method is used by the framework to access properties in this class by name. It exists only for advanced scenarios and is otherwise not meant to be used in SSIS or other projects.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Only "Model" is resolved here. Any other name, including a misspelled one, is passed
            // to MetadataObject, which decides what unknown names return.
            switch (propertyName)
            {
                case "Model":
                    return Model;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Copies an AstNode from the source item
        /// </summary>
        /// <param name="frameworkItem">The supplying FrameworkItem (semantically "this")</param>
        /// <param name="unboundReferences">Unbound reference objects</param>

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
        // This type cannot be copied in place. Use Duplicate or DuplicateInto to clone it.
        throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges source item's AST node into this one
        /// </summary>
        /// <param name="frameworkItem">The supplying FrameworkItem (semantically "this")</param>
        /// <param name="unboundReferences">Unbound reference objects</param>
        /// <param name="mergeBoundXObjects">BIDSFW: if true merge bound xobjects, else throw an error</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
        throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Initialize all child AST nodes to an empty instance
        /// </summary>
        private void InitializeAstNode()
        {}

        /// <summary>
        /// This method is used for validation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // A missing Model is reported as an error after the base checks, and validation then
            // continues. Nothing is thrown, so the caller must inspect the reporter.
            if (Model == null)
                validationReporter.Report(this, "Model", null, Severity.Error, ValidationCode.RequiredPropertyNotSet, "Required property 'Model' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Model'.");
            }

        /// <summary>
        /// Returns a collection of all AstNode's defined on this instance.
        /// </summary>
        public override VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
        {
            var modelReturn = new VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
            modelReturn.AddRange(base.DefinedAstNodes());
            // A null Model is left out, so the returned collection holds only the base nodes. It
            // is a new list each call, and changing it does not change this node.
            if (_model != null) modelReturn.Add(_model);
            
            return modelReturn;
        }

        /// <summary>
        /// Gets a local name of this node in XML schema.
        /// </summary>
        public override string GetSchemaLocalName()
        {
        // When this node is held in a "Translations" collection, it writes itself under that
        // element name instead of the default one. Every other mapping name defers to the base.
        if (XmlMapping.PropertyName == "Translations")
        {
        return "Translations";
        }
        return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Enumerates all the <see cref="IScopeBoundary"/>'s that this <see cref="IFrameworkItem"/> defines for the purposes of Binding.
        /// </summary> 
        /// <returns>A collection of <see cref="IScopeBoundary"/> for this <see cref="IFrameworkItem"/>.  May be empty, but cannot be null.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() 
        { 
            // This node defines exactly one binding scope, its own ScopeBoundary. The list is
            // never empty or null.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }
        
        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// <param name="duplicateMapping">Reference for existing duplicate mappings in the current hierarchy.</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// <param name="parentItem">New parent item for which to set this object to</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
        return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// <param name="parentItem">New parent item for which to set this object to</param>
        /// <param name="duplicateMapping">Reference for existing duplicate mappings in the current hierarchy.</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call fills duplicateMapping with a fresh target for this node and its defined
            // descendants. The next line indexes duplicateMapping[this], so it would throw
            // KeyNotFoundException if this step were skipped or produced no entry.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Values are copied only after every mapping exists, so references between nodes
            // inside the copied subtree can be redirected to their copies.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// Sets the properties of the target ObjectTranslation to the values found on this instance.
        /// <param name="targetItem">An existing instance of ObjectTranslation to overwrite with the values of the calling instance.</param>
        /// <param name="duplicateMapping">Reference for existing duplicate mappings in the current hierarchy.</param>
        /// </summary> 
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // Base values are copied before the type check, so a target of the wrong type may
            // already be partly overwritten when the ArgumentException is thrown.
            if (targetItem == null || !(typeof(ObjectTranslation).IsAssignableFrom(targetItem.GetType()))) throw new ArgumentException("Provided target node is not of the correct type.");
            var target = (ObjectTranslation) targetItem;
            
            // A null Model is copied as null, which clears any Model the target already had.
            if (Model == null)
            {
                target.Model = null;
            }
            else if (duplicateMapping.ContainsKey(Model))
            {
                // Model was duplicated as part of this hierarchy, so the target gets the copy and
                // the copy is then filled from the source. If Model is not in the mapping, the
                // else branch shares the same instance between source and target.
                target.Model = (Ixvatro.Biml.SsasTabularEmitter.Model.ObjectTranslationModel)duplicateMapping[Model];
                Model.DuplicateInto(duplicateMapping[Model], duplicateMapping);
            }
            else target.Model = Model;
        }
        
        /// <summary>
        /// Creates a shallow copy of the instance.  Setting properties on the shallow copy WILL NOT cause the property set method to be triggered;  The shallow copy is specifically designed to bypass the Metdaata Change Event system.  Use only for live preview scenarios.
        /// <param name="parentItem">The parent which this node will be inserted into.</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk carries only the XML mapping names. Model is not copied, and no property
            // setter runs on the new instance.
            return new ObjectTranslation(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }
        
        /// <summary>
        /// Gets JSON representation of the object
        /// </summary> 
        /// <param name="builder">The existing StringBuilder</param>
        /// <param name="overrideProperties">keyvalue pairs</param>
        /// <param name="includeLeadingComma">Whether to include comma before the json object or not</param>
        /// <param name="includeGuid">Whether to include guid or not</param>
        /// <param name="includeScopedName">Whether to include scopename or not</param>
        /// <param name="camelCaseNames">Whether to camelCase or not</param>
        /// <param name="includeObjectType">Whether to include object type or not</param>
        /// <param name="includeDefaultValues">Whether to include default values of properties or not</param>
        /// <param name="includeNullValues">Whether to include null-value properties or not</param>
        /// <param name="includeEmptyCollections">Whether to include empty collections or not</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) 
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // A null Model is written only when includeNullValues is set. Otherwise nothing is
            // written and the comma flag stays unchanged. Example output with camelCase and a
            // preceding property: ,"model": null
            if (Model == null) { if (includeNullValues) { builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "model" : "Model"); includeLeadingComma = true; } }
            else 
            { 
                // The Model object is written inline. Example: with includeLeadingComma true and
                // camelCaseNames false, the output starts as ,"Model": { and the child's
                // properties follow.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "model" : "Model");
                // The nested object starts its own comma sequence, so its first property has no
                // leading comma.
                var innerLeadingComma = false;
                Model.GetJson(builder, null, ref innerLeadingComma, includeGuid, includeScopedName,     camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // The object is closed with a trailing newline. The outer flag is then set so the
                // next sibling property starts with a comma.
                builder.AppendLine(" } "); 
                includeLeadingComma = true;
            }
        }
        #endregion IFrameworkItem Members

        #region Xml Parsing Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        /// <summary>
        /// Gets a reflection of a CLR element
        /// </summary>
        /// <param name="input">Xml node path</param>
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The path is split at its first slash. A null input throws here, because IndexOf is
            // called on it.
            var index = input.IndexOf("/", StringComparison.Ordinal);
            // A single path segment names a property of this class. Names that are not listed fall
            // through to the MetadataObject lookup at the end.
            if (index < 0) switch (input)
            {
                case "Model": return typeof(ObjectTranslation).GetProperty("Model");
            }

            else
            {
		        // For "Model/Name", subPath is "Model" and terminatedPath is "Name", and the rest
		        // of the path is resolved by ObjectTranslationModel. A leading slash gives an
		        // empty subPath, which is not matched here.
		        var subPath = input.Substring(0, index);
		        var terminatedPath = input.Substring(index + 1);

            switch (subPath)
            {
                case "Model": return ObjectTranslationModel.GetReflectionInfoFromXmlParsePath(terminatedPath);
            }

            }
            // The base class is always asked with the full, unsplit input, never with the
            // remainder after the slash.
            return MetadataObject.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        /// <summary>
        /// Gets a collection of PropertyInfo for properties that may be nested above this item in the schema
        /// </summary>
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
                // No property of this class lists a parent property here, so the result is always
                // an empty, non-null list.
                return new List<PropertyInfo>
                {
                };
        }
        #endregion Xml Parsing Methods

        #endregion Interface Implementations

        #region Local Methods
        /// <summary>
        /// Determines if the structure of the object is the same as the AstNode passed as a parameter.
        /// Note that it looks at the structure of the node that is having this method called on it.  
        /// <example>
        /// For example:
        /// A.StructureEquals(B) == true
        /// B.StructureEquals(A) == false
        /// A has all child nodes and XObjects that B has, but B does not have all child nodes and XObjects that A has
        /// </example>
        /// </summary>
        /// <param name="value">The target object for structural comparison.</param>
        public override bool StructureEquals(object value)
        {
            var innerItem = value as ObjectTranslation;
            // Anything that is not an ObjectTranslation, including null, is structurally unequal.
            return (innerItem != null) && StructureEquals(innerItem);
        }
        
        /// <summary>
        /// Determines if the structure of the object is the same as the AstNode passed as a parameter.
        /// Note that it looks at the structure of the node that is having this method called on it.  
        /// <example>
        /// For example:
        /// A.StructureEquals(B) == true
        /// B.StructureEquals(A) == false
        /// A has all child nodes and XObjects that B has, but B does not have all child nodes and XObjects that A has
        /// </example>
        /// </summary>
        /// <param name="value">The target object for structural comparison.</param>
        private bool StructureEquals(ObjectTranslation value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // The same instance, or null on both sides, counts as equal without descending into
            // Model.
            if (!ReferenceEquals(Model, value.Model))
            {
                // If this node has no Model but the other node has one, the result is false. If
                // both have a Model, the comparison is made from this node's Model, so it keeps
                // the one-directional meaning described above.
                if ((Model == null) || !Model.StructureEquals(value.Model))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion Local Methods

        #region Local Static Properties
        /// <summary>
        /// Returns the local type name of the node.  Used for serialization
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "ObjectTranslation"; } }
        #endregion Local Static Properties

        #region Interface Implementation Properties
        /// <summary>
        /// Returns the local type name of the node.  Used for serialization
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        #endregion Interface Implementation Properties
        
        #region Description
        //Tabular object translation element; There can be as many translations as required
        //  for the tabular object, one for each culture/localization required
        #endregion Description
        #region Instance Methods
        /// <summary>
        /// Gets all items referenced by successors in the defined (non-bound) AST.
        ///</summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var listReturn = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            listReturn.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // The result combines the base items with the items referenced beneath Model, and a
            // null Model adds nothing. A new list is built on each call.
            if (Model != null) listReturn.AddRange(Model.GetAllItemsReferencedByDefinedSuccessors());
            return listReturn;
        }
        #endregion Instance Methods
        
        #region Static
        #region Static Methods
        public static new object GetDefaultValue(string propertyName)
        {
            // This class adds no defaults of its own, so every name is answered by MetadataObject.
            return MetadataObject.GetDefaultValue(propertyName);
        }
        
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The cast is unchecked. If T does not match the stored value type, it throws
            // InvalidCastException. If the default is null and T is a value type, it throws
            // NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion Static Methods
        #endregion Static
        
        #region Export Methods
        /// <summary>
        /// Gets a Biml representation of the object
        /// </summary>
        /// <param name="builder">The existing CulturedStringBuilder</param>
        /// <param name="indentCount">The indent count for SBuilder</param>
        /// <param name="includeDefaultNamespace">Whether to include the default namespace or not</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var schemaLocalName = GetSchemaLocalName();

            // The opening tag is written without a line break so that attributes and the optional
            // namespace can follow on the same line.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");

            // A node with no child content is closed as a self-closing tag. Otherwise child
            // elements are indented one level deeper and a matching end tag is written.
            if (!HasAnyBimlChildNodes())
                builder.AppendLine(" />");
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        /// <summary>
        /// Gets child elements of the Biml representation of the object
        /// </summary>
        /// <param name="builder">The existing CulturedStringBuilder</param>
        /// <param name="indentCount">The indent count for SBuilder</param>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var hadChild = base.GetBimlChildFragment(builder, indentCount);
            // Model is always written without the default namespace, so only the outermost element
            // can carry the xmlns attribute.
            if (Model != null) { hadChild = true; Model.GetBimlFragment(builder, indentCount, false); }
            return hadChild;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
        // The Model check must agree with GetBimlChildFragment. If it returned false while
        // children exist, the children would never be written.
        return ((Model != null)) || (base.HasAnyBimlChildNodes());
        }
        #endregion
    }
}
#pragma warning restore 1591
