/*
 * Writes twenty-one properties of ObjectCounts into the XML element this node is mapped to. Each
 * property has its own private method, and all of them follow the same steps. Each method reads
 * the mapped object from XmlMapping and does nothing unless that object is an XElement and the
 * property's explicitly-set flag is true. It then finds, or creates and appends, a child element
 * named after the property in the DAC serialization namespace, and replaces that child's text with
 * the property value formatted with the invariant culture. The methods share nothing but the
 * mapped element, so they can run in any order; new children land in the order the methods run,
 * and an existing child is updated rather than duplicated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using Ixvatro.Languages.Biml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts : AstNode
    {
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "FileTable" />.
        /// </summary>
        private void FileTable_EmitSingletonXml()
        {
            // GetXObject may return any XObject; the as cast turns anything other than an element,
            // such as an attribute or a null mapping, into null, and the method then emits
            // nothing.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // The name pairs the local name FileTable with the DAC serialization namespace, so
                // a child with the same local name in another namespace, or in no namespace, is
                // not matched by the lookup below.
                var elementName = XName.Get("FileTable", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // A property that was never explicitly set is skipped entirely; an element already
                // present for it is left as it is rather than removed or cleared.
                if (_isFileTableExplicitlySet)
                {
                    // Element returns the first child with exactly this name, which lets a
                    // repeated call update the existing node in place instead of appending a
                    // duplicate.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        // The tab-or-space decision is taken from the parent itself and passed to
                        // both padding calls, so any whitespace XmlEmitter builds follows the
                        // parent's existing style.
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // Worked case: a parent with no nodes yet gets depth-1 padding from
                        // XmlEmitter. A parent that already has any node, even a lone whitespace
                        // or comment node, gets a single literal tab instead. After an earlier
                        // insert here, that tab follows the insert's depth-0 trailing padding.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        // The trailing padding is requested at depth 0, one less than the leading
                        // padding for an empty parent, and goes after the new child.
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        // When the parent already has nodes, tab0 is a fresh XText and cannot be
                        // null, so only tab1 decides; for an empty parent, either padding call
                        // returning null falls back to a bare insert.
                        if(tab0 != null && tab1 != null)
                        {
                            // Add appends to the end of the parent's children in argument order,
                            // so the padding, the element and the trailing padding stay adjacent
                            // and come after any existing content.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            // Without padding the element is still attached, only without
                            // surrounding whitespace, so a set property is written even when no
                            // padding was returned.
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Setting Value replaces all of the child's content with a single text node;
                    // formatting with InvariantCulture keeps the text independent of the current
                    // thread's culture.
                    propertyXml.Value = FileTable.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "ForeignKeyConstraint" />.
        /// </summary>
        private void ForeignKeyConstraint_EmitSingletonXml()
        {
            // The mapped object is fetched again on every call rather than cached, so each emitter
            // writes to whatever element the mapping returns at that moment.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("ForeignKeyConstraint", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // The flag, not the property value, controls output: a property explicitly set to
                // its default is still written, while an unset one is omitted whatever its value.
                if (_isForeignKeyConstraintExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    // Creation and placement happen only on the first emit for this parent; later
                    // calls skip straight to the value assignment.
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // Example: a parent that already holds a FileTable child with its two
                        // paddings has three nodes, so the new ForeignKeyConstraint child gets a
                        // single tab before it instead of computed padding.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // An existing ForeignKeyConstraint child keeps its position and surrounding
                    // whitespace; only its text changes to the current value.
                    propertyXml.Value = ForeignKeyConstraint.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "FullTextCatalog" />.
        /// </summary>
        private void FullTextCatalog_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("FullTextCatalog", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isFullTextCatalogExplicitlySet)
                {
                    // If the parent already contains several FullTextCatalog children, only the
                    // first is found and updated; the others keep their old text.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // Nodes().Count() walks every child node just to test for emptiness; only
                        // a count of zero asks XmlEmitter for depth-1 padding.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            // The three nodes are added in one call, so no other node can end up
                            // between the padding and the element.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The same value always produces the same characters here, whatever the
                    // machine's regional settings are.
                    propertyXml.Value = FullTextCatalog.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "FullTextIndex" />.
        /// </summary>
        private void FullTextIndex_EmitSingletonXml()
        {
            // A null result from the cast ends the method before the flag is read, so a node that
            // is not mapped to an element produces no output.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("FullTextIndex", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isFullTextIndexExplicitlySet)
                {
                    // Together with the creation branch, this lookup keeps one FullTextIndex child
                    // per parent when the parent starts without one.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        // Worked case for an empty parent: Count() is 0, so both paddings come
                        // from XmlEmitter at depths 1 and 0. If both are non-null, the parent ends
                        // up as leading padding, the FullTextIndex element, then trailing padding.
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The assignment runs for both new and reused children, so calling again after
                    // the property changes refreshes the text.
                    propertyXml.Value = FullTextIndex.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "FullTextStopList" />.
        /// </summary>
        private void FullTextStopList_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("FullTextStopList", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // When _isFullTextStopListExplicitlySet is false, the call changes nothing, which
                // keeps unset properties out of the emitted XML.
                if (_isFullTextStopListExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        // The new element starts empty and gets its text only at the end, after it
                        // has been attached, so both the new and the existing path share one
                        // assignment.
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        // Both paddings must be non-null to be used; if only one is available,
                        // neither is inserted.
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // FullTextStopList.ToString(CultureInfo.InvariantCulture) becomes the child's
                    // entire text content.
                    propertyXml.Value = FullTextStopList.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "Index" />.
        /// </summary>
        private void Index_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // XName matching is case-sensitive on both the local name Index and the namespace,
                // so a child differing only in case counts as absent and a new one is created.
                var elementName = XName.Get("Index", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isIndexExplicitlySet)
                {
                    // Reusing the found child keeps its attributes, because the Value setter below
                    // replaces only its content nodes.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // Both paddings are computed before the child is attached, so they reflect
                        // the parent as it was before this insert.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Any child elements previously nested inside Index are removed by this
                    // assignment, leaving only the value text.
                    propertyXml.Value = Index.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "InlineTableValuedFunction" />.
        /// </summary>
        private void InlineTableValuedFunction_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // Every emitter in this class passes the same namespace, so all property children
                // are siblings in one namespace.
                var elementName = XName.Get("InlineTableValuedFunction", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isInlineTableValuedFunctionExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        // The spacing style is read only when a new child is needed, so updating
                        // an existing child never inspects the parent's whitespace.
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            // A bare insert appends the element directly after the parent's last
                            // node with no whitespace between them.
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The value is written after placement, so a failure in ToString leaves an
                    // empty InlineTableValuedFunction element already attached to the parent.
                    propertyXml.Value = InlineTableValuedFunction.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "LinkedServer" />.
        /// </summary>
        private void LinkedServer_EmitSingletonXml()
        {
            // As in every emitter here, the element comes from the mapping and not from a
            // parameter, so this method needs the mapping to be in place before it is called.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("LinkedServer", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // Only the explicitly-set flag is checked; the LinkedServer value itself is never
                // compared to anything before it is written.
                if (_isLinkedServerExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        // This test is the only choice between padded and bare insertion; the tab
                        // flag has already been applied inside the padding values.
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The child's text is whatever LinkedServer.ToString returns with the
                    // invariant culture.
                    propertyXml.Value = LinkedServer.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "LinkedServerLogin" />.
        /// </summary>
        private void LinkedServerLogin_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("LinkedServerLogin", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // With the flag false, an existing LinkedServerLogin child keeps its previous
                // text, so clearing the flag does not erase earlier output.
                if (_isLinkedServerLoginExplicitlySet)
                {
                    // The lookup searches direct children only, so a LinkedServerLogin element
                    // nested deeper in the parent is not found and a new direct child is created.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            // In this branch the new child sits flush against whatever node came
                            // before it.
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Written for both the new and the found child, so the element always ends
                    // with the current LinkedServerLogin value.
                    propertyXml.Value = LinkedServerLogin.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "Login" />.
        /// </summary>
        private void Login_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // The local name must match the property name exactly for the lookup to find a
                // Login child written earlier.
                var elementName = XName.Get("Login", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isLoginExplicitlySet)
                {
                    // Finding an existing Login child skips all whitespace handling, so its layout
                    // is never recomputed.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        // The depth-0 padding is computed even when the parent already has nodes,
                        // because it is always placed after the new element.
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // InvariantCulture keeps the Login text stable across cultures.
                    propertyXml.Value = Login.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "MasterKey" />.
        /// </summary>
        private void MasterKey_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("MasterKey", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // Nothing is written for MasterKey unless its explicitly-set flag is true.
                if (_isMasterKeyExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        // The element is created in the same namespace that the lookup just failed
                        // to find, so the next call finds it.
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            // Appending at the end places MasterKey after any property children
                            // already emitted into this parent.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The Value setter leaves one text node holding the formatted MasterKey value.
                    propertyXml.Value = MasterKey.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "MessageType" />.
        /// </summary>
        private void MessageType_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // Built once per call; the flag check that follows decides whether the name is
                // used at all.
                var elementName = XName.Get("MessageType", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isMessageTypeExplicitlySet)
                {
                    // A non-null result means this parent already has a MessageType child, written
                    // by an earlier call or already present in the element.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // In a non-empty parent the single tab is used whatever the tab flag
                        // returned; only the empty-parent path asks XmlEmitter to apply the flag.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Existing content inside the MessageType child is discarded before the new
                    // text is set.
                    propertyXml.Value = MessageType.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "MultiStatementTableValuedFunction" />.
        /// </summary>
        private void MultiStatementTableValuedFunction_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // The local name is the full property name, unshortened, and must match exactly
                // for an earlier MultiStatementTableValuedFunction child to be reused.
                var elementName = XName.Get("MultiStatementTableValuedFunction", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isMultiStatementTableValuedFunctionExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        // The spacing style is read from the parent on every insert, not stored
                        // between calls.
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            // The leading padding, the element and the trailing padding go in as
                            // one ordered group at the end of the parent.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Formatting uses InvariantCulture, so the text is the same on every machine.
                    propertyXml.Value = MultiStatementTableValuedFunction.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "PartitionFunction" />.
        /// </summary>
        private void PartitionFunction_EmitSingletonXml()
        {
            // If the cast yields null, PartitionFunction is not written even when its flag is set.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("PartitionFunction", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // An explicitly set PartitionFunction is written even if its value is the type's
                // default.
                if (_isPartitionFunctionExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        // Trailing padding is computed for the parent's own depth, 0, not the
                        // child's.
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // PartitionFunction's text is replaced, not appended to, so repeated calls
                    // never accumulate values.
                    propertyXml.Value = PartitionFunction.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "PartitionScheme" />.
        /// </summary>
        private void PartitionScheme_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // The same namespace as the other emitters keeps PartitionScheme findable by the
                // same kind of lookup on later calls.
                var elementName = XName.Get("PartitionScheme", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isPartitionSchemeExplicitlySet)
                {
                    // Returning the first match means a parent with two PartitionScheme children
                    // only ever has the first one updated.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // An empty parent takes depth-1 leading padding from XmlEmitter; otherwise
                        // a single tab is used.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The invariant-culture text becomes PartitionScheme's only content.
                    propertyXml.Value = PartitionScheme.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "PartitionValue" />.
        /// </summary>
        private void PartitionValue_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("PartitionValue", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // The flag allows a PartitionValue that was explicitly set to be written, while a
                // default that was never set is left out.
                if (_isPartitionValueExplicitlySet)
                {
                    // Reuse keeps PartitionValue in its original position among its siblings.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            // Whitespace goes on both sides, so the nodes after the new child
                            // start on fresh padding.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The Value setter removes any nested content before the PartitionValue text
                    // is added.
                    propertyXml.Value = PartitionValue.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "PrimaryKeyConstraint" />.
        /// </summary>
        private void PrimaryKeyConstraint_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // The element name combines PrimaryKeyConstraint with the shared DAC namespace.
                var elementName = XName.Get("PrimaryKeyConstraint", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isPrimaryKeyConstraintExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    // A missing PrimaryKeyConstraint child leads to creation; a present one goes
                    // straight to the value update.
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        // Both paddings must be present; a null from XmlEmitter for an empty
                        // parent means a bare insert.
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // PrimaryKeyConstraint's value is written last, after the element is attached.
                    propertyXml.Value = PrimaryKeyConstraint.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "Procedure" />.
        /// </summary>
        private void Procedure_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // Procedure must match exactly, including case and namespace, for an existing
                // child to be updated rather than duplicated.
                var elementName = XName.Get("Procedure", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isProcedureExplicitlySet)
                {
                    // The lookup runs only after the flag passes, so an unset Procedure never
                    // reads the parent's children.
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            // Add places the trio after the parent's last node, so Procedure
                            // follows any children emitted before it.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The culture-invariant text replaces whatever the Procedure child held
                    // before.
                    propertyXml.Value = Procedure.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "Queue" />.
        /// </summary>
        private void Queue_EmitSingletonXml()
        {
            // Each emitter resolves the parent independently; Queue is written only when that
            // resolution yields an element.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("Queue", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // An unset Queue leaves the parent unchanged, including any Queue child already
                // present.
                if (_isQueueExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        // Any existing node, including a whitespace-only text node, counts toward
                        // the non-empty case here.
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Queue's text is set through the Value setter, which replaces all existing
                    // content.
                    propertyXml.Value = Queue.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "QueueEventNotification" />.
        /// </summary>
        private void QueueEventNotification_EmitSingletonXml()
        {
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                // QueueEventNotification is matched as a whole local name in the shared namespace.
                var elementName = XName.Get("QueueEventNotification", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                if (_isQueueEventNotificationExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    // A null result here leads to creating a new QueueEventNotification child and
                    // placing it at the end of the parent.
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        // Depth 0 for the trailing padding mirrors the depth-1 leading padding
                        // used when the parent is empty.
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // The final text is the invariant-culture form of QueueEventNotification.
                    propertyXml.Value = QueueEventNotification.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Used to serialize singleton persisted Xml equivalent of property <see cref = "RemoteServiceBinding" />.
        /// </summary>
        private void RemoteServiceBinding_EmitSingletonXml()
        {
            // The method emits nothing unless the mapping yields an XElement.
            var parentObject = XmlMapping.GetXObject() as XElement;
            if (parentObject != null)
            {
                var elementName = XName.Get("RemoteServiceBinding", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"); 
                // Only an explicitly set RemoteServiceBinding is written; otherwise the parent is
                // left exactly as it was.
                if (_isRemoteServiceBindingExplicitlySet)
                {
                    XElement propertyXml  = parentObject.Element(elementName);
                    if(propertyXml == null)
                    {
                        propertyXml = new XElement(elementName);
                        
                        var tab = XmlEmitter.UsesTabSpacing(parentObject);                  
                        var tab0 = parentObject.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentObject, 1, true, tab);
                        var tab1 = XmlEmitter.GetLeftPadding(parentObject, 0, true, tab);                   
                        if(tab0 != null && tab1 != null)
                        {
                            // The padded RemoteServiceBinding child is appended after every node
                            // already in the parent.
                            parentObject.Add(tab0, propertyXml, tab1);
                        }
                        else
                        {
                            parentObject.Add(propertyXml);
                        }
                    }
                    // Setting Value leaves RemoteServiceBinding holding only the invariant-culture
                    // text of the property.
                    propertyXml.Value = RemoteServiceBinding.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
