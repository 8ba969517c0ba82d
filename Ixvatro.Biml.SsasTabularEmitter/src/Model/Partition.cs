/*
 * Defines the Partition node of the tabular model tree. It holds one optional child
 * PartitionSource and a set of scalar settings whose defaults are seeded at construction. Every
 * property setter follows the same sequence: a read-only gate, then a fast path when change events
 * are disabled, then a change-only path that raises notifications. The same default values appear
 * in four places: InitializeAstNode, the *DefaultValue statics, the JSON writer and the Biml
 * attribute writer. Duplication goes through a shared source-to-duplicate dictionary before
 * DuplicateInto copies values, and copying or merging always throws.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Text;
    using Ixvatro.Biml.EditorModel;
    using Ixvatro.Biml.Error;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Engine.Parsing;
    using Ixvatro.Utility.Collections;
    using System.Linq;
    using System.Xml;
    using System.Globalization;
    using Utility.Common;
    using Utility.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using Utility.Xml;
    using PropertyInfo = System.Reflection.PropertyInfo;
    
    #pragma warning disable 0219

    /// <summary>
    /// A named model item whose only child node is Source; every other member is a scalar value
    /// written either as a Biml attribute or as a JSON field.
    /// </summary>
    public class Partition : NamedItem
    {
        /// <summary>
        /// The parent is handed to the base class before the defaults are seeded. InitializeAstNode
        /// writes the backing fields directly, so construction raises no change events and leaves
        /// every explicit-set flag false.
        /// </summary>
        public Partition(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// Holds "ready" after construction; see InitializeAstNode.
        /// </summary>
        private string _state;
        /// <summary>
        /// Becomes true only when a set actually changes the value. Setting the current value again
        /// leaves it false.
        /// </summary>
        private bool _isStateExplicitlySet;
        /// <summary>
        /// Counts every accepted set, including sets that repeat the current value. Sets blocked by
        /// the read-only gate are not counted.
        /// </summary>
        private int _countSetState;
        [AstXNameBinding("State", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public string State
        {
            get { return _state; }
            set
            {
                // When the node is read-only and the global override is off, the write is dropped
                // silently and nothing is counted or raised.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    _countSetState++;
                    // Fast path used while change events are globally disabled: the value is
                    // stored and a change is still flagged, but no events are raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_state != value)
                            _isStateExplicitlySet = true;

                        _state = value;
                        return;
                    }

                    // An equal value raises nothing. For example, setting "ready" on a new
                    // partition increments the counter to 1 but leaves the flag false and fires no
                    // event.
                    if (_state != value)
                    {
                        var oldValue = _state;
                        _state = value;
                        _isStateExplicitlySet = true;
                        // The base change hook runs before the singleton notification target is
                        // told, and it receives both the old and the new value.
                        VulcanOnPropertyChanged(@"State", oldValue, _state);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"State"));
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the scalar properties, Source keeps no explicit-set flag and no set counter.
        /// </summary>
        private PartitionSource _source;
        [AstXNameBinding("Source", PropertyRole.PropertyElement, SchemaType.Xml)]
        public PartitionSource Source
        {
            get { return _source; }
            set
            {
                // Source uses the same read-only gate as the scalar setters.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // On this fast path the new child's XmlMapping.PropertyName is left untouched.
                    // Only the notifying path below stamps it.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _source = value;
                        return;
                    }

                    // Compares by reference, so assigning a different but structurally equal
                    // source still counts as a change.
                    if (_source != value)
                    {
                        var oldValue = _source;
                        _source = value;
                        // Records which parent property holds the child, so the child knows it
                        // sits under "Source". A null value skips this step.
                        if (_source != null) _source.XmlMapping.PropertyName = @"Source";
                        VulcanOnPropertyChanged(@"Source", oldValue, _source);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Source"));
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to "default" (see InitializeAstNode); the serializers omit it at that value.
        /// </summary>
        private string _dataView;
        private bool _isDataViewExplicitlySet;
        private int _countSetDataView;
        [AstXNameBinding("DataView", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public string DataView
        {
            get { return _dataView; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // As with State, a set is counted even when the value does not change.
                    _countSetDataView++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_dataView != value)
                            _isDataViewExplicitlySet = true;

                        _dataView = value;
                        return;
                    }

                    if (_dataView != value)
                    {
                        var oldValue = _dataView;
                        _dataView = value;
                        _isDataViewExplicitlySet = true;
                        VulcanOnPropertyChanged(@"DataView", oldValue, _dataView);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"DataView"));
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to null; the serializers treat null as absent, not as a default string.
        /// </summary>
        private string _description;
        private bool _isDescriptionExplicitlySet;
        private int _countSetDescription;
        [AstXNameBinding("Description", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // The same counter, gate and flag sequence as State.
                    _countSetDescription++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_description != value)
                            _isDescriptionExplicitlySet = true;

                        _description = value;
                        return;
                    }

                    if (_description != value)
                    {
                        var oldValue = _description;
                        _description = value;
                        _isDescriptionExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Description", oldValue, _description);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Description"));
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to null, like Description.
        /// </summary>
        private string _errorMessage;
        private bool _isErrorMessageExplicitlySet;
        private int _countSetErrorMessage;
        [AstXNameBinding("ErrorMessage", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // The same counter, gate and flag sequence as State.
                    _countSetErrorMessage++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_errorMessage != value)
                            _isErrorMessageExplicitlySet = true;

                        _errorMessage = value;
                        return;
                    }

                    if (_errorMessage != value)
                    {
                        var oldValue = _errorMessage;
                        _errorMessage = value;
                        _isErrorMessageExplicitlySet = true;
                        VulcanOnPropertyChanged(@"ErrorMessage", oldValue, _errorMessage);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"ErrorMessage"));
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to "default", like DataView.
        /// </summary>
        private string _mode;
        private bool _isModeExplicitlySet;
        private int _countSetMode;
        [AstXNameBinding("Mode", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public string Mode
        {
            get { return _mode; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // The same counter, gate and flag sequence as State.
                    _countSetMode++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_mode != value)
                            _isModeExplicitlySet = true;

                        _mode = value;
                        return;
                    }

                    if (_mode != value)
                    {
                        var oldValue = _mode;
                        _mode = value;
                        _isModeExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Mode", oldValue, _mode);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Mode"));
                    }
                }
            }
        }

        /// <summary>
        /// A value type whose default is default(DateTime). DateTime equality compares ticks only,
        /// so two values that differ only in Kind count as equal here.
        /// </summary>
        private DateTime _refreshedTime;
        private bool _isRefreshedTimeExplicitlySet;
        private int _countSetRefreshedTime;
        [AstXNameBinding("RefreshedTime", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public DateTime RefreshedTime
        {
            get { return _refreshedTime; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // The same counter, gate and flag sequence as State.
                    _countSetRefreshedTime++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_refreshedTime != value)
                            _isRefreshedTimeExplicitlySet = true;

                        _refreshedTime = value;
                        return;
                    }

                    if (_refreshedTime != value)
                    {
                        var oldValue = _refreshedTime;
                        _refreshedTime = value;
                        _isRefreshedTimeExplicitlySet = true;
                        VulcanOnPropertyChanged(@"RefreshedTime", oldValue, _refreshedTime);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"RefreshedTime"));
                    }
                }
            }
        }

        /// <summary>
        /// In Biml XML this value appears as "SourceType", but notifications, GetPropertyValue and
        /// GetDefaultValue all key it by the property name XXXXXSourceTypeXXXXXX.
        /// </summary>
        private string _xXXXXSourceTypeXXXXXX;
        private bool _isXXXXXSourceTypeXXXXXXExplicitlySet;
        private int _countSetXXXXXSourceTypeXXXXXX;
        [AstXNameBinding("SourceType", PropertyRole.PropertyElement, SchemaType.Xsd)]
        public string XXXXXSourceTypeXXXXXX
        {
            get { return _xXXXXSourceTypeXXXXXX; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    // The same counter, gate and flag sequence as State.
                    _countSetXXXXXSourceTypeXXXXXX++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_xXXXXSourceTypeXXXXXX != value)
                            _isXXXXXSourceTypeXXXXXXExplicitlySet = true;

                        _xXXXXSourceTypeXXXXXX = value;
                        return;
                    }

                    if (_xXXXXSourceTypeXXXXXX != value)
                    {
                        var oldValue = _xXXXXSourceTypeXXXXXX;
                        _xXXXXSourceTypeXXXXXX = value;
                        _isXXXXXSourceTypeXXXXXXExplicitlySet = true;
                        // The change event carries the property name, not the XML name
                        // "SourceType".
                        VulcanOnPropertyChanged(@"XXXXXSourceTypeXXXXXX", oldValue, _xXXXXSourceTypeXXXXXX);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"XXXXXSourceTypeXXXXXX"));
                    }
                }
            }
        }

        /// <summary>
        /// Looks properties up by property name, case-sensitively, and passes unmatched names to
        /// the base class. RefreshedTime comes back boxed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == @"State") return State;
            if (propertyName == @"Source") return Source;
            if (propertyName == @"DataView") return DataView;
            if (propertyName == @"Description") return Description;
            if (propertyName == @"ErrorMessage") return ErrorMessage;
            if (propertyName == @"Mode") return Mode;
            if (propertyName == @"RefreshedTime") return RefreshedTime;
            // The XML name "SourceType" does not match here and would fall through to the base
            // class.
            if (propertyName == @"XXXXXSourceTypeXXXXXX") return XXXXXSourceTypeXXXXXX;
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Always throws, whatever arguments are passed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new System.NotImplementedException(@"The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Always throws; merging is not available for this node.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException(@"The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// These literals must match the *DefaultValue statics and the comparisons in GetJson and
        /// GetBimlAttributeFragment. Otherwise a fresh node would serialize values it never had
        /// set.
        /// </summary>
        private void InitializeAstNode()
        {
            _state = @"ready";
            _dataView = @"default";
            _mode = @"default";
            _xXXXXSourceTypeXXXXXX = @"none";
        }

        /// <summary>
        /// Base nodes come first, then Source when it is present. This is the only child this class
        /// adds.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var returnValue= new VulcanCollection<IFrameworkItem>();
            returnValue.AddRange(base.DefinedAstNodes());
            if (_source != null) returnValue.Add(_source);
                return returnValue;
        }

        public override string GetSchemaLocalName()
        {
            // Inside a "Partitions" collection the element is named "Partition". Under any other
            // property name the base class decides.
            if (this.XmlMapping.PropertyName == "Partitions") return "Partition";
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // A fresh one-element list on each call, holding only this node's own scope boundary.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// Duplicates under the current parent with a fresh mapping. All overloads end in the
        /// four-argument version.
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
            // An empty dictionary means no source-to-duplicate pairs are shared with any earlier
            // duplication.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// duplicateMapping[this] must exist after the symbol table call; otherwise the indexer
        /// throws KeyNotFoundException. The duplicate itself is created by that call, not here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Ensure any referenced object which is unbound has a duplication definition.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // Duplicate this.
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            // Returns the same object that DuplicateInto filled.
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base values are copied before the type check, so a wrong target type is only
            // detected after the base copy.
            base.DuplicateInto(targetItem, duplicateMapping);

            // A null target or a non-Partition target throws ArgumentException. A subclass of
            // Partition is accepted.
            if (targetItem == null || !typeof(Partition).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");

            var target = (Partition)targetItem;
            // Values are copied through the target's setters, so its read-only gate, set counters
            // and change notifications all apply.
            target.State = this.State;
            // Three cases. A null source copies null. A mapped source is replaced by its
            // duplicate, which is then filled recursively. An unmapped source is shared by
            // reference between both partitions.
            if (this.Source == null)
            {
                target.Source = null;
            }
            else if (duplicateMapping.ContainsKey(this.Source))
            {
                // The target is pointed at the duplicate before the duplicate is filled. Its
                // XmlMapping.PropertyName is therefore set by the setter before the recursive copy
                // runs.
                target.Source = (PartitionSource)duplicateMapping[this.Source];
                this.Source.DuplicateInto(duplicateMapping[this.Source], duplicateMapping);
            }
            else
            {
                target.Source = this.Source;
            }
            target.DataView = this.DataView;
            target.Description = this.Description;
            target.ErrorMessage = this.ErrorMessage;
            target.Mode = this.Mode;
            target.RefreshedTime = this.RefreshedTime;
            target.XXXXXSourceTypeXXXXXX = this.XXXXXSourceTypeXXXXXX;
            
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the XML property and element names are copied. Every other value keeps the
            // constructor defaults until DuplicateInto runs.
            var husk = new Partition(parentItem);

            husk.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            husk.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;

            return husk;
        }

        /// <summary>
        /// Appends this node's fields after the base fields. includeLeadingComma is threaded
        /// through so each field is prefixed with a comma only when something was already written.
        /// overrideProperties is passed to the base only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Omitted at the default unless includeDefaultValues is set. A null State differs from
            // "ready", so it is written as "State": null even when includeNullValues is false.
            if (State != "ready" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", (State == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(State.ToString()) + "\""));
                includeLeadingComma = true;
            }

            if (this.Source == null)
            {
                // A missing Source is written only when includeNullValues is set.
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // Source becomes a nested object, and its own comma flag starts false. The child
                // receives no overrides. The closing brace is followed by a line break.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                var includeLeadingCommaChild = false;
                this.Source.GetJson(builder, null, ref includeLeadingCommaChild, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            // A null DataView is written as JSON null, because null differs from "default".
            if (DataView != "default" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataView" : "DataView", (DataView == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(DataView.ToString()) + "\""));
                includeLeadingComma = true;
            }
            // Null-valued strings are gated by includeNullValues, not by includeDefaultValues.
            if (Description != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", (Description == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Description.ToString()) + "\""));
                includeLeadingComma = true;
            }
            if (ErrorMessage != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorMessage" : "ErrorMessage", (ErrorMessage == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(ErrorMessage.ToString()) + "\""));
                includeLeadingComma = true;
            }
            if (Mode != "default" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "mode" : "Mode", (Mode == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Mode.ToString()) + "\""));
                includeLeadingComma = true;
            }
            // Written in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) with invariant culture.
            // The time zone and fractional seconds are dropped.
            if (RefreshedTime != default(DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "refreshedTime" : "RefreshedTime", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
                includeLeadingComma = true;
            }
            if (XXXXXSourceTypeXXXXXX != "none" || includeDefaultValues)
            {
                // The JSON key uses the property name, so camel casing yields
                // "xXXXXSourceTypeXXXXXX" rather than "SourceType".
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xXXXXSourceTypeXXXXXX" : "XXXXXSourceTypeXXXXXX", (XXXXXSourceTypeXXXXXX == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(XXXXXSourceTypeXXXXXX.ToString()) + "\""));
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Splits the path at the first "/". With no slash, the input is matched against XML names.
        /// With a slash, "Source/rest" hands "rest" to PartitionSource; for example "Source/A/B"
        /// passes "A/B". Any other input, including a slash path with a different first segment,
        /// goes whole to NamedItem. A null input throws on IndexOf.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            var subPathPosition = input.IndexOf("/", StringComparison.Ordinal);
            if (subPathPosition < 0)
            {
                if (input == "State") return typeof(Partition).GetProperty("State");
                if (input == "Source") return typeof(Partition).GetProperty("Source");
                if (input == "DataView") return typeof(Partition).GetProperty("DataView");
                if (input == "Description") return typeof(Partition).GetProperty("Description");
                if (input == "ErrorMessage") return typeof(Partition).GetProperty("ErrorMessage");
                if (input == "Mode") return typeof(Partition).GetProperty("Mode");
                if (input == "RefreshedTime") return typeof(Partition).GetProperty("RefreshedTime");
                // The XML name "SourceType" resolves to the property XXXXXSourceTypeXXXXXX.
                if (input == "SourceType") return typeof(Partition).GetProperty("XXXXXSourceTypeXXXXXX");
            }
            else
            {
                var subPath = input.Substring(0, subPathPosition);
                var subXpath = input.Substring(subPathPosition + 1);
                if (subPath == "Source") return PartitionSource.GetReflectionInfoFromXmlParsePath(subXpath);
            }
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <summary>
        /// Table.Partitions is the only property listed as able to hold a Partition.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>{typeof(Table).GetProperty("Partitions")};
        }
        public override bool StructureEquals(object value)
        {
            // Null, or any object that is not a Partition, compares unequal.
            var valueAsNode = value as Partition;
            return valueAsNode != null && StructureEquals(valueAsNode);
        }

        private bool StructureEquals(Partition value)
        {
            // Base equality is checked first. After that, string fields compare ordinally and
            // case-sensitively.
            if (!base.StructureEquals(value)) return false;
            if (State != value.State) return false;
            // Sources are first compared by reference. Two nulls, or the same instance, pass at
            // once. If they differ, this side must be non-null and structurally equal to the
            // other.
            if (Source != value.Source)
            {
                if (Source == null || !Source.StructureEquals(value.Source)) return false;
            }
            if (DataView != value.DataView) return false;
            if (Description != value.Description) return false;
            if (ErrorMessage != value.ErrorMessage) return false;
            if (Mode != value.Mode) return false;
            if (RefreshedTime != value.RefreshedTime) return false;
            if (XXXXXSourceTypeXXXXXX != value.XXXXXSourceTypeXXXXXX) return false;
            return true;
        }

        /// <summary>
        /// Static form of the display name, available without an instance.
        /// </summary>
        public new static string FriendlyTypeNameStatic
        {
            get { return "Partition"; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            // The instance property returns the static name, so subclasses that do not override it
            // report "Partition".
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Base references come first, followed by those found under Source when it is present.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (Source != null) returnValue.AddRange(Source.GetAllItemsReferencedByDefinedSuccessors());
            return returnValue;
        }

        /// <summary>
        /// The getters from here down mirror InitializeAstNode and are what GetDefaultValue
        /// returns.
        /// </summary>
        public new static string StateDefaultValue
        {
            get { return "ready"; }
        }

        public new static string DataViewDefaultValue
        {
            get { return "default"; }
        }

        public new static string DescriptionDefaultValue
        {
            get { return null; }
        }

        public new static string ErrorMessageDefaultValue
        {
            get { return null; }
        }

        public new static string ModeDefaultValue
        {
            get { return "default"; }
        }

        public new static DateTime RefreshedTimeDefaultValue
        {
            get { return default(DateTime); }
        }

        public new static string XXXXXSourceTypeXXXXXXDefaultValue
        {
            get { return "none"; }
        }
        
        /// <summary>
        /// Keyed by property name, not XML name. Source is not listed here, so it falls through to
        /// NamedItem.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName == "State") return StateDefaultValue;
            if (propertyName == "DataView") return DataViewDefaultValue;
            if (propertyName == "Description") return DescriptionDefaultValue;
            if (propertyName == "ErrorMessage") return ErrorMessageDefaultValue;
            if (propertyName == "Mode") return ModeDefaultValue;
            if (propertyName == "RefreshedTime") return RefreshedTimeDefaultValue;
            if (propertyName == "XXXXXSourceTypeXXXXXX") return XXXXXSourceTypeXXXXXXDefaultValue;
            return NamedItem.GetDefaultValue(propertyName);
        }

        public static new T GetDefaultValue<T>(string propertyName)
        {
            // Casts the boxed default. A wrong T throws InvalidCastException, and a null default
            // requested as a non-nullable value type throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name depends on XmlMapping, so a partition outside "Partitions" may use
            // a different tag.
            var elementName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            GetBimlAttributeFragment(builder);
            // Only the outermost fragment carries the namespace. Source is always written without
            // it.
            if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            // With no child nodes the element self-closes after its attributes.
            if (!HasAnyBimlChildNodes()) 
            { 
                builder.AppendLine(" />"); 
                return;
            }

            builder.AppendLine(">");
            // Children are indented one level deeper, and the closing tag goes back to the
            // original indent.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Each attribute is omitted at its default. A null State still differs from "ready",
            // so it is written as State="".
            if (State != "ready") builder.Append(" State=\"{0}\"", UnencodedXml.EscapeXmlAttribute(State == null ? String.Empty : State.ToString()));
            if (DataView != "default") builder.Append(" DataView=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DataView == null ? String.Empty : DataView.ToString()));
            if (Description != null) builder.Append(" Description=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Description == null ? String.Empty : Description.ToString()));
            if (ErrorMessage != null) builder.Append(" ErrorMessage=\"{0}\"", UnencodedXml.EscapeXmlAttribute(ErrorMessage == null ? String.Empty : ErrorMessage.ToString()));
            if (Mode != "default") builder.Append(" Mode=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Mode == null ? String.Empty : Mode.ToString()));
            // Uses the same sortable invariant format as the JSON writer, so both forms match.
            if (RefreshedTime != default(DateTime)) builder.Append(" RefreshedTime=\"{0}\"", UnencodedXml.EscapeXmlAttribute(RefreshedTime.ToString("s",CultureInfo.InvariantCulture)));
            // In Biml the attribute name is "SourceType", unlike the JSON key.
            if (XXXXXSourceTypeXXXXXX != "none") builder.Append(" SourceType=\"{0}\"", UnencodedXml.EscapeXmlAttribute(XXXXXSourceTypeXXXXXX == null ? String.Empty : XXXXXSourceTypeXXXXXX.ToString()));
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The result reports whether any child was written: true if the base wrote children or
            // if Source is present.
            var returnValue = base.GetBimlChildFragment(builder, indentCount);
            if (Source != null)
            {
                returnValue = true;
                Source.GetBimlFragment(builder, indentCount, false);
            }
            return returnValue;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Must agree with GetBimlChildFragment. If it returned false while children exist,
            // GetBimlFragment would self-close the element and drop Source.
            return Source != null || base.HasAnyBimlChildNodes();
        }
    }
    #pragma warning restore 0219
}
