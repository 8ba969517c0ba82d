/*
 * Models a linked-service node that adds one required string attribute, Host, to the access-token
 * linked-service base. Every path that moves Host goes through the property setter: XML parsing,
 * copy, merge and duplication all assign it. Each of those assignments raises change notification
 * and bumps the set counter that Validate checks. On the way out, EmitXml keeps a mapped
 * XElement's Host attribute in step with the property, while GetJson and GetBimlFragment serialize
 * it. The static lookups map the name Host to the property and to its null default, and each
 * override runs the base first before handling Host.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using System.Xml;
using System.Text;

namespace Ixvatro.Languages.Biml.DataFactory
{
    ///
	/// A DataFactory Magneto LinkedService element.
	///
    public class AstAdfMagnetoLinkedServiceNode : AstAdfAccessTokenRetailLinkedServiceBaseNode
    {
        #region Constructors

        public AstAdfMagnetoLinkedServiceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        #endregion // Constructors

        #region Properties

		private string _host;
		/// <summary>
		/// Stays false until the first assignment through the notifying path. That first assignment
		/// raises a change event even when it repeats the current value, for example a first set to
		/// null while _host is already null.
		/// </summary>
		private bool __isNotFirstSet__host;
		/// <summary>
		/// Counts every assignment that passes the read-only check, including repeats and nulls.
		/// Validate treats zero as not supplied, so an explicit Host = null still counts as
		/// supplied.
		/// </summary>
		private int _countSetHost;

        // IBiml
        /// 
		/// Sets the Host for .
		/// 
		[AstXNameBinding("Host", PropertyRole.SimpleAttribute, SchemaType.String, false)]
		public string Host
        {
            get
            {
                return _host;
			}
            set
            {
                // On a read-only node with no global override the assignment is dropped silently,
                // so neither the value nor the counter changes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !(this.IsAstNodeReadOnly))
	            {

	                this._countSetHost++;
	
						// With change infrastructure disabled the value is stored with no event
						// and the first-set flag stays false. A later notifying set of the same
						// value therefore still raises an event.
						if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
						{
							_host = value;
							return;
						}

	                    if (_host != value || !__isNotFirstSet__host)
	                    {
	                        __isNotFirstSet__host = true;
	                        string propValOld = _host;
	                        _host = value;
	                        // The change is raised after the field is updated and carries both the
	                        // old and the new value.
	                        base.VulcanOnPropertyChanged("Host", propValOld, _host);
	                        if (PropertyChangeNotificationTarget != null)
	                        {
#pragma warning disable CS0618
	                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Host"));
#pragma warning restore CS0618
	                        }
                        }
	            }
            }
        }

		#endregion // Properties



		#region Node Specific Interface Methods

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "Host")
			{
				return this.Host;
			}
			return base.GetPropertyValue(propertyName);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			base.CopyFrom(frameworkItem, unboundReferences);

			// A source of another type copies only the base properties, and Host keeps its current
			// value.
			var otherNode = frameworkItem as AstAdfMagnetoLinkedServiceNode;
			if (otherNode != null)
			{
			    this.Host = otherNode.Host;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

			var otherNode = frameworkItem as AstAdfMagnetoLinkedServiceNode;
			if (otherNode != null)
			{
				// The Host attribute in this node's own markup is re-annotated to point at this
				// node, with any earlier item annotation dropped, before Host is taken from the
				// merged node.
				if (this.XmlMapping.GetXObject() is XElement xel)
				{
					var xAttribute = xel.Attribute(XName.Get("Host"));
					if (xAttribute != null)
			        {
			            xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
			        }
			    }
			    this.Host = otherNode.Host;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			// Nothing is written until the XML mapping is complete. After that the base syncs its
			// own properties first, then Host is synced if the action named it.
			if (this.XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForAction(action);

				if (action.PropertyName == "Host")
				{
					Host_EmitSingletonXml();
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if (this.XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForProperty(propertyName, index);

				if (propertyName == "Host")
				{
					Host_EmitSingletonXml();
				}
			}
		}
		private void Host_EmitSingletonXml()
		{
			var targetElement = this.XmlMapping.GetXObject() as XElement;
			if (targetElement != null)
			{
				// A null Host removes the attribute rather than writing an empty one, so the XML
				// mirrors the property. Any other value, including an empty string, is written as
				// is.
				if (Host == null)
				{
					var xAttribute = targetElement.Attribute(XName.Get("Host"));
					if (xAttribute != null)
						xAttribute.Remove();
					
				}
				else
				{
					var xName = XName.Get("Host");
					targetElement.SetAttributeValue(xName, Host == null ? string.Empty : Host.ToString());
				}
			}
		}

		#endregion

		private void InitializeAstNode()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);


			// Checks the set counter rather than the value, so a Host that was assigned but is
			// null or empty passes this check.
			if (this._countSetHost < 1)
			{
				validationReporter.Report(this, "Host", Severity.MustFix, ValidationCode.V1103502, String.Format("Required property 'Host' was not supplied for '{0}'.", this.ItemLabel), "Supply a value for 'Host'.");
			}
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {			        
			return new List<IScopeBoundary>()
            {
                this.ScopeBoundary
            };

        }

		#region Duplicates

		// IAstNode
		public override IFrameworkItem Duplicate()
		{
			return Duplicate(this.ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(this.ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			var duplicateMapping = new Dictionary<IFrameworkItem, IFrameworkItem>();
			return Duplicate(parentItem, duplicateMapping);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// All Duplicate overloads end here. The symbol table call fills duplicateMapping so it
			// holds an entry for this node, and the indexer lookups below depend on that entry.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			this.DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// The base copies its properties before the type is checked, so with a wrong target
			// the base part has already been written when the exception is thrown.
			if (targetItem == null || !typeof(AstAdfMagnetoLinkedServiceNode).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

			var typedTargetNode = (AstAdfMagnetoLinkedServiceNode)targetItem;
			// Assigned through the setter, so the copy raises change events and gets a set count
			// of one, which lets it pass Validate.
			typedTargetNode.Host = this.Host;

		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Creates an empty node of this type under parentItem and carries over only the XML
			// mapping names. Host and its set counter are left unset, so the husk fails Validate
			// until Host is assigned.
			return new AstAdfMagnetoLinkedServiceNode(parentItem)
			{
				XmlMapping =
				{
					PropertyName = this.XmlMapping.PropertyName,
					XmlElementName = this.XmlMapping.XmlElementName
				}
			};
		}

		#endregion

		#region JSON methods

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Host is written only when it is non-null or when nulls are requested.
            // includeLeadingComma is shared with the base so fields stay comma-separated. Example:
            // Host "a", leading comma true and camel case give ,"host": "a".
            if (Host != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "host" : "Host", Host == null ? "null" : "\"" + Host.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
		}
		#endregion

		#region Mapping
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a bare name with no slash is matched here, so "Host" resolves to this property
            // and every other path goes to the base lookup.
            if(input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "Host")
		    {
		        return typeof(AstAdfMagnetoLinkedServiceNode).GetProperty("Host");
		    }
            return AstAdfAccessTokenRetailLinkedServiceBaseNode.GetReflectionInfoFromXmlParsePath(input);

        }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// The LinkedServices property of AstAdfDataFactoryNode is the only parent property
			// listed for this node.
			return new List<PropertyInfo>
			{
				typeof(AstAdfDataFactoryNode).GetProperty("LinkedServices")
			};
		}

		#endregion

		#region StructureEquals
		public override bool StructureEquals(object value)
		{
			var typedValue = value as AstAdfMagnetoLinkedServiceNode;
			return typedValue != null && StructureEquals(typedValue);
		}

		private bool StructureEquals(AstAdfMagnetoLinkedServiceNode value)
		{
			if(!base.StructureEquals(value))
			{
				 return false;
			}

			// String == compares ordinally, and two null hosts count as equal.
			if(this.Host != value.Host)
			{
				 return false;
			}

            return true;
		}
		#endregion


		public static string FriendlyTypeNameStatic
		{
			get { return "AdfMagnetoLinkedService"; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
		public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

		#region XmlParsing
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
    		// It's an attribute but it's not in a namespace
			if (attribute.Name == (XName)"Host")
			{
				// Goes through the setter, so a parsed attribute counts as supplied even when its
				// value is empty. The attribute is then annotated with this node and the property
				// name, and it is not passed on to the base.
				this.Host = attribute.Value;
			    attribute.AddAnnotation(this);
				attribute.AddAnnotation("Host");
				return;
			}
			base.ParseAttribute(attribute, context);
		}
		#endregion
		public static string HostDefaultValue
		{
			get { return null; }
		}

		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Host")
				return HostDefaultValue;
			return AstAdfAccessTokenRetailLinkedServiceBaseNode.GetDefaultValue(propertyName);
		}

		public static T GetDefaultValue<T>(string propertyName)
		{
			// For a value-type T a null default cannot be unboxed and the cast throws, so this
			// suits reference-typed properties such as Host.
			return (T)GetDefaultValue(propertyName);
		}

		#region XML Fragments

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string schemaName = GetSchemaLocalName();
			builder.Append(indentCount, @"<{0}", schemaName);

			GetBimlAttributeFragment(builder);

			if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
            }

            // Without child nodes the element is closed inline. Otherwise the children are written
            // one indent level deeper, between the open and close tags.
            if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(@" />");
				return;
			}

			builder.AppendLine(@">");
            GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, @"</{0}>", schemaName);
		}

		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);

			// Host is always written. A null Host becomes an empty attribute, which the parser
			// reads back as an empty string rather than null.
			builder.Append(@" Host=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Host == null ? string.Empty : Host.ToString()));
 
		}

		#endregion

	}
}
#pragma warning restore 1591
