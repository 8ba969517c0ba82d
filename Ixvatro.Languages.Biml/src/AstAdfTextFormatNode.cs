/*
 * Represents one text-format settings node of a markup-built tree, with nine settings: column and
 * row delimiters, escape and quote characters, a null marker, an encoding, a header-row flag, a
 * skip-line count and an empty-as-null flag. ParseAttribute reads the values from XML attributes.
 * Property setters change them, record which ones were changed and raise change notifications. The
 * values are written back out three ways: the private *_EmitSingletonXml methods update the mapped
 * XElement, GetJson writes JSON, and GetBimlFragment writes markup text. CopyFrom, MergeFrom and
 * DuplicateInto all copy through the setters, so the target's read-only guard and notifications
 * still apply. The explicit-set flags link the setters to the emit methods, because an attribute
 * is written back only after its property actually changed value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.DataAccess;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.DataFlowThis;
using Ixvatro.Flow.FlowFramework.Engine.Expressions;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
namespace Ixvatro.Languages.Biml.DataFactory
{
	/// <summary>
	/// AstAdfTextFormatNode - Adf.Text.Format
	/// </summary>
	public class AstAdfTextFormatNode : AstAdfFormatBaseNode
	{
		#region Private Fields

		/// <summary>
		/// Each setting has three fields: the backing value, a flag that turns true once a setter
		/// assigns a value different from the current one, and a counter of setter calls that
		/// passed the read-only guard, whether or not the value changed.
		/// </summary>
		private string _columnDelimiter;
		/// <summary>
		/// Read by ColumnDelimiter_EmitSingletonXml to decide whether a non-null value is written
		/// into the XML attribute. It is never reset to false in this class.
		/// </summary>
		private bool _isColumnDelimiterExplicitlySet;
		private int _countSetColumnDelimiter;
		private string _rowDelimiter;
		private bool _isRowDelimiterExplicitlySet;
		private int _countSetRowDelimiter;
		private string _escapeChar;
		private bool _isEscapeCharExplicitlySet;
		private int _countSetEscapeChar;
		private string _quoteChar;
		private bool _isQuoteCharExplicitlySet;
		private int _countSetQuoteChar;
		private string _nullValue;
		private bool _isNullValueExplicitlySet;
		private int _countSetNullValue;
		private string _encoding;
		private bool _isEncodingExplicitlySet;
		private int _countSetEncoding;
		/// <summary>
		/// Starts false from InitializeAstNode; the field write there does not touch the matching
		/// explicit-set flag.
		/// </summary>
		private bool _firstRowAsHeader;
		private bool _isFirstRowAsHeaderExplicitlySet;
		private int _countSetFirstRowAsHeader;
		/// <summary>
		/// No range check is applied anywhere here, so zero and negative counts are stored as
		/// given.
		/// </summary>
		private int _skipLineCount;
		private bool _isSkipLineCountExplicitlySet;
		private int _countSetSkipLineCount;
		/// <summary>
		/// Starts true from InitializeAstNode, so only an assignment of false marks it as
		/// explicitly set on a fresh node.
		/// </summary>
		private bool _treatEmptyAsNull;
		private bool _isTreatEmptyAsNullExplicitlySet;
		private int _countSetTreatEmptyAsNull;
		#endregion Private Fields

		#region Constructor
		/// <summary>
		/// Builds the node under parentItem and then applies the non-zero defaults through direct
		/// field writes, so construction raises no notifications and leaves every explicit-set flag
		/// false.
		/// </summary>
		public AstAdfTextFormatNode(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
			: 
			base(parentItem)
		{
			InitializeAstNode();
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Binds the property to a single XSD attribute of the same name; ParseAttribute, the emit
		/// methods and GetBimlAttributeFragment all use that same literal name.
		/// </summary>
		[AstXNameBindingAttribute("ColumnDelimiter", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public string ColumnDelimiter
		{
			get
			{
				return _columnDelimiter;
			}
			// Writes are dropped silently on a read-only node unless the global override is on.
			// When accepted, the counter always increments, but events fire and the flag is raised
			// only when the value really differs. Example: with notifications on, going from null
			// to "," stores ",", sets the flag and raises ColumnDelimiter(null → ","). Assigning
			// "," again only increments the counter.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetColumnDelimiter;

					// With the change infrastructure disabled the value is stored with no event at
					// all. The explicit-set flag still follows the same differs-from-current rule,
					// so later XML emission behaves the same either way.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_columnDelimiter != value)
						{
							_isColumnDelimiterExplicitlySet = true;
						}

						_columnDelimiter = value;
					}
					else
					{
						// String != compares text by value, so a new string instance with the same
						// characters does not count as a change.
						if (_columnDelimiter != value)
						{
							var oldValue = _columnDelimiter;
							_columnDelimiter = value;
							_isColumnDelimiterExplicitlySet = true;
							// The field is updated before the event is raised, so handlers that
							// read ColumnDelimiter see the new value rather than oldValue.
							VulcanOnPropertyChanged("ColumnDelimiter", oldValue, _columnDelimiter);
					
							// The notification target is optional; with none attached, only the
							// node's own change event is raised.
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ColumnDelimiter"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("RowDelimiter", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public string RowDelimiter
		{
			get
			{
				return _rowDelimiter;
			}
			// Same guard, count, compare and notify sequence as ColumnDelimiter. Assigning null to
			// a non-null value counts as a change and sets the explicit-set flag.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetRowDelimiter;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_rowDelimiter != value)
						{
							_isRowDelimiterExplicitlySet = true;
						}

						_rowDelimiter = value;
					}
					else
					{
						if (_rowDelimiter != value)
						{
							var oldValue = _rowDelimiter;
							_rowDelimiter = value;
							_isRowDelimiterExplicitlySet = true;
							VulcanOnPropertyChanged("RowDelimiter", oldValue, _rowDelimiter);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RowDelimiter"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("EscapeChar", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public string EscapeChar
		{
			get
			{
				return _escapeChar;
			}
			// Same sequence as ColumnDelimiter. The value is a string, so nothing here limits it
			// to one character.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetEscapeChar;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_escapeChar != value)
						{
							_isEscapeCharExplicitlySet = true;
						}

						_escapeChar = value;
					}
					else
					{
						if (_escapeChar != value)
						{
							var oldValue = _escapeChar;
							_escapeChar = value;
							_isEscapeCharExplicitlySet = true;
							VulcanOnPropertyChanged("EscapeChar", oldValue, _escapeChar);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("EscapeChar"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("QuoteChar", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public string QuoteChar
		{
			get
			{
				return _quoteChar;
			}
			// Same sequence as ColumnDelimiter, with no length or content check on the assigned
			// string.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetQuoteChar;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_quoteChar != value)
						{
							_isQuoteCharExplicitlySet = true;
						}

						_quoteChar = value;
					}
					else
					{
						if (_quoteChar != value)
						{
							var oldValue = _quoteChar;
							_quoteChar = value;
							_isQuoteCharExplicitlySet = true;
							VulcanOnPropertyChanged("QuoteChar", oldValue, _quoteChar);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("QuoteChar"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("NullValue", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public string NullValue
		{
			get
			{
				return _nullValue;
			}
			// Same sequence as ColumnDelimiter. An empty string is a distinct non-null value from
			// null, and is written out as an empty attribute.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetNullValue;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_nullValue != value)
						{
							_isNullValueExplicitlySet = true;
						}

						_nullValue = value;
					}
					else
					{
						if (_nullValue != value)
						{
							var oldValue = _nullValue;
							_nullValue = value;
							_isNullValueExplicitlySet = true;
							VulcanOnPropertyChanged("NullValue", oldValue, _nullValue);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("NullValue"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("Encoding", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public string Encoding
		{
			get
			{
				return _encoding;
			}
			// Same sequence as ColumnDelimiter. The text is stored as given and is never checked
			// against known encodings here.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetEncoding;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_encoding != value)
						{
							_isEncodingExplicitlySet = true;
						}

						_encoding = value;
					}
					else
					{
						if (_encoding != value)
						{
							var oldValue = _encoding;
							_encoding = value;
							_isEncodingExplicitlySet = true;
							VulcanOnPropertyChanged("Encoding", oldValue, _encoding);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Encoding"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("FirstRowAsHeader", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public bool FirstRowAsHeader
		{
			get
			{
				return _firstRowAsHeader;
			}
			// Same sequence as ColumnDelimiter. On a new node, assigning false equals the default
			// and so leaves the flag unset; emission then skips the attribute.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetFirstRowAsHeader;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_firstRowAsHeader != value)
						{
							_isFirstRowAsHeaderExplicitlySet = true;
						}

						_firstRowAsHeader = value;
					}
					else
					{
						if (_firstRowAsHeader != value)
						{
							var oldValue = _firstRowAsHeader;
							_firstRowAsHeader = value;
							_isFirstRowAsHeaderExplicitlySet = true;
							VulcanOnPropertyChanged("FirstRowAsHeader", oldValue, _firstRowAsHeader);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FirstRowAsHeader"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("SkipLineCount", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public int SkipLineCount
		{
			get
			{
				return _skipLineCount;
			}
			// Same sequence as ColumnDelimiter. Example: 0 → 2 sets the flag and raises
			// SkipLineCount(0 → 2), and a later 2 → 0 raises another event while the flag stays
			// true.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetSkipLineCount;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_skipLineCount != value)
						{
							_isSkipLineCountExplicitlySet = true;
						}

						_skipLineCount = value;
					}
					else
					{
						if (_skipLineCount != value)
						{
							var oldValue = _skipLineCount;
							_skipLineCount = value;
							_isSkipLineCountExplicitlySet = true;
							VulcanOnPropertyChanged("SkipLineCount", oldValue, _skipLineCount);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SkipLineCount"));
							}
						}
					}
				}
			}
		}

		[AstXNameBindingAttribute("TreatEmptyAsNull", PropertyRole.Singleton, SchemaType.XsdAttribute, false)]
		public bool TreatEmptyAsNull
		{
			get
			{
				return _treatEmptyAsNull;
			}
			// Same sequence as ColumnDelimiter. Because the field starts true, assigning true to a
			// fresh node changes nothing except the counter.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					++_countSetTreatEmptyAsNull;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_treatEmptyAsNull != value)
						{
							_isTreatEmptyAsNullExplicitlySet = true;
						}

						_treatEmptyAsNull = value;
					}
					else
					{
						if (_treatEmptyAsNull != value)
						{
							var oldValue = _treatEmptyAsNull;
							_treatEmptyAsNull = value;
							_isTreatEmptyAsNullExplicitlySet = true;
							VulcanOnPropertyChanged("TreatEmptyAsNull", oldValue, _treatEmptyAsNull);
					
							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TreatEmptyAsNull"));
							}
						}
					}
				}
			}
		}
		#endregion Public Properties

		#region Public Methods
		/// <summary>
		/// Looks up a setting by exact, case-sensitive name; bool and int results come back boxed.
		/// Any other name, including differently cased ones, is passed to the base class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "ColumnDelimiter")
			{
				return ColumnDelimiter;
			}
			if (propertyName == "RowDelimiter")
			{
				return RowDelimiter;
			}
			if (propertyName == "EscapeChar")
			{
				return EscapeChar;
			}
			if (propertyName == "QuoteChar")
			{
				return QuoteChar;
			}
			if (propertyName == "NullValue")
			{
				return NullValue;
			}
			if (propertyName == "Encoding")
			{
				return Encoding;
			}
			if (propertyName == "FirstRowAsHeader")
			{
				return FirstRowAsHeader;
			}
			if (propertyName == "SkipLineCount")
			{
				return SkipLineCount;
			}
			if (propertyName == "TreatEmptyAsNull")
			{
				return TreatEmptyAsNull;
			}
			return base.GetPropertyValue(propertyName);
		}

		/// <summary>
		/// The base copy runs first, then the nine settings are copied only when the source is also
		/// this type (or a subclass); for any other source type only the base part is copied. Going
		/// through the setters means a read-only target keeps its values, and values equal to the
		/// target's current ones raise no event.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			base.CopyFrom(frameworkItem, unboundReferences);
			AstAdfTextFormatNode sourceNode = frameworkItem as AstAdfTextFormatNode;
			if (sourceNode != null)
			{
				ColumnDelimiter = sourceNode.ColumnDelimiter;
				RowDelimiter = sourceNode.RowDelimiter;
				EscapeChar = sourceNode.EscapeChar;
				QuoteChar = sourceNode.QuoteChar;
				NullValue = sourceNode.NullValue;
				Encoding = sourceNode.Encoding;
				FirstRowAsHeader = sourceNode.FirstRowAsHeader;
				SkipLineCount = sourceNode.SkipLineCount;
				TreatEmptyAsNull = sourceNode.TreatEmptyAsNull;
			}
		}

		/// <summary>
		/// Like CopyFrom, but before each setting is assigned, any existing attribute of that name
		/// on this node's element gets its IFrameworkItem annotations replaced by this node. That
		/// way the attribute maps back to this node, just as ParseAttribute annotates it, before
		/// the new value flows through the setter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			AstAdfTextFormatNode sourceNode = frameworkItem as AstAdfTextFormatNode;
			if (sourceNode != null)
			{
				// Null when the mapping has no XElement; the values are then still merged but no
				// attribute is re-annotated.
				var thisElem = XmlMapping.GetXObject() as XElement;
				XName attName = XName.Get("ColumnDelimiter");
				var att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					// Removing first keeps exactly one IFrameworkItem annotation per attribute;
					// otherwise AddAnnotation would stack this node beside the previous owner.
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				ColumnDelimiter = sourceNode.ColumnDelimiter;
				attName = XName.Get("RowDelimiter");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				RowDelimiter = sourceNode.RowDelimiter;
				attName = XName.Get("EscapeChar");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				EscapeChar = sourceNode.EscapeChar;
				attName = XName.Get("QuoteChar");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				QuoteChar = sourceNode.QuoteChar;
				attName = XName.Get("NullValue");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				NullValue = sourceNode.NullValue;
				attName = XName.Get("Encoding");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				Encoding = sourceNode.Encoding;
				attName = XName.Get("FirstRowAsHeader");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				FirstRowAsHeader = sourceNode.FirstRowAsHeader;
				attName = XName.Get("SkipLineCount");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				SkipLineCount = sourceNode.SkipLineCount;
				attName = XName.Get("TreatEmptyAsNull");
				att = thisElem != null ? thisElem.Attribute(attName) : null;
				if (att != null)
				{
					att.RemoveAnnotations<IFrameworkItem>();
					att.AddAnnotation(this);
				}
				TreatEmptyAsNull = sourceNode.TreatEmptyAsNull;
			}
		}

		/// <summary>
		/// Does nothing until the XML mapping is complete. After base handles inherited properties,
		/// at most one branch matches, because the names are distinct, and that branch refreshes
		/// only the attribute named by the action.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
			if (XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForAction(action);
				if(action.PropertyName == "ColumnDelimiter")
				{
					ColumnDelimiter_EmitSingletonXml();
				}
				if(action.PropertyName == "RowDelimiter")
				{
					RowDelimiter_EmitSingletonXml();
				}
				if(action.PropertyName == "EscapeChar")
				{
					EscapeChar_EmitSingletonXml();
				}
				if(action.PropertyName == "QuoteChar")
				{
					QuoteChar_EmitSingletonXml();
				}
				if(action.PropertyName == "NullValue")
				{
					NullValue_EmitSingletonXml();
				}
				if(action.PropertyName == "Encoding")
				{
					Encoding_EmitSingletonXml();
				}
				if(action.PropertyName == "FirstRowAsHeader")
				{
					FirstRowAsHeader_EmitSingletonXml();
				}
				if(action.PropertyName == "SkipLineCount")
				{
					SkipLineCount_EmitSingletonXml();
				}
				if(action.PropertyName == "TreatEmptyAsNull")
				{
					TreatEmptyAsNull_EmitSingletonXml();
				}
			}
		}

		/// <summary>
		/// Same dispatch as EmitXmlForAction. The index goes only to the base class, because every
		/// property here is a singleton attribute.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if (XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForProperty(propertyName, index);
				if (propertyName == "ColumnDelimiter")
				{
					ColumnDelimiter_EmitSingletonXml();
				}
				if (propertyName == "RowDelimiter")
				{
					RowDelimiter_EmitSingletonXml();
				}
				if (propertyName == "EscapeChar")
				{
					EscapeChar_EmitSingletonXml();
				}
				if (propertyName == "QuoteChar")
				{
					QuoteChar_EmitSingletonXml();
				}
				if (propertyName == "NullValue")
				{
					NullValue_EmitSingletonXml();
				}
				if (propertyName == "Encoding")
				{
					Encoding_EmitSingletonXml();
				}
				if (propertyName == "FirstRowAsHeader")
				{
					FirstRowAsHeader_EmitSingletonXml();
				}
				if (propertyName == "SkipLineCount")
				{
					SkipLineCount_EmitSingletonXml();
				}
				if (propertyName == "TreatEmptyAsNull")
				{
					TreatEmptyAsNull_EmitSingletonXml();
				}
			}
		}

		/// <summary>
		/// Keeps the ColumnDelimiter attribute in step with the property. A null value removes the
		/// attribute if it exists; a non-null value is written only if the property was explicitly
		/// changed. Example: parsing ColumnDelimiter="," sets the flag, so after a later set to ";"
		/// the attribute reads ";". A node whose delimiter was never changed leaves its element
		/// untouched.
		/// </summary>
		private void ColumnDelimiter_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			// Without a mapped element there is nothing to update, so the call is a no-op.
			if (thisElem != null)
			{
				if (ColumnDelimiter == null)
				{
					var att = thisElem.Attribute(XName.Get("ColumnDelimiter"));
					if (att != null)
					{
						att.Remove();
						return; // <--------------------- EARLY RETURN!
					}
				}
				else
				{
					XName attName = XName.Get("ColumnDelimiter");
					// SetAttributeValue adds the attribute when it is missing and replaces its
					// value when present.
					if (_isColumnDelimiterExplicitlySet)
					{
						thisElem.SetAttributeValue(attName, ColumnDelimiter == null ? string.Empty : ColumnDelimiter.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Same remove-on-null and write-if-explicitly-set rule as ColumnDelimiter, applied to the
		/// RowDelimiter attribute.
		/// </summary>
		private void RowDelimiter_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				if (RowDelimiter == null)
				{
					var att = thisElem.Attribute(XName.Get("RowDelimiter"));
					if (att != null)
					{
						att.Remove();
						return; // <--------------------- EARLY RETURN!
					}
				}
				else
				{
					XName attName = XName.Get("RowDelimiter");
					if (_isRowDelimiterExplicitlySet)
					{
						thisElem.SetAttributeValue(attName, RowDelimiter == null ? string.Empty : RowDelimiter.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Same rule applied to the EscapeChar attribute.
		/// </summary>
		private void EscapeChar_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				if (EscapeChar == null)
				{
					var att = thisElem.Attribute(XName.Get("EscapeChar"));
					if (att != null)
					{
						att.Remove();
						return; // <--------------------- EARLY RETURN!
					}
				}
				else
				{
					XName attName = XName.Get("EscapeChar");
					if (_isEscapeCharExplicitlySet)
					{
						thisElem.SetAttributeValue(attName, EscapeChar == null ? string.Empty : EscapeChar.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Same rule applied to the QuoteChar attribute.
		/// </summary>
		private void QuoteChar_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				if (QuoteChar == null)
				{
					var att = thisElem.Attribute(XName.Get("QuoteChar"));
					if (att != null)
					{
						att.Remove();
						return; // <--------------------- EARLY RETURN!
					}
				}
				else
				{
					XName attName = XName.Get("QuoteChar");
					if (_isQuoteCharExplicitlySet)
					{
						thisElem.SetAttributeValue(attName, QuoteChar == null ? string.Empty : QuoteChar.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Same rule applied to the NullValue attribute. An empty string is written as an empty
		/// attribute, not removed.
		/// </summary>
		private void NullValue_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				if (NullValue == null)
				{
					var att = thisElem.Attribute(XName.Get("NullValue"));
					if (att != null)
					{
						att.Remove();
						return; // <--------------------- EARLY RETURN!
					}
				}
				else
				{
					XName attName = XName.Get("NullValue");
					if (_isNullValueExplicitlySet)
					{
						thisElem.SetAttributeValue(attName, NullValue == null ? string.Empty : NullValue.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Same rule applied to the Encoding attribute.
		/// </summary>
		private void Encoding_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				if (Encoding == null)
				{
					var att = thisElem.Attribute(XName.Get("Encoding"));
					if (att != null)
					{
						att.Remove();
						return; // <--------------------- EARLY RETURN!
					}
				}
				else
				{
					XName attName = XName.Get("Encoding");
					if (_isEncodingExplicitlySet)
					{
						thisElem.SetAttributeValue(attName, Encoding == null ? string.Empty : Encoding.ToString());
					}
				}
			}
		}

		/// <summary>
		/// A bool is never null, so this attribute is never removed. Once explicitly set, it is
		/// written lowercased because bool.ToString gives "True"/"False"; for example, true is
		/// written as "true".
		/// </summary>
		private void FirstRowAsHeader_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				XName attName = XName.Get("FirstRowAsHeader");
				if (_isFirstRowAsHeaderExplicitlySet)
				{
					thisElem.SetAttributeValue(attName, FirstRowAsHeader.ToString().ToLowerInvariant());
				}
			}
		}

		/// <summary>
		/// Invariant culture keeps the digits and minus sign culture-neutral; for example, -3 is
		/// always written as "-3".
		/// </summary>
		private void SkipLineCount_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				XName attName = XName.Get("SkipLineCount");
				if (_isSkipLineCountExplicitlySet)
				{
					thisElem.SetAttributeValue(attName, SkipLineCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
			}
		}

		/// <summary>
		/// Written only after an explicit change; for example, setting false on a fresh node yields
		/// TreatEmptyAsNull="false", lowercased as for FirstRowAsHeader.
		/// </summary>
		private void TreatEmptyAsNull_EmitSingletonXml()
		{
			var thisElem = XmlMapping.GetXObject() as XElement;
			if (thisElem != null)
			{
				XName attName = XName.Get("TreatEmptyAsNull");
				if (_isTreatEmptyAsNullExplicitlySet)
				{
					thisElem.SetAttributeValue(attName, TreatEmptyAsNull.ToString().ToLowerInvariant());
				}
			}
		}

		/// <summary>
		/// These field values must match FirstRowAsHeaderDefaultValue and
		/// TreatEmptyAsNullDefaultValue below. GetJson and GetBimlAttributeFragment omit a value
		/// that equals these defaults, so changing one place without the other makes output drop
		/// real settings.
		/// </summary>
		private void InitializeAstNode()
		{
			_firstRowAsHeader = false;
			_treatEmptyAsNull = true;
		}

		/// <summary>
		/// Returns a fresh one-element list holding this node's ScopeBoundary on every call.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> { ScopeBoundary };
		}
		
		/// <summary>
		/// All Duplicate overloads funnel into the two-argument form; this one reuses the current
		/// parent and starts with an empty mapping.
		/// </summary>
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
		{
			return Duplicate(ParentItem);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Keeps the current parent but shares the caller's mapping, so items already
			// duplicated elsewhere are reused.
			return Duplicate(ParentItem, duplicateMapping);
		}
		
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The mapping call must leave an entry for this node; otherwise the Dictionary indexer
			// on the next line throws KeyNotFoundException. The entry's target is filled by
			// DuplicateInto and then returned.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base part is copied before the type check, so a mismatched target receives the
			// inherited state before the ArgumentException is thrown. A null target or a target of
			// another type fails; subclasses pass IsAssignableFrom.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || !typeof(AstAdfTextFormatNode).IsAssignableFrom(targetItem.GetType()))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			AstAdfTextFormatNode targetTypedItem = (AstAdfTextFormatNode)targetItem;
			// Values go through the target's setters, so a read-only target ignores them, and only
			// settings that differ from the target's constructor defaults raise events.
			targetTypedItem.ColumnDelimiter = ColumnDelimiter;
			targetTypedItem.RowDelimiter = RowDelimiter;
			targetTypedItem.EscapeChar = EscapeChar;
			targetTypedItem.QuoteChar = QuoteChar;
			targetTypedItem.NullValue = NullValue;
			targetTypedItem.Encoding = Encoding;
			targetTypedItem.FirstRowAsHeader = FirstRowAsHeader;
			targetTypedItem.SkipLineCount = SkipLineCount;
			targetTypedItem.TreatEmptyAsNull = TreatEmptyAsNull;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// Creates an empty node under the given parent that carries over only the XML
			// mapping's property and element names; the settings keep constructor defaults until
			// DuplicateInto fills them.
			return new AstAdfTextFormatNode(parentItem){ XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
		}

		/// <summary>
		/// Appends this type's settings as JSON members after the base members. includeLeadingComma
		/// is passed by reference so each writer knows whether a comma is needed, and it is left
		/// true once anything is written. Example: ColumnDelimiter "," with a preceding member and
		/// camelCaseNames yields ,"columnDelimiter": ",".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, 
			bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// A null string is skipped unless includeNullValues is set, in which case it is
			// written as the bare literal null, unquoted.
			if (ColumnDelimiter != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columnDelimiter" : "ColumnDelimiter", 
					ColumnDelimiter == null ? "null" : ("\"" + ColumnDelimiter.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (RowDelimiter != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "rowDelimiter" : "RowDelimiter", 
					RowDelimiter == null ? "null" : ("\"" + RowDelimiter.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (EscapeChar != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "escapeChar" : "EscapeChar", 
					EscapeChar == null ? "null" : ("\"" + EscapeChar.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (QuoteChar != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "quoteChar" : "QuoteChar", 
					QuoteChar == null ? "null" : ("\"" + QuoteChar.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (NullValue != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nullValue" : "NullValue", 
					NullValue == null ? "null" : ("\"" + NullValue.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (Encoding != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "encoding" : "Encoding", 
					Encoding == null ? "null" : ("\"" + Encoding.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			// Omitted while false, its default, unless includeDefaultValues asks for it.
			if (FirstRowAsHeader || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "firstRowAsHeader" : "FirstRowAsHeader", 
					FirstRowAsHeader.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}

			// Omitted at 0 unless includeDefaultValues; the number is written unquoted, using
			// invariant-culture digits.
			if (SkipLineCount != 0 || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "skipLineCount" : "SkipLineCount", 
					SkipLineCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}

			// Inverted test because the default is true: only false, or a request for defaults,
			// writes this member.
			if (!TreatEmptyAsNull || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "treatEmptyAsNull" : "TreatEmptyAsNull", 
					TreatEmptyAsNull.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
		}

		
		/// <summary>
		/// Maps a parse-path segment to reflection info. A path without "/" that exactly matches a
		/// setting name returns that PropertyInfo. Anything else, including deeper paths and
		/// unmatched names, goes to the base class. A null input throws at IndexOf.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
			{
				if (input == "ColumnDelimiter")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("ColumnDelimiter");
				}
				if (input == "RowDelimiter")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("RowDelimiter");
				}
				if (input == "EscapeChar")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("EscapeChar");
				}
				if (input == "QuoteChar")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("QuoteChar");
				}
				if (input == "NullValue")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("NullValue");
				}
				if (input == "Encoding")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("Encoding");
				}
				if (input == "FirstRowAsHeader")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("FirstRowAsHeader");
				}
				if (input == "SkipLineCount")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("SkipLineCount");
				}
				if (input == "TreatEmptyAsNull")
				{
					return typeof(AstAdfTextFormatNode).GetProperty("TreatEmptyAsNull");
				}
			}
			return AstAdfFormatBaseNode.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
		/// Always returns a new empty list.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			return new List<PropertyInfo>();
		}

		/// <summary>
		/// Returns false for null or for any value that is not this type or a subclass; otherwise
		/// compares field by field.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			AstAdfTextFormatNode typedValue = value as AstAdfTextFormatNode;
			return typedValue != null && StructureEquals(typedValue);
		}

		/// <summary>
		/// Checks the base state first and stops at the first differing setting. Strings are
		/// compared by value and null equals only null. The explicit-set flags and counters are not
		/// compared, so two nodes with the same values are equal however those values were set.
		/// </summary>
		private bool StructureEquals(AstAdfTextFormatNode value) 
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}
			if (ColumnDelimiter != value.ColumnDelimiter )
			{
				return false;
			}
			if (RowDelimiter != value.RowDelimiter )
			{
				return false;
			}
			if (EscapeChar != value.EscapeChar )
			{
				return false;
			}
			if (QuoteChar != value.QuoteChar )
			{
				return false;
			}
			if (NullValue != value.NullValue )
			{
				return false;
			}
			if (Encoding != value.Encoding )
			{
				return false;
			}
			if (FirstRowAsHeader != value.FirstRowAsHeader )
			{
				return false;
			}
			if (SkipLineCount != value.SkipLineCount )
			{
				return false;
			}
			if (TreatEmptyAsNull != value.TreatEmptyAsNull )
			{
				return false;
			}
			return true;
		}
		#endregion Public Methods

		#region Properties

		/// <summary>
		/// A fixed display name shared by all instances; FriendlyTypeName below returns the same
		/// string.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "AdfTextFormat";
			}
		}
		
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}
		#endregion

		#region Xml Parsing

		/// <summary>
		/// Matches by local name only, because the string converts to an XName with no namespace.
		/// Each value goes through its setter, so the read-only guard, notifications and
		/// explicit-set flags all apply. The attribute is then annotated with this node and the
		/// property name so it maps back here. Names that match nothing go to the base class.
		/// </summary>
		protected override void ParseAttribute(System.Xml.Linq.XAttribute attribute, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			if (attribute.Name == "ColumnDelimiter")
			{
				ColumnDelimiter = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("ColumnDelimiter");
				return; 
			}
			if (attribute.Name == "Encoding")
			{
				Encoding = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Encoding");
				return; 
			}
			if (attribute.Name == "EscapeChar")
			{
				EscapeChar = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("EscapeChar");
				return; 
			}
			// bool.TryParse accepts "true"/"false" in any letter case; any other text leaves the
			// current value unchanged but still annotates the attribute.
			if (attribute.Name == "FirstRowAsHeader")
			{
				bool tempVal;
				if (bool.TryParse(attribute.Value, out tempVal))
				{
					FirstRowAsHeader = tempVal;
				}
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("FirstRowAsHeader");
				return; 
			}
			if (attribute.Name == "NullValue")
			{
				NullValue = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("NullValue");
				return; 
			}
			if (attribute.Name == "QuoteChar")
			{
				QuoteChar = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("QuoteChar");
				return; 
			}
			if (attribute.Name == "RowDelimiter")
			{
				RowDelimiter = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("RowDelimiter");
				return; 
			}
			// Unparseable or out-of-range text, such as "abc" or a value beyond int range, leaves
			// SkipLineCount at its current value, 0 on a fresh node, without any error.
			if (attribute.Name == "SkipLineCount")
			{
				int tempVal;
				if (int.TryParse(attribute.Value, out tempVal))
				{
					SkipLineCount = tempVal;
				}
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("SkipLineCount");
				return; 
			}
			if (attribute.Name == "TreatEmptyAsNull")
			{
				bool tempVal;
				if (bool.TryParse(attribute.Value, out tempVal))
				{
					TreatEmptyAsNull = tempVal;
				}
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("TreatEmptyAsNull");
				return; 
			}
			base.ParseAttribute(attribute, context);
		}
		#endregion

		#region Generated

		#region Default Value Metadata
		
		/// <summary>
		/// Null defaults for the string settings match the fields' initial null values. GetJson and
		/// GetBimlAttributeFragment omit a null string rather than comparing it with this value.
		/// </summary>
		public static string ColumnDelimiterDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static string RowDelimiterDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static string EscapeCharDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static string QuoteCharDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static string NullValueDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static string EncodingDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		/// <summary>
		/// Must stay in step with InitializeAstNode, as must TreatEmptyAsNullDefaultValue below.
		/// </summary>
		public static bool FirstRowAsHeaderDefaultValue
		{
			get
			{
				return false;
			}
		}
		
		public static int SkipLineCountDefaultValue
		{
			get
			{
				return 0;
			}
		}
		
		public static bool TreatEmptyAsNullDefaultValue
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Returns the default boxed as object, or passes unknown names to the base class's lookup.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "ColumnDelimiter")
			{
				return ColumnDelimiterDefaultValue;
			}
			if (propertyName == "RowDelimiter")
			{
				return RowDelimiterDefaultValue;
			}
			if (propertyName == "EscapeChar")
			{
				return EscapeCharDefaultValue;
			}
			if (propertyName == "QuoteChar")
			{
				return QuoteCharDefaultValue;
			}
			if (propertyName == "NullValue")
			{
				return NullValueDefaultValue;
			}
			if (propertyName == "Encoding")
			{
				return EncodingDefaultValue;
			}
			if (propertyName == "FirstRowAsHeader")
			{
				return FirstRowAsHeaderDefaultValue;
			}
			if (propertyName == "SkipLineCount")
			{
				return SkipLineCountDefaultValue;
			}
			if (propertyName == "TreatEmptyAsNull")
			{
				return TreatEmptyAsNullDefaultValue;
			}
			return AstAdfFormatBaseNode.GetDefaultValue(propertyName);
		}
		
		/// <summary>
		/// A direct cast, so a mismatched T fails. GetDefaultValue&lt;string&gt;("SkipLineCount")
		/// throws InvalidCastException, and GetDefaultValue&lt;int&gt;("ColumnDelimiter") throws
		/// NullReferenceException when unboxing null.
		/// </summary>
		public static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}
		#endregion
		
		#region Biml Fragment Generation
		/// <summary>
		/// Writes this node as indented markup: the element name and its attributes, then the
		/// default namespace only when asked for. A node without child nodes is self-closed;
		/// otherwise its children follow at indentCount + 1 and a closing tag at the original
		/// indent. Example: only ColumnDelimiter "," set and no children gives the element name,
		/// ColumnDelimiter="," and " /&gt;".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string elemName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elemName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", elemName);
			}
		}
		
		/// <summary>
		/// Unlike the emit methods, this ignores the explicit-set flags and relies only on the
		/// current values. Null strings and default-valued bools and ints are omitted, so an
		/// explicitly set default such as TreatEmptyAsNull=true does not appear. String values are
		/// escaped for XML attributes.
		/// </summary>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			if (ColumnDelimiter != null)
			{
				builder.Append(" ColumnDelimiter=\"{0}\"", UnencodedXml.EscapeXmlAttribute(ColumnDelimiter == null ? string.Empty : ColumnDelimiter.ToString()));
			}
			if (RowDelimiter != null)
			{
				builder.Append(" RowDelimiter=\"{0}\"", UnencodedXml.EscapeXmlAttribute(RowDelimiter == null ? string.Empty : RowDelimiter.ToString()));
			}
			if (EscapeChar != null)
			{
				builder.Append(" EscapeChar=\"{0}\"", UnencodedXml.EscapeXmlAttribute(EscapeChar == null ? string.Empty : EscapeChar.ToString()));
			}
			if (QuoteChar != null)
			{
				builder.Append(" QuoteChar=\"{0}\"", UnencodedXml.EscapeXmlAttribute(QuoteChar == null ? string.Empty : QuoteChar.ToString()));
			}
			if (NullValue != null)
			{
				builder.Append(" NullValue=\"{0}\"", UnencodedXml.EscapeXmlAttribute(NullValue == null ? string.Empty : NullValue.ToString()));
			}
			if (Encoding != null)
			{
				builder.Append(" Encoding=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Encoding == null ? string.Empty : Encoding.ToString()));
			}
			if (FirstRowAsHeader)
			{
				builder.Append(" FirstRowAsHeader=\"{0}\"", FirstRowAsHeader.ToString().ToLowerInvariant());
			}
			if (SkipLineCount != 0)
			{
				builder.Append(" SkipLineCount=\"{0}\"", UnencodedXml.EscapeXmlAttribute(SkipLineCount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			}
			// Written only when false, because true is the default; the output is
			// TreatEmptyAsNull="false".
			if (!TreatEmptyAsNull)
			{
				builder.Append(" TreatEmptyAsNull=\"{0}\"", TreatEmptyAsNull.ToString().ToLowerInvariant());
			}
		}
		#endregion
		#endregion
	}
}
