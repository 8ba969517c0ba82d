/*
 * Holds an activity schedule as an AST node with two values, a Frequency and an integer Interval.
 * Each setter tracks whether its value was ever changed, and GetJson uses that flag to decide
 * whether to write a value equal to its default. The values are read back by property name or XML
 * path, written out as JSON by GetJson and as Biml XML by GetBimlFragment, and duplicated through
 * a chain of Duplicate overloads that ends in the symbol table mapping and DuplicateInto. Copying
 * and merging throw instead of working.
 */
namespace Ixvatro.Biml.AdfEmitter.Model
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Logging;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    #endregion

    public class ActivitySchedule : AstNode
    {
        protected Frequency Frequency_BackingField;
        private bool _isFrequencyExplicitlySet;
        /// <summary>
        /// Counts every accepted assignment to Frequency, including ones that leave the value
        /// unchanged; assignments refused because the node is read-only are not counted.
        /// </summary>
        private int _countSetFrequency;
        protected Int32 Interval_BackingField;
        private bool _isIntervalExplicitlySet;
        private int _countSetInterval;

        public ActivitySchedule(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// Accepts the assignment only when the node is writable or the global read-only override
        /// is on; otherwise the new value is silently dropped. The explicit-set flag turns on only
        /// when the value actually differs, so assigning the current value leaves it false.
        /// </summary>
        [AstXNameBinding("frequency")]
        public Frequency Frequency
        {
            get
            {
                return Frequency_BackingField;
            }
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (!IsAstNodeReadOnly))
                {
                    _countSetFrequency++;
                    // With change events globally disabled, the value and flag are still updated,
                    // but no Frequency change event or notification target call is made.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (Frequency_BackingField != value) IsFrequencyExplicitlySet = true;
                        Frequency_BackingField = value;
                        return;
                    }

                    if (Frequency_BackingField != value)
                    {
                        var oldValue = Frequency_BackingField;
                        Frequency_BackingField = value;
                        IsFrequencyExplicitlySet = true;
                        VulcanOnPropertyChanged("Frequency", oldValue, Frequency_BackingField);
                        // The notification target is optional; it receives a single-property
                        // notice only after the value and flag are already updated.
                        if (PropertyChangeNotificationTarget != null)
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Frequency"));
                    }
                }
            }
        }

        /// <summary>
        /// Once true it is never reset by the shown code, so setting Frequency to another value and
        /// then back to its default keeps the flag true.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsFrequencyExplicitlySet
        {
            get
            {
                return _isFrequencyExplicitlySet;
            }
            protected set
            {
                if (_isFrequencyExplicitlySet != value)
                {
                    var oldValue = _isFrequencyExplicitlySet;
                    _isFrequencyExplicitlySet = value;
                    VulcanOnPropertyChanged("IsFrequencyExplicitlySet", oldValue, _isFrequencyExplicitlySet);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as Frequency. For example, on a new node Interval is 0, so
        /// assigning 0 only increments the counter, while assigning 5 sets the flag and raises a
        /// change from 0 to 5.
        /// </summary>
        [AstXNameBinding("interval")]
        public Int32 Interval
        {
            get
            {
                return Interval_BackingField;
            }
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (!IsAstNodeReadOnly))
                {
                    _countSetInterval++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (Interval_BackingField != value) IsIntervalExplicitlySet = true;
                        Interval_BackingField = value;
                        return;
                    }

                    if (Interval_BackingField != value)
                    {
                        var oldValue = Interval_BackingField;
                        Interval_BackingField = value;
                        IsIntervalExplicitlySet = true;
                        VulcanOnPropertyChanged("Interval", oldValue, Interval_BackingField);
                        if (PropertyChangeNotificationTarget != null)
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Interval"));
                    }
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsIntervalExplicitlySet
        {
            get
            {
                return _isIntervalExplicitlySet;
            }
            protected set
            {
                if (_isIntervalExplicitlySet != value)
                {
                    var oldValue = _isIntervalExplicitlySet;
                    _isIntervalExplicitlySet = value;
                    VulcanOnPropertyChanged("IsIntervalExplicitlySet", oldValue, _isIntervalExplicitlySet);
                }
            }
        }

        #region Overrides of AstNode
        /// <summary>
        /// Resolves only Frequency and Interval here; any other name is passed to the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case ("Frequency"):
                {
                    return Frequency;
                }
                case ("Interval"):
                {
                    return Interval;
                }
                default:
                {
                    return base.GetPropertyValue(propertyName);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is refused outright; use Duplicate to get a copy of this node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// An element reached through the Scheduler property is named scheduler; every other
        /// mapping takes the base class name, so DuplicateHusk must carry the XML mapping over to
        /// keep the same element name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (XmlMapping.PropertyName == "Scheduler") return "scheduler";
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Reports a single scope boundary, this node's own, for reference binding.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>
            {
                ScopeBoundary
            };
        }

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
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// The symbol table call must leave an entry for this node in the mapping; if it does not,
        /// the dictionary indexer throws KeyNotFoundException before any values are copied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(ActivitySchedule).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");

            var t = (ActivitySchedule) targetItem;
            t.Frequency = Frequency;
            t.Interval = Interval;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node under the given parent, copying only the property and element
            // names of the XML mapping.
            return new ActivitySchedule(parentItem) {XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName}};
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A value equal to its default is still written when defaults are requested or the
            // value was explicitly set. For example, an Interval set to 5 and then back to 0 is
            // still written, as "interval": 0.
            if (Frequency != Frequency.Year || includeDefaultValues || _isFrequencyExplicitlySet)
            {
                // Writes the enum name as an escaped JSON string, preceded by a comma when a
                // previous member was written.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "frequency" : "Frequency", "\"" + Frequency.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (Interval != 0 || includeDefaultValues || _isIntervalExplicitlySet)
            {
                // With camelCaseNames and a leading comma, an Interval of 3 produces ,"interval":
                // 3 as an invariant-culture number without quotes.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "interval" : "Interval", Interval.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are matched, and matching is case-sensitive, so
            // "Frequency" or "frequency/x" falls through to AstNode. Input must not be null.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "frequency")
                {
                    return typeof(ActivitySchedule).GetProperty("Frequency");
                }

                if (input == "interval")
                {
                    return typeof(ActivitySchedule).GetProperty("Interval");
                }

            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns an empty list, so this type names no parent properties of its own.
            return new List<System.Reflection.PropertyInfo>();
        }
        #endregion

        #region IAstPropertyStructuralEquals Implementation

        public override bool StructureEquals(object value)
        {
            var aValue = value as ActivitySchedule;
            return aValue != null && StructureEquals(aValue);
        }

        /// <summary>
        /// Compares base structure and both values, but not the explicit-set flags, so an Interval
        /// explicitly set to 0 equals one never set.
        /// </summary>
        private bool StructureEquals(ActivitySchedule value)
        {
            if (!base.StructureEquals(value)) return false;
            if(Frequency != value.Frequency) return false;
            if(Interval != value.Interval) return false;
                        
            return true;
        }

        #endregion

        #region FriendlyTypeName

        public static string FriendlyTypeNameStatic
        {
            get {
                return "ActivitySchedule";
            }
        }// End Property

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }// End Property

        #endregion

        #region Property-level Default Values

        public static Frequency FrequencyDefaultValue
        {
            get
            {
                return Frequency.Year;
            }
        }// End Property

        public static Int32 IntervalDefaultValue
        {
            get
            {
                return 0;
            }
        }// End Property

        /// <summary>
        /// Returns boxed defaults, Frequency.Year and 0; other names are looked up on AstNode.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case ("Frequency"):
                {
                    return ActivitySchedule.FrequencyDefaultValue;
                }
                case ("Interval"):
                {
                    return ActivitySchedule.IntervalDefaultValue;
                }
                default:
                {
                    return Ixvatro.Biml.AdfEmitter.Model.AstNode.GetDefaultValue(propertyName);
                }
            }
        }// End Method

        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes, so T must match the stored type exactly:
            // GetDefaultValue<int>("Interval") works, while GetDefaultValue<long>("Interval")
            // throws InvalidCastException.
            return (T)ActivitySchedule.GetDefaultValue(propertyName);
        }// End Method

        #endregion

        #region Bimlscript Support

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name depends on the XML mapping, so a node under the Scheduler property
            // is written as scheduler.
            string nodeName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", nodeName);
            GetBimlAttributeFragment(builder);
            if(includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // End If

            if(HasAnyBimlChildNodes() == true)
            {
                builder.AppendLine(">");
                // Children are indented one level deeper than this element, and the closing tag
                // returns to this element's indent.
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", nodeName);
            }
            else
            {
                builder.AppendLine(" />");
            } // End If-Else
        }// End Method

        // Virtual function which inheriting classes (including this one)
        // can use to override the base tag attribute output
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Unlike GetJson, attributes are written only when a value differs from its default,
            // whether or not it was explicitly set, so an explicit Year or 0 leaves no attribute.
            if(Frequency != Frequency.Year)
            {
                builder.Append(" frequency=\"{0}\"", Frequency.ToString().EscapeXmlAttribute());
            } // End If

            if(Interval != 0)
            {
                // The number is formatted with the invariant culture so the attribute text does
                // not change with the current culture.
                builder.Append(" interval=\"{0}\"", Interval.ToString(CultureInfo.InvariantCulture).EscapeXmlAttribute());
            } // End If
        } // End Method

        #endregion
    }// End Class
}// End Namespace
