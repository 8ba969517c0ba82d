/*
 * Models a named item that carries its value either as a plain string attribute or as a nested
 * Value child element, and keeps that in-memory state in step with the XML it was parsed from.
 * Parsing fills both parts through ParseAttribute and ParseChild. The property setters record
 * changes and raise notifications, and the EmitXml methods then rewrite the bound XElement so that
 * edits reach the document. MergeFrom, CopyFrom and the Duplicate family move state between
 * instances, while GetJson and the GetBiml methods render the item as JSON text or as Biml markup.
 * The string is written as a Value attribute and the complex value as a Value element in the DAC
 * serialization namespace; the two are stored and emitted independently.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Extensions;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;
    
    
    /// <summary>
    /// A property node with a simple string value and an optional structured Value child; either,
    /// both or neither may be set.
    /// </summary>
    public class PropertyType : NamedItem
    {
        
        /// <summary>
        /// Backing store for the string value; null means no Value attribute is emitted.
        /// </summary>
        private string _value;
        /// <summary>
        /// Becomes true only when the setter actually changes the value, and is never reset here;
        /// Value_EmitSingletonXml writes the attribute only once this is true, so a value that was
        /// never changed leaves the existing XML attribute untouched.
        /// </summary>
        private bool _isValueExplicitlySet;
        /// <summary>
        /// Counts every setter call that passes the read-only check, including calls that assign
        /// the same value.
        /// </summary>
        private int _countSetValue;
        /// <summary>
        /// Backing store for the nested Value element; it is also reported as a defined child node
        /// and as a source of successor references.
        /// </summary>
        private Value _complexValue;
        
        public PropertyType(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // The base constructor receives the parent, so the new item is attached to its owner
            // before any property is set.
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// Gets or sets the Value of the PropertyType.
        /// </summary>
        [AstXNameBinding("Value", PropertyRole.Default, SchemaType.Simple, false)]
        public string Value
        {
            // Returns the stored string directly; the null default reported by ValueDefaultValue
            // is not substituted here.
            get
            {
                return this._value;
            }
            set
            {
                // Writes are ignored silently when the node is read-only, unless the global
                // override flag allows them.
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) 
                            || (this.IsAstNodeReadOnly == false)))
                {
                    // Incremented before the equality check, so assigning an unchanged value still
                    // raises the count.
                    this._countSetValue = (this._countSetValue + 1);
                    // With change events globally disabled, the value is stored and the
                    // explicit-set flag is updated, but no notification is raised.
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((this._value != value))
                        {
                            this._isValueExplicitlySet = true;
                        }
                        this._value = value;
                        return;
                    }
                    // Both notifications are skipped when the new string equals the old one, so
                    // repeated assignments of the same text cause no change traffic.
                    if ((this._value != value))
                    {
                        string __oldValue = this._value;
                        this._value = value;
                        this._isValueExplicitlySet = true;
                        // Passes both old and new values so that listeners can see what changed,
                        // for example from "a" to "b".
                        this.VulcanOnPropertyChanged("Value", __oldValue, this._value);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            // Single-valued properties notify the target through the singleton
                            // path, keyed by the property name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the ComplexValue of the PropertyType.
        /// </summary>
        [AstXNameBinding("Value", PropertyRole.Default, SchemaType.Content, false)]
        public Value ComplexValue
        {
            get
            {
                return this._complexValue;
            }
            set
            {
                // Same read-only gate as Value; a blocked write leaves the current complex value
                // in place without any error.
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) 
                            || (this.IsAstNodeReadOnly == false)))
                {
                    // In the disabled-events path the child's XmlMapping.PropertyName is not
                    // updated, unlike in the notifying path below.
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        this._complexValue = value;
                        return;
                    }
                    // This is a reference comparison, so assigning the same Value instance again
                    // does nothing.
                    if ((this._complexValue != value))
                    {
                        IFrameworkItem __oldValue = this._complexValue;
                        this._complexValue = value;
                        if ((this._complexValue != null))
                        {
                            // Tags the child's mapping so that later emission and merges know
                            // which parent property the element belongs to.
                            this._complexValue.XmlMapping.PropertyName = "ComplexValue";
                        }
                        this.VulcanOnPropertyChanged("ComplexValue", __oldValue, this._complexValue);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ComplexValue"));
                        }
                    }
                }
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Resolves reflection-free property access by name; names this class does not own fall
            // through to the base lookup.
            if ((propertyName == "Value"))
            {
                return this.Value;
            }
            if ((propertyName == "ComplexValue"))
            {
                return this.ComplexValue;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // The base runs first so inherited state is copied before the two local properties.
            base.CopyFrom(frameworkItem, unboundReferences);
            PropertyType typedItem = (frameworkItem as PropertyType);
            if ((typedItem != null))
            {
                this.Value = typedItem.Value;
                // The target takes the same Value instance, not a copy.
                this.ComplexValue = typedItem.ComplexValue;
                if ((typedItem.ComplexValue != null))
                {
                    // Re-parents the shared Value to this item, so after the copy the nested
                    // element belongs to the target rather than to the source.
                    typedItem.ComplexValue.ParentItem = this;
                }
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // The base merge runs first; the rest applies only when the source is also a
            // PropertyType.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            PropertyType typedItem = (frameworkItem as PropertyType);
            if ((typedItem != null))
            {
                // If this item is bound to an XElement that already has a Value attribute, the
                // attribute's IFrameworkItem annotations are replaced with this item so that the
                // attribute maps back to the merge target.
                XElement xObject = (this.XmlMapping.GetXObject() as XElement);
                XName attributeNameValue1 = XName.Get("Value");
                if ((xObject != null))
                {
                    XAttribute attributeValue1 = xObject.Attribute(attributeNameValue1);
                    if ((attributeValue1 != null))
                    {
                        attributeValue1.RemoveAnnotations(typeof(IFrameworkItem));
                        attributeValue1.AddAnnotation(this);
                    }
                }
                // The string is copied through the setter, so change tracking and notifications
                // apply as for any other edit.
                this.Value = typedItem.Value;
                // A null source value clears the local complex value, which later removes the
                // Value element when XML is emitted.
                if ((typedItem.ComplexValue == null))
                {
                    this.ComplexValue = null;
                }
                else
                {
                    // A new instance is created when there is nothing to merge into or when the
                    // runtime types differ, because merging into a value of another type could
                    // lose members; otherwise the existing instance is merged in place so its XML
                    // binding survives.
                    if (((this.ComplexValue == null) 
                                || (this.ComplexValue.GetType() != typedItem.ComplexValue.GetType())))
                    {
                        // The new instance is built through InstantiateForMerge with this item as
                        // parent, sharing this item's Biml file and change-tracking setting, and
                        // is then filled by merging from the source.
                        this.ComplexValue = ((Value)(AstNode.InstantiateForMerge(typedItem.ComplexValue.GetType(), this, this.BimlFile, this.ForceDisableIncrementalChangeTracking)));
                        this.ComplexValue.MergeFrom(typedItem.ComplexValue, unboundReferences, mergeBoundXObjects);
                    }
                    else
                    {
                        this.ComplexValue.MergeFrom(typedItem.ComplexValue, unboundReferences, mergeBoundXObjects);
                    }
                }
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Called when an engine action touches a property; after the base work, only the named
            // property's XML is rewritten.
            base.EmitXmlForAction(action);
            if ((action.PropertyName == "Value"))
            {
                this.Value_EmitSingletonXml();
            }
            if ((action.PropertyName == "ComplexValue"))
            {
                this.ComplexValue_EmitSingletonXml();
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Same dispatch as EmitXmlForAction, keyed by a property name; the index is passed
            // only to the base.
            base.EmitXmlForProperty(propertyName, index);
            if ((propertyName == "Value"))
            {
                this.Value_EmitSingletonXml();
            }
            if ((propertyName == "ComplexValue"))
            {
                this.ComplexValue_EmitSingletonXml();
            }
        }
        
        /// <summary>
        /// Synchronises the Value attribute of the bound element with the current string; it does
        /// nothing when the item has no bound XElement.
        /// </summary>
        private void Value_EmitSingletonXml()
        {
            XElement xObject_Unique = (this.XmlMapping.GetXObject() as XElement);
            if ((xObject_Unique != null))
            {
                // A null value removes any existing Value attribute, so clearing the property also
                // clears the XML.
                if ((this.Value == null))
                {
                    XAttribute xObjectAttribute = xObject_Unique.Attribute(XName.Get("Value"));
                    if ((xObjectAttribute != null))
                    {
                        xObjectAttribute.Remove();
                    }
                    return;
                }
                XName attributeName = XName.Get("Value");
                // A non-null value that was never changed through the setter is not written, which
                // keeps the attribute exactly as it appeared in the source file.
                if (this._isValueExplicitlySet)
                {
                    xObject_Unique.SetAttributeValue(attributeName, (this.Value == null) ? string.Empty : this.Value.ToString());
                }
            }
        }
        
        /// <summary>
        /// Synchronises the Value child element of the bound element with ComplexValue, removing
        /// it, replacing it in place or appending it with matching indentation.
        /// </summary>
        private void ComplexValue_EmitSingletonXml()
        {
            XElement xObject_Unique = (this.XmlMapping.GetXObject() as XElement);
            if ((xObject_Unique != null))
            {
                if ((this.ComplexValue == null))
                {
                    XElement xObject_RemoveMe = xObject_Unique.Element(XName.Get("Value", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((xObject_RemoveMe != null))
                    {
                        // Every run of text nodes directly before the element, usually indentation
                        // whitespace, is removed with it, so that removal leaves no blank line
                        // behind.
                        XText previousXText = (xObject_RemoveMe.PreviousNode as XText);
                        while ((previousXText != null))
                        {
                            XText previousPreviousXText = (previousXText.PreviousNode as XText);
                            previousXText.Remove();
                            previousXText = previousPreviousXText;
                        }
                        xObject_RemoveMe.Remove();
                        // If only whitespace text is left, all child nodes are cleared so the
                        // element can collapse to an empty form.
                        if (!xObject_Unique.HasElements
                                    && xObject_Unique.Value.IsNullOrWhiteSpace())
                        {
                            xObject_Unique.RemoveNodes();
                        }
                    }
                    return;
                }
                XName xName_ComplexValue = XName.Get("Value", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // The child is re-parented to this item before its XML is built.
                this.ComplexValue.ParentItem = this;
                XObject xObjectName = null;
                // A child that already has an XML location keeps its existing XObject under the
                // expected element name; an unbound child gets a fresh empty element.
                if ((this.ComplexValue.XmlMapping.XPath != null))
                {
                    xObjectName = XmlEmitter.ChangeXObjectName(this.ComplexValue.XmlMapping.GetXObject(), xName_ComplexValue);
                }
                else
                {
                    xObjectName = new XElement(xName_ComplexValue);
                }
                // When a Value element already exists it is replaced in place, so its position
                // among the siblings is kept.
                XElement xObject_Replace = xObject_Unique.Element(XName.Get("Value", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if ((xObject_Replace != null))
                {
                    xObject_Replace.ReplaceWith(xObjectName);
                    // The child's mapping is rebound to the new node, so that later edits to the
                    // child go to the live XML.
                    this.ComplexValue.XmlMapping = new XmlMapping(xObjectName, "ComplexValue", this.BimlFile);
                    return;
                }
                // Appending matches the file's indentation style: if the element already has
                // content, a single tab character is placed before the new node; otherwise left
                // padding one level deeper is used, with closing padding at the element's own
                // level.
                bool fileIsUsingTabSpacings = XmlEmitter.UsesTabSpacing(xObject_Unique);
                XText extraPadding = ((xObject_Unique.Nodes().Count() > 0) ? new XText("	") : XmlEmitter.GetLeftPadding(xObject_Unique, 1, true, fileIsUsingTabSpacings));
                XText closingPadding = XmlEmitter.GetLeftPadding(xObject_Unique, 0, true, fileIsUsingTabSpacings);
                // If either padding cannot be computed, the element is appended without any
                // whitespace.
                if (((extraPadding != null) 
                            && (closingPadding != null)))
                {
                    xObject_Unique.Add(new object[] {
                                extraPadding,
                                xObjectName,
                                closingPadding});
                }
                else
                {
                    xObject_Unique.Add(xObjectName);
                }
                this.ComplexValue.XmlMapping = new XmlMapping(xObjectName, "ComplexValue", this.BimlFile);
            }
        }
        
        private void InitializeAstNode()
        {
        }
        
        /// <summary>
        /// Lists inherited defined nodes plus the complex value, which is the only child node this
        /// type adds.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> definedNodes = new VulcanCollection<IFrameworkItem>();
            definedNodes.AddRange(base.DefinedAstNodes());
            if ((this._complexValue != null))
            {
                definedNodes.Add(this._complexValue);
            }
            return definedNodes;
        }
        
        public override string GetSchemaLocalName()
        {
            // Inside the Properties collection of an ElementType or an AnnotationType the element
            // is named "Property"; these are the same two parent properties that
            // GetPotentialParentProperties lists.
            if (((this.ParentItem is ElementType) 
                        && (this.XmlMapping.PropertyName == "Properties")))
            {
                return "Property";
            }
            if (((this.ParentItem is AnnotationType) 
                        && (this.XmlMapping.PropertyName == "Properties")))
            {
                return "Property";
            }
            return base.GetSchemaLocalName();
        }

        #region IScopeBoundary Members
        
        /// <summary>
        /// This method defines the boundaries in which Transformable Items in the provided items graph are transformable with one another.
        /// </summary>
        /// <returns>Returns a collection of scope boundaries where the current item is transformable within the specified boundaries.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The item is bound only within its own scope boundary.
            return new List<IScopeBoundary>
            {
                this.ScopeBoundary,
            };
        }
        #endregion

        #region ICloneable Members
        
        /// <summary>
        /// Creates a new IFrameworkItem that is a copy of the current instance, with the current Parent.
        /// </summary>
        /// <returns>An IFrameworkItem that is a copy of this instance.</returns>
        public override IFrameworkItem Duplicate()
        {
            // Keeps the current parent and delegates down the overload chain to the two-argument
            // form.
            return this.Duplicate(this.ParentItem);
        }
        
        /// <summary>
        /// Creates a new IFrameworkItem that is a copy of the current instance, with the current Parent.
        /// </summary>
        /// <param name="duplicateMapping">Dictionary of duplicated items.</param>
        /// <returns>An IFrameworkItem that is a copy of this instance.</returns>
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// Creates a new IFrameworkItem that is a copy of the current instance, with the provided parent.
        /// </summary>
        /// <param name="parentItem">The Parent item for the new object.</param>
        /// <returns>An IFrameworkItem that is a copy of this instance.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts a fresh duplicate mapping, so a duplicate made this way shares no entries
            // with earlier duplications.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// Creates a new IFrameworkItem that is a copy of the current instance, with the provided parent.
        /// </summary>
        /// <param name="parentItem">The Parent item for the new object.</param>
        /// <param name="duplicateMapping">Dictionary of duplicated items.</param>
        /// <returns>An IFrameworkItem that is a copy of this instance.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // SymbolTable fills the mapping with a husk for this item, and possibly for its
            // descendants; the lookup that follows assumes this item was added, and DuplicateInto
            // then copies state into that husk.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// Duplicates the current item into the provided item.
        /// </summary>
        /// <param name="targetItem">Target item to be duplicated into.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // A null target or a target that is not a PropertyType or subclass is rejected with an
            // ArgumentException after the base has run.
            if (((targetItem == null) 
                        || (typeof(PropertyType).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            PropertyType typedTargetItem = ((PropertyType)(targetItem));
            typedTargetItem.Value = this.Value;
            if ((this.ComplexValue == null))
            {
                typedTargetItem.ComplexValue = null;
            }
            else
            {
                // If the complex value was pre-mapped to its own duplicate, the target gets that
                // duplicate and the value recursively fills it; otherwise the target shares the
                // original Value instance.
                if (duplicateMapping.ContainsKey(this.ComplexValue))
                {
                    typedTargetItem.ComplexValue = ((Value)(duplicateMapping[this.ComplexValue]));
                    this.ComplexValue.DuplicateInto(duplicateMapping[this.ComplexValue], duplicateMapping);
                }
                else
                {
                    typedTargetItem.ComplexValue = this.ComplexValue;
                }
            }
        }
        
        /// <summary>
        /// Creates a semi-deep copy of the current object with a parent; meant to be used by the Acceptor pattern and for Copies.
        /// </summary>
        /// <param name="parentItem">The Parent item for the new object.</param>
        /// <returns>An IFrameworkItem that is a copy of this instance.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty PropertyType under the given parent that carries only the
            // original's mapping property name; values are filled later by DuplicateInto.
            return new PropertyType(parentItem) {
                        XmlMapping = {
                            PropertyName = this.XmlMapping.PropertyName}};
        }
        #endregion

        #region IJsonOutput Members
        
        /// <summary>
        /// Gets the JSON output of the current object.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes the inherited members first and updates includeLeadingComma, so the
            // members added here are separated correctly.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Value is written when it is non-null or when null values are requested; for example,
            // with camelCaseNames, a leading comma and Value "a", the output is ,"value": "a".
            if ((this.Value != null 
                        | includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", 
                            (includeLeadingComma ? "," : string.Empty), 
                            (camelCaseNames ? "value" : "Value"), 
                            (this.Value == null) ? "null" : ("\"" + (this.Value.ToString().JsonEscape() + "\"")));
                includeLeadingComma = true;
            }
            // A null complex value is written as null only when includeNullValues is set;
            // otherwise the member is left out.
            if ((this.ComplexValue == null))
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", 
                                (includeLeadingComma ? "," : string.Empty), 
                                (camelCaseNames ? "complexValue" : "ComplexValue"));
                    includeLeadingComma = true;
                }
            }
            else
            {
                // A non-null complex value is written as a nested object whose own members start
                // without a leading comma, and it is closed with " } " followed by a line break.
                builder.AppendFormat("{0}\"{1}\": {{ ", 
                            (includeLeadingComma ? "," : string.Empty), 
                            (camelCaseNames ? "complexValue" : "ComplexValue"));
                bool complexValueIncludeLeadingComma = false;
                this.ComplexValue.GetJson(builder, ref complexValueIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
        }
        #endregion
        
        #region FromXmlParsePath
        
        /// <summary>
        /// Recursively resolves a path to a particular property and returns its reflection information.
        /// </summary>
        /// <param name="input">Path names.</param>
        /// <returns>Reflection information of the property.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Splits at the first slash; for example "Value/X" gives the root "Value" and the tail
            // "X", and the tail is resolved against the Value type.
            int pathLength = input.IndexOf("/", StringComparison.Ordinal);
            if ((pathLength < 0))
            {
                // A path with no slash that equals "Value" resolves to the string Value property.
                if ((input == "Value"))
                {
                    return typeof(PropertyType).GetProperty("Value");
                }
                if ((input == "Value"))
                {
                    return typeof(PropertyType).GetProperty("ComplexValue");
                }
            }
            else
            {
                string rootPath = input.Substring(0, pathLength);
                string tailPath = input.Substring((pathLength + 1));
                if ((rootPath == "Value"))
                {
                    return Ixvatro.Biml.DacpacEmitter.Model.Value.GetReflectionInfoFromXmlParsePath(tailPath);
                }
            }
            // Paths this type does not recognise are resolved by NamedItem.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// This method is used to list all of the possible types this type of object can be placed into.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The two collections that can contain this type; both render it under the element
            // name "Property".
            return new List<PropertyInfo>
            {
                typeof(ElementType).GetProperty("Properties"),
                typeof(AnnotationType).GetProperty("Properties"),
            };
        }
        #endregion
        
        #region IStructurallyEquatable Members

        /// <summary>
        /// Checks if another structure equals the current one.
        /// </summary>
        /// <param name="value">Reference</param>
        /// <returns>True or false if other structure equals</returns>
        public override bool StructureEquals(object value)
        {
            PropertyType valueAstNode = (value as PropertyType);
            // Non-PropertyType arguments, including null, compare as not equal.
            return ((valueAstNode != null) 
                        && this.StructureEquals(valueAstNode));
        }

        private bool StructureEquals(PropertyType value)
        {
            if (base.StructureEquals(value) == false)
            {
                return false;
            }
            // The strings are compared by value, so two nulls count as equal.
            if ((this.Value != value.Value))
            {
                return false;
            }
            // Complex values that are the same reference, including both null, pass; otherwise a
            // non-null local value is compared structurally, and a null local value against a
            // non-null one fails.
            if ((this.ComplexValue != value.ComplexValue))
            {
                if (((this.ComplexValue == null) 
                            || (this.ComplexValue.StructureEquals(value.ComplexValue) == false)))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region IFriendlyType Members
        
        /// <summary>
        /// Friendly Type Name
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                // A constant name, shared by the static and instance forms.
                return "PropertyType";
            }
        }
        
        /// <summary>
        /// The Friendly Name of the type, as suggested by UI elements
        /// </summary>
        [BrowsableAttribute(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return PropertyType.FriendlyTypeNameStatic;
            }
        }
        #endregion
        
        #region IIncrementalChangeTrackableItem Members

        /// <summary>
        /// Gets a list of all the successors
        /// </summary>
        /// <returns>Returns list of the successors, along with their names and references</returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects references from the base item and from the complex value's subtree into one
            // list.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> references = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if ((this.ComplexValue != null))
            {
                references.AddRange(this.ComplexValue.GetAllItemsReferencedByDefinedSuccessors());
            }
            return references;
        }
        #endregion

        #region XmlParser Members
        
        /// <summary>
        /// Parses individual XML attributes
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            #region Value

            // The attribute name is compared without a namespace, so only an unqualified Value
            // attribute is taken as the string value.
            if ((attribute.Name == ((XName)("Value"))))
            {
                // Assigned through the setter, so parsing marks the value as explicitly set and
                // Value_EmitSingletonXml can write it back.
                this.Value = attribute.Value;
                // Annotates the attribute with this item and with its local name, tying the XML
                // attribute to the property.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(attribute.Name.LocalName);
                return;
            }
            #endregion

            base.ParseAttribute(attribute, context);
        }
        
        /// <summary>
        /// Parses individual XML Node
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Only a child named Value in the context's default namespace is parsed as the complex
            // value; any other child goes to the base parser.
            if (child.Name == XName.Get("Value", context.LanguageSettings.DefaultXmlNamespace))
            {
                Value tempComplexValue = new Value(this);
                
                tempComplexValue.BimlFile = context.BimlFile;

                // Normally the mapping is bound to the parsed child element; when rebinding is
                // disabled, the XObject is taken from the new instance's existing mapping, or null
                // if it has none.
                tempComplexValue.XmlMapping = new XmlMapping((context.DisableXObjectRebinding ? (((tempComplexValue.XmlMapping == null))
                                    ? null
                                    : tempComplexValue.XmlMapping.GetXObject()) : child), "ComplexValue", context.BimlFile);

                tempComplexValue.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                // The child is parsed in its own sub-context and assigned only afterwards, so the
                // setter sees a fully parsed value.
                ParserContext valueContext = context.CreateSubContext(child, tempComplexValue);
                tempComplexValue.ParseInto(valueContext);
                this.ComplexValue = tempComplexValue;
                return;
            }
            base.ParseChild(child, context);
        }
        #endregion
        
        #region DefaultValues

        /// <summary>
        /// Returns the Default Value for Value
        /// </summary>
        public static string ValueDefaultValue
        {
            get
            {
                // A null default means that an unset Value is absent from the XML, JSON output and
                // Biml output.
                return null;
            }
        }
        
        /// <summary>
        /// Method used to return the default value of a property.
        /// Typically used for serialization.
        /// </summary>
        /// <param name="propertyName">Property name to retrieve default value for</param>
        /// <returns>Default value for provided property</returns>
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Value"))
            {
                return PropertyType.ValueDefaultValue;
            }
            // Only "Value" has a local default; every other name is answered by NamedItem.
            return NamedItem.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Method used to return the default value of a property.
        /// Typically used for serialization.
        /// </summary>
        /// <typeparam name="T">Type of value to be returned</typeparam>
        /// <param name="propertyName">Property name to retrieve default value for</param>
        /// <returns>Default value for provided property</returns>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the untyped default, so T must match the stored type; a null default cast to a
            // non-nullable value type throws.
            return ((T)(PropertyType.GetDefaultValue(propertyName)));
        }
        #endregion

        #region BimlGetFragment Members
        
        /// <summary>
        /// Render a CEL/Biml Fragment with the provided indetation
        /// </summary>
        /// <param name="builder">The StringBuilder the Fragment will be rendered into</param>
        /// <param name="indentCount">A nonnegative number to specify the indentation</param>
        /// <param name="includeDefaultNamespace">Indicates if the default XML Namespace should be printed</param>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Used for storing the schema local name
            string includeSchemaLocalName = this.GetSchemaLocalName();
            // For example, with Value "x", no child nodes and indent 0 inside a Properties
            // collection, the output is <Property Value="x" />.
            builder.Append(indentCount, "<{0}", includeSchemaLocalName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The namespace is written only on request; nested children are rendered without
                // it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            // Without child nodes the element is closed inline; otherwise the children are written
            // one indent level deeper before the closing tag.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", includeSchemaLocalName);
        }
        
        /// <summary>
        /// Render a CEL/Biml Attribute Fragment
        /// </summary>
        /// <param name="builder">The StringBuilder the Fragment will be rendered into</param>
        public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            
            // Value
            if ((this.Value != null))
            {
                // The value is XML-escaped so that quotes or angle brackets in the text cannot
                // break the attribute.
                builder.Append(" Value=\"{0}\"", UnencodedXml.EscapeXmlAttribute((this.Value == null) ? string.Empty : this.Value.ToString()));
            }
        }
        
        /// <summary>
        /// Render a CEL/Biml Child Fragment with the provided indetation
        /// </summary>
        /// <param name="builder">The StringBuilder the Fragment will be rendered into</param>
        /// <param name="indentCount">A nonnegative number to specify the indentation</param>
        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Returns true if the base wrote any children or if a complex value exists and was
            // rendered.
            bool firstChildProcessed = base.GetBimlChildFragment(builder, indentCount);
            if ((this.ComplexValue != null))
            {
                firstChildProcessed = true;
                // The complex value is rendered at the same indent this method received, without
                // the default namespace.
                this.ComplexValue.GetBimlFragment(builder, indentCount, false);
            }
            return firstChildProcessed;
        }
        
        /// <summary>
        /// Flag to determine if there are any non empty child nodes
        /// </summary>
        public override bool HasAnyBimlChildNodes()
        {
            // This check must agree with GetBimlChildFragment, so that GetBimlFragment never opens
            // a tag for an element with nothing inside it.
            return ((this.ComplexValue != null) 
                        || base.HasAnyBimlChildNodes());
        }
        #endregion
    }
}
