/*
 * Keeps seven scalar policy settings on an AstNode and carries them between parsed XML attributes,
 * the in-memory properties, the node's mapped XElement, JSON text and Biml markup. Parsing enters
 * through ParseAttribute, which assigns through the property setters. Each setter honours the
 * node's read-only state and counts every accepted write. It marks a value as explicitly set only
 * when the value changes, and raises change notifications unless the global infrastructure is
 * disabled. Those explicit-set flags drive the EmitSingletonXml helpers that write back into the
 * mapped XML, while GetJson and GetBimlAttributeFragment compare against the static DefaultValue
 * properties instead. CopyFrom, MergeFrom and DuplicateInto all copy through the same setters, and
 * InitializeAstNode seeds the fields with the defaults at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Cancel = System.ComponentModel.CancelEventArgs;
using CData = System.Xml.Linq.XCData;
using PropertyRole = Ixvatro.Flow.FlowFramework.Markup.PropertyRole;
using SchemaType = Ixvatro.Flow.FlowFramework.Markup.SchemaType;
using XEntity = System.Xml.Linq.XAttribute;
namespace Ixvatro.Languages.Biml.DataFactory
{
	/// <summary>
	/// Each override here first lets AstNode handle the shared members and then deals only with the
	/// seven policy properties, falling back to the base for any other property name.
	/// </summary>
	public class AstAdfActivityPolicyNode : AstNode
	{
		#region Constructors

		/// <summary>
		/// Fields are seeded before any caller can touch the properties, so a fresh node reports
		/// the same values as the static DefaultValue properties with no explicit-set flag raised.
		/// </summary>
		public AstAdfActivityPolicyNode(IFrameworkItem parentItem) : base(parentItem)
		{
			// Writes the backing fields directly rather than through the setters, so construction
			// raises no change events and leaves every write counter at zero.
			InitializeAstNode();
		}

		#endregion

		#region Fields and Properties

		/// <summary>
		/// Backing value; starts at 1 from InitializeAstNode, matching ConcurrencyDefaultValue.
		/// </summary>
		private int _concurrency;
		/// <summary>
		/// Becomes true only when a write changes the value and is never reset in this class;
		/// Concurrency_EmitSingletonXml writes the attribute only while it is true.
		/// </summary>
		private bool _isConcurrencyExplicitlySet;
		/// <summary>
		/// Counts every write that passes the read-only check, including writes that leave the
		/// value unchanged.
		/// </summary>
		private int _countSetConcurrency;
		[AstXNameBinding("Concurrency")]
		public int Concurrency
		{
			get
			{
				return _concurrency;
			}
			set
			{
				// Writes on a read-only node are silently dropped unless the global override flag
				// is on; nothing is counted or raised in that case.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// Incremented before the equality test, so assigning the current value still
					// counts.
					_countSetConcurrency++;
					
					// With the change infrastructure disabled the value is stored without events,
					// but the explicit flag still follows the same changed-only rule as the normal
					// path.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_concurrency != value)
						{
							_isConcurrencyExplicitlySet = true;
						}
						_concurrency = value;
						return;
					}
					
					// Equal writes end here: assigning 1 to a fresh node leaves
					// _isConcurrencyExplicitlySet false, so the attribute is not emitted to the
					// mapped XML.
					if(_concurrency != value)
					{
						int oldValue = _concurrency;
						_concurrency = value;
						_isConcurrencyExplicitlySet = true;	
						// The old value is captured before the field is overwritten so listeners
						// receive both; the field already holds the new value when they run.
						VulcanOnPropertyChanged("Concurrency", oldValue, _concurrency);
						
						// The notification target is optional; when present it is told after the
						// general property-changed event.
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Concurrency"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Same three-field pattern as Concurrency; the enum starts at OldestFirst from
		/// InitializeAstNode.
		/// </summary>
		private AdfExecutionPriorityOrder _executionPriorityOrder;
		private bool _isExecutionPriorityOrderExplicitlySet;
		private int _countSetExecutionPriorityOrder;
		[AstXNameBinding("ExecutionPriorityOrder")]
		public AdfExecutionPriorityOrder ExecutionPriorityOrder
		{
			get
			{
				return _executionPriorityOrder;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetExecutionPriorityOrder++;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_executionPriorityOrder != value)
						{
							_isExecutionPriorityOrderExplicitlySet = true;
						}
						_executionPriorityOrder = value;
						return;
					}
					
					if(_executionPriorityOrder != value)
					{
						AdfExecutionPriorityOrder oldValue = _executionPriorityOrder;
						_executionPriorityOrder = value;
						_isExecutionPriorityOrderExplicitlySet = true;	
						VulcanOnPropertyChanged("ExecutionPriorityOrder", oldValue, _executionPriorityOrder);
						
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ExecutionPriorityOrder"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Starts at 3; parsing Retry="3" on a fresh node changes nothing, so the flag stays false
		/// and the XML mapping is not rewritten for it.
		/// </summary>
		private int _retry;
		private bool _isRetryExplicitlySet;
		private int _countSetRetry;
		[AstXNameBinding("Retry")]
		public int Retry
		{
			get
			{
				return _retry;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetRetry++;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_retry != value)
						{
							_isRetryExplicitlySet = true;
						}
						_retry = value;
						return;
					}
					
					if(_retry != value)
					{
						int oldValue = _retry;
						_retry = value;
						_isRetryExplicitlySet = true;	
						VulcanOnPropertyChanged("Retry", oldValue, _retry);
						
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Retry"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Starts at TimeSpan.Zero through default field initialization, matching
		/// TimeoutDefaultValue, since InitializeAstNode does not set it.
		/// </summary>
		private TimeSpan _timeout;
		private bool _isTimeoutExplicitlySet;
		private int _countSetTimeout;
		[AstXNameBinding("Timeout")]
		public TimeSpan Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetTimeout++;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_timeout != value)
						{
							_isTimeoutExplicitlySet = true;
						}
						_timeout = value;
						return;
					}
					
					if(_timeout != value)
					{
						// TimeSpan compares by ticks, so PT60S and PT1M are the same value and
						// assigning one over the other raises nothing.
						TimeSpan oldValue = _timeout;
						_timeout = value;
						_isTimeoutExplicitlySet = true;	
						VulcanOnPropertyChanged("Timeout", oldValue, _timeout);
						
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Timeout"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Like Timeout, relies on zero initialization for its default.
		/// </summary>
		private TimeSpan _delay;
		private bool _isDelayExplicitlySet;
		private int _countSetDelay;
		[AstXNameBinding("Delay")]
		public TimeSpan Delay
		{
			get
			{
				return _delay;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetDelay++;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_delay != value)
						{
							_isDelayExplicitlySet = true;
						}
						_delay = value;
						return;
					}
					
					if(_delay != value)
					{
						TimeSpan oldValue = _delay;
						_delay = value;
						_isDelayExplicitlySet = true;	
						VulcanOnPropertyChanged("Delay", oldValue, _delay);
						
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Delay"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Starts at 1 from InitializeAstNode, matching LongRetryDefaultValue.
		/// </summary>
		private int _longRetry;
		private bool _isLongRetryExplicitlySet;
		private int _countSetLongRetry;
		[AstXNameBinding("LongRetry")]
		public int LongRetry
		{
			get
			{
				return _longRetry;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetLongRetry++;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_longRetry != value)
						{
							_isLongRetryExplicitlySet = true;
						}
						_longRetry = value;
						return;
					}
					
					if(_longRetry != value)
					{
						int oldValue = _longRetry;
						_longRetry = value;
						_isLongRetryExplicitlySet = true;	
						VulcanOnPropertyChanged("LongRetry", oldValue, _longRetry);
						
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LongRetry"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Zero at construction, like Timeout and Delay.
		/// </summary>
		private TimeSpan _longRetryInterval;
		private bool _isLongRetryIntervalExplicitlySet;
		private int _countSetLongRetryInterval;
		[AstXNameBinding("LongRetryInterval")]
		public TimeSpan LongRetryInterval
		{
			get
			{
				return _longRetryInterval;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetLongRetryInterval++;
					
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_longRetryInterval != value)
						{
							_isLongRetryIntervalExplicitlySet = true;
						}
						_longRetryInterval = value;
						return;
					}
					
					if(_longRetryInterval != value)
					{
						TimeSpan oldValue = _longRetryInterval;
						_longRetryInterval = value;
						_isLongRetryIntervalExplicitlySet = true;	
						VulcanOnPropertyChanged("LongRetryInterval", oldValue, _longRetryInterval);
						
						if(PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LongRetryInterval"));
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Name-based lookup for the seven policy properties; value types come back boxed, and any
		/// other name, including a differently cased one, goes to the base lookup.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "Concurrency")
			{
				return Concurrency;
			}
			if (propertyName == "ExecutionPriorityOrder")
			{
				return ExecutionPriorityOrder;
			}
			if (propertyName == "Retry")
			{
				return Retry;
			}
			if (propertyName == "Timeout")
			{
				return Timeout;
			}
			if (propertyName == "Delay")
			{
				return Delay;
			}
			if (propertyName == "LongRetry")
			{
				return LongRetry;
			}
			if (propertyName == "LongRetryInterval")
			{
				return LongRetryInterval;
			}

			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Base members are copied first; the policy values follow only when the source is this
			// type or a subclass.
			base.CopyFrom(frameworkItem, unboundReferences);

			// Values are assigned through the setters, so a read-only target ignores them and
			// changed values raise events and mark themselves explicit; a source of another type
			// gets only the base copy.
			AstAdfActivityPolicyNode item = frameworkItem as AstAdfActivityPolicyNode;
			if (item != null)
			{
				Concurrency = item.Concurrency;
				ExecutionPriorityOrder = item.ExecutionPriorityOrder;
				Retry = item.Retry;
				Timeout = item.Timeout;
				Delay = item.Delay;
				LongRetry = item.LongRetry;
				LongRetryInterval = item.LongRetryInterval;
			}
		}

		/// <summary>
		/// For each policy property, the same-named attribute on this node's own mapped XElement is
		/// re-annotated to point at this node, replacing any IFrameworkItem annotation it carried,
		/// and then the value is taken from the source.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

			var item = frameworkItem as AstAdfActivityPolicyNode;
			if (item != null)
			{
				// Null when no XML element is mapped; the values are still merged in that case,
				// only the annotation step is skipped.
				var xElement = XmlMapping.GetXObject() as XElement;

				XName xName = XName.Get("Concurrency");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						// Removing first leaves this node as the single IFrameworkItem annotation
						// instead of stacking another one; the string annotation added during
						// parsing is untouched.
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				// The setter still applies the read-only check and the changed-only explicit flag.
				Concurrency = item.Concurrency;

				xName = XName.Get("ExecutionPriorityOrder");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				ExecutionPriorityOrder = item.ExecutionPriorityOrder;

				xName = XName.Get("Retry");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				Retry = item.Retry;

				xName = XName.Get("Timeout");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				Timeout = item.Timeout;

				xName = XName.Get("Delay");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				Delay = item.Delay;

				xName = XName.Get("LongRetry");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				LongRetry = item.LongRetry;

				xName = XName.Get("LongRetryInterval");
				if (xElement != null)
				{
					var xAttribute = xElement.Attribute(xName);

					if(xAttribute != null)
					{
						xAttribute.RemoveAnnotations<IFrameworkItem>();
						xAttribute.AddAnnotation(this);
					}
				}

				LongRetryInterval = item.LongRetryInterval;
			}
		}

		#endregion
		
		#region XML Mapping

		/// <summary>
		/// Does nothing until the XML mapping is complete; after the base has handled the action,
		/// the matching helper refreshes that one attribute. Names are compared exactly and at most
		/// one branch can match.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			if (XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForAction(action);

				if (action.PropertyName == "Concurrency")
				{
					Concurrency_EmitSingletonXml();
				}
				if (action.PropertyName == "ExecutionPriorityOrder")
				{
					ExecutionPriorityOrder_EmitSingletonXml();
				}
				if (action.PropertyName == "Retry")
				{
					Retry_EmitSingletonXml();
				}
				if (action.PropertyName == "Timeout")
				{
					Timeout_EmitSingletonXml();
				}
				if (action.PropertyName == "Delay")
				{
					Delay_EmitSingletonXml();
				}
				if (action.PropertyName == "LongRetry")
				{
					LongRetry_EmitSingletonXml();
				}
				if (action.PropertyName == "LongRetryInterval")
				{
					LongRetryInterval_EmitSingletonXml();
				}
			}
		}

		/// <summary>
		/// Same dispatch as EmitXmlForAction keyed by a bare name; the index is only passed to the
		/// base, since these properties hold single values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if (XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForProperty(propertyName, index);
				if (propertyName == "Concurrency")
				{
					Concurrency_EmitSingletonXml();
				}
				if (propertyName == "ExecutionPriorityOrder")
				{
					ExecutionPriorityOrder_EmitSingletonXml();
				}
				if (propertyName == "Retry")
				{
					Retry_EmitSingletonXml();
				}
				if (propertyName == "Timeout")
				{
					Timeout_EmitSingletonXml();
				}
				if (propertyName == "Delay")
				{
					Delay_EmitSingletonXml();
				}
				if (propertyName == "LongRetry")
				{
					LongRetry_EmitSingletonXml();
				}
				if (propertyName == "LongRetryInterval")
				{
					LongRetryInterval_EmitSingletonXml();
				}
			}
		}

		/// <summary>
		/// Writes only when the value was explicitly changed. The flag is never cleared, so a value
		/// changed and later set back to its default, say 1, is still written as Concurrency="1".
		/// </summary>
		private void Concurrency_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameConcurrency = XName.Get("Concurrency");

				if (_isConcurrencyExplicitlySet)
				{
					// Invariant culture keeps the text independent of the machine's locale, for
					// example a negative number always uses an ASCII minus sign.
					xnode.SetAttributeValue(xNameConcurrency, Concurrency.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		private void ExecutionPriorityOrder_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameExecutionPriorityOrder = XName.Get("ExecutionPriorityOrder");

				if (_isExecutionPriorityOrderExplicitlySet)
				{
					// Enum ToString gives the member name, such as OldestFirst, which
					// ParseAttribute reads back case-insensitively.
					xnode.SetAttributeValue(xNameExecutionPriorityOrder, ExecutionPriorityOrder.ToString());
				}
			}
		}

		private void Retry_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameRetry = XName.Get("Retry");

				if (_isRetryExplicitlySet)
				{
					xnode.SetAttributeValue(xNameRetry, Retry.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		private void Timeout_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameTimeout = XName.Get("Timeout");

				if (_isTimeoutExplicitlySet)
				{
					// XmlConvert writes an xs:duration, so 90 seconds becomes PT1M30S, the same
					// form ParseAttribute reads with XmlConvert.ToTimeSpan.
					xnode.SetAttributeValue(xNameTimeout, XmlConvert.ToString(Timeout));
				}
			}
		}

		/// <summary>
		/// Same explicit-flag and duration handling as Timeout_EmitSingletonXml.
		/// </summary>
		private void Delay_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameDelay = XName.Get("Delay");

				if (_isDelayExplicitlySet)
				{
					xnode.SetAttributeValue(xNameDelay, XmlConvert.ToString(Delay));
				}
			}
		}

		private void LongRetry_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameLongRetry = XName.Get("LongRetry");

				if (_isLongRetryExplicitlySet)
				{
					xnode.SetAttributeValue(xNameLongRetry, LongRetry.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		private void LongRetryInterval_EmitSingletonXml()
		{
			var xnode = XmlMapping.GetXObject() as XElement;
			
			if (xnode != null)
			{
				XName xNameLongRetryInterval = XName.Get("LongRetryInterval");

				if (_isLongRetryIntervalExplicitlySet)
				{
					xnode.SetAttributeValue(xNameLongRetryInterval, XmlConvert.ToString(LongRetryInterval));
				}
			}
		}
		
		/// <summary>
		/// Only the four non-zero defaults are assigned; the three TimeSpan fields keep their zero
		/// initial value. These literals must stay equal to the DefaultValue properties, because
		/// JSON and Biml output omit any value equal to those.
		/// </summary>
		private void InitializeAstNode()
		{
			_concurrency = 1;
			_executionPriorityOrder = AdfExecutionPriorityOrder.OldestFirst;
			_retry = 3;
			_longRetry = 1;
		}

		/// <summary>
		/// When mapped under its parent's Policy property the node is written as a Policy element;
		/// any other mapping takes the base name.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			if (XmlMapping.PropertyName == "Policy")
			{
				return "Policy";
			}

			return base.GetSchemaLocalName();
		}

		#endregion

		#region Duplication and Validation/Cloning

		/// <summary>
		/// The only boundary reported is this node's own ScopeBoundary.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>
       		{
				ScopeBoundary,
       		};
		}

		/// <summary>
		/// The parameterless and mapping-only overloads keep the current parent; every overload
		/// ends in Duplicate(parentItem, duplicateMapping).
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
 			return Duplicate(ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			// A fresh mapping starts each independent duplication.
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// After this call the mapping must hold an entry for this node; the dictionary indexer
			// below throws KeyNotFoundException otherwise.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			// The mapped target, not a new object, receives the copied values, and the same target
			// is returned.
			DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// IsAssignableFrom accepts subclasses of this type as targets; null or any other type
			// is rejected with ArgumentException.
			if(targetItem == null || !typeof(AstAdfActivityPolicyNode).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			AstAdfActivityPolicyNode typedTargetItem = (AstAdfActivityPolicyNode)targetItem;
			// Assigned through the target's setters, so its read-only state and explicit-set rules
			// apply; values equal to the target's current ones are not marked explicit.
			typedTargetItem.Concurrency = Concurrency;
			typedTargetItem.ExecutionPriorityOrder = ExecutionPriorityOrder;
			typedTargetItem.Retry = Retry;
			typedTargetItem.Timeout = Timeout;
			typedTargetItem.Delay = Delay;
			typedTargetItem.LongRetry = LongRetry;
			typedTargetItem.LongRetryInterval = LongRetryInterval;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk carries only constructor defaults plus the XML property and element names;
			// no policy value is copied here.
			return new AstAdfActivityPolicyNode(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
		}

		#endregion

		#region Miscellaneous
		
		/// <summary>
		/// After the base members, each policy value is appended only when it differs from its
		/// static default or includeDefaultValues is set. Integers are written bare, the enum and
		/// TimeSpans as quoted strings; Retry 5 with camelCaseNames and no leading comma yields
		/// "retry": 5.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			if ((Concurrency != AstAdfActivityPolicyNode.ConcurrencyDefaultValue) || includeDefaultValues)
			{
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "concurrency" : "Concurrency"), Concurrency.ToString(CultureInfo.InvariantCulture));
				// Passed by ref, so once anything is written every later entry, here or in the
				// caller, starts with a comma.
				includeLeadingComma = true;
			}
			
			if ((ExecutionPriorityOrder != AstAdfActivityPolicyNode.ExecutionPriorityOrderDefaultValue) || includeDefaultValues)
			{
				// Only the enum name passes through JsonEscape; the duration strings below are
				// quoted as produced.
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "executionPriorityOrder" : "ExecutionPriorityOrder"), ("\"" + ExecutionPriorityOrder.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}
			
			if ((Retry != AstAdfActivityPolicyNode.RetryDefaultValue) || includeDefaultValues)
			{
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "retry" : "Retry"), Retry.ToString(CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
			
			if ((Timeout != AstAdfActivityPolicyNode.TimeoutDefaultValue) || includeDefaultValues)
			{
				// A zero TimeSpan is skipped unless defaults are requested, in which case it
				// appears as "PT0S".
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "timeout" : "Timeout"), ("\"" + XmlConvert.ToString(Timeout) + "\""));
				includeLeadingComma = true;
			}
			
			if ((Delay != AstAdfActivityPolicyNode.DelayDefaultValue) || includeDefaultValues)
			{
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "delay" : "Delay"), ("\"" + XmlConvert.ToString(Delay) + "\""));
				includeLeadingComma = true;
			}
			
			if ((LongRetry != AstAdfActivityPolicyNode.LongRetryDefaultValue) || includeDefaultValues)
			{
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "longRetry" : "LongRetry"), LongRetry.ToString(CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
			
			if ((LongRetryInterval != AstAdfActivityPolicyNode.LongRetryIntervalDefaultValue) || includeDefaultValues)
			{
				builder.AppendFormat(CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "longRetryInterval" : "LongRetryInterval"), ("\"" + XmlConvert.ToString(LongRetryInterval) + "\""));
				includeLeadingComma = true;
			}
		}

		/// <summary>
		/// Single-segment paths matching a policy property name exactly resolve to that
		/// PropertyInfo; any path containing a slash, or any other name, is resolved by AstNode's
		/// static version.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Concurrency")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("Concurrency");
				}				if (input == "ExecutionPriorityOrder")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("ExecutionPriorityOrder");
				}				if (input == "Retry")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("Retry");
				}				if (input == "Timeout")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("Timeout");
				}				if (input == "Delay")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("Delay");
				}				if (input == "LongRetry")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("LongRetry");
				}				if (input == "LongRetryInterval")
				{
					return typeof(AstAdfActivityPolicyNode).GetProperty("LongRetryInterval");
				}			}

			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
		/// This type reports no parent properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			return new List<PropertyInfo>();
		}

		/// <summary>
		/// Null or a value of another type compares unequal; otherwise the typed overload decides.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			var item = value as AstAdfActivityPolicyNode;
			return item != null && StructureEquals(item);
		}

		/// <summary>
		/// Compares values only, not the explicit-set flags or write counters, so a node whose
		/// Retry went 3 to 5 and back to 3 equals a fresh node.
		/// </summary>
		private bool StructureEquals(AstAdfActivityPolicyNode value)
		{
			// Base members are checked first, so a base difference returns before any policy value
			// is read.
			if(!base.StructureEquals(value))
			{
				return false;
			}

			if(Concurrency != value.Concurrency)
			{
				return false;
			}
			if(ExecutionPriorityOrder != value.ExecutionPriorityOrder)
			{
				return false;
			}
			if(Retry != value.Retry)
			{
				return false;
			}
			if(Timeout != value.Timeout)
			{
				return false;
			}
			if(Delay != value.Delay)
			{
				return false;
			}
			if(LongRetry != value.LongRetry)
			{
				return false;
			}
			if(LongRetryInterval != value.LongRetryInterval)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Static so callers can get the name without an instance; the instance override returns
		/// the same text.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "AdfPolicy";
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
				
		#endregion
		
		#region Parsing

		/// <summary>
		/// Each recognised attribute is parsed into its property through the setter, annotated with
		/// this node and with the property name, and then returns without reaching the base;
		/// unrecognised names fall through to the base parser.
		/// </summary>
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			if (attribute.Name == "Concurrency")
			{
				int outValue;
				// Text that is not an integer leaves Concurrency unchanged and raises no error;
				// this int.TryParse overload uses the current culture.
				if (int.TryParse(attribute.Value, out outValue))
				{
					Concurrency = outValue;
				}
				
				// Annotations are added whether or not parsing succeeded, so the attribute maps
				// back to this node and property even when its value was rejected.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Concurrency");

				return;
			}
			if (attribute.Name == "Delay")
			{
				// Duration text such as PT30S becomes 30 seconds; malformed text throws inside
				// XmlConvert and is swallowed, keeping the previous Delay.
				try {
					Delay = XmlConvert.ToTimeSpan(attribute.Value);
				}
				catch(Exception)
				{
				}
						
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Delay");

				return;
			}
			if (attribute.Name == "ExecutionPriorityOrder")
			{
				try
				{
					// Matching is case-insensitive, so oldestfirst parses to OldestFirst; an
					// unknown name throws and is swallowed, keeping the current value.
					ExecutionPriorityOrder = (AdfExecutionPriorityOrder)(Enum.Parse(typeof(AdfExecutionPriorityOrder), attribute.Value, true));
				}
				catch(Exception)
				{
				}
				
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("ExecutionPriorityOrder");

				return;
			}
			if (attribute.Name == "LongRetry")
			{
				int outValue;
				if (int.TryParse(attribute.Value, out outValue))
				{
					LongRetry = outValue;
				}
				
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("LongRetry");

				return;
			}
			if (attribute.Name == "LongRetryInterval")
			{
				try {
					LongRetryInterval = XmlConvert.ToTimeSpan(attribute.Value);
				}
				catch(Exception)
				{
				}
						
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("LongRetryInterval");

				return;
			}
			if (attribute.Name == "Retry")
			{
				int outValue;
				if (int.TryParse(attribute.Value, out outValue))
				{
					Retry = outValue;
				}
				
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Retry");

				return;
			}
			// Same swallow-on-failure duration parsing as Delay and LongRetryInterval.
			if (attribute.Name == "Timeout")
			{
				try {
					Timeout = XmlConvert.ToTimeSpan(attribute.Value);
				}
				catch(Exception)
				{
				}
						
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Timeout");

				return;
			}
			
			base.ParseAttribute(attribute, context);
		}
		#endregion

		#region Default Values and Static Defaults

		/// <summary>
		/// These static defaults serve GetJson, GetBimlAttributeFragment and GetDefaultValue;
		/// InitializeAstNode writes the same values into a fresh node.
		/// </summary>
		public static int ConcurrencyDefaultValue
		{
			get
			{
				return 1;
			}
		}

		public static AdfExecutionPriorityOrder ExecutionPriorityOrderDefaultValue
		{
			get
			{
				return AdfExecutionPriorityOrder.OldestFirst;
			}
		}

		public static int RetryDefaultValue
		{
			get
			{
				return 3;
			}
		}

		public static TimeSpan TimeoutDefaultValue
		{
			get
			{
				// new TimeSpan() is zero, which is also the initial value of the Timeout field.
				return new TimeSpan();
			}
		}

		public static TimeSpan DelayDefaultValue
		{
			get
			{
				return new TimeSpan();
			}
		}

		public static int LongRetryDefaultValue
		{
			get
			{
				return 1;
			}
		}

		public static TimeSpan LongRetryIntervalDefaultValue
		{
			get
			{
				return new TimeSpan();
			}
		}

		/// <summary>
		/// Same exact-name dispatch as GetPropertyValue; unknown names go to AstNode's static
		/// defaults.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Concurrency")
			{
				return ConcurrencyDefaultValue;
			}
			if (propertyName == "ExecutionPriorityOrder")
			{
				return ExecutionPriorityOrderDefaultValue;
			}
			if (propertyName == "Retry")
			{
				return RetryDefaultValue;
			}
			if (propertyName == "Timeout")
			{
				return TimeoutDefaultValue;
			}
			if (propertyName == "Delay")
			{
				return DelayDefaultValue;
			}
			if (propertyName == "LongRetry")
			{
				return LongRetryDefaultValue;
			}
			if (propertyName == "LongRetryInterval")
			{
				return LongRetryIntervalDefaultValue;
			}

			return AstNode.GetDefaultValue(propertyName);
		}

		/// <summary>
		/// The result is unboxed with a plain cast, so T must be the stored type:
		/// GetDefaultValue&lt;int&gt;("Retry") gives 3, while GetDefaultValue&lt;long&gt;("Retry")
		/// throws InvalidCastException.
		/// </summary>
		public static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}

		#endregion

		#region Biml Emission

		/// <summary>
		/// Produces one element: the opening tag with non-default attributes, an optional default
		/// namespace declaration, then either a self-closing end or child content one indent deeper
		/// followed by the closing tag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Computed once so the opening and closing tags share the same name, for example
			// Policy under its parent's Policy property.
			string schemaLocalName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaLocalName);

			GetBimlAttributeFragment(builder);

			// The namespace attribute is written only when the caller asks for it; the child
			// fragment call below is not given this flag.
			if(includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}

			// Without child nodes the element closes as a self-closing tag and no closing tag is
			// written.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");

				return;
			}

			builder.AppendLine(">");

			GetBimlChildFragment(builder, indentCount + 1);

			builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}

		/// <summary>
		/// Unlike the XML mapping helpers, this decides by comparing with the static defaults
		/// rather than the explicit-set flags: Retry set from 3 to 5 and back to 3 is omitted here
		/// but still written by Retry_EmitSingletonXml.
		/// </summary>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			
			if ((Concurrency != AstAdfActivityPolicyNode.ConcurrencyDefaultValue))
			{
				builder.Append(" Concurrency=\"{0}\"", Concurrency.ToString(CultureInfo.InvariantCulture).EscapeXmlAttribute());
			}
			
			if ((ExecutionPriorityOrder != AstAdfActivityPolicyNode.ExecutionPriorityOrderDefaultValue))
			{
				builder.Append(" ExecutionPriorityOrder=\"{0}\"", ExecutionPriorityOrder.ToString().EscapeXmlAttribute());
			}
			
			if ((Retry != AstAdfActivityPolicyNode.RetryDefaultValue))
			{
				builder.Append(" Retry=\"{0}\"", Retry.ToString(CultureInfo.InvariantCulture).EscapeXmlAttribute());
			}
			
			if ((Timeout != AstAdfActivityPolicyNode.TimeoutDefaultValue))
			{
				// TimeSpans use the same xs:duration form as the XML mapping, so a two-hour
				// Timeout appears as Timeout="PT2H".
				builder.Append(" Timeout=\"{0}\"", XmlConvert.ToString(Timeout).EscapeXmlAttribute());
			}
			
			if ((Delay != AstAdfActivityPolicyNode.DelayDefaultValue))
			{
				builder.Append(" Delay=\"{0}\"", XmlConvert.ToString(Delay).EscapeXmlAttribute());
			}
			
			if ((LongRetry != AstAdfActivityPolicyNode.LongRetryDefaultValue))
			{
				builder.Append(" LongRetry=\"{0}\"", LongRetry.ToString(CultureInfo.InvariantCulture).EscapeXmlAttribute());
			}
			
			if ((LongRetryInterval != AstAdfActivityPolicyNode.LongRetryIntervalDefaultValue))
			{
				builder.Append(" LongRetryInterval=\"{0}\"", XmlConvert.ToString(LongRetryInterval).EscapeXmlAttribute());
			}
		}

		#endregion
	}
}
