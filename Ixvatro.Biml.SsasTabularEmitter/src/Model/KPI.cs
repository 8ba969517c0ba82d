/*
 * KPI is a node in the framework's metadata tree that holds ten optional string settings: a
 * description plus the text, expression and graphic for status, target and trend. Every property
 * setter refuses writes to a read-only node unless a global override is on, records that the value
 * was explicitly set, and raises change notifications unless the global change infrastructure is
 * disabled. The same ten properties are handled in one fixed order by name lookup, reflection
 * lookup, default values, duplication, structural comparison, JSON output and Biml XML output.
 * Each of these either handles the KPI's own properties and falls back to MetadataObject for other
 * names, or calls the base first and then appends or compares the KPI's own properties. Copying
 * and merging always throw. Duplication instead asks the symbol table for a source-to-copy mapping
 * and then fills the copy through DuplicateInto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Dynamic;
using Ixvatro.Flow.FlowFramework.Adapters;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Source;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Design;
using Ixvatro.Flow.FlowFramework.Design.ComponentModel;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Script;
using Ixvatro.Flow.FlowFramework.Service;
using Ixvatro.Flow.FlowFramework.Utility;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Hadron.Assemblers;
using Ixvatro.Hadron;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.CodeGeneration;
using Ixvatro.Hadron.Extensions;
using Ixvatro.Utility.Online;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Security;
using Ixvatro.Utility.Logging;
using Ixvatro.Utility.Logging.Model;
using Ixvatro.Biml.SsasTabularEmitter;
using Ixvatro.Biml.SsasTabularEmitter.Model;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
	#region KPI

	/// <summary>
	/// Each property name handled below appears in the same ten-item order in every member. A new
	/// property therefore needs a matching entry in the getter switch, reflection switch, defaults,
	/// DuplicateInto, StructureEquals, GetJson and GetBimlAttributeFragment.
	/// </summary>
	public class KPI : MetadataObject
	{
		/// <summary>
		/// The parent item goes to the base constructor first, so the base is set up before
		/// InitializeAstNode runs.
		/// </summary>
		public KPI(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}
		
		#region properties

		/// <summary>
		/// Backing field; null until a setter assigns it, which matches DescriptionDefaultValue.
		/// </summary>
		private System.String _description;
		/// <summary>
		/// Turns true the first time an accepted set changes the value, and nothing in this class
		/// turns it back to false, not even setting null again.
		/// </summary>
		private System.Boolean _isDescriptionExplicitlySet = false;
		/// <summary>
		/// Counts every setter call that gets past the read-only gate, including calls that pass
		/// the value already stored.
		/// </summary>
		private int _countSetDescription=0;
		/// <summary>
		/// Binds the property to a Biml XML attribute of the same name.
		/// </summary>
		[AstXNameBindingAttribute("Description", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String Description
		{
			get
			{
				return _description;
			}
			set
			{
				// A read-only node silently ignores the assignment unless
				// OverrideReadOnlyFrameworkItems is on; no exception, counter change or event
				// happens.
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetDescription++;
				// With the change infrastructure disabled, the value is stored and the explicit
				// flag is updated, but no property-changed notification is raised.
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					// Strings compare by value here, so assigning an equal string does not mark
					// the property as explicitly set.
					if(_description != value)
					{
						_isDescriptionExplicitlySet = true;
					}
					_description = value;
					return;
				}
				// An equal value ends the setter with no notification; only the counter above has
				// changed.
				if(_description != value)
				{
					string oldDescription = _description;
					// The field is assigned before notifications fire, so handlers that read
					// Description already see the new value.
					_description = value;
					_isDescriptionExplicitlySet = true;
					// Passes both the old and the new value, which is why the old one is captured
					// before the assignment.
					VulcanOnPropertyChanged("Description", oldDescription, _description);
					// The singleton notification target is optional; without one, only the
					// VulcanOnPropertyChanged path runs.
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Description"));
					}
				}
			}
		}
		
		private System.String _statusDescription;
		private System.Boolean _isStatusDescriptionExplicitlySet = false;
		private int _countSetStatusDescription=0;
		[AstXNameBindingAttribute("StatusDescription", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String StatusDescription
		{
			get
			{
				return _statusDescription;
			}
			// Same gate, counter, flag and notification order as Description, applied to
			// StatusDescription.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetStatusDescription++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_statusDescription != value)
					{
						_isStatusDescriptionExplicitlySet = true;
					}
					_statusDescription = value;
					return;
				}
				if(_statusDescription != value)
				{
					string oldStatusDescription = _statusDescription;
					_statusDescription = value;
					_isStatusDescriptionExplicitlySet = true;
					VulcanOnPropertyChanged("StatusDescription", oldStatusDescription, _statusDescription);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("StatusDescription"));
					}
				}
			}
		}
		
		private System.String _statusExpression;
		private System.Boolean _isStatusExpressionExplicitlySet = false;
		private int _countSetStatusExpression=0;
		[AstXNameBindingAttribute("StatusExpression", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String StatusExpression
		{
			get
			{
				return _statusExpression;
			}
			// Same setter pattern as Description; StatusExpression is stored as plain text with no
			// parsing or validation here.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetStatusExpression++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_statusExpression != value)
					{
						_isStatusExpressionExplicitlySet = true;
					}
					_statusExpression = value;
					return;
				}
				if(_statusExpression != value)
				{
					string oldStatusExpression = _statusExpression;
					_statusExpression = value;
					_isStatusExpressionExplicitlySet = true;
					VulcanOnPropertyChanged("StatusExpression", oldStatusExpression, _statusExpression);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("StatusExpression"));
					}
				}
			}
		}
		
		private System.String _statusGraphic;
		private System.Boolean _isStatusGraphicExplicitlySet = false;
		private int _countSetStatusGraphic=0;
		[AstXNameBindingAttribute("StatusGraphic", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String StatusGraphic
		{
			get
			{
				return _statusGraphic;
			}
			// Same setter pattern as Description, for StatusGraphic.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetStatusGraphic++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_statusGraphic != value)
					{
						_isStatusGraphicExplicitlySet = true;
					}
					_statusGraphic = value;
					return;
				}
				if(_statusGraphic != value)
				{
					string oldStatusGraphic = _statusGraphic;
					_statusGraphic = value;
					_isStatusGraphicExplicitlySet = true;
					VulcanOnPropertyChanged("StatusGraphic", oldStatusGraphic, _statusGraphic);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("StatusGraphic"));
					}
				}
			}
		}
		
		private System.String _targetDescription;
		private System.Boolean _isTargetDescriptionExplicitlySet = false;
		private int _countSetTargetDescription=0;
		[AstXNameBindingAttribute("TargetDescription", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String TargetDescription
		{
			get
			{
				return _targetDescription;
			}
			// Same setter pattern as Description, for TargetDescription.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetTargetDescription++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_targetDescription != value)
					{
						_isTargetDescriptionExplicitlySet = true;
					}
					_targetDescription = value;
					return;
				}
				if(_targetDescription != value)
				{
					string oldTargetDescription = _targetDescription;
					_targetDescription = value;
					_isTargetDescriptionExplicitlySet = true;
					VulcanOnPropertyChanged("TargetDescription", oldTargetDescription, _targetDescription);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TargetDescription"));
					}
				}
			}
		}
		
		private System.String _targetExpression;
		private System.Boolean _isTargetExpressionExplicitlySet = false;
		private int _countSetTargetExpression=0;
		[AstXNameBindingAttribute("TargetExpression", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String TargetExpression
		{
			get
			{
				return _targetExpression;
			}
			// Same setter pattern as Description; TargetExpression is kept as an unchecked string.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetTargetExpression++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_targetExpression != value)
					{
						_isTargetExpressionExplicitlySet = true;
					}
					_targetExpression = value;
					return;
				}
				if(_targetExpression != value)
				{
					string oldTargetExpression = _targetExpression;
					_targetExpression = value;
					_isTargetExpressionExplicitlySet = true;
					VulcanOnPropertyChanged("TargetExpression", oldTargetExpression, _targetExpression);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TargetExpression"));
					}
				}
			}
		}
		
		private System.String _targetFormatString;
		private System.Boolean _isTargetFormatStringExplicitlySet = false;
		private int _countSetTargetFormatString=0;
		[AstXNameBindingAttribute("TargetFormatString", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String TargetFormatString
		{
			get
			{
				return _targetFormatString;
			}
			// Same setter pattern as Description; TargetFormatString is not validated as a format
			// string here.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetTargetFormatString++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_targetFormatString != value)
					{
						_isTargetFormatStringExplicitlySet = true;
					}
					_targetFormatString = value;
					return;
				}
				if(_targetFormatString != value)
				{
					string oldTargetFormatString = _targetFormatString;
					_targetFormatString = value;
					_isTargetFormatStringExplicitlySet = true;
					VulcanOnPropertyChanged("TargetFormatString", oldTargetFormatString, _targetFormatString);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TargetFormatString"));
					}
				}
			}
		}
		
		private System.String _trendDescription;
		private System.Boolean _isTrendDescriptionExplicitlySet = false;
		private int _countSetTrendDescription=0;
		[AstXNameBindingAttribute("TrendDescription", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String TrendDescription
		{
			get
			{
				return _trendDescription;
			}
			// Same setter pattern as Description, for TrendDescription.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetTrendDescription++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_trendDescription != value)
					{
						_isTrendDescriptionExplicitlySet = true;
					}
					_trendDescription = value;
					return;
				}
				if(_trendDescription != value)
				{
					string oldTrendDescription = _trendDescription;
					_trendDescription = value;
					_isTrendDescriptionExplicitlySet = true;
					VulcanOnPropertyChanged("TrendDescription", oldTrendDescription, _trendDescription);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TrendDescription"));
					}
				}
			}
		}
		
		private System.String _trendExpression;
		private System.Boolean _isTrendExpressionExplicitlySet = false;
		private int _countSetTrendExpression=0;
		[AstXNameBindingAttribute("TrendExpression", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String TrendExpression
		{
			get
			{
				return _trendExpression;
			}
			// Same setter pattern as Description; TrendExpression is kept as an unchecked string.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetTrendExpression++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_trendExpression != value)
					{
						_isTrendExpressionExplicitlySet = true;
					}
					_trendExpression = value;
					return;
				}
				if(_trendExpression != value)
				{
					string oldTrendExpression = _trendExpression;
					_trendExpression = value;
					_isTrendExpressionExplicitlySet = true;
					VulcanOnPropertyChanged("TrendExpression", oldTrendExpression, _trendExpression);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TrendExpression"));
					}
				}
			}
		}
		
		private System.String _trendGraphic;
		private System.Boolean _isTrendGraphicExplicitlySet = false;
		private int _countSetTrendGraphic=0;
		[AstXNameBindingAttribute("TrendGraphic", PropertyRole.Property, SchemaType.Attribute, false)]
		public System.String TrendGraphic
		{
			get
			{
				return _trendGraphic;
			}
			// Same setter pattern as Description, for TrendGraphic.
			set
			{
				if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetTrendGraphic++;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(_trendGraphic != value)
					{
						_isTrendGraphicExplicitlySet = true;
					}
					_trendGraphic = value;
					return;
				}
				if(_trendGraphic != value)
				{
					string oldTrendGraphic = _trendGraphic;
					_trendGraphic = value;
					_isTrendGraphicExplicitlySet = true;
					VulcanOnPropertyChanged("TrendGraphic", oldTrendGraphic, _trendGraphic);
					if(PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TrendGraphic"));
					}
				}
			}
		}
		/// <summary>
		/// Looks up a property value by its exact, case-sensitive name through the public getters.
		/// Any other name, including a camel-cased one such as "description", is passed to the base
		/// implementation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			switch(propertyName)
			{
				case "Description":
				return Description;
				case "StatusDescription":
				return StatusDescription;
				case "StatusExpression":
				return StatusExpression;
				case "StatusGraphic":
				return StatusGraphic;
				case "TargetDescription":
				return TargetDescription;
				case "TargetExpression":
				return TargetExpression;
				case "TargetFormatString":
				return TargetFormatString;
				case "TrendDescription":
				return TrendDescription;
				case "TrendExpression":
				return TrendExpression;
				case "TrendGraphic":
				return TrendGraphic;
				default:
				return base.GetPropertyValue(propertyName);
			}
		}
		
		#endregion
		
		#region methods

		/// <summary>
		/// Calling this always throws NotImplementedException; the Duplicate overloads are the only
		/// copying path in this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
		/// Calling this always throws NotImplementedException, whatever the mergeBoundXObjects
		/// argument is.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		#endregion
		private void InitializeAstNode()
		{
		}
		/// <summary>
		/// The element name is "Kpi" only when the XML mapping's property name is exactly "Kpi"; in
		/// every other case the base decides. GetBimlFragment uses this name for both the opening
		/// and the closing tag.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			
			if(XmlMapping.PropertyName == "Kpi")
			{
				return "Kpi";
			}
			
			return base.GetSchemaLocalName();
		}
		/// <summary>
		/// Each call builds a new one-element list, so callers can change the result without
		/// affecting the node; the single boundary is this node's own ScopeBoundary.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			
			return new List<IScopeBoundary>() { ScopeBoundary };
		}
		// Used for 'Forest Duplication', where a graph is created.
		public override IFrameworkItem Duplicate()
		{
			// Copies under the current parent, with a fresh mapping created by the overload chain
			// below.
			return Duplicate(ParentItem);
		}
		/// <summary>
		/// Keeps the current parent but shares the caller's mapping, so items already duplicated in
		/// the same pass map to the same copies.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}
		/// <summary>
		/// Starts a new, empty mapping, so nothing from an earlier duplication pass is reused.
		/// </summary>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			
			Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping = new Dictionary<IFrameworkItem, IFrameworkItem>();
			return Duplicate(parentItem, duplicateMapping);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			
			// The symbol table fills duplicateMapping with source-to-copy entries for this node,
			// and the next two lines depend on an entry for this being present.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			// Property values are copied only after the mapping exists, so references inside the
			// copy can be resolved through it.
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			// The Dictionary indexer throws KeyNotFoundException if the symbol table added no
			// entry for this node.
			return duplicateMapping[this];
		}
		
		// Used for 'Tree Duplication', where a single object is duplicated.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			
			// Always call the base class's DuplicateInto function.
			base.DuplicateInto(targetItem, duplicateMapping);
			// A null target or one that is not a KPI (or a subclass) is rejected with
			// ArgumentException.
			if(targetItem == null || !typeof(KPI).IsAssignableFrom(targetItem.GetType()))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			// The values are copied through the target's public setters, not its fields. A
			// read-only target therefore ignores them unless the global override is on, and
			// changed values raise notifications and mark the target's properties as explicitly
			// set.
			KPI typedTargetItem = (KPI) targetItem;
			typedTargetItem.Description = this.Description;
			typedTargetItem.StatusDescription = this.StatusDescription;
			typedTargetItem.StatusExpression = this.StatusExpression;
			typedTargetItem.StatusGraphic = this.StatusGraphic;
			typedTargetItem.TargetDescription = this.TargetDescription;
			typedTargetItem.TargetExpression = this.TargetExpression;
			typedTargetItem.TargetFormatString = this.TargetFormatString;
			typedTargetItem.TrendDescription = this.TrendDescription;
			typedTargetItem.TrendExpression = this.TrendExpression;
			typedTargetItem.TrendGraphic = this.TrendGraphic;
		}
		/// <summary>
		/// Creates an empty KPI under the given parent that carries only the XML property and
		/// element names. None of the ten values are copied, so the names and type are in place
		/// before DuplicateInto fills it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			return new KPI(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}
		/// <summary>
		/// Appends this node's JSON members after the base's members. The includeLeadingComma flag
		/// is passed by reference and shared between the base and every property below, so each
		/// member knows whether a comma must come before it. overrideProperties,
		/// includeDefaultValues and the other switches go only to the base; the ten properties here
		/// depend only on null checks, includeNullValues and camelCaseNames.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// Runs first so the base's members come before the KPI members and the comma flag
			// already reflects what the base wrote.
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// No need to output a property that is not included
			if(this.Description != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", this.Description == null ? "null" : "\"" + this.Description.ToString().JsonEscape() + "\"");
				
				// With the flag false, Description "Net" and camelCaseNames on, this writes
				// description: "Net" with no leading comma; setting the flag makes the next
				// written member start with a comma. When Description is null and
				// includeNullValues is false, nothing is written and the flag stays as it was.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.StatusDescription != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "statusDescription" : "StatusDescription", this.StatusDescription == null ? "null" : "\"" + this.StatusDescription.ToString().JsonEscape() + "\"");
				
				// The value is escaped with JsonEscape before quoting; a null value is written as
				// the bare literal null, and only when includeNullValues is on.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.StatusExpression != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "statusExpression" : "StatusExpression", this.StatusExpression == null ? "null" : "\"" + this.StatusExpression.ToString().JsonEscape() + "\"");
				
				// An empty string is not null, so it is always written, as an empty quoted string.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.StatusGraphic != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "statusGraphic" : "StatusGraphic", this.StatusGraphic == null ? "null" : "\"" + this.StatusGraphic.ToString().JsonEscape() + "\"");
				
				// Same rule as above: written when non-null or when nulls are requested, then the
				// comma flag is set.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.TargetDescription != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "targetDescription" : "TargetDescription", this.TargetDescription == null ? "null" : "\"" + this.TargetDescription.ToString().JsonEscape() + "\"");
				
				// The camel-case key only lowers the first letter of the name, here
				// targetDescription.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.TargetExpression != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "targetExpression" : "TargetExpression", this.TargetExpression == null ? "null" : "\"" + this.TargetExpression.ToString().JsonEscape() + "\"");
				
				// Same rule as above, for TargetExpression.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.TargetFormatString != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "targetFormatString" : "TargetFormatString", this.TargetFormatString == null ? "null" : "\"" + this.TargetFormatString.ToString().JsonEscape() + "\"");
				
				// Same rule as above; the format string is escaped as ordinary text.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.TrendDescription != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "trendDescription" : "TrendDescription", this.TrendDescription == null ? "null" : "\"" + this.TrendDescription.ToString().JsonEscape() + "\"");
				
				// Same rule as above, for TrendDescription.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.TrendExpression != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "trendExpression" : "TrendExpression", this.TrendExpression == null ? "null" : "\"" + this.TrendExpression.ToString().JsonEscape() + "\"");
				
				// Same rule as above, for TrendExpression.
				includeLeadingComma = true;
			}
			
			// No need to output a property that is not included
			if(this.TrendGraphic != null || includeNullValues)
			{
				// Append comma when commas are leading and either always includeLeadingComma, or comma says yes
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "trendGraphic" : "TrendGraphic", this.TrendGraphic == null ? "null" : "\"" + this.TrendGraphic.ToString().JsonEscape() + "\"");
				
				// The flag stays true on return, so whatever the caller appends after this node
				// also starts with a comma.
				includeLeadingComma = true;
			}
		}
		/// <summary>
		/// Maps a parse-path name to the PropertyInfo of the matching KPI property. A null input
		/// throws from IndexOf.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			
			// Only a single segment with no slash can name one of the properties here;
			// multi-segment paths are sent straight to the base.
			if(input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				// Property Path
				switch(input)
				{
					case "Description":
					return typeof(KPI).GetProperty("Description");
					case "StatusDescription":
					return typeof(KPI).GetProperty("StatusDescription");
					case "StatusExpression":
					return typeof(KPI).GetProperty("StatusExpression");
					case "StatusGraphic":
					return typeof(KPI).GetProperty("StatusGraphic");
					case "TargetDescription":
					return typeof(KPI).GetProperty("TargetDescription");
					case "TargetExpression":
					return typeof(KPI).GetProperty("TargetExpression");
					case "TargetFormatString":
					return typeof(KPI).GetProperty("TargetFormatString");
					case "TrendDescription":
					return typeof(KPI).GetProperty("TrendDescription");
					case "TrendExpression":
					return typeof(KPI).GetProperty("TrendExpression");
					case "TrendGraphic":
					return typeof(KPI).GetProperty("TrendGraphic");
				}
			}
			
			// Reached for any path with a slash and for any single name not in the switch, such as
			// a camel-cased one.
			return MetadataObject.GetReflectionInfoFromXmlParsePath(input);
		}
		/// <summary>
		/// Always returns a new, empty list, so this type names no properties through which it can
		/// be a parent's child.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			return new List<PropertyInfo>();
		}

		/// <summary>
		/// Any object that is not a KPI, including null, compares as not structurally equal.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			KPI typedValue = value as KPI;
			// Because typedValue is declared as KPI, overload resolution picks the private KPI
			// overload here, not this override again.
			return typedValue != null && this.StructureEquals(typedValue);
		}

		/// <summary>
		/// Structural equality is the base's comparison plus an exact match of all ten strings,
		/// checked in the fixed order; it returns false at the first difference.
		/// </summary>
		private bool StructureEquals(KPI value)
		{
			// The base comparison runs first, so differences in inherited state short-circuit
			// before any KPI property is compared.
			if(!base.StructureEquals(value))
			{
				return false;
			}

			// String == is case-sensitive and ordinal, and two nulls count as equal, so a null and
			// an empty string differ.
			if(this.Description != value.Description)
			{
				return false;
			}

			if(this.StatusDescription != value.StatusDescription)
			{
				return false;
			}

			if(this.StatusExpression != value.StatusExpression)
			{
				return false;
			}

			if(this.StatusGraphic != value.StatusGraphic)
			{
				return false;
			}

			if(this.TargetDescription != value.TargetDescription)
			{
				return false;
			}

			if(this.TargetExpression != value.TargetExpression)
			{
				return false;
			}

			if(this.TargetFormatString != value.TargetFormatString)
			{
				return false;
			}

			if(this.TrendDescription != value.TrendDescription)
			{
				return false;
			}

			if(this.TrendExpression != value.TrendExpression)
			{
				return false;
			}

			if(this.TrendGraphic != value.TrendGraphic)
			{
				return false;
			}
			// Reached only when the base and all ten properties match.
			return true;
		}
		/// <summary>
		/// The display name is "KPI", while the Biml element name from GetSchemaLocalName can be
		/// "Kpi".
		/// </summary>
		public static new string FriendlyTypeNameStatic{get{ return "KPI";}}
		/// <summary>
		/// Hidden from property grids; the instance property only forwards to the static name.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName{get{ return FriendlyTypeNameStatic;}}
		/// <summary>
		/// Each default below is null, which is also what the backing fields hold before any set,
		/// so an untouched property equals its default.
		/// </summary>
		public static System.String DescriptionDefaultValue { get { return null; } }
		public static System.String StatusDescriptionDefaultValue { get { return null; } }

		public static System.String StatusExpressionDefaultValue { get { return null; } }

		public static System.String StatusGraphicDefaultValue { get { return null; } }

		public static System.String TargetDescriptionDefaultValue { get { return null; } }

		public static System.String TargetExpressionDefaultValue { get { return null; } }

		public static System.String TargetFormatStringDefaultValue { get { return null; } }

		public static System.String TrendDescriptionDefaultValue { get { return null; } }

		public static System.String TrendExpressionDefaultValue { get { return null; } }

		public static System.String TrendGraphicDefaultValue { get { return null; } }
		/// <summary>
		/// Returns the default for one of the ten names (always null); any other name is resolved
		/// by MetadataObject.GetDefaultValue.
		/// </summary>
		public static new object GetDefaultValue(string propertyName)
		{
			switch(propertyName)
			{
				
				case "Description":
				return DescriptionDefaultValue;
				case "StatusDescription":
				return StatusDescriptionDefaultValue;
				case "StatusExpression":
				return StatusExpressionDefaultValue;
				case "StatusGraphic":
				return StatusGraphicDefaultValue;
				case "TargetDescription":
				return TargetDescriptionDefaultValue;
				case "TargetExpression":
				return TargetExpressionDefaultValue;
				case "TargetFormatString":
				return TargetFormatStringDefaultValue;
				case "TrendDescription":
				return TrendDescriptionDefaultValue;
				case "TrendExpression":
				return TrendExpressionDefaultValue;
				case "TrendGraphic":
				return TrendGraphicDefaultValue;
			}
			// Reached for names not handled in the switch, including differently cased ones.
			return MetadataObject.GetDefaultValue(propertyName);
		}
		/// <summary>
		/// Casts the untyped default to T; with null defaults a reference or nullable T gets null,
		/// while a non-nullable value type T makes the unboxing cast throw.
		/// </summary>
		public static new T GetDefaultValue<T>(string propertyName)
		{
			return (T) GetDefaultValue(propertyName);
		}
		/// <summary>
		/// Writes this node as one Biml element at the given indent: opening tag, attributes,
		/// optional default namespace, then either a self-closing end or children and a closing
		/// tag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			
			// The name is read once so the opening and closing tags always match.
			string localName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", localName);
			// Attributes are written right after the element name and before the namespace
			// attribute, on the same line.
			GetBimlAttributeFragment(builder);
			// Only the outermost element needs the default namespace, so the caller decides
			// through includeDefaultNamespace.
			if(includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			// With no child nodes the element closes itself; for example, a KPI named "Kpi" with
			// only Description "Net" becomes <Kpi Description="Net" /> plus any base attributes.
			if(!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			// Children are indented one level deeper than this element, and the closing tag goes
			// back to this element's indent.
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", localName);
		}

		/// <summary>
		/// Base attributes come first, then each KPI attribute in the fixed property order. Only
		/// null values are skipped, so an empty string still produces an attribute with an empty
		/// value.
		/// </summary>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			if(this.Description != null)
			{
				// EscapeXmlAttribute is applied to every value so quotes and markup characters
				// cannot break the attribute; the null branch of the conditional cannot be taken
				// inside the null check.
				builder.Append(" Description=\"{0}\"", this.Description == null ? string.Empty : this.Description.ToString().EscapeXmlAttribute());
			}
			if(this.StatusDescription != null)
			{
				builder.Append(" StatusDescription=\"{0}\"", this.StatusDescription == null ? string.Empty : this.StatusDescription.ToString().EscapeXmlAttribute());
			}
			if(this.StatusExpression != null)
			{
				builder.Append(" StatusExpression=\"{0}\"", this.StatusExpression == null ? string.Empty : this.StatusExpression.ToString().EscapeXmlAttribute());
			}
			if(this.StatusGraphic != null)
			{
				builder.Append(" StatusGraphic=\"{0}\"", this.StatusGraphic == null ? string.Empty : this.StatusGraphic.ToString().EscapeXmlAttribute());
			}
			if(this.TargetDescription != null)
			{
				builder.Append(" TargetDescription=\"{0}\"", this.TargetDescription == null ? string.Empty : this.TargetDescription.ToString().EscapeXmlAttribute());
			}
			if(this.TargetExpression != null)
			{
				builder.Append(" TargetExpression=\"{0}\"", this.TargetExpression == null ? string.Empty : this.TargetExpression.ToString().EscapeXmlAttribute());
			}
			if(this.TargetFormatString != null)
			{
				builder.Append(" TargetFormatString=\"{0}\"", this.TargetFormatString == null ? string.Empty : this.TargetFormatString.ToString().EscapeXmlAttribute());
			}
			if(this.TrendDescription != null)
			{
				builder.Append(" TrendDescription=\"{0}\"", this.TrendDescription == null ? string.Empty : this.TrendDescription.ToString().EscapeXmlAttribute());
			}
			if(this.TrendExpression != null)
			{
				builder.Append(" TrendExpression=\"{0}\"", this.TrendExpression == null ? string.Empty : this.TrendExpression.ToString().EscapeXmlAttribute());
			}
			if(this.TrendGraphic != null)
			{
				builder.Append(" TrendGraphic=\"{0}\"", this.TrendGraphic == null ? string.Empty : this.TrendGraphic.ToString().EscapeXmlAttribute());
			}
		}
	}
	
	#endregion
}
