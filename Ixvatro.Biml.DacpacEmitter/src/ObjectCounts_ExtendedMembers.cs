/*
 * Writes a set of properties of this object into the XML element returned by
 * XmlMapping.GetXObject(), one child element per property, all in the same DAC serialization
 * namespace. Every private method here follows one shape: get the parent element, stop if there is
 * none or if the property's _is...ExplicitlySet flag is false, find or create the named wrapper
 * child, then overwrite its text with the property formatted under the invariant culture. A newly
 * created wrapper goes after the parent's existing nodes, with whitespace text on both sides when
 * XmlEmitter supplies both padding nodes. None of these methods calls another, and their only
 * shared input is XmlMapping; System.Linq is imported for the Count() test on the parent's nodes.
 */
using System.Linq;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts
    {
        #region SingletonXmlEmitters
        /// <summary>
        /// Writes AssemblySource into a child named "AssemblySources". The element name is a string
        /// literal and does not follow the property name, so renaming the property leaves the XML
        /// unchanged.
        /// </summary>
        private void AssemblySource_EmitSingletonXml()
        {
            // The as-cast gives null both when GetXObject() returns null and when it returns a
            // node that is not an element, such as an attribute or a document. In either case the
            // method ends without touching any XML.
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            // XName.Get joins the local name and the namespace URI into one expanded name.
            // Element() below matches on both parts, so a child named AssemblySources in no
            // namespace is not found, and a second, namespaced child is added next to it.
            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("AssemblySources", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // A false flag ends the method before the tree is read. An AssemblySources child left
            // by an earlier call is neither removed nor updated, so it keeps its old text.
            if (this._isAssemblySourceExplicitlySet == false)
            {
                return;
            }

            // Element() looks only at direct children and returns the first one with a matching
            // name. Because of this reuse, calling the method again updates the same element and
            // does not append another one.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // If the parent has any child node at all, the left padding is one literal tab. If
                // it has none, XmlEmitter.GetLeftPadding is called with level 1.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                // Both padding nodes must be non-null for either to be used. If only one comes
                // back null, the element is still added, but with no whitespace on either side.
                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // Setting XElement.Value removes all existing child nodes and leaves one text node.
            // Using the invariant culture keeps the text the same whatever the current thread's
            // culture is.
            wrapperElement.Value = this.AssemblySource.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes AsymmetricKey into "AsymmetricKeys". Trace with the flag set and an empty parent:
        /// Count() is 0, so leftPad comes from GetLeftPadding(parent, 1, ...). The wrapper and its
        /// padding are appended and the text is set. On a second call, Element() finds that
        /// wrapper, the creation block is skipped, and only the text is replaced.
        /// </summary>
        private void AsymmetricKey_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("AsymmetricKeys", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The parent check comes before this one. When the mapping holds no element,
            // _isAsymmetricKeyExplicitlySet is never read.
            if (this._isAsymmetricKeyExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // Count() counts every kind of child node, including text and comments, not only
                // elements. A parent that holds only whitespace therefore counts as non-empty and
                // gets the literal tab.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // The property is read when this line runs. A later change to AsymmetricKey reaches
            // the XML only if the method is called again.
            wrapperElement.Value = this.AsymmetricKey.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes AuditAction into "AuditActions". New wrappers are appended at the end of the
        /// parent's nodes. Sibling order therefore follows the order in which these methods first
        /// create their wrappers: if this method runs before the AssemblySource one on an empty
        /// parent, AuditActions comes first.
        /// </summary>
        private void AuditAction_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            // The element is created with this same expanded name, so it carries the DAC
            // serialization namespace.
            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("AuditActions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isAuditActionExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                // useTabSpacing is computed only when a wrapper is created, and only the
                // GetLeftPadding calls use it. The literal-tab branch on the next line ignores it.
                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    // Add inserts the three nodes in argument order: left padding, then the
                    // wrapper, then right padding.
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.AuditAction.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes AuditActionGroup into "AuditActionGroups". Example: the parent already has 2
        /// child nodes, so Count() is 2 and leftPad is a new tab text node. rightPad is still
        /// computed by GetLeftPadding with level 0.
        /// </summary>
        private void AuditActionGroup_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("AuditActionGroups", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // When the flag is false, nothing is written, whatever value AuditActionGroup
            // currently holds.
            if (this._isAuditActionGroupExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    // This branch runs when GetLeftPadding returns null for at least one side. The
                    // wrapper then sits directly against its neighbours, with no whitespace text
                    // around it.
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.AuditActionGroup.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes AuditActionSpecification into "AuditActionSpecifications". If the parent already
        /// has two such children, Element() returns the first in document order. Only that first
        /// one receives the new text, and the second keeps whatever it held.
        /// </summary>
        private void AuditActionSpecification_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("AuditActionSpecifications", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isAuditActionSpecificationExplicitlySet == false)
            {
                return;
            }

            // The lookup happens only after both early returns, so a null parent or a false flag
            // never reaches the tree search.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // Setting Value also discards any child elements the wrapper may hold, so after this
            // line the wrapper contains just the formatted text.
            wrapperElement.Value = this.AuditActionSpecification.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes BrokerPriority into "BrokerPriorities". The element name is not the property name
        /// plus a final "s", so it has to be copied exactly when a similar method is written.
        /// </summary>
        private void BrokerPriority_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            // The namespace string is the same literal used by every method in this region.
            // Changing it in one place alone would put that wrapper in a different namespace from
            // its siblings.
            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("BrokerPriorities", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isBrokerPriorityExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // A new XText is built on each creation, so each wrapper gets its own padding node
                // and does not share one with another method's wrapper.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                // The right padding always uses level 0, whether the parent was empty or not. Only
                // the left padding depends on the parent's node count.
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.BrokerPriority.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes BuiltInServerRole into "BuiltInServerRoles". This is the last method in the
        /// region whose element name differs from its property name. From BuiltInType onward, each
        /// element name equals its property name.
        /// </summary>
        private void BuiltInServerRole_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("BuiltInServerRoles", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // Because this test follows the XName creation, a false flag still builds the name and
            // then returns without using it.
            if (this._isBuiltInServerRoleExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                // UsesTabSpacing is given the parent element and is evaluated each time a wrapper
                // is created. Its result is not stored on the object.
                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.BuiltInServerRole.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes BuiltInType into an element of the same name, "BuiltInType". This differs from
        /// the plural wrapper names used by the methods before it.
        /// </summary>
        private void BuiltInType_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("BuiltInType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isBuiltInTypeExplicitlySet == false)
            {
                return;
            }

            // If a BuiltInType child already exists, none of the padding logic below runs. The
            // existing whitespace around that child stays exactly as it is.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // The text is assigned on every call where the flag is set, even if the value has not
            // changed. Writing the same text again leaves the serialized XML the same.
            wrapperElement.Value = this.BuiltInType.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes Certificate into a "Certificate" child. The method returns void, so a caller
        /// cannot tell whether it wrote anything, returned early on a null parent, or returned
        /// early because the flag was false.
        /// </summary>
        private void Certificate_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("Certificate", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // _isCertificateExplicitlySet is the only thing that decides whether the property is
            // emitted. The property's own value plays no part in that choice.
            if (this._isCertificateExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // On a non-empty parent the tab is a single character, whatever the nesting depth
                // or tab setting. Only the empty-parent case asks XmlEmitter for depth-aware
                // padding.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.Certificate.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes CheckConstraint into a "CheckConstraint" child, following the same parent, flag,
        /// find-or-create, set-text order as the methods above.
        /// </summary>
        private void CheckConstraint_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("CheckConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isCheckConstraintExplicitlySet == false)
            {
                return;
            }

            // A reused CheckConstraint element keeps its position among its siblings. Only newly
            // created wrappers are placed at the end.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // Count() > 0 only tests whether at least one child node exists. The exact count
                // does not change which padding is chosen.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.CheckConstraint.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ClrFunctionImplementation into a "ClrFunctionImplementation" child. If a parent
        /// element reached through XmlMapping has already been removed from its document, the write
        /// still succeeds but affects only that detached element.
        /// </summary>
        private void ClrFunctionImplementation_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ClrFunctionImplementation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isClrFunctionImplementationExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            // The creation block runs at most once for a given parent and name, as long as the
            // wrapper is not removed later. After that, Element() finds it on every later call.
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // The formatted value must come from ToString(IFormatProvider). Changing the property
            // to a type without that overload would stop this line from compiling.
            wrapperElement.Value = this.ClrFunctionImplementation.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ClrFunctionOrderedColumnSpecification into an element of the same name. It is the
        /// longest local name in this region, and it is still matched against the parent's direct
        /// children only.
        /// </summary>
        private void ClrFunctionOrderedColumnSpecification_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ClrFunctionOrderedColumnSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isClrFunctionOrderedColumnSpecificationExplicitlySet == false)
            {
                return;
            }

            // A ClrFunctionOrderedColumnSpecification element nested deeper than one level below
            // the parent is not found here, so a new direct child is created.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.ClrFunctionOrderedColumnSpecification.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ClrMethod into a "ClrMethod" child. Example: the flag is now false and the parent
        /// holds a ClrMethod child from an earlier flagged call. The method returns early and that
        /// child keeps its earlier text.
        /// </summary>
        private void ClrMethod_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ClrMethod", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isClrMethodExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // With no child nodes, the level-1 argument to GetLeftPadding gives the first line
                // inside an empty parent its left padding, while the closing side uses level 0.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.ClrMethod.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ClrMethodParameter into a "ClrMethodParameter" child. Its steps and early-return
        /// points match ClrMethod_EmitSingletonXml, but it uses its own flag and property.
        /// </summary>
        private void ClrMethodParameter_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ClrMethodParameter", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isClrMethodParameterExplicitlySet == false)
            {
                return;
            }

            // ClrMethod and ClrMethodParameter are different local names, so Element() never
            // confuses one wrapper with the other.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.ClrMethodParameter.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ClrProperty into a "ClrProperty" child. The parent is fetched from XmlMapping on
        /// every call and is not cached, so the method writes into whatever element the mapping
        /// holds at that moment.
        /// </summary>
        private void ClrProperty_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ClrProperty", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isClrPropertyExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // When this method runs after another method has already added a wrapper to an
                // empty parent, the parent is no longer empty. This call therefore takes the
                // literal-tab branch.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.ClrProperty.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ColumnSet into a "ColumnSet" child, creating it at the end of the parent's nodes
        /// if no namespaced ColumnSet child exists yet.
        /// </summary>
        private void ColumnSet_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ColumnSet", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isColumnSetExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                // Both padding nodes are tested together, so padding is all or nothing: either
                // both whitespace nodes surround the wrapper, or neither does.
                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.ColumnSet.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ColumnStoreIndex into a "ColumnStoreIndex" child. Everything before the flag test
        /// reads state only, so a call with the flag false leaves the parent unchanged.
        /// </summary>
        private void ColumnStoreIndex_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ColumnStoreIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isColumnStoreIndexExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // Replacing the text through Value keeps the wrapper element itself, and any
            // attributes it has, in place. Only its child nodes are swapped out.
            wrapperElement.Value = this.ColumnStoreIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes ComputedColumn into a "ComputedColumn" child under the same namespace, parent,
        /// and flag rules as its neighbours in this region.
        /// </summary>
        private void ComputedColumn_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("ComputedColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isComputedColumnExplicitlySet == false)
            {
                return;
            }

            // A ComputedColumn child in a different namespace does not count as a match, so this
            // lookup misses it and a namespaced wrapper is created beside it.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.ComputedColumn.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes Contract into a "Contract" child. The wrapper is found or created only after
        /// _isContractExplicitlySet has been checked, so the flag alone decides whether a Contract
        /// element can appear.
        /// </summary>
        private void Contract_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("Contract", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isContractExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // The ternary picks the padding from the parent's state before the wrapper is
                // added. The new wrapper itself never affects its own left padding.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.Contract.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes Credential into a "Credential" child. The value text replaces the element content
        /// completely, so nothing from earlier calls builds up inside it.
        /// </summary>
        private void Credential_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("Credential", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isCredentialExplicitlySet == false)
            {
                return;
            }

            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                // Example: the parent already holds one padded wrapper from another method in this
                // region. Count() is at least 1, so the Credential wrapper gets a literal tab on
                // its left.
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            wrapperElement.Value = this.Credential.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes CryptographicProvider into a "CryptographicProvider" child, the last emitter in
        /// this region. Like the others, it writes nothing unless a parent element exists and
        /// _isCryptographicProviderExplicitlySet is true.
        /// </summary>
        private void CryptographicProvider_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parentElement = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (parentElement == null)
            {
                return;
            }

            System.Xml.Linq.XName localName = System.Xml.Linq.XName.Get("CryptographicProvider", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            if (this._isCryptographicProviderExplicitlySet == false)
            {
                return;
            }

            // If several methods in this region are called on one parent, the wrapper for this
            // method is created only if it is missing. An element that already exists is reused
            // and only its text is updated.
            System.Xml.Linq.XElement wrapperElement = parentElement.Element(localName);
            if (wrapperElement == null)
            {
                wrapperElement = new System.Xml.Linq.XElement(localName);

                bool useTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(parentElement);
                System.Xml.Linq.XText leftPad = parentElement.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing);
                System.Xml.Linq.XText rightPad = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);

                if (leftPad != null && rightPad != null)
                {
                    parentElement.Add(leftPad, wrapperElement, rightPad);
                }
                else
                {
                    parentElement.Add(wrapperElement);
                }
            }

            // The element text is the invariant-culture string of CryptographicProvider at the
            // time of the call. It replaces whatever that wrapper held before.
            wrapperElement.Value = this.CryptographicProvider.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
