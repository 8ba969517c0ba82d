/*
 * Metadata is a named framework item that carries one optional string Value and keeps it in step
 * with a bound XML element. Parsing reads the Value attribute through the property setter. Copy,
 * merge and duplicate also go through the setter, so the read-only check and the explicit-set flag
 * apply to them too. The setter raises change notifications. When asked for Value, the XML emit
 * methods then write or remove the attribute. Biml text and JSON output include Value only when it
 * is non-null, or in JSON when includeNullValues is set.
 */
#pragma warning disable 1591
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;

    public class Metadata : NamedItem
    {
        /// <summary>
        /// Backing store for Value; null means no value and is also the declared default.
        /// </summary>
        private string _value;
        /// <summary>
        /// Becomes true only when the setter actually changes the value. Value_EmitSingletonXml
        /// needs it before it will write a non-null attribute.
        /// </summary>
        private bool _isValueExplicitlySet;
        /// <summary>
        /// Counts setter calls that pass the read-only check, including calls that leave the value
        /// unchanged.
        /// </summary>
        private int _countSetValue = 0;

        public Metadata(IFrameworkItem parentItem) : base(parentItem)
        {
            this.InitializeAstNode();
        }

        [AstXNameBinding("Value", PropertyRole.None, SchemaType.String, false)]
        public string Value
        {
            get { return this._value; }
            set
            {
                // The assignment is dropped silently when the node is read-only, unless the global
                // override flag is on.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    return;
                }

                this._countSetValue++;

                // With change infrastructure off, the value is stored without events. The explicit
                // flag is still set when the value differs, so later XML emission writes it.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._value != value)
                    {
                        this._isValueExplicitlySet = true;
                    }

                    this._value = value;
                    return;
                }

                // Assigning an equal string raises no event and leaves the explicit flag
                // untouched; string equality here is ordinal.
                if (this._value == value)
                {
                    return;
                }

                // The old value is captured before overwriting so the change event can report both
                // the previous and the new value.
                string oldValue = this._value;
                this._value = value;
                this._isValueExplicitlySet = true;

                this.VulcanOnPropertyChanged("Value", oldValue, this._value);
                if (this.PropertyChangeNotificationTarget != null)
                {
                    this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Value")
            {
                return this.Value;
            }
            else
            {
                return base.GetPropertyValue(propertyName);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);

            // A source of another type yields null here, so only the base state is copied.
            Metadata castFrameworkItem = frameworkItem as Metadata;

            if (castFrameworkItem != null)
            {
                this.Value = castFrameworkItem.Value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            Metadata castFrameworkItem = frameworkItem as Metadata;

            if (castFrameworkItem != null)
            {
                // Any existing Value attribute on this item's element is re-annotated to point at
                // this item, so the attribute maps to the merge target and not to the source.
                XElement xe = this.XmlMapping.GetXObject() as XElement;
                XName xn = XName.Get("Value");

                if (xe != null)
                {
                    XAttribute xa = xe.Attribute(xn);

                    if (xa != null)
                    {
                        // Removes every IFrameworkItem annotation before adding this one, so the
                        // attribute never carries two owners.
                        xa.RemoveAnnotations(typeof(IFrameworkItem));
                        xa.AddAnnotation(this);
                    }
                }

                // The value is assigned after re-annotation, so any emission triggered by the
                // setter sees the updated ownership.
                this.Value = castFrameworkItem.Value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            base.EmitXmlForAction(action);

            if (action.PropertyName == "Value")
            {
                this.Value_EmitSingletonXml();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            base.EmitXmlForProperty(propertyName, index);

            if (propertyName == "Value")
            {
                this.Value_EmitSingletonXml();
            }
        }

        /// <summary>
        /// Null removes the attribute. A non-null value is written only after an explicit set, so
        /// an item whose value was never changed by the setter does not gain an attribute.
        /// </summary>
        void Value_EmitSingletonXml()
        {
            XElement xe = this.XmlMapping.GetXObject() as XElement;

            if (xe != null)
            {
                if (this.Value == null)
                {
                    XAttribute xa = xe.Attribute(XName.Get("Value"));

                    if (xa != null)
                    {
                        xa.Remove();
                    }
                }
                else
                {
                    XName xn = XName.Get("Value");
                    if (this._isValueExplicitlySet)
                    {
                        xe.SetAttributeValue(xn, this.Value == null ? string.Empty : this.Value.ToString());
                    }
                }
            }
        }



        private void InitializeAstNode()
        {
            
        }

        public override string GetSchemaLocalName()
        {
            // Under CustomData's Metadatas collection the element is named Metadata; elsewhere the
            // base naming applies.
            if (this.ParentItem is CustomData
                && this.XmlMapping.PropertyName == "Metadatas")
            {
                return "Metadata";
            }
            return base.GetSchemaLocalName();
        }


        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() 
        {
            return new List<IScopeBoundary>() 
            {
                ScopeBoundary,
            };
        }

        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// The symbol-table call is expected to register a duplicate for this item in the mapping.
        /// The indexer throws KeyNotFoundException if no entry was added. DuplicateInto then copies
        /// state onto that entry.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // The base copy runs before this type check. IsAssignableFrom also accepts subclasses
            // of Metadata as targets.
            if (targetItem == null || !typeof(Metadata).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            ((Metadata)targetItem).Value = this.Value;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk is an empty Metadata under the given parent. Only the XML property name is
            // carried over; Value stays null.
            return new Metadata(parentItem)
            {
                XmlMapping = { PropertyName = this.XmlMapping.PropertyName },
            };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);


            // A null value is skipped unless includeNullValues is set. For example, a null value
            // with includeNullValues on, camelCaseNames off and no leading comma appends "Value":
            // null.
            if (this.Value != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value", this.Value == null ? "null" : "\"" + this.Value.ToString().JsonEscape() + "\"");
                // Set after writing so the next property emitted by a caller is prefixed with a
                // comma.
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a single-segment path is checked against Value. Any path containing a slash, or
            // any other name, is resolved by NamedItem.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "Value")
                {
                    return typeof(Metadata).GetProperty("Value");
                }
            }

            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            List<System.Reflection.PropertyInfo> listReturn = new List<System.Reflection.PropertyInfo>();
            // CustomData.Metadatas is the only property listed as a possible parent.
            listReturn.Add(typeof(CustomData).GetProperty("Metadatas"));
            return listReturn;
        }

        public override bool StructureEquals(object value)
        {
            // Any object that is not a Metadata, including null, compares unequal.
            return (value is Metadata) && this.StructureEquals((Metadata)value);
        }

        private bool StructureEquals(Metadata value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            // Ordinal string comparison; two null values count as equal.
            if (this.Value != value.Value)
            {
                return false;
            }

            return true;
        }

        public static new string FriendlyTypeNameStatic { get { return "Metadata"; } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return Metadata.FriendlyTypeNameStatic; } }

        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // The parsed attribute is annotated with this item and the property name, linking the
            // XML attribute back to the Value property.
            if (attribute.Name == "Value")
            {
                // Parsing goes through the setter. A non-null attribute therefore marks the value
                // as explicitly set, unless the item is read-only.
                this.Value = attribute.Value; 
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Value");
                return;
            }

            base.ParseAttribute(attribute, context);
        }

        public static string ValueDefaultValue { get { return null; } }

        public static new object GetDefaultValue(string propertyName)
        {
            // Value defaults to null; other names fall back to NamedItem's defaults.
            if (propertyName == "Value") return Metadata.ValueDefaultValue;

            return NamedItem.GetDefaultValue(propertyName);
        }

        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The untyped default is cast to T. For Value this is null, which suits any reference
            // type T.
            return (T)Metadata.GetDefaultValue(propertyName);
        }

        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Element name comes from GetSchemaLocalName, so the same item may render as Metadata
            // or as the base name depending on its parent.
            string schemaLocalName = this.GetSchemaLocalName();
    
            builder.Append(indentCount, "<{0}", schemaLocalName);

            this.GetBimlAttributeFragment(builder);

            // The default namespace declaration is appended after the attributes, inside the
            // opening tag.
            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");
            }

            // With no child nodes the element is closed inline as a self-closing tag; otherwise
            // children are written one indent deeper and followed by a matching closing tag.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");

            this.GetBimlChildFragment(builder, indentCount + 1);

            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        public override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // The Value attribute is omitted entirely when null. A non-null value is
            // attribute-escaped before being written in double quotes.
            if (this.Value != null)
            {
                builder.Append(@" Value=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.Value == null ? string.Empty : this.Value.ToString()));
            }
        }
    }
}
#pragma warning restore 1591
