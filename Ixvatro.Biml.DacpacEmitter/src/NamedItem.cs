/*
 * Abstract AST node that adds a Name to AstNode, plus everything that depends on it. That covers
 * name-change events and notifications, the set of references other items hold to this one, symbol
 * table entries, and XML, JSON and Biml output of the Name attribute. Writes to Name are checked
 * against read-only state and a global switch that turns change events off. With events on, a real
 * change raises NameChanging, stores the value, updates the scoped name, notifies successors when
 * the node is a scope boundary, and then raises NameChanged. Reference and Unreference keep
 * References and ReferenceCount in step. Undefine releases references in both directions before
 * leaving the symbol table.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// <para>Provides support for serialization, compilation, and visualization for the schema element <see cref="Ixvatro.Flow.FlowFramework.Schema.Element.NamedItem" />.</para>
    /// </summary>
    /// <remarks>
    /// <para>This class is an abstract model.  It or one of its subclasses may be used when creating other models. To add this as a child property on another AST Node, create a property with type AstNodeCollection&lt;NamedItem&gt; and ensure the setter is public so the Biml Parser can set it when parsing documents.</para>
    /// <para>For the sake of scripting, it may be useful to create a new? child object, ensure its parent is set by calling <see cref="Ixvatro.Flow.FlowFramework.Model.IFrameworkItem.ParentItem" />, and then add it to the collection before working further.</para>
    /// </remarks>
    public abstract class NamedItem : AstNode, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Utility.Collections.IScopedNameIndexable, global::System.ComponentModel.INotifyPropertyChanged, Ixvatro.Flow.FlowFramework.Model.INamedItem
    {
        protected NamedItem(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Creates the References set, so every derived node has one before Reference,
            // Unreference or Undefine touch it.
            this.InitializeAstNode();
        }

        #region Properties
        #region Name

        /// <summary>
        /// <para>See the schema definition: <see cref="Ixvatro.Flow.FlowFramework.Schema.Element.NamedItem" />.</para>
        /// </summary>
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding(
            nameof(Name),
                        Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property,
            Ixvatro.Flow.FlowFramework.Markup.SchemaType.XAttribute
            )]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Convert null values in this magic string into the empty string.  This allows us to assign the returned value from certain collection methods to be assigned into this property without writing conditional expressions.
                if (value == "\b")
                {
                    value = string.Empty;
                }

                // A write goes through only when the node is not read-only or the global override
                // is on; otherwise the assignment is silently dropped.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // If we have never emitted to the item, then we should initialize a flag for isExplicitlySet of backing store changes.
                    _countSetName++;

                    // With change events globally disabled the value is stored directly. No events
                    // or symbol-table notices fire, and the explicit-set flag is raised only when
                    // the value differs.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_name != value)
                        {
                            _isNameExplicitlySet = true;
                        }

                        _name = value;
                    }
                    else
                    {
                        // Assigning an equal value does nothing here, so no event fires and
                        // _isNameExplicitlySet keeps its earlier state.
                        if (_name != value)
                        {
                            var oldValue = _name;
                            // ScopedName reads Name, so it and ItemLabel are captured before the
                            // store to give the notifications below their old values.
                            var oldScopedName = this.ScopedName;
                            var oldItemLabel = this.ItemLabel;

                            // Fire updating event
                            this.OnNameChanging(oldValue, value);

                            Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences = null;

                            // Set New Value and Mark as explicitly set
                            _name = value;
                            _isNameExplicitlySet = true;

                            // Fire framework property changed
                            this.VulcanOnPropertyChanged(nameof(Name), oldValue, _name);
                            // Must run after _name holds the new value, because
                            // OnScopedNameChanged tells the symbol table, which reads the node
                            // itself.
                            this.OnScopedNameChanged(oldScopedName, ScopedName);

                            // Only a node that is itself a scope boundary walks its defined
                            // successors. Each referenceable successor receives the boundary's old
                            // and new scoped name and item label and appends its own name to both.
                            if (this is Ixvatro.Flow.FlowFramework.Model.IScopeBoundary)
                            {
                                // We need to make every child in our scope to see that we've changed our scoped name
                                foreach (var c in this.AllDefinedSuccessors(false))
                                {
                                    if (c is Ixvatro.Flow.FlowFramework.Model.IReferenceableItem r)
                                    {
                                        r.NotifyScopeBoundaryScopedNameChanged(oldScopedName, ScopedName);
                                        r.NotifyScopeBoundaryItemLabelChanged(oldItemLabel, ItemLabel);
                                    }
                                }
                            }

                            // Fire updated event
                            this.OnNameChanged(oldValue, _name);

                            // The notification target hears about Name, ScopedName and ItemLabel
                            // in that order, since all three move with the name.
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Name)));
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(ScopedName)));
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(ItemLabel)));
                            }

                            if (unboundReferences != null && SymbolTableProvider != null)
                            {
                                unboundReferences.ResolveAll(SymbolTableProvider.SymbolTable);
                            }
                        }
                    }
                }
            }
        }


        #endregion

        #endregion

        #region Methods
        #region AST Specific Methods

        // Create a GetPropertyValue method so dependency properties can query /this/NamedLiteral/Name
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Only Name is answered at this level; any other property name falls through to
            // AstNode so inherited properties still resolve.
            switch (propertyName)
            {
                case "Name":
                    return this.Name;
            }

            return base.GetPropertyValue(propertyName);
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Base state is copied first, then Name through the setter, so the usual change events
            // fire. A source that is not a NamedItem leaves Name untouched.
            base.CopyFrom(frameworkItem, unboundReferences);

            var o = frameworkItem as NamedItem;
            if (o != null)
            {
                this.Name = o.Name;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            var o = frameworkItem as NamedItem;
            if (o != null)
            {
                // Suspend the annotation
                var annotation = this.XmlMapping.GetXObject() as global::System.Xml.Linq.XElement;
                var xnameName = global::System.Xml.Linq.XName.Get(nameof(Name));
                // Before the merge, the existing Name attribute on this node's element has its
                // IFrameworkItem annotations replaced with this node. The attribute then maps back
                // to this item and not to the source being merged.
                if (annotation != null)
                {
                    var attr = annotation.Attribute(xnameName);

                    if (attr != null)
                    {
                        attr.RemoveAnnotations(typeof(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem));
                        attr.AddAnnotation(this);
                    }
                }
                // Do the Merge
                this.Name = o.Name;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            base.EmitXmlForAction(action);

            // A ScopedName action makes each item that references this one rewrite the referencing
            // property in its own XML, so serialized references follow the new name.
            if (action.PropertyName == "ScopedName")
            {
                if (this.References != null)
                {
                    foreach (Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference r in this.References)
                    {
                        r.ReferencingItem.EmitXmlForProperty(r.PropertyName, r.CollectionIndex);
                    }
                }
            }

            // A Name action rewrites only this node's own Name attribute.
            if (action.PropertyName == "Name")
            {
                this.Name_EmitSingletonXml();
            }
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            base.EmitXmlForProperty(propertyName, index);

            if (propertyName == "Name")
            {
                this.Name_EmitSingletonXml();
            }
        }

        private void Name_EmitSingletonXml()
        {
            // With no mapped XML element nothing is written.
            var target = this.XmlMapping.GetXObject() as global::System.Xml.Linq.XElement;

            if (target != null)
            {
                // There is only one XmlName in this list. This property only has one XmlBinding, so if it is in the list, it need not be removed.

                if (this.Name == null)
                {
                    // Remove the attribute if the value is Xml nil.
                    var attr = target.Attribute(global::System.Xml.Linq.XName.Get("Name"));

                    // A null Name removes an existing Name attribute; if there is none, nothing
                    // changes.
                    if (attr != null)
                    {
                        attr.Remove();
                        return;
                    }
                }
                else
                {
                    var xnameName = global::System.Xml.Linq.XName.Get("Name");

                    // A non-null Name is written only after it has been explicitly set, so a node
                    // still carrying its default gains no Name attribute. A parsed Name="X" sets
                    // the flag through the setter and is rewritten.
                    if (this._isNameExplicitlySet)
                    {
                        target.SetAttributeValue(xnameName, this.Name == null ? string.Empty : (this.Name));
                    }
                }
            }
        }

        private void InitializeAstNode()
        {
            this.References = new global::System.Collections.Generic.HashSet<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>();
        }

        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // The single binding scope boundary is the node's current ScopeBoundary, returned in a
            // one-item list even when it is null.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() { this.ScopeBoundary };
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Every Duplicate overload and DuplicateHusk throw at this level, so each concrete
            // subclass has to override them. DuplicateInto is the part subclasses reuse through
            // base calls.
            throw new global::System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            throw new global::System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            throw new global::System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            throw new global::System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // A null target, or one that is not a NamedItem, throws ArgumentException, and that
            // happens only after the base copy has run. Name is then copied through the target's
            // setter, so the target raises its own change events.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !typeof(NamedItem).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            ((NamedItem)targetItem).Name = this.Name;
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            throw new global::System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is shared across base and derived writers. Each property written
            // sets it, so the next property starts with a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            if (includeScopedName)
            {
                // ScopedName is written only when requested; camelCaseNames switches the key to
                // scopedName.
                builder.AppendFormat("{0}\"{1}\": \"{2}\"",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "scopedName" : "ScopedName",
                    this.ScopedName);

                includeLeadingComma = true;
            }

            // A null Name is skipped unless includeNullValues is set, in which case it is written
            // as JSON null. Otherwise the escaped value is quoted, so Name A with camel case after
            // an earlier property gives ,"name": "A".
            if (this.Name != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "name" : "Name",
                    this.Name == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape((this.Name)) + "\"");

                includeLeadingComma = true;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a single-segment path equal to Name resolves here. Paths containing a slash,
            // and other names, go to AstNode.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "Name") return typeof(NamedItem).GetProperty("Name");
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Always an empty list; no parent property is declared at this level.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }

        public override bool StructureEquals(object value)
        {
            // A value that is not a NamedItem is never equal. Name itself is not compared, so the
            // result rests on the base comparison alone.
            var o = value as NamedItem;
            return o != null && this.StructureEquals(o);
        }

        private bool StructureEquals(NamedItem value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// <para>Provides a string that represents this node's FriendlyTypeName in a static manner.</para>
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get { return "NamedItem"; }
        }

        /// <summary>
        /// <para>Provides a string that represents this node's FriendlyTypeName.</para>
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }
        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Raised by OnScopedNameChanged after the symbol table and property-changed notices, with
        /// old and new scoped names.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public event EventHandler<Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs> ScopedNameChanged;

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public event EventHandler<Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs> ItemLabelChanged;

        /// <summary>
        /// NameChanging fires before _name changes and NameChanged after all scope and notification
        /// work. Both fire only with events enabled and a value that differs.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public event EventHandler<Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs> NameChanging;
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public event EventHandler<Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs> NameChanged;

        #endregion

        #region Properties

        /// <summary>
        /// <para>Scope boundary that this item exists within.</para>
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IScopeBoundary ScopeBoundary
        {
            get { return base.ScopeBoundary; }
            protected set
            {
                // Assigning the same boundary instance does nothing.
                var oldScope = base.ScopeBoundary;

                if (oldScope != value)
                {
                    base.ScopeBoundary = value;

                    // Check to see if our scoped name actually changed.  We pass our
                    // old and new scope boundaries that we need to calculate it as
                    // we won't be able to access the old scope boundary until we've
                    // updated it from the variable passed to us.
                    var oldScopedName = oldScope == null ? this.Name : oldScope.ScopedName + "." + this.Name;
                    var newScopedName = value == null ? this.Name : value.ScopedName + "." + this.Name;

                    // Successors are notified only when the composed name differs. Moving from
                    // boundary Pkg to Pkg2 turns Pkg.Item into Pkg2.Item and notifies, while
                    // moving between two boundaries with equal scoped names does not.
                    if (oldScopedName != newScopedName)
                    {
                        // We're not a scope boundary.  If we were to become a scope boundary, for
                        // now we can assume that we would be responsible for notifying all child
                        // elements that their name changed.
                        foreach (var c in this.AllDefinedSuccessors())
                        {
                            var r = c as Ixvatro.Flow.FlowFramework.Model.IReferenceableItem;

                            if (r != null)
                            {
                                r.NotifyScopeBoundaryScopedNameChanged(r.ScopedName, r.ScopedName);
                                r.NotifyScopeBoundaryItemLabelChanged(r.ItemLabel, r.ItemLabel);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ScopedName is the bare Name with no boundary prefix, so it changes exactly when Name
        /// does.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string ScopedName { get { return this.Name; } }

        private string BuildScopedName(string value)
        {
            return value;
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string ScopedNamePrefix
        {
            get { return this.ScopedNamePrefixBackingStore; }
            protected set
            {
                // Setting the prefix it already has does nothing.
                if (this.ScopedNamePrefixBackingStore != value)
                {
                    var oldScopedName = this.ScopedNamePrefixBackingStore != null ? this.ScopedNamePrefixBackingStore ?? string.Empty + "." + this.Name : this.Name;
                    this.ScopedNamePrefixBackingStore = value;
                    var newScopedName = value != null ? this.ScopedNamePrefixBackingStore ?? string.Empty + "." + this.Name : this.Name;

                    if (oldScopedName != newScopedName)
                    {
                        // We're not a scope boundary.  If we were to become a scope boundary, for
                        // now we can assume that we would be responsible for notifying all child
                        // elements that their name changed.
                        foreach (var c in this.AllDefinedSuccessors())
                        {
                            var r = c as Ixvatro.Flow.FlowFramework.Model.IReferenceableItem;

                            if (r != null)
                            {
                                r.NotifyScopeBoundaryScopedNameChanged(r.ScopedName, r.ScopedName);
                                r.NotifyScopeBoundaryItemLabelChanged(r.ItemLabel, r.ItemLabel);
                            }
                        }
                    }
                }
            }
        }

        protected string ScopedNamePrefixBackingStore;

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int ReferenceCount
        {
            get { return this._referenceCount; }
            set
            {
                // VulcanOnPropertyChanged fires only on a real change. Reference and Unreference
                // set this from References.Count, so it mirrors the set size unless assigned
                // directly.
                if (this._referenceCount != value)
                {
                    var oldValue = this._referenceCount;
                    this._referenceCount = value;
                    this.VulcanOnPropertyChanged(nameof(ReferenceCount), oldValue, this._referenceCount);
                }
            }
        }

        #endregion

        /// <summary>
        /// Entries for the items that point at this node. Whether two entries are duplicates is
        /// decided by FrameworkItemReference equality, since this is a HashSet.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Collections.Generic.HashSet<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference> References { get; private set; }

        #region Local Methods
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Reference(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, string propertyName)
        {
            // Builds an entry from the referencing item and property to this node and adds it when
            // absent, then resyncs ReferenceCount. The result is true in both branches.
            var r = new Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference(frameworkItem, propertyName, this);

            if (!this.References.Contains(r))
            {
                this.References.Add(r);

                this.ReferenceCount = this.References.Count;

                return true;
            }

            return true;
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Unreference(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, string propertyName)
        {
            // A null item or property returns false without touching References. Otherwise the
            // result tells whether an equal entry was removed, and ReferenceCount is resynced
            // either way.
            if (frameworkItem != null && propertyName != null)
            {
                var r = new Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference(frameworkItem, propertyName, this);

                var retVal = this.References.Remove(r);

                this.ReferenceCount = this.References.Count;

                return retVal;
            }

            return false;
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Unreference(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem)
        {
            if (frameworkItem != null)
            {
                var retVal = false;

                // Loops over a copy because entries are removed from References inside the loop.
                // Every entry from that referencing item is removed whatever its property, and the
                // result is true if any was.
                foreach (var r in new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(this.References))
                {
                    if (r.ReferencingItem == frameworkItem && r.ReferencedItem == this)
                    {
                        retVal = this.References.Remove(r) || retVal;
                    }
                }
                
                this.ReferenceCount = this.References.Count;

                return retVal;
            }

            return false;
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool DefineSymbol()
        {
            // Adds this node to the provider's symbol table when both exist and returns true. With
            // no provider or table it returns false and registers nothing.
            if (this.SymbolTableProvider != null && this.SymbolTableProvider.SymbolTable != null)
            {
                this.SymbolTableProvider.SymbolTable.Add(this);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The explicit interface versions of DefineSymbol and Undefine call the public methods and
        /// discard their bool results.
        /// </summary>
        void Ixvatro.Flow.FlowFramework.Model.IReferenceableItem.DefineSymbol()
        {
            DefineSymbol();
        }

        void Ixvatro.Flow.FlowFramework.Model.IReferenceableItem.Undefine()
        {
            Undefine();
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool Undefine()
        {
            var retVal = false;

            // Undefine works in a fixed order. Items pointing at this node are first redirected to
            // null, then references held by defined successors are released, and only then is the
            // node removed from the symbol table. Looping over a copy keeps the loop valid while
            // References changes during redirection.
            foreach (var r in new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(this.References))
            {
                r.RedirectReference(null);
            }

            foreach (var kvp in this.GetAllItemsReferencedByDefinedSuccessors())
            {
                // Item3 is the referenced item, and it drops the reference from Item1 through
                // property Item2, matching Unreference(frameworkItem, propertyName).
                kvp.Item3.Unreference(kvp.Item1, kvp.Item2);
            }

            if (this.SymbolTableProvider != null && this.SymbolTableProvider.SymbolTable != null)
            {
                retVal = this.SymbolTableProvider.SymbolTable.Remove(this);
            }

            this.RemoveUnboundReferencesBoundToDescendents();

            // False when there is no symbol table, or when the table's Remove reports nothing
            // removed.
            return retVal;
        }

        private void RemoveUnboundReferencesBoundToDescendents()
        {
            var ur = (Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences)null;

            if (ur != null)
            {
                foreach (Ixvatro.Flow.FlowFramework.Engine.Binding.BindingItem x in Enumerable.ToList(ur))
                {
                    for (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem p = x.ParentItem; p != null; p = p.ParentItem)
                    {
                        if (p == this)
                        {
                            ur.Remove(x);
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName)
        {
            // Appends "." and this node's name to the boundary's old and new names. Boundary Pkg
            // renamed to Pkg2, with this node named Item, gives Pkg.Item and Pkg2.Item.
            var refName = "." + this.Name;
            this.OnScopedNameChanged(oldScopedName + refName, newScopedName + refName);
        }

        protected void OnScopedNameChanged(String oldValue, String newValue)
        {
            // Works in order: the symbol table is told first, then property-changed, then the
            // ScopedNameChanged event, then any children imported into this boundary.
            var provider = this.SymbolTableProvider;

            if (provider != null)
            {
                if (provider.SymbolTable != null)
                {
                    provider.SymbolTable.NotifyScopedNameChanged(this);
                }
            }

            this.VulcanOnPropertyChanged("ScopedName", oldValue, newValue);

            if (this.ScopedNameChanged != null)
            {
                this.ScopedNameChanged(this, new Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs("ScopedName", oldValue, newValue));
            }

            var scopeBoundary = this as Ixvatro.Flow.FlowFramework.Model.IScopeBoundary;

            // Only a scope boundary passes the change on, so children imported into it can
            // recompose their own names.
            if (scopeBoundary != null)
            {
                if (scopeBoundary.ImportedScopeChildren != null)
                {
                    foreach (var child in scopeBoundary.ImportedScopeChildren)
                    {
                        child.NotifyScopeBoundaryScopedNameChanged(oldValue, this.ScopedName);
                        child.NotifyScopeBoundaryItemLabelChanged(oldValue, this.ItemLabel);
                    }
                }
            }
        }

        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel)
        {
            // Mirrors NotifyScopeBoundaryScopedNameChanged for item labels, appending "." and the
            // node name to both the old and new labels.
            var refName = "." + this.Name;
            this.OnItemLabelChanged(oldItemLabel + refName, newItemLabel + refName);
        }

        protected void OnItemLabelChanged(String oldValue, String newValue)
        {
            var provider = this.SymbolTableProvider;

            if (provider != null)
            {
                if (provider.SymbolTable != null)
                {
                    provider.SymbolTable.NotifyItemLabelChanged(this);
                }
            }

            this.VulcanOnPropertyChanged("ItemLabel", oldValue, newValue);

            if (this.ItemLabelChanged != null)
            {
                this.ItemLabelChanged(this, new Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs("ItemLabel", oldValue, newValue));
            }
        }

        protected void OnNameChanging(String oldValue, String newValue)
        {
            if (this.NameChanging != null)
            {
                this.NameChanging(this, new Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs("Name", oldValue, newValue));
            }
        }

        protected void OnNameChanged(String oldValue, String newValue)
        {
            if (this.NameChanged != null)
            {
                this.NameChanged(this, new Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs("Name", oldValue, newValue));
            }
        }

        protected void AddScopedNameChangedEventListener(Ixvatro.Flow.FlowFramework.Model.IReferenceableItem source, System.EventHandler<Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs> handler)
        {
            // Does nothing while change events are globally disabled. Otherwise the handler is
            // wrapped in a WeakEventListener, kept in _scopedNameChangedListeners so it can be
            // found for removal, and registered with the scoped-name event manager for the source.
            if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
            {
                if (this._scopedNameChangedListeners == null)
                {
                    this._scopedNameChangedListeners = new global::System.Collections.Generic.List<Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IReferenceableItem, Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs>>();
                }
                var m = new Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IReferenceableItem, Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs>(source, handler);
                this._scopedNameChangedListeners.Add(m);

                var eventManager = global::Ixvatro.Flow.FlowFramework.EventManager.ScopedNameChangedEventManager;
                eventManager.AddListener(source, m);
            }
        }

        protected void RemoveScopedNameChangedEventListener(Ixvatro.Flow.FlowFramework.Model.IReferenceableItem source, System.EventHandler<Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs> handler)
        {
            if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure && this._scopedNameChangedListeners != null)
            {
                // The last matching wrapper is removed, so a handler added twice for the same
                // source needs two removals.
                var id = this._scopedNameChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
                if (id != null)
                {
                    this._scopedNameChangedListeners.Remove(id);

                    var eventManager = global::Ixvatro.Flow.FlowFramework.EventManager.ScopedNameChangedEventManager;
                    eventManager.RemoveListener(source, id);
                }
            }
        }


        /// <summary>
        /// Created on the first added listener, so it stays null on nodes that never listen.
        /// </summary>
        private List<Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IReferenceableItem, Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs>> _scopedNameChangedListeners;

        /// <summary>
        /// Provides the payload necessary to tell the AstNode to populate its Name property and
        /// XmlBindings collection with the requested attribute.
        /// </summary>
        /// <param name="attribute">The attribute that was extracted from the raw XML document.</param>
        protected override void ParseAttribute(global::System.Xml.Linq.XAttribute attribute, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // The Name attribute goes through the setter and is annotated with this node and the
            // property name, which map the XML attribute back to it; every other attribute goes to
            // the base parser.
            if (attribute.Name == (global::System.Xml.Linq.XName)(@"Name"))
            {
                this.Name = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Name");
            }
            else
            {
                base.ParseAttribute(attribute, context);
            }
        }

        /// <summary>
        /// <para>See the schema definition: <see cref="Ixvatro.Flow.FlowFramework.Schema.Element.NamedItem" />.</para>
        /// </summary>
        /// <returns>The default value for this property.</returns>
        public static new string NameDefaultValue
        {
            get
            {
                // Name defaults to null, which Name_EmitSingletonXml and GetBimlAttributeFragment
                // treat as having no attribute.
                return null;
            }
        }

        new public static object GetDefaultValue(string propertyName)
        {
            // Only Name is answered here; other property names defer to AstNode.GetDefaultValue.
            switch (propertyName)
            {
                case "Name":
                    return NameDefaultValue;
            }

            return AstNode.GetDefaultValue(propertyName);
        }

        new public static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the object default, so asking for Name's null default as a value type throws.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// <para>Emits the Biml element for this Item, including its attributes and child nodes.</para>
        /// </summary>
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The tag name comes from GetSchemaLocalName, and attributes come from
            // GetBimlAttributeFragment and its overrides.
            var schemaLocalName = this.GetSchemaLocalName();

            builder.Append(indentCount, @"<{0}", schemaLocalName);

            this.GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");
            }

            // With no child nodes the element self-closes, so a childless node named A gives <Tag
            // Name="A" />. Otherwise children are written one indent deeper, followed by a closing
            // tag at the original indent.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(@" />");
            }
            else
            {
                builder.AppendLine(@">");

                this.GetBimlChildFragment(builder, indentCount + 1);

                builder.AppendLine(indentCount, @"</{0}>", schemaLocalName);
            }
        }

        /// <summary>
        /// <para>Called by <see cref="GetBimlFragment" /> to emit the attributes of this Item.</para>
        /// </summary>
        public override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // A null Name writes no attribute; an empty Name writes Name="" after XML attribute
            // escaping.
            if (this.Name != null)
            {
                builder.Append(@" Name=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.Name == null ? string.Empty : (this.Name)));
            }
        }


        private string _name;
        /// <summary>
        /// Raised by the Name setter on real changes, and it gates XML output in
        /// Name_EmitSingletonXml.
        /// </summary>
        bool _isNameExplicitlySet;
        int _countSetName;
        private int _referenceCount;

        /// <summary> Called by VulcanNotifyPropertyChanged to allow implementing classes to react to otherwise blocked flow framework property changed notifications </summary>
        void Ixvatro.Flow.FlowFramework.Model.IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            base.ForceNotifyPropertyChanged(propertyName);
        }
        
    }
}

#pragma warning restore 1591
