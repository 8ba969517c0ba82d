/*
 * Writes a fixed set of ObjectCounts values into the XML element that XmlMapping ties to this
 * node, one private method per value, all following the same steps. Each method checks its own
 * _is...ExplicitlySet flag, finds or creates one direct child of a given local name in one shared
 * namespace, and overwrites that child's text with the value in invariant format. The methods
 * share only the mapped element, so the order in which they are called decides the order of newly
 * created children, while children that already exist keep their place. Warning 1591, about public
 * members without XML documentation, is off from here to the matching restore at the end.
 */
#pragma warning disable 1591

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Ixvatro.Biml;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;

    #endregion

    public partial class ObjectCounts : AstNode
    {
        #region XML Emitting

        /// <summary>
        /// Writes SignatureEncryptionMechanism into the element mapped to this node. These rules
        /// hold for every emit method below. Nothing happens when the mapped object is not an
        /// XElement or the flag is false. An existing child with the same name is reused. Otherwise
        /// a new child is appended after all existing children, so newly created elements appear in
        /// the order the emit methods are called.
        /// </summary>
        private void SignatureEncryptionMechanism_EmitSingletonXml()
        {
            // GetXObject may yield an attribute, a document or null. The "as" cast turns all of
            // those into null, and the method then returns without writing anything or raising an
            // error.
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            // Everything below runs only on an element target. With no element there is nowhere to
            // put a child, so the flag is not even read.
            if (parent != null)
            {
                // The lookup matches the namespace as well as the local name. An element with this
                // local name in no namespace or another namespace is not found, and a second
                // element is added beside it.
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SignatureEncryptionMechanism", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // Declared without a value. It is assigned on both paths below, found or newly
                // created, before Value is set, which is what the language's definite-assignment
                // rule requires.
                System.Xml.Linq.XElement child;

                // The flag, not the value, decides whether anything is written. A value held while
                // the flag is false is ignored, and an existing child is then neither updated nor
                // removed.
                if (this._isSignatureEncryptionMechanismExplicitlySet)
                {
                    // Element returns only the first match. If the parent holds duplicates, the
                    // later ones keep their old text.
                    child = parent.Element(xName);

                    // Element searches direct children only. A matching element nested deeper, for
                    // example under a grandchild, does not count, and a new direct child is
                    // created anyway.
                    if (child == null)
                    {
                        // The new element is empty and not yet in the tree. It gets its place only
                        // in the Add below, and its text only at the final assignment.
                        child = new System.Xml.Linq.XElement(xName);

                        // The tab style is read from the parent once, and both GetLeftPadding
                        // requests below receive the same flag.
                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Nodes counts text and comment nodes too, so a parent holding only
                        // whitespace still takes the single-tab branch. For example, a parent
                        // written as "<P>\n  </P>" already has the text node "\n  ". Add appends
                        // after it, so the new child starts at "\n  \t", one tab beyond the
                        // closing tag's indentation.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        // This padding goes after the child, ahead of the parent's closing tag, so
                        // that tag keeps its own line. It is requested at level 0, where the
                        // padding before the child uses level 1.
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        // If either padding is missing, both are dropped and the child is added
                        // with no whitespace around it, so a lone leading or trailing padding
                        // never appears.
                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // Order matters: leading padding, then the child, then trailing
                            // padding, so the new element sits on its own indented line.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            // Reached only when a padding helper returned null. The element is
                            // then still written, just without indentation.
                            parent.Add(child);
                        }
                    }

                    // Setting Value replaces all content of the child with one text node;
                    // attributes stay. InvariantCulture keeps the output the same on every
                    // machine, so -12 is always written as "-12" and 4096 as "4096", with no group
                    // separators.
                    child.Value = this.SignatureEncryptionMechanism.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps as SignatureEncryptionMechanism_EmitSingletonXml, for SimpleColumn under
        /// _isSimpleColumnExplicitlySet. Only an element in the same namespace is reused.
        /// </summary>
        private void SimpleColumn_EmitSingletonXml()
        {
            // The mapped object is fetched on every call rather than cached. If the mapping points
            // at a different element between calls, the child goes under that element.
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                // XName.Get returns one shared XName for the same local name and namespace. This
                // lookup therefore matches any element built elsewhere from the same two strings.
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SimpleColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isSimpleColumnExplicitlySet)
                {
                    // A second call with the flag still set lands here with the element made by
                    // the first call. Repeated emits update one element instead of stacking
                    // copies.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Example: for a parent written as "<P/>", Nodes yields nothing and the
                        // count is 0, so the leading padding comes from GetLeftPadding at level 1.
                        // As soon as the parent holds any node at all, the literal tab is used
                        // instead.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // The text is written after the Add, so a newly created element is already in
                    // the tree when it gets its value. A found element loses whatever text it held
                    // before.
                    child.Value = this.SimpleColumn.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for SoapMethodSpecification, gated by
        /// _isSoapMethodSpecificationExplicitlySet. With the flag false, an existing element keeps
        /// its old value.
        /// </summary>
        private void SoapMethodSpecification_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                // The namespace string is written out in full in every method. If one copy
                // differed, that element would be created in another namespace, and later lookups
                // here would not find it.
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SoapMethodSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isSoapMethodSpecificationExplicitlySet)
                {
                    // Null here means no direct child has this exact name. That null is the only
                    // thing that triggers creating the element.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Example: for "<P>\n\t<A/>\n</P>" the nodes are the text "\n\t", A and
                        // the text "\n", a count of 3, so the leading padding is one tab. Added
                        // after the final "\n", it puts the new child on a fresh line, one tab in.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // Add with several arguments appends them next to each other at the
                            // end of the parent, in argument order.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.SoapMethodSpecification.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for SpatialIndex, gated by _isSpatialIndexExplicitlySet. When the parent has
        /// duplicates, only the first is updated.
        /// </summary>
        private void SpatialIndex_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SpatialIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // This check comes before any lookup, so with the flag false the parent is neither
                // searched nor changed.
                if (this._isSpatialIndexExplicitlySet)
                {
                    // With duplicates present, Element picks the earliest one in document order.
                    // Reordering the existing elements therefore changes which one gets updated.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        // The trailing padding is requested on both arms of the leading-padding
                        // choice. Whichever arm ran, the child is followed by a GetLeftPadding
                        // result when one is available.
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            // Example: with a null padding, a parent "<P><A/></P>" gets the new
                            // element directly after A, with no line break or indentation between
                            // the two.
                            parent.Add(child);
                        }
                    }

                    child.Value = this.SpatialIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for Statistic, gated by _isStatisticExplicitlySet. A missing element is
        /// appended after every existing child.
        /// </summary>
        private void Statistic_EmitSingletonXml()
        {
            // Nothing here stores the parent beyond this call, so there is no reference left over
            // between runs.
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Statistic", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isStatisticExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        // The element is built from the same XName used in the search, so the next
                        // call's Element lookup finds it.
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Nodes is read before the Add. The count reflects only what the parent
                        // already held; the new child and its paddings are not yet among those
                        // nodes.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // Because Add appends, a Statistic element created after, say, a
                            // SpatialIndex one ends up below it, whatever order a schema might
                            // list them in.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.Statistic.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for SubroutineParameter, gated by _isSubroutineParameterExplicitlySet.
        /// Nothing is written when the mapped object is not an element.
        /// </summary>
        private void SubroutineParameter_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            // No method here ever clears or changes an explicitly-set flag. When the cast fails, a
            // later call with an element target still writes the value.
            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SubroutineParameter", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // The flag is only read. It stays set after the emit, so every later emit rewrites
                // the same child.
                if (this._isSubroutineParameterExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // The conditional picks only the leading whitespace. If the GetLeftPadding
                        // arm gives null, the null check below sends the method to the unpadded
                        // Add.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            // On this path the element still ends up as the last node of the
                            // parent, just as on the padded path.
                            parent.Add(child);
                        }
                    }

                    // No format string is passed, so the default general format applies, with no
                    // padding or fixed number of digits.
                    child.Value = this.SubroutineParameter.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for SymmetricKey, gated by _isSymmetricKeyExplicitlySet. The element name is
        /// matched with its namespace.
        /// </summary>
        private void SymmetricKey_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                // Only the local name differs between these methods. The namespace is the same for
                // all of them, so they all create siblings in one namespace under one parent.
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SymmetricKey", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isSymmetricKeyExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Example: a parent holding only a comment, "<P><!--x--></P>", has one
                        // node, so the literal tab is used and the new child is placed after the
                        // comment.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // After this call the last node of the parent is the trailing padding,
                            // not the child. The next sibling created here therefore sees a
                            // non-empty parent.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.SymmetricKey.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for SymmetricKeyEncryptionPassword, gated by
        /// _isSymmetricKeyEncryptionPasswordExplicitlySet. The value written is the int count, in
        /// invariant format.
        /// </summary>
        private void SymmetricKeyEncryptionPassword_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("SymmetricKeyEncryptionPassword", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // With the flag unset, this method leaves no trace in the XML, even when other
                // emits create siblings around the spot where it would go.
                if (this._isSymmetricKeyEncryptionPasswordExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Example: after SymmetricKey has been created in an empty parent, the
                        // parent holds at least that child, so the leading padding here is the
                        // literal tab rather than a GetLeftPadding result.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // The child is overwritten on every call with the flag set, so the XML shows
                    // the latest value, not the first one written.
                    child.Value = this.SymmetricKeyEncryptionPassword.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for Synonym, gated by _isSynonymExplicitlySet. An existing element's content
        /// is replaced, not appended to.
        /// </summary>
        private void Synonym_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                // The match is exact and case-sensitive. An element named "synonym" in the same
                // namespace is not reused, and a new Synonym is added beside it.
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Synonym", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isSynonymExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // When the lookup found an element, this line is never reached and Nodes
                        // is not enumerated.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // The three new nodes become the last three children of the parent.
                            // Any text already at the end, such as a closing newline, stays in
                            // front of them.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.Synonym.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for Table, gated by _isTableExplicitlySet. A 0 is written once the flag is
        /// true.
        /// </summary>
        private void Table_EmitSingletonXml()
        {
            // Any element the mapping returns is accepted as the parent. Nothing here checks its
            // name before children are added to it.
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Table", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isTableExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // Example: for a parent "<P>\n</P>" the single text node makes the
                            // count 1. The nodes become "\n", "\t", Table and then the level-0
                            // padding, so Table starts right after "\n\t".
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // A value of 250 gives "250". Earlier text in the element, say "17", is gone
                    // once this line runs.
                    child.Value = this.Table.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableType, gated by _isTableTypeExplicitlySet. TableType and the
        /// TableType... elements below are separate names, so each is looked up on its own.
        /// </summary>
        private void TableType_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // Only this field decides whether TableType is written. The value itself plays no
                // part in that choice.
                if (this._isTableTypeExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // The paddings are attached only together with the new child. An
                            // element that already exists never gains extra whitespace on later
                            // calls.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.TableType.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypeCheckConstraint, gated by
        /// _isTableTypeCheckConstraintExplicitlySet.
        /// </summary>
        private void TableTypeCheckConstraint_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypeCheckConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isTableTypeCheckConstraintExplicitlySet)
                {
                    // A child found here keeps its position and the whitespace around it. No
                    // padding is added for it, and only its text changes below.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // Example: calling this method and then TableTypeComputedColumn on an
                            // element that had neither gives the children in call order, each with
                            // its own padding when both paddings are available.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.TableTypeCheckConstraint.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypeComputedColumn, gated by
        /// _isTableTypeComputedColumnExplicitlySet.
        /// </summary>
        private void TableTypeComputedColumn_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypeComputedColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // A flag set after this method ran has no effect until the method is called again,
                // so the XML is only as current as the last emit.
                if (this._isTableTypeComputedColumnExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Only the first child created in an empty parent goes through
                        // GetLeftPadding at level 1. Every later creation in the same parent finds
                        // at least that child among the nodes and takes the tab.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.TableTypeComputedColumn.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypeDefaultConstraint, gated by
        /// _isTableTypeDefaultConstraintExplicitlySet.
        /// </summary>
        private void TableTypeDefaultConstraint_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypeDefaultConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isTableTypeDefaultConstraintExplicitlySet)
                {
                    // A child written with another prefix still matches when that prefix maps to
                    // the same namespace, because the lookup compares namespace and local name,
                    // not prefixes.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // Each method reads and writes only the child with its own name. This emit
                    // never touches the element written by another one.
                    child.Value = this.TableTypeDefaultConstraint.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypeIndexedColumnSpecification, gated by
        /// _isTableTypeIndexedColumnSpecificationExplicitlySet.
        /// </summary>
        private void TableTypeIndexedColumnSpecification_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                // XName.Get checks that the local name is a valid XML name. A name containing a
                // space would throw here, before any element is searched or created.
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypeIndexedColumnSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isTableTypeIndexedColumnSpecificationExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            // The child's start tag follows the leading padding directly, so the
                            // indentation depends only on the text node just before it.
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.TableTypeIndexedColumnSpecification.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypePrimaryKeyConstraint, gated by
        /// _isTableTypePrimaryKeyConstraintExplicitlySet.
        /// </summary>
        private void TableTypePrimaryKeyConstraint_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypePrimaryKeyConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isTableTypePrimaryKeyConstraintExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            // This path still writes the value. A target whose padding cannot be
                            // derived loses only layout, not data.
                            parent.Add(child);
                        }
                    }

                    // The same element is written whether it was found or created, so from here on
                    // both cases look alike in the output.
                    child.Value = this.TableTypePrimaryKeyConstraint.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypeSimpleColumn, gated by _isTableTypeSimpleColumnExplicitlySet. It
        /// does not share an element with SimpleColumn.
        /// </summary>
        private void TableTypeSimpleColumn_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypeSimpleColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isTableTypeSimpleColumnExplicitlySet)
                {
                    // This lookup is separate from the SimpleColumn one. After both emits run with
                    // their flags set, the parent holds two distinct children.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // Only this element's own text is replaced. A SimpleColumn sibling keeps its
                    // value.
                    child.Value = this.TableTypeSimpleColumn.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for TableTypeUniqueConstraint, gated by
        /// _isTableTypeUniqueConstraintExplicitlySet. It does not share an element with
        /// UniqueConstraint.
        /// </summary>
        private void TableTypeUniqueConstraint_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("TableTypeUniqueConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // With the flag false the method returns having done nothing but fetch the parent
                // and build the name.
                if (this._isTableTypeUniqueConstraintExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        // Level 0 and the leading request share the same usesTabs value and the
                        // same third argument; only the level differs.
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    child.Value = this.TableTypeUniqueConstraint.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for UniqueConstraint, gated by _isUniqueConstraintExplicitlySet.
        /// </summary>
        private void UniqueConstraint_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("UniqueConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                if (this._isUniqueConstraintExplicitlySet)
                {
                    // This search names UniqueConstraint in full, so it never returns a
                    // TableTypeUniqueConstraint sibling.
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // When TableTypeUniqueConstraint and this method both run, the two values go
                    // into two separate elements.
                    child.Value = this.UniqueConstraint.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps for User, gated by _isUserExplicitlySet. As in every method here, the padding
        /// is computed only when a new element is created.
        /// </summary>
        private void User_EmitSingletonXml()
        {
            System.Xml.Linq.XElement parent = XmlMapping.GetXObject() as System.Xml.Linq.XElement;

            if (parent != null)
            {
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("User", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                System.Xml.Linq.XElement child;

                // User is written only when its flag is set, like every other value here. The emit
                // methods do not depend on one another's flags.
                if (this._isUserExplicitlySet)
                {
                    child = parent.Element(xName);

                    if (child == null)
                    {
                        child = new System.Xml.Linq.XElement(xName);

                        bool usesTabs = XmlEmitter.UsesTabSpacing(parent);
                        // Example: a parent that User is the first to fill has no nodes, so the
                        // level-1 GetLeftPadding result is used. A parent that already received
                        // other children gets the tab.
                        System.Xml.Linq.XText leftPadding1 = parent.Nodes().Count() > 0 ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, usesTabs);
                        System.Xml.Linq.XText leftPadding2 = XmlEmitter.GetLeftPadding(parent, 0, true, usesTabs);

                        if (leftPadding1 != null && leftPadding2 != null)
                        {
                            parent.Add(leftPadding1, child, leftPadding2);
                        }
                        else
                        {
                            parent.Add(child);
                        }
                    }

                    // The method returns nothing. Callers see its effect only in the mapped
                    // element.
                    child.Value = this.User.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
