using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Online;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Reflection;
using KPI = Ixvatro.Biml.SsasTabularEmitter.Model.KPI;

namespace Ixvatro.Biml.SsasTabularEmitter.Model{
    /// <summary>
    /// A measure element in the tabular model. Each scalar property keeps a set counter and an
    /// explicitly-set flag beside its value, and serialization omits values equal to their defaults
    /// ("unknown" for DataType, "ready" for State, null for the other strings, false for the
    /// flags).
    /// </summary>
    public class Measure : NamedItem
    {
        private  string _dataType;
        /// <summary>
        /// Set true only when an assignment changes the stored value. Assigning the current value
        /// again never sets it, although it does raise the set counter.
        /// </summary>
        private bool _isDataTypeExplicitlySet;
        /// <summary>
        /// Counts every assignment that gets past the read-only check, including ones that leave
        /// the value unchanged, so it can exceed the number of real changes.
        /// </summary>
        private int _countSetDataType = 0;


  private  string _description;
        private bool _isDescriptionExplicitlySet;
        private int _countSetDescription = 0;


  private  string _displayFolder;
        private bool _isDisplayFolderExplicitlySet;
        private int _countSetDisplayFolder = 0;


  private  string _errorMessage;
        private bool _isErrorMessageExplicitlySet;
        private int _countSetErrorMessage = 0;


  private  string _expression;
        private bool _isExpressionExplicitlySet;
        private int _countSetExpression = 0;


  private  string _formatString;
        private bool _isFormatStringExplicitlySet;
        private int _countSetFormatString = 0;


  private  bool _isHidden;
        private bool _isIsHiddenExplicitlySet;
        private int _countSetIsHidden = 0;


  private  bool _isSimpleMeasure;
        private bool _isIsSimpleMeasureExplicitlySet;
        private int _countSetIsSimpleMeasure = 0;


  /// <summary>
  /// Unlike the other properties, the KPI has no set counter and no explicitly-set flag.
  /// </summary>
  private  KPI _kpi;


  private  string _state;
        private bool _isStateExplicitlySet;
        private int _countSetState = 0;


  /// <summary>
  /// Defaults are applied through the fields rather than the setters, so a new instance starts with
  /// every explicitly-set flag false and every counter at zero.
  /// </summary>
  public Measure(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }
        
        [AstXNameBinding("DataType", PropertyRole.None, SchemaType.None, false)]
        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                // A read-only node silently ignores the assignment unless the global override is
                // on. In that case neither the counter nor the flag moves.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetDataType++;
                // With change infrastructure disabled, the value is stored without raising any
                // event, but the explicitly-set flag still tracks real changes.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_dataType != value)
                        _isDataTypeExplicitlySet = true;
                    _dataType = value;
                }
                else
                {
                    // The change event and the singleton notification fire only when the value
                    // actually differs. Assigning the same string again is therefore silent.
                    if (_dataType != value)
                    {
                        var oldValue = _dataType;
                        // The field is updated before the event is raised, so handlers that read
                        // DataType already see the new value.
                        _dataType = value;
                        _isDataTypeExplicitlySet = true;
                        VulcanOnPropertyChanged("DataType", oldValue, _dataType);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataType"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("Description", PropertyRole.None, SchemaType.None, false)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetDescription++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_description != value)
                        _isDescriptionExplicitlySet = true;
                    _description = value;
                }
                else
                {
                    if (_description != value)
                    {
                        var oldValue = _description;
                        _description = value;
                        _isDescriptionExplicitlySet = true;
                        VulcanOnPropertyChanged("Description", oldValue, _description);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("DisplayFolder", PropertyRole.None, SchemaType.None, false)]
        public string DisplayFolder
        {
            get
            {
                return _displayFolder;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetDisplayFolder++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_displayFolder != value)
                        _isDisplayFolderExplicitlySet = true;
                    _displayFolder = value;
                }
                else
                {
                    if (_displayFolder != value)
                    {
                        var oldValue = _displayFolder;
                        _displayFolder = value;
                        _isDisplayFolderExplicitlySet = true;
                        VulcanOnPropertyChanged("DisplayFolder", oldValue, _displayFolder);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DisplayFolder"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("ErrorMessage", PropertyRole.None, SchemaType.None, false)]
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetErrorMessage++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_errorMessage != value)
                        _isErrorMessageExplicitlySet = true;
                    _errorMessage = value;
                }
                else
                {
                    if (_errorMessage != value)
                    {
                        var oldValue = _errorMessage;
                        _errorMessage = value;
                        _isErrorMessageExplicitlySet = true;
                        VulcanOnPropertyChanged("ErrorMessage", oldValue, _errorMessage);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ErrorMessage"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("Expression", PropertyRole.None, SchemaType.None, false)]
        public string Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetExpression++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_expression != value)
                        _isExpressionExplicitlySet = true;
                    _expression = value;
                }
                else
                {
                    if (_expression != value)
                    {
                        var oldValue = _expression;
                        _expression = value;
                        _isExpressionExplicitlySet = true;
                        VulcanOnPropertyChanged("Expression", oldValue, _expression);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Expression"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("FormatString", PropertyRole.None, SchemaType.None, false)]
        public string FormatString
        {
            get
            {
                return _formatString;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetFormatString++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_formatString != value)
                        _isFormatStringExplicitlySet = true;
                    _formatString = value;
                }
                else
                {
                    if (_formatString != value)
                    {
                        var oldValue = _formatString;
                        _formatString = value;
                        _isFormatStringExplicitlySet = true;
                        VulcanOnPropertyChanged("FormatString", oldValue, _formatString);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FormatString"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("IsHidden", PropertyRole.None, SchemaType.None, false)]
        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetIsHidden++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_isHidden != value)
                        _isIsHiddenExplicitlySet = true;
                    _isHidden = value;
                }
                else
                {
                    if (_isHidden != value)
                    {
                        var oldValue = _isHidden;
                        _isHidden = value;
                        _isIsHiddenExplicitlySet = true;
                        VulcanOnPropertyChanged("IsHidden", oldValue, _isHidden);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsHidden"));
                        }
                    }
                }
            }
        }


        [AstXNameBinding("IsSimpleMeasure", PropertyRole.None, SchemaType.None, false)]
        public bool IsSimpleMeasure
        {
            get
            {
                return _isSimpleMeasure;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetIsSimpleMeasure++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_isSimpleMeasure != value)
                        _isIsSimpleMeasureExplicitlySet = true;
                    _isSimpleMeasure = value;
                }
                else
                {
                    if (_isSimpleMeasure != value)
                    {
                        var oldValue = _isSimpleMeasure;
                        _isSimpleMeasure = value;
                        _isIsSimpleMeasureExplicitlySet = true;
                        VulcanOnPropertyChanged("IsSimpleMeasure", oldValue, _isSimpleMeasure);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsSimpleMeasure"));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The KPI is a complete child node, so it is written as a nested element and not as an
        /// attribute.
        /// </summary>
        [AstXNameBinding("Kpi", PropertyRole.None, SchemaType.Complete, false)]
        public KPI Kpi
        {
            get
            {
                return _kpi;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;
                // On this path the mapping's PropertyName is not stamped on the incoming KPI. A
                // KPI assigned while events are disabled keeps whatever property name it already
                // had.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    _kpi = value;
                }
                else
                {
                    // Reference comparison is used here: assigning a different KPI instance with
                    // equal content still counts as a change and raises notifications.
                    if(_kpi != value)
                    {
                    var oldValue = _kpi;
                    _kpi = value;

                    if(_kpi != null)
                    {
                        // The child's XML property name is stamped before the change event, so
                        // handlers and later serialization see the KPI mapped under "Kpi".
                        _kpi.XmlMapping.PropertyName = "Kpi";
                    }
                    
                    VulcanOnPropertyChanged("Kpi", oldValue, _kpi);
                    
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Kpi"));
                    }
                    }
                }
            }
        }


        [AstXNameBinding("State", PropertyRole.None, SchemaType.None, false)]
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;


                _countSetState++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_state != value)
                        _isStateExplicitlySet = true;
                    _state = value;
                }
                else
                {
                    if (_state != value)
                    {
                        var oldValue = _state;
                        _state = value;
                        _isStateExplicitlySet = true;
                        VulcanOnPropertyChanged("State", oldValue, _state);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("State"));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets the value of an explicit structural property of a <c>Measure</c>.
        /// This API is not intended for general use. 
        /// </summary>
        /// <param name="propertyName">The unqualified name of the property.</param>
        /// <returns>The value of the property, if any, else <c>null</c>.  The runtime Type of the result must match that of valid structural XML content.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // The property names here must match the names in the AstXNameBinding attributes. Any
            // name not listed falls through to the NamedItem lookup.
            switch (propertyName)
            {
                case "DataType":
                    return DataType;
                    
                case "Description":
                    return Description;
                    
                case "DisplayFolder":
                    return DisplayFolder;
                    
                case "ErrorMessage":
                    return ErrorMessage;
                    
                case "Expression":
                    return Expression;
                    
                case "FormatString":
                    return FormatString;
                    
                case "IsHidden":
                    return IsHidden;
                    
                case "IsSimpleMeasure":
                    return IsSimpleMeasure;
                    
                case "Kpi":
                    return Kpi;
                    
                case "State":
                    return State;
                    
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Copies the supplied frameworkItem to this object.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="frameworkItem">IFrameworkItem representing the primary node node to be copied from (See also "source").</param>
        /// <param name="unboundReferences">
        /// Provides information on how to handle bindings.
        /// </param>
        /// <exception cref="System.ArgumentException">
        /// <c>frameworkItem</c> is not of an assignable type.
        /// </exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is unsupported for this type. Use Duplicate, which copies through the
            // property setters.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges values of the provided IFrameworkItem with the local instance.
        /// This API is not intended for general use.  
        /// </summary>
        /// <param name="frameworkItem">The secondary value node from which to merge.</param>
        /// <param name="unboundReferences">
        /// Provides information on how to handle bindings.
        /// </param>
        /// <param name="mergeBoundXObjects">
        /// Specifies whether copyable bound child item bindings should be merged into the local instance explictly or preserved as a reference.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is likewise unsupported, and any call throws.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        void InitializeAstNode()
        {
        // These two fields are the only non-null string defaults. They must stay in step with
        // DataTypeDefaultValue, StateDefaultValue and the literal comparisons in GetJson and
        // GetBimlAttributeFragment, or defaults will be emitted or dropped wrongly.
        _dataType = "unknown";


        _state = "ready";


        }

        /// <summary>
        /// Returns explicitly defined AST successor nodes for this object.
        /// </summary>
        /// <returns>Collection of defined AST child nodes.</returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> allDefinedAstNodes = new VulcanCollection<IFrameworkItem>();
            allDefinedAstNodes.AddRange(base.DefinedAstNodes());
            // A null KPI adds no entry, so the collection holds only the base nodes.
            if (_kpi != null) allDefinedAstNodes.Add(_kpi);
            return allDefinedAstNodes;
        }

        /// <summary>
        /// Returns the derived schema type of the XML representation of the object.
        /// </summary>
        /// <returns>The local name of the XML element corresponding to the type of the object.</returns>
        public override string GetSchemaLocalName()
        {
            // The element name is "Measure" only when this item sits in a "Measures" collection.
            // Otherwise the base class decides the name.
            if((XmlMapping.PropertyName != null) && XmlMapping.PropertyName.Equals("Measures"))
            {
                return "Measure";
            }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns XSD-specific scope boundaries of this nodes direct successors.
        /// </summary>
        /// <returns>The enumeration of scope boundary instances. </returns>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Exposes only this node's own scope boundary to binding resolution.
            return new List<IScopeBoundary>
            {
            ScopeBoundary
            };
        }

        /// <summary>
        /// Duplicates this instance as a distinct object.
        /// </summary>
        /// <returns>The duplicated object.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Duplicates this instance as a distinct object.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="duplicateMapping">
        /// A dictionary containing mappings from source items to objects that
        /// have already been duplicated.
        /// </param>
        /// <returns>The duplicated object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicates this instance as a distinct object.
        /// </summary>
        /// <param name="parentItem">
        /// The parent item of the duplicated object.
        /// </param>
        /// <returns>The duplicated object.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Duplicates this instance as a distinct object.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="parentItem">
        /// The parent item of the duplicated object.
        /// </param>
        /// <param name="duplicateMapping">
        /// A dictionary containing mappings from source items to objects that
        /// have already been duplicated.
        /// </param>
        /// <returns>The duplicated object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This fills duplicateMapping so that it holds a target for this item. The lookups
            // below assume that entry exists, or they throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>
        /// Duplicates the contents of this instance as a distinct object into the provided object.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="targetItem">
        /// The object to duplicate into.
        /// </param>
        /// <param name="duplicateMapping">
        /// A dictionary containing mappings from source items to objects that
        /// have already been duplicated.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copies its shared state first. The type check comes after it, so a target
            // of the wrong type may already be partly written when the ArgumentException is
            // thrown.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !(typeof(Measure).IsAssignableFrom(targetItem.GetType()))) throw new ArgumentException("Provided target node is not of the correct type.");

            Measure typedTargetItem = (Measure)targetItem;

            // Assignment goes through the public setters. The target's counters and explicitly-set
            // flags therefore change only where its value differs, and a read-only target ignores
            // the copy.
            typedTargetItem.DataType = DataType;

            typedTargetItem.Description = Description;

            typedTargetItem.DisplayFolder = DisplayFolder;

            typedTargetItem.ErrorMessage = ErrorMessage;

            typedTargetItem.Expression = Expression;

            typedTargetItem.FormatString = FormatString;

            typedTargetItem.IsHidden = IsHidden;

            typedTargetItem.IsSimpleMeasure = IsSimpleMeasure;

            // The KPI is handled in three ways: null stays null, a KPI that already has a mapped
            // duplicate is linked and then filled in, and an unmapped KPI is shared by reference
            // with the source.
            if (Kpi == null)
            {
                typedTargetItem.Kpi = null;
			}
            else if (duplicateMapping.ContainsKey(Kpi))
            {
                // The target is assigned before it is filled, so the duplicate KPI is attached
                // even while its contents are still being copied.
                typedTargetItem.Kpi = (KPI)duplicateMapping[Kpi];
                Kpi.DuplicateInto((KPI)duplicateMapping[Kpi], duplicateMapping);
            }
            else
            {
                typedTargetItem.Kpi = Kpi;
            }

            typedTargetItem.State = State;

        }

        /// <summary>
        /// Duplicates this node without duplicating the 
        /// children of this IFrameworkItem.
        /// </summary>
        /// <param name="parentItem">
        /// The parent item of the duplicated object.
        /// </param>
        /// <returns>The duplicated object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the XML mapping names carry over. Every property keeps the constructor
            // defaults.
            var huskCopy = new Measure(parentItem);
            huskCopy.XmlMapping.PropertyName = XmlMapping.PropertyName;
            huskCopy.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
            return huskCopy;
        }

        /// <summary>
        /// Returns a JSON representation of the object as well as its children.
        /// </summary>
        /// <remarks>The expected output is a string starting with a leading comma, then a sequence of JSON properties serialized of the form:
        /// <code>{
        ///   output += ",\"dataType\": \"string'\"
        /// }</code>
        /// Callers may populate <paramref name="builder"/> however they see fit.
        /// </remarks>
        /// <param name="builder">The current JSON buffer to append output to.</param>
        /// <param name="overrideProperties">A dictionary, keyed by full type name of interest, containing property names and values that should override the current value during the callback.</param>
        /// <param name="includeLeadingComma">Should the operation include a leading comma? This is usually true, except for the first node being serialized.  The value has a <c>ref</c> modifier so that it is possible to manipulate this state directly during the callback.  Default is <c>true</c>.</param>
        /// <param name="includeGuid">should the resulting JSON include the <see name="GUID"/> attribute, if any? Default is <c>false</c>.</param>
        /// <param name="includeScopedName">Should the resulting JSON include the <see name="ScopedName"/> attribute, if any? Default is <c>false</c>.</param>
        /// <param name="camelCaseNames">Should the resulting JSON use lower camel case strings for Ixvatro markup properties instead of Pascal? Default is default of JSON serializer</param>
        /// <param name="includeObjectType">Should the resulting JSON include the <see name="ObjectType"/> attribute, if any? Default is <c>false</c>.</param>
        /// <param name="includeDefaultValues">Should include defaulted values. Caution, this will overwrite value previously set to false. Default is <c>true</c>.</param>
        /// <param name="includeNullValues">Should include null values. Caution, this will overwrite value previously set to false. Default is <c>false</c>.</param>
        /// <param name="includeEmptyCollections">Should include empty collections. Caution, this will overwrite value previously set to false. Default is <c>false</c>.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its properties first and updates includeLeadingComma, so the
            // separator logic below continues that sequence.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Defaults are skipped unless includeDefaultValues is set. Example: DataType "unknown"
            // with includeDefaultValues false writes nothing, while "int" writes ,"DataType":
            // "int".
            if (DataType != "unknown" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataType" : "DataType", DataType == null ?  "null" : "\"" + DataType.ToString().JsonEscape() + "\"");
                // After any property has been written, every later one needs a comma before it.
                // The flag is passed by ref so the caller sees this too.
                includeLeadingComma = true;
            }

            // Null-default strings are governed by includeNullValues and not by
            // includeDefaultValues, so an empty string is still written.
            if (Description != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", Description == null ?  "null" : "\"" + Description.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (DisplayFolder != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "displayFolder" : "DisplayFolder", DisplayFolder == null ?  "null" : "\"" + DisplayFolder.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (ErrorMessage != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorMessage" : "ErrorMessage", ErrorMessage == null ?  "null" : "\"" + ErrorMessage.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (Expression != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "expression" : "Expression", Expression == null ?  "null" : "\"" + Expression.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (FormatString != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "formatString" : "FormatString", FormatString == null ?  "null" : "\"" + FormatString.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (IsHidden != false || includeDefaultValues)
            {
                // Booleans are written as bare lowercase JSON literals (true or false) with no
                // quotes.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isHidden" : "IsHidden", IsHidden.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }

            if (IsSimpleMeasure != false || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isSimpleMeasure" : "IsSimpleMeasure", IsSimpleMeasure.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }

            // With no KPI, the key appears only when includeNullValues is set, and then as a
            // literal null.
            if (Kpi == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? ",":string.Empty, camelCaseNames ? "kpi" : "Kpi");
                    includeLeadingComma = true;
                }
            }
            else 
            {
                // The nested object opens with a literal brace. Its first property must not get a
                // leading comma, so a separate flag starting at false is passed in.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "kpi" : "Kpi");
                var thisIncludeLeadingComma = false;

                // Override properties are not passed down to the KPI, so null goes in their place.
                Kpi.GetJson(builder, null, ref thisIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // AppendLine adds a newline after the closing brace. The JSON stays valid, but the
                // output is not on one line.
                builder.AppendLine(" } ");

                includeLeadingComma = true;
            }

            // A null State is not equal to "ready", so it is always written, as a JSON null.
            if (State != "ready" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", State == null ?  "null" : "\"" + State.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

        }

        /// <summary>
        /// Returns the reflected XML property that is correlated to the XmlParsePath instance.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="input">A '/' delimited string containing the nested property names that resolve the expected XML nodes.</param>
        /// <returns>
        /// CustomAttributeProvider correlated to last the attribute provided in the XML given
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A path without '/' names a property of this type directly. Otherwise the first
            // segment picks the nested property and the rest is resolved by that type.
            int separator = input.IndexOf(@"/", StringComparison.Ordinal);
            if (separator < 0)
            {
                switch(input)
                {
                    case "DataType":
                        return typeof(Measure).GetProperty("DataType");
                        
                    case "Description":
                        return typeof(Measure).GetProperty("Description");
                        
                    case "DisplayFolder":
                        return typeof(Measure).GetProperty("DisplayFolder");
                        
                    case "ErrorMessage":
                        return typeof(Measure).GetProperty("ErrorMessage");
                        
                    case "Expression":
                        return typeof(Measure).GetProperty("Expression");
                        
                    case "FormatString":
                        return typeof(Measure).GetProperty("FormatString");
                        
                    case "IsHidden":
                        return typeof(Measure).GetProperty("IsHidden");
                        
                    case "IsSimpleMeasure":
                        return typeof(Measure).GetProperty("IsSimpleMeasure");
                        
                    case "Kpi":
                        return typeof(Measure).GetProperty("Kpi");
                        
                    case "State":
                        return typeof(Measure).GetProperty("State");
                        
                }

            }
            else
            {
                var nestedProperty = input.Substring(0, separator);
                var pathRemainder = input.Substring(separator + 1);

                switch(nestedProperty)
                {

                    // Only Kpi has nested resolution. Any other first segment falls through to the
                    // NamedItem lookup, with the full path unchanged.
                    case "Kpi":
                        return KPI.GetReflectionInfoFromXmlParsePath(pathRemainder);
                        

                }


            }

            // Also reached when a single name matches none of the cases above.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Returns parent child navigation allowable child XML properties that contain this object.
        /// This API is not intended for general use.
        /// </summary>
        /// <returns>A sequence PropertyInfo which identifies property that return this AST node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // A measure is expected only under a table's Measures collection.
            return new List<PropertyInfo>
            {
                typeof(Table).GetProperty("Measures")
            };
        }

        public override bool StructureEquals(object value)
        {
            // Any value that is not a Measure, null included, compares unequal.
            Measure typedValue = value as Measure;
            if(typedValue == null) return false;
            return StructureEquals(typedValue);
        }


        private bool StructureEquals(Measure value)
        {
            if (!base.StructureEquals(value)) return false;

            if (this.DataType != value.DataType) return false;

            if (Description != value.Description) return false;

            if (DisplayFolder != value.DisplayFolder) return false;

            if (ErrorMessage != value.ErrorMessage) return false;

            if (Expression != value.Expression) return false;

            if (FormatString != value.FormatString) return false;

            if (IsHidden != value.IsHidden) return false;

            if (IsSimpleMeasure != value.IsSimpleMeasure) return false;

            // When the references are equal, including both null, the KPIs count as equal. When
            // this KPI is null but the other is not, the measures are unequal. Otherwise the
            // comparison is by KPI structure.
            if (Kpi != value.Kpi)
            {
                if (Kpi == null) return false;
                if (!Kpi.StructureEquals(value.Kpi)) return false;

            }

            if (State != value.State) return false;

            return true;
        }

        /// <summary>
        /// Returns the human friendly name of the object type.
        /// </summary>
        /// <returns>Human friendly name</returns>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "Measure";
            }
        }

        /// <summary>
        /// Returns the human friendly name of the object type.
        /// </summary>
        /// <returns>Human friendly name</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Gets a sequence of items derived from the provided items.
        /// This API is not intended for general use.
        /// </summary>
        /// <returns>
        /// Tuple instances with the first value being the set of items to serialize and the second
        /// and third values recording the scoped name and expected referenced element types.
        /// </returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var allItemsReferenced = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            allItemsReferenced.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (this.Kpi != null) allItemsReferenced.AddRange(this.Kpi.GetAllItemsReferencedByDefinedSuccessors());

            return allItemsReferenced;
        }

        /// <summary>
        /// Returns the default value of the <c>DataType</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string DataTypeDefaultValue
        {
            get
            {
                return "unknown";
            }
        }
        /// <summary>
        /// Returns the default value of the <c>Description</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string DescriptionDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>DisplayFolder</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string DisplayFolderDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>ErrorMessage</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string ErrorMessageDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>Expression</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string ExpressionDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>FormatString</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string FormatStringDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>IsHidden</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static bool IsHiddenDefaultValue
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>IsSimpleMeasure</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static bool IsSimpleMeasureDefaultValue
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the default value of the <c>State</c> property.
        /// This API is not intended for general use.
        /// </summary>
        public static string StateDefaultValue
        {
            get
            {
                return "ready";
            }
        }

        /// <summary>
        /// Retrieves the default value of a given property.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="propertyName">The qualified name of the property whose default value is requested. Does not support nested properties.</param>
        /// <returns>
        /// The default value of a property.
        /// </returns>
        public static object GetDefaultValue(string propertyName)
        {
            switch(propertyName)
            {

                case "DataType":
                    return Measure.DataTypeDefaultValue;

                case "Description":
                    return Measure.DescriptionDefaultValue;

                case "DisplayFolder":
                    return Measure.DisplayFolderDefaultValue;

                case "ErrorMessage":
                    return Measure.ErrorMessageDefaultValue;

                case "Expression":
                    return Measure.ExpressionDefaultValue;

                case "FormatString":
                    return Measure.FormatStringDefaultValue;

                case "IsHidden":
                    return Measure.IsHiddenDefaultValue;

                case "IsSimpleMeasure":
                    return Measure.IsSimpleMeasureDefaultValue;

                case "State":
                    return Measure.StateDefaultValue;

            }
            // Kpi has no default entry here, so asking for it falls through to NamedItem.
            return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Retrieves the default value of a given property.
        /// This API is not intended for general use.
        /// </summary>
        /// <typeparam name="T">The expected property type</typeparam>
        /// <param name="propertyName">The qualified name of the property whose default value is requested. Does not support nested properties.</param>
        /// <returns>
        /// The default value of a property.
        /// </returns>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // A direct cast: T must match the boxed type exactly. Asking for IsHidden as bool
            // works, while asking for it as int throws InvalidCastException.
            return (T) GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Returns a Biml representation of the object as well as its children.
        /// This API is not intended for general use.
        /// </summary>
        /// <param name="builder">The current Biml buffer to append the output to.</param>
        /// <param name="indentCount">The number of indents to use.</param>
        /// <param name="includeDefaultNamespace">Whether the default Biml namespace should be included as an XML attribute.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var schemaLocalName = GetSchemaLocalName();
            // The element name is computed once and reused for the closing tag, so the opening and
            // closing names always match.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");

            // With no children, the element is self-closed and GetBimlChildFragment is never
            // called.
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
        /// Returns the Biml representation of this instance's attributes.
        /// </summary>
        /// <param name="builder">The string builder to which the Biml is appended.</param>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // Unlike GetJson, the markup output has no option to include defaults. Values equal to
            // the defaults are always omitted.
            if (DataType != "unknown")
            {
                // The null branch writes an empty attribute, so a null DataType is emitted as
                // DataType="" because null differs from "unknown".
                builder.Append(" DataType=\"{0}\"", DataType == null ? string.Empty : DataType.ToString().EscapeXmlAttribute() );
            }

            if (Description != null)
            {
                builder.Append(" Description=\"{0}\"", Description == null ? string.Empty : Description.ToString().EscapeXmlAttribute() );
            }

            if (DisplayFolder != null)
            {
                builder.Append(" DisplayFolder=\"{0}\"", DisplayFolder == null ? string.Empty : DisplayFolder.ToString().EscapeXmlAttribute() );
            }

            if (ErrorMessage != null)
            {
                builder.Append(" ErrorMessage=\"{0}\"", ErrorMessage == null ? string.Empty : ErrorMessage.ToString().EscapeXmlAttribute() );
            }

            if (Expression != null)
            {
                builder.Append(" Expression=\"{0}\"", Expression == null ? string.Empty : Expression.ToString().EscapeXmlAttribute() );
            }

            if (FormatString != null)
            {
                builder.Append(" FormatString=\"{0}\"", FormatString == null ? string.Empty : FormatString.ToString().EscapeXmlAttribute() );
            }

            if (IsHidden != false)
            {
                builder.Append(" IsHidden=\"{0}\"", IsHidden.ToString().ToLowerInvariant());
            }

            if (IsSimpleMeasure != false)
            {
                builder.Append(" IsSimpleMeasure=\"{0}\"", IsSimpleMeasure.ToString().ToLowerInvariant());
            }

            if (State != "ready")
            {
                // As with DataType, a null State is written as an empty attribute.
                builder.Append(" State=\"{0}\"", State == null ? string.Empty : State.ToString().EscapeXmlAttribute() );
            }

        }

        /// <summary>
        /// Returns the Biml representation of this instance's children.
        /// </summary>
        /// <param name="builder">The string builder to which the Biml is appended.</param>
        /// <param name="indentCount">The number of indents to use.</param>
        /// <returns>True if child nodes are found, false if the element can be self-closed.</returns>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var isPopulated = base.GetBimlChildFragment(builder, indentCount);

            if (Kpi != null)
            {
                isPopulated = true;
                // The KPI is written one level deeper and without the namespace attribute, which
                // is added only at the outermost element.
                Kpi.GetBimlFragment(builder, indentCount, false);
            }

            return isPopulated;
        }

        /// <summary>
        /// Determines whether the node has any child nodes.
        /// </summary>
        /// <returns>True if any child, annotation or property nodes exist.</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            // This must agree with GetBimlChildFragment. If it returns false while children exist,
            // they are dropped from the markup.
            return Kpi != null || base.HasAnyBimlChildNodes();
        }
    }   
}
