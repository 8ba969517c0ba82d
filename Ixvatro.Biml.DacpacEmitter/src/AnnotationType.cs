/*
 * Models an annotation node with a required Type, an optional Disambiguator and an ordered list of
 * PropertyType children, and keeps that model in step with the XML it was parsed from. Property
 * setters and collection changes raise change notifications. The emit methods then patch the
 * mapped XElement in place: they add, move, replace or remove Property elements and their
 * Properties wrapper, and set or remove the Type and Disambiguator attributes. Parsing fills the
 * model from XML attributes and child elements, and GetBimlFragment and GetJson write it back out
 * as text. Copy, merge and duplicate all walk the same three members, and Validate depends on how
 * often Type has been assigned.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;

#pragma warning restore 1591



namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// Typelevel Annotations
    /// </summary>
    public partial class AnnotationType: NamedItem
    {
        /// <summary>
        /// Created once in InitializeAstNode, so Properties is non-null from construction on; merge
        /// and emit code index into it directly.
        /// </summary>
        private VulcanCollection<PropertyType> _properties;
        private string _type;
        /// <summary>
        /// Lets the first assignment to Type raise change notifications even when the new value
        /// equals the current one, for example assigning null to a fresh node.
        /// </summary>
        private bool __isNotFirstSet__type;
	    /// <summary>
	    /// Counts every Type assignment that passes the read-only check, including ones that store
	    /// the same value or null; Validate reports a missing Type only while this is still zero.
	    /// </summary>
	    private int _countSetType;
        private string _disambiguator;
        /// <summary>
        /// Becomes true only when an assignment actually changes Disambiguator.
        /// Disambiguator_EmitSingletonXml writes the attribute only when this is true, so assigning
        /// null to a fresh node never adds it.
        /// </summary>
        private bool _isDisambiguatorExplicitlySet;
	    /// <summary>
	    /// Incremented on each accepted Disambiguator assignment, changed or not.
	    /// </summary>
	    private int _countSetDisambiguator;
        #region Constructors
		/// <summary>
		/// EDITOR AUTHORING TOOL USE ONLY - AVOID USING IN CODE
		/// </summary>
        public AnnotationType(IFrameworkItem parentItem) : base(parentItem)
        {
            // Must run before any use of Properties, which is otherwise null.
            InitializeAstNode();
        }
        #endregion
        #region Model Properties
		
		[AstXNameBinding("Property", PropertyRole.Child, SchemaType.XDatabase, true)]
		public VulcanCollection<PropertyType> Properties { get { return _properties; } }
		
		[AstXNameBinding("Type", PropertyRole.Child, SchemaType.Forced, false)]
		public string Type { 
			get { return _type; }
			set { 
				// When the node is read-only and the global override is off, the assignment is
				// dropped silently, and _countSetType does not move either.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)  {
					_countSetType++;
					// With all change infrastructure disabled, the value is stored without
					// notifications, and the first-set flag is left untouched.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
					    _type = value;
					} else {
						// Notifies when the value differs or when this is the first accepted
						// assignment. Assigning "X" twice notifies once, but assigning null to a
						// fresh node still notifies because the flag is false.
						if (_type != value || !__isNotFirstSet__type)  {
							__isNotFirstSet__type = true;
							var oldValue = _type;
							_type = value;
						    // Fires the item's own change event with old and new values first; the
						    // notification target, if any, is told second and only gets the
						    // property name.
						    VulcanOnPropertyChanged("Type", oldValue, _type);
							if (PropertyChangeNotificationTarget != null) {
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Type"));
							}
						}
					}
				}
			}
		}

		[AstXNameBinding("Disambiguator", PropertyRole.Child, SchemaType.Forced, false)]
		public string Disambiguator { 
			get { return _disambiguator; }
			set { 
				// Uses the same read-only gate as Type, but there is no first-set flag: assigning
				// an equal value never notifies and never marks the value as explicitly set.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)  {
					_countSetDisambiguator++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
					    // Even without notifications, the explicit-set flag must track real
					    // changes, because emitting the XML attribute depends on it.
					    if (_disambiguator != value)  {
    						_isDisambiguatorExplicitlySet = true;
    					}
					    _disambiguator = value;
					} else {
						if (_disambiguator != value)  {
							var oldValue = _disambiguator;
							_disambiguator = value;
							_isDisambiguatorExplicitlySet = true;
						    VulcanOnPropertyChanged("Disambiguator", oldValue, _disambiguator);
							if (PropertyChangeNotificationTarget != null) {
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Disambiguator"));
							}
						}
					}
				}
			}
		}

        #endregion
        #region Helper Methods
        #region Model Implementation Methods
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
            // Lookup by exact, case-sensitive property name; any other name falls through to the
            // base class.
            if (propertyName == "Properties") return Properties;
            if (propertyName == "Type") return Type;
            if (propertyName == "Disambiguator") return Disambiguator;
			return base.GetPropertyValue(propertyName);
		}

		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only changes to Properties get local symbol handling; the base class is told about
            // every collection change afterwards.
            if (propertyName == "Properties") {
                _properties_CollectionChanged(sender, e);
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

		private void _properties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removed or replaced items are undefined so that their symbols stop resolving.
            // Replace goes through both this loop and the add loop below.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace) {
				foreach (object oldItem in e.OldItems) {
					((IReferenceableItem)oldItem).Undefine();
				}
            }

            // Each added item is tagged as belonging to Properties in its XML mapping before
            // DefineSymbol runs. Move and Reset skip both loops but still raise the notifications
            // below.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace) {
				foreach (IReferenceableItem newItem in e.NewItems) {
					((IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "Properties";
					newItem.DefineSymbol();
				}
            }

			VulcanOnCollectionPropertyChanged("Properties", e);

			if (PropertyChangeNotificationTarget != null) {
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Properties", e);
			}
        }

		#region Model Import/Merge/Copy

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // The base copy runs first, so named-item state is in place before the local members
            // are copied.
            base.CopyFrom(frameworkItem, unboundReferences);
            var sourceObject = frameworkItem as AnnotationType;
            // A source that is not an AnnotationType leaves the local members untouched and only
            // has the base copy applied.
            if (sourceObject != null) {
                foreach (var item in sourceObject.Properties)
                {
                    // Each source item is re-parented to this node before it is added, so its
                    // parent matches the collection it now sits in.
                    item.ParentItem = this;
                    Properties.Add(item);
                }
                // Goes through the setters, so the copied values raise notifications and are
                // counted for validation.
                this.Type = sourceObject.Type;
                this.Disambiguator = sourceObject.Disambiguator;
            }
        }
		
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            var sourceObject = frameworkItem as AnnotationType;
            if (sourceObject != null) {
                // Properties are reconciled by position and name before the scalar attributes are
                // merged.
                Properties_MergeCollectionProperty(sourceObject.Properties, unboundReferences, mergeBoundXObjects);

                {
                XNamespace xnamespace = null;
                // Moves ownership of any existing Type attribute in this node's XML to this item.
                // The namespace is always null here, so the name looked up is the unqualified
                // "Type".
                var parentElement = this.XmlMapping.GetXObject() as XElement;
                var attributeName = xnamespace == null ? XName.Get("Type") : xnamespace.GetName("Type");
				if (parentElement != null) {
					var attribute = parentElement.Attribute(attributeName);
					if (attribute != null) {
						attribute.RemoveAnnotations<IFrameworkItem>();
						attribute.AddAnnotation(this);
					}
				}

                }

                // Assigned after the attribute is re-annotated, so any emit triggered by the
                // setter finds the attribute already bound to this item.
                this.Type = sourceObject.Type;

                {
                XNamespace xnamespace = null;
                // Same re-annotation step as for Type, applied to the unqualified Disambiguator
                // attribute.
                var parentElement = this.XmlMapping.GetXObject() as XElement;
                var attributeName = xnamespace == null ? XName.Get("Disambiguator") : xnamespace.GetName("Disambiguator");
				if (parentElement != null) {
					var attribute = parentElement.Attribute(attributeName);
					if (attribute != null) {
						attribute.RemoveAnnotations<IFrameworkItem>();
						attribute.AddAnnotation(this);
					}
				}

                }

                this.Disambiguator = sourceObject.Disambiguator;
            }
        }

		/// <summary>
		/// Aligns Properties with sourceList by position, using names to decide where to insert or
		/// drop items. delta is how many more items the source has. Example: current [A,C], source
		/// [A,B,C] gives delta 1. At i=1, C does not match B, so a new item is inserted there and
		/// merged from B, and delta drops to 0.
		/// </summary>
		private void Properties_MergeCollectionProperty(VulcanCollection<PropertyType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			var delta = sourceList.Count - Properties.Count;
			for (int i = 0; i < sourceList.Count; i++)
			{
                var target = sourceList[i];
                if (delta != 0) {
                    // Positions only need fixing while the counts still differ. Once delta is 0,
                    // the remaining items are merged pairwise even if their names differ.
                    if(i >= Properties.Count || Properties[i].Name != target.Name)
                    {
                        if (delta > 0) {
							// Inserts an empty instance of the source item's runtime type; the
							// type check below then passes and MergeFrom fills it.
							Properties.Insert(i, (PropertyType) AstNode.InstantiateForMerge(target.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            delta--;
                        } else {
                            // Drops local items until one matches the source name or the surplus
                            // runs out. Example: current [A,X,B], source [A,B] gives delta -1, so
                            // X is removed at i=1 and B is then merged in place.
                            while (delta < 0 && (i >= Properties.Count || Properties[i].Name != target.Name))
                            {
                                Properties.RemoveAt(i);
                                delta++;
                            }
                        }
                    }
                }
                
				// Same runtime type merges in place. A different type is replaced with a fresh
				// instance of the source's type.
				if (Properties[i].GetType() == target.GetType()) {
					Properties[i].MergeFrom(target, unboundReferences, mergeBoundXObjects);
				}
				else {
					var oldItem = Properties[i];
					Properties.RemoveAt(i);
					Properties.Insert(i, (PropertyType) AstNode.InstantiateForMerge(target.GetType(), this, null, ForceDisableIncrementalChangeTracking));
					Properties[i].MergeFrom(target, unboundReferences, mergeBoundXObjects);
					// References held by the replaced item are redirected to the new item only
					// when the names match. Each is redirected from a copied list because
					// redirecting changes the References collection being walked.
					if (oldItem.Name == target.Name) {
						var references = new List<FrameworkItemReference>(oldItem.References);
						foreach (var reference in references) {
							reference.RedirectReference(Properties[i]);
						}
					}
				}
            }

			// Any surplus left after the loop sits after the last source position. Example:
			// current [A,B,C], source [A,B] removes the item at index 2 once.
			for (; delta < 0; delta++)
			{
				Properties.RemoveAt(sourceList.Count);
			}
		}
		#endregion

        #region Model EmitXml
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
			// Base emit runs first; then the action is routed to the emitter for the property it
			// names.
			base.EmitXmlForAction(action);
			if (action.PropertyName == "Properties") Properties_EmitCollectionXml((AstEngineCollectionAction)action);
			if (action.PropertyName == "Type") Type_EmitSingletonXml();
			if (action.PropertyName == "Disambiguator") Disambiguator_EmitSingletonXml();
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
			base.EmitXmlForProperty(propertyName, index);
			// Here the index is a position in Properties and is handled as a replacement of the
			// element at that position.
			if (propertyName == "Properties") Properties_EmitCollectionReplaceXml(index);
			if (propertyName == "Type") Type_EmitSingletonXml();
			if (propertyName == "Disambiguator") Disambiguator_EmitSingletonXml();

        }
		
        private void Properties_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Insert) {
				Properties_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == ActionType.Remove) {
                // Removes from the highest offset down, so the elements still to be removed keep
                // their positions while earlier ones are processed.
                for(int i = action.OldItems.Count - 1; i >= 0; i--)
                {
                    Properties_EmitCollectionRemoveXml(i, action);
                }

                // When the collection becomes empty, its wrapper element and the text before it
                // are dropped as well, so no empty Properties element is left behind.
                if (this.Properties.Count == 0)
                {
                    RemoveCollectionXmlElement("Properties");
                }
            }

            if (action.ActionType == ActionType.Clear) {
				Properties_EmitCollectionClearXml();
            }

            if (action.ActionType == ActionType.Move) {
				Properties_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == ActionType.Replace) {
				Properties_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

		/// <summary>
		/// Places the XML for Properties[index] into listElement. It reuses the item's
		/// already-mapped XObject, renamed to Property, when the item has an XPath. Otherwise it
		/// renders the item's own fragment and parses it, putting the result into the collection's
		/// namespace if it had none.
		/// </summary>
		private void Properties_EmitCollectionAddXml(int index, XElement listElement)
		{
            // The target element found at index decides the placement: with no target the node is
            // appended to the list, and with a target it goes before it at index 0 or after it
            // otherwise.
            var target = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            var node = Properties[index];

            var ns = "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02";
            var newName = XName.Get("Property", ns);
			// The parent is set before rendering, so GetBimlFragment on the node sees this item as
			// its parent.
			node.ParentItem = this;
			XObject addNode = null;
			if (node.XmlMapping.XPath != null) {
				addNode = XmlEmitter.ChangeXObjectName(node.XmlMapping.GetXObject(), newName);
			}
			else {
                var bimlFragment = new CulturedStringBuilder();
				node.GetBimlFragment(bimlFragment, 0, false);
                var newElement = XElement.Parse(bimlFragment.ToString());
                if (string.IsNullOrWhiteSpace(newElement.Name.NamespaceName)) {
                    newElement.Name = XName.Get(newElement.Name.LocalName, ns);
                }
                addNode = newElement;
			}

			if (target == null && listElement != null) {
                //Append separator
                var parentElement = listElement;
                var usetab = XmlEmitter.UsesTabSpacing(parentElement);
                // If the list already has nodes, a single tab is enough to indent. Otherwise
                // padding one level deeper than the list is built, starting on a new line.
                // closingTag re-indents the list's end tag at its own level.
                var newIndent = (parentElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, addNewLine: true, useTabSpacing: usetab);
                var closingTag = XmlEmitter.GetLeftPadding(parentElement, 0, addNewLine: true, useTabSpacing: usetab);

                if (newIndent != null && closingTag != null) {
                    var xElement = addNode as XElement;
                    // For an element with children, an indent text node is placed before every
                    // descendant and after the last node, so nested content lines up under the new
                    // element.
                    if (xElement != null && xElement.HasElements) {
                        var middleIndent = (parentElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, addNewLine: false, useTabSpacing: usetab);
                        foreach (var descendant in xElement.Descendants()) {
                            descendant.AddBeforeSelf(middleIndent);
                        }

                        xElement.LastNode.AddAfterSelf(middleIndent);

                        parentElement.Add(newIndent, xElement, closingTag);
                    }
                    else {
                        parentElement.Add(newIndent, addNode, closingTag);
                    }
                }
				else {
					//fallback method
				    parentElement.Add(addNode);
				}
			} else if (target != null) {
		        if (index == 0) {
		            target.AddBeforeSelf(addNode);
		        } else {
		            // Takes its padding from the target's own level, so the new sibling lines up
		            // with it.
		            var leftPadding = XmlEmitter.GetLeftPadding(target, 0, true);
					if (leftPadding != null) {
                        var xElement = addNode as XElement;
                        if (xElement != null && xElement.HasElements) {
                            var middleIndent = XmlEmitter.GetLeftPadding(target, 0, addNewLine: false);
                            foreach (var descendant in xElement.Descendants()) {
                                descendant.AddBeforeSelf(middleIndent);
                            }

                            xElement.LastNode.AddAfterSelf(middleIndent);
                            target.AddAfterSelf(leftPadding, xElement);
                        }
                        else {
                            target.AddAfterSelf(leftPadding, addNode);
                        }
					}
					else {
						//fallback method
						target.AddAfterSelf(new XText(Environment.NewLine), addNode);
					}
				}
			}

			// Rebinds the item to the XML just inserted, so later edits to this item patch that
			// node.
			node.XmlMapping = new XmlMapping(addNode, "Properties", BimlFile);
		}

        private void Properties_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // Fetches the Properties wrapper element, then emits each new item at consecutive
            // positions. Example: startingIndex 2 and count 3 emit items 2, 3 and 4.
            var listElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, "Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Properties.Count, count);
            for (int i = 0; i < count; i++)
            {
                this.Properties_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

		private void Properties_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
		{
            // Emitting is skipped when this node has no XML mapping, no file, or is mapped to
            // something other than an element.
            var parentElement = XmlMapping != null && BimlFile != null ? XmlMapping.GetXObject() as XElement : null;
            if (parentElement != null) {
				var collectionElement = parentElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (collectionElement != null) {
					// The position is offset by where the removed run started, so offset 1 of a
					// removal starting at 4 targets element 5.
					var target = XmlEmitter.GetTargetCollectionXElement(collectionElement, action.OldStartingIndex + index, true);
	                if (target != null) {
                        // Text nodes directly in front of the removed element are taken out with
                        // it, so its indentation does not linger.
                        XText refElement = target.PreviousNode as XText;
                        while (refElement != null && refElement.ToString().Trim().Length == 0)
                        {
                            refElement.Remove();
                            refElement = refElement.PreviousNode as XText;
                        }

						target.Remove();
	                }
                }
            }
        }

		private void Properties_EmitCollectionClearXml()
		{
            var parentElement = XmlMapping != null && BimlFile != null ? XmlMapping.GetXObject() as XElement : null;
            if (parentElement != null) {
                var collectionElement = parentElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (collectionElement != null) {
                    // Clearing drops the whole wrapper element rather than its children one by
                    // one.
                    collectionElement.Remove();
                }
            }
		}

		private void Properties_EmitCollectionMoveXml(int oldIndex, int newIndex)
		{
            var parentElement = XmlMapping != null && BimlFile != null ? XmlMapping.GetXObject() as XElement : null;
			if (parentElement != null) {
				var collectionElement = parentElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
				// Nothing moves for a list of one item or a move to the same position.
				if (collectionElement != null && Properties.Count > 1 && oldIndex != newIndex) {
					var target = XmlEmitter.GetTargetCollectionXElement(collectionElement, oldIndex, true);
					// The anchor is looked up after the moved element is taken out, so it is found
					// in the shortened list. A move to the last position inserts after the element
					// before newIndex; any other move inserts before the element now at newIndex.
					target.Remove();
                    if (newIndex == Properties.Count - 1) {
                        XmlEmitter.GetTargetCollectionXElement(collectionElement, newIndex - 1, true).AddAfterSelf(target);
                    } else {
                        XmlEmitter.GetTargetCollectionXElement(collectionElement, newIndex, true).AddBeforeSelf(target);
                    }
				}
			}
		}
        private void Properties_EmitCollectionReplaceXml(int index)
        {
            var parentElement = XmlMapping != null && BimlFile != null ? XmlMapping.GetXObject() as XElement : null;
            if (parentElement != null) {
                var collectionElement = parentElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (collectionElement != null) {
                    var target = XmlEmitter.GetTargetCollectionXElement(collectionElement, index, true);
                    // The replacing item must already have an XML mapping, because its XObject is
                    // renamed to Property and put in place of the old element.
                    var node = Properties[index];
                    var newName = XName.Get("Property", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    node.ParentItem = this;
                    var xObject = XmlEmitter.ChangeXObjectName(node.XmlMapping.GetXObject(), newName);
                    // The item's mapping is updated to the renamed XObject before it goes into the
                    // document.
                    node.XmlMapping = new XmlMapping(xObject, "Properties", BimlFile);
                    target.ReplaceWith(xObject);
                }
            }
        }
        #region Singleton Emit

        private void Type_EmitSingletonXml()
        {
            var e = this.XmlMapping.GetXObject() as XElement;
            if (e != null) {
                // A null Type removes the unqualified attribute. Any other value writes its string
                // form, including an empty string.
                if (this.Type == null)
                {
                    var attribute = e.Attribute(XName.Get("Type"));
                    if (attribute != null)
                    {
                        attribute.Remove();
                    }
                }
                else
                {
                    XNamespace attributeNamespace = null;
                    XName attributeName = attributeNamespace == null ? XName.Get("Type") : attributeNamespace.GetName("Type");
                    e.SetAttributeValue(attributeName, this.Type == null ? string.Empty : this.Type.ToString());
                }
            }
        }

        private void Disambiguator_EmitSingletonXml()
        {
            var e = this.XmlMapping.GetXObject() as XElement;
            if (e != null) {
                if (this.Disambiguator == null)
                {
                    var attribute = e.Attribute(XName.Get("Disambiguator"));
                    if (attribute != null)
                    {
                        attribute.Remove();
                    }
                }
                else
                {
                    XNamespace attributeNamespace = null;
                    XName attributeName = attributeNamespace == null ? XName.Get("Disambiguator") : attributeNamespace.GetName("Disambiguator");
                    // A non-null value is written only if it came from an assignment that actually
                    // changed Disambiguator. A value that was never changed from its start does
                    // not add the attribute.
                    if (this._isDisambiguatorExplicitlySet) {
                        e.SetAttributeValue(attributeName, this.Disambiguator == null ? string.Empty : this.Disambiguator.ToString());
                    }
                }
            }
        }

        #endregion

		
        /// <summary>
        /// Removes the named collection element together with every text node directly in front of
        /// it. If the parent is then left without child elements and holds only whitespace, that
        /// whitespace is cleared too.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            var parentElement = XmlMapping != null && BimlFile != null ? XmlMapping.GetXObject() as XElement : null;
            if (parentElement != null) {
                var collectionElement = parentElement.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (collectionElement != null) {
                    XText refElement = collectionElement.PreviousNode as XText;
                    while (refElement != null)
                    {
                        // The previous sibling is read before removal, because a removed node no
                        // longer has siblings.
                        XText refElementPrev = refElement.PreviousNode as XText;
                        refElement.Remove();
                        refElement = refElementPrev;
                    }
                    collectionElement.Remove();
                }
                if(!parentElement.HasElements && parentElement.Value.IsNullOrWhiteSpace()) {
                    // Leaves the parent with no child nodes, so no stray indentation remains
                    // inside it.
                    parentElement.RemoveNodes();
                }
            }
        }
        #endregion
        #region Model Support Methods
		private void InitializeAstNode()
		{
            // The collection gets this item as its parent and the name "Properties".
            _properties = new VulcanCollection<PropertyType> { ParentItem         = this, 
                                                              PropertyName      = "Properties" };
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
            // Reports an error when Type was never assigned. An explicit assignment of null still
            // counts as supplied, because only the assignment count is checked.
            if (this._countSetType < 1) {
                validationReporter.Report(this, "Type", Severity.Error, ValidationCode.MissingRequiredProperty, "Required property 'Type' was not supplied for '" + this.ItemLabel + "'.", "Supply a value for 'Type'.");
            }
		}
		
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var returnVal = new VulcanCollection<IFrameworkItem>();
            // Base nodes come first, followed by each property in list order.
            returnVal.AddRange(base.DefinedAstNodes());
           if(this._properties != null) {
            foreach (var aProperty in this._properties) {
                returnVal.Add(aProperty);
            }
            }
            return returnVal;        
        }
		public override string GetSchemaLocalName() {
			// Under any of these four parents, when mapped as part of Annotations, the element
			// name is "Annotation"; in every other case the base class chooses the name.
			if (ParentItem is ElementType && XmlMapping.PropertyName == "Annotations") return "Annotation";
			if (ParentItem is Entry && XmlMapping.PropertyName == "Annotations") return "Annotation";
			if (ParentItem is Unattached && XmlMapping.PropertyName == "Annotations") return "Annotation";
			if (ParentItem is ModelType && XmlMapping.PropertyName == "Annotations") return "Annotation";
			
			return base.GetSchemaLocalName();
		}
		
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// Returns a fresh single-item list holding this item's ScopeBoundary.
			return new List<IScopeBoundary>(){ScopeBoundary};
		}

        public override IFrameworkItem Duplicate() 
        {
            // Duplicates under the current parent with a fresh mapping dictionary.
            return Duplicate(ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) 
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
        	// This call must put an entry for this item and for each property into
        	// duplicateMapping. The lines below read the dictionary directly and would throw
        	// KeyNotFoundException for a missing key.
        	SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
		    // Base state is copied first; then the target is checked for the right type before the
		    // local members are written.
		    base.DuplicateInto(targetItem, duplicateMapping);

            var myselfTyped = targetItem as AnnotationType;

            if (myselfTyped == null) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
			// Each property's duplicate is added to the target before its own contents are filled
			// in, so its children are copied into an item that already has its place in the new
			// tree.
			foreach(var item in Properties) 
            {
                var child = duplicateMapping[item];
				myselfTyped.Properties.Add((PropertyType) child);
                item.DuplicateInto(child, duplicateMapping);	
            }
            // Scalars go through the target's setters, so they count for validation there and may
            // raise notifications.
            myselfTyped.Type = Type;
            myselfTyped.Disambiguator = Disambiguator;
		}
        
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) 
		{
			// Creates an empty node under the given parent that keeps only the property name of
			// this item's XML mapping.
			return new AnnotationType(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName } };
		}
		
    	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Writes "Properties": [ ... ] when the list has items, or always when
			// includeEmptyCollections is set. Each item goes inside its own braces, with a comma
			// before every item after the first.
			if (includeEmptyCollections || this.Properties.Count > 0) {
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
				builder.AppendLine();
				// Any field written after the array must start with a comma.
				includeLeadingComma = true;
				bool currentLeadingComma = true;
				foreach (var collectionItem in this.Properties) 
				{
					builder.AppendFormat("{0}{{ ", currentLeadingComma ? string.Empty : ",");
					bool innerIncludeLeadingComma = false;
					collectionItem.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
					builder.Append(" }");
					currentLeadingComma = false;
				}
				builder.AppendLine("]");
			}

			// Uses a non-short-circuit or, which gives the same result here. With camelCaseNames
			// and Type "x" this writes "type": "x", and a null Type with includeNullValues writes
			// "type": null.
			if (this.Type != null | includeNullValues) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", this.Type == null ? "null" : "\"" + this.Type.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			if (this.Disambiguator != null | includeNullValues) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "disambiguator" : "Disambiguator", this.Disambiguator == null ? "null" : "\"" + this.Disambiguator.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}
		#endregion
		#region Public Static Methods
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) 
		{
            // Resolves a slash-separated parse path to the matching reflection info. "Type" gives
            // the Type property, "Properties/Property" gives the PropertyType type, and
            // "Properties/Property/Name" hands "Name" to PropertyType. Anything else unmatched
            // goes to NamedItem.
            var index = input.IndexOf("/", StringComparison.Ordinal);
            if (index < 0) {
                if (input == "Properties") return typeof(AnnotationType).GetProperty("Properties");
                if (input == "Type") return typeof(AnnotationType).GetProperty("Type");
                if (input == "Disambiguator") return typeof(AnnotationType).GetProperty("Disambiguator");
            }
            else {
                var substring1 = input.Substring(0, index);
                var substring2 = input.Substring(index + 1);
                if (substring1 == "Properties") {
                    var index1 = substring2.IndexOf("/", StringComparison.Ordinal);
                    if (index1 < 0) {
                        if (substring2 == "Property") return typeof(PropertyType);
                    }
                    else {
                        substring1 = substring2.Substring(0, index1);
                        substring2 = substring2.Substring(index1 + 1);
                        if (substring1 == "Property") return PropertyType.GetReflectionInfoFromXmlParsePath(substring2);
                    }
                }
            }

            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}

			
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() 
		{
			// Lists the four properties that can hold this node, matching the parent checks in
			// GetSchemaLocalName.
			return new List<System.Reflection.PropertyInfo>() {
				typeof(ElementType).GetProperty("Annotations"), 
				typeof(Entry).GetProperty("Annotations"), 
				typeof(Unattached).GetProperty("Annotations"), 
				typeof(ModelType).GetProperty("Annotations")
			};
		}

		public override bool StructureEquals(object value) {
			if (!(value is AnnotationType that)) return false;
			return StructureEquals(that);		
		}
		
		private bool StructureEquals(AnnotationType value) {
			if (!base.StructureEquals(value)) return false;
			// Properties are compared position by position. Items that are the same reference are
			// skipped, and otherwise a structural mismatch or a null item on this side returns
			// false.
			if (this.Properties.Count != value.Properties.Count) return false;
			for (int i = 0; i < this.Properties.Count; i++) 
			{
				if (this.Properties[i] != value.Properties[i]) {
					if (this.Properties[i] == null || !this.Properties[i].StructureEquals(value.Properties[i])) return false;
				}
			}
            // Strings are compared by value, using ordinal, case-sensitive equality.
            if (Type != value.Type) return false;
            if (Disambiguator != value.Disambiguator) return false;
			return true;
		}

		public static string FriendlyTypeNameStatic => "AnnotationType";

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        #endregion
		#region Reference/Definition Methods
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var returnList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var item in this.Properties) {
                returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}

            return returnList;
        }
        #endregion
		#region XML Parsing Methods
		protected override void ParseAttribute(XAttribute attribute, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			// Each recognised attribute is annotated with this item and with its property name,
			// then handled without the base class seeing it. Unknown attributes go to the base
			// class.
			if (attribute.Name == "Disambiguator") {
				this.Disambiguator = attribute.Value;
				attribute.AddAnnotation(this);
                attribute.AddAnnotation("Disambiguator");
				return;
			}

			if (attribute.Name == "Type") {
				this.Type = attribute.Value;
				attribute.AddAnnotation(this);
                attribute.AddAnnotation("Type");
				return;
			}

			base.ParseAttribute(attribute, context);
		}
		
		protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			// Only Properties elements in the context's default namespace are read here. Inside
			// them, only Property children are parsed, and other children are skipped without a
			// report.
			if (child.Name == XName.Get("Properties", context.LanguageSettings.DefaultXmlNamespace)) {
				foreach (var item in child.Elements()) {
					if (item.Name == XName.Get("Property", context.LanguageSettings.DefaultXmlNamespace)) {
						var node = new PropertyType(this);
						node.BimlFile = context.BimlFile;
                        // When rebinding is disabled, the new node's own mapped XObject is used
                        // instead of the parsed element.
                        node.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (node.XmlMapping == null ? null : node.XmlMapping.GetXObject()) : item, "Properties", context.BimlFile);
						node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var nodeContext = context.CreateSubContext(item, node);
                        // Each property is parsed fully in its own sub-context before it is added,
                        // so the add handler defines its symbol with the parsed values in place.
                        node.ParseInto(nodeContext);
						this.Properties.Add(node);
					}
				}

			} else {
				base.ParseChild(child, context);
			}

		}
		#endregion
        public static string TypeDefaultValue => null;

        public static string DisambiguatorDefaultValue => null;

		/// <summary>
		/// Hides the base method: Type and Disambiguator default to null, and any other name goes
		/// to NamedItem.
		/// </summary>
		public new static object GetDefaultValue(string propertyName)
		{
            if (propertyName == "Type") return AnnotationType.TypeDefaultValue;
            if (propertyName == "Disambiguator") return AnnotationType.DisambiguatorDefaultValue;
            return NamedItem.GetDefaultValue(propertyName);
		}
		
		public new static T GetDefaultValue<T>(string propertyName)
		{
            // Casts whatever the non-generic lookup returns to T.
            return (T)AnnotationType.GetDefaultValue(propertyName);
		}
		#region Model Emit Native Methods
		public override void GetBimlFragment(CulturedStringBuilder builder, Int32 indentCount, Boolean includeDefaultNamespace) {
			string schemaName = this.GetSchemaLocalName();
		
            builder.Append(indentCount, "<{0}", schemaName); // <Annotation 
            GetBimlAttributeFragment(builder);               //         Type="" />  
			
			if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"{0}\"", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
			}
			
			// A node with no child content is closed with " />" on the same line as its
			// attributes.
			if (!HasAnyBimlChildNodes()) {
                builder.AppendLine(" />");
				return;
			}

            builder.AppendLine(">"); //    >
					
            // Children are written one indent level deeper, and the closing tag goes back at this
            // node's level.
            GetBimlChildFragment(builder, indentCount + 1);

            builder.AppendLine(indentCount, "</{0}>", schemaName); // </Annotation>
		}
		
		public override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
			base.GetBimlAttributeFragment(builder);
			// Type is always written and becomes an empty string when null, while Disambiguator is
			// written only when it is not null. Both values are escaped for use in an attribute.
			builder.Append(" Type=\"{0}\"", this.Type == null ? string.Empty : this.Type.ToString().EscapeXmlAttribute());
			if (Disambiguator != null)
			{
			    builder.Append(" Disambiguator=\"{0}\"", this.Disambiguator == null ? string.Empty : this.Disambiguator.ToString().EscapeXmlAttribute());
			}
		}
		
		public override bool GetBimlChildFragment(CulturedStringBuilder builder, Int32 indentCount) {
			bool hasThisNodeBimlChildNodes = base.GetBimlChildFragment(builder, indentCount);
			// The Properties wrapper is written only when there are items, and then this node
			// reports that it has children.
			if (Properties.Count > 0) {
				hasThisNodeBimlChildNodes = true;
                builder.AppendLine(indentCount, "<Properties>");
                foreach (var item in Properties) {
					item.GetBimlFragment(builder, indentCount + 1, false);
				}

                builder.AppendLine(indentCount, "</Properties>");
			}
			return hasThisNodeBimlChildNodes;
		}
		
		/// <summary>
		/// Matches the condition GetBimlChildFragment uses, so GetBimlFragment does not open an
		/// element it would leave empty.
		/// </summary>
		public override bool HasAnyBimlChildNodes() => Properties.Count > 0 || base.HasAnyBimlChildNodes();
		#endregion
        #endregion
        #endregion
    }
}
