/*
 * Represents one sink of a mapping data flow as a tree node and keeps its properties in step with
 * the XML markup it was read from or is written to. ParseAttribute and ParseChild fill the
 * properties from markup. They queue the InputStreamName for later name binding, which
 * BindReference completes by finding an output stream in scope. Property setters count assignments
 * and raise change events, and EmitXmlForAction and EmitXmlForProperty patch the live XElement one
 * attribute or one collection item at a time. GetBimlFragment and GetJson render the whole node
 * from scratch, CopyFrom, MergeFrom and the Duplicate family move state between nodes, and
 * Validate reports the required Skip flags and a missing stream.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using System.Reflection;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Tuples;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public partial class AstAdfDataflowDatasetSinkNode : AstAdfDataflowDatasetBaseNode
    {
        /// <summary>
        /// Each scalar property has a value field plus bookkeeping fields. For the Allow* flags and
        /// TableAction, the explicit-set flag decides whether the matching emit method writes the
        /// attribute, and the count goes up on every accepted assignment. Validate reads only the
        /// two Skip counters; the Allow* and TableAction counters are incremented the same way but
        /// are not checked there.
        /// </summary>
        private bool _allowInsert;
        private bool _isAllowInsertExplicitlySet;
        private int _countSetAllowInsert;
        private bool _allowDelete;
        private bool _isAllowDeleteExplicitlySet;
        private int _countSetAllowDelete;
        private bool _allowUpsert;
        private bool _isAllowUpsertExplicitlySet;
        private int _countSetAllowUpsert;
        private bool _allowUpdate;
        private bool _isAllowUpdateExplicitlySet;
        private int _countSetAllowUpdate;
        /// <summary>
        /// Left out of markup and JSON output while it equals None, which is also what
        /// TableActionDefaultValue reports. Its explicit-set flag and counter follow the same rules
        /// as those of the Allow* flags.
        /// </summary>
        private AdfDataflowSinkTableAction _tableAction;
        private bool _isTableActionExplicitlySet;
        private int _countSetTableAction;
        /// <summary>
        /// The two script lists and the mapping list are created by InitializeAstNode during
        /// construction, and the methods here count, index and enumerate them without checking for
        /// null.
        /// </summary>
        private VulcanCollection<string> _preSqlScripts;
        private VulcanCollection<string> _postSqlScripts;
        private bool _skipDuplicateInputColumns;
        /// <summary>
        /// Starts false and is set only by an evented assignment, never by the quiet path. It lets
        /// the first evented set raise a change event even when the value is unchanged. It plays no
        /// part in XML emission, because the Skip attributes are written whatever their value.
        /// </summary>
        private bool __isNotFirstSet__skipDuplicateInputColumns;
        private int _countSetSkipDuplicateInputColumns;
        private bool _skipDuplicateOutputColumns;
        private bool __isNotFirstSet__skipDuplicateOutputColumns;
        private int _countSetSkipDuplicateOutputColumns;
        /// <summary>
        /// Holds both FixedMapping and RuleMapping nodes behind their shared base type. Each node
        /// that enters the list is tagged with the ColumnMappings property name, by the
        /// collection-changed handler and also directly by ParseChild and the emit methods.
        /// CopyFrom re-parents the nodes it moves in.
        /// </summary>
        private VulcanCollection<AstAdfDataflowComponentColumnBaseNode> _columnMappings;
        /// <summary>
        /// A reference to a stream defined elsewhere, not an owned child. It is left out of
        /// DefinedAstNodes, compared by identity in StructureEquals, and written as a name in
        /// markup or as a Guid in JSON. Every change goes through the InputStream setter, so the
        /// Reference and Unreference calls on the stream stay paired.
        /// </summary>
        private AstAdfDataflowOutputStreamNode _inputStream;
        
        /// <summary>
        /// The parent goes to the base constructor first. InitializeAstNode then creates the three
        /// collections, so they exist before any parse, copy or setter code can reach them.
        /// </summary>
        public AstAdfDataflowDatasetSinkNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Bound to an optional AllowInsert attribute. The setter has three outcomes. On a
        /// read-only node without the global override it does nothing at all. With change events
        /// disabled it stores quietly. Otherwise it stores and notifies, but only on a real change.
        /// Example with events on: on a fresh node, setting true gives count 1, raises the flag and
        /// fires one event with old false and new true. Setting true again gives count 2 and
        /// nothing else.
        /// </summary>
        [AstXNameBinding(@"AllowInsert", PropertyRole.Default, SchemaType.Attribute, false)]
        public bool AllowInsert
        {
            get { return this._allowInsert; }
            set
            {
                // The global override is tested first. While it is on, even a read-only node
                // accepts the value and goes through the normal counting and notification steps.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // The counter goes up on every accepted assignment, even when the value does
                    // not change. Validate and any other count-based checks therefore see "was
                    // set" rather than "was changed". A read-only node that rejects the assignment
                    // does not count.
                    this._countSetAllowInsert++;
                    // This is the quiet path. It records the value and the explicit-set flag but
                    // raises no change events. Later XML emission still sees the flag, so the
                    // attribute can be written out afterwards.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._allowInsert != value)
                        {
                            // The flag is only raised when the value differs from the current one.
                            // Assigning the default false to a fresh node leaves the flag clear,
                            // so AllowInsert_EmitSingletonXml will not write the attribute.
                            this._isAllowInsertExplicitlySet = true;
                        }
                        this._allowInsert = value;
                        return;
                    }
                    // On the evented path, the explicit-set flag is raised only together with a
                    // real change. Assigning the current value leaves the flag, the field and the
                    // listeners untouched; only the counter above moves.
                    if (this._allowInsert != value)
                    {
                        var old = this._allowInsert;
                        this._allowInsert = value;
                        this._isAllowInsertExplicitlySet = true;
                        // The node's own change event fires before the notification target is
                        // told. Both run with the field already holding the new value and the flag
                        // already raised.
                        this.VulcanOnPropertyChanged(@"AllowInsert", old, this._allowInsert);
                        
                        // The notification target is optional. When it is null, the second
                        // notification is skipped, and the change is still fully recorded on the
                        // node.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"AllowInsert"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the AllowInsert setter rules, with its own counter and flag. The four Allow*
        /// properties share no state, so setting one never changes whether another is emitted.
        /// </summary>
        [AstXNameBinding(@"AllowDelete", PropertyRole.Default, SchemaType.Attribute, false)]
        public bool AllowDelete
        {
            get { return this._allowDelete; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetAllowDelete++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._allowDelete != value)
                        {
                            this._isAllowDeleteExplicitlySet = true;
                        }
                        this._allowDelete = value;
                        return;
                    }
                    if (this._allowDelete != value)
                    {
                        var old = this._allowDelete;
                        this._allowDelete = value;
                        this._isAllowDeleteExplicitlySet = true;
                        this.VulcanOnPropertyChanged(@"AllowDelete", old, this._allowDelete);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"AllowDelete"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the AllowInsert setter rules. Its explicit-set flag decides whether
        /// AllowUpsert_EmitSingletonXml writes the attribute. GetBimlAttributeFragment ignores the
        /// flag and writes the attribute whenever the value is true.
        /// </summary>
        [AstXNameBinding(@"AllowUpsert", PropertyRole.Default, SchemaType.Attribute, false)]
        public bool AllowUpsert
        {
            get { return this._allowUpsert; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetAllowUpsert++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._allowUpsert != value)
                        {
                            this._isAllowUpsertExplicitlySet = true;
                        }
                        this._allowUpsert = value;
                        return;
                    }
                    if (this._allowUpsert != value)
                    {
                        var old = this._allowUpsert;
                        this._allowUpsert = value;
                        this._isAllowUpsertExplicitlySet = true;
                        this.VulcanOnPropertyChanged(@"AllowUpsert", old, this._allowUpsert);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"AllowUpsert"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the AllowInsert setter rules. CopyFrom, MergeFrom and DuplicateInto all assign
        /// through this setter. Copying true onto a fresh node therefore raises the target's flag
        /// and events, while copying false onto a fresh node only increments its counter.
        /// </summary>
        [AstXNameBinding(@"AllowUpdate", PropertyRole.Default, SchemaType.Attribute, false)]
        public bool AllowUpdate
        {
            get { return this._allowUpdate; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetAllowUpdate++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._allowUpdate != value)
                        {
                            this._isAllowUpdateExplicitlySet = true;
                        }
                        this._allowUpdate = value;
                        return;
                    }
                    if (this._allowUpdate != value)
                    {
                        var old = this._allowUpdate;
                        this._allowUpdate = value;
                        this._isAllowUpdateExplicitlySet = true;
                        this.VulcanOnPropertyChanged(@"AllowUpdate", old, this._allowUpdate);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"AllowUpdate"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An enum attribute with the same setter rules as the Allow* flags. Equality is by enum
        /// value, so assigning the member already held changes nothing except the counter.
        /// </summary>
        [AstXNameBinding(@"TableAction", PropertyRole.Default, SchemaType.Attribute, false)]
        public AdfDataflowSinkTableAction TableAction
        {
            get { return this._tableAction; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetTableAction++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._tableAction != value)
                        {
                            this._isTableActionExplicitlySet = true;
                        }
                        this._tableAction = value;
                        return;
                    }
                    if (this._tableAction != value)
                    {
                        var old = this._tableAction;
                        this._tableAction = value;
                        this._isTableActionExplicitlySet = true;
                        this.VulcanOnPropertyChanged(@"TableAction", old, this._tableAction);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"TableAction"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the live list without a setter. Callers change its contents, and the resulting
        /// collection events reach NotifyCollectionPropertyChanged. In markup each entry is a
        /// Script element inside a PreSqlScripts wrapper, as ParseChild and GetBimlChildFragment
        /// show.
        /// </summary>
        [AstXNameBinding(@"Script", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<string> PreSqlScripts
        {
            get { return this._preSqlScripts; }
        }

        /// <summary>
        /// Read, written and merged exactly like PreSqlScripts, but under a PostSqlScripts wrapper.
        /// The two lists are independent, and StructureEquals compares each of them entry by entry,
        /// in order.
        /// </summary>
        [AstXNameBinding(@"Script", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<string> PostSqlScripts
        {
            get { return this._postSqlScripts; }
        }

        /// <summary>
        /// A required attribute. This setter keeps no explicit-set flag. A first-set flag takes
        /// that role for change events, and Validate checks the assignment counter to decide
        /// whether a value was supplied.
        /// </summary>
        [AstXNameBinding(@"SkipDuplicateInputColumns", PropertyRole.Default, SchemaType.Attribute, false)]
        public bool SkipDuplicateInputColumns
        {
            get { return this._skipDuplicateInputColumns; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetSkipDuplicateInputColumns++;
                    // The quiet path skips the first-set bookkeeping. A later evented assignment
                    // of the same value will therefore still notify once.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._skipDuplicateInputColumns = value;
                        return;
                    }
                    // Unlike the Allow* flags, the first assignment raises a change event even
                    // when it keeps the current value. For example, setting false on a fresh node
                    // still notifies, so listeners see the required attribute arrive.
                    if (this._skipDuplicateInputColumns != value || !this.__isNotFirstSet__skipDuplicateInputColumns)
                    {
                        // The first-set flag is raised before the field changes and before any
                        // event runs. A listener that assigns the same value again therefore does
                        // not trigger a second first-set notification.
                        this.__isNotFirstSet__skipDuplicateInputColumns = true;
                        var old = this._skipDuplicateInputColumns;
                        this._skipDuplicateInputColumns = value;
                        this.VulcanOnPropertyChanged(@"SkipDuplicateInputColumns", old, this._skipDuplicateInputColumns);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"SkipDuplicateInputColumns"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the SkipDuplicateInputColumns rules, with its own counter and first-set flag. A
        /// value supplied for one of the two flags does not satisfy Validate for the other.
        /// </summary>
        [AstXNameBinding(@"SkipDuplicateOutputColumns", PropertyRole.Default, SchemaType.Attribute, false)]
        public bool SkipDuplicateOutputColumns
        {
            get { return this._skipDuplicateOutputColumns; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetSkipDuplicateOutputColumns++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._skipDuplicateOutputColumns = value;
                        return;
                    }
                    // Example with events on: on a fresh node, assign false. The value matches,
                    // but the first-set flag is clear, so the event fires with old false and new
                    // false and the flag is raised. A second false then fires nothing and only
                    // increments the counter.
                    if (this._skipDuplicateOutputColumns != value || !this.__isNotFirstSet__skipDuplicateOutputColumns)
                    {
                        this.__isNotFirstSet__skipDuplicateOutputColumns = true;
                        var old = this._skipDuplicateOutputColumns;
                        this._skipDuplicateOutputColumns = value;
                        this.VulcanOnPropertyChanged(@"SkipDuplicateOutputColumns", old, this._skipDuplicateOutputColumns);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"SkipDuplicateOutputColumns"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The two bindings tie the FixedMapping and RuleMapping element names to their node
        /// subtypes. ParseChild, ColumnMappings_EmitCollectionReplaceXml and
        /// GetReflectionInfoFromXmlParsePath each branch on the same two names, so the set of
        /// subtypes is repeated in each of those places.
        /// </summary>
        [AstXNameBinding(@"FixedMapping", PropertyRole.Default, SchemaType.Element, true, SubtypeOverride = typeof(AstAdfDataflowFixedMappingColumnNode))]
        [AstXNameBinding(@"RuleMapping", PropertyRole.Default, SchemaType.Element, true, SubtypeOverride = typeof(AstAdfDataflowRuleMappingColumnNode))]
        public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> ColumnMappings
        {
            get { return this._columnMappings; }
        }

        /// <summary>
        /// Bound as a reference. Markup carries the name in an InputStreamName attribute.
        /// ParseAttribute queues it as a binding, and BindReference later resolves it to an output
        /// stream node found in this node's scope.
        /// </summary>
        [AstXNameBinding(@"InputStreamName", PropertyRole.Reference, SchemaType.Attribute, false)]
        public AstAdfDataflowOutputStreamNode InputStream
        {
            get { return this._inputStream; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // With change events disabled, the reference bookkeeping still runs. Only
                    // VulcanOnPropertyChanged and the notification target are skipped.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The old stream is unreferenced before the field changes, and the new one
                        // is referenced after. This keeps each stream's back-references pointing
                        // at the node that actually holds it. Assigning the same instance does
                        // neither, so the reference is never counted twice.
                        bool referenced = !ReferenceEquals(this._inputStream, value);
                        if (referenced && this._inputStream != null)
                        {
                            this._inputStream.Unreference(this, @"InputStream");
                        }
                        this._inputStream = value;
                        if (referenced && this._inputStream != null)
                        {
                            this._inputStream.Reference(this, @"InputStream");
                        }
                    }
                    else if (!ReferenceEquals(this._inputStream, value))
                    {
                        // Unreference comes before the assignment and Reference after it. The
                        // change event then fires with both streams already in their final
                        // reference state.
                        if (this._inputStream != null)
                        {
                            this._inputStream.Unreference(this, @"InputStream");
                        }
                        // Unreference does not touch the field, so old still holds the previous
                        // stream here. The event below therefore reports the true old and new
                        // values.
                        var old = this._inputStream;
                        this._inputStream = value;
                        if (this._inputStream != null)
                        {
                            this._inputStream.Reference(this, @"InputStream");
                        }
                        this.VulcanOnPropertyChanged(@"InputStream", old, this._inputStream);
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, new PropertyChangedEventArgs(@"InputStream"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current value for a property name, using exact, case-sensitive comparison;
        /// booleans and the enum come back boxed. The name expected is the property name
        /// InputStream, not the markup attribute InputStreamName. Unknown names fall through to the
        /// base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == @"AllowInsert") return this.AllowInsert;
            if (propertyName == @"AllowDelete") return this.AllowDelete;
            if (propertyName == @"AllowUpsert") return this.AllowUpsert;
            if (propertyName == @"AllowUpdate") return this.AllowUpdate;
            if (propertyName == @"TableAction") return this.TableAction;
            if (propertyName == @"PreSqlScripts") return this.PreSqlScripts;
            if (propertyName == @"PostSqlScripts") return this.PostSqlScripts;
            if (propertyName == @"SkipDuplicateInputColumns") return this.SkipDuplicateInputColumns;
            if (propertyName == @"SkipDuplicateOutputColumns") return this.SkipDuplicateOutputColumns;
            if (propertyName == @"ColumnMappings") return this.ColumnMappings;
            if (propertyName == @"InputStream") return this.InputStream;
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Each check is a separate if. Exactly one local handler runs for a known name and none
        /// for an unknown one, and the base class is then called in every case.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {

            if (propertyName == @"PreSqlScripts")
            {
                this._preSqlScripts_CollectionChanged(sender, e);
            }

            if (propertyName == @"PostSqlScripts")
            {
                this._postSqlScripts_CollectionChanged(sender, e);
            }

            if (propertyName == @"ColumnMappings")
            {
                this._columnMappings_CollectionChanged(sender, e);
            }
            // The base class is always notified after the local handlers, including for property
            // names handled here.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Raises this node's collection event and forwards the same event arguments to the
        /// notification target when one exists. Strings carry no XML mapping, so, unlike in the
        /// mapping handler, there is nothing to tag.
        /// </summary>
        private void _preSqlScripts_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.VulcanOnCollectionPropertyChanged(@"PreSqlScripts", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(
                    this, @"PreSqlScripts", e);
            }
        }

        private void _postSqlScripts_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.VulcanOnCollectionPropertyChanged(@"PostSqlScripts", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(
                    this, @"PostSqlScripts", e);
            }
        }

        /// <summary>
        /// The foreach casts each new item to IXObjectMappingProvider. An item that does not
        /// implement it throws InvalidCastException before either event is raised. Tagging runs
        /// before the events, so listeners already see the property name on the items.
        /// </summary>
        private void _columnMappings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Added or replacing mapping nodes are tagged with this property name, so emit and
            // lookup code can tell which collection they belong to. Removed items keep their tag.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IXObjectMappingProvider item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = @"ColumnMappings";
                }
            }
            this.VulcanOnCollectionPropertyChanged(@"ColumnMappings", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(
                    this, @"ColumnMappings", e);
            }
        }

        /// <summary>
        /// Unlike MergeFrom, this assigns every scalar from the source and appends to the
        /// collections instead of aligning them. A source that is not a sink node leaves only the
        /// base copy applied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // The base class copies first. Then, if the source is a sink node, its values are laid
            // over the result.
            base.CopyFrom(frameworkItem, unboundReferences);
            var e = frameworkItem as AstAdfDataflowDatasetSinkNode;

            if (e != null)
            {
                // Each value goes through the public setter, so the read-only check, the counters
                // and the change events apply to the target as for a normal edit. On a read-only
                // target without the override, these assignments are dropped.
                this.AllowInsert = e.AllowInsert;
                this.AllowDelete = e.AllowDelete;
                this.AllowUpsert = e.AllowUpsert;
                this.AllowUpdate = e.AllowUpdate;
                this.TableAction = e.TableAction;
                // The scripts are appended to whatever the target already holds, so copying into a
                // non-empty node accumulates entries.
                foreach (var item in e.PreSqlScripts)
                {
                    this.PreSqlScripts.Add(item);
                }
                foreach (var item in e.PostSqlScripts)
                {
                    this.PostSqlScripts.Add(item);
                }
                this.SkipDuplicateInputColumns = e.SkipDuplicateInputColumns;
                this.SkipDuplicateOutputColumns = e.SkipDuplicateOutputColumns;
                foreach (var item in e.ColumnMappings)
                {
                    // The source's mapping nodes are re-parented and shared, not cloned. After the
                    // copy they belong to this node.
                    item.ParentItem = this;
                    this.ColumnMappings.Add(item);
                }
                // The stream is shared, not copied. Both nodes now reference the same stream, and
                // the setter registers this node with it. Here a null source stream always clears
                // the target's stream, unlike in MergeFrom.
                this.InputStream = e.InputStream;
            }
        }

        /// <summary>
        /// Brings this node in line with the source while keeping its own XML objects where
        /// possible. Scalars are overwritten after their attributes are re-annotated. Collections
        /// are aligned position by position, and the InputStream outcome depends on the bindings
        /// still pending for the source.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // The pending bindings for the source are read before base.MergeFrom runs. The
            // InputStream decision further down therefore uses the set of unresolved names as it
            // was when this merge started.
            var originalBindingItems = unboundReferences[frameworkItem];
            // The base merge runs before the cast, so base-class properties are merged even when
            // the source turns out not to be a sink node.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            var e = frameworkItem as AstAdfDataflowDatasetSinkNode;

            if (e != null)
            {
                {
                    // The existing attribute is re-annotated with this node, replacing any earlier
                    // owner. Later edits to the attribute then map back to the merge target rather
                    // than to the source item. The same pattern repeats for each attribute below.
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("AllowInsert");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            // Removing annotations by type drops every IFrameworkItem annotation
                            // on the attribute, whichever item it names. After AddAnnotation,
                            // exactly one framework item, this node, is attached.
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                // The value is assigned whether or not an attribute existed. The annotation block
                // above only touches XML that is already present.
                this.AllowInsert = e.AllowInsert;
                {
                    // When this node has no XElement or no AllowDelete attribute, the block does
                    // nothing, and only the value assignment below takes effect.
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("AllowDelete");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                this.AllowDelete = e.AllowDelete;
                {
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("AllowUpsert");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                this.AllowUpsert = e.AllowUpsert;
                {
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("AllowUpdate");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                this.AllowUpdate = e.AllowUpdate;
                {
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("TableAction");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                this.TableAction = e.TableAction;
                // Both script lists are aligned to the source rather than appended to. After the
                // merge they hold exactly the source's strings, in the source's order.
                this.PreSqlScripts_MergeCollectionProperty(e.PreSqlScripts, unboundReferences, mergeBoundXObjects);
                this.PostSqlScripts_MergeCollectionProperty(e.PostSqlScripts, unboundReferences, mergeBoundXObjects);
                {
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("SkipDuplicateInputColumns");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                this.SkipDuplicateInputColumns = e.SkipDuplicateInputColumns;
                {
                    var xObject = this.XmlMapping.GetXObject() as XElement;
                    var xObjectXName = XName.Get("SkipDuplicateOutputColumns");
                    if(xObject != null)
                    {
                        var xAttribute = xObject.Attribute(xObjectXName);
                        if (xAttribute != null)
                        {
                            xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                            xAttribute.AddAnnotation(this);
                        }
                    }
                }
                this.SkipDuplicateOutputColumns = e.SkipDuplicateOutputColumns;
                // Entries whose runtime type matches are merged in place, so the same node
                // instances and their XML stay in this node's list. Mismatched slots get new
                // nodes.
                this.ColumnMappings_MergeCollectionProperty(e.ColumnMappings, unboundReferences, mergeBoundXObjects);
                // A null InputStream on the source clears the target only when no InputStreamName
                // binding is still pending. Otherwise a name that has not resolved yet would wipe
                // out a stream the target already holds.
                if (e.InputStream == null)
                {
                    // The pending binding is matched by its PropertyName, which ParseAttribute
                    // sets to InputStream rather than to the markup name InputStreamName.
                    if (!originalBindingItems.Any(item => item.PropertyName == @"InputStream"))
                    {
                        this.InputStream = null;
                    }
                }
                else
                {
                    this.InputStream = e.InputStream;
                }
            }
        }

        private void PreSqlScripts_MergeCollectionProperty(VulcanCollection<string> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // This aligns the target list with the source by position. With a positive difference,
            // items are inserted at the front until the counts match. With a negative one, the
            // surplus is removed at the first index. Example: source 3, target 1 gives a
            // difference of 2. Inserts happen at 0 and 1, then indexes 0 to 2 are overwritten, so
            // the result is exactly the source.
            var countDifference = sourceList.Count - this.PreSqlScripts.Count;
            // i is the shared position in both lists. After each pass through the loop body,
            // positions 0 to i − 1 of the target already equal the source.
            var i = 0;
            foreach (var sourceItem in sourceList)
            {
                if (countDifference != 0)
                {
                    if (countDifference > 0)
                    {
                        this.PreSqlScripts.Insert(i, sourceItem);
                        countDifference -= 1;
                    }
                    else if (countDifference < 0)
                    {
                        // All the surplus is removed here in one step, at the current index.
                        // Example: source 2, target 4 gives a difference of -2. At i = 0, two
                        // items are removed, which leaves 2 to overwrite.
                        while (countDifference < 0)
                        {
                            this.PreSqlScripts.RemoveAt(i);
                            countDifference += 1;
                        }
                    }
                }
                // This runs for every source item, including one just inserted at i, so the
                // inserted copy is simply overwritten with the same string.
                this.PreSqlScripts[i] = sourceItem;
                i++;
            }
            // This loop only has work to do when the source is empty, because a non-empty source
            // has already consumed any negative difference on its first item. Example: source 0,
            // target 2 removes at index 0 twice.
            while (countDifference < 0)
            {
                this.PreSqlScripts.RemoveAt(i);
                countDifference += 1;
            }
        }

        /// <summary>
        /// Applies the same positional alignment as PreSqlScripts_MergeCollectionProperty. Example:
        /// source 1 and target 1 give a difference of 0, so no insert or removal happens and index
        /// 0 is just overwritten.
        /// </summary>
        private void PostSqlScripts_MergeCollectionProperty(VulcanCollection<string> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            var countDifference = sourceList.Count - this.PostSqlScripts.Count;
            var i = 0;
            foreach (var sourceItem in sourceList)
            {
                if (countDifference != 0)
                {
                    if (countDifference > 0)
                    {
                        this.PostSqlScripts.Insert(i, sourceItem);
                        countDifference -= 1;
                    }
                    else if (countDifference < 0)
                    {
                        while (countDifference < 0)
                        {
                            this.PostSqlScripts.RemoveAt(i);
                            countDifference += 1;
                        }
                    }
                }
                this.PostSqlScripts[i] = sourceItem;
                i++;
            }
            // Example: an empty source and a target of 3. The foreach body never runs, so this
            // loop removes index 0 three times and the list ends empty.
            while (countDifference < 0)
            {
                this.PostSqlScripts.RemoveAt(i);
                countDifference += 1;
            }
        }

        private void ColumnMappings_MergeCollectionProperty(VulcanCollection<AstAdfDataflowComponentColumnBaseNode> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // This is the same positional alignment as for the script lists. Here the inserted
            // slots are fresh nodes of the source item's runtime type, and they are filled by
            // MergeFrom rather than by plain assignment.
            var countDifference = sourceList.Count - this.ColumnMappings.Count;
            // i is the shared position. Before slot i is handled, positions 0 to i − 1 already
            // hold merged nodes that match the source's types in order.
            var i = 0;
            foreach (var sourceItem in sourceList)
            {
                if (countDifference != 0)
                {
                    if (countDifference > 0)
                    {
                        // The new node has this node as its parent and this node's change-tracking
                        // setting. Its type equals the source item's type, so the check below
                        // takes the in-place branch and merges the source into it.
                        this.ColumnMappings.Insert(i, (AstAdfDataflowComponentColumnBaseNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, this.ForceDisableIncrementalChangeTracking));
                        countDifference -= 1;
                    }
                    else if (countDifference < 0)
                    {
                        while (countDifference < 0)
                        {
                            this.ColumnMappings.RemoveAt(i);
                            countDifference += 1;
                        }
                    }
                }
                // A slot merges in place only when the runtime types match exactly. A FixedMapping
                // facing a RuleMapping is dropped and rebuilt as the source's type, because
                // merging across subtypes would lose the properties of the other subtype.
                if (this.ColumnMappings[i].GetType() == sourceItem.GetType())
                {
                    this.ColumnMappings[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // The mismatched node is removed first, so the new one lands at the same index
                    // i and the list length is unchanged.
                    this.ColumnMappings.RemoveAt(i);
                    this.ColumnMappings.Insert(i, (AstAdfDataflowComponentColumnBaseNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, this.ForceDisableIncrementalChangeTracking));
                    this.ColumnMappings[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                i++;
            }
            // As with the scripts, the trailing removals only happen when the source list is
            // empty.
            while (countDifference < 0)
            {
                this.ColumnMappings.RemoveAt(i);
                countDifference += 1;
            }
        }

        /// <summary>
        /// Applies one recorded change to the live XML. The base class handles its own properties
        /// first, then the matching branch here runs. For collection properties the action is cast
        /// to AstEngineCollectionAction, so such a property name must arrive with that action type
        /// or the cast throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Nothing is emitted until the XML mapping is complete. Partial mappings would
            // otherwise receive attributes and children at positions that are not yet settled.
            if (this.XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);
                if (action.PropertyName == @"AllowInsert")
                {
                    this.AllowInsert_EmitSingletonXml();
                }
                if (action.PropertyName == @"AllowDelete")
                {
                    this.AllowDelete_EmitSingletonXml();
                }
                if (action.PropertyName == @"AllowUpsert")
                {
                    this.AllowUpsert_EmitSingletonXml();
                }
                if (action.PropertyName == @"AllowUpdate")
                {
                    this.AllowUpdate_EmitSingletonXml();
                }
                if (action.PropertyName == @"TableAction")
                {
                    this.TableAction_EmitSingletonXml();
                }
                if (action.PropertyName == @"PreSqlScripts")
                {
                    this.PreSqlScripts_EmitCollectionXml((AstEngineCollectionAction)action);
                }
                if (action.PropertyName == @"PostSqlScripts")
                {
                    this.PostSqlScripts_EmitCollectionXml((AstEngineCollectionAction)action);
                }
                if (action.PropertyName == @"SkipDuplicateInputColumns")
                {
                    this.SkipDuplicateInputColumns_EmitSingletonXml();
                }
                if (action.PropertyName == @"SkipDuplicateOutputColumns")
                {
                    this.SkipDuplicateOutputColumns_EmitSingletonXml();
                }
                if (action.PropertyName == @"ColumnMappings")
                {
                    this.ColumnMappings_EmitCollectionXml((AstEngineCollectionAction)action);
                }
                if (action.PropertyName == @"InputStream")
                {
                    this.InputStream_EmitSingletonXml();
                }
            }
        }

        /// <summary>
        /// Rewrites one property's XML on demand. For a collection property the index picks the
        /// item element to replace; the scalar branches ignore it. Unlike EmitXmlForAction, this
        /// method only replaces collection items and never adds or removes them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            if (this.XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForProperty(propertyName, index);
                if (propertyName == @"AllowInsert")
                {
                    this.AllowInsert_EmitSingletonXml();
                }
                if (propertyName == @"AllowDelete")
                {
                    this.AllowDelete_EmitSingletonXml();
                }
                if (propertyName == @"AllowUpsert")
                {
                    this.AllowUpsert_EmitSingletonXml();
                }
                if (propertyName == @"AllowUpdate")
                {
                    this.AllowUpdate_EmitSingletonXml();
                }
                if (propertyName == @"TableAction")
                {
                    this.TableAction_EmitSingletonXml();
                }
                if (propertyName == @"PreSqlScripts")
                {
                    this.PreSqlScripts_EmitCollectionReplaceXml(index);
                }
                if (propertyName == @"PostSqlScripts")
                {
                    this.PostSqlScripts_EmitCollectionReplaceXml(index);
                }
                if (propertyName == @"SkipDuplicateInputColumns")
                {
                    this.SkipDuplicateInputColumns_EmitSingletonXml();
                }
                if (propertyName == @"SkipDuplicateOutputColumns")
                {
                    this.SkipDuplicateOutputColumns_EmitSingletonXml();
                }
                if (propertyName == @"ColumnMappings")
                {
                    this.ColumnMappings_EmitCollectionReplaceXml(index);
                }
                if (propertyName == @"InputStream")
                {
                    this.InputStream_EmitSingletonXml();
                }
            }
        }

        /// <summary>
        /// Sets or updates the attribute but never removes it. Once the flag is up, a later change
        /// back to false writes AllowInsert="false" rather than dropping the attribute. The
        /// lowercase text reads back through bool.TryParse, which ignores case.
        /// </summary>
        private void AllowInsert_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"AllowInsert");
                // The attribute is written only after an explicit change. A node whose AllowInsert
                // was never moved off its default keeps its markup free of the attribute.
                if (this._isAllowInsertExplicitlySet)
                {
                    xElement.SetAttributeValue(xName, AllowInsert.ToString().ToLowerInvariant());
                }
            }
        }

        /// <summary>
        /// Follows the AllowInsert_EmitSingletonXml rule. With the flag clear, nothing is written,
        /// and an AllowDelete attribute already in the markup is left untouched.
        /// </summary>
        private void AllowDelete_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"AllowDelete");
                if (this._isAllowDeleteExplicitlySet)
                {
                    xElement.SetAttributeValue(xName, AllowDelete.ToString().ToLowerInvariant());
                }
            }
        }

        /// <summary>
        /// Follows the AllowInsert_EmitSingletonXml rule. The value is read at emit time, so the
        /// attribute reflects the property as it is now, not as it was when the change was
        /// recorded.
        /// </summary>
        private void AllowUpsert_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"AllowUpsert");
                if (this._isAllowUpsertExplicitlySet)
                {
                    xElement.SetAttributeValue(xName, AllowUpsert.ToString().ToLowerInvariant());
                }
            }
        }

        /// <summary>
        /// Follows the AllowInsert_EmitSingletonXml rule. When GetXObject yields nothing that is an
        /// XElement, the method does nothing.
        /// </summary>
        private void AllowUpdate_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"AllowUpdate");
                if (this._isAllowUpdateExplicitlySet)
                {
                    xElement.SetAttributeValue(xName, AllowUpdate.ToString().ToLowerInvariant());
                }
            }
        }

        /// <summary>
        /// Uses the same flag rule as the boolean emitters, but the enum name is written without
        /// lowercasing, so None is written as None.
        /// </summary>
        private void TableAction_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"TableAction");
                if (this._isTableActionExplicitlySet)
                {
                    // The enum name is written as-is. ParseAttribute reads it back
                    // case-insensitively.
                    xElement.SetAttributeValue(xName, TableAction.ToString());
                }
            }
        }

        /// <summary>
        /// Dispatches one collection action to the matching XML edit. Add goes through the
        /// wrapper-aware path, Remove deletes item elements one by one, and Clear drops the whole
        /// wrapper. Move and Replace work inside an existing wrapper. An action type matching none
        /// of these emits nothing.
        /// </summary>
        private void PreSqlScripts_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                PreSqlScripts_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                // The loop runs once per removed item and passes that item's offset within the
                // removed block. The remove method adds OldStartingIndex to it.
                for (var i = 0; i < action.OldItems.Count; i++)
                {
                    PreSqlScripts_EmitCollectionRemoveXml(i, action);
                }
                // The count is read after the list has changed. Removing the last script therefore
                // also removes the wrapper, unless RemoveCollectionXmlElement finds a comment in
                // it.
                if (this.PreSqlScripts.Count == 0)
                {
                    this.RemoveCollectionXmlElement(@"PreSqlScripts");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                this.PreSqlScripts_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                this.PreSqlScripts_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                this.PreSqlScripts_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        private void PreSqlScripts_EmitCollectionAddXml(int index, XElement listElement)
        {
            // Passing false asks for the element currently at the index as the insertion
            // neighbour. A null neighbour means the index lies past the last element, so the new
            // one is appended.
            var neighbourElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            // The Script element is created in the same fixed schema namespace that the wrapper
            // lookups in this class use.
            var xName = XName.Get(@"Script", @"http://schemas.ixvatro.com/biml.xsd");
            var leftIndexCount = 0;
            if (neighbourElement != null)
            {
                // With a neighbour, the new item copies the neighbour's indent, so siblings line
                // up with whatever indent the file already uses.
                leftIndexCount = XmlEmitter.GetLeftIndentCount(neighbourElement);
            }
            else if (listElement != null)
            {
                // With no neighbour, the new item sits one indent level deeper than its list
                // element.
                leftIndexCount = XmlEmitter.GetLeftIndentCount(listElement) + 1;
            }
            var xElement = new XElement(xName);
            // A null script is stored as an empty element rather than being omitted, so element
            // positions keep lining up with list indexes.
            xElement.Value = this.PreSqlScripts == null ? null : this.PreSqlScripts[index] == null ? string.Empty : this.PreSqlScripts[index].ToString();
            if (neighbourElement == null && listElement != null)
            {
                // The trailing text puts the closing list tag back at one level less than the
                // items. Example: with items at depth 3, the closing tag is indented to depth 2.
                listElement.Add(
                    new XText(CulturedStringBuilder.GetIndent(leftIndexCount, listElement.Value)),
                    xElement,
                    new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(leftIndexCount - 1)));
            }
            else if (neighbourElement != null)
            {
                // Index 0 has no previous sibling to follow, so the item goes before the current
                // first element. It carries its own indent, and a newline separates it from the
                // element that follows.
                if (index == 0)
                {
                    neighbourElement.AddBeforeSelf(
                        new XText(CulturedStringBuilder.GetIndent(leftIndexCount)),
                        xElement,
                        new XText(Environment.NewLine));
                }
                else
                {
                    // For an index above 0, the new element follows the neighbour. The newline and
                    // indent go before the new element, so no trailing whitespace is added after
                    // it.
                    neighbourElement.AddAfterSelf(
                        new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(leftIndexCount)),
                        xElement);
                }
            }
        }

        private void PreSqlScripts_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // The list wrapper element is fetched or created once for the whole batch. Each added
            // item is then placed at its own index inside that one wrapper.
            var listElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, @"PreSqlScripts", @"http://schemas.ixvatro.com/biml.xsd", this.PreSqlScripts.Count, count);
            for (var i = 0; i < count; i++)
            {
                this.PreSqlScripts_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Does nothing unless the node has an XML mapping and a file, its XObject is an XElement,
        /// and a PreSqlScripts wrapper exists. A missing item element is skipped silently.
        /// </summary>
        private void PreSqlScripts_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PreSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        var xElement = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (xElement != null)
                        {
                            // The whitespace text nodes just before the element are removed along
                            // with it, so removals do not leave blank lines behind. The walk stops
                            // at the first non-blank text node or at any non-text node.
                            var xText = xElement.PreviousNode as XText;
                            // Example: a Script element preceded by a newline text node and an
                            // indent text node loses both of them. A comment before those nodes
                            // stops the walk, because it is not XText.
                            while (xText != null && xText.ToString().Trim().Length == 0)
                            {
                                var previousText = xText.PreviousNode as XText;
                                xText.Remove();
                                xText = previousText;
                            }
                            xElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the whole wrapper at once, together with any comments inside it. The whitespace
        /// text in front of the wrapper is left where it is.
        /// </summary>
        private void PreSqlScripts_EmitCollectionClearXml()
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PreSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one Script element inside the wrapper so that its position matches the collection
        /// after a move. Only the element moves; the whitespace text around it stays in place.
        /// </summary>
        private void PreSqlScripts_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PreSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        // With fewer than two items, or an unchanged index, no node moves.
                        if (this.PreSqlScripts.Count > 1 && oldIndex != newIndex)
                        {
                            // The moving element is looked up by its old index before anything in
                            // the wrapper changes, so oldIndex refers to the layout before the
                            // move.
                            var movingItem = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            movingItem.Remove();
                            // After the moving element is taken out, the list holds Count − 1
                            // elements, so there is none at the last index to insert before. The
                            // element is placed after index newIndex − 1 instead. Example: with 3
                            // items, moving 0 to 2 inserts after remaining index 1.
                            if (newIndex == this.PreSqlScripts.Count - 1)
                            {
                                XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(movingItem);
                            }
                            else
                            {
                                // Example: with 4 items, moving 3 to 1 takes out the fourth
                                // element and inserts it before the element now at index 1.
                                XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(movingItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles both Replace actions and EmitXmlForProperty calls on this list. Example:
        /// replacing index 2 rebuilds the third Script element from the string now at index 2, and
        /// writes an empty element if that string is null.
        /// </summary>
        private void PreSqlScripts_EmitCollectionReplaceXml(int index)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PreSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);
                        var xElement = new XElement(XName.Get(@"Script", @"http://schemas.ixvatro.com/biml.xsd"));
                        // The element is replaced with a new one carrying the current text, rather
                        // than edited in place. Any annotations the old element had are not
                        // carried over.
                        xElement.Value = this.PreSqlScripts == null ? null : this.PreSqlScripts[index] == null ? string.Empty : this.PreSqlScripts[index].ToString();
                        // ReplaceWith swaps only this node. The whitespace text around it, and
                        // with it the indentation, stays as it was.
                        targetElement.ReplaceWith(xElement);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors PreSqlScripts_EmitCollectionXml for the PostSqlScripts wrapper. Each action type
        /// is tested on its own, and a type matching none of them emits nothing.
        /// </summary>
        private void PostSqlScripts_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                PostSqlScripts_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                for (var i = 0; i < action.OldItems.Count; i++)
                {
                    PostSqlScripts_EmitCollectionRemoveXml(i, action);
                }
                if (this.PostSqlScripts.Count == 0)
                {
                    this.RemoveCollectionXmlElement(@"PostSqlScripts");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                this.PostSqlScripts_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                this.PostSqlScripts_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                this.PostSqlScripts_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Uses the same placement logic as PreSqlScripts_EmitCollectionAddXml. Example: a wrapper
        /// at indent 2 with no neighbour gives leftIndexCount 3. The item is appended at indent 3
        /// and followed by a newline and indent 2 for the closing tag.
        /// </summary>
        private void PostSqlScripts_EmitCollectionAddXml(int index, XElement listElement)
        {
            var neighbourElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            var xName = XName.Get(@"Script", @"http://schemas.ixvatro.com/biml.xsd");
            var leftIndexCount = 0;
            if (neighbourElement != null)
            {
                leftIndexCount = XmlEmitter.GetLeftIndentCount(neighbourElement);
            }
            else if (listElement != null)
            {
                leftIndexCount = XmlEmitter.GetLeftIndentCount(listElement) + 1;
            }
            var xElement = new XElement(xName);
            xElement.Value = this.PostSqlScripts == null ? null : this.PostSqlScripts[index] == null ? string.Empty : this.PostSqlScripts[index].ToString();
            if (neighbourElement == null && listElement != null)
            {
                listElement.Add(
                    new XText(CulturedStringBuilder.GetIndent(leftIndexCount, listElement.Value)),
                    xElement,
                    new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(leftIndexCount - 1)));
            }
            else if (neighbourElement != null)
            {
                if (index == 0)
                {
                    neighbourElement.AddBeforeSelf(
                        new XText(CulturedStringBuilder.GetIndent(leftIndexCount)),
                        xElement,
                        new XText(Environment.NewLine));
                }
                else
                {
                    neighbourElement.AddAfterSelf(
                        new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(leftIndexCount)),
                        xElement);
                }
            }
        }

        private void PostSqlScripts_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // The wrapper is obtained once per batch, so a batch of several items lands in a
            // single PostSqlScripts element.
            var listElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, @"PostSqlScripts", @"http://schemas.ixvatro.com/biml.xsd", this.PostSqlScripts.Count, count);
            for (var i = 0; i < count; i++)
            {
                this.PostSqlScripts_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Applies the same rules as PreSqlScripts_EmitCollectionRemoveXml, inside the
        /// PostSqlScripts wrapper. The element is found at OldStartingIndex plus the offset passed
        /// in.
        /// </summary>
        private void PostSqlScripts_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PostSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        var xElement = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (xElement != null)
                        {
                            var xText = xElement.PreviousNode as XText;
                            while (xText != null && xText.ToString().Trim().Length == 0)
                            {
                                var previousText = xText.PreviousNode as XText;
                                xText.Remove();
                                xText = previousText;
                            }
                            xElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the whole PostSqlScripts wrapper at once and leaves the whitespace in front of
        /// it.
        /// </summary>
        private void PostSqlScripts_EmitCollectionClearXml()
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PostSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same move logic as PreSqlScripts_EmitCollectionMoveXml. Example: with 3 items,
        /// moving 2 to 0 takes out the third element and inserts it before the element at index 0.
        /// </summary>
        private void PostSqlScripts_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PostSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        if (this.PostSqlScripts.Count > 1 && oldIndex != newIndex)
                        {
                            var movingItem = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            movingItem.Remove();
                            if (newIndex == this.PostSqlScripts.Count - 1)
                            {
                                XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(movingItem);
                            }
                            else
                            {
                                XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(movingItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same replacement as PreSqlScripts_EmitCollectionReplaceXml, under the
        /// PostSqlScripts wrapper. Nothing happens if the wrapper does not exist.
        /// </summary>
        private void PostSqlScripts_EmitCollectionReplaceXml(int index)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"PostSqlScripts", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);
                        var xElement = new XElement(XName.Get(@"Script", @"http://schemas.ixvatro.com/biml.xsd"));
                        xElement.Value = this.PostSqlScripts == null ? null : this.PostSqlScripts[index] == null ? string.Empty : this.PostSqlScripts[index].ToString();
                        targetElement.ReplaceWith(xElement);
                    }
                }
            }
        }

        /// <summary>
        /// Called both for recorded actions and for direct property emission. The value is read at
        /// emit time and is not taken from any action.
        /// </summary>
        private void SkipDuplicateInputColumns_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"SkipDuplicateInputColumns");
                // The attribute is written on every emit, whatever the value. This matches
                // GetBimlAttributeFragment, which always includes it so that re-parsed markup
                // satisfies Validate.
                xElement.SetAttributeValue(xName, SkipDuplicateInputColumns.ToString().ToLowerInvariant());
            }
        }

        /// <summary>
        /// Works like the input variant: every call sets the attribute, so emitting false writes
        /// SkipDuplicateOutputColumns="false".
        /// </summary>
        private void SkipDuplicateOutputColumns_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                var xName = XName.Get(@"SkipDuplicateOutputColumns");
                xElement.SetAttributeValue(xName, SkipDuplicateOutputColumns.ToString().ToLowerInvariant());
            }
        }

        /// <summary>
        /// Uses the same dispatch as the script lists, but over the ColumnMappings wrapper, whose
        /// items are full mapping nodes rather than strings.
        /// </summary>
        private void ColumnMappings_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                ColumnMappings_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                for (var i = 0; i < action.OldItems.Count; i++)
                {
                    ColumnMappings_EmitCollectionRemoveXml(i, action);
                }
                if (this.ColumnMappings.Count == 0)
                {
                    this.RemoveCollectionXmlElement(@"ColumnMappings");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                this.ColumnMappings_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                this.ColumnMappings_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                this.ColumnMappings_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Unlike the script path, the item provides its own markup. It is serialized to text at
        /// the computed indent with a default namespace declaration, parsed into a new XElement and
        /// inserted, so its attributes and children come along.
        /// </summary>
        private void ColumnMappings_EmitCollectionAddXml(int index, XElement listElement)
        {
            var neighbourElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            var item = this.ColumnMappings[index];
            var leftIndexCount = 0;
            if (neighbourElement != null)
            {
                leftIndexCount = XmlEmitter.GetLeftIndentCount(neighbourElement);
            }
            else if (listElement != null)
            {
                leftIndexCount = XmlEmitter.GetLeftIndentCount(listElement) + 1;
            }
            // The parent is set before serialization, so the item already belongs to this node
            // while its own GetBimlFragment runs.
            item.ParentItem = this;
            var blueprintBuilder = new CulturedStringBuilder();
            // The item serializes itself with the default namespace, and the result is parsed back
            // with whitespace preserved. The inserted subtree then keeps the item's own
            // indentation.
            item.GetBimlFragment(blueprintBuilder, leftIndexCount, true);
            // LoadOptions.PreserveWhitespace keeps the indentation text that GetBimlFragment
            // wrote. Without it, XElement.Parse would drop that whitespace and the inserted
            // subtree would lose its layout.
            var blueprint = XElement.Parse(blueprintBuilder.ToString(), LoadOptions.PreserveWhitespace);
            if (neighbourElement == null && listElement != null)
            {
                listElement.Add(
                    new XText(CulturedStringBuilder.GetIndent(leftIndexCount, listElement.Value)),
                    blueprint,
                    new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(leftIndexCount - 1)));
            }
            else if (neighbourElement != null)
            {
                if (index == 0)
                {
                    neighbourElement.AddBeforeSelf(
                        new XText(CulturedStringBuilder.GetIndent(leftIndexCount)),
                        blueprint,
                        new XText(Environment.NewLine));
                }
                else
                {
                    neighbourElement.AddAfterSelf(
                        new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(leftIndexCount)),
                        blueprint);
                }
            }
            // The property name is set after insertion so the item's mapping reports the
            // collection it now sits in.
            item.XmlMapping.PropertyName = @"ColumnMappings";
        }

        /// <summary>
        /// Items must already be in the collection when this runs, because the add method reads
        /// ColumnMappings at each index in the block.
        /// </summary>
        private void ColumnMappings_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            var listElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, @"ColumnMappings", @"http://schemas.ixvatro.com/biml.xsd", this.ColumnMappings.Count, count);
            for (var offset = 0; offset < count; offset++)
            {
                this.ColumnMappings_EmitCollectionAddXml(startingIndex + offset, listElement);
            }
        }

        /// <summary>
        /// Performs the same removal as for the scripts, inside the ColumnMappings wrapper. Only
        /// the element at the old position is used; the removed node's own XML is not consulted.
        /// </summary>
        private void ColumnMappings_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"ColumnMappings", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        var xElement = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (xElement != null)
                        {
                            var xText = xElement.PreviousNode as XText;
                            while (xText != null && xText.ToString().Trim().Length == 0)
                            {
                                var previousText = xText.PreviousNode as XText;
                                xText.Remove();
                                xText = previousText;
                            }
                            xElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the ColumnMappings wrapper and every mapping element in it in one step.
        /// </summary>
        private void ColumnMappings_EmitCollectionClearXml()
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"ColumnMappings", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same move logic as the script lists. The moved element carries the mapping's
        /// whole subtree with it.
        /// </summary>
        private void ColumnMappings_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"ColumnMappings", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        if (this.ColumnMappings.Count > 1 && oldIndex != newIndex)
                        {
                            var movingItem = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            movingItem.Remove();
                            if (newIndex == this.ColumnMappings.Count - 1)
                            {
                                XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(movingItem);
                            }
                            else
                            {
                                XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(movingItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the script replace, the new element is not built from text. The item's existing
        /// XML object is passed through ChangeXObjectName with its subtype's element name, and the
        /// result takes the target element's place.
        /// </summary>
        private void ColumnMappings_EmitCollectionReplaceXml(int index)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(@"ColumnMappings", "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);
                        var item = this.ColumnMappings[index];
                        // The element name follows the runtime subtype. FixedMapping and
                        // RuleMapping are the only two names bound to this collection.
                        XName xName = null;
                        {
                            var fixedMapping = item as AstAdfDataflowFixedMappingColumnNode;
                            if (fixedMapping != null)
                            {
                                xName = XName.Get(@"FixedMapping", @"http://schemas.ixvatro.com/biml.xsd");
                            }
                            else
                            {
                                var ruleMapping = item as AstAdfDataflowRuleMappingColumnNode;
                                if (ruleMapping != null)
                                {
                                    xName = XName.Get(@"RuleMapping", @"http://schemas.ixvatro.com/biml.xsd");
                                }
                            }
                        }
                        item.ParentItem = this;
                        // The item's existing XML is renamed and moved into the target slot, so
                        // its attributes and children are kept rather than rebuilt.
                        var renamedElements = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
                        item.XmlMapping.PropertyName = @"ColumnMappings";
                        targetElement.ReplaceWith(renamedElements);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the shortest name for the stream as seen from this node. A later parse queues
        /// that name, and BindReference resolves it again.
        /// </summary>
        private void InputStream_EmitSingletonXml()
        {
            var xElement = this.XmlMapping.GetXObject() as XElement;
            if (xElement != null)
            {
                // A null stream removes the attribute entirely instead of writing an empty name.
                if (this.InputStream == null)
                {
                    // Only an InputStreamName attribute with no namespace is removed, which is the
                    // same name the parser reads.
                    var xAttribute = xElement.Attribute(XName.Get(@"InputStreamName"));
                    if (xAttribute != null)
                    {
                        xAttribute.Remove();
                    }
                }
                else
                {
                    var xName = XName.Get(@"InputStreamName");
                    xElement.SetAttributeValue(xName, this.InputStream == null ? string.Empty : XmlEmitter.GetLeastQualifiedName(this.InputStream, this));
                }
            }
        }

        /// <summary>
        /// Removes a now-empty collection wrapper by property name, then collapses the node's own
        /// element when nothing meaningful remains in it. Without a mapping, a file or an XElement
        /// it does nothing. Without a wrapper it still runs the collapse check.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            if (this.XmlMapping != null && this.BimlFile != null)
            {
                var xObject = this.XmlMapping.GetXObject() as XElement;
                if (xObject != null)
                {
                    var listElement = xObject.Element(XName.Get(propertyName, "http://schemas.ixvatro.com/biml.xsd"));
                    if (listElement != null)
                    {
                        // A list element that contains comments is kept even when it has no items,
                        // so comments in the file survive.
                        if (!listElement.Nodes().OfType<XComment>().Any())
                        {
                            var xText = listElement.PreviousNode as XText;
                            // All text directly before the list element is removed, not just the
                            // whitespace, until a non-text node is reached.
                            while (xText != null)
                            {
                                var previousText = xText.PreviousNode as XText;
                                xText.Remove();
                                xText = previousText;
                            }
                            listElement.Remove();
                        }
                    }
                    // Once the last child list is gone and only whitespace is left, the node's
                    // content is cleared so it can serialize as a self-closing element.
                    if (!xObject.HasElements && !xObject.Nodes().OfType<XComment>().Any() && string.IsNullOrWhiteSpace(xObject.Value))
                    {
                        // Example: after its last list is removed, an element holding only a
                        // newline and an indent has no elements, no comments and a whitespace
                        // Value, so all its remaining nodes are removed.
                        xObject.RemoveNodes();
                    }
                }
            }
        }

        
        private void InitializeAstNode()
        {
            // The collections carry their owner and property name so their change notifications
            // can be routed back through NotifyCollectionPropertyChanged.
            this._preSqlScripts = new VulcanCollection<string>() { ParentItem = this, PropertyName = @"PreSqlScripts" };
            this._postSqlScripts = new VulcanCollection<string>() { ParentItem = this, PropertyName = @"PostSqlScripts" };
            this._columnMappings = new VulcanCollection<AstAdfDataflowComponentColumnBaseNode>() { ParentItem = this, PropertyName = @"ColumnMappings" };
        }

        /// <summary>
        /// Runs the base checks first, then adds up to three errors of its own: one for each
        /// unsupplied Skip flag and one for a missing input stream. It only reports and never
        /// changes the node.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // A count below one means the setter never ran, whether from markup, code, copy or
            // merge. Assigning false still counts, so an explicit false passes, and this check
            // does not look at the value.
            if (_countSetSkipDuplicateInputColumns < 1)
            {
                // ItemLabel is built into the message so that the error points at this particular
                // sink.
                validationReporter.Report(this, @"SkipDuplicateInputColumns", Severity.Error, ValidationCode.RequiredProperty, @"Required property 'SkipDuplicateInputColumns' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'SkipDuplicateInputColumns'.");
            }
            if (_countSetSkipDuplicateOutputColumns < 1)
            {
                validationReporter.Report(this, @"SkipDuplicateOutputColumns", Severity.Error, ValidationCode.RequiredProperty, @"Required property 'SkipDuplicateOutputColumns' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'SkipDuplicateOutputColumns'.");
            }

            // An InputStreamName that failed to bind has already been reported as a NullReference
            // on this property. This check then skips the second "required" error, so a missing
            // name and an unresolved name each give exactly one error.
            if (this.InputStream == null && !validationReporter.Errors.Any(error => error.ValidationCode == ValidationCode.NullReference && error.InvalidItem == this && error.PropertyName == @"InputStream"))
            {
                // This overload also passes the markup attribute name InputStreamName alongside
                // the property name.
                validationReporter.Report(this, @"InputStream", @"InputStreamName", Severity.Error, ValidationCode.RequiredProperty, @"Required property 'InputStream' was not supplied for '" + this.ItemLabel + @"'.", @"Supply a value for 'InputStream'. In Biml, supply the corresponding 'InputStreamName' attribute.");
            }
        }

        /// <summary>
        /// Only column mappings are defined by this node. The input stream is a reference and is
        /// not included.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // A new collection is built on each call, so callers can change it without affecting
            // this node.
            var nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            if (this._columnMappings != null)
            {
                foreach (var item in this._columnMappings)
                {
                    nodes.Add(item);
                }
            }
            return nodes;
        }

        public override string GetSchemaLocalName()
        {
            // Inside a mapping data flow's Sinks collection, the element is called Sink. In any
            // other position, the base name is used.
            if(this.XmlMapping.PropertyName == @"Sinks")
            {
                return @"Sink";
            }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Name lookups made from this node are bounded by its own scope boundary alone.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new single-item list on each call, holding this node's own ScopeBoundary.
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }

        /// <summary>
        /// Keeps the copy under the same parent as the source. Every overload ends in the Duplicate
        /// that takes a parent and a mapping.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The caller's mapping is reused, so nodes already duplicated into it are shared by
            // this copy rather than copied again.
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// A fresh mapping is created for each top-level duplication, so separate calls never share
        /// copies.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>()); 
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This fills duplicateMapping with a husk for this node and for every node it defines.
            // DuplicateInto below then expects those entries to be present.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // DuplicateInto fills the husk in place. The object returned is the same husk that was
            // registered for this node.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base-class properties are copied here, before the target's type is checked below.
            base.DuplicateInto(targetItem, duplicateMapping);
            
            // The target may be a subclass, but it must be a sink node. Anything else, or null,
            // throws before any property is copied.
            if(targetItem == null || !typeof(AstAdfDataflowDatasetSinkNode).IsAssignableFrom(targetItem.GetType())) throw new ArgumentException("Provided target node is not of the correct type.");
            var typedCopy = (AstAdfDataflowDatasetSinkNode)targetItem;
            {
                typedCopy.AllowInsert = this.AllowInsert;
            }
            {
                typedCopy.AllowDelete = this.AllowDelete;
            }
            {
                typedCopy.AllowUpsert = this.AllowUpsert;
            }
            {
                typedCopy.AllowUpdate = this.AllowUpdate;
            }
            {
                typedCopy.TableAction = this.TableAction;
            }
            {
                // Strings are appended to whatever the target holds. A target built by
                // DuplicateHusk starts with empty lists, so the copy gets exactly the source's
                // scripts.
                foreach (var item in this.PreSqlScripts)
                {
                    typedCopy.PreSqlScripts.Add(item);
                }
            }
            {
                foreach (var item in this.PostSqlScripts)
                {
                    typedCopy.PostSqlScripts.Add(item);
                }
            }
            {
                typedCopy.SkipDuplicateInputColumns = this.SkipDuplicateInputColumns;
            }
            {
                typedCopy.SkipDuplicateOutputColumns = this.SkipDuplicateOutputColumns;
            }
            {
                foreach (var item in this.ColumnMappings)
                {
                    // Each mapping's husk is added to the copy first, and then filled. The child
                    // is therefore already in place under the copy while its own DuplicateInto
                    // runs.
                    var originalCopy = duplicateMapping[item];
                    // The husk registered for the mapping is cast to the mapping base type, so it
                    // must be a mapping node or the cast throws.
                    typedCopy.ColumnMappings.Add((AstAdfDataflowComponentColumnBaseNode)originalCopy);
                    item.DuplicateInto(originalCopy, duplicateMapping);
                }
            }
            {
                if (this.InputStream == null)
                {
                    typedCopy.InputStream = null;
                }
                else
                {
                    // A stream that was duplicated in the same operation is redirected to its
                    // copy. A stream outside the duplicated subtree stays shared with the source.
                    if (duplicateMapping.ContainsKey(this.InputStream))
                    {
                        // Example: duplicating a data flow that defines both this sink and its
                        // stream maps the stream to its copy, so the copied sink points at the
                        // copied stream.
                        typedCopy.InputStream = (AstAdfDataflowOutputStreamNode)duplicateMapping[this.InputStream];
                    }
                    else
                    {
                        typedCopy.InputStream = this.InputStream;
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // This creates an empty node that carries only the XML property and element names, so
            // GetSchemaLocalName resolves the same way on the copy.
            return new AstAdfDataflowDatasetSinkNode(parentItem)
            {
                XmlMapping =
                {
                    PropertyName = this.XmlMapping.PropertyName, 
                    XmlElementName = this.XmlMapping.XmlElementName
                }
            };
        }

        /// <summary>
        /// Appends this node's JSON pairs after the base class's pairs. includeLeadingComma is
        /// passed by reference and set after each pair, so pairs written here, and by whatever is
        /// written next, are separated by commas.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A false boolean is left out unless defaults are requested, because false is its
            // default value.
            if (this.AllowInsert || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "allowInsert" : "AllowInsert",
                    this.AllowInsert.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if (this.AllowDelete || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "allowDelete" : "AllowDelete",
                    this.AllowDelete.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if (this.AllowUpsert || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "allowUpsert" : "AllowUpsert",
                    this.AllowUpsert.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if (this.AllowUpdate || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "allowUpdate" : "AllowUpdate",
                    this.AllowUpdate.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // TableAction is left out when it is None, the default, unless defaults are requested.
            // The value is written as a JSON string.
            if (this.TableAction != AdfDataflowSinkTableAction.None || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "tableAction" : "TableAction",
                    "\"" + this.TableAction.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // includeLeadingComma is set true as soon as the property name is written, so the next
            // property gets a separating comma even if the array turns out to be empty.
            if(includeEmptyCollections || this.PreSqlScripts.Count > 0)
            {
                // The opening bracket is followed by a line break, and the closing one ends with
                // another, so arrays span lines while scalar pairs stay inline.
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "preSqlScripts" : "PreSqlScripts");
                builder.AppendLine();
                includeLeadingComma = true;
                var firstCollectionItem = true;
                foreach (var item in this.PreSqlScripts)
                {
                    // firstCollectionItem places commas only between entries. Each entry is
                    // JSON-escaped and quoted, and no line breaks are added between entries.
                    builder.AppendFormat("{0}\"{1}\"", firstCollectionItem ? string.Empty : ",", item.ToString().JsonEscape());
                    firstCollectionItem = false;
                }
                builder.AppendLine("]");
            }
            if(includeEmptyCollections || this.PostSqlScripts.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "postSqlScripts" : "PostSqlScripts");
                builder.AppendLine();
                includeLeadingComma = true;
                var firstCollectionItem = true;
                foreach (var item in this.PostSqlScripts)
                {
                    builder.AppendFormat("{0}\"{1}\"", firstCollectionItem ? string.Empty : ",", item.ToString().JsonEscape());
                    firstCollectionItem = false;
                }
                builder.AppendLine("]");
            }
            if (this.SkipDuplicateInputColumns || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "skipDuplicateInputColumns" : "SkipDuplicateInputColumns",
                    this.SkipDuplicateInputColumns.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if (this.SkipDuplicateOutputColumns || includeDefaultValues)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "skipDuplicateOutputColumns" : "SkipDuplicateOutputColumns",
                    this.SkipDuplicateOutputColumns.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if (includeEmptyCollections || this.ColumnMappings.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columnMappings" : "ColumnMappings");
                builder.AppendLine();
                includeLeadingComma = true;
                // The mapping nodes are written by the shared JSON list helper, using the same
                // option flags this call received.
                JsonEmitter.ProcessJsonPropertyList(
                    builder,
                    false,
                    includeGuid,
                    includeScopedName,
                    camelCaseNames,
                    includeObjectType,
                    includeDefaultValues,
                    includeNullValues,
                    includeEmptyCollections,
                    this.ColumnMappings);
                builder.AppendLine("]");
            }
            // A null stream is written as JSON null only when null values are requested; otherwise
            // the key is left out.
            if (this.InputStream == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat(
                        "{0}\"{1}\": null",
                        includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "inputStream" : "InputStream");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // The stream is written by its Guid, not its name, so the JSON reference stays
                // stable under renames.
                builder.AppendFormat(
                    "{0}\"{1}\": \"{2}\"",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "inputStream" : "InputStream",
                    this.InputStream.Guid);
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Paths are split on the first slash. Example: "ColumnMappings/FixedMapping/Name" is
            // handed on as "Name" to the FixedMapping node's lookup. "ColumnMappings/RuleMapping"
            // alone returns the subtype itself.
            var slashIndex = input.IndexOf("/", StringComparison.Ordinal);
            // A path with no slash names one property by its markup name. The property name
            // InputStream is not matched here and falls through to the base lookup; only
            // InputStreamName maps to it.
            if (slashIndex < 0)
            {
                if (input == "AllowInsert")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("AllowInsert");
                }
                if (input == "AllowDelete")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("AllowDelete");
                }
                if (input == "AllowUpsert")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("AllowUpsert");
                }
                if (input == "AllowUpdate")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("AllowUpdate");
                }
                if (input == "TableAction")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("TableAction");
                }
                if (input == "PreSqlScripts")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("PreSqlScripts");
                }
                if (input == "PostSqlScripts")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("PostSqlScripts");
                }
                if (input == "SkipDuplicateInputColumns")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("SkipDuplicateInputColumns");
                }
                if (input == "SkipDuplicateOutputColumns")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("SkipDuplicateOutputColumns");
                }
                if (input == "ColumnMappings")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("ColumnMappings");
                }
                // The markup attribute InputStreamName maps to the InputStream property.
                if (input == "InputStreamName")
                {
                    return typeof(AstAdfDataflowDatasetSinkNode).GetProperty("InputStream");
                }
            }
            else
            {
                var firstToken = input.Substring(0, slashIndex);
                var remainingTokens = input.Substring(slashIndex + 1);
                if (firstToken == "ColumnMappings")
                {
                    // A second slash splits the subtype name from the rest. With no second slash,
                    // only the two subtype names themselves are recognised.
                    var subSlashIndex = remainingTokens.IndexOf("/", StringComparison.Ordinal);
                    if (subSlashIndex < 0)
                    {
                        if (remainingTokens == "FixedMapping")
                        {
                            return typeof(AstAdfDataflowFixedMappingColumnNode);
                        }
                        if (remainingTokens == "RuleMapping")
                        {
                            return typeof(AstAdfDataflowRuleMappingColumnNode);
                        }
                    }
                    else
                    {
                        firstToken = remainingTokens.Substring(0, subSlashIndex);
                        remainingTokens = remainingTokens.Substring(subSlashIndex + 1);
                        if (firstToken == "FixedMapping")
                        {
                            return AstAdfDataflowFixedMappingColumnNode.GetReflectionInfoFromXmlParsePath(remainingTokens);
                        }
                        if (firstToken == "RuleMapping")
                        {
                            return AstAdfDataflowRuleMappingColumnNode.GetReflectionInfoFromXmlParsePath(remainingTokens);
                        }
                    }
                }
            }
            // Unmatched paths, including unknown mapping subtypes, fall through to the base
            // lookup.
            return AstAdfDataflowDatasetBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Lists the one property that can hold this node, the Sinks collection of a mapping data
        /// flow node. A new list is built on each call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {

            return new List<PropertyInfo>() {
                typeof(AstAdfMappingDataflowNode).GetProperty("Sinks")
                };
        }

        /// <summary>
        /// Returns false for null or for any object that is not a sink node. Otherwise it compares
        /// the nodes field by field and stops at the first difference.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var typedValue = value as AstAdfDataflowDatasetSinkNode;
            return typedValue != null && this.StructureEquals(typedValue);
        }

        private bool StructureEquals(AstAdfDataflowDatasetSinkNode value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.AllowInsert != value.AllowInsert)
            {
                return false;
            }
            if (this.AllowDelete != value.AllowDelete)
            {
                return false;
            }
            if (this.AllowUpsert != value.AllowUpsert)
            {
                return false;
            }
            if (this.AllowUpdate != value.AllowUpdate)
            {
                return false;
            }
            if (this.TableAction != value.TableAction)
            {
                return false;
            }
            if (this.PreSqlScripts.Count != value.PreSqlScripts.Count)
            {
                return false;
            }
            for (var i = 0; i < this.PreSqlScripts.Count; i++)
            {
                // Strings are compared by value, so separately built but equal strings match.
                // Order matters, so the same scripts in a different order are unequal.
                if (this.PreSqlScripts[i] != value.PreSqlScripts[i])
                {
                    return false;
                }
            }
            if (this.PostSqlScripts.Count != value.PostSqlScripts.Count)
            {
                return false;
            }
            for (var j = 0; j < this.PostSqlScripts.Count; j++)
            {
                if (this.PostSqlScripts[j] != value.PostSqlScripts[j])
                {
                    return false;
                }
            }
            if (this.SkipDuplicateInputColumns != value.SkipDuplicateInputColumns)
            {
                return false;
            }
            if (this.SkipDuplicateOutputColumns != value.SkipDuplicateOutputColumns)
            {
                return false;
            }
            if (this.ColumnMappings.Count != value.ColumnMappings.Count)
            {
                return false;
            }
            for (var k = 0; k < this.ColumnMappings.Count; k++)
            {
                // Mapping entries are compared structurally, with identical instances
                // short-circuiting that comparison. A null on this side only counts as equal when
                // the other side holds the same reference.
                if (!ReferenceEquals(this.ColumnMappings[k], value.ColumnMappings[k]))
                {
                    if(this.ColumnMappings[k] == null || !this.ColumnMappings[k].StructureEquals(value.ColumnMappings[k]))
                    {
                        return false;
                    }
                }
            }
            // The stream is compared by identity, not structurally. Two nodes pointing at equal
            // but distinct streams are not equal.
            if (!ReferenceEquals(this.InputStream, value.InputStream))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used for FriendlyTypeName, and passed into each BindingItem that ParseAttribute queues
        /// for InputStreamName.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get { return @"AdfDataflowDatasetSink"; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return AstAdfDataflowDatasetSinkNode.FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// The stream reference is reported against this node and the InputStream property. Each
        /// column mapping then adds the references made by the items it defines.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var list = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            list.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (this.InputStream != null)
            {
                list.Add(new Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>(this, @"InputStream", this.InputStream));
            }
            // Only the mappings are walked; the script lists hold strings and reference nothing.
            foreach (var item in this.ColumnMappings)
            {
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return list;
        }

        /// <summary>
        /// Handles one attribute by exact local name, through the implicit string-to-XName
        /// conversion with no namespace. Values go through the public setters, so each accepted
        /// boolean or TableAction bumps its counter, including the Skip counters that Validate
        /// checks. Unrecognised names go to the base class.
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if (attribute.Name == @"AllowDelete")
            {
                bool val;
                // A value that does not parse as a boolean leaves the property, and its set
                // counter, untouched. The attribute is still annotated, so it stays tied to this
                // node.
                if(bool.TryParse(attribute.Value, out val))
                {
                    // Example: AllowDelete="True" parses to true, because bool.TryParse ignores
                    // case. AllowDelete="1" fails and leaves both the value and the counter
                    // unchanged.
                    this.AllowDelete = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"AllowDelete");
            }
            else if (attribute.Name == @"AllowInsert")
            {
                bool val;
                if(bool.TryParse(attribute.Value, out val))
                {
                    this.AllowInsert = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"AllowInsert");
            }
            else if (attribute.Name == @"AllowUpdate")
            {
                bool val;
                if(bool.TryParse(attribute.Value, out val))
                {
                    this.AllowUpdate = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"AllowUpdate");
            }
            else if (attribute.Name == @"AllowUpsert")
            {
                bool val;
                if(bool.TryParse(attribute.Value, out val))
                {
                    this.AllowUpsert = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"AllowUpsert");
            }
            else if (attribute.Name == @"InputStreamName")
            {
                // The stream name is not looked up while parsing. It is queued as a binding and
                // resolved later through BindReference once all the symbols exist.
                var reference = new BindingItem(@"InputStream", this.FriendlyTypeName, context.LanguageSettings.AddToHeadOfCollectionByDefault, context.DisableXObjectRebinding, attribute, this, context.BimlFile, 0, -1);
                context.UnboundReferences.Add(reference);
            }
            else if (attribute.Name == @"SkipDuplicateInputColumns")
            {
                bool val;
                if(bool.TryParse(attribute.Value, out val))
                {
                    this.SkipDuplicateInputColumns = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"SkipDuplicateInputColumns");
            }
            else if (attribute.Name == @"SkipDuplicateOutputColumns")
            {
                bool val;
                if(bool.TryParse(attribute.Value, out val))
                {
                    this.SkipDuplicateOutputColumns = val;
                }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"SkipDuplicateOutputColumns");
            }
            else if (attribute.Name == @"TableAction")
            {
                // The parse ignores case. An unknown name leaves TableAction unchanged, and the
                // exception is swallowed so parsing can continue.
                try
                {
                    // Example: TableAction="none" parses to None, because case is ignored. A value
                    // naming no member throws, the exception is swallowed, and the previous value
                    // and counter stay as they were.
                    this.TableAction = (AdfDataflowSinkTableAction)Enum.Parse(typeof(AdfDataflowSinkTableAction), attribute.Value, true);
                }
                catch (Exception) { }
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"TableAction");
            }
            else
            {
                base.ParseAttribute(attribute, context);
            }
        }

        /// <summary>
        /// Reads the three child lists this node owns and passes any other child to the base class.
        /// Element names are matched in the parser's configured default namespace, and the lists
        /// may appear in any order.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if (child.Name == XName.Get(@"ColumnMappings", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only recognised mapping elements, so unknown child elements do
                // not open gaps in XmlMapping.Index.
                var i = 0;
                foreach (var descendant in child.Elements())
                {
                    if (descendant.Name == XName.Get(@"FixedMapping", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Each mapping node is parsed completely before it is added, so the
                        // collection handler sees a finished node when it tags it.
                        var node = new AstAdfDataflowFixedMappingColumnNode(this);
                        node.BimlFile = context.BimlFile;
                        // Example: FixedMapping, then an unknown element, then RuleMapping gives
                        // indexes 0 and 1.
                        node.XmlMapping.Index = i++;
                        node.XmlMapping.PropertyName = @"ColumnMappings";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var localContext = context.CreateSubContext(descendant, node);
                        node.ParseInto(localContext);
                        this.ColumnMappings.Add(node);
                    }
                    else if (descendant.Name == XName.Get(@"RuleMapping", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new AstAdfDataflowRuleMappingColumnNode(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = i++;
                        node.XmlMapping.PropertyName = @"ColumnMappings";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var localContext = context.CreateSubContext(descendant, node);
                        node.ParseInto(localContext);
                        this.ColumnMappings.Add(node);
                    }
                }
            }
            else if (child.Name == XName.Get(@"PostSqlScripts", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (var descendant in child.Elements())
                {
                    if (descendant.Name == XName.Get(@"Script", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Only Script children are read. The element's text value is taken,
                        // including any whitespace inside it.
                        this.PostSqlScripts.Add(descendant.Value);
                        descendant.AddAnnotation(this);
                        descendant.AddAnnotation(@"PostSqlScripts");
                    }
                }
            }
            else if (child.Name == XName.Get(@"PreSqlScripts", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (var descendant in child.Elements())
                {
                    if (descendant.Name == XName.Get(@"Script", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Script text is stored as read. A Script element with no content gives an
                        // empty string, never null.
                        this.PreSqlScripts.Add(descendant.Value);
                        descendant.AddAnnotation(this);
                        descendant.AddAnnotation(@"PreSqlScripts");
                    }
                }
            }
            else
            {
                base.ParseChild(child, context);
            }
        }

        /// <summary>
        /// Only InputStream is handled here. A successful search assigns through the setter, so the
        /// stream is referenced and the usual change notification applies. On failure, the base
        /// class receives the same binding arguments.
        /// </summary>
        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            if (propertyName == @"InputStream")
            {
                // The name is searched within this node's scope for an output stream. If nothing
                // is found, the base class gets a chance to bind the property.
                var bindingTarget = symbolTable.ScopedSearch(value, this, typeof(AstAdfDataflowOutputStreamNode), false) as AstAdfDataflowOutputStreamNode;
                // The search is typed to output streams. A name that matches another kind of item
                // leaves bindingTarget null and falls through to the base class.
                if (bindingTarget != null)
                {
                    this.InputStream = bindingTarget;
                    return true;
                }
            }
            return base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, value, index, disableXObjectRebinding);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void ForceNull(string propertyName, int collectionIndex)
        {
            // A forced null goes through the setter, so the old stream is unreferenced.
            if (propertyName == @"InputStream")
            {
                this.InputStream = null;
            }

            // The base call runs for every property name, including InputStream after it has been
            // cleared above.
            base.ForceNull(propertyName, collectionIndex);
        }

        /// <summary>
        /// These report the same defaults that GetJson and GetBimlAttributeFragment test for when
        /// leaving values out. The boolean defaults also match the fields' initial value, false.
        /// </summary>
        public static bool AllowInsertDefaultValue
        {
            get { return false; }
        }

        public static bool AllowDeleteDefaultValue
        {
            get { return false; }
        }

        public static bool AllowUpsertDefaultValue
        {
            get { return false; }
        }

        public static bool AllowUpdateDefaultValue
        {
            get { return false; }
        }

        public static AdfDataflowSinkTableAction TableActionDefaultValue
        {
            get { return AdfDataflowSinkTableAction.None; }
        }

        /// <summary>
        /// The script collections report null as their default, rather than an empty list.
        /// </summary>
        public static string PreSqlScriptsDefaultValue
        {
            get { return null; }
        }

        public static string PostSqlScriptsDefaultValue
        {
            get { return null; }
        }

        public static bool SkipDuplicateInputColumnsDefaultValue
        {
            get { return false; }
        }

        public static bool SkipDuplicateOutputColumnsDefaultValue
        {
            get { return false; }
        }

        /// <summary>
        /// Looks up the static default by exact property name and falls back to the base class.
        /// ColumnMappings and InputStream are not listed, so they go to the base lookup.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if(propertyName == @"AllowInsert")
            {
                return AllowInsertDefaultValue;
            }
            if(propertyName == @"AllowDelete")
            {
                return AllowDeleteDefaultValue;
            }
            if(propertyName == @"AllowUpsert")
            {
                return AllowUpsertDefaultValue;
            }
            if(propertyName == @"AllowUpdate")
            {
                return AllowUpdateDefaultValue;
            }
            if(propertyName == @"TableAction")
            {
                return TableActionDefaultValue;
            }
            if(propertyName == @"PreSqlScripts")
            {
                return PreSqlScriptsDefaultValue;
            }
            if(propertyName == @"PostSqlScripts")
            {
                return PostSqlScriptsDefaultValue;
            }
            if(propertyName == @"SkipDuplicateInputColumns")
            {
                return SkipDuplicateInputColumnsDefaultValue;
            }
            if(propertyName == @"SkipDuplicateOutputColumns")
            {
                return SkipDuplicateOutputColumnsDefaultValue;
            }
            return AstAdfDataflowDatasetBaseNode.GetDefaultValue(propertyName);
        }

        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The object result is unboxed to T. A T that does not match the property's type
            // throws an InvalidCastException. A value-type T for a null default throws a
            // NullReferenceException.
            return (T)AstAdfDataflowDatasetSinkNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Renders the node as markup text: an opening tag with attributes, then either a
        /// self-closing end, or the child lists one indent deeper followed by a closing tag.
        /// Example: with no scripts or mappings, the result is one self-closing tag carrying the
        /// base attributes, both Skip attributes and InputStreamName.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) 
        {
            var elementName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
	            // The namespace declaration is written only when requested. GetBimlChildFragment
	            // writes nested mapping items with false, so in the text they fall under the
	            // enclosing default namespace.
	            builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
	        // With no child lists, the element is closed as self-closing.
	        if (!this.HasAnyBimlChildNodes())
            {
	            // The self-closing form ends with a line break, as the closing-tag form below
	            // does.
	            builder.AppendLine(" />");
	            return;
            }
	        builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount+1);
	        builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
	        base.GetBimlAttributeFragment(builder);
            // The booleans and TableAction are written only when they are not at their defaults.
            // The two Skip flags, though, are always written, because Validate requires them to be
            // supplied.
            if (AllowInsert)
            {
                builder.Append(@" AllowInsert=""{0}""", AllowInsert.ToString().ToLowerInvariant());
            }
            if (AllowDelete)
            {
                builder.Append(@" AllowDelete=""{0}""", AllowDelete.ToString().ToLowerInvariant());
            }
            if (AllowUpsert)
            {
                builder.Append(@" AllowUpsert=""{0}""", AllowUpsert.ToString().ToLowerInvariant());
            }
            if (AllowUpdate)
            {
                builder.Append(@" AllowUpdate=""{0}""", AllowUpdate.ToString().ToLowerInvariant());
            }
            if (TableAction != AdfDataflowSinkTableAction.None)
            {
                builder.Append(@" TableAction=""{0}""", UnencodedXml.EscapeXmlAttribute(TableAction.ToString()));
            }
            builder.Append(@" SkipDuplicateInputColumns=""{0}""", SkipDuplicateInputColumns.ToString().ToLowerInvariant());
            builder.Append(@" SkipDuplicateOutputColumns=""{0}""", SkipDuplicateOutputColumns.ToString().ToLowerInvariant());
            // The attribute is always written. A null stream gives an empty InputStreamName.
            builder.Append(@" InputStreamName=""{0}""", UnencodedXml.EscapeXmlAttribute(this.InputStream == null ? string.Empty : XmlEmitter.GetLeastQualifiedName(this.InputStream, this)));
        }


        /// <summary>
        /// Appends the base children, then the ColumnMappings, PreSqlScripts and PostSqlScripts
        /// wrappers in that order, each only when non-empty. It returns whether anything was
        /// written.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var hasChildElement = base.GetBimlChildFragment(builder, indentCount);
            // Mapping items write their own indentation through GetBimlFragment, while the wrapper
            // tags use the indent passed in.
            if (this.ColumnMappings.Count > 0)
            {
                hasChildElement = true;
                builder.AppendLine(indentCount, "<ColumnMappings>");
                foreach (var item in this.ColumnMappings)
                {
                    // Each mapping writes itself one level deeper and without a namespace
                    // declaration.
                    item.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</ColumnMappings>");
            }
            if (this.PreSqlScripts.Count > 0)
            {
                hasChildElement = true;
                builder.AppendLine(indentCount, "<PreSqlScripts>");
                foreach (var item in this.PreSqlScripts)
                {
                    // A null script is written as an empty Script element, so positions are kept
                    // on the round trip.
                    builder.Append(indentCount, "<Script>{0}</Script>", UnencodedXml.EscapeXmlText(item == null ? string.Empty : item.ToString()));
                }
                builder.AppendLine(indentCount, "</PreSqlScripts>");
            }
            if (this.PostSqlScripts.Count > 0)
            {
                hasChildElement = true;
                builder.AppendLine(indentCount, "<PostSqlScripts>");
                foreach (var item in this.PostSqlScripts)
                {
                    builder.Append(indentCount, "<Script>{0}</Script>", UnencodedXml.EscapeXmlText(item == null ? string.Empty : item.ToString()));
                }
                builder.AppendLine(indentCount, "</PostSqlScripts>");
            }
            return hasChildElement;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // This must stay in step with GetBimlChildFragment. If it returned false while
            // children existed, the fragment would be closed as self-closing and the children
            // would be lost.
            return this.PreSqlScripts.Count > 0 || this.PostSqlScripts.Count > 0 || this.ColumnMappings.Count > 0 || base.HasAnyBimlChildNodes();
        }
    }
}
