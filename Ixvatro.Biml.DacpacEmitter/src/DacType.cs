/*
 * Holds a node with three string properties (Version, Description and Name) and keeps them in step
 * with change notifications, validation and a mapped XML element whose child elements carry the
 * values. Setters count every accepted assignment, and Validate reads those counts to report a
 * missing Version or Name. When a property changes, the Emit methods rewrite the matching child
 * element of XmlMapping's XElement, removing it for null and creating it otherwise. ParseChild
 * fills the properties from child elements. Copy, merge and duplicate pass values through the
 * setters, and the JSON and Biml writers output only non-null values.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Flow.FlowFramework;
using System.Reflection;
using Ixvatro.Flow.FlowFramework.Engine;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
	public	class	DacType
		: 	AstNode
	{
		#region Fields

		private string _version;
		/// <summary>
		/// Lets the first accepted assignment raise change notifications even when the value equals
		/// the current one, for example null over the initial null.
		/// </summary>
		private bool __isNotFirstSet__version;
		/// <summary>
		/// Counts setter calls that passed the read-only gate, null assignments included; Validate
		/// treats zero as a missing required value, so Version = null once is enough to avoid the
		/// error.
		/// </summary>
		private int _countSetVersion;
		private string _description;
		/// <summary>
		/// Set only by an assignment that changes Description; Description_EmitSingletonXml writes
		/// an element only while this is true.
		/// </summary>
		private bool _isDescriptionExplicitlySet;
		private int _countSetDescription;
		private string _name;
		/// <summary>
		/// Same first-assignment rule as for Version, applied to Name.
		/// </summary>
		private bool __isNotFirstSet__name;
		/// <summary>
		/// Counts accepted Name assignments for Validate, null assignments included.
		/// </summary>
		private int _countSetName;
		#endregion

		#region Constructor(s)

		public DacType(IFrameworkItem parentItem)
		:	base(parentItem)
		{
			this.InitializeAstNode();
		}
		#endregion

		#region Property Accessors

		/// <summary>
		///  Version: required
		/// </summary>
		[AstXNameBinding("Version", PropertyRole.Attribute, SchemaType.PropertyValue, false)]
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				// An assignment to a read-only node is dropped silently, with no count and no
				// notification, unless the global override is on.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly) // readonly OK
				{
					++this._countSetVersion;
					
					// With the global infrastructure disabled the value is stored without
					// notification and the first-set flag stays false, so a later normal
					// assignment of the same value still notifies.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						this._version = value;
						return;
					}
					
					// Example: on a new node, Version = null equals the stored null but the flag
					// is false, so notification fires once; a second Version = null only
					// increments the count.
					if (_version != value || !__isNotFirstSet__version)
					{
						this.__isNotFirstSet__version = true;
						
						string oldValue = this._version;
						this._version = value;
						this.VulcanOnPropertyChanged("Version", oldValue, this._version); // Notify our IFrameworkItem framework about the change
						
						if (this.PropertyChangeNotificationTarget != null)
						{
							// Tell our consumers that something has changed - via base mechanism works for both scalar and collections
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Version"));
						}
					}
				}
			}
		}

		/// <summary>
		///  Description: optional
		/// </summary>
		[AstXNameBinding("Description", PropertyRole.Attribute, SchemaType.PropertyValue, false)]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly) // readonly OK
				{
					++this._countSetDescription;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// Even without notifications, a changing assignment marks Description as
						// explicit so the XML emitter later writes it.
						if (_description != value)
						{
							this._isDescriptionExplicitlySet = true;
						}
						this._description = value;
						return;
					}
					
					// Unlike Version and Name there is no first-set flag: assigning null to a new
					// node raises nothing and leaves Description not explicitly set.
					if (_description != value)
					{
						string oldValue = this._description;
						this._description = value;
				 		this._isDescriptionExplicitlySet = true;
						this.VulcanOnPropertyChanged("Description", oldValue, this._description); // Notify our IFrameworkItem framework about the change
						
						if (this.PropertyChangeNotificationTarget != null)
						{
							// Tell our consumers that something has changed - via base mechanism works for both scalar and collections
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
						}
					}
				}
			}
		}

		/// <summary>
		///  Name: required
		/// </summary>
		[AstXNameBinding("Name", PropertyRole.Attribute, SchemaType.PropertyValue, false)]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly) // readonly OK
				{
					++this._countSetName;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						this._name = value;
						return;
					}
					
					if (_name != value || !__isNotFirstSet__name)
					{
						this.__isNotFirstSet__name = true;
						
						string oldValue = this._name;
						this._name = value;
						this.VulcanOnPropertyChanged("Name", oldValue, this._name); // Notify our IFrameworkItem framework about the change
						
						if (this.PropertyChangeNotificationTarget != null)
						{
							// Tell our consumers that something has changed - via base mechanism works for both scalar and collections
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
							// A Name change also notifies listeners of ScopedName and ItemLabel,
							// so consumers watching those names are told as well.
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
						}
					}
				}
			}
		}
		#endregion

		#region IAstProperties Implementation

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Matching is exact and case-sensitive; any other name falls through to the base
			// lookup.
			if (propertyName == "Version")
			{
				return this.Version;
			}
			if (propertyName == "Description")
			{
				return this.Description;
			}
			if (propertyName == "Name")
			{
				return this.Name;
			}
			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Base state is copied first; a source that is not a DacType contributes only base
			// state, and values pass through the setters, so read-only gating and set counts
			// apply.
			base.CopyFrom(frameworkItem, unboundReferences);
			
			DacType sourceT = frameworkItem as DacType;
			
			if (sourceT != null) 
			{
				this.Version = sourceT.Version;
				this.Description = sourceT.Description;
				this.Name = sourceT.Name;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

			DacType sourceT = frameworkItem as DacType;
			
			if (sourceT != null)
			{
				// For each property, an existing child element of this node's mapped element is
				// re-annotated to point at this node before the source value is assigned through
				// the setter.
				XElement xParentElement = XmlMapping.GetXObject() as XElement;
				XName xVersion = XName.Get("Version", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
			
				if (xParentElement != null) 
				{
					XElement xVersionElement = xParentElement.Element(xVersion);

					if (xVersionElement != null) 
					{
						// Drops any IFrameworkItem annotation, such as one left from the source,
						// so that a lookup from the element finds only this node.
						xVersionElement.RemoveAnnotations(typeof(IFrameworkItem));
						xVersionElement.AddAnnotation(this);
					}
				}

				this.Version = sourceT.Version;
				XName xDescription = XName.Get("Description", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
			
				if (xParentElement != null) 
				{
					XElement xDescriptionElement = xParentElement.Element(xDescription);

					if (xDescriptionElement != null) 
					{
						xDescriptionElement.RemoveAnnotations(typeof(IFrameworkItem));
						xDescriptionElement.AddAnnotation(this);
					}
				}

				this.Description = sourceT.Description;
				XName xName = XName.Get("Name", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
			
				if (xParentElement != null) 
				{
					XElement xNameElement = xParentElement.Element(xName);

					if (xNameElement != null) 
					{
						xNameElement.RemoveAnnotations(typeof(IFrameworkItem));
						xNameElement.AddAnnotation(this);
					}
				}

				this.Name = sourceT.Name;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			base.EmitXmlForAction(action);
			
			// Dispatches on the property name; names other than these three are handled only by
			// the base call.
			if (action.PropertyName == "Version")
			{
				Version_EmitSingletonXml();
			}
			if (action.PropertyName == "Description")
			{
				Description_EmitSingletonXml();
			}
			if (action.PropertyName == "Name")
			{
				Name_EmitSingletonXml();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			// Same dispatch as EmitXmlForAction, keyed by a plain name; the index is used only by
			// the base.
			base.EmitXmlForProperty(propertyName, index);
			
			if (propertyName == "Version")
			{
				Version_EmitSingletonXml();
			}
			if (propertyName == "Description")
			{
				Description_EmitSingletonXml();
			}
			if (propertyName == "Name")
			{
				Name_EmitSingletonXml();
			}
		}

		/// <summary>
		/// A null Version removes its element and the whitespace before it, and a non-null Version
		/// creates the element if absent and sets its text.
		/// </summary>
		private void Version_EmitSingletonXml()
		{
			XElement xParentElement = this.XmlMapping.GetXObject() as XElement;
			
			if (xParentElement != null)
			{
				if (this.Version == null)
				{
					XElement xPropertyValueElement = xParentElement.Element(XName.Get("Version", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02")); // Biml Attribute
					
					if (xPropertyValueElement != null)
					{
						XText previousText = xPropertyValueElement.PreviousNode as XText;
						// Walks back over consecutive text siblings and removes each, so the
						// indentation before the element goes with it; it stops at the first
						// non-text node.
						while (previousText != null) // Remove empty whitespace
						{
							XText nextPreviousText = previousText.PreviousNode as XText;
							previousText.Remove();
							previousText = nextPreviousText;
						}					
						xPropertyValueElement.Remove();
						
						// If removal leaves the parent with no elements and only whitespace text,
						// that text is cleared too.
						if (!xParentElement.HasElements && string.IsNullOrWhiteSpace(xParentElement.Value))
						{
							xParentElement.RemoveNodes();
						}
					}
				}
				else
				{
					XName xPropertyValueElementName = XName.Get("Version", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");// Biml Attribute
					XElement xPropertyValueElement = xParentElement.Element(xPropertyValueElementName);
					
					if (xPropertyValueElement == null)
					{
						xPropertyValueElement = new XElement(xPropertyValueElementName);

						// A new element is preceded by one tab when the parent already has nodes,
						// or by level-1 padding when it is empty, and is followed by level-0
						// padding before the parent's closing tag.
						bool usesTab = XmlEmitter.UsesTabSpacing(xParentElement);
						XText whiteSpaceNode1 = xParentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(xParentElement, 1, true, usesTab);
						XText whiteSpaceNode2 = XmlEmitter.GetLeftPadding(xParentElement, 0, true, usesTab);
						
						// If either padding node comes back null, the element is added with no
						// surrounding whitespace.
						if (whiteSpaceNode1 != null && whiteSpaceNode2 != null)
						{
							xParentElement.Add(whiteSpaceNode1, xPropertyValueElement, whiteSpaceNode2);
						}
						else
						{
							xParentElement.Add(xPropertyValueElement);
						}
					}
				
					// Setting XElement.Value replaces whatever content the element had with the
					// current text.
					xPropertyValueElement.Value = this.Version == null ? string.Empty : this.Version.ToString(); // Biml Attribute
				}
			}
		}

		/// <summary>
		/// Same synchronization as for Version, except that a non-null Description is written only
		/// after a changing assignment.
		/// </summary>
		private void Description_EmitSingletonXml()
		{
			XElement xParentElement = this.XmlMapping.GetXObject() as XElement;
			
			if (xParentElement != null)
			{
				if (this.Description == null)
				{
					XElement xPropertyValueElement = xParentElement.Element(XName.Get("Description", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02")); // Biml Attribute
					
					if (xPropertyValueElement != null)
					{
						XText previousText = xPropertyValueElement.PreviousNode as XText;
						while (previousText != null) // Remove empty whitespace
						{
							XText nextPreviousText = previousText.PreviousNode as XText;
							previousText.Remove();
							previousText = nextPreviousText;
						}					
						xPropertyValueElement.Remove();
						
						if (!xParentElement.HasElements && string.IsNullOrWhiteSpace(xParentElement.Value))
						{
							xParentElement.RemoveNodes();
						}
					}
				}
				else
				{
					XName xPropertyValueElementName = XName.Get("Description", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");// Biml Attribute
					
					// This is to take care of the setting a property value with the default value
					if (_isDescriptionExplicitlySet)
					{
						XElement xPropertyValueElement = xParentElement.Element(xPropertyValueElementName);
						
						if (xPropertyValueElement == null)
						{
							xPropertyValueElement = new XElement(xPropertyValueElementName);

							bool usesTab = XmlEmitter.UsesTabSpacing(xParentElement);
							XText whiteSpaceNode1 = xParentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(xParentElement, 1, true, usesTab);
							XText whiteSpaceNode2 = XmlEmitter.GetLeftPadding(xParentElement, 0, true, usesTab);
							
							if (whiteSpaceNode1 != null && whiteSpaceNode2 != null)
							{
								xParentElement.Add(whiteSpaceNode1, xPropertyValueElement, whiteSpaceNode2);
							}
							else
							{
								xParentElement.Add(xPropertyValueElement);
							}
						}
					
						xPropertyValueElement.Value = this.Description == null ? string.Empty : this.Description.ToString(); // Biml Attribute
					}
				}
			}
		}

		/// <summary>
		/// Same removal, creation and padding steps as for Version, applied to the Name element.
		/// </summary>
		private void Name_EmitSingletonXml()
		{
			XElement xParentElement = this.XmlMapping.GetXObject() as XElement;
			
			if (xParentElement != null)
			{
				if (this.Name == null)
				{
					XElement xPropertyValueElement = xParentElement.Element(XName.Get("Name", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02")); // Biml Attribute
					
					if (xPropertyValueElement != null)
					{
						XText previousText = xPropertyValueElement.PreviousNode as XText;
						while (previousText != null) // Remove empty whitespace
						{
							XText nextPreviousText = previousText.PreviousNode as XText;
							previousText.Remove();
							previousText = nextPreviousText;
						}					
						xPropertyValueElement.Remove();
						
						if (!xParentElement.HasElements && string.IsNullOrWhiteSpace(xParentElement.Value))
						{
							xParentElement.RemoveNodes();
						}
					}
				}
				else
				{
					XName xPropertyValueElementName = XName.Get("Name", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");// Biml Attribute
					XElement xPropertyValueElement = xParentElement.Element(xPropertyValueElementName);
					
					if (xPropertyValueElement == null)
					{
						xPropertyValueElement = new XElement(xPropertyValueElementName);

						bool usesTab = XmlEmitter.UsesTabSpacing(xParentElement);
						XText whiteSpaceNode1 = xParentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(xParentElement, 1, true, usesTab);
						XText whiteSpaceNode2 = XmlEmitter.GetLeftPadding(xParentElement, 0, true, usesTab);
						
						if (whiteSpaceNode1 != null && whiteSpaceNode2 != null)
						{
							xParentElement.Add(whiteSpaceNode1, xPropertyValueElement, whiteSpaceNode2);
						}
						else
						{
							xParentElement.Add(xPropertyValueElement);
						}
					}
				
					xPropertyValueElement.Value = this.Name == null ? string.Empty : this.Name.ToString(); // Biml Attribute
				}
			}
		}

		#endregion

		#region Object Initialization

		private void InitializeAstNode()
		{
		}
		#endregion

		#region Validation

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			
			// Version and Name are required: an error is reported only when their setter never
			// accepted a call. Description is optional and is not checked.
			if (_countSetVersion < 1)
			{
				validationReporter.Report(this, "Version", Severity.Error, ValidationCode.MissingRequiredProperty, "Required property 'Version' was not supplied for '" + this.ItemLabel + "'." , "Supply a value for 'Version'.");
			}
			if (_countSetName < 1)
			{
				validationReporter.Report(this, "Name", Severity.Error, ValidationCode.MissingRequiredProperty, "Required property 'Name' was not supplied for '" + this.ItemLabel + "'." , "Supply a value for 'Name'.");
			}
		}

		#endregion

		#region Bindings
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The only boundary returned is this node's own ScopeBoundary.
			return new List<IScopeBoundary>() { this.ScopeBoundary };
		}
		#endregion

		#region Misc Methods

		public override IFrameworkItem Duplicate()
		{
			// Every overload ends up in the four-argument form, with this node's parent and a
			// fresh mapping filled in where they are not given.
			return Duplicate(this.ParentItem);
		}

		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(this.ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Relies on the symbol table adding an entry for this node to the mapping; if none is
			// added, the dictionary indexer throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			
			// Throws ArgumentException for a null target or one that is neither DacType nor
			// derived from it; the base copy has already run by then.
			if (targetItem == null || !typeof(DacType).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			DacType castTarget = (DacType)targetItem;
			castTarget.Version = this.Version;
			castTarget.Description = this.Description;
			castTarget.Name = this.Name;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Builds an empty node under the given parent, carrying over only the XML property
			// name; values arrive later through DuplicateInto.
			DacType returnObject = new DacType(parentItem);
			returnObject.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
			
			return returnObject;
		}
		#endregion

		#region Serialization

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// Each property is written when non-null or when includeNullValues is set;
			// includeDefaultValues plays no part for these three. Example: the base wrote nothing,
			// Version is 1.0 and the others are null, so the output is "Version": "1.0" and the
			// comma flag becomes true.
			if (this.Version != default(string) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "version" : "Version", this.Version == null ? "null" : "\"" + this.Version.ToString().JsonEscape() + "\"");
				// The flag is passed by ref, so a later property or writer knows to put a comma
				// first.
				includeLeadingComma = true;
			}
			if (this.Description != default(string) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", this.Description == null ? "null" : "\"" + this.Description.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (this.Name != default(string) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", this.Name == null ? "null" : "\"" + this.Name.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}
		#endregion

		#region Parsing

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// A plain name with no slash resolves to the matching public property; paths and
			// unknown names go to the AstNode resolver.
			if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
			{
				if (input == "Version")
				{
					return typeof(DacType).GetProperty("Version");
				}
				if (input == "Description")
				{
					return typeof(DacType).GetProperty("Description");
				}
				if (input == "Name")
				{
					return typeof(DacType).GetProperty("Name");
				}
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]		
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Returns an empty list on every call.
			return new List<PropertyInfo>();
		}
		#endregion Static Methods

		#region Structure Equals

		public override bool StructureEquals(object value)
		{
			DacType other = value as DacType;
			
			// False for null or for any object that is not a DacType.
			return other != null && this.StructureEquals(other);
		}

		private bool StructureEquals(DacType value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}
			
			// String != compares by ordinal value, and two nulls count as equal.
			if (this.Version != value.Version) { return false; }
			if (this.Description != value.Description) { return false; }
			if (this.Name != value.Name) { return false; }
			return true;
		}
		#endregion

		#region FriendlyTypeName

		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "DacType";
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}

		public override string GetSchemaLocalName()
		{
			return "DacType";
		}
		#endregion FriendlyTypeName

		#region Protected Methods
		/// <summary>
		/// Children are matched by local name in the language settings' default namespace. Each
		/// match is assigned through the setter, so it counts for Validate, and is annotated with
		/// this node and the property name.
		/// </summary>
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if (child.Name == XName.Get("Description", context.LanguageSettings.DefaultXmlNamespace))
			{
				Description = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Description");
				return;
			}
			
			if (child.Name == XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace))
			{
				Name = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Name");
				return;
			}
			
			if (child.Name == XName.Get("Version", context.LanguageSettings.DefaultXmlNamespace))
			{
				Version = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Version");
				return;
			}
			// Unmatched children go to the base parser.
			base.ParseChild(child, context);
		}
		#endregion Protected Methods

		#region Default Values

		/// <summary>
		/// All three defaults are null, in line with the JSON and Biml writers leaving null values
		/// out.
		/// </summary>
		public static string VersionDefaultValue { get { return null; } }
		public static string DescriptionDefaultValue { get { return null; } }
		public static string NameDefaultValue { get { return null; } }

		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Version")
			{
				return VersionDefaultValue;
			}
			if (propertyName == "Description")
			{
				return DescriptionDefaultValue;
			}
			if (propertyName == "Name")
			{
				return NameDefaultValue;
			}
			return AstNode.GetDefaultValue(propertyName);
		}

		public static T GetDefaultValue<T>(string propertyName)
		{
			// Unboxes the untyped result; asking for a non-nullable value type where the default
			// is null throws NullReferenceException.
			return (T)GetDefaultValue(propertyName);
		}
		#endregion Default Values

		#region BimlSerialization

		/// <summary>
		/// Emits complete BimlFragment from self including contained children
		/// </summary>
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes a self-closing tag when HasAnyBimlChildNodes is false; otherwise it writes
			// the children one indent deeper and closes with the local name.
			string localName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", localName);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
			}
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", localName);
		}
		#endregion BimlSerialization
		
		#region GetBimlChildFragment(builder, indentCount)
		public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			bool result = base.GetBimlChildFragment(builder, indentCount);
			// The result is true whatever the base call reported.
			result = true;
			if (this.Version != default(string))
			{
				// Null properties are omitted, and non-null values are XML-escaped as element
				// text.
				builder.Append(indentCount, "<Version>{0}</Version>", UnencodedXml.EscapeXmlText(this.Version == null ? string.Empty : this.Version.ToString()));
			}
			if (this.Description != default(string))
			{
				builder.Append(indentCount, "<Description>{0}</Description>", UnencodedXml.EscapeXmlText(this.Description == null ? string.Empty : this.Description.ToString()));
			}
			if (this.Name != default(string))
			{
				builder.Append(indentCount, "<Name>{0}</Name>", UnencodedXml.EscapeXmlText(this.Name == null ? string.Empty : this.Name.ToString()));
			}
			return result;
		}
		#endregion GetBimlChildFragment(builder, indentCount)

		#region HasAnyBimlChildNodes
		public override bool HasAnyBimlChildNodes()
		{
			// True when any of the three properties is non-null or the base reports children;
			// GetBimlFragment uses this to choose a self-closing tag.
			return
				this.Version != default(string) || this.Description != default(string) || this.Name != default(string) || base.HasAnyBimlChildNodes();
		}
		#endregion HasAnyBimlChildNodes
	}
}
