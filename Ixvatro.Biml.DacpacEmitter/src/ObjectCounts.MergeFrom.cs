/*
 * Copies every per-kind value from another ObjectCounts into this node and points the matching
 * child elements of this node's own mapped XML at this node. The base merge always runs first, and
 * the per-kind work runs only when the incoming item is an ObjectCounts. This node's XML element
 * is read once into x and shared by every kind. Each kind looks up its child by a fixed name,
 * swaps that child's IFrameworkItem annotation for this object, then overwrites its property with
 * source's value. Kinds do not depend on one another, so a missing element for one leaves the
 * others unaffected.
 */
using System.ComponentModel;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts : AstNode
    {
        /// <summary>
        /// Merges the per-kind values of another ObjectCounts into this one. For each kind it first
        /// points the matching child element of this node's XML back at this object, then copies
        /// the value from the source. The attribute hides the member from IntelliSense unless
        /// advanced members are shown; it stays public and callable.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Runs first and before the type check, so the base class merges its part even when
            // frameworkItem is not an ObjectCounts. unboundReferences and mergeBoundXObjects are
            // passed only to this call. The re-linking below runs whatever mergeBoundXObjects
            // holds.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            // as yields null both when frameworkItem is null and when it is some other
            // IFrameworkItem type, and neither case throws here. In both cases only the base merge
            // has run, and every property of this object keeps its value.
            var source = frameworkItem as ObjectCounts;

            // When frameworkItem is this very object, source is this as well. Every assignment
            // below then writes a value onto itself and changes nothing, so the values come out
            // exactly as they went in. The only visible effect is that this node's own child
            // elements are annotated with this node again.
            if (source != null)
            {
                // x is this node's own mapped XML, not the source's. It is null when GetXObject
                // returns null or returns an XObject that is not an XElement, such as an attribute
                // or a document. Every block then skips its re-linking but still copies its
                // property. So values can change here with no XML element linked back to this
                // object.
                var x = XmlMapping.GetXObject()  as XElement;

                {
                    // Every element is looked up under this one namespace URI. A child with the
                    // same local name in another namespace, or in no namespace, is not matched,
                    // and that kind's re-linking silently does nothing. XName.Get returns the
                    // shared, atomized instance for a given name, so calling it once per block on
                    // each merge creates no duplicate names. XName comparison is then by
                    // reference.
                    var xn = XName.Get("Aggregate", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    // Element returns only the first direct child with this exact name.
                    // Grandchildren are not searched, and if several children share the name, the
                    // later ones keep their old annotation. The null test keeps a missing element
                    // from throwing, so a kind with no element is simply not re-linked. Each
                    // Element call scans the children again. The three calls return the same
                    // element because nothing in between adds or removes children; annotations do
                    // not count as children.
                    if (x != null && x.Element(xn) != null)
                    {
                        // RemoveAnnotations(Type) removes every annotation that is an
                        // IFrameworkItem, whatever its concrete class. After the next line the
                        // element therefore carries exactly one back-link. Without this removal
                        // the element would keep its previous owner as well.
                        // Annotation<IFrameworkItem>() returns the first matching annotation, so
                        // it would still yield the old owner rather than this node. Every block
                        // below repeats this remove-then-add pair; keep that order when a block is
                        // added or changed.
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        // The element is tied to this node, not to source. After the merge, a
                        // lookup of the IFrameworkItem annotation on this element yields this
                        // object. Only the element inside this node's own XML is touched; elements
                        // in the source's XML keep whatever annotation they already had.
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // Assigns the source's value in place of the current one; nothing in this method
                // adds or combines the two. For example, a current value of 3 merged with a source
                // value of 5 leaves 5 as far as this code goes. The copy runs whether or not a
                // matching element was found above, and every block below behaves the same way.
                Aggregate = source.Aggregate;
                {
                    // The enclosing braces give each kind its own scope for xn, which is why the
                    // same variable name can be declared again in every block. ApplicationRole is
                    // spelled the same as the property it pairs with. The compiler never checks
                    // this string: a typo here still builds and only makes this kind's lookup find
                    // nothing. A misspelled property name below would fail to build.
                    var xn = XName.Get("ApplicationRole", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    // Worked case: if x holds the children ApplicationRole, Assembly,
                    // ApplicationRole, the scan stops at the first ApplicationRole. Only that one
                    // is re-linked, and the later one keeps whatever annotation it had.
                    if (x != null && x.Element(xn) != null)
                    {
                        // Repeating the same merge is stable. On the second run this call strips
                        // the back-link the first run added, and the next line adds the same
                        // object again, so one annotation remains and it still points here.
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        // The annotation holds a reference to this node, so as long as the XML
                        // tree is reachable, this ObjectCounts is reachable through the element
                        // too.
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // Nothing flows back the other way: after this line source.ApplicationRole still
                // holds what it held, and only this object has changed.
                ApplicationRole = source.ApplicationRole;
                {
                    // Assembly matches neither AssemblyFiles nor AssemblySources below, because
                    // the comparison is on the whole local name and not on a prefix.
                    var xn = XName.Get("Assembly", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    // Only the namespace URI and the local name take part in the match. It makes
                    // no difference whether the XML writes the namespace with a prefix or through
                    // a default namespace declaration, as long as the URI is the same.
                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // Nothing in the method catches or rolls back. If this assignment throws,
                // Aggregate and ApplicationRole are already merged and Assembly's element is
                // already re-linked. Every later kind keeps its old value and its old annotation.
                Assembly = source.Assembly;
                {
                    // The element name is plural while the property below is singular:
                    // AssemblyFiles against AssemblyFile. Element and property are linked only by
                    // being paired in the same block; neither name is derived from the other.
                    // Renaming one does not rename the other, and both must be kept in step by
                    // hand.
                    var xn = XName.Get("AssemblyFiles", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    // When x is null, && stops before Element is called, so no call is ever made
                    // on a null reference. Keeping the x test first in this condition is what lets
                    // a node with no mapped element pass through every kind without throwing.
                    if (x != null && x.Element(xn) != null)
                    {
                        // Annotations of other types on this element are left alone.
                        // RemoveAnnotations(Type) drops only objects that are instances of
                        // IFrameworkItem, so any unrelated data attached to the element survives
                        // the merge.
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // The target of the assignment is a member of this object, not of x. The method
                // never edits the element's name, attributes or content; the only change it makes
                // to the XML is the annotation swap above.
                AssemblyFile = source.AssemblyFile;
                {
                    // AssemblySources pairs with the singular AssemblySource property below. This
                    // is the same plural-to-singular pairing as AssemblyFiles, and it holds only
                    // because this block writes both names.
                    var xn = XName.Get("AssemblySources", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                AssemblySource = source.AssemblySource;
                {
                    // AsymmetricKeys is plural here, while SymmetricKey further down is singular.
                    // The two spellings belong to separate kinds, so changing one does not call
                    // for the same change to the other.
                    var xn = XName.Get("AsymmetricKeys", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // AsymmetricKey and SymmetricKey are separate properties assigned in separate
                // blocks. Merging one never touches the other.
                AsymmetricKey = source.AsymmetricKey;
                {
                    // AuditActions, AuditActionGroups and AuditActionSpecifications share a prefix
                    // but are three exact names. Each lookup finds only its own element, even when
                    // all three are present.
                    var xn = XName.Get("AuditActions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                AuditAction = source.AuditAction;
                {
                    var xn = XName.Get("AuditActionGroups", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                AuditActionGroup = source.AuditActionGroup;
                {
                    // AuditActionSpecifications is plural, while DatabaseAuditSpecification and
                    // ServerAuditSpecification further down are singular. Each of the three has
                    // its own lookup.
                    var xn = XName.Get("AuditActionSpecifications", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // Each property is assigned exactly once in this method, so the value it ends with
                // is the one source held when this line read it.
                AuditActionSpecification = source.AuditActionSpecification;
                {
                    // Plural element BrokerPriorities, singular property BrokerPriority. The "ies"
                    // spelling has to match the XML exactly; BrokerPrioritys would find nothing,
                    // and this kind's element would stay linked to its previous owner.
                    var xn = XName.Get("BrokerPriorities", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    // If this node and another ObjectCounts map to the same XML element, whichever
                    // is merged last owns the BrokerPriorities annotation. Each merge removes the
                    // other node's back-link before adding its own.
                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                BrokerPriority = source.BrokerPriority;
                {
                    // BuiltInServerRoles and UserDefinedServerRole name related kinds but are
                    // looked up separately. The plural here and the singular there must each be
                    // written exactly.
                    var xn = XName.Get("BuiltInServerRoles", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // A later assignment to source.BuiltInServerRole does not reach this object,
                // because the method keeps no link to source once it returns.
                BuiltInServerRole = source.BuiltInServerRole;
                {
                    // This element name is singular, unlike BuiltInServerRoles just above. There
                    // is no naming rule to rely on, so each block's name has to be checked against
                    // the XML on its own.
                    var xn = XName.Get("BuiltInType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        // Both Annotation<ObjectCounts>() and Annotation<IFrameworkItem>() on this
                        // element find the object added here, because annotation lookups match by
                        // type compatibility rather than by exact type.
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                BuiltInType = source.BuiltInType;
                {
                    // Element looks only at x's direct children. A Certificate element elsewhere
                    // in the tree, including one inside another node's mapped XML, is never
                    // re-linked by this merge.
                    var xn = XName.Get("Certificate", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Certificate = source.Certificate;
                {
                    // CheckConstraint, DefaultConstraint, ForeignKeyConstraint,
                    // PrimaryKeyConstraint and UniqueConstraint all end in Constraint. Each is
                    // looked up by its whole name, so no block reaches another's element.
                    var xn = XName.Get("CheckConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                CheckConstraint = source.CheckConstraint;
                {
                    // ClrFunctionImplementation and ScriptFunctionImplementation further down
                    // share an ending but are separate elements and separate properties. A change
                    // to one pair does not carry over to the other.
                    var xn = XName.Get("ClrFunctionImplementation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ClrFunctionImplementation = source.ClrFunctionImplementation;
                {
                    // The whole string must match exactly. A child named
                    // ClrFunctionOrderedColumnSpecifications, or one whose name stops at
                    // ClrFunctionOrderedColumn, is not found, and this kind goes unlinked.
                    var xn = XName.Get("ClrFunctionOrderedColumnSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ClrFunctionOrderedColumnSpecification = source.ClrFunctionOrderedColumnSpecification;
                {
                    // ClrMethod finds only an element named exactly ClrMethod. ClrMethodParameter,
                    // in the next block, is a different XName, so a parameter element is handled
                    // there and not here.
                    var xn = XName.Get("ClrMethod", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ClrMethod = source.ClrMethod;
                {
                    var xn = XName.Get("ClrMethodParameter", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ClrMethodParameter = source.ClrMethodParameter;
                {
                    // ClrProperty, ExtendedProperty and SearchProperty each have their own element
                    // name, and none of these lookups reaches the others.
                    var xn = XName.Get("ClrProperty", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ClrProperty = source.ClrProperty;
                {
                    // ColumnSet and ColumnStoreIndex both begin with Column but are separate
                    // XNames, so each lookup returns only its own child.
                    var xn = XName.Get("ColumnSet", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // ColumnSet receives source's value even if this node's value was set more
                // recently. The merge has no notion of which side is newer; source always wins.
                ColumnSet = source.ColumnSet;
                {
                    var xn = XName.Get("ColumnStoreIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ColumnStoreIndex = source.ColumnStoreIndex;
                {
                    // ComputedColumn here and TableTypeComputedColumn further down are merged
                    // independently. An element for one kind is never re-linked by the other
                    // kind's block.
                    var xn = XName.Get("ComputedColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // If source never had ComputedColumn set, its current value, whatever default that
                // is, still replaces this object's value.
                ComputedColumn = source.ComputedColumn;
                {
                    // The link made here exists only in memory. Annotations are not written out
                    // when the XML is saved, so a tree reloaded from text has elements with no
                    // owner until something annotates them again.
                    var xn = XName.Get("Contract", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Contract = source.Contract;
                {
                    // A copy of this element made with the XElement copy constructor does not
                    // carry the annotation over. Only the element object found here points at this
                    // node.
                    var xn = XName.Get("Credential", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Credential = source.Credential;
                {
                    // x was read once, before the first kind. Every kind, this one included, works
                    // on that same element even if a later call to GetXObject would return
                    // something else.
                    var xn = XName.Get("CryptographicProvider", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                CryptographicProvider = source.CryptographicProvider;
                {
                    // DatabaseAuditSpecification, ServerAuditSpecification and
                    // AuditActionSpecifications differ in prefix and in number. Each has its own
                    // lookup, and the singular and plural forms are not interchangeable.
                    var xn = XName.Get("DatabaseAuditSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DatabaseAuditSpecification = source.DatabaseAuditSpecification;
                {
                    // DatabaseDdlTrigger, ServerDdlTrigger and DmlTrigger are distinct names. The
                    // lower-case spelling of Ddl matters: an element written DatabaseDDLTrigger is
                    // a different XName and would not match.
                    var xn = XName.Get("DatabaseDdlTrigger", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DatabaseDdlTrigger = source.DatabaseDdlTrigger;
                {
                    // DatabaseEncryptionKey, MasterKey, SymmetricKey and AsymmetricKeys are four
                    // separate kinds. This block touches only the element and the property named
                    // DatabaseEncryptionKey.
                    var xn = XName.Get("DatabaseEncryptionKey", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DatabaseEncryptionKey = source.DatabaseEncryptionKey;
                {
                    // DatabaseEventNotification, QueueEventNotification and
                    // ServerEventNotification each have a block of their own, and none of them is
                    // found by the others' lookups.
                    var xn = XName.Get("DatabaseEventNotification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DatabaseEventNotification = source.DatabaseEventNotification;
                {
                    // The element is DatabaseOptions, but the property assigned below is
                    // DatabaseOption. The pairing is fixed only by this block.
                    var xn = XName.Get("DatabaseOptions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DatabaseOption = source.DatabaseOption;
                {
                    // DataCompressionOption starts with Data, not Database, and stays singular,
                    // unlike DatabaseOptions and ServerOptions. Each spelling is matched exactly
                    // as written.
                    var xn = XName.Get("DataCompressionOption", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DataCompressionOption = source.DataCompressionOption;
                {
                    // Names match exactly, so Default never picks up a DefaultConstraint element.
                    // The two kinds are re-linked and copied independently.
                    var xn = XName.Get("Default", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Default = source.Default;
                {
                    var xn = XName.Get("DefaultConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DefaultConstraint = source.DefaultConstraint;
                {
                    // DmlTrigger is written with only its first letter in capitals. An element
                    // spelled DMLTrigger would be a different name, and this kind would stay
                    // unlinked.
                    var xn = XName.Get("DmlTrigger", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DmlTrigger = source.DmlTrigger;
                {
                    // Worked case: when x holds no DynamicColumnSource child, Element scans all of
                    // x's children once and returns null. The body is skipped and the block goes
                    // on to the copy.
                    var xn = XName.Get("DynamicColumnSource", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                DynamicColumnSource = source.DynamicColumnSource;
                {
                    // Endpoint is spelled with a lower-case p. A child named EndPoint would not be
                    // matched.
                    var xn = XName.Get("Endpoint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Endpoint = source.Endpoint;
                {
                    // ErrorMessage and MessageType both mention messages, but they are unrelated
                    // names here; each lookup sees only its own element.
                    var xn = XName.Get("ErrorMessage", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ErrorMessage = source.ErrorMessage;
                {
                    // EventSession finds only an element named exactly EventSession. The action,
                    // definitions, setting and target kinds that start with the same word are each
                    // found by their own block.
                    var xn = XName.Get("EventSession", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                EventSession = source.EventSession;
                {
                    var xn = XName.Get("EventSessionAction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                EventSessionAction = source.EventSessionAction;
                {
                    // Among the EventSession kinds only this element name is plural; EventSession,
                    // EventSessionAction, EventSessionSetting and EventSessionTarget are singular.
                    // The property below is the singular EventSessionDefinition.
                    var xn = XName.Get("EventSessionDefinitions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                EventSessionDefinition = source.EventSessionDefinition;
                {
                    var xn = XName.Get("EventSessionSetting", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                EventSessionSetting = source.EventSessionSetting;
                {
                    var xn = XName.Get("EventSessionTarget", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                EventSessionTarget = source.EventSessionTarget;
                {
                    // ExtendedProcedure and Procedure are separate lookups. The shorter name is
                    // not treated as a prefix of the longer one, in either direction.
                    var xn = XName.Get("ExtendedProcedure", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ExtendedProcedure = source.ExtendedProcedure;
                {
                    var xn = XName.Get("ExtendedProperty", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ExtendedProperty = source.ExtendedProperty;
                {
                    // File is matched whole and is distinct from Filegroup and FileTable below.
                    // The File assigned after this block is this object's own member; System.IO is
                    // not among the usings.
                    var xn = XName.Get("File", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                File = source.File;
                {
                    // XML names are case-sensitive. This matches Filegroup with a lower-case g,
                    // not FileGroup, and it is a separate element from FileTable below.
                    var xn = XName.Get("Filegroup", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Filegroup = source.Filegroup;
                {
                    // FileTable shares its start with File and Filegroup but is its own XName, so
                    // a FileTable child is never re-linked by either of those blocks.
                    var xn = XName.Get("FileTable", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                FileTable = source.FileTable;
                {
                    // Worked case: if x's first ForeignKeyConstraint child carries an annotation
                    // from an earlier owner, after this block it carries only this node. Its
                    // siblings and its own children are not touched.
                    var xn = XName.Get("ForeignKeyConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ForeignKeyConstraint = source.ForeignKeyConstraint;
                {
                    // FullTextCatalog, FullTextIndex and FullTextStopList share a prefix. Each
                    // block fetches only the child whose whole name matches.
                    var xn = XName.Get("FullTextCatalog", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                FullTextCatalog = source.FullTextCatalog;
                {
                    var xn = XName.Get("FullTextIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                FullTextIndex = source.FullTextIndex;
                {
                    // FullTextStopList and SearchPropertyList both end in List, and neither block
                    // can see the other's element.
                    var xn = XName.Get("FullTextStopList", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                FullTextStopList = source.FullTextStopList;
                {
                    // Index matches only an element with exactly that name. ColumnStoreIndex,
                    // FullTextIndex, SpatialIndex and XmlIndex each have their own element and
                    // block.
                    var xn = XName.Get("Index", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Index = source.Index;
                {
                    // InlineTableValuedFunction, MultiStatementTableValuedFunction and
                    // ScalarFunction are separate kinds, each with its own element name and its
                    // own property.
                    var xn = XName.Get("InlineTableValuedFunction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                InlineTableValuedFunction = source.InlineTableValuedFunction;
                {
                    // LinkedServer is matched whole, so it does not reach LinkedServerLogin.
                    // Login, in turn, matches only an element named exactly Login, not the end of
                    // LinkedServerLogin.
                    var xn = XName.Get("LinkedServer", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                LinkedServer = source.LinkedServer;
                {
                    var xn = XName.Get("LinkedServerLogin", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                LinkedServerLogin = source.LinkedServerLogin;
                {
                    var xn = XName.Get("Login", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Login = source.Login;
                {
                    // The condition calls Element once and the body calls it twice more, and each
                    // call walks x's children from the start. When the MasterKey child is last
                    // among many, that costs three full scans.
                    var xn = XName.Get("MasterKey", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                MasterKey = source.MasterKey;
                {
                    // MessageType, Contract, Queue, Service, Route and RemoteServiceBinding are
                    // merged one by one in separate blocks, so a missing element for one of them
                    // leaves the others' re-links unaffected.
                    var xn = XName.Get("MessageType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                MessageType = source.MessageType;
                {
                    var xn = XName.Get("MultiStatementTableValuedFunction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                MultiStatementTableValuedFunction = source.MultiStatementTableValuedFunction;
                {
                    // PartitionFunction, PartitionScheme and PartitionValue share the Partition
                    // prefix. Each is one exact lookup and one property, so merging one leaves the
                    // others to their own blocks.
                    var xn = XName.Get("PartitionFunction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                PartitionFunction = source.PartitionFunction;
                {
                    var xn = XName.Get("PartitionScheme", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                PartitionScheme = source.PartitionScheme;
                {
                    var xn = XName.Get("PartitionValue", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                PartitionValue = source.PartitionValue;
                {
                    // PrimaryKeyConstraint and TableTypePrimaryKeyConstraint are separate kinds;
                    // the TableType one is handled near the end, in its own block.
                    var xn = XName.Get("PrimaryKeyConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                PrimaryKeyConstraint = source.PrimaryKeyConstraint;
                {
                    var xn = XName.Get("Procedure", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Procedure = source.Procedure;
                {
                    // Queue is matched whole and does not reach QueueEventNotification, which has
                    // the next block.
                    var xn = XName.Get("Queue", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Queue = source.Queue;
                {
                    var xn = XName.Get("QueueEventNotification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                QueueEventNotification = source.QueueEventNotification;
                {
                    // RemoteServiceBinding and Service are separate names. The Service block
                    // further down never finds this element, and this block never finds a Service
                    // element.
                    var xn = XName.Get("RemoteServiceBinding", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                RemoteServiceBinding = source.RemoteServiceBinding;
                {
                    // ResourceGovernor, ResourcePool and WorkloadGroup are three separate kinds
                    // merged in three separate blocks.
                    var xn = XName.Get("ResourceGovernor", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ResourceGovernor = source.ResourceGovernor;
                {
                    var xn = XName.Get("ResourcePool", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ResourcePool = source.ResourcePool;
                {
                    // Role matches only an element named exactly Role. ApplicationRole,
                    // RoleMembership, BuiltInServerRoles and UserDefinedServerRole are each found
                    // by their own block.
                    var xn = XName.Get("Role", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Role = source.Role;
                {
                    // RoleMembership and ServerRoleMembership are distinct names with separate
                    // blocks, and neither lookup reaches the other's element.
                    var xn = XName.Get("RoleMembership", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                RoleMembership = source.RoleMembership;
                {
                    // Route and Rule differ only in their middle letters, and Rule has the next
                    // block. A typo swapping the two strings would still build; it would re-link
                    // the wrong element while still assigning the right property.
                    var xn = XName.Get("Route", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Route = source.Route;
                {
                    var xn = XName.Get("Rule", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Rule = source.Rule;
                {
                    var xn = XName.Get("ScalarFunction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ScalarFunction = source.ScalarFunction;
                {
                    // Schema matches only an element named exactly Schema. XmlSchemaCollection is
                    // looked up near the end under its own name.
                    var xn = XName.Get("Schema", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Schema = source.Schema;
                {
                    // Script is matched whole, so ScriptFunctionImplementation, which has the next
                    // block, is not reached from here.
                    var xn = XName.Get("Script", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Script = source.Script;
                {
                    var xn = XName.Get("ScriptFunctionImplementation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ScriptFunctionImplementation = source.ScriptFunctionImplementation;
                {
                    // SearchProperty and SearchPropertyList are distinct names, and each lookup
                    // returns only its own child.
                    var xn = XName.Get("SearchProperty", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SearchProperty = source.SearchProperty;
                {
                    var xn = XName.Get("SearchPropertyList", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SearchPropertyList = source.SearchPropertyList;
                {
                    var xn = XName.Get("Sequence", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Sequence = source.Sequence;
                {
                    // ServerAudit and ServerAuditSpecification are separate names. A
                    // ServerAuditSpecification child is re-linked only by the next block.
                    var xn = XName.Get("ServerAudit", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ServerAudit = source.ServerAudit;
                {
                    var xn = XName.Get("ServerAuditSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ServerAuditSpecification = source.ServerAuditSpecification;
                {
                    var xn = XName.Get("ServerDdlTrigger", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ServerDdlTrigger = source.ServerDdlTrigger;
                {
                    var xn = XName.Get("ServerEventNotification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ServerEventNotification = source.ServerEventNotification;
                {
                    // Plural element ServerOptions paired with the singular ServerOption property,
                    // in the same way as DatabaseOptions.
                    var xn = XName.Get("ServerOptions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ServerOption = source.ServerOption;
                {
                    // ServerRoleMembership is a separate kind from RoleMembership. Merging it
                    // touches only the element and the property of that exact name.
                    var xn = XName.Get("ServerRoleMembership", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                ServerRoleMembership = source.ServerRoleMembership;
                {
                    var xn = XName.Get("Service", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Service = source.Service;
                {
                    // Signature is matched whole and does not reach SignatureEncryptionMechanism,
                    // which has the next block.
                    var xn = XName.Get("Signature", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Signature = source.Signature;
                {
                    var xn = XName.Get("SignatureEncryptionMechanism", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SignatureEncryptionMechanism = source.SignatureEncryptionMechanism;
                {
                    // SimpleColumn and TableTypeSimpleColumn are separate kinds. This block never
                    // re-links or assigns the TableType one.
                    var xn = XName.Get("SimpleColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SimpleColumn = source.SimpleColumn;
                {
                    // SoapMethodSpecification has no other kind sharing its name, but it is still
                    // matched only in full and only under the one namespace URI.
                    var xn = XName.Get("SoapMethodSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SoapMethodSpecification = source.SoapMethodSpecification;
                {
                    // SpatialIndex is found only under its own name. The Index block above does
                    // not pick it up, and this block does not pick up a plain Index element.
                    var xn = XName.Get("SpatialIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SpatialIndex = source.SpatialIndex;
                {
                    // Statistic is singular. A child named Statistics is a different name and is
                    // not matched, so this kind would stay unlinked while its property is still
                    // copied.
                    var xn = XName.Get("Statistic", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Statistic = source.Statistic;
                {
                    // SubroutineParameter and ClrMethodParameter both end in Parameter but are
                    // separate lookups with separate properties.
                    var xn = XName.Get("SubroutineParameter", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SubroutineParameter = source.SubroutineParameter;
                {
                    var xn = XName.Get("SymmetricKey", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SymmetricKey = source.SymmetricKey;
                {
                    // SymmetricKeyEncryptionPassword is its own element and property. The
                    // SymmetricKey block above does not cover it, because the match is on the
                    // whole name.
                    var xn = XName.Get("SymmetricKeyEncryptionPassword", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                SymmetricKeyEncryptionPassword = source.SymmetricKeyEncryptionPassword;
                {
                    // Synonym is merged like every other kind: one lookup among x's direct
                    // children, one annotation swap if the child is found, and one copy of the
                    // property.
                    var xn = XName.Get("Synonym", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Synonym = source.Synonym;
                {
                    // Table matches only an element named exactly Table. TableType and the
                    // TableType-prefixed kinds below have their own blocks.
                    var xn = XName.Get("Table", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                Table = source.Table;
                {
                    // TableType is matched whole. The Table block above does not reach it, and
                    // this block does not reach the TableType-prefixed kinds that follow.
                    var xn = XName.Get("TableType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableType = source.TableType;
                {
                    // The TableType-prefixed kinds are separate elements and properties from the
                    // plain ones; CheckConstraint and TableTypeCheckConstraint do not share a
                    // block. A change to one does not carry over to the other.
                    var xn = XName.Get("TableTypeCheckConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypeCheckConstraint = source.TableTypeCheckConstraint;
                {
                    // TableTypeComputedColumn pairs only with the TableTypeComputedColumn
                    // property. ComputedColumn, far above, was merged on its own.
                    var xn = XName.Get("TableTypeComputedColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypeComputedColumn = source.TableTypeComputedColumn;
                {
                    var xn = XName.Get("TableTypeDefaultConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypeDefaultConstraint = source.TableTypeDefaultConstraint;
                {
                    // TableTypeIndexedColumnSpecification and
                    // ClrFunctionOrderedColumnSpecification share the ColumnSpecification ending
                    // but are unrelated lookups.
                    var xn = XName.Get("TableTypeIndexedColumnSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypeIndexedColumnSpecification = source.TableTypeIndexedColumnSpecification;
                {
                    var xn = XName.Get("TableTypePrimaryKeyConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypePrimaryKeyConstraint = source.TableTypePrimaryKeyConstraint;
                {
                    var xn = XName.Get("TableTypeSimpleColumn", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypeSimpleColumn = source.TableTypeSimpleColumn;
                {
                    var xn = XName.Get("TableTypeUniqueConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                TableTypeUniqueConstraint = source.TableTypeUniqueConstraint;
                {
                    // UniqueConstraint and TableTypeUniqueConstraint, just above, are separate
                    // kinds. This block handles only the plain one.
                    var xn = XName.Get("UniqueConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                UniqueConstraint = source.UniqueConstraint;
                {
                    // User matches only an element named exactly User, not UserDefinedDataType,
                    // UserDefinedServerRole or UserDefinedType.
                    var xn = XName.Get("User", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                User = source.User;
                {
                    // UserDefinedDataType and UserDefinedType differ by one word. Each is looked
                    // up by its full name, so neither block reaches the other's element.
                    var xn = XName.Get("UserDefinedDataType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                UserDefinedDataType = source.UserDefinedDataType;
                {
                    var xn = XName.Get("UserDefinedServerRole", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                UserDefinedServerRole = source.UserDefinedServerRole;
                {
                    var xn = XName.Get("UserDefinedType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                UserDefinedType = source.UserDefinedType;
                {
                    // View is merged independently of Table and TableType. Its element is
                    // re-linked only by this block.
                    var xn = XName.Get("View", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                View = source.View;
                {
                    var xn = XName.Get("WorkloadGroup", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                WorkloadGroup = source.WorkloadGroup;
                {
                    // XmlIndex uses a capital X followed by lower-case ml. An element written
                    // XMLIndex is a different name and would not be matched.
                    var xn = XName.Get("XmlIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                XmlIndex = source.XmlIndex;
                {
                    // XmlSchemaCollection is matched whole, so the Schema block above never
                    // reached it.
                    var xn = XName.Get("XmlSchemaCollection", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                XmlSchemaCollection = source.XmlSchemaCollection;
                {
                    // This block comes after XmlSchemaCollection, outside the alphabetical order
                    // of the rest. Within this method the blocks touch distinct elements and
                    // distinct properties, so their order does not change the result here.
                    var xn = XName.Get("PermissionStatement", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                    if (x != null && x.Element(xn) != null)
                    {
                        // As in every other kind, the removal comes before the add. Reversing the
                        // two would strip the back-link just added, leaving PermissionStatement's
                        // element with no owner.
                        x.Element(xn).RemoveAnnotations(typeof(IFrameworkItem));
                        // After this line, every kind whose element was found points at this node,
                        // and elements that were not found keep whatever annotation they had.
                        x.Element(xn).AddAnnotation(this);
                    }
                }
                // Last kind handled. Only the kinds listed in this method are copied from source;
                // any other state is left to the base merge above.
                PermissionStatement = source.PermissionStatement;
            }

        }
    }
}
