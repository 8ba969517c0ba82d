/*
 * Models the root DataSchemaModel element as a tree node with five scalar attributes and two
 * optional child elements, Model and Header, and keeps it in step with a mapped XML element. Each
 * scalar setter counts assignments that pass the read-only check and raises change notifications;
 * Validate later uses those counts to decide whether a required value was supplied. Reading flows
 * from ParseAttribute and ParseChild into the setters. Writing back flows through EmitXmlForAction
 * or EmitXmlForProperty into per-property emitters that edit the mapped XElement in place, while
 * GetBimlFragment builds markup text from scratch. CopyFrom, MergeFrom and the Duplicate overloads
 * move state between instances, and GetJson renders the same values as JSON members.
 */
#pragma warning disable 1570,1591

using System.Linq;
using Ixvatro.Utility.ComponentModel;

namespace Ixvatro.Biml.DacpacEmitter.Model 
{
	#region DataSchemaModel	
	public partial class DataSchemaModel : AstNode, Ixvatro.Flow.FlowFramework.Model.IRootItem, Ixvatro.Flow.FlowFramework.Model.ISymbolTableProvider, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, System.ComponentModel.INotifyPropertyChanged, Ixvatro.Utility.Xml.IXObjectMappingProvider, Ixvatro.Flow.FlowFramework.Validation.IValidationInfo, System.ComponentModel.IDataErrorInfo
	{
		/// <summary>
		/// Each scalar property has three fields: its value, a flag that becomes true after the
		/// first notified assignment, and a count of accepted assignments that Validate reads.
		/// </summary>
		private string _dspName;
		/// <summary>
		/// Stays false until the first notified set, so even a first assignment equal to the
		/// current value raises change notifications.
		/// </summary>
		private bool __isNotFirstSet__dspName;
		/// <summary>
		/// Incremented on every assignment that passes the read-only check, including ones that
		/// store the same value. Validate treats zero as "not supplied", so an explicit default
		/// such as 0 or false still counts as supplied.
		/// </summary>
		private int _countSetDspName;
		private decimal _fileFormatVersion;
		private bool __isNotFirstSet__fileFormatVersion;
		private int _countSetFileFormatVersion;
		private decimal _schemaVersion;
		private bool __isNotFirstSet__schemaVersion;
		private int _countSetSchemaVersion;
		private ushort _collationLcid;
		private bool __isNotFirstSet__collationLcid;
		private int _countSetCollationLcid;
		private bool _collationCaseSensitive;
		private bool __isNotFirstSet__collationCaseSensitive;
		private int _countSetCollationCaseSensitive;
		/// <summary>
		/// Child nodes have no set counter or first-set flag; their setters notify only when the
		/// reference changes.
		/// </summary>
		private ModelType _model;
		private HeaderType _header;
		
		#region Constructors
				
		public DataSchemaModel(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
		{
			// Created before InitializeAstNode runs and exposed with a private setter, so callers
			// can change its contents but cannot replace the collection.
			Items = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
			InitializeAstNode();
		} // DataSchemaModel
		
		#endregion Constructors
		
		#region Properties
		
		public Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> Items { get; private set; }
		public Ixvatro.Flow.FlowFramework.Model.IBuildSettings BuildSettings { get; set; }
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("DspName", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Simple, false)]
		public string DspName
		{
			get 
			{ 
				return _dspName;
			}
			set 
			{
				// The value is stored only when the item is writable or a global override allows
				// writing to read-only items; otherwise the assignment is silently dropped and the
				// counter is not incremented.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					_countSetDspName++;
          
					// With the change infrastructure disabled, the value is stored without
					// notifications and the first-set flag is not updated, so a later normal set
					// of the same value will still notify once.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_dspName = value;
						return;
					}
            
					// Notifies on a real change or on the very first notified set. For example, a
					// first assignment of null to a null DspName still fires, while a second
					// identical assignment does nothing beyond the counter increment.
					if (_dspName != value || !__isNotFirstSet__dspName) 
					{ 
            __isNotFirstSet__dspName = true;
						var tmp = _dspName;
            _dspName = value;
            // The old value is captured before the field is overwritten so the change event
            // carries both old and new values.
            VulcanOnPropertyChanged(nameof(DspName), tmp, _dspName);
            
            // The extra singleton notification goes only to a registered target; without one, only
            // VulcanOnPropertyChanged is raised.
            if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(DspName)));              
						}
					}
				}
			}
		} // DspName
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("FileFormatVersion", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Simple, false)]
		public decimal FileFormatVersion
		{
			get 
			{ 
				return _fileFormatVersion;
			}
			set 
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// Same pattern as DspName: the count rises before any equality test, so a
					// parsed or copied 0 still marks the property as supplied.
					_countSetFileFormatVersion++;
          
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_fileFormatVersion = value;
						return;
					}
            
					// Decimal comparison is by numeric value, so 1.0 and 1.00 count as equal here
					// and do not raise a notification after the first set.
					if (_fileFormatVersion != value || !__isNotFirstSet__fileFormatVersion) 
					{ 
            __isNotFirstSet__fileFormatVersion = true;
						var tmp = _fileFormatVersion;
            _fileFormatVersion = value;
            VulcanOnPropertyChanged(nameof(FileFormatVersion), tmp, _fileFormatVersion);
            
            if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(FileFormatVersion)));              
						}
					}
				}
			}
		} // FileFormatVersion
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("SchemaVersion", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Simple, false)]
		public decimal SchemaVersion
		{
			get 
			{ 
				return _schemaVersion;
			}
			set 
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// Counted for Validate even when the new value equals the old one.
					_countSetSchemaVersion++;
          
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_schemaVersion = value;
						return;
					}
            
					if (_schemaVersion != value || !__isNotFirstSet__schemaVersion) 
					{ 
            __isNotFirstSet__schemaVersion = true;
						var tmp = _schemaVersion;
            _schemaVersion = value;
            VulcanOnPropertyChanged(nameof(SchemaVersion), tmp, _schemaVersion);
            
            if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(SchemaVersion)));              
						}
					}
				}
			}
		} // SchemaVersion
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("CollationLcid", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Simple, false)]
		public ushort CollationLcid
		{
			get 
			{ 
				return _collationLcid;
			}
			set 
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// Counted for Validate even when the new value equals the old one.
					_countSetCollationLcid++;
          
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_collationLcid = value;
						return;
					}
            
					// The first set of 0 still notifies because the first-set flag is false.
					if (_collationLcid != value || !__isNotFirstSet__collationLcid) 
					{ 
            __isNotFirstSet__collationLcid = true;
						var tmp = _collationLcid;
            _collationLcid = value;
            VulcanOnPropertyChanged(nameof(CollationLcid), tmp, _collationLcid);
            
            if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(CollationLcid)));              
						}
					}
				}
			}
		} // CollationLcid
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("CollationCaseSensitive", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Simple, false)]
		public bool CollationCaseSensitive
		{
			get 
			{ 
				return _collationCaseSensitive;
			}
			set 
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// Counted for Validate; assigning false first still marks the property as
					// supplied even though false is its default.
					_countSetCollationCaseSensitive++;
          
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_collationCaseSensitive = value;
						return;
					}
            
					if (_collationCaseSensitive != value || !__isNotFirstSet__collationCaseSensitive) 
					{ 
            __isNotFirstSet__collationCaseSensitive = true;
						var tmp = _collationCaseSensitive;
            _collationCaseSensitive = value;
            VulcanOnPropertyChanged(nameof(CollationCaseSensitive), tmp, _collationCaseSensitive);
            
            if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(CollationCaseSensitive)));              
						}
					}
				}
			}
		} // CollationCaseSensitive
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Model", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Complex, false)]
		public ModelType Model
		{
			get 
			{ 
				return _model;
			}
			set 
			{
				// Child setters follow the same read-only gate as the scalars but keep no counter,
				// so Validate checks Model for null instead.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_model = value;
						return;
					}
            
					// Uses != on the ModelType values rather than a first-set flag, so assigning
					// the same instance again raises nothing.
					if (_model != value) 
					{ 
						var tmp = _model;
						_model = value;
						if (_model != null)
						{
							// Tags the new child's XML mapping with the property name it is held
							// under. GetSchemaLocalName and the emitters rely on this tag to name
							// the element.
							_model.XmlMapping.PropertyName = nameof(Model);
						}
						VulcanOnPropertyChanged(nameof(Model), tmp, _model);
						
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Model)));              
						}
					}
				}
			} 
		} // Model
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Header", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Normal, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Complex, false)]
		public HeaderType Header
		{
			get 
			{ 
				return _header;
			}
			set 
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
					{
						_header = value;
						return;
					}
            
					// Same reference test as Model; reassigning the current Header is a no-op.
					if (_header != value) 
					{ 
						var tmp = _header;
						_header = value;
						if (_header != null)
						{
							// Labels the child mapping with "Header" before listeners are
							// notified, so handlers see an already-tagged child.
							_header.XmlMapping.PropertyName = nameof(Header);
						}
						VulcanOnPropertyChanged(nameof(Header), tmp, _header);
						
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Header)));              
						}
					}
				}
			} 
		} // Header
		#endregion Properties

		#region Methods
			
		#region GetPropertyValue method
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Value-typed properties come back boxed. Names not listed here, including unknown
			// ones, are passed to the base class, which handles inherited properties.
			switch (propertyName) 
			{
				case nameof(DspName):
					return DspName;
				case nameof(FileFormatVersion):
					return FileFormatVersion;
				case nameof(SchemaVersion):
					return SchemaVersion;
				case nameof(CollationLcid):
					return CollationLcid;
				case nameof(CollationCaseSensitive):
					return CollationCaseSensitive;
				case nameof(Model):
					return Model;
				case nameof(Header):
					return Header;
				default:
					return base.GetPropertyValue(propertyName);
			}
		} // GetPropertyValue method
		#endregion GetPropertyValue method
		
		#region CopyFrom method
		
		/// <summary>
		/// When overriden in a derived class it provides custom copy behavior.
		///
		/// This API supports the <see cref="T:Ixvatro.Flow.FlowFramework">Flow</see>
		/// Framework infrastructure and should not be used in your code.  Future changes
		/// could break your code
		/// </summary>
		/// <param name="frameworkItem">The object to copy.</param>
		/// <param name="unboundReferences">The unboundReferences.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Base state is copied first so the typed assignments below can overwrite anything the
			// base set.
			base.CopyFrom(frameworkItem, unboundReferences);
			
			var astItem = frameworkItem as DataSchemaModel;        
			if (astItem != null)
			{
				// Assigns through the public setters, so read-only rules, set counters and change
				// notifications all apply just as they would for user edits.
				DspName = astItem.DspName;
				FileFormatVersion = astItem.FileFormatVersion;
				SchemaVersion = astItem.SchemaVersion;
				CollationLcid = astItem.CollationLcid;
				CollationCaseSensitive = astItem.CollationCaseSensitive;
				// The child instance is shared, not cloned; both items then hold the same Model
				// object.
				Model = astItem.Model;
				if (astItem.Model != null)
				{
					// Reparents the shared child to this item, so the source item keeps a
					// reference to a child whose parent is no longer the source.
					astItem.Model.ParentItem = this;
				}
				Header = astItem.Header;
				if (astItem.Header != null)
				{
					// As with Model, the Header object itself moves under this item rather than
					// being copied.
					astItem.Header.ParentItem = this;
				}
			} // if (astItem != null)
		} // CopyFrom method

		#endregion CopyFrom method
		
		#region MergeFrom Method

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

			var astItem = frameworkItem as DataSchemaModel;
			if (astItem != null)
			{
				// This item's own mapped element; null when it has no XML mapping, in which case
				// only the property values are merged.
				var newRoot = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
				var name = System.Xml.Linq.XName.Get(nameof(DspName));
				
				if (newRoot != null)
				{
					// If the element already carries this attribute, its framework-item annotation
					// is replaced with this item so later lookups from the attribute resolve here.
					// The value is assigned afterwards.
					var oldAttribute = newRoot.Attribute(name);
					if (oldAttribute != null)
					{
						oldAttribute.RemoveAnnotations(typeof(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem));
						oldAttribute.AddAnnotation(this);
					}
				}
				
				DspName = astItem.DspName;
				// The same XName variable is reused for each attribute in turn; the annotation
				// step is identical for every scalar property.
				name = System.Xml.Linq.XName.Get(nameof(FileFormatVersion));
				
				if (newRoot != null)
				{
					var oldAttribute = newRoot.Attribute(name);
					if (oldAttribute != null)
					{
						oldAttribute.RemoveAnnotations(typeof(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem));
						oldAttribute.AddAnnotation(this);
					}
				}
				
				FileFormatVersion = astItem.FileFormatVersion;
				name = System.Xml.Linq.XName.Get(nameof(SchemaVersion));
				
				if (newRoot != null)
				{
					var oldAttribute = newRoot.Attribute(name);
					if (oldAttribute != null)
					{
						oldAttribute.RemoveAnnotations(typeof(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem));
						oldAttribute.AddAnnotation(this);
					}
				}
				
				SchemaVersion = astItem.SchemaVersion;
				name = System.Xml.Linq.XName.Get(nameof(CollationLcid));
				
				if (newRoot != null)
				{
					var oldAttribute = newRoot.Attribute(name);
					if (oldAttribute != null)
					{
						oldAttribute.RemoveAnnotations(typeof(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem));
						oldAttribute.AddAnnotation(this);
					}
				}
				
				CollationLcid = astItem.CollationLcid;
				name = System.Xml.Linq.XName.Get(nameof(CollationCaseSensitive));
				
				if (newRoot != null)
				{
					var oldAttribute = newRoot.Attribute(name);
					if (oldAttribute != null)
					{
						oldAttribute.RemoveAnnotations(typeof(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem));
						oldAttribute.AddAnnotation(this);
					}
				}
				
				CollationCaseSensitive = astItem.CollationCaseSensitive;
				// Children are merged by kind of change: a null source clears the child, a
				// different runtime type or a missing local child creates a fresh instance, and a
				// matching type merges in place.
				if (astItem.Model == null)
				{
					Model = null;
				}
				else if (Model == null || Model.GetType() != astItem.Model.GetType())
				{
					// InstantiateForMerge creates an empty node of the source's exact type,
					// parented to this item and tied to the same BimlFile and change-tracking
					// setting. MergeFrom then fills it.
					Model = (ModelType) InstantiateForMerge(astItem.Model.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
					Model.MergeFrom(astItem.Model, unboundReferences, mergeBoundXObjects);
				}
				else 
				{
					// Same runtime type: merging into the existing child keeps its identity, so
					// anything holding a reference to it sees the merged values.
					Model.MergeFrom(astItem.Model, unboundReferences, mergeBoundXObjects);
				}
        
				// Header follows exactly the same three-way merge rule as Model.
				if (astItem.Header == null)
				{
					Header = null;
				}
				else if (Header == null || Header.GetType() != astItem.Header.GetType())
				{
					Header = (HeaderType) InstantiateForMerge(astItem.Header.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
					Header.MergeFrom(astItem.Header, unboundReferences, mergeBoundXObjects);
				}
				else 
				{
					Header.MergeFrom(astItem.Header, unboundReferences, mergeBoundXObjects);
				}
			} // if (astItem != null)
		} // MergeFrom method 
		#endregion MergeFrom Method
		
		#region EmitXml methods
		
		/// <summary>
		/// Emits updates to be applied to the XML mappings for this object for an action create
		/// by the engine.  Any non-transient changes made to the object may also
		/// need to be captured via such an action for rebind, change notification,
		/// and undo/redo purposes.
		/// This method is called by the Flow Framework as it updates the object's
		/// XML mapping to reflect the object's current configuration.
		/// </summary>
		/// <param name="action">The action that needs to be captured as XML changes.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
			// The base runs first so inherited properties are handled; names not matched below
			// fall through without effect.
			base.EmitXmlForAction(action);					
			switch (action.PropertyName) 
			{
				case nameof(DspName):
					DspName_EmitSingletonXml();
					break;
				case nameof(FileFormatVersion):
					FileFormatVersion_EmitSingletonXml();
					break;
				case nameof(SchemaVersion):
					SchemaVersion_EmitSingletonXml();
					break;
				case nameof(CollationLcid):
					CollationLcid_EmitSingletonXml();
					break;
				case nameof(CollationCaseSensitive):
					CollationCaseSensitive_EmitSingletonXml();
					break;
				case nameof(Model):
					Model_EmitSingletonXml();
					break;
				case nameof(Header):
					Header_EmitSingletonXml();
					break;
			} // switch
		} // EmitXmlForAction method
		
		/// <summary>
		/// Emits updates to be applied to the XML mappings for this object based on the
		/// specified property name and optional index. Allows the Flow Framework to evaluate
		/// that the object has an up-to-date XML mapping. Any non-transient change made to the object may also
		/// need to be captured via an action to capture rebind, change notification,
		/// and undo/redo information.
		/// When index is null, EmitXmlForProperty should call the singleton emitter.
		/// When index is specified, EmitXmlForProperty should call the collection emitter.
		/// </summary>
		/// <param name="propertyName">The propertyName for which we need XML information.</param>
		/// <param name="index">The index into the property that we need XML information for.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			// The index argument is only passed to the base; all seven properties here are
			// singletons, so each case calls a singleton emitter.
			base.EmitXmlForProperty(propertyName, index);					
			switch (propertyName) 
			{
				case nameof(DspName):
					DspName_EmitSingletonXml();
					break;
				case nameof(FileFormatVersion):
					FileFormatVersion_EmitSingletonXml();
					break;
				case nameof(SchemaVersion):
					SchemaVersion_EmitSingletonXml();
					break;
				case nameof(CollationLcid):
					CollationLcid_EmitSingletonXml();
					break;
				case nameof(CollationCaseSensitive):
					CollationCaseSensitive_EmitSingletonXml();
					break;
				case nameof(Model):
					Model_EmitSingletonXml();
					break;
				case nameof(Header):
					Header_EmitSingletonXml();
					break;
			} // switch
		} // EmitXmlForProperty method
		
		private void DspName_EmitSingletonXml()
		{
			// Without a mapped XElement, for example when the mapping points at a non-element
			// object or nothing, there is nothing to update and the emitter returns.
			var root = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			
			if (root == null)
			{
				return;
			}
			
			// A null DspName is represented by the absence of the attribute, not an empty value.
			if (DspName == null)
			{
				var tmpe_0 = root.Attribute(System.Xml.Linq.XName.Get("DspName"));
				if (tmpe_0 != null)
				{
					tmpe_0.Remove();
				}
				
				return;
			} // if (DspName == null)
			
			var attributeName = System.Xml.Linq.XName.Get("DspName");
			// DspName is non-null here, so the string.Empty branch never runs and the stored text
			// is written as is.
			root.SetAttributeValue(attributeName, DspName == null ? string.Empty : DspName.ToString());
		} // DspName_EmitSingletonXml method

		private void FileFormatVersion_EmitSingletonXml()
		{
			var root = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			
			if (root == null)
			{
				return;
			}
			
			var attributeName = System.Xml.Linq.XName.Get("FileFormatVersion");
			// SetAttributeValue adds the attribute if it is missing or overwrites it if present.
			root.SetAttributeValue(attributeName, FileFormatVersion.ToString());
		} // FileFormatVersion_EmitSingletonXml method

		private void SchemaVersion_EmitSingletonXml()
		{
			var root = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			
			if (root == null)
			{
				return;
			}
			
			var attributeName = System.Xml.Linq.XName.Get("SchemaVersion");
			root.SetAttributeValue(attributeName, SchemaVersion.ToString());
		} // SchemaVersion_EmitSingletonXml method

		private void CollationLcid_EmitSingletonXml()
		{
			var root = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			
			if (root == null)
			{
				return;
			}
			
			var attributeName = System.Xml.Linq.XName.Get("CollationLcid");
			root.SetAttributeValue(attributeName, CollationLcid.ToString());
		} // CollationLcid_EmitSingletonXml method

		private void CollationCaseSensitive_EmitSingletonXml()
		{
			var root = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			
			if (root == null)
			{
				return;
			}
			
			var attributeName = System.Xml.Linq.XName.Get("CollationCaseSensitive");
			// bool.ToString gives "True" or "False"; lowercasing yields "true" or "false", which
			// ParseAttribute's bool.TryParse reads back.
			root.SetAttributeValue(attributeName, CollationCaseSensitive.ToString().ToLowerInvariant());
		} // CollationCaseSensitive_EmitSingletonXml method

		private void Model_EmitSingletonXml()
		{			
			var oldRoot = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			if (oldRoot == null)
			{
				return;
			}
			
			// Removing the child element also removes the run of whitespace text nodes directly
			// before it, so no blank indentation line is left behind.
			if (Model == null)
			{
				var oldNode = oldRoot.Element(System.Xml.Linq.XName.Get("Model", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
				if (oldNode != null)
				{
					if (oldNode.PreviousNode is System.Xml.Linq.XText text)
					{
						// Walks backwards through consecutive text siblings, removing each one,
						// and stops at the first non-text node or at the start of the parent.
						while (text != null)
						{
							var previousNode = text.PreviousNode;
							text.Remove();
							text = previousNode as System.Xml.Linq.XText;
						}
					}

					oldNode.Remove();

					// If only whitespace remains in the root, its nodes are cleared so the element
					// has no leftover formatting text.
					if (!oldRoot.HasElements && string.IsNullOrWhiteSpace(oldRoot.Value)) 
					{
						oldRoot.RemoveNodes();
					}
				}
				
				return;
			} // if (Model == null) 
			
			var name = System.Xml.Linq.XName.Get("Model", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");				
			// The child is reparented before its XML is built so the new mapping belongs to this
			// item's tree.
			Model.ParentItem = this;
			
			System.Xml.Linq.XObject newRootObject = null;
			// A child that already has a mapped XML object keeps its existing content, renamed to
			// the Model element name; an unmapped child starts as an empty element.
			if (Model.XmlMapping.XPath != null)
			{
				newRootObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(Model.XmlMapping.GetXObject(), name);
			}
			else 
			{
				newRootObject = new System.Xml.Linq.XElement(name);
			}
			
			var oldElement = oldRoot.Element(System.Xml.Linq.XName.Get("Model", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
			if (oldElement != null)
			{
				// Replacing in place keeps the element at its current position among its siblings.
				oldElement.ReplaceWith(newRootObject);
				Model.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newRootObject, nameof(Model), BimlFile);
			}
			else
			{
				var useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(oldRoot);
				// When the root already has nodes a single tab is used as indentation; for an
				// empty root the padding is computed from the root's own depth at one level
				// deeper.
				var indentNode = oldRoot.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(oldRoot, 1, true, useTabSpacing);
				var unindentNode = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(oldRoot, 0, true, useTabSpacing);
				
				// The indent goes before the new element and the depth-zero padding after it, so
				// the parent's closing tag stays aligned. If either padding is unavailable, the
				// element is appended without whitespace.
				if (indentNode != null && unindentNode != null)
				{
					oldRoot.Add(indentNode, newRootObject, unindentNode);
				}
				else
				{
					oldRoot.Add(newRootObject);
				}
				
				// The mapping is reset to the element just added, as on replacement above.
				Model.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newRootObject, nameof(Model), BimlFile);
			}
		} // Model_EmitSingletonXml method
		
		private void Header_EmitSingletonXml()
		{			
			var oldRoot = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
			if (oldRoot == null)
			{
				return;
			}
			
			// Mirrors the Model removal: preceding whitespace text is stripped, the Header element
			// is removed, and a root left with only whitespace is emptied.
			if (Header == null)
			{
				var oldNode = oldRoot.Element(System.Xml.Linq.XName.Get("Header", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
				if (oldNode != null)
				{
					if (oldNode.PreviousNode is System.Xml.Linq.XText text)
					{
						while (text != null)
						{
							var previousNode = text.PreviousNode;
							text.Remove();
							text = previousNode as System.Xml.Linq.XText;
						}
					}

					oldNode.Remove();

					if (!oldRoot.HasElements && string.IsNullOrWhiteSpace(oldRoot.Value)) 
					{
						oldRoot.RemoveNodes();
					}
				}
				
				return;
			} // if (Header == null) 
			
			var name = System.Xml.Linq.XName.Get("Header", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");				
			// Header is reparented to this item before its element is built or reused.
			Header.ParentItem = this;
			
			System.Xml.Linq.XObject newRootObject = null;
			// Reuses and renames the child's mapped XML object if it has one, otherwise creates an
			// empty Header element.
			if (Header.XmlMapping.XPath != null)
			{
				newRootObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(Header.XmlMapping.GetXObject(), name);
			}
			else 
			{
				newRootObject = new System.Xml.Linq.XElement(name);
			}
			
			var oldElement = oldRoot.Element(System.Xml.Linq.XName.Get("Header", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
			if (oldElement != null)
			{
				oldElement.ReplaceWith(newRootObject);
				// The child's mapping is rebuilt to point at the element now in the tree, tagged
				// with the Header property name.
				Header.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newRootObject, nameof(Header), BimlFile);
			}
			else
			{
				var useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(oldRoot);
				// Uses the same indentation rule as Model: a tab when the root has content,
				// computed padding when it is empty.
				var indentNode = oldRoot.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(oldRoot, 1, true, useTabSpacing);
				var unindentNode = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(oldRoot, 0, true, useTabSpacing);
				
				if (indentNode != null && unindentNode != null)
				{
					oldRoot.Add(indentNode, newRootObject, unindentNode);
				}
				else
				{
					oldRoot.Add(newRootObject);
				}
				
				// Rebinds Header's mapping to the element just appended.
				Header.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newRootObject, nameof(Header), BimlFile);
			}
		} // Header_EmitSingletonXml method
		#endregion EmitXml methods
        
		private void InitializeAstNode() 
		{ 
			// Called from the constructor, so every instance owns a symbol table rooted at itself,
			// exposed through the SymbolTable property.
			SymbolTable = new Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable(this);
		} // InitializeAstNode method
		
		#region Validation methods
		
		/// <summary>
		/// Invokes the validation logic provided by this item.
		/// </summary>
		/// <param name="validationReporter">The instance of <see cref="T:Ixvatro.Flow.FlowFramework.Validation.ValidationReporter">ValidationReporter</see> with which to report validation errors.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void Validate(Ixvatro.Flow.FlowFramework.Validation.ValidationReporter validationReporter)
		{
			// Base validation runs first, and any base errors are reported before the
			// required-property checks below.
			base.Validate(validationReporter);
			// Reports a property as missing only when its setter never accepted an assignment. A
			// value set to its default through parsing, copying or code counts as supplied, while
			// an attribute that failed to parse does not.
			if (_countSetDspName < 1)
			{
				validationReporter.Report(this, nameof(DspName), Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.PropertyWasNotSupplied, "Required property 'DspName' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'DspName'.");
			}
			
			if (_countSetFileFormatVersion < 1)
			{
				validationReporter.Report(this, nameof(FileFormatVersion), Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.PropertyWasNotSupplied, "Required property 'FileFormatVersion' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'FileFormatVersion'.");
			}
			
			if (_countSetSchemaVersion < 1)
			{
				validationReporter.Report(this, nameof(SchemaVersion), Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.PropertyWasNotSupplied, "Required property 'SchemaVersion' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'SchemaVersion'.");
			}
			
			if (_countSetCollationLcid < 1)
			{
				validationReporter.Report(this, nameof(CollationLcid), Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.PropertyWasNotSupplied, "Required property 'CollationLcid' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'CollationLcid'.");
			}
			
			if (_countSetCollationCaseSensitive < 1)
			{
				validationReporter.Report(this, nameof(CollationCaseSensitive), Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.PropertyWasNotSupplied, "Required property 'CollationCaseSensitive' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'CollationCaseSensitive'.");
			}
			
			// Model is required and checked by null rather than by a counter; Header is optional
			// and never reported.
			if (Model == null)
			{
				// This report uses an overload with an extra argument, passed as null.
				validationReporter.Report(this, nameof(Model), null, Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.PropertyWasNotSupplied, "Required property 'Model' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Model'.");
			}
		} // Validate method
		#endregion Validation methods

		#region DefinedAstNodes methods
		public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes() 
		{
			// A new collection is built on each call, so callers may modify the result without
			// affecting this item.
			var resultItems = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
			resultItems.AddRange(base.DefinedAstNodes());
				
			// Only non-null children are listed, Model before Header.
			if (_model != null)
			{
				resultItems.Add(_model);
			}
			
			if (_header != null)
			{
				resultItems.Add(_header);
			}
			return resultItems;
		} // DefinedAstNodes method
		#endregion DefinedAstNodes methods
		
		#region GetSchemaLocalName method
		public override string GetSchemaLocalName()
		{
      // A parentless item, or one whose mapping carries no property name, always uses the fixed
      // root element name. Otherwise the base decides the name.
      if (ParentItem == null || XmlMapping.PropertyName == null)
      {
        return @"DataSchemaModel";
      }
			return base.GetSchemaLocalName();
		} // GetSchemaLocalName method
		#endregion GetSchemaLocalName method
		
		#region BindingScopeBoundaries Method
		public override global::System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
		{
			// Returns a single-element list holding this item's own ScopeBoundary.
			return new global::System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>{ScopeBoundary};
		} // BindingScopeBoundaries method
		#endregion BindingScopeBoundaries Method
		
		#region Duplicate methods
		
		/// <summary>
		/// Duplicates this object and all its children into a new object.
		/// </summary>
		/// <returns>The newly created object which is a duplicate of this object.</returns>
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
		{
			// Keeps the current parent for the copy and delegates to the full overload.
			return Duplicate(ParentItem);
		} // Duplicate method
		
		/// <summary>
		/// Duplicates this object and all its children into a new object.
		/// </summary>
		/// <remarks>The provided dictionary will
		/// also be updated to include new mappings between all objects in the duplicated
		/// graph.</remarks>
		/// <param name="duplicateMapping">An existing dictionary of existing objects
		/// and their duplicated counterparts.</param>
		/// <returns>The newly created object which is a duplicate of this object.</returns>
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(global::System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{ 
			// Reuses the caller's mapping dictionary, so objects already duplicated elsewhere are
			// shared rather than copied again.
			return Duplicate(ParentItem, duplicateMapping);
		} // Duplicate method

		/// <summary>
		/// Duplicates this object and all its children into a new object.
		/// </summary>
		/// <param name="parentItem">The parent item for the newly created object.</param>
		/// <returns>The newly created object which is a duplicate of this object and 
		/// its children.</returns>		
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// Starts from an empty mapping, so the duplicated graph shares no entries with earlier
			// duplications.
			return Duplicate(parentItem, new global::System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
		} // Duplicate method

		/// <summary>
		/// Duplicates this object and all its children into a new object.
		/// </summary>
		/// <param name="parentItem">The parent item for the newly created object.</param>
		/// <param name="duplicateMapping">An existing dictionary of existing objects
		/// and their duplicated counterparts.</param>
		/// <returns>The newly created object which is a duplicate of this object and 
		/// its children.</returns>
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, global::System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// Fills duplicateMapping with husks for this item and its defined descendants. The
			// lookups below require an entry for this item; if none is added, the dictionary
			// indexer throws KeyNotFoundException.
			Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			// Copies property values into the husk registered for this item, recursing into
			// children that have husks in the mapping.
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		} // Duplicate method
		#endregion Duplicate methods

		#region DuplicateInto method	
		
		/// <summary>
		/// Duplicates properties from this object into the provided target object.
		/// </summary>
    /// <remarks><paramref name="targetItem"/> must be of a compatible type.</remarks>		
		/// <param name="targetItem">The item to duplicate properties onto.</param>
		/// <param name="duplicateMapping">The mapping of the items to letany subsequent nodes get duplicated onto.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, global::System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// Base properties are duplicated before the target's type is checked.
			base.DuplicateInto(targetItem, duplicateMapping);
			
			// A null target or one that is not a DataSchemaModel or a subclass causes an
			// ArgumentException.
			if (targetItem == null || !typeof(DataSchemaModel).IsAssignableFrom(targetItem.GetType()))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
      
			var typedTarget = (DataSchemaModel) targetItem;
			// Scalar values go through the target's setters, so its set counters rise and Validate
			// on the duplicate sees them as supplied.
			typedTarget.DspName = DspName;
			typedTarget.FileFormatVersion = FileFormatVersion;
			typedTarget.SchemaVersion = SchemaVersion;
			typedTarget.CollationLcid = CollationLcid;
			typedTarget.CollationCaseSensitive = CollationCaseSensitive;
			if (Model == null)
			{
				typedTarget.Model = null;
			}
			else if (duplicateMapping.ContainsKey(Model))
			{
				typedTarget.Model = (ModelType) duplicateMapping[Model];
				Model.DuplicateInto(duplicateMapping[Model], duplicateMapping);
			}
			else
			{
				// A child absent from the mapping is not copied; the target shares the same child
				// instance.
				typedTarget.Model = Model;
			}
			
			if (Header == null)
			{
				typedTarget.Header = null;
			}
			else if (duplicateMapping.ContainsKey(Header))
			{
				typedTarget.Header = (HeaderType) duplicateMapping[Header];
				Header.DuplicateInto(duplicateMapping[Header], duplicateMapping);
			}
			else
			{
				typedTarget.Header = Header;
			}
		} // DuplicateInto method
		#endregion DuplicateInto method
		
		#region DuplicateHusk method
		
		/// <summary>
		/// Create a duplicate of the current item but without any of its contents.
    /// </summary>
		/// <returns>A duplicate husk of the current item.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// Creates an empty item under the given parent and keeps only the mapping's property
			// name, so the husk gets the same schema element name as the original.
			return new DataSchemaModel(parentItem) {XmlMapping = {PropertyName = this.XmlMapping.PropertyName}};
		} // DuplicateHusk method
		#endregion DuplicateHusk method

		#region GetJson method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// The base writes its members first and updates includeLeadingComma by ref, so the
			// first member written here knows whether a comma is needed.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// Each member is written as "name": value, preceded by a comma if anything was written
			// before. For example, DspName "db" and FileFormatVersion 1.2 with nothing before and
			// defaults excluded give "DspName": "db","FileFormatVersion": 1.2.
			if (DspName != null || includeNullValues)
			{
				builder.AppendFormat(@"{0}""{1}"": {2}", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"dspName" : @"DspName"), (DspName == null ? @"null" : @"""" + global::Ixvatro.Utility.Online.JsonExtensions.JsonEscape(DspName.ToString()) + @""""));
				includeLeadingComma = true;
			}
			// Numeric members are skipped at 0 unless defaults are requested; their values are
			// written unquoted.
			if (FileFormatVersion != 0 || includeDefaultValues)
			{
				builder.AppendFormat(@"{0}""{1}"": {2}", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"fileFormatVersion" : @"FileFormatVersion"), FileFormatVersion.ToString());
				includeLeadingComma = true;
			}
			if (SchemaVersion != 0 || includeDefaultValues)
			{
				builder.AppendFormat(@"{0}""{1}"": {2}", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"schemaVersion" : @"SchemaVersion"), SchemaVersion.ToString());
				includeLeadingComma = true;
			}
			// CollationLcid is treated as at its default when it is 0, even though GetDefaultValue
			// lists no default for it.
			if (CollationLcid != 0 || includeDefaultValues)
			{
				builder.AppendFormat(@"{0}""{1}"": {2}", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"collationLcid" : @"CollationLcid"), CollationLcid.ToString());
				includeLeadingComma = true;
			}
			// False counts as the default, so only true is written unless defaults are requested;
			// the value is lowercased to a JSON literal.
			if (CollationCaseSensitive || includeDefaultValues)
			{
				builder.AppendFormat(@"{0}""{1}"": {2}", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"collationCaseSensitive" : @"CollationCaseSensitive"), CollationCaseSensitive.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (Model == null)
			{
				if (includeNullValues)
				{
					builder.AppendFormat(@"{0}""{1}"": null", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"model" : @"Model"));
					includeLeadingComma = true;
				}
			}
			else
			{
				// A present child becomes a nested object with its own comma flag starting at
				// false, so its first member has no leading comma.
				builder.AppendFormat(@"{0}""{1}"": {{ ", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"model" : @"Model"));
				var innerIncludeLeadingComma = false;
				Model.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				// Closes the nested object and adds a line break.
				builder.AppendLine(@" } ");
				includeLeadingComma = true;
			}
        
			if (Header == null)
			{
				if (includeNullValues)
				{
					builder.AppendFormat(@"{0}""{1}"": null", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"header" : @"Header"));
					includeLeadingComma = true;
				}
			}
			else
			{
				builder.AppendFormat(@"{0}""{1}"": {{ ", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"header" : @"Header"));
				var innerIncludeLeadingComma = false;
				Header.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				builder.AppendLine(@" } ");
				includeLeadingComma = true;
			}
		} // GetJson method
		#endregion GetJson method
        		
		#region GetReflectionInfoFromXmlParsePath method
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only paths rooted at "Biml" resolve; anything else returns null. A null input throws
			// on the StartsWith call.
			if (input.StartsWith("Biml/", global::System.StringComparison.Ordinal))
			{
				// Drops the five-character "Biml/" prefix, so "Biml/Model/Name" continues as
				// "Model/Name".
				input = input.Substring(5); // Trim Biml/ off if it is there
			}
			else if (input == @"Biml")
			{
				// The bare root path maps to the type itself rather than a property.
				return typeof(DataSchemaModel);
			}
			else 
			{
				return null;
			}
			
			// With no further slash the remainder names a property of this type, for example
			// "DspName" yields the DspName PropertyInfo.
			int separatorIndex = input.IndexOf(@"/", global::System.StringComparison.Ordinal);
			if (separatorIndex < 0)
			{
				// There are no more slashes, children or attributes are allowable
				switch (input)
				{
					case @"DspName":
						return typeof(DataSchemaModel).GetProperty("DspName");
					case @"FileFormatVersion":
						return typeof(DataSchemaModel).GetProperty("FileFormatVersion");
					case @"SchemaVersion":
						return typeof(DataSchemaModel).GetProperty("SchemaVersion");
					case @"CollationLcid":
						return typeof(DataSchemaModel).GetProperty("CollationLcid");
					case @"CollationCaseSensitive":
						return typeof(DataSchemaModel).GetProperty("CollationCaseSensitive");
					case @"Model":
						return typeof(DataSchemaModel).GetProperty("Model");
					case @"Header":
						return typeof(DataSchemaModel).GetProperty("Header");
					default:
						break;
				} // End switch propertyName
			}
			else
			{
				// More nodes remain, so we don't expect attributes, and we don't want to return yet
				string subPath = input.Substring(0, separatorIndex);
				// For "Model/Name", separatorIndex is 5, subPath is "Model" and remainingPath is
				// "Name", which is resolved by ModelType.
				string remainingPath = input.Substring(separatorIndex + 1);
				
				switch (subPath) 
				{
					case @"Model":
						return ModelType.GetReflectionInfoFromXmlParsePath(remainingPath);
					case @"Header":
						return HeaderType.GetReflectionInfoFromXmlParsePath(remainingPath);
					default:
						// Probably to be hit for "Attribute" but also catches unknown input
						break;
				} // End switch propertyName
			} // End if/else
				
			// If we didn't return yet, recurse to a base
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		} // GetReflectionInfoFromXmlParsePath method
		#endregion GetReflectionInfoFromXmlParsePath method
      
		#region GetPotentialParentProperties method
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			// Always empty: as a root item it declares no properties of other types that could
			// hold it.
			return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
		} // GetPotentialParentProperties method
		#endregion GetPotentialParentProperties method
		
		#region StructureEquals method
    
    /// <summary>
    /// Determines if the object is structurally equal to the other object.
    /// </summary>
    /// <param name="value">The other object to compare.</param>
    /// <returns>True if the this object is structurally equal to the other object, otherwise false.</returns>
		public override bool StructureEquals(object value)
		{
			DataSchemaModel typedValue = value as DataSchemaModel;
			// Non-DataSchemaModel values, including null, are never structurally equal.
			return typedValue != null && StructureEquals(typedValue);
		} // StructureEquals method

    
    private bool StructureEquals(DataSchemaModel value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}
      
			// String != compares contents, so two distinct strings with the same characters match.
			if (DspName != value.DspName)
			{
				return false;
			}
			
			if (!(FileFormatVersion == value.FileFormatVersion))
			{
				return false;
			}
			
			if (!(SchemaVersion == value.SchemaVersion))
			{
				return false;
			}
			
			if (!(CollationLcid == value.CollationLcid))
			{
				return false;
			}
			
			if (!(CollationCaseSensitive == value.CollationCaseSensitive))
			{
				return false;
			}
			
			// Identical references, including both null, pass immediately. Otherwise this item's
			// child must be non-null and structurally equal to the other's.
			if (Model != value.Model)
			{
        if (Model == null || !Model.StructureEquals(value.Model))
        {
          return false;
        }
			}
			
			if (Header != value.Header)
			{
        if (Header == null || !Header.StructureEquals(value.Header))
        {
          return false;
        }
			}
      			
			return true;
		} // StructureEquals method
		#endregion StructureEquals method
		
		#region FriendlyTypeName property
	
		/// <summary>
		/// A static accessor to <see cref="FriendlyTypeName"/>.
	  /// </summary>
		public static string FriendlyTypeNameStatic
		{  
			get
			{
				// Fixed display name, shared by the static and instance accessors.
				return "DataSchemaModel";
			}
		} // FriendlyTypeNameStatic property

		[System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		} // FriendlyTypeName property
    #endregion FriendlyTypeName property
		
		#region GetAllItemsReferencedByDefinedSuccessors method
		public override global::System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var result = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
			// Collects base references first, then those found under Model and Header, each only
			// when present.
			result.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			
			if (Model != null)
			{
				result.AddRange(Model.GetAllItemsReferencedByDefinedSuccessors());
			}
			if (Header != null)
			{
				result.AddRange(Header.GetAllItemsReferencedByDefinedSuccessors());
			}
			return result;
		} // GetAllItemsReferencedByDefinedSuccessors method
		#endregion GetAllItemsReferencedByDefinedSuccessors method
		
		#region Root Item Interface properties and methods
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.Type TierFilteredRootItemType
		{
			get
			{
				// The type used when a filtered view of this root item is needed.
				return typeof(TierFilteredDataSchemaModel);
			}
		} // TierFilteredRootItemType property
		
		/// <summary>
		/// This root holds no root collections, so adding a root node does nothing.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void AddRootNode(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem)
		{ 
		} // AddRootNode method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool RemoveRootNode(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem)
		{ 
			// There are no root collections to remove from, so the result is always false.
			return false;
		} // RemoveRootNode method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsRootCollection(object collection)
		{ 
			return false;
		} // IsRootCollection method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static bool IsRootCollectionObjectType(System.Type type)
		{
			return false;
		} // IsRootCollectionObjectType method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool IsRootCollectionObject(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem)
		{
			// GetRootCollectionName always returns null here, so this always returns false.
			return GetRootCollectionName(frameworkItem) != null;
		} // IsRootCollectionObject method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string GetRootCollectionName(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem)
		{
			return null;
		} // GetRootCollectionName method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string GetRootCollectionName(System.Type type)
		{
			return null;
		} // GetRootCollectionName method
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string RootItemXsdName
		{
			get
			{
				return @"DataSchemaModel";
			}
		} // RootItemXsdName property
		#endregion Root Item Interface properties and methods
		
		#region Friendly type mapping methods
		
		/// <summary>
		/// Find the type name that should be used for constructing the specified object.
    /// In some cases the import friendly type name may be different that the local
    /// type name.  For example, Microsoft imports implemented in DScript should 
    /// get mapped to the implementing types at import time.
    /// </summary>
    /// <param name="friendlyTypeName">A friendly type name.</param>
    /// <returns>The type name that should be used.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static string ResolveFriendlyTypeName(string friendlyTypeName)
		{
			string resolvedTypeName;
			// Maps a friendly name to a full type name. For example, "EntryView" resolves to the
			// Entry type's name, while a name not in the table is returned unchanged. A null key
			// throws ArgumentNullException.
			if (_friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out resolvedTypeName))
			{
				return resolvedTypeName;
			}
			return friendlyTypeName;
		} // ResolveFriendlyTypeName method
		
		/// <summary>
		/// A dictionary of all of resolvable friendly type names available.
    /// The 'key' of the dictionary is the friendly name. The 'value' is the
		/// type to be used.
    /// </summary>
    /// <returns>A dictionary of all of the resolvable friendly type names.</returns>
		public static System.Collections.Generic.Dictionary<string, string> GetFriendlyTypeNames()
		{
			// Returns the shared static dictionary itself, so any change a caller makes affects
			// ResolveFriendlyTypeName for all callers.
			return _friendlyTypeNameMapping;
		} // GetFriendlyTypeNames method
		
		/// <summary>
		/// Static table of friendly names for the model types in this namespace; one key differs
		/// from its type's short name.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _friendlyTypeNameMapping = new global::System.Collections.Generic.Dictionary<string, string>
			{
				{ "AstNode", "Ixvatro.Biml.DacpacEmitter.Model.AstNode" }
				,{ "NamedItem", "Ixvatro.Biml.DacpacEmitter.Model.NamedItem" }
				,{ "ElementType", "Ixvatro.Biml.DacpacEmitter.Model.ElementType" }
				,{ "PropertyType", "Ixvatro.Biml.DacpacEmitter.Model.PropertyType" }
				,{ "AnnotationType", "Ixvatro.Biml.DacpacEmitter.Model.AnnotationType" }
				,{ "AnnotationReferenceType", "Ixvatro.Biml.DacpacEmitter.Model.AnnotationReferenceType" }
				,{ "RelationshipType", "Ixvatro.Biml.DacpacEmitter.Model.RelationshipType" }
				,{ "ReferencesType", "Ixvatro.Biml.DacpacEmitter.Model.ReferencesType" }
				,{ "Metadata", "Ixvatro.Biml.DacpacEmitter.Model.Metadata" }
				,{ "DataSchemaModel", "Ixvatro.Biml.DacpacEmitter.Model.DataSchemaModel" }
				,{ "PositionType", "Ixvatro.Biml.DacpacEmitter.Model.PositionType" }
				,{ "EntryView", "Ixvatro.Biml.DacpacEmitter.Model.Entry" }
				,{ "Value", "Ixvatro.Biml.DacpacEmitter.Model.Value" }
				,{ "CustomData", "Ixvatro.Biml.DacpacEmitter.Model.CustomData" }
				,{ "HeaderType", "Ixvatro.Biml.DacpacEmitter.Model.HeaderType" }
				,{ "Unattached", "Ixvatro.Biml.DacpacEmitter.Model.Unattached" }
				,{ "ModelType", "Ixvatro.Biml.DacpacEmitter.Model.ModelType" }
				,{ "DacOriginPackageProperties", "Ixvatro.Biml.DacpacEmitter.Model.DacOriginPackageProperties" }
				,{ "DacOriginOperation", "Ixvatro.Biml.DacpacEmitter.Model.DacOriginOperation" }
				,{ "DacOriginServer", "Ixvatro.Biml.DacpacEmitter.Model.DacOriginServer" }
				,{ "ObjectCounts", "Ixvatro.Biml.DacpacEmitter.Model.ObjectCounts" }
				,{ "DacOriginExportStatistics", "Ixvatro.Biml.DacpacEmitter.Model.DacOriginExportStatistics" }
				,{ "DacOriginChecksums", "Ixvatro.Biml.DacpacEmitter.Model.DacOriginChecksums" }
				,{ "Checksum", "Ixvatro.Biml.DacpacEmitter.Model.Checksum" }
				,{ "DacOrigin", "Ixvatro.Biml.DacpacEmitter.Model.DacOrigin" }
				,{ "OperationTypeProperty", "Ixvatro.Biml.DacpacEmitter.Model.OperationTypeProperty" }
				,{ "OperationType", "Ixvatro.Biml.DacpacEmitter.Model.OperationType" }
				,{ "OperationsType", "Ixvatro.Biml.DacpacEmitter.Model.OperationsType" }
				,{ "DacType", "Ixvatro.Biml.DacpacEmitter.Model.DacType" }
			};
		#endregion Friendly type mapping methods
		
		#region Parse methods
		public Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable SymbolTable { get; private set; }

		public void Parse(Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			// Parses only when the context targets this exact item; contexts for other items are
			// ignored.
			if (context.FrameworkItem != this)
			{
				return;
			}
			
			Parse (context.XElement, context);
		} // Parse method
		
		/// <summary>
		/// Reads the value of the specified attribute into this item.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		/// <param name="context">The context.</param>
		protected override void ParseAttribute(System.Xml.Linq.XAttribute attribute, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			if (attribute.Name == "CollationCaseSensitive")
			{
				bool collationCaseSensitiveValue;
				// bool.TryParse accepts "true" or "false" in any casing. On failure the property
				// keeps its value and its set count, so an unparsable value alone still leaves
				// Validate reporting it as missing.
				if (bool.TryParse(attribute.Value, out collationCaseSensitiveValue))
				{              
					CollationCaseSensitive = collationCaseSensitiveValue;
				}
				// The attribute is annotated with this item and the property name whether or not
				// parsing succeeded, linking the XML back to its owner.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation(nameof(CollationCaseSensitive));
				
				return;
			}
			
			if (attribute.Name == "CollationLcid")
			{
				ushort collationLcidValue;
				// Values outside 0 to 65535 or non-numeric text fail ushort.TryParse and leave
				// CollationLcid unset.
				if (ushort.TryParse(attribute.Value, out collationLcidValue))
				{              
					CollationLcid = collationLcidValue;
				}
				attribute.AddAnnotation(this);
				attribute.AddAnnotation(nameof(CollationLcid));
				
				return;
			}
			
			if (attribute.Name == "DspName")
			{
				// Taken verbatim: an empty attribute yields an empty string rather than null, and
				// still counts as supplied.
				DspName = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation(nameof(DspName));
				
				return;
			}
			
			if (attribute.Name == "FileFormatVersion")
			{
				decimal fileFormatVersionValue;
				// Unparsable text leaves FileFormatVersion unchanged and not counted as set.
				if (decimal.TryParse(attribute.Value, out fileFormatVersionValue))
				{              
					FileFormatVersion = fileFormatVersionValue;
				}
				attribute.AddAnnotation(this);
				attribute.AddAnnotation(nameof(FileFormatVersion));
				
				return;
			}
			
			if (attribute.Name == "SchemaVersion")
			{
				decimal schemaVersionValue;
				if (decimal.TryParse(attribute.Value, out schemaVersionValue))
				{              
					SchemaVersion = schemaVersionValue;
				}
				attribute.AddAnnotation(this);
				attribute.AddAnnotation(nameof(SchemaVersion));
				
				return;
			}
			
			// Attributes not handled above go to the base parser.
			base.ParseAttribute(attribute, context);
		} // ParseAttribute method
		
		protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			// Children are matched by local name in the context's default namespace; elements in
			// another namespace fall through to the base parser.
			if (child.Name == System.Xml.Linq.XName.Get("Header", context.LanguageSettings.DefaultXmlNamespace))
			{
				var astItem = new HeaderType(this);
				astItem.BimlFile = context.BimlFile;
				// The mapping normally points at the parsed child element; when rebinding is
				// disabled, the new item's existing mapping object is used instead, or null if it
				// has none.
				astItem.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(context.DisableXObjectRebinding ? astItem.XmlMapping == null ? null : astItem.XmlMapping.GetXObject() : child, @"Header", context.BimlFile);
				astItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

				var subContext = context.CreateSubContext(child, astItem);
				// The child is fully parsed before it is assigned, so listeners on the Header
				// setter see a populated item. A second Header element replaces the first.
				astItem.ParseInto(subContext);
				Header = astItem;
				return;
			}
			
			if (child.Name == System.Xml.Linq.XName.Get("Model", context.LanguageSettings.DefaultXmlNamespace))
			{
				var astItem = new ModelType(this);
				astItem.BimlFile = context.BimlFile;
				astItem.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(context.DisableXObjectRebinding ? astItem.XmlMapping == null ? null : astItem.XmlMapping.GetXObject() : child, @"Model", context.BimlFile);
				astItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

				var subContext = context.CreateSubContext(child, astItem);
				astItem.ParseInto(subContext);
				// Assigning through the setter tags the mapping with "Model" and raises the change
				// notification.
				Model = astItem;
				return;
			}
			
			base.ParseChild(child, context);
		} // ParseChild method
		#endregion Parse methods
		
		#region Default Property methods
		public static string DspNameDefaultValue
		{
			get
			{
				// Matches the unset state: no DspName attribute.
				return null;
			}
		} // DspNameDefaultValue property
		
		public static decimal FileFormatVersionDefaultValue
		{
			get
			{
				return 0;
			}
		} // FileFormatVersionDefaultValue property
		
		public static decimal SchemaVersionDefaultValue
		{
			get
			{
				return 0;
			}
		} // SchemaVersionDefaultValue property
		
		public static bool CollationCaseSensitiveDefaultValue
		{
			get
			{
				return false;
			}
		} // CollationCaseSensitiveDefaultValue property
		
		/// <summary>
		/// Gets the default value of a property using the property name.
		/// </summary>
		/// <param name="propertyName">The name of the property whose default value will be returned.</param>
		public static object GetDefaultValue(string propertyName)
		{
			// CollationLcid has no entry here and is resolved by AstNode like any other unlisted
			// name.
			switch(propertyName)
			{
				case nameof(DspName): 
					return DspNameDefaultValue;
				case nameof(FileFormatVersion): 
					return FileFormatVersionDefaultValue;
				case nameof(SchemaVersion): 
					return SchemaVersionDefaultValue;
				case nameof(CollationCaseSensitive): 
					return CollationCaseSensitiveDefaultValue;
			} 
	
			return AstNode.GetDefaultValue(propertyName);
		} // GetDefaultValue method
		
		/// <summary>
		/// Gets the default value of a property using the property name.
		/// </summary>
		/// <typeparam name="T">The type of the property.</typeparam>
		/// <param name="propertyName">The name of the property whose default value will be returned.</param>
		public static T GetDefaultValue<T>(string propertyName)
		{
			// The result is cast to T, so asking for a value type when the default is null, or for
			// the wrong type, throws at the cast.
			return (T) DataSchemaModel.GetDefaultValue(propertyName);
		} // GetDefaultValue method
		#endregion Default Property methods
		
		#region Emit Methods
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var nodeName = GetSchemaLocalName();
			// Starts the opening tag at the given indent; the element name comes from
			// GetSchemaLocalName.
			builder.Append(indentCount, @"<{0}", nodeName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				// Only the outermost call adds the namespace declaration; children are emitted
				// without it and inherit it.
				builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");
			}
			// With no child nodes the element is closed with a self-closing tag.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			
			builder.AppendLine(">");
			// Children are written one level deeper, and the closing tag goes back at the original
			// indent.
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, @"</{0}>", nodeName); 
		} // GetBimlFragment method
		
		public override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// All five attributes are always written, even at default values; a null DspName
			// becomes an empty attribute.
			builder.Append(@" DspName=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(DspName == null ? string.Empty : DspName.ToString()));
			builder.Append(@" FileFormatVersion=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(FileFormatVersion.ToString()));
			builder.Append(@" SchemaVersion=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(SchemaVersion.ToString()));
			builder.Append(@" CollationLcid=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(CollationLcid.ToString()));
			// Not escaped, since the lowercased boolean is only ever "true" or "false".
			builder.Append(@" CollationCaseSensitive=""{0}""", CollationCaseSensitive.ToString().ToLowerInvariant());
		} // GetBimlAttributeFragment method
		
    public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) 
    {
      // Base children are written first, then Model, then Header; the result is true if any of
      // them wrote output.
      bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
				
			if (Model != null)
			{
				hasChildren = true;
				Model.GetBimlFragment(builder, indentCount, false);
			}
			if (Header != null)
			{
				hasChildren = true;
				Header.GetBimlFragment(builder, indentCount, false);
			}
		  return hasChildren;
    } // GetBimlChildFragment method
    
    public override bool HasAnyBimlChildNodes()
    {
      // Must agree with GetBimlChildFragment, otherwise GetBimlFragment would self-close an
      // element that has children or write an empty body.
      return 
      (Model != null)
      ||
      (Header != null)
      ||
      base.HasAnyBimlChildNodes();
    } // HasAnyBimlChildNodes method
    #endregion Emit Methods
		#endregion Methods
	} // DataSchemaModel class
	#endregion DataSchemaModel
} // Ixvatro.Biml.DacpacEmitter.Model namespace

#pragma warning restore 1570,1591
