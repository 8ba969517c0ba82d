/*
 * Holds one AST node with six values, the string IsPrimary and SourceName and the ints Offset,
 * Length, Line and Column, and keeps them in step with XML, JSON and Biml text. Values come in
 * from XML attributes through ParseAttribute, or through the copy, merge and duplicate routines.
 * All of these assign through the public setters, so read-only gating, set counting and change
 * notification apply to every write. Values go out to the bound XElement through EmitXmlForAction
 * or EmitXmlForProperty, to JSON through GetJson, and to Biml markup through GetBimlFragment.
 * Validate relies on the per-property set counters, so a value counts as supplied only once a
 * setter has accepted it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model {
    public class PositionType : AstNode {
        #region Fields

        // IsPrimary
        private string _isPrimary;
        /// <summary>
        /// Lets the first accepted assignment notify even when it equals the field's default. On a
        /// new node, Offset = 0 passes the equality check once because this flag is still false; a
        /// second Offset = 0 is dropped.
        /// </summary>
        private bool __isNotFirstSet__isPrimary;
        /// <summary>
        /// Incremented on every write that passes the read-only gate, including same-value and
        /// notification-disabled writes. Validate reads zero as "not supplied", so this counter,
        /// not the stored value, decides the required-property warnings.
        /// </summary>
        private int _countSetIsPrimary;

        // Offset
        private int _offset;
        private bool __isNotFirstSet__offset;
        private int _countSetOffset;

        // Length
        private int _length;
        private bool __isNotFirstSet__length;
        private int _countSetLength;

        // Line
        private int _line;
        private bool __isNotFirstSet__line;
        private int _countSetLine;

        // Column
        private int _column;
        private bool __isNotFirstSet__column;
        private int _countSetColumn;

        // SourceName
        private string _sourceName;
        /// <summary>
        /// Takes the place of a first-set flag for SourceName. It becomes true only when an
        /// assignment actually changes the value. SourceName_EmitSingletonXml writes the attribute
        /// only when it is true.
        /// </summary>
        private bool _isSourceNameExplicitlySet;
        private int _countSetSourceName;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The base receives the parent item. InitializeAstNode has an empty body in this class, so
        /// construction adds nothing beyond the base.
        /// </summary>
        public PositionType(IFrameworkItem parentItem)
            : base(parentItem) {
            InitializeAstNode();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Type name without an instance; the instance FriendlyTypeName override returns the same
        /// string.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "PositionType"; } }
        [Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        [AstXNameBinding("IsPrimary", PropertyRole.None, SchemaType.None)]
        public string IsPrimary {
            get { return _isPrimary; }

            set {
                // Writes go through only when the global override is on or the node is not
                // read-only. A blocked write returns before the counter moves, so Validate can
                // still report the property as missing.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {
                    return;
                }

                // Counted before the equality check, so assigning the current value again still
                // marks the property as supplied.
                _countSetIsPrimary++;

                // With the change infrastructure disabled, the value is stored with no
                // notification, and the first-set flag is left untouched.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    _isPrimary = value;
                }
                else {
                    // Returns only when the value is unchanged and a notifying set has already
                    // happened. Assigning null to a new node's null IsPrimary therefore still
                    // raises one notification.
                    if (!(_isPrimary != value) && __isNotFirstSet__isPrimary) {
                        return;
                    }

                    // The old value is captured before the overwrite, so VulcanOnPropertyChanged
                    // receives both the previous and the new value.
                    __isNotFirstSet__isPrimary = true;
                    var oldValue = _isPrimary;
                    _isPrimary = value;
                    VulcanOnPropertyChanged("IsPrimary", oldValue, _isPrimary);
                    // The secondary notification target is optional; when it is null, only the
                    // VulcanOnPropertyChanged call runs.
                    if (PropertyChangeNotificationTarget != null) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsPrimary"));
                    }
                }
            }
        }

        [AstXNameBinding("Offset", PropertyRole.None, SchemaType.None)]
        public int Offset {
            get { return _offset; }

            set {
                // Same gate, count, equality check and notify sequence as IsPrimary, applied to
                // the int field.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {
                    return;
                }

                _countSetOffset++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    _offset = value;
                }
                else {
                    // An int field starts at 0, so without the first-set flag an explicit first
                    // Offset = 0 would never notify.
                    if (!(_offset != value) && __isNotFirstSet__offset) {
                        return;
                    }

                    __isNotFirstSet__offset = true;
                    var oldValue = _offset;
                    _offset = value;
                    VulcanOnPropertyChanged("Offset", oldValue, _offset);
                    if (PropertyChangeNotificationTarget != null) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Offset"));
                    }
                }
            }
        }

        [AstXNameBinding("Length", PropertyRole.None, SchemaType.None)]
        public int Length {
            get { return _length; }

            set {
                // Length follows the same setter pattern; blocked writes leave _countSetLength at
                // zero.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {
                    return;
                }

                _countSetLength++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    _length = value;
                }
                else {
                    if (!(_length != value) && __isNotFirstSet__length) {
                        return;
                    }

                    __isNotFirstSet__length = true;
                    var oldValue = _length;
                    _length = value;
                    VulcanOnPropertyChanged("Length", oldValue, _length);
                    if (PropertyChangeNotificationTarget != null) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Length"));
                    }
                }
            }
        }

        [AstXNameBinding("Line", PropertyRole.None, SchemaType.None)]
        public int Line {
            get { return _line; }

            set {
                // Line follows the same setter pattern; the counter feeds the Line check in
                // Validate.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {
                    return;
                }

                _countSetLine++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    _line = value;
                }
                else {
                    if (!(_line != value) && __isNotFirstSet__line) {
                        return;
                    }

                    __isNotFirstSet__line = true;
                    var oldValue = _line;
                    _line = value;
                    VulcanOnPropertyChanged("Line", oldValue, _line);
                    if (PropertyChangeNotificationTarget != null) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Line"));
                    }
                }
            }
        }

        [AstXNameBinding("Column", PropertyRole.None, SchemaType.None)]
        public int Column {
            get { return _column; }

            set {
                // Column follows the same setter pattern; the counter feeds the Column check in
                // Validate.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {
                    return;
                }

                _countSetColumn++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    _column = value;
                }
                else {
                    if (!(_column != value) && __isNotFirstSet__column) {
                        return;
                    }

                    __isNotFirstSet__column = true;
                    var oldValue = _column;
                    _column = value;
                    VulcanOnPropertyChanged("Column", oldValue, _column);
                    if (PropertyChangeNotificationTarget != null) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Column"));
                    }
                }
            }
        }

        [AstXNameBinding("SourceName", PropertyRole.None, SchemaType.None)]
        public string SourceName {
            get { return _sourceName; }

            set {
                // SourceName shares the gate and counter but has no first-set flag, so its
                // equality rule differs from the other five setters.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {
                    return;
                }

                _countSetSourceName++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    // Even with notifications off, the explicit flag is raised only on a real
                    // change. Setting null on a new node leaves it false.
                    if (_sourceName != value) { _isSourceNameExplicitlySet = true; }
                    _sourceName = value;
                }
                else {
                    // Without a first-set flag, assigning the current value, null included,
                    // returns at once with no notification and no flag change.
                    if (_sourceName == value) {
                        return;
                    }

                    var oldValue = _sourceName;
                    _sourceName = value;
                    // Marked explicit only after a real change, which makes
                    // SourceName_EmitSingletonXml write the attribute.
                    _isSourceNameExplicitlySet = true;
                    VulcanOnPropertyChanged("SourceName", oldValue, _sourceName);
                    if (PropertyChangeNotificationTarget != null) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SourceName"));
                    }
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Int values are returned boxed. A name not listed here falls through to the base
            // lookup.
            switch (propertyName) {
                case "IsPrimary":
                    return IsPrimary;

                case "Offset":
                    return Offset;

                case "Length":
                    return Length;

                case "Line":
                    return Line;

                case "Column":
                    return Column;

                case "SourceName":
                    return SourceName;
            }

            return base.GetPropertyValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // The base copy runs first. A source that is not a PositionType gets only the base
            // copy.
            base.CopyFrom(frameworkItem, unboundReferences);
            var typedItem = frameworkItem as PositionType;
            if (typedItem == null) {
                return;
            }
            //Singleton IsPrimary
            IsPrimary = typedItem.IsPrimary;
            //Singleton Offset
            Offset = typedItem.Offset;
            //Singleton Length
            Length = typedItem.Length;
            //Singleton Line
            Line = typedItem.Line;
            //Singleton Column
            Column = typedItem.Column;
            //Singleton SourceName
            SourceName = typedItem.SourceName;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            var typedItem = frameworkItem as PositionType;
            if (typedItem == null) {
                return;
            }
            // Uses this node's own mapped element, not the source's. When the element is missing,
            // only the values are merged.
            var element = XmlMapping.GetXObject() as XElement;
            //Singleton IsPrimary
            var isPrimaryAttribute = element != null ? element.Attribute(XName.Get("IsPrimary")) : null;
            // Any earlier IFrameworkItem annotation on the attribute is replaced with this node,
            // so the existing attribute maps back to the merge target before the value is taken
            // over.
            if (isPrimaryAttribute != null) {
                isPrimaryAttribute.RemoveAnnotations<IFrameworkItem>();
                isPrimaryAttribute.AddAnnotation(this);
            }

            IsPrimary = typedItem.IsPrimary;
            //Singleton Offset
            var offsetAttribute = element != null ? element.Attribute(XName.Get("Offset")) : null;
            if (offsetAttribute != null) {
                offsetAttribute.RemoveAnnotations<IFrameworkItem>();
                offsetAttribute.AddAnnotation(this);
            }

            Offset = typedItem.Offset;
            //Singleton Length
            var lengthAttribute = element != null ? element.Attribute(XName.Get("Length")) : null;
            if (lengthAttribute != null) {
                lengthAttribute.RemoveAnnotations<IFrameworkItem>();
                lengthAttribute.AddAnnotation(this);
            }

            Length = typedItem.Length;
            //Singleton Line
            var lineAttribute = element != null ? element.Attribute(XName.Get("Line")) : null;
            if (lineAttribute != null) {
                lineAttribute.RemoveAnnotations<IFrameworkItem>();
                lineAttribute.AddAnnotation(this);
            }

            Line = typedItem.Line;
            //Singleton Column
            var columnAttribute = element != null ? element.Attribute(XName.Get("Column")) : null;
            if (columnAttribute != null) {
                columnAttribute.RemoveAnnotations<IFrameworkItem>();
                columnAttribute.AddAnnotation(this);
            }

            Column = typedItem.Column;
            //Singleton SourceName
            var sourceNameAttribute = element != null ? element.Attribute(XName.Get("SourceName")) : null;
            if (sourceNameAttribute != null) {
                sourceNameAttribute.RemoveAnnotations<IFrameworkItem>();
                sourceNameAttribute.AddAnnotation(this);
            }

            SourceName = typedItem.SourceName;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            // The base handles its own properties first; a property name not listed here produces
            // no extra XML work.
            base.EmitXmlForAction(action);
            switch (action.PropertyName) {
                case "IsPrimary":
                    IsPrimary_EmitSingletonXml();
                    break;

                case "Offset":
                    Offset_EmitSingletonXml();
                    break;

                case "Length":
                    Length_EmitSingletonXml();
                    break;

                case "Line":
                    Line_EmitSingletonXml();
                    break;

                case "Column":
                    Column_EmitSingletonXml();
                    break;

                case "SourceName":
                    SourceName_EmitSingletonXml();
                    break;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            // The index argument is not used by these singleton branches; each one rewrites a
            // single attribute.
            base.EmitXmlForProperty(propertyName, index);
            switch (propertyName) {
                case "IsPrimary":
                    IsPrimary_EmitSingletonXml();
                    break;

                case "Offset":
                    Offset_EmitSingletonXml();
                    break;

                case "Length":
                    Length_EmitSingletonXml();
                    break;

                case "Line":
                    Line_EmitSingletonXml();
                    break;

                case "Column":
                    Column_EmitSingletonXml();
                    break;

                case "SourceName":
                    SourceName_EmitSingletonXml();
                    break;
            }
        }

        #endregion

        #region Methods

        private void IsPrimary_EmitSingletonXml() {
            // Does nothing when the node has no mapped XElement.
            var element = XmlMapping.GetXObject() as XElement;
            if (element == null) {
                return;
            }
            // A null IsPrimary removes the attribute, so the element never carries a stale value.
            if (IsPrimary == null) {
                var attribute = element.Attribute(XName.Get("IsPrimary"));
                if (attribute != null) { attribute.Remove(); }

                return;
            }

            var xn = XName.Get("IsPrimary");
            element.SetAttributeValue(xn, IsPrimary == null ? string.Empty : IsPrimary.ToString());
        }

        private void Offset_EmitSingletonXml() {
            var element = XmlMapping.GetXObject() as XElement;
            if (element == null) {
                return;
            }

            var xn = XName.Get("Offset");
            // Int attributes are always written, 0 included. Invariant culture keeps the text
            // independent of the thread's culture.
            element.SetAttributeValue(xn, Offset.ToString(CultureInfo.InvariantCulture));
        }

        private void Length_EmitSingletonXml() {
            var element = XmlMapping.GetXObject() as XElement;
            if (element == null) {
                return;
            }

            var xn = XName.Get("Length");
            // Length is written the same way as Offset, with no skip for 0.
            element.SetAttributeValue(xn, Length.ToString(CultureInfo.InvariantCulture));
        }

        private void Line_EmitSingletonXml() {
            var element = XmlMapping.GetXObject() as XElement;
            if (element == null) {
                return;
            }

            var xn = XName.Get("Line");
            // Line is written unconditionally once an element exists.
            element.SetAttributeValue(xn, Line.ToString(CultureInfo.InvariantCulture));
        }

        private void Column_EmitSingletonXml() {
            var element = XmlMapping.GetXObject() as XElement;
            if (element == null) {
                return;
            }

            var xn = XName.Get("Column");
            // Column is written unconditionally once an element exists.
            element.SetAttributeValue(xn, Column.ToString(CultureInfo.InvariantCulture));
        }

        private void SourceName_EmitSingletonXml() {
            var element = XmlMapping.GetXObject() as XElement;
            if (element == null) {
                return;
            }
            // Like IsPrimary, a null SourceName removes the attribute.
            if (SourceName == null) {
                var attribute = element.Attribute(XName.Get("SourceName"));
                if (attribute != null) { attribute.Remove(); }

                return;
            }

            var xn = XName.Get("SourceName");
            // A non-null value is written only when the explicit flag is set; otherwise any
            // attribute already on the element is left as it is.
            if (_isSourceNameExplicitlySet) {
                element.SetAttributeValue(xn, SourceName == null ? string.Empty : SourceName.ToString());
            }
        }

        private void InitializeAstNode() {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter) {
            // ReSharper disable RedundantBaseQualifier
            base.Validate(validationReporter);
            // ReSharper restore RedundantBaseQualifier
            if (_countSetIsPrimary < 1) {
                // Reports at Warning severity, so a missing value is flagged but does not count as
                // an error. Because the check is count-based, Offset="0" counts as supplied, while
                // an absent or unparsable attribute does not. SourceName has no check here.
                validationReporter.Report(this, "IsPrimary", Severity.Warning, ValidationCode.Required, "Required property 'IsPrimary' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'IsPrimary'.");
            }

            if (_countSetOffset < 1) {
                validationReporter.Report(this, "Offset", Severity.Warning, ValidationCode.Required, "Required property 'Offset' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Offset'.");
            }

            if (_countSetLength < 1) {
                validationReporter.Report(this, "Length", Severity.Warning, ValidationCode.Required, "Required property 'Length' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Length'.");
            }

            if (_countSetLine < 1) {
                validationReporter.Report(this, "Line", Severity.Warning, ValidationCode.Required, "Required property 'Line' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Line'.");
            }

            if (_countSetColumn < 1) {
                validationReporter.Report(this, "Column", Severity.Warning, ValidationCode.Required, "Required property 'Column' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Column'.");
            }
        }

        public override string GetSchemaLocalName() {
            // The element is named "Position" only when the node sits under the Positions property
            // of an ElementType or an Entry. Any other placement falls back to the base name.
            if (ParentItem is ElementType && XmlMapping.PropertyName == "Positions") {
                return "Position";
            }

            if (ParentItem is Entry && XmlMapping.PropertyName == "Positions") {
                return "Position";
            }

            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // Binding lookups for this node are scoped to its own ScopeBoundary alone.
            var collection = new List<IScopeBoundary>();
            collection.Add(ScopeBoundary);
            return collection;
        }

        public override IFrameworkItem Duplicate() {
            // Every Duplicate overload funnels into the four-argument form. The parent defaults to
            // ParentItem and the mapping to a new dictionary.
            return Duplicate(ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {

            // SymbolTable fills duplicateMapping. The indexer below requires an entry for this
            // node and throws KeyNotFoundException if there is none.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // Base state is copied first; the type check that follows accepts PositionType and any
            // subclass.
            base.DuplicateInto(targetItem, duplicateMapping);

            // ReSharper disable SuspiciousTypeConversion.Global
            if (targetItem == null || !typeof(PositionType).IsAssignableFrom(targetItem.GetType())) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var typedItem = (PositionType)targetItem;

            // Values go through the target's setters, so its counters, read-only gate and
            // notifications apply to the copy.
            typedItem.IsPrimary = IsPrimary;
            typedItem.Offset = Offset;
            typedItem.Length = Length;
            typedItem.Line = Line;
            typedItem.Column = Column;
            typedItem.SourceName = SourceName;
            // ReSharper restore SuspiciousTypeConversion.Global
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Creates an empty node under the given parent, carrying only XmlMapping.PropertyName,
            // so GetSchemaLocalName resolves the same element name. No property values are copied.
            return new PositionType(parentItem) {
                                                           XmlMapping = { 
                                                               PropertyName = XmlMapping.PropertyName

                                                           }
                                                       };
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Strings are skipped when null unless includeNullValues is set. When written, they
            // are quoted and passed through JsonEscape, and null prints as a bare null.
            if (IsPrimary != null || includeNullValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isPrimary" : "IsPrimary", IsPrimary == null ? "null" : ("\"" + IsPrimary.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }

            // Ints are skipped when 0 unless includeDefaultValues is set. 0 matches the default
            // properties further down.
            if (Offset != 0 || includeDefaultValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "offset" : "Offset", Offset.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (Length != 0 || includeDefaultValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "length" : "Length", Length.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (Line != 0 || includeDefaultValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "line" : "Line", Line.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (Column != 0 || includeDefaultValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "column" : "Column", Column.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (SourceName != null || includeNullValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sourceName" : "SourceName", SourceName == null ? "null" : ("\"" + SourceName.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only a bare name without "/" is matched against the six properties. Paths and
            // unknown names go to the AstNode version.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0) {
                switch (input) {
                    case "IsPrimary":
                        return typeof(PositionType).GetProperty("IsPrimary");                    
                    case "Offset":
                        return typeof(PositionType).GetProperty("Offset");                    
                    case "Length":
                        return typeof(PositionType).GetProperty("Length");                    
                    case "Line":
                        return typeof(PositionType).GetProperty("Line");                    
                    case "Column":
                        return typeof(PositionType).GetProperty("Column");                    
                    case "SourceName":
                        return typeof(PositionType).GetProperty("SourceName");
                }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // The two properties that can hold this node as a child; these are the same pair
            // GetSchemaLocalName tests.
            var list = new List<PropertyInfo>();
            list.Add(typeof(ElementType).GetProperty("Positions"));            
            list.Add(typeof(Entry).GetProperty("Positions"));
            return list;
        }

        #endregion

        public override bool StructureEquals(object value) {
            // Anything that is not a PositionType, null included, is unequal. Otherwise the typed
            // overload does the comparison.
            var typedValue = value as PositionType;
            return typedValue != null && StructureEquals(typedValue);
        }

        private bool StructureEquals(PositionType value) {
            // Compares the base structure, then each value with object.Equals, so ints compare by
            // value and strings by ordinal, case-sensitive content. Set counters, flags and XML
            // annotations are not compared.
            if (!base.StructureEquals(value)) {
                return false;
            }
            if (!Equals(IsPrimary, value.IsPrimary)) {
                return false;
            }

            if (!Equals(Offset, value.Offset)) {
                return false;
            }
            if (!Equals(Length, value.Length)) {
                return false;
            }
            if (!Equals(Line, value.Line)) {
                return false;
            }
            if (!Equals(Column, value.Column)) {
                return false;
            }
            if (!Equals(SourceName, value.SourceName)) {
                return false;
            }
            return true;
        }

        #region XmlParser

        protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
            // Each known attribute is handled here and returns, so base.ParseAttribute sees only
            // the rest.
            if (attribute.Name == "Column") {
                int val;
                // A value int.TryParse rejects, such as Column="abc", leaves the value and counter
                // untouched, so Validate warns. The attribute is still annotated.
                if (int.TryParse(attribute.Value, out val)) {
                    Column = val;
                }
                // Annotating with both the node and the property name links the XML attribute back
                // to its owner and property.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Column");
                return;
            }

            if (attribute.Name == "IsPrimary") {
                // String attributes are taken verbatim, so an empty attribute gives an empty
                // string, not null.
                IsPrimary = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("IsPrimary");
                return;
            }

            if (attribute.Name == "Length") {
                int val;
                if (int.TryParse(attribute.Value, out val)) {
                    Length = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Length");
                return;
            }

            if (attribute.Name == "Line") {
                int val;
                if (int.TryParse(attribute.Value, out val)) {
                    Line = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Line");
                return;
            }

            if (attribute.Name == "Offset") {
                int val;
                if (int.TryParse(attribute.Value, out val)) {
                    Offset = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Offset");
                return;
            }

            if (attribute.Name == "SourceName") {
                // SourceName from XML goes through the setter, so a non-empty value raises the
                // explicit flag and later XML emits rewrite it.
                SourceName = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("SourceName");
                return;
            }

            base.ParseAttribute(attribute, context);
        }
        #endregion

        #region Defaults

        /// <summary>
        /// These defaults match the fields' initial values and the null and 0 thresholds GetJson
        /// uses when omitting members.
        /// </summary>
        public static string IsPrimaryDefaultValue { get { return null; } }

        public static int OffsetDefaultValue { get { return 0; } }

        public static int LengthDefaultValue { get { return 0; } }

        public static int LineDefaultValue { get { return 0; } }

        public static int ColumnDefaultValue { get { return 0; } }

        public static string SourceNameDefaultValue { get { return null; } }

        /// <summary>
        /// Returns boxed values; unknown names go to AstNode.GetDefaultValue.
        /// </summary>
        public static object GetDefaultValue(string propertyName) { 
            switch(propertyName){ 
                case "IsPrimary":
                    return IsPrimaryDefaultValue;

                case "Offset":
                    return OffsetDefaultValue;

                case "Length":
                    return LengthDefaultValue;

                case "Line":
                    return LineDefaultValue;

                case "Column":
                    return ColumnDefaultValue;

                case "SourceName":
                    return SourceNameDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName) { 
            // This is an unboxing cast, so T must match exactly. GetDefaultValue<long>("Offset")
            // throws InvalidCastException because the box holds an int.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion Defaults



        #region Biml XML Serialization

        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // The element name comes from GetSchemaLocalName, so a node under Positions is written
            // as Position.
            string xn = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", xn);
            GetBimlAttributeFragment(builder);
            // The namespace is written only when the caller asks for it, normally on the outermost
            // element.
            if(includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }

            // With no child nodes the element self-closes; otherwise children are written one
            // indent level deeper, followed by a matching closing tag.
            if(!HasAnyBimlChildNodes()) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", xn);
        }

        public override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
            base.GetBimlAttributeFragment(builder);

            // A null IsPrimary is written as an empty attribute, whereas
            // IsPrimary_EmitSingletonXml removes it. ParseAttribute reads that empty text back as
            // an empty string.
            builder.Append(" IsPrimary=\"{0}\"", UnencodedXml.EscapeXmlAttribute(IsPrimary == null ? string.Empty : IsPrimary.ToString()));
            // Int attributes are always written, even at 0, using invariant culture.
            builder.Append(" Offset=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Offset.ToString(CultureInfo.InvariantCulture)));
            builder.Append(" Length=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Length.ToString(CultureInfo.InvariantCulture)));
            builder.Append(" Line=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Line.ToString(CultureInfo.InvariantCulture)));
            builder.Append(" Column=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Column.ToString(CultureInfo.InvariantCulture)));
            // SourceName is left out entirely when null; values that are written are XML-escaped.
            if (SourceName != null) {
                builder.Append(" SourceName=\"{0}\"", UnencodedXml.EscapeXmlAttribute(SourceName == null ? string.Empty : SourceName.ToString()));
            }
        }
        #endregion Biml XML Serialization

    }
}
