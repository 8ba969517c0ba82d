/*
 * Keeps integer tallies on an AST node, one per kind of database object, each exposed as a
 * property that markup binds to an XML attribute of the same name. Every setter follows the same
 * sequence. It ignores the write when the node is read-only, unless the global override is on.
 * Otherwise it counts the write, then either stores the value quietly while change events are
 * globally disabled, or, on a real change, stores it, flags it as explicitly set and raises change
 * notifications. GetPropertyValue lets callers read any tally by its string name and hands
 * unmatched names to the base class.
 */
#pragma warning disable 1591, 1570

using System;
using System.ComponentModel;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
	/// <summary>
	/// ObjectCounts
	/// </summary>
	public partial class ObjectCounts : AstNode
	{
		/// <summary>
		/// The attribute name here must match the string passed to VulcanOnPropertyChanged, the
		/// PropertyChangedEventArgs name in the setter and the GetPropertyValue case, or binding,
		/// change events and name lookups will disagree about which property this is.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("TableTypePrimaryKeyConstraint",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int TableTypePrimaryKeyConstraint
		{
			get
			{
				return _tableTypePrimaryKeyConstraint;
			}

			set
			{
				// Writes are accepted only when the node is not read-only or the static override
				// is set. Otherwise the assignment is dropped without any counter change, flag or
				// event, and the caller gets no error.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Counts every accepted write, including writes of the value already held, so
					// this counter can exceed the number of real changes. Starting from 0, setting
					// 3 and then 3 again increments it twice, while the flag and events react only
					// to the first write.
					_countSetTableTypePrimaryKeyConstraint++;

					// While this static switch is on, the branch stores the value without raising
					// anything and returns early, so the notification path below is skipped.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// Only a differing value marks the property as explicitly set, so writing
						// the current value leaves the flag as it was.
						if(_tableTypePrimaryKeyConstraint != value)
						{
							this._isTableTypePrimaryKeyConstraintExplicitlySet = true;
						}
						// The store runs whether or not the value differed; for an equal value it
						// leaves the field unchanged.
						_tableTypePrimaryKeyConstraint = value;
						return;
					}
					// With notifications enabled, an equal value ends the setter with no store,
					// flag or event, so listeners never see a change that did not happen.
					if(_tableTypePrimaryKeyConstraint != value)
					{
						// The previous value is captured before the field is overwritten so the
						// event can report both. Going from 3 to 5 passes old 3 and new 5.
						var oldValue = _tableTypePrimaryKeyConstraint;
						_tableTypePrimaryKeyConstraint = value;
						this._isTableTypePrimaryKeyConstraintExplicitlySet = true;

						// The field already holds the new value when this runs, so a handler that
						// reads the property back sees 5, not 3; both values are boxed as object
						// for the call.
						base.VulcanOnPropertyChanged("TableTypePrimaryKeyConstraint", oldValue, (object) _tableTypePrimaryKeyConstraint);
						
						// The external target is optional; when it is null, only the base
						// notification above is raised.
						if(this.PropertyChangeNotificationTarget != null)
						{
							// The target receives a PropertyChangedEventArgs carrying only the
							// property name. It must read the property to learn the new value,
							// since the old one is not passed.
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TableTypePrimaryKeyConstraint"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same write sequence as the property above. Renaming it means changing the attribute
		/// name, both notification strings and the GetPropertyValue case together.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("TableTypeSimpleColumn",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int TableTypeSimpleColumn
		{
			get
			{
				return _tableTypeSimpleColumn;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetTableTypeSimpleColumn++;

					// This switch is static, so turning it on silences change events for this
					// tally and for every other setter here, on every ObjectCounts instance at
					// once.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_tableTypeSimpleColumn != value)
						{
							this._isTableTypeSimpleColumnExplicitlySet = true;
						}
						// Even with events off, the count, the flag and the stored value stay
						// consistent with the notifying path, so turning the switch back on later
						// needs no resync of these fields.
						_tableTypeSimpleColumn = value;
						return;
					}
					if(_tableTypeSimpleColumn != value)
					{
						var oldValue = _tableTypeSimpleColumn;
						_tableTypeSimpleColumn = value;
						this._isTableTypeSimpleColumnExplicitlySet = true;

						base.VulcanOnPropertyChanged("TableTypeSimpleColumn", oldValue, (object) _tableTypeSimpleColumn);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TableTypeSimpleColumn"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Bound like the others as an attribute-role standard property holding a plain int.
		/// Nothing in the setter rejects negative values or checks against other tallies.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("TableTypeUniqueConstraint",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int TableTypeUniqueConstraint
		{
			get
			{
				return _tableTypeUniqueConstraint;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// The counter is incremented with ++ on an int, so it has no upper guard and
					// would wrap to a negative value after int.MaxValue accepted writes.
					_countSetTableTypeUniqueConstraint++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_tableTypeUniqueConstraint != value)
						{
							// Once true, this flag is never reset by the setter. Writing back the
							// original value, such as 0 to 4 and then 4 to 0, leaves it true.
							this._isTableTypeUniqueConstraintExplicitlySet = true;
						}
						_tableTypeUniqueConstraint = value;
						return;
					}
					if(_tableTypeUniqueConstraint != value)
					{
						// The old value is kept in a local rather than read back later, because
						// the field is overwritten on the next line.
						var oldValue = _tableTypeUniqueConstraint;
						_tableTypeUniqueConstraint = value;
						this._isTableTypeUniqueConstraintExplicitlySet = true;

						base.VulcanOnPropertyChanged("TableTypeUniqueConstraint", oldValue, (object) _tableTypeUniqueConstraint);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TableTypeUniqueConstraint"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Follows the same guarded, counted, notifying pattern; only the backing fields and name
		/// strings differ.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("UniqueConstraint",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int UniqueConstraint
		{
			get
			{
				return _uniqueConstraint;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetUniqueConstraint++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_uniqueConstraint != value)
						{
							this._isUniqueConstraintExplicitlySet = true;
						}
						_uniqueConstraint = value;
						// Returning here is what keeps the disabled mode from falling through to
						// the equality check and notification block below.
						return;
					}
					if(_uniqueConstraint != value)
					{
						var oldValue = _uniqueConstraint;
						_uniqueConstraint = value;
						this._isUniqueConstraintExplicitlySet = true;

						// The base notification is raised before the optional target is told. A
						// handler on the base path therefore runs before the target sees the
						// change.
						base.VulcanOnPropertyChanged("UniqueConstraint", oldValue, (object) _uniqueConstraint);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UniqueConstraint"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Another tally using the shared pattern; its name string User must match exactly, because
		/// GetPropertyValue matches it case-sensitively.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("User",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int User
		{
			get
			{
				return _user;
			}

			set
			{
				// Both conditions are checked on every write, so switching a node to read-only
				// takes effect for the very next assignment.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetUser++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_user != value)
						{
							this._isUserExplicitlySet = true;
						}
						_user = value;
						return;
					}
					if(_user != value)
					{
						// Capturing the old value only inside the inequality branch means no event
						// is built for equal writes.
						var oldValue = _user;
						_user = value;
						this._isUserExplicitlySet = true;

						base.VulcanOnPropertyChanged("User", oldValue, (object) _user);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("User"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern; the XML attribute and the case in GetPropertyValue both use
		/// UserDefinedDataType.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("UserDefinedDataType",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int UserDefinedDataType
		{
			get
			{
				return _userDefinedDataType;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetUserDefinedDataType++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_userDefinedDataType != value)
						{
							// The flag means the value differed from what was held at some write,
							// not that the value differs from its initial one now.
							this._isUserDefinedDataTypeExplicitlySet = true;
						}
						_userDefinedDataType = value;
						return;
					}
					if(_userDefinedDataType != value)
					{
						var oldValue = _userDefinedDataType;
						_userDefinedDataType = value;
						this._isUserDefinedDataTypeExplicitlySet = true;

						base.VulcanOnPropertyChanged("UserDefinedDataType", oldValue, (object) _userDefinedDataType);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							// A new PropertyChangedEventArgs is allocated on each real change, and
							// only when a target is attached.
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserDefinedDataType"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the UserDefinedServerRole attribute.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("UserDefinedServerRole",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int UserDefinedServerRole
		{
			get
			{
				return _userDefinedServerRole;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// A rejected write on a read-only node never reaches this line, so the count
					// reflects only writes the node accepted.
					_countSetUserDefinedServerRole++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_userDefinedServerRole != value)
						{
							this._isUserDefinedServerRoleExplicitlySet = true;
						}
						_userDefinedServerRole = value;
						return;
					}
					if(_userDefinedServerRole != value)
					{
						var oldValue = _userDefinedServerRole;
						_userDefinedServerRole = value;
						this._isUserDefinedServerRoleExplicitlySet = true;

						// The change is reported under the literal name UserDefinedServerRole;
						// listeners filtering by name must use that exact string.
						base.VulcanOnPropertyChanged("UserDefinedServerRole", oldValue, (object) _userDefinedServerRole);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserDefinedServerRole"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the UserDefinedType attribute.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("UserDefinedType",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int UserDefinedType
		{
			get
			{
				return _userDefinedType;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetUserDefinedType++;

					// Checked after the counter, so writes made while events are disabled still
					// raise the count.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_userDefinedType != value)
						{
							this._isUserDefinedTypeExplicitlySet = true;
						}
						_userDefinedType = value;
						return;
					}
					if(_userDefinedType != value)
					{
						var oldValue = _userDefinedType;
						_userDefinedType = value;
						// The flag is set after the store and before the events, so handlers
						// already see the property as explicitly set.
						this._isUserDefinedTypeExplicitlySet = true;

						base.VulcanOnPropertyChanged("UserDefinedType", oldValue, (object) _userDefinedType);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserDefinedType"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the View attribute.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("View",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int View
		{
			get
			{
				return _view;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetView++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// In disabled mode, setting 7 over 7 neither marks the flag nor raises
						// anything, but still adds one to the count.
						if(_view != value)
						{
							this._isViewExplicitlySet = true;
						}
						_view = value;
						return;
					}
					if(_view != value)
					{
						var oldValue = _view;
						_view = value;
						this._isViewExplicitlySet = true;

						base.VulcanOnPropertyChanged("View", oldValue, (object) _view);
						
						// Skipped when no target is attached; the base notification has already
						// run by then.
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("View"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the WorkloadGroup attribute.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("WorkloadGroup",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int WorkloadGroup
		{
			get
			{
				return _workloadGroup;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Incremented for equal and differing values alike. Three writes of 2, 2 and 5
					// from 0 give a count of 3 and two real changes.
					_countSetWorkloadGroup++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_workloadGroup != value)
						{
							this._isWorkloadGroupExplicitlySet = true;
						}
						_workloadGroup = value;
						return;
					}
					if(_workloadGroup != value)
					{
						var oldValue = _workloadGroup;
						_workloadGroup = value;
						this._isWorkloadGroupExplicitlySet = true;

						// Old and new values are passed as boxed ints, so handlers must unbox them
						// to int.
						base.VulcanOnPropertyChanged("WorkloadGroup", oldValue, (object) _workloadGroup);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WorkloadGroup"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the XmlIndex attribute.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("XmlIndex",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int XmlIndex
		{
			get
			{
				return _xmlIndex;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Like every setter here, this counter is its own field, so counts are tracked
					// per property and per instance.
					_countSetXmlIndex++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_xmlIndex != value)
						{
							this._isXmlIndexExplicitlySet = true;
						}
						_xmlIndex = value;
						return;
					}
					if(_xmlIndex != value)
					{
						var oldValue = _xmlIndex;
						_xmlIndex = value;
						// The order of store, flag, then events matches every other setter here
						// and should stay the same across them.
						this._isXmlIndexExplicitlySet = true;

						base.VulcanOnPropertyChanged("XmlIndex", oldValue, (object) _xmlIndex);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("XmlIndex"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the XmlSchemaCollection attribute.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("XmlSchemaCollection",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int XmlSchemaCollection
		{
			get
			{
				return _xmlSchemaCollection;
			}

			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetXmlSchemaCollection++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_xmlSchemaCollection != value)
						{
							this._isXmlSchemaCollectionExplicitlySet = true;
						}
						_xmlSchemaCollection = value;
						return;
					}
					// Reached only while events are enabled, because the disabled branch above
					// always returns before this point.
					if(_xmlSchemaCollection != value)
					{
						var oldValue = _xmlSchemaCollection;
						_xmlSchemaCollection = value;
						this._isXmlSchemaCollectionExplicitlySet = true;

						base.VulcanOnPropertyChanged("XmlSchemaCollection", oldValue, (object) _xmlSchemaCollection);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							// The target is read twice, once for the null check and once for the
							// call, with no local copy in between.
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("XmlSchemaCollection"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, bound to the PermissionStatement attribute, which GetPropertyValue matches
		/// as its final case.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("PermissionStatement",Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Standard,Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute,false)]
		public int PermissionStatement
		{
			get
			{
				return _permissionStatement;
			}

			set
			{
				// Setting the static override lets writes through even on read-only nodes, for
				// this and every other tally.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetPermissionStatement++;

					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_permissionStatement != value)
						{
							// In disabled mode this is the only sign that a change happened, since
							// no event is raised.
							this._isPermissionStatementExplicitlySet = true;
						}
						_permissionStatement = value;
						return;
					}
					if(_permissionStatement != value)
					{
						var oldValue = _permissionStatement;
						_permissionStatement = value;
						this._isPermissionStatementExplicitlySet = true;

						base.VulcanOnPropertyChanged("PermissionStatement", oldValue, (object) _permissionStatement);
						
						if(this.PropertyChangeNotificationTarget != null)
						{
							// Sends the name PermissionStatement to the target, the same string
							// used by the base notification above.
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("PermissionStatement"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Marked Advanced, so editors that honor EditorBrowsable hide this method from default
		/// completion lists.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Object GetPropertyValue(string propertyName)
		{
			// C# matches string switch cases by exact, case-sensitive comparison, so "user" does
			// not reach the User case. A null name matches no case and goes to the default.
			switch (propertyName)
			{
				case "Aggregate":
					// Each case returns the int tally boxed as object, so callers must unbox it to
					// int; unboxing straight to long or another numeric type throws
					// InvalidCastException.
					return this.Aggregate;
				case "ApplicationRole":
					return this.ApplicationRole;
				case "Assembly":
					return this.Assembly;
				case "AssemblyFile":
					return this.AssemblyFile;
				case "AssemblySource":
					return this.AssemblySource;
				case "AsymmetricKey":
					return this.AsymmetricKey;
				case "AuditAction":
					return this.AuditAction;
				case "AuditActionGroup":
					return this.AuditActionGroup;
				case "AuditActionSpecification":
					return this.AuditActionSpecification;
				case "BrokerPriority":
					return this.BrokerPriority;
				case "BuiltInServerRole":
					return this.BuiltInServerRole;
				case "BuiltInType":
					return this.BuiltInType;
				case "Certificate":
					return this.Certificate;
				case "CheckConstraint":
					return this.CheckConstraint;
				case "ClrFunctionImplementation":
					return this.ClrFunctionImplementation;
				case "ClrFunctionOrderedColumnSpecification":
					return this.ClrFunctionOrderedColumnSpecification;
				case "ClrMethod":
					return this.ClrMethod;
				case "ClrMethodParameter":
					return this.ClrMethodParameter;
				case "ClrProperty":
					return this.ClrProperty;
				case "ColumnSet":
					return this.ColumnSet;
				case "ColumnStoreIndex":
					return this.ColumnStoreIndex;
				case "ComputedColumn":
					return this.ComputedColumn;
				case "Contract":
					return this.Contract;
				case "Credential":
					return this.Credential;
				case "CryptographicProvider":
					return this.CryptographicProvider;
				case "DatabaseAuditSpecification":
					return this.DatabaseAuditSpecification;
				case "DatabaseDdlTrigger":
					return this.DatabaseDdlTrigger;
				case "DatabaseEncryptionKey":
					return this.DatabaseEncryptionKey;
				case "DatabaseEventNotification":
					return this.DatabaseEventNotification;
				case "DatabaseOption":
					return this.DatabaseOption;
				case "DataCompressionOption":
					return this.DataCompressionOption;
				case "Default":
					return this.Default;
				case "DefaultConstraint":
					return this.DefaultConstraint;
				case "DmlTrigger":
					return this.DmlTrigger;
				case "DynamicColumnSource":
					return this.DynamicColumnSource;
				case "Endpoint":
					return this.Endpoint;
				case "ErrorMessage":
					return this.ErrorMessage;
				case "EventSession":
					return this.EventSession;
				case "EventSessionAction":
					return this.EventSessionAction;
				case "EventSessionDefinition":
					return this.EventSessionDefinition;
				case "EventSessionSetting":
					return this.EventSessionSetting;
				case "EventSessionTarget":
					return this.EventSessionTarget;
				case "ExtendedProcedure":
					return this.ExtendedProcedure;
				case "ExtendedProperty":
					return this.ExtendedProperty;
				case "File":
					return this.File;
				case "Filegroup":
					return this.Filegroup;
				case "FileTable":
					return this.FileTable;
				case "ForeignKeyConstraint":
					return this.ForeignKeyConstraint;
				case "FullTextCatalog":
					return this.FullTextCatalog;
				case "FullTextIndex":
					return this.FullTextIndex;
				case "FullTextStopList":
					return this.FullTextStopList;
				case "Index":
					return this.Index;
				case "InlineTableValuedFunction":
					return this.InlineTableValuedFunction;
				case "LinkedServer":
					return this.LinkedServer;
				case "LinkedServerLogin":
					return this.LinkedServerLogin;
				case "Login":
					return this.Login;
				case "MasterKey":
					return this.MasterKey;
				case "MessageType":
					return this.MessageType;
				case "MultiStatementTableValuedFunction":
					return this.MultiStatementTableValuedFunction;
				case "PartitionFunction":
					return this.PartitionFunction;
				case "PartitionScheme":
					return this.PartitionScheme;
				case "PartitionValue":
					return this.PartitionValue;
				case "PrimaryKeyConstraint":
					return this.PrimaryKeyConstraint;
				case "Procedure":
					return this.Procedure;
				case "Queue":
					return this.Queue;
				case "QueueEventNotification":
					return this.QueueEventNotification;
				case "RemoteServiceBinding":
					return this.RemoteServiceBinding;
				case "ResourceGovernor":
					return this.ResourceGovernor;
				case "ResourcePool":
					return this.ResourcePool;
				case "Role":
					return this.Role;
				case "RoleMembership":
					return this.RoleMembership;
				case "Route":
					return this.Route;
				case "Rule":
					return this.Rule;
				case "ScalarFunction":
					return this.ScalarFunction;
				case "Schema":
					return this.Schema;
				case "Script":
					return this.Script;
				case "ScriptFunctionImplementation":
					return this.ScriptFunctionImplementation;
				case "SearchProperty":
					return this.SearchProperty;
				case "SearchPropertyList":
					return this.SearchPropertyList;
				case "Sequence":
					return this.Sequence;
				case "ServerAudit":
					return this.ServerAudit;
				case "ServerAuditSpecification":
					return this.ServerAuditSpecification;
				case "ServerDdlTrigger":
					return this.ServerDdlTrigger;
				case "ServerEventNotification":
					return this.ServerEventNotification;
				case "ServerOption":
					return this.ServerOption;
				case "ServerRoleMembership":
					return this.ServerRoleMembership;
				case "Service":
					return this.Service;
				case "Signature":
					return this.Signature;
				case "SignatureEncryptionMechanism":
					return this.SignatureEncryptionMechanism;
				case "SimpleColumn":
					return this.SimpleColumn;
				case "SoapMethodSpecification":
					return this.SoapMethodSpecification;
				case "SpatialIndex":
					return this.SpatialIndex;
				case "Statistic":
					return this.Statistic;
				case "SubroutineParameter":
					return this.SubroutineParameter;
				case "SymmetricKey":
					return this.SymmetricKey;
				case "SymmetricKeyEncryptionPassword":
					return this.SymmetricKeyEncryptionPassword;
				case "Synonym":
					return this.Synonym;
				case "Table":
					return this.Table;
				case "TableType":
					return this.TableType;
				case "TableTypeCheckConstraint":
					return this.TableTypeCheckConstraint;
				case "TableTypeComputedColumn":
					return this.TableTypeComputedColumn;
				case "TableTypeDefaultConstraint":
					return this.TableTypeDefaultConstraint;
				case "TableTypeIndexedColumnSpecification":
					return this.TableTypeIndexedColumnSpecification;
				// From here to the end, the cases read the properties declared above. Each case
				// string must equal the property's attribute name.
				case "TableTypePrimaryKeyConstraint":
					return this.TableTypePrimaryKeyConstraint;
				case "TableTypeSimpleColumn":
					return this.TableTypeSimpleColumn;
				case "TableTypeUniqueConstraint":
					return this.TableTypeUniqueConstraint;
				case "UniqueConstraint":
					return this.UniqueConstraint;
				case "User":
					return this.User;
				case "UserDefinedDataType":
					return this.UserDefinedDataType;
				case "UserDefinedServerRole":
					return this.UserDefinedServerRole;
				case "UserDefinedType":
					return this.UserDefinedType;
				case "View":
					return this.View;
				case "WorkloadGroup":
					return this.WorkloadGroup;
				case "XmlIndex":
					return this.XmlIndex;
				case "XmlSchemaCollection":
					return this.XmlSchemaCollection;
				case "PermissionStatement":
					return this.PermissionStatement;
				default:
					// Names not listed fall back to the base implementation, so a tally with no
					// case here is not found by this method.
					return base.GetPropertyValue(propertyName);
			}
		}
	}
}

#pragma warning restore 1591
