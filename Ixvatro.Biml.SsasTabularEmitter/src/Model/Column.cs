/*
 * Models one column of a table as a tree node. The node holds scalar settings in backing fields,
 * plus an optional AttributeHierarchy child node. The constructor seeds the non-null defaults
 * directly into the backing fields. Every later write goes through setters that refuse read-only
 * nodes, count writes, mark values as explicitly set and raise change notifications. The
 * serializers (GetJson, GetBimlFragment and their helpers) leave a value out when it equals the
 * default returned by the matching DefaultValue property, so those statics, InitializeAstNode and
 * the emit checks must agree. Duplicate first has the symbol table fill a source-to-copy mapping,
 * then DuplicateInto copies each value through the target's setters and recurses into the mapped
 * child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;

using Ixvatro.Biml.Engine;
using Ixvatro.Biml.HelperFunctions;
using Ixvatro.Biml.SsasTabularEmitter.Engine;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Interfaces;
using Ixvatro.Flow.FlowFramework.Markup.SchemaGeneration;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Common.Extensions.MsBuild;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasTabularEmitter.Model 
{
	/// <summary>
	/// Represents a column in a Table.
	/// </summary>
	public partial class Column : NamedItem
	{
		#region Internal Schema Definition

		/// <summary>
		/// _dataType starts null because InitializeAstNode does not seed it. GetJson writes it when
		/// it is non-null or when includeDefaultValues is set. The markup writer writes it only
		/// when it is non-null.
		/// </summary>
		private string _dataType;
		/// <summary>
		/// Gets or sets the DataType.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "DataType" ) ]
		public string DataType 
		{
			get { return _dataType; }
			set
			{ 
				// A write is accepted only when the node is not read-only or the global override
				// flag is on. Otherwise the assignment is dropped with no exception, no count and
				// no event, so a caller cannot tell from here that the write was rejected.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// The counter goes up on every accepted write, including a write of the value
					// already held. In the normal path such a repeat write changes nothing else,
					// so the count can exceed the number of real changes.
					++_countSetDataType;
					// With the change infrastructure disabled, the value is stored without calling
					// VulcanOnPropertyChanged or the notification target. The explicit-set flag is
					// still raised, but only when the new value differs from the stored one.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// String != compares contents, so assigning an equal string that is a
						// different instance leaves the flag as it was.
						if (_dataType != value)
						{
							// Nothing in this class clears the flag. Setting DataType back to null
							// afterwards leaves it true.
							_isDataTypeExplicitlySet = true;
						}
						_dataType = value;
						return;
					}
					else if (_dataType != value) 
					{
						// The old value is captured before the assignment so that the change hook
						// can receive both the old and the new value.
						var oldValue = _dataType;
						_dataType = value;
						// The flag is raised before any listener runs, so handlers already see the
						// property as explicitly set.
						_isDataTypeExplicitlySet = true;
						        
				        // The change hook runs first and the optional notification target runs
				        // second. Both run after the field already holds the new value, so reading
				        // DataType inside a handler returns the new value.
				        VulcanOnPropertyChanged( "DataType", oldValue, _dataType );
						// The notification target is optional. When it is unset,
						// VulcanOnPropertyChanged is the only notification.
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "DataType" ) );
					}
				}
			}
		}

		/// <summary>
		/// _isDataTypeExplicitlySet records whether any accepted write ever changed DataType.
		/// Construction leaves it false, because InitializeAstNode does not go through the setter.
		/// </summary>
		private bool _isDataTypeExplicitlySet;
		/// <summary>
		/// _countSetDataType counts accepted writes whether or not the value changed. Writes
		/// rejected on a read-only node are not counted.
		/// </summary>
		private int _countSetDataType;
		/// <summary>
		/// _displayFolder defaults to null. GetJson writes it when it is non-null or when
		/// includeNullValues is set, not includeDefaultValues. Markup output includes it only when
		/// it is non-null.
		/// </summary>
		private string _displayFolder;
		/// <summary>
		/// Gets or sets the DisplayFolder.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "DisplayFolder" ) ]
		public string DisplayFolder 
		{
			get { return _displayFolder; }
			set
			{ 
				// Same gate, counter, flag and notification sequence as the DataType setter. All
				// the scalar setters below follow this pattern and differ only in their field and
				// property name.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetDisplayFolder;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_displayFolder != value)
						{
							_isDisplayFolderExplicitlySet = true;
						}
						_displayFolder = value;
						return;
					}
					else if (_displayFolder != value) 
					{
						var oldValue = _displayFolder;
						_displayFolder = value;
						_isDisplayFolderExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "DisplayFolder", oldValue, _displayFolder );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "DisplayFolder" ) );
					}
				}
			}
		}

		private bool _isDisplayFolderExplicitlySet;
		private int _countSetDisplayFolder;
		/// <summary>
		/// _sourceColumn defaults to null. It is written to JSON when non-null or when
		/// includeNullValues is set, and to markup only when non-null. Nothing in this class checks
		/// its text.
		/// </summary>
		private string _sourceColumn;
		/// <summary>
		/// Gets or sets the SourceColumn.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "SourceColumn" ) ]
		public string SourceColumn 
		{
			get { return _sourceColumn; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetSourceColumn;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_sourceColumn != value)
						{
							_isSourceColumnExplicitlySet = true;
						}
						_sourceColumn = value;
						return;
					}
					else if (_sourceColumn != value) 
					{
						var oldValue = _sourceColumn;
						_sourceColumn = value;
						_isSourceColumnExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "SourceColumn", oldValue, _sourceColumn );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "SourceColumn" ) );
					}
				}
			}
		}

		private bool _isSourceColumnExplicitlySet;
		private int _countSetSourceColumn;
		/// <summary>
		/// _expression holds free text. Both serializers escape it before output: JSON through
		/// JsonEscape and markup through EscapeXmlAttribute. Its content is therefore not copied
		/// raw into either format.
		/// </summary>
		private string _expression;
		/// <summary>
		/// Gets or sets the Expression.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "Expression" ) ]
		public string Expression 
		{
			get { return _expression; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetExpression;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_expression != value)
						{
							_isExpressionExplicitlySet = true;
						}
						_expression = value;
						return;
					}
					else if (_expression != value) 
					{
						var oldValue = _expression;
						_expression = value;
						_isExpressionExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "Expression", oldValue, _expression );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "Expression" ) );
					}
				}
			}
		}

		private bool _isExpressionExplicitlySet;
		private int _countSetExpression;
		/// <summary>
		/// _isDataTypeInferred defaults to false and is written only when true, or in JSON also
		/// when includeDefaultValues is set. For bool setters != compares values, so writing false
		/// twice raises at most one event.
		/// </summary>
		private bool _isDataTypeInferred;
		/// <summary>
		/// Gets or sets the IsDataTypeInferred.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsDataTypeInferred" ) ]
		public bool IsDataTypeInferred 
		{
			get { return _isDataTypeInferred; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// For the bool, int and DateTime properties the counter works as it does for
					// strings. Any accepted write counts, including a write of false onto false.
					++_countSetIsDataTypeInferred;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isDataTypeInferred != value)
						{
							_isIsDataTypeInferredExplicitlySet = true;
						}
						_isDataTypeInferred = value;
						return;
					}
					else if (_isDataTypeInferred != value) 
					{
						var oldValue = _isDataTypeInferred;
						_isDataTypeInferred = value;
						_isIsDataTypeInferredExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsDataTypeInferred", oldValue, _isDataTypeInferred );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsDataTypeInferred" ) );
					}
				}
			}
		}

		private bool _isIsDataTypeInferredExplicitlySet;
		private int _countSetIsDataTypeInferred;
		/// <summary>
		/// _isNameInferred defaults to false. Both serializers treat false as the omitted value, so
		/// markup writes IsNameInferred="true" or nothing.
		/// </summary>
		private bool _isNameInferred;
		/// <summary>
		/// Gets or sets the IsNameInferred.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsNameInferred" ) ]
		public bool IsNameInferred 
		{
			get { return _isNameInferred; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsNameInferred;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isNameInferred != value)
						{
							_isIsNameInferredExplicitlySet = true;
						}
						_isNameInferred = value;
						return;
					}
					else if (_isNameInferred != value) 
					{
						var oldValue = _isNameInferred;
						_isNameInferred = value;
						_isIsNameInferredExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsNameInferred", oldValue, _isNameInferred );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsNameInferred" ) );
					}
				}
			}
		}

		private bool _isIsNameInferredExplicitlySet;
		private int _countSetIsNameInferred;
		/// <summary>
		/// _sourceProviderType defaults to null. JSON writes it when non-null or when
		/// includeNullValues is set, and markup writes it only when non-null.
		/// </summary>
		private string _sourceProviderType;
		/// <summary>
		/// Gets or sets the SourceProviderType.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "SourceProviderType" ) ]
		public string SourceProviderType 
		{
			get { return _sourceProviderType; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetSourceProviderType;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_sourceProviderType != value)
						{
							_isSourceProviderTypeExplicitlySet = true;
						}
						_sourceProviderType = value;
						return;
					}
					else if (_sourceProviderType != value) 
					{
						var oldValue = _sourceProviderType;
						_sourceProviderType = value;
						_isSourceProviderTypeExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "SourceProviderType", oldValue, _sourceProviderType );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "SourceProviderType" ) );
					}
				}
			}
		}

		private bool _isSourceProviderTypeExplicitlySet;
		private int _countSetSourceProviderType;
		/// <summary>
		/// _formatString defaults to null. Markup emits it only when non-null, passed through
		/// EscapeXmlAttribute inside double quotes.
		/// </summary>
		private string _formatString;
		/// <summary>
		/// Gets or sets the FormatString.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "FormatString" ) ]
		public string FormatString 
		{
			get { return _formatString; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetFormatString;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_formatString != value)
						{
							_isFormatStringExplicitlySet = true;
						}
						_formatString = value;
						return;
					}
					else if (_formatString != value) 
					{
						var oldValue = _formatString;
						_formatString = value;
						_isFormatStringExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "FormatString", oldValue, _formatString );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "FormatString" ) );
					}
				}
			}
		}

		private bool _isFormatStringExplicitlySet;
		private int _countSetFormatString;
		/// <summary>
		/// _alignment starts as "default" through InitializeAstNode, not null. Both serializers
		/// leave it out only when it equals that exact string, so a null Alignment is still
		/// written: as null in JSON and as an empty attribute in markup.
		/// </summary>
		private string _alignment;
		/// <summary>
		/// Gets or sets the Alignment.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "Alignment" ) ]
		public string Alignment 
		{
			get { return _alignment; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// Writing "default" back onto a column that already holds "default" only bumps
					// this counter. The explicit-set flag stays false, and the value is still left
					// out of serialized output.
					++_countSetAlignment;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_alignment != value)
						{
							_isAlignmentExplicitlySet = true;
						}
						_alignment = value;
						return;
					}
					else if (_alignment != value) 
					{
						var oldValue = _alignment;
						_alignment = value;
						_isAlignmentExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "Alignment", oldValue, _alignment );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "Alignment" ) );
					}
				}
			}
		}

		private bool _isAlignmentExplicitlySet;
		private int _countSetAlignment;
		/// <summary>
		/// _dataCategory defaults to null and uses the same null-based emission rules as
		/// DisplayFolder and SourceColumn.
		/// </summary>
		private string _dataCategory;
		/// <summary>
		/// Gets or sets the DataCategory.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "DataCategory" ) ]
		public string DataCategory 
		{
			get { return _dataCategory; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetDataCategory;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_dataCategory != value)
						{
							_isDataCategoryExplicitlySet = true;
						}
						_dataCategory = value;
						return;
					}
					else if (_dataCategory != value) 
					{
						var oldValue = _dataCategory;
						_dataCategory = value;
						_isDataCategoryExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "DataCategory", oldValue, _dataCategory );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "DataCategory" ) );
					}
				}
			}
		}

		private bool _isDataCategoryExplicitlySet;
		private int _countSetDataCategory;
		/// <summary>
		/// _description defaults to null. In JSON it follows includeNullValues, as do all the
		/// null-default strings except DataType and Type.
		/// </summary>
		private string _description;
		/// <summary>
		/// Gets or sets the Description.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "Description" ) ]
		public string Description 
		{
			get { return _description; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetDescription;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_description != value)
						{
							_isDescriptionExplicitlySet = true;
						}
						_description = value;
						return;
					}
					else if (_description != value) 
					{
						var oldValue = _description;
						_description = value;
						_isDescriptionExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "Description", oldValue, _description );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "Description" ) );
					}
				}
			}
		}

		private bool _isDescriptionExplicitlySet;
		private int _countSetDescription;
		/// <summary>
		/// _displayOrdinal defaults to 0, the int field's initial value, since InitializeAstNode
		/// does not set it. Both serializers skip 0, so an explicit 0 produces the same output as
		/// an unset value. Other values use the invariant culture, e.g. 1234 is written as 1234
		/// with no group separator.
		/// </summary>
		private int _displayOrdinal;
		/// <summary>
		/// Gets or sets the DisplayOrdinal.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "DisplayOrdinal" ) ]
		public int DisplayOrdinal 
		{
			get { return _displayOrdinal; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// For this int property, != compares numerically, so writing the same number
					// twice raises the change event at most once.
					++_countSetDisplayOrdinal;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_displayOrdinal != value)
						{
							_isDisplayOrdinalExplicitlySet = true;
						}
						_displayOrdinal = value;
						return;
					}
					else if (_displayOrdinal != value) 
					{
						var oldValue = _displayOrdinal;
						_displayOrdinal = value;
						_isDisplayOrdinalExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "DisplayOrdinal", oldValue, _displayOrdinal );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "DisplayOrdinal" ) );
					}
				}
			}
		}

		private bool _isDisplayOrdinalExplicitlySet;
		private int _countSetDisplayOrdinal;
		/// <summary>
		/// _errorMessage defaults to null. JSON writes it when non-null or when includeNullValues
		/// is set, and markup writes it only when non-null.
		/// </summary>
		private string _errorMessage;
		/// <summary>
		/// Gets or sets the ErrorMessage.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "ErrorMessage" ) ]
		public string ErrorMessage 
		{
			get { return _errorMessage; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetErrorMessage;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_errorMessage != value)
						{
							_isErrorMessageExplicitlySet = true;
						}
						_errorMessage = value;
						return;
					}
					else if (_errorMessage != value) 
					{
						var oldValue = _errorMessage;
						_errorMessage = value;
						_isErrorMessageExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "ErrorMessage", oldValue, _errorMessage );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "ErrorMessage" ) );
					}
				}
			}
		}

		private bool _isErrorMessageExplicitlySet;
		private int _countSetErrorMessage;
		/// <summary>
		/// _isAvailableInMDX is the only bool that InitializeAstNode seeds to true. The serializers
		/// invert the usual test and write it only when it is false, e.g. IsAvailableInMDX="false".
		/// </summary>
		private bool _isAvailableInMDX;
		/// <summary>
		/// Gets or sets the IsAvailableInMDX.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsAvailableInMDX" ) ]
		public bool IsAvailableInMDX 
		{
			get { return _isAvailableInMDX; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsAvailableInMDX;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isAvailableInMDX != value)
						{
							_isIsAvailableInMDXExplicitlySet = true;
						}
						_isAvailableInMDX = value;
						return;
					}
					else if (_isAvailableInMDX != value) 
					{
						var oldValue = _isAvailableInMDX;
						_isAvailableInMDX = value;
						_isIsAvailableInMDXExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsAvailableInMDX", oldValue, _isAvailableInMDX );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsAvailableInMDX" ) );
					}
				}
			}
		}

		private bool _isIsAvailableInMDXExplicitlySet;
		private int _countSetIsAvailableInMDX;
		/// <summary>
		/// _isDefaultImage defaults to false and is written as lower-case true when set.
		/// </summary>
		private bool _isDefaultImage;
		/// <summary>
		/// Gets or sets the IsDefaultImage.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsDefaultImage" ) ]
		public bool IsDefaultImage 
		{
			get { return _isDefaultImage; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsDefaultImage;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isDefaultImage != value)
						{
							_isIsDefaultImageExplicitlySet = true;
						}
						_isDefaultImage = value;
						return;
					}
					else if (_isDefaultImage != value) 
					{
						var oldValue = _isDefaultImage;
						_isDefaultImage = value;
						_isIsDefaultImageExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsDefaultImage", oldValue, _isDefaultImage );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsDefaultImage" ) );
					}
				}
			}
		}

		private bool _isIsDefaultImageExplicitlySet;
		private int _countSetIsDefaultImage;
		/// <summary>
		/// _isDefaultLabel defaults to false. Like IsDefaultImage, it is written only when true,
		/// unless JSON is asked for defaults.
		/// </summary>
		private bool _isDefaultLabel;
		/// <summary>
		/// Gets or sets the IsDefaultLabel.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsDefaultLabel" ) ]
		public bool IsDefaultLabel 
		{
			get { return _isDefaultLabel; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsDefaultLabel;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isDefaultLabel != value)
						{
							_isIsDefaultLabelExplicitlySet = true;
						}
						_isDefaultLabel = value;
						return;
					}
					else if (_isDefaultLabel != value) 
					{
						var oldValue = _isDefaultLabel;
						_isDefaultLabel = value;
						_isIsDefaultLabelExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsDefaultLabel", oldValue, _isDefaultLabel );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsDefaultLabel" ) );
					}
				}
			}
		}

		private bool _isIsDefaultLabelExplicitlySet;
		private int _countSetIsDefaultLabel;
		/// <summary>
		/// _isHidden defaults to false. Markup writes IsHidden="true" when it is set and nothing
		/// otherwise.
		/// </summary>
		private bool _isHidden;
		/// <summary>
		/// Gets or sets the IsHidden.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsHidden" ) ]
		public bool IsHidden 
		{
			get { return _isHidden; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsHidden;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isHidden != value)
						{
							_isIsHiddenExplicitlySet = true;
						}
						_isHidden = value;
						return;
					}
					else if (_isHidden != value) 
					{
						var oldValue = _isHidden;
						_isHidden = value;
						_isIsHiddenExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsHidden", oldValue, _isHidden );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsHidden" ) );
					}
				}
			}
		}

		private bool _isIsHiddenExplicitlySet;
		private int _countSetIsHidden;
		/// <summary>
		/// _isKey defaults to false. Nothing in this class links it to IsUnique or IsNullable; each
		/// flag is stored and serialized on its own.
		/// </summary>
		private bool _isKey;
		/// <summary>
		/// Gets or sets the IsKey.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsKey" ) ]
		public bool IsKey 
		{
			get { return _isKey; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsKey;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isKey != value)
						{
							_isIsKeyExplicitlySet = true;
						}
						_isKey = value;
						return;
					}
					else if (_isKey != value) 
					{
						var oldValue = _isKey;
						_isKey = value;
						_isIsKeyExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsKey", oldValue, _isKey );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsKey" ) );
					}
				}
			}
		}

		private bool _isIsKeyExplicitlySet;
		private int _countSetIsKey;
		/// <summary>
		/// _isNullable defaults to false, the bool field's initial value, and is written only when
		/// true.
		/// </summary>
		private bool _isNullable;
		/// <summary>
		/// Gets or sets the IsNullable.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsNullable" ) ]
		public bool IsNullable 
		{
			get { return _isNullable; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsNullable;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isNullable != value)
						{
							_isIsNullableExplicitlySet = true;
						}
						_isNullable = value;
						return;
					}
					else if (_isNullable != value) 
					{
						var oldValue = _isNullable;
						_isNullable = value;
						_isIsNullableExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsNullable", oldValue, _isNullable );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsNullable" ) );
					}
				}
			}
		}

		private bool _isIsNullableExplicitlySet;
		private int _countSetIsNullable;
		/// <summary>
		/// _isUnique defaults to false and is written only when true.
		/// </summary>
		private bool _isUnique;
		/// <summary>
		/// Gets or sets the IsUnique.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "IsUnique" ) ]
		public bool IsUnique 
		{
			get { return _isUnique; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetIsUnique;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_isUnique != value)
						{
							_isIsUniqueExplicitlySet = true;
						}
						_isUnique = value;
						return;
					}
					else if (_isUnique != value) 
					{
						var oldValue = _isUnique;
						_isUnique = value;
						_isIsUniqueExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "IsUnique", oldValue, _isUnique );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "IsUnique" ) );
					}
				}
			}
		}

		private bool _isIsUniqueExplicitlySet;
		private int _countSetIsUnique;
		/// <summary>
		/// _keepUniqueRows defaults to false and is written only when true.
		/// </summary>
		private bool _keepUniqueRows;
		/// <summary>
		/// Gets or sets the KeepUniqueRows.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "KeepUniqueRows" ) ]
		public bool KeepUniqueRows 
		{
			get { return _keepUniqueRows; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetKeepUniqueRows;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_keepUniqueRows != value)
						{
							_isKeepUniqueRowsExplicitlySet = true;
						}
						_keepUniqueRows = value;
						return;
					}
					else if (_keepUniqueRows != value) 
					{
						var oldValue = _keepUniqueRows;
						_keepUniqueRows = value;
						_isKeepUniqueRowsExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "KeepUniqueRows", oldValue, _keepUniqueRows );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "KeepUniqueRows" ) );
					}
				}
			}
		}

		private bool _isKeepUniqueRowsExplicitlySet;
		private int _countSetKeepUniqueRows;
		/// <summary>
		/// _refreshedTime defaults to default(DateTime), which equals DateTime.MinValue, the value
		/// both serializers skip. DateTime != compares ticks only, so two values that differ only
		/// in Kind count as equal and raise no change event.
		/// </summary>
		private DateTime _refreshedTime;
		/// <summary>
		/// Gets or sets the RefreshedTime.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "RefreshedTime" ) ]
		public DateTime RefreshedTime 
		{
			get { return _refreshedTime; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetRefreshedTime;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_refreshedTime != value)
						{
							_isRefreshedTimeExplicitlySet = true;
						}
						_refreshedTime = value;
						return;
					}
					else if (_refreshedTime != value) 
					{
						var oldValue = _refreshedTime;
						_refreshedTime = value;
						_isRefreshedTimeExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "RefreshedTime", oldValue, _refreshedTime );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "RefreshedTime" ) );
					}
				}
			}
		}

		private bool _isRefreshedTimeExplicitlySet;
		private int _countSetRefreshedTime;
		/// <summary>
		/// _sortByColumn holds a column name as plain text. Nothing in this class resolves or
		/// validates it against the other columns.
		/// </summary>
		private string _sortByColumn;
		/// <summary>
		/// Gets or sets the SortByColumn.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "SortByColumn" ) ]
		public string SortByColumn 
		{
			get { return _sortByColumn; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetSortByColumn;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_sortByColumn != value)
						{
							_isSortByColumnExplicitlySet = true;
						}
						_sortByColumn = value;
						return;
					}
					else if (_sortByColumn != value) 
					{
						var oldValue = _sortByColumn;
						_sortByColumn = value;
						_isSortByColumnExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "SortByColumn", oldValue, _sortByColumn );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "SortByColumn" ) );
					}
				}
			}
		}

		private bool _isSortByColumnExplicitlySet;
		private int _countSetSortByColumn;
		/// <summary>
		/// _summarizeBy starts as "default". As with Alignment, only that exact string is left out,
		/// and a null is still emitted.
		/// </summary>
		private string _summarizeBy;
		/// <summary>
		/// Gets or sets the SummarizeBy.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "SummarizeBy" ) ]
		public string SummarizeBy 
		{
			get { return _summarizeBy; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetSummarizeBy;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_summarizeBy != value)
						{
							_isSummarizeByExplicitlySet = true;
						}
						_summarizeBy = value;
						return;
					}
					else if (_summarizeBy != value) 
					{
						var oldValue = _summarizeBy;
						_summarizeBy = value;
						_isSummarizeByExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "SummarizeBy", oldValue, _summarizeBy );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "SummarizeBy" ) );
					}
				}
			}
		}

		private bool _isSummarizeByExplicitlySet;
		private int _countSetSummarizeBy;
		/// <summary>
		/// _tableDetailPosition starts at -1 through InitializeAstNode, and -1 is the omitted
		/// value. Position 0 is therefore written, e.g. TableDetailPosition="0".
		/// </summary>
		private int _tableDetailPosition;
		/// <summary>
		/// Gets or sets the TableDetailPosition.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "TableDetailPosition" ) ]
		public int TableDetailPosition 
		{
			get { return _tableDetailPosition; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetTableDetailPosition;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_tableDetailPosition != value)
						{
							_isTableDetailPositionExplicitlySet = true;
						}
						_tableDetailPosition = value;
						return;
					}
					else if (_tableDetailPosition != value) 
					{
						var oldValue = _tableDetailPosition;
						_tableDetailPosition = value;
						_isTableDetailPositionExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "TableDetailPosition", oldValue, _tableDetailPosition );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "TableDetailPosition" ) );
					}
				}
			}
		}

		private bool _isTableDetailPositionExplicitlySet;
		private int _countSetTableDetailPosition;
		/// <summary>
		/// _type defaults to null. In JSON it follows includeDefaultValues, as DataType does,
		/// rather than includeNullValues.
		/// </summary>
		private string _type;
		/// <summary>
		/// Gets or sets the Type.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "Type" ) ]
		public string Type 
		{
			get { return _type; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					++_countSetType;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_type != value)
						{
							_isTypeExplicitlySet = true;
						}
						_type = value;
						return;
					}
					else if (_type != value) 
					{
						var oldValue = _type;
						_type = value;
						_isTypeExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "Type", oldValue, _type );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "Type" ) );
					}
				}
			}
		}

		private bool _isTypeExplicitlySet;
		private int _countSetType;
		/// <summary>
		/// _attributeHierarchy is the only child-node property. Unlike the scalar properties, it
		/// has no write counter and no explicit-set flag.
		/// </summary>
		private AttributeHierarchy _attributeHierarchy;
		/// <summary>
		/// Gets or sets the AttributeHierarchy.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "AttributeHierarchy", default(Ixvatro.Flow.FlowFramework.Markup.PropertyRole), Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element ) ]
		public AttributeHierarchy AttributeHierarchy 
		{
			get { return _attributeHierarchy; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// The disabled-infrastructure path stores the child without setting its
					// XmlMapping.PropertyName. A child assigned this way keeps whatever property
					// name it already had.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						_attributeHierarchy = value;
						return;
					}
					else if (_attributeHierarchy != value) 
					{
						// This branch runs only when the != check finds a different value, so
						// assigning the same instance does nothing.
						var oldValue = _attributeHierarchy;
						_attributeHierarchy = value;
						// The new child is tagged with the name of the property that holds it.
						// Clearing the property to null skips the tagging and leaves the old
						// child's mapping unchanged.
						if (_attributeHierarchy != null) { _attributeHierarchy.XmlMapping.PropertyName = "AttributeHierarchy"; }
						        
				        VulcanOnPropertyChanged( "AttributeHierarchy", oldValue, _attributeHierarchy );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "AttributeHierarchy" ) );
					}
				}
			}
		}

		/// <summary>
		/// _state starts as "ready" through InitializeAstNode. Both serializers leave out only that
		/// exact string.
		/// </summary>
		private string _state;
		/// <summary>
		/// Gets or sets the State.
		/// </summary>
		[ Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding( "State" ) ]
		public string State 
		{
			get { return _state; }
			set
			{ 
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) 
				{
					// State uses the standard scalar pattern, so its counter and flag behave like
					// those of the string properties above.
					++_countSetState;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_state != value)
						{
							_isStateExplicitlySet = true;
						}
						_state = value;
						return;
					}
					else if (_state != value) 
					{
						var oldValue = _state;
						_state = value;
						_isStateExplicitlySet = true;
						        
				        VulcanOnPropertyChanged( "State", oldValue, _state );
						if (PropertyChangeNotificationTarget != null) 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "State" ) );
					}
				}
			}
		}

		private bool _isStateExplicitlySet;
		private int _countSetState;
		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new instance of the Column class.
		/// </summary>
		public Column(IFrameworkItem parentItem) : base(parentItem) 
		{
			// The defaults are written to the backing fields rather than through the setters.
			// Construction therefore produces no counts, no explicit flags and no change events.
			InitializeAstNode();
		}
		#endregion

		#region Public Methods



		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Each known name returns the current value, boxed for the bool, int and DateTime
			// properties. The match is exact and case-sensitive, so "datatype" falls through to
			// the base lookup.
			if (propertyName == "DataType") return DataType;
			if (propertyName == "DisplayFolder") return DisplayFolder;
			if (propertyName == "SourceColumn") return SourceColumn;
			if (propertyName == "Expression") return Expression;
			if (propertyName == "IsDataTypeInferred") return IsDataTypeInferred;
			if (propertyName == "IsNameInferred") return IsNameInferred;
			if (propertyName == "SourceProviderType") return SourceProviderType;
			if (propertyName == "FormatString") return FormatString;
			if (propertyName == "Alignment") return Alignment;
			if (propertyName == "DataCategory") return DataCategory;
			if (propertyName == "Description") return Description;
			if (propertyName == "DisplayOrdinal") return DisplayOrdinal;
			if (propertyName == "ErrorMessage") return ErrorMessage;
			if (propertyName == "IsAvailableInMDX") return IsAvailableInMDX;
			if (propertyName == "IsDefaultImage") return IsDefaultImage;
			if (propertyName == "IsDefaultLabel") return IsDefaultLabel;
			if (propertyName == "IsHidden") return IsHidden;
			if (propertyName == "IsKey") return IsKey;
			if (propertyName == "IsNullable") return IsNullable;
			if (propertyName == "IsUnique") return IsUnique;
			if (propertyName == "KeepUniqueRows") return KeepUniqueRows;
			if (propertyName == "RefreshedTime") return RefreshedTime;
			if (propertyName == "SortByColumn") return SortByColumn;
			if (propertyName == "SummarizeBy") return SummarizeBy;
			if (propertyName == "TableDetailPosition") return TableDetailPosition;
			if (propertyName == "Type") return Type;
			if (propertyName == "AttributeHierarchy") return AttributeHierarchy;
			if (propertyName == "State") return State;
			// Names not handled here, including those inherited from NamedItem, are resolved by
			// the base class.
			return base.GetPropertyValue(propertyName);
		}
		
		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Always throws, whatever the arguments. Copying within this class is done by
			// Duplicate and DuplicateInto.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			// Always throws, whatever the arguments or the mergeBoundXObjects flag.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		#endregion

		#region Internal Methods

		private void InitializeAstNode()
		{
			// These seeds must match the DefaultValue statics and the omit checks in GetJson and
			// GetBimlAttributeFragment. If only one is changed, a fresh column serializes a value
			// it was never given.
			_alignment = "default";
			_isAvailableInMDX = true;
			_summarizeBy = "default";
			// The seed is -1 rather than 0, so position 0 is a real value that gets emitted.
			_tableDetailPosition = -1;
			_state = "ready";
		}

		/// <inheritdoc />
		public override Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> DefinedAstNodes() 
		{
			// The base's nodes come first and the child follows, so the hierarchy is always the
			// last entry when it is present.
			var results = new VulcanCollection<IFrameworkItem>();
			results.AddRange( base.DefinedAstNodes() );

			// A null child adds nothing, so the collection then holds only the base's nodes.
			if( _attributeHierarchy != null ) results.Add( _attributeHierarchy );

			return results;
		}

		/// <inheritdoc />
		public override string GetSchemaLocalName() 
		{
			// A column reached through a Columns collection uses the element name Column. Any
			// other mapping defers to the base name.
			if (XmlMapping.PropertyName == "Columns")
				return "Column";
			return base.GetSchemaLocalName();
		}

		/// <inheritdoc />
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// Returns a new one-element list holding this node's ScopeBoundary on each call.
			return new List<IScopeBoundary>() {ScopeBoundary};
		}

		/// <inheritdoc />
		public override IFrameworkItem Duplicate() 
		{
			// Duplicates under the current parent with a new mapping, through the overload chain
			// below.
			return Duplicate(ParentItem);
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
		    // Keeps the current parent but reuses the caller's mapping, so an outer duplication
		    // can share its entries.
		    return Duplicate(ParentItem, duplicateMapping);
		}

		/// <inheritdoc />
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			// A new mapping is created here, so this overload's copy shares no entries with other
			// duplications.
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The symbol table fills duplicateMapping with source-to-copy pairs, including an
			// entry for this node. If it does not, the dictionary indexer on the next line throws
			// KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			// Values are copied only after the whole mapping exists, which lets DuplicateInto
			// point the child at its own copy.
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) 
		{
			// The base copy runs before the type check, so an unsuitable target has already
			// received the base values when the exception is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);

			// The target must be a Column or a subclass of Column. A null target also fails this
			// check.
			if (targetItem == null || !typeof(Column).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			var targetObject = (Column)targetItem;
			// Values go through the target's setters. A read-only target ignores them without
			// error, and its flags and events change only where a value differs from what it
			// already held. For example, copying Alignment "default" onto a new husk leaves the
			// target's flag false.
			targetObject.DataType = DataType;
			targetObject.DisplayFolder = DisplayFolder;
			targetObject.SourceColumn = SourceColumn;
			targetObject.Expression = Expression;
			targetObject.IsDataTypeInferred = IsDataTypeInferred;
			targetObject.IsNameInferred = IsNameInferred;
			targetObject.SourceProviderType = SourceProviderType;
			targetObject.FormatString = FormatString;
			targetObject.Alignment = Alignment;
			targetObject.DataCategory = DataCategory;
			targetObject.Description = Description;
			targetObject.DisplayOrdinal = DisplayOrdinal;
			targetObject.ErrorMessage = ErrorMessage;
			targetObject.IsAvailableInMDX = IsAvailableInMDX;
			targetObject.IsDefaultImage = IsDefaultImage;
			targetObject.IsDefaultLabel = IsDefaultLabel;
			targetObject.IsHidden = IsHidden;
			targetObject.IsKey = IsKey;
			targetObject.IsNullable = IsNullable;
			targetObject.IsUnique = IsUnique;
			targetObject.KeepUniqueRows = KeepUniqueRows;
			targetObject.RefreshedTime = RefreshedTime;
			targetObject.SortByColumn = SortByColumn;
			targetObject.SummarizeBy = SummarizeBy;
			targetObject.TableDetailPosition = TableDetailPosition;
			targetObject.Type = Type;
			// There are three cases. No child sets the target's child to null. A child with a
			// mapped copy uses that copy and fills it recursively. An unmapped child is shared by
			// reference between source and target.
			if (AttributeHierarchy == null)
			{
				targetObject.AttributeHierarchy = null;
			}
			else if (duplicateMapping.ContainsKey(AttributeHierarchy))
			{
				// The target is pointed at the copy first, then the copy is filled from the source
				// child using the same mapping.
				targetObject.AttributeHierarchy = (AttributeHierarchy)(duplicateMapping[AttributeHierarchy]);
				AttributeHierarchy.DuplicateInto(duplicateMapping[AttributeHierarchy], duplicateMapping);
			}
			else
			{
				// Without a mapping entry the same instance sits under both columns, and the
				// setter retags its PropertyName.
				targetObject.AttributeHierarchy = AttributeHierarchy;
			}
			// State is copied last, after the child, following the declaration order used
			// throughout the class.
			targetObject.State = State;
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk carries only the two XML mapping names. Every other value comes from the
			// constructor defaults until DuplicateInto fills it.
			return new Column(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// The base writes its properties first and leaves includeLeadingComma true if it wrote
			// any. The first property written here therefore gets a comma prefix only when one is
			// needed.
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Example: DataType "Int64" with camelCaseNames and includeLeadingComma both true
			// produces ,"dataType": "Int64". When DataType is null it is written only if
			// includeDefaultValues is set, and then appears as "dataType": null.
			if (DataType != null || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataType" : "DataType", DataType == null ? "null" : "\"" + JsonExtensions.JsonEscape(DataType.ToString()) + "\"");
				// Every property that is written sets the flag, so each later property is prefixed
				// with a comma.
				includeLeadingComma = true;
			}
			// Null-default strings from here on are controlled by includeNullValues, not
			// includeDefaultValues.
			if (DisplayFolder != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "displayFolder" : "DisplayFolder", DisplayFolder == null ? "null" : "\"" + JsonExtensions.JsonEscape(DisplayFolder.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (SourceColumn != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sourceColumn" : "SourceColumn", SourceColumn == null ? "null" : "\"" + JsonExtensions.JsonEscape(SourceColumn.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (Expression != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "expression" : "Expression", Expression == null ? "null" : "\"" + JsonExtensions.JsonEscape(Expression.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Bools are rendered unquoted through ToString().ToLowerInvariant(), giving the JSON
			// literals true and false.
			if (IsDataTypeInferred || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isDataTypeInferred" : "IsDataTypeInferred", IsDataTypeInferred.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsNameInferred || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isNameInferred" : "IsNameInferred", IsNameInferred.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (SourceProviderType != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sourceProviderType" : "SourceProviderType", SourceProviderType == null ? "null" : "\"" + JsonExtensions.JsonEscape(SourceProviderType.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (FormatString != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "formatString" : "FormatString", FormatString == null ? "null" : "\"" + JsonExtensions.JsonEscape(FormatString.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Left out only for the exact string "default". A null Alignment passes this check and
			// is written as JSON null.
			if (Alignment != "default" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "alignment" : "Alignment", Alignment == null ? "null" : "\"" + JsonExtensions.JsonEscape(Alignment.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (DataCategory != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataCategory" : "DataCategory", DataCategory == null ? "null" : "\"" + JsonExtensions.JsonEscape(DataCategory.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (Description != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", Description == null ? "null" : "\"" + JsonExtensions.JsonEscape(Description.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Zero is skipped unless includeDefaultValues is set. Numbers use the invariant
			// culture and are written without quotes.
			if (DisplayOrdinal != 0 || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "displayOrdinal" : "DisplayOrdinal", DisplayOrdinal.ToString(System.Globalization.CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
			if (ErrorMessage != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorMessage" : "ErrorMessage", ErrorMessage == null ? "null" : "\"" + JsonExtensions.JsonEscape(ErrorMessage.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// The test is inverted here: this default-true flag appears only when it is false or
			// when defaults are requested.
			if (!IsAvailableInMDX || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isAvailableInMDX" : "IsAvailableInMDX", IsAvailableInMDX.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsDefaultImage || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isDefaultImage" : "IsDefaultImage", IsDefaultImage.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsDefaultLabel || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isDefaultLabel" : "IsDefaultLabel", IsDefaultLabel.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsHidden || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isHidden" : "IsHidden", IsHidden.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsKey || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isKey" : "IsKey", IsKey.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsNullable || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isNullable" : "IsNullable", IsNullable.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (IsUnique || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isUnique" : "IsUnique", IsUnique.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (KeepUniqueRows || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keepUniqueRows" : "KeepUniqueRows", KeepUniqueRows.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (RefreshedTime != DateTime.MinValue || includeDefaultValues)
			{
				// The "s" format gives yyyy-MM-ddTHH:mm:ss inside quotes, with no offset, so Kind
				// is not written.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "refreshedTime" : "RefreshedTime", "\"" + RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (SortByColumn != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sortByColumn" : "SortByColumn", SortByColumn == null ? "null" : "\"" + JsonExtensions.JsonEscape(SortByColumn.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Like Alignment, only the exact "default" is left out, and a null SummarizeBy is
			// written as null.
			if (SummarizeBy != "default" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "summarizeBy" : "SummarizeBy", SummarizeBy == null ? "null" : "\"" + JsonExtensions.JsonEscape(SummarizeBy.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Example: TableDetailPosition 0 differs from -1 and is written as 0, while -1 is
			// written only with includeDefaultValues.
			if (TableDetailPosition != -1 || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableDetailPosition" : "TableDetailPosition", TableDetailPosition.ToString(System.Globalization.CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
			// Type follows includeDefaultValues, as DataType does, while the other null-default
			// strings follow includeNullValues.
			if (Type != null || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", Type == null ? "null" : "\"" + JsonExtensions.JsonEscape(Type.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// A null child is written as JSON null only when includeNullValues is set. Otherwise
			// the key is left out entirely.
			if ((AttributeHierarchy == null))
			{
				if (includeNullValues)
				{
					builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchy" : "AttributeHierarchy");
					includeLeadingComma = true;
				}
			}
			else
			{
				// The child becomes a nested object. The doubled braces in the format string
				// produce a single literal opening brace.
				builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchy" : "AttributeHierarchy");
				// A separate comma flag for the nested object keeps the child's first property
				// from starting with a comma.
				var innerLeadingComma = false;
				// The child receives null instead of this method's overrideProperties, along with
				// the same include and naming switches.
				AttributeHierarchy.GetJson(builder, null, ref innerLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				// AppendLine closes the nested object and adds a line break in the middle of the
				// output, which JSON allows as whitespace.
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}
			// Left out only for "ready". A null State is written as null.
			if (State != "ready" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", State == null ? "null" : "\"" + JsonExtensions.JsonEscape(State.ToString()) + "\"");
				includeLeadingComma = true;
			}
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// An ordinal search for the first slash splits a path such as AttributeHierarchy/Name
			// into a parent token and the rest. A null input throws at IndexOf.
			var indexOfSeparator = input.IndexOf("/", StringComparison.Ordinal);
			if (indexOfSeparator < 0)
			{
				// A single-segment name maps to this type's public property of the same name, by
				// exact, case-sensitive match.
				if (input == "DataType")
				{
					return typeof(Column).GetProperty("DataType");
				}
				if (input == "DisplayFolder")
				{
					return typeof(Column).GetProperty("DisplayFolder");
				}
				if (input == "SourceColumn")
				{
					return typeof(Column).GetProperty("SourceColumn");
				}
				if (input == "Expression")
				{
					return typeof(Column).GetProperty("Expression");
				}
				if (input == "IsDataTypeInferred")
				{
					return typeof(Column).GetProperty("IsDataTypeInferred");
				}
				if (input == "IsNameInferred")
				{
					return typeof(Column).GetProperty("IsNameInferred");
				}
				if (input == "SourceProviderType")
				{
					return typeof(Column).GetProperty("SourceProviderType");
				}
				if (input == "FormatString")
				{
					return typeof(Column).GetProperty("FormatString");
				}
				if (input == "Alignment")
				{
					return typeof(Column).GetProperty("Alignment");
				}
				if (input == "DataCategory")
				{
					return typeof(Column).GetProperty("DataCategory");
				}
				if (input == "Description")
				{
					return typeof(Column).GetProperty("Description");
				}
				if (input == "DisplayOrdinal")
				{
					return typeof(Column).GetProperty("DisplayOrdinal");
				}
				if (input == "ErrorMessage")
				{
					return typeof(Column).GetProperty("ErrorMessage");
				}
				if (input == "IsAvailableInMDX")
				{
					return typeof(Column).GetProperty("IsAvailableInMDX");
				}
				if (input == "IsDefaultImage")
				{
					return typeof(Column).GetProperty("IsDefaultImage");
				}
				if (input == "IsDefaultLabel")
				{
					return typeof(Column).GetProperty("IsDefaultLabel");
				}
				if (input == "IsHidden")
				{
					return typeof(Column).GetProperty("IsHidden");
				}
				if (input == "IsKey")
				{
					return typeof(Column).GetProperty("IsKey");
				}
				if (input == "IsNullable")
				{
					return typeof(Column).GetProperty("IsNullable");
				}
				if (input == "IsUnique")
				{
					return typeof(Column).GetProperty("IsUnique");
				}
				if (input == "KeepUniqueRows")
				{
					return typeof(Column).GetProperty("KeepUniqueRows");
				}
				if (input == "RefreshedTime")
				{
					return typeof(Column).GetProperty("RefreshedTime");
				}
				if (input == "SortByColumn")
				{
					return typeof(Column).GetProperty("SortByColumn");
				}
				if (input == "SummarizeBy")
				{
					return typeof(Column).GetProperty("SummarizeBy");
				}
				if (input == "TableDetailPosition")
				{
					return typeof(Column).GetProperty("TableDetailPosition");
				}
				if (input == "Type")
				{
					return typeof(Column).GetProperty("Type");
				}
				if (input == "AttributeHierarchy")
				{
					return typeof(Column).GetProperty("AttributeHierarchy");
				}
				if (input == "State")
				{
					return typeof(Column).GetProperty("State");
				}
			}
			else
			{
				// Example: "AttributeHierarchy/A/B" gives the parent token "AttributeHierarchy"
				// and the child token "A/B", which the child type then resolves.
				var parentToken = input.Substring(0, indexOfSeparator);
				var childToken = input.Substring(indexOfSeparator + 1);
				// Only the AttributeHierarchy prefix is routed to the child type here. Any other
				// prefix falls through to NamedItem with the full path.
				if (parentToken == "AttributeHierarchy") return Ixvatro.Biml.SsasTabularEmitter.Model.AttributeHierarchy.GetReflectionInfoFromXmlParsePath(childToken);
			}

			// Unmatched single names and other prefixed paths are resolved by NamedItem.
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Table.Columns is the only property listed as a place where a Column can be attached.
			return new List<PropertyInfo>() {typeof(Ixvatro.Biml.SsasTabularEmitter.Model.Table).GetProperty("Columns")};
		}
		#endregion

		#region StructureEquals
		/// <inheritdoc />
		public override bool StructureEquals(object value)
		{
			// A null or non-Column input yields false instead of throwing.
			var input = value as Column;
			return input != null && StructureEquals(input);
		}

		private bool StructureEquals(Column value)
		{
			// The base fields are compared first, and each check returns false at the first
			// difference.
			if (!base.StructureEquals(value)) return false;
			// Strings compare by content, so two separately built columns with the same text are
			// equal. Write counts and explicit flags are not compared.
			if (DataType != value.DataType) return false;
			if (DisplayFolder != value.DisplayFolder) return false;
			if (SourceColumn != value.SourceColumn) return false;
			if (Expression != value.Expression) return false;
			if (IsDataTypeInferred != value.IsDataTypeInferred) return false;
			if (IsNameInferred != value.IsNameInferred) return false;
			if (SourceProviderType != value.SourceProviderType) return false;
			if (FormatString != value.FormatString) return false;
			if (Alignment != value.Alignment) return false;
			if (DataCategory != value.DataCategory) return false;
			if (Description != value.Description) return false;
			if (DisplayOrdinal != value.DisplayOrdinal) return false;
			if (ErrorMessage != value.ErrorMessage) return false;
			if (IsAvailableInMDX != value.IsAvailableInMDX) return false;
			if (IsDefaultImage != value.IsDefaultImage) return false;
			if (IsDefaultLabel != value.IsDefaultLabel) return false;
			if (IsHidden != value.IsHidden) return false;
			if (IsKey != value.IsKey) return false;
			if (IsNullable != value.IsNullable) return false;
			if (IsUnique != value.IsUnique) return false;
			if (KeepUniqueRows != value.KeepUniqueRows) return false;
			// DateTime equality compares ticks and ignores Kind.
			if (RefreshedTime != value.RefreshedTime) return false;
			if (SortByColumn != value.SortByColumn) return false;
			if (SummarizeBy != value.SummarizeBy) return false;
			if (TableDetailPosition != value.TableDetailPosition) return false;
			if (Type != value.Type) return false;
			// Identical references, including both null, count as equal. Otherwise this side must
			// be non-null and structurally equal to the other child, so a null here against a
			// non-null there returns false.
			if ((AttributeHierarchy != value.AttributeHierarchy))
			{
				if ((AttributeHierarchy == null) || !AttributeHierarchy.StructureEquals((object)value.AttributeHierarchy)) return false;
			}
			if (State != value.State) return false;
			return true;
		}
		#endregion

		#region Friendly Name
		/// <inheritdoc />
		public static new string FriendlyTypeNameStatic {
			// The static form gives the name without an instance. The new modifier hides the
			// base's static member of the same name.
			get { return "Column"; }
		}

		/// <inheritdoc />
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName 
		{
			// The instance override forwards to the static, so both always return the same name.
			get { return FriendlyTypeNameStatic; }
		}

		#endregion

		#region Rename Support
		/// <inheritdoc />
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
			var results = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

			// The base's references come first, then those found under the child, if there is one.
			results.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			if( this.AttributeHierarchy != null ) results.AddRange( this.AttributeHierarchy.GetAllItemsReferencedByDefinedSuccessors() );

			return results;
		}
		#endregion

		#region DefaultValue
		/// <inheritdoc />
		public static string DataTypeDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string DisplayFolderDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string SourceColumnDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string ExpressionDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static bool IsDataTypeInferredDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool IsNameInferredDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static string SourceProviderTypeDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string FormatStringDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string AlignmentDefaultValue { get { return "default"; } }

		/// <inheritdoc />
		public static string DataCategoryDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string DescriptionDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static int DisplayOrdinalDefaultValue { get { return 0; } }

		/// <inheritdoc />
		public static string ErrorMessageDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static bool IsAvailableInMDXDefaultValue { get { return true; } }

		/// <inheritdoc />
		public static bool IsDefaultImageDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool IsDefaultLabelDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool IsHiddenDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool IsKeyDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool IsNullableDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool IsUniqueDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static bool KeepUniqueRowsDefaultValue { get { return false; } }

		/// <inheritdoc />
		public static DateTime RefreshedTimeDefaultValue { get { return new DateTime(); } }

		/// <inheritdoc />
		public static string SortByColumnDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string SummarizeByDefaultValue { get { return "default"; } }

		/// <inheritdoc />
		public static int TableDetailPositionDefaultValue { get { return -1; } }

		/// <inheritdoc />
		public static string TypeDefaultValue { get { return null; } }

		/// <inheritdoc />
		public static string StateDefaultValue { get { return "ready"; } }


		/// <inheritdoc />
		public static new object GetDefaultValue(string propertyName) {
			// Maps each scalar property name to its default. AttributeHierarchy has no entry and,
			// like any unknown name, falls through to NamedItem.
			if (propertyName == "DataType") return DataTypeDefaultValue;
			if (propertyName == "DisplayFolder") return DisplayFolderDefaultValue;
			if (propertyName == "SourceColumn") return SourceColumnDefaultValue;
			if (propertyName == "Expression") return ExpressionDefaultValue;
			if (propertyName == "IsDataTypeInferred") return IsDataTypeInferredDefaultValue;
			if (propertyName == "IsNameInferred") return IsNameInferredDefaultValue;
			if (propertyName == "SourceProviderType") return SourceProviderTypeDefaultValue;
			if (propertyName == "FormatString") return FormatStringDefaultValue;
			if (propertyName == "Alignment") return AlignmentDefaultValue;
			if (propertyName == "DataCategory") return DataCategoryDefaultValue;
			if (propertyName == "Description") return DescriptionDefaultValue;
			if (propertyName == "DisplayOrdinal") return DisplayOrdinalDefaultValue;
			if (propertyName == "ErrorMessage") return ErrorMessageDefaultValue;
			if (propertyName == "IsAvailableInMDX") return IsAvailableInMDXDefaultValue;
			if (propertyName == "IsDefaultImage") return IsDefaultImageDefaultValue;
			if (propertyName == "IsDefaultLabel") return IsDefaultLabelDefaultValue;
			if (propertyName == "IsHidden") return IsHiddenDefaultValue;
			if (propertyName == "IsKey") return IsKeyDefaultValue;
			if (propertyName == "IsNullable") return IsNullableDefaultValue;
			if (propertyName == "IsUnique") return IsUniqueDefaultValue;
			if (propertyName == "KeepUniqueRows") return KeepUniqueRowsDefaultValue;
			// Returns new DateTime(), which equals DateTime.MinValue, the value both serializers
			// treat as unset.
			if (propertyName == "RefreshedTime") return RefreshedTimeDefaultValue;
			if (propertyName == "SortByColumn") return SortByColumnDefaultValue;
			if (propertyName == "SummarizeBy") return SummarizeByDefaultValue;
			if (propertyName == "TableDetailPosition") return TableDetailPositionDefaultValue;
			if (propertyName == "Type") return TypeDefaultValue;
			if (propertyName == "State") return StateDefaultValue;
			return NamedItem.GetDefaultValue(propertyName);
		}

		/// <inheritdoc />
		public static new T GetDefaultValue<T>(string propertyName) {
			// The cast unboxes the value. GetDefaultValue<int>("TableDetailPosition") gives -1,
			// but GetDefaultValue<long> for the same name throws InvalidCastException. A null
			// default cast to a non-nullable value type throws NullReferenceException.
			return (T)Column.GetDefaultValue(propertyName);
		}
		#endregion

		#region Biml Generation

		/// <inheritdoc />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// The element name comes from GetSchemaLocalName: Column when the node sits under
			// Columns, otherwise the base name.
			var elementName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);
			// Attributes are written onto the open tag before the method decides whether the tag
			// self-closes.
			GetBimlAttributeFragment(builder);
			// If assigning a default Namespace, include it in the parent element's attribute
			if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");

			// Without any children, the tag is closed in place with /> and no closing tag is
			// written.
			if (!HasAnyBimlChildNodes()) {
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			// Children are indented one level deeper. The closing tag then uses the same name and
			// indent as the opening tag.
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", elementName);
		}

		/// <inheritdoc />
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			// Base attributes come first. Each property is then appended only when it differs from
			// its default, using the same checks as GetJson but without its include flags.
			base.GetBimlAttributeFragment(builder);
			// Values pass through EscapeXmlAttribute before being placed inside the double quotes.
			if (DataType != null) builder.Append(" DataType=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DataType == null ? string.Empty : DataType.ToString()));
			if (DisplayFolder != null) builder.Append(" DisplayFolder=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DisplayFolder == null ? string.Empty : DisplayFolder.ToString()));
			if (SourceColumn != null) builder.Append(" SourceColumn=\"{0}\"", UnencodedXml.EscapeXmlAttribute(SourceColumn == null ? string.Empty : SourceColumn.ToString()));
			if (Expression != null) builder.Append(" Expression=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Expression == null ? string.Empty : Expression.ToString()));
			if (IsDataTypeInferred) builder.Append(" IsDataTypeInferred=\"{0}\"", IsDataTypeInferred.ToString().ToLowerInvariant());
			if (IsNameInferred) builder.Append(" IsNameInferred=\"{0}\"", IsNameInferred.ToString().ToLowerInvariant());
			if (SourceProviderType != null) builder.Append(" SourceProviderType=\"{0}\"", UnencodedXml.EscapeXmlAttribute(SourceProviderType == null ? string.Empty : SourceProviderType.ToString()));
			if (FormatString != null) builder.Append(" FormatString=\"{0}\"", UnencodedXml.EscapeXmlAttribute(FormatString == null ? string.Empty : FormatString.ToString()));
			// A null Alignment differs from "default", so it is written as Alignment="" through
			// the empty-string fallback.
			if (Alignment != "default") builder.Append(" Alignment=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Alignment == null ? string.Empty : Alignment.ToString()));
			if (DataCategory != null) builder.Append(" DataCategory=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DataCategory == null ? string.Empty : DataCategory.ToString()));
			if (Description != null) builder.Append(" Description=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Description == null ? string.Empty : Description.ToString()));
			// Example: DisplayOrdinal 5 gives DisplayOrdinal="5", and 0 writes nothing.
			if (DisplayOrdinal != 0) builder.Append(" DisplayOrdinal=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DisplayOrdinal.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			if (ErrorMessage != null) builder.Append(" ErrorMessage=\"{0}\"", UnencodedXml.EscapeXmlAttribute(ErrorMessage == null ? string.Empty : ErrorMessage.ToString()));
			// Written only when false, giving IsAvailableInMDX="false".
			if (!IsAvailableInMDX) builder.Append(" IsAvailableInMDX=\"{0}\"", IsAvailableInMDX.ToString().ToLowerInvariant());
			if (IsDefaultImage) builder.Append(" IsDefaultImage=\"{0}\"", IsDefaultImage.ToString().ToLowerInvariant());
			if (IsDefaultLabel) builder.Append(" IsDefaultLabel=\"{0}\"", IsDefaultLabel.ToString().ToLowerInvariant());
			if (IsHidden) builder.Append(" IsHidden=\"{0}\"", IsHidden.ToString().ToLowerInvariant());
			if (IsKey) builder.Append(" IsKey=\"{0}\"", IsKey.ToString().ToLowerInvariant());
			if (IsNullable) builder.Append(" IsNullable=\"{0}\"", IsNullable.ToString().ToLowerInvariant());
			if (IsUnique) builder.Append(" IsUnique=\"{0}\"", IsUnique.ToString().ToLowerInvariant());
			if (KeepUniqueRows) builder.Append(" KeepUniqueRows=\"{0}\"", KeepUniqueRows.ToString().ToLowerInvariant());
			// Written with the "s" pattern, so a value at midnight ends in T00:00:00.
			if (RefreshedTime != DateTime.MinValue) builder.Append(" RefreshedTime=\"{0}\"", UnencodedXml.EscapeXmlAttribute(RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
			if (SortByColumn != null) builder.Append(" SortByColumn=\"{0}\"", UnencodedXml.EscapeXmlAttribute(SortByColumn == null ? string.Empty : SortByColumn.ToString()));
			if (SummarizeBy != "default") builder.Append(" SummarizeBy=\"{0}\"", UnencodedXml.EscapeXmlAttribute(SummarizeBy == null ? string.Empty : SummarizeBy.ToString()));
			// Example: 0 gives TableDetailPosition="0", and -1 writes nothing.
			if (TableDetailPosition != -1) builder.Append(" TableDetailPosition=\"{0}\"", UnencodedXml.EscapeXmlAttribute(TableDetailPosition.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			if (Type != null) builder.Append(" Type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Type == null ? string.Empty : Type.ToString()));
			// As with Alignment and SummarizeBy, a null State is written as an empty attribute.
			if (State != "ready") builder.Append(" State=\"{0}\"", UnencodedXml.EscapeXmlAttribute(State == null ? string.Empty : State.ToString()));
		}

		/// <inheritdoc />
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			// The result reports whether any child was written. The base's answer is kept and
			// raised to true when the hierarchy is written.
			bool result = base.GetBimlChildFragment(builder, indentCount);
			if (AttributeHierarchy != null) {
				result = true;
				// indentCount already includes the extra level added by GetBimlFragment. The child
				// is written without a namespace declaration.
				AttributeHierarchy.GetBimlFragment(builder, indentCount, false);
			}
			return result;
		}

		/// <inheritdoc />
		protected override bool HasAnyBimlChildNodes()
		{
			// This must agree with GetBimlChildFragment. If it returned false while children
			// existed, GetBimlFragment would self-close the tag and drop the children.
			return (AttributeHierarchy != null) || base.HasAnyBimlChildNodes();
		}
		#endregion
	}
}
