using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public class DacOriginExportStatistics : AstNode
    {
        public DacOriginExportStatistics(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        private int _sourceDatabaseSize;
        private bool _isSourceDatabaseSizeExplicitlySet;
        private int _countSetSourceDatabaseSize;
        /// <summary>
        /// The setter only acts when the node is writable or the read-only override is on;
        /// otherwise the assignment is silently dropped and the set counter does not move.
        /// </summary>
        [AstXNameBinding("SourceDatabaseSize", PropertyRole.Singleton, SchemaType.Model, false)]
        public int SourceDatabaseSize { get{ return _sourceDatabaseSize; } set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) { _countSetSourceDatabaseSize++; if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) { if (_sourceDatabaseSize != value) { _isSourceDatabaseSizeExplicitlySet = true; } _sourceDatabaseSize = value; }else { if (_sourceDatabaseSize != value) { var e = _sourceDatabaseSize; _sourceDatabaseSize = value; _isSourceDatabaseSizeExplicitlySet = true;
        // The previous value is captured before the field is overwritten, so listeners receive the
        // old and new values in that order.
        VulcanOnPropertyChanged("SourceDatabaseSize", e, _sourceDatabaseSize);
                if(PropertyChangeNotificationTarget != null){
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SourceDatabaseSize"));
                }
            }
                }
            } } }

        private int _tableRowCountTotalTag;
        private bool _isTableRowCountTotalTagExplicitlySet;
        private int _countSetTableRowCountTotalTag;
        [AstXNameBinding("TableRowCountTotalTag", PropertyRole.Singleton, SchemaType.Model, false)]
        public int TableRowCountTotalTag { get{ return _tableRowCountTotalTag; } set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) { _countSetTableRowCountTotalTag++; if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) { if (_tableRowCountTotalTag != value) { _isTableRowCountTotalTagExplicitlySet = true; } _tableRowCountTotalTag = value; }else { if (_tableRowCountTotalTag != value) { var e = _tableRowCountTotalTag; _tableRowCountTotalTag = value; _isTableRowCountTotalTagExplicitlySet = true;
        VulcanOnPropertyChanged("TableRowCountTotalTag", e, _tableRowCountTotalTag);
                if(PropertyChangeNotificationTarget != null){
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableRowCountTotalTag"));
                }
            }
                }
            } } }


        #region Boilerplate

        /// <summary>
        /// This function returns the value of the given property.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value is being retrieved.</param>
        /// <returns>The value of the requested property.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "SourceDatabaseSize":
                    return SourceDatabaseSize;
                case "TableRowCountTotalTag":
                    return TableRowCountTotalTag;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// This function copies the properties of a FrameworkItem into this node.
        /// </summary>
        /// <param name="frameworkItem">The FrameworkItem whose properties are being copied.</param>
        /// <param name="unboundReferences">The context-specific binding references for missing binding infomation.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // The base copy runs first; if the source is not this type, only the base state is
            // copied.
            base.CopyFrom(frameworkItem, unboundReferences);

            var convertedItem = frameworkItem as DacOriginExportStatistics;
            if (convertedItem != null)
            {
                this.SourceDatabaseSize = convertedItem.SourceDatabaseSize;
                this.TableRowCountTotalTag = convertedItem.TableRowCountTotalTag;
            }
        }

        /// <summary>
        /// This function merges the properties of a FrameworkItem into this node.
        /// </summary>
        /// <param name="frameworkItem">The FrameworkItem whose properties are being copied.</param>
        /// <param name="unboundReferences">The context-specific binding references for missing binding infomation.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            var convertedItem = frameworkItem as DacOriginExportStatistics;
            if (convertedItem != null)
            {
                // Before the value is assigned, the matching child element in this node's XML is
                // re-annotated to point at this node instead of the node being merged in.
                var e = XmlMapping.GetXObject() as XElement;
                XName xName;
                if (e != null)
                {
                    xName = XName.Get("SourceDatabaseSize", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    var xElement = e.Element(xName);
                        if (xElement != null)
                        {
                    // Existing IFrameworkItem annotations are removed first, so the element is
                    // never annotated with two owning nodes at once.
                    xElement.RemoveAnnotations<IFrameworkItem>();
                            xElement.AddAnnotation(this);
                        }
                    }
                // The assignment goes through the setter, so a different incoming value marks the
                // property explicitly set and raises change notifications; on a read-only node it
                // is dropped.
                SourceDatabaseSize = convertedItem.SourceDatabaseSize;

                if (e != null)
                {
                    xName = XName.Get("TableRowCountTotalTag", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    var xElement = e.Element(xName);
                        if (xElement != null)
                        {
                    xElement.RemoveAnnotations<IFrameworkItem>();
                            xElement.AddAnnotation(this);
                        }
                    }
                TableRowCountTotalTag = convertedItem.TableRowCountTotalTag;

            }
        }

        #region XmlSerialization

        /// <summary>
        /// This function emits the XML for the supplied action.
        /// </summary>
        /// <param name="action">The action being performed.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            base.EmitXmlForAction(action);

            switch (action.PropertyName)
            {
                case "SourceDatabaseSize":
                    this.SourceDatabaseSize_EmitSingletonXml();
                    break;
                case "TableRowCountTotalTag":
                    this.TableRowCountTotalTag_EmitSingletonXml();
                    break;

            }
        }

        /// <summary>
        /// This function emits the XML for the supplied property and index.
        /// </summary>
        /// <param name="propertyName">The property to emit XML for.</param>
        /// <param name="index">The index in the collection to emit XML for.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            base.EmitXmlForProperty(propertyName, index);
            switch (propertyName)
            {
                case "SourceDatabaseSize":
                    this.SourceDatabaseSize_EmitSingletonXml();
                    break;
                case "TableRowCountTotalTag":
                    this.TableRowCountTotalTag_EmitSingletonXml();
                    break;

            }
        }

        private void SourceDatabaseSize_EmitSingletonXml()
        {
            var el = XmlMapping.GetXObject() as XElement;
            if (el != null)
            {
                var xName = XName.Get("SourceDatabaseSize", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // Nothing is written unless a setter actually changed the value, so a value that
                // stayed at its default of 0 never creates an element in the bound XML.
                if (_isSourceDatabaseSizeExplicitlySet)
                {
                    var emittedXmlObject = el.Element(xName);
                    if (emittedXmlObject == null)
                    {
                        emittedXmlObject = new XElement(xName);
                        var useTabSpacing = XmlEmitter.UsesTabSpacing(el);
                        // An element with no child nodes gets padding one level deeper than its
                        // own; an element that already has content gets a single tab instead.
                        var accessor = el.Nodes().Count() <= 0 ? XmlEmitter.GetLeftPadding(el, 1, true, useTabSpacing) : new XText("\t");
                        var closure = XmlEmitter.GetLeftPadding(el, 0, true, useTabSpacing);
                        // Padding is used only when both the opening and closing text can be
                        // computed; otherwise the element is appended bare, so the markup stays
                        // valid but is left unindented.
                        if (accessor != null && closure != null)
                        {
                            el.Add(accessor, emittedXmlObject, closure);
                        }
                        else
                        {
                            el.Add(emittedXmlObject);
                        }
                    }
                    // Invariant culture keeps the text free of group separators, so 1234567 is
                    // written as "1234567" whatever the thread culture is, which int.TryParse in
                    // ParseChild reads back.
                    emittedXmlObject.Value = this.SourceDatabaseSize.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        private void TableRowCountTotalTag_EmitSingletonXml()
        {
            var el = XmlMapping.GetXObject() as XElement;
            if (el != null)
            {
                var xName = XName.Get("TableRowCountTotalTag", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isTableRowCountTotalTagExplicitlySet)
                {
                    var emittedXmlObject = el.Element(xName);
                    if (emittedXmlObject == null)
                    {
                        emittedXmlObject = new XElement(xName);
                        var useTabSpacing = XmlEmitter.UsesTabSpacing(el);
                        var accessor = el.Nodes().Count() <= 0 ? XmlEmitter.GetLeftPadding(el, 1, true, useTabSpacing) : new XText("\t");
                        var closure = XmlEmitter.GetLeftPadding(el, 0, true, useTabSpacing);
                        if (accessor != null && closure != null)
                        {
                            el.Add(accessor, emittedXmlObject, closure);
                        }
                        else
                        {
                            el.Add(emittedXmlObject);
                        }
                    }
                    emittedXmlObject.Value = this.TableRowCountTotalTag.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes this node.
        /// </summary>
        private void InitializeAstNode()
        {

        }

        /// <summary>
        /// This function gets the XName for the schema representation of this node.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // This node uses the "ExportStatistics" name only when it sits under a DacOrigin
            // through that property; in every other position the base name applies.
            if (ParentItem is DacOrigin && XmlMapping.PropertyName == "ExportStatistics")
            {
                return "ExportStatistics";
            }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// This function generates the list of IScopeBoundary interfaces in the BindingContextStack.
        /// </summary>
        /// <returns>An IEnumerator of IScopeBoundaries.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> {ScopeBoundary};
        }

        /// <summary>
        /// This function creates a duplicate of this node.
        /// </summary>
        /// <returns>The clone of this node.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// This function creates a duplicate of this node, and all child nodes.
        /// </summary>
        /// <param name="duplicateMapping">The global dictionary for tracking duplicated nodes.</param>
        /// <returns>The clone of this node.</returns>
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// This function creates a duplicate of this node, and all child nodes.
        /// </summary>
        /// <param name="parentItem">The object that would parent this item if it was added to the model.</param>
        /// <returns>The clone of this node.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// This function creates a duplicate of this node, and all child nodes.
        /// </summary>
        /// <param name="parentItem">The object that would parent this item if it was added to the model.</param>
        /// <param name="duplicateMapping">The global dictionary for tracking duplicated nodes.</param>
        /// <returns>The clone of this node.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Get the map from this set of framework items to the duplicated set of items
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // Duplicate this node into its counterpart.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>
        /// This function copies the properties of this into a given target node.
        /// </summary>
        /// <param name="targetItem">The node where this node is being copied to.</param>
        /// <param name="duplicateMapping">The global dictionary for tracking duplicated nodes.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The base copy runs before this type check, so a target of the wrong type has already
            // taken the base state when the exception is thrown.
            if (targetItem == null || !typeof(DacOriginExportStatistics).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            var convertedNode = (DacOriginExportStatistics) targetItem;

            // Values are copied through the target's setters, so the target's read-only state and
            // change tracking apply to them.
            convertedNode.SourceDatabaseSize = this.SourceDatabaseSize;

            convertedNode.TableRowCountTotalTag = this.TableRowCountTotalTag;
        }

        /// <summary>
        /// Creates a duplicate node without copying properties.
        /// </summary>
        /// <param name="parentItem">The parent item to use for the duplicate.</param>
        /// <returns>The clone of this node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk carries over only the XML property name, so GetSchemaLocalName resolves the
            // same way; the numeric values stay at 0 until DuplicateInto runs.
            return new DacOriginExportStatistics(parentItem)
            {
                XmlMapping = {PropertyName = this.XmlMapping.PropertyName}
            };
        }

        /// <summary>
        /// Write out the representation of this object in .Biml JSON format.
        /// </summary>
        /// <param name="builder">The StringBuilder to which the JSON representation should be written.</param>
        /// <param name="includeLeadingComma">Indicates if a leading comma should be included or not.</param>
        /// <param name="includeGuid">Indicates if the Guid should be included.</param>
        /// <param name="includeScopedName">Indicates if the ScopedName should be included.</param>
        /// <param name="camelCaseNames">Indicates if the element names should be camel-cased.</param>
        /// <param name="includeObjectType">Indicates if the object type should be included. This will override the camelcasing if set to "true".</param>
        /// <param name="includeDefaultValues">Indicates if default values should be included or not.</param>
        /// <param name="includeNullValues">Indicates if null values should be included or not.</param>
        /// <param name="includeEmptyCollections">Indicates if empty collections should be included or not.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Non-short-circuit OR; the result is the same as ||. A zero value is left out of the
            // JSON unless defaults are requested.
            if (this.SourceDatabaseSize != 0 | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sourceDatabaseSize" : "SourceDatabaseSize", this.SourceDatabaseSize.ToString(CultureInfo.InvariantCulture));
                // Every property written after this one needs a leading comma, and the flag passes
                // that state back to the caller by ref.
                includeLeadingComma = true;
            }
            if (this.TableRowCountTotalTag != 0 | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableRowCountTotalTag" : "TableRowCountTotalTag", this.TableRowCountTotalTag.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Gets a property path from a string.
        /// </summary>
        /// <param name="input">The input path string.</param>
        /// <returns>The output path.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A path that contains "/" always goes to the base resolver, even if it ends in one of
            // these property names.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                switch (input)
                {
                    case "SourceDatabaseSize":
                        return typeof(DacOriginExportStatistics).GetProperty("SourceDatabaseSize");
                    case "TableRowCountTotalTag":
                        return typeof(DacOriginExportStatistics).GetProperty("TableRowCountTotalTag");

                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets the properties where the object would be considered abandoned with no parent if it was removed from this property (singleton).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>();
        }

        /// <summary>
        /// Compares the given object to another object for structural equivalence.
        /// </summary>
        /// <param name="value">The object to structurally compare against.</param>
        /// <returns>Whether the given object is structurally equivalent to this object.</returns>
        public override bool StructureEquals(object value)
        {
            // A null or a value of another type compares as not equal instead of throwing.
            var objectToCompareTo = value as DacOriginExportStatistics;
            if (objectToCompareTo == null)
            {
                return false;
            }

            return this.StructureEquals(objectToCompareTo);
        }

        /// <summary>
        /// Compares the given object to another object for structural equivalence.
        /// </summary>
        /// <param name="value">The object to structurally compare against.</param>
        /// <returns>Whether the given object is structurally equivalent to this object.</returns>
        private bool StructureEquals(DacOriginExportStatistics value)
        {
            return (
                !(!base.StructureEquals(value)) && 
                !(this.SourceDatabaseSize != value.SourceDatabaseSize) && 
                !(this.TableRowCountTotalTag != value.TableRowCountTotalTag)
            );
        }

        /// <summary>
        /// Gets the friendly type name for this Framework verb.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "DacOriginExportStatistics";
            }
        }

        /// <summary>
        /// Gets the friendly type name for this Framework verb.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// This function creates and binds all child elements of this node from an XElement.
        /// </summary>
        /// <param name="child">The child to parse.</param>
        /// <param name="context">The context to use while parsing.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            //SourceDatabaseSize
            if (child.Name == XName.Get("SourceDatabaseSize", context.LanguageSettings.DefaultXmlNamespace))
            {
                int t_SourceDatabaseSize;

                // Text that is not a valid Int32, including values beyond its range, leaves the
                // current value unchanged, yet the element is still annotated and counted as
                // consumed.
                if (int.TryParse(child.Value, out t_SourceDatabaseSize))
                {
                    this.SourceDatabaseSize = t_SourceDatabaseSize;
                }
                // The node annotation is added before the property-name annotation, and the
                // element is tied to both whether or not the parse succeeded.
                child.AddAnnotation(this);
                child.AddAnnotation("SourceDatabaseSize");
                // Returning here keeps the base parser from handling this element a second time.
                return;
            }
            //TableRowCountTotalTag
            if (child.Name == XName.Get("TableRowCountTotalTag", context.LanguageSettings.DefaultXmlNamespace))
            {
                int t_TableRowCountTotalTag;

                // As with SourceDatabaseSize, a failed parse keeps the previous value but still
                // claims the element.
                if (int.TryParse(child.Value, out t_TableRowCountTotalTag))
                {
                    this.TableRowCountTotalTag = t_TableRowCountTotalTag;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("TableRowCountTotalTag");
                return;
			}
		base.ParseChild(child, context);
        }

        /// <summary>
        /// Gets the default value defined for this object's SourceDatabaseSize property.
        /// </summary>
        public static int SourceDatabaseSizeDefaultValue
        {
            get
            {
                return default(int);
            }
        }


        /// <summary>
        /// Gets the default value defined for this object's TableRowCountTotalTag property.
        /// </summary>
        public static int TableRowCountTotalTagDefaultValue
        {
            get
            {
                return default(int);
            }
        }


        /// <summary>
        /// Returns the default value for a given property.
        /// </summary>
        /// <returns>The default value of the property.</returns>
        public new static object GetDefaultValue(string propertyName)
        {
            switch(propertyName)
            {
                case "SourceDatabaseSize":
                    return SourceDatabaseSizeDefaultValue;
                case "TableRowCountTotalTag":
                    return TableRowCountTotalTagDefaultValue;

                default:
                    return AstNode.GetDefaultValue(propertyName);
            }
        }

        /// <summary>
        /// Returns the default value for a given property.
        /// </summary>
        /// <returns>The default value of the property.</returns>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The unboxing cast throws if T does not match the stored type exactly, for example
            // when long is asked for one of these int values.
            return (T)DacOriginExportStatistics.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// This function creates a string representation of this node and all child nodes in Biml format.
        /// </summary>
        /// <param name="builder">A string builder for the Biml text to be appended to.</param>
        /// <param name="indentCount">The number of tabs to print before each line of the string.</param>
        /// <param name="includeDefaultNamespace">Whether to include the xmlns declaration.</param>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The default namespace is added only when the caller asks for it, usually for a
                // fragment emitted on its own.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            if(!this.HasAnyBimlChildNodes())
            {
                // With no child nodes the element is self-closed, so no empty element pair is
                // written.
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        /// <summary>
        /// This function creates a string representation of this node's children in Biml format.
        /// </summary>
        /// <param name="builder">A string builder for the Biml text to be appended to.</param>
        /// <param name="indentCount">The number of tabs to print before each line of the string.</param>
        /// <returns>Whether or not any elements were printed.</returns>
        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var n = base.GetBimlChildFragment(builder, indentCount); 
            // The return value is forced to true whatever the base wrote, so callers treat this
            // node as having printed children even when both values are zero and nothing was
            // appended.
            n = true;
                // A zero value is skipped here, so a value explicitly set to zero is not written
                // into the Biml text and reads back as the default.
                if (this.SourceDatabaseSize != 0)
                {
                    builder.Append(indentCount,"<SourceDatabaseSize>{0}</SourceDatabaseSize>", this.SourceDatabaseSize.ToString(CultureInfo.InvariantCulture).EscapeXmlText());
                }
                if (this.TableRowCountTotalTag != 0)
                {
                    builder.Append(indentCount,"<TableRowCountTotalTag>{0}</TableRowCountTotalTag>", this.TableRowCountTotalTag.ToString(CultureInfo.InvariantCulture).EscapeXmlText());
                }

            return n;
        }

        public override bool HasAnyBimlChildNodes()
        {
            return SourceDatabaseSize != 0 || TableRowCountTotalTag != 0 || base.HasAnyBimlChildNodes();
        }
        #endregion Boilerplate

    }
}
