/*
 * Writes a set of per-type counts into the node's mapped XML element and supports cloning of the
 * node. Each emit method finds or creates one child element in the dac Serialization namespace,
 * but only when that count's explicit-set flag is true. It pads the new element with whitespace
 * and overwrites its text with the count rendered in the invariant culture. The Duplicate
 * overloads all funnel into one method: it has SymbolTable fill a source-to-duplicate mapping,
 * then DuplicateInto copies the count properties onto the mapped copy. DuplicateHusk builds the
 * empty copy and carries over the XML property name that GetSchemaLocalName checks.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;

    public partial class ObjectCounts : AstNode
    {
        #region Xml Emitter Methods

        /// <summary>
        /// Emits the UserDefinedDataType count as a child element of the node's mapped element. The
        /// seven methods below repeat this pattern exactly, differing only in the element name,
        /// flag and property.
        /// </summary>
        private void UserDefinedDataType_EmitSingletonXml()
        {
            // The pattern match skips all work when the mapped XObject is not an XElement, for
            // example when it is null or an attribute, so nothing is written and no error is
            // raised.
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                // Elements are matched by local name plus namespace. A child with the same local
                // name in another namespace is not found and would lead to a second element being
                // created.
                var elementName = XName.Get("UserDefinedDataType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // When the flag is false, an existing child element is left untouched: it is
                // neither removed nor updated. Only counts that were explicitly set reach the XML.
                if (_isUserDefinedDataTypeExplicitlySet)
                {
                    // Element returns the first matching child, so a repeated emit updates that
                    // element in place instead of appending a duplicate.
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        // The result only feeds the padding helper calls below, so the new
                        // whitespace follows the style the parent element already uses.
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        // If the parent already has any child nodes, the padding before the new
                        // element is a single tab text node. An empty parent instead gets padding
                        // from GetLeftPadding with first argument 1, against 0 for the end padding
                        // on the next line.
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        // Padding is added only when both pieces are non-null. When the parent
                        // already has nodes, the middle padding is the tab and never null, so the
                        // bare Add below is chosen only if the end padding comes back null.
                        if (middlePadding != null && endPadding != null)
                        {
                            // Add appends after all existing children, so the new element always
                            // ends up last. The end padding follows it, directly before the
                            // parent's closing tag.
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            // Fallback without whitespace: the element is still added, only the
                            // surrounding formatting is missing.
                            xmlElement.Add(element);
                        }
                    }
                    // Setting Value replaces any existing content of the element with a single
                    // text node. The invariant culture keeps the text independent of the current
                    // thread's culture.
                    element.Value = UserDefinedDataType.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same find-or-create-then-overwrite sequence as the UserDefinedDataType emitter, applied
        /// to the UserDefinedServerRole count and its explicit-set flag.
        /// </summary>
        private void UserDefinedServerRole_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("UserDefinedServerRole", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // With the flag unset, any UserDefinedServerRole element already present keeps its
                // old text.
                if (_isUserDefinedServerRoleExplicitlySet)
                {
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    // The existing or new element's whole content becomes this count's
                    // invariant-culture text.
                    element.Value = UserDefinedServerRole.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same pattern for the UserDefinedType count. Its element name differs from
        /// UserDefinedDataType, so the two are written to separate children.
        /// </summary>
        private void UserDefinedType_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("UserDefinedType", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isUserDefinedTypeExplicitlySet)
                {
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    // Overwrites rather than appends, so calling this emitter twice leaves one
                    // element holding the latest value.
                    element.Value = UserDefinedType.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same pattern for the View count and the _isViewExplicitlySet flag.
        /// </summary>
        private void View_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("View", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isViewExplicitlySet)
                {
                    // An existing View child is reused. Padding is computed only on the creation
                    // path, so whitespace around an existing element is not changed.
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    element.Value = View.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same pattern for the WorkloadGroup count.
        /// </summary>
        private void WorkloadGroup_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("WorkloadGroup", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isWorkloadGroupExplicitlySet)
                {
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        // The tab branch applies whenever earlier emitters or other content
                        // already added nodes to the parent. This makes the order in which
                        // emitters run decide which branch each one takes.
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    element.Value = WorkloadGroup.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same pattern for the XmlIndex count.
        /// </summary>
        private void XmlIndex_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("XmlIndex", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isXmlIndexExplicitlySet)
                {
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    element.Value = XmlIndex.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same pattern for the XmlSchemaCollection count.
        /// </summary>
        private void XmlSchemaCollection_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("XmlSchemaCollection", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isXmlSchemaCollectionExplicitlySet)
                {
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    element.Value = XmlSchemaCollection.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same pattern for the PermissionStatement count, the last emitter in this group.
        /// </summary>
        private void PermissionStatement_EmitSingletonXml()
        {
            if (XmlMapping.GetXObject() as XElement is { } xmlElement)
            {
                var elementName = XName.Get("PermissionStatement", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isPermissionStatementExplicitlySet)
                {
                    if (xmlElement.Element(elementName) is not { } element)
                    {
                        element = new XElement(elementName);
                        var tabSpaced = xmlElement.UsesTabSpacing();
                        var middlePadding = xmlElement.Nodes().Count() > 0 ? new XText("\t") : xmlElement.GetLeftPadding(1, true, tabSpaced);
                        var endPadding = xmlElement.GetLeftPadding(0, true, tabSpaced);

                        if (middlePadding != null && endPadding != null)
                        {
                            xmlElement.Add(middlePadding, element, endPadding);
                        }
                        else
                        {
                            xmlElement.Add(element);
                        }
                    }
                    // Only the text is written here. Attributes of a reused element are not
                    // touched.
                    element.Value = PermissionStatement.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The body is empty, so calling it has no effect on this node.
        /// </summary>
        private void InitializeAstNode()
        {
        }

        #endregion Custom Xml Methods

        #region AST Context Overrides

        /// <summary>
        /// Returns the fixed local name "ObjectCounts" only when both conditions hold: the parent
        /// is a DacOriginServer and the XML mapping property name is "ObjectCounts". Any other
        /// parent or property name defers to the base implementation.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (ParentItem is DacOriginServer && XmlMapping.PropertyName == "ObjectCounts")
            {
                return "ObjectCounts";
            }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Builds a new one-element list on each call, holding only this node's ScopeBoundary, so
        /// callers may modify the list without affecting the node.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {            
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>
        /// With no arguments, the copy is created under the same ParentItem as the original and
        /// with a fresh mapping, via the overloads below.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Keeps the caller's mapping, so nodes duplicated together can share one dictionary. The
        /// parent again defaults to the current ParentItem.
        /// </summary>
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Supplies a new empty mapping, so references are remapped only within this single
        /// duplication.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Every other Duplicate overload ends here. The mapping is filled first and the copy is
        /// populated afterwards.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call is expected to add an entry for this node to duplicateMapping. The
            // Dictionary indexer on the next lines throws KeyNotFoundException if no such entry
            // exists.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            
            // Settings are copied into the mapped target only after the mapping exists, so
            // DuplicateInto can look up other duplicated nodes through it.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            
            // Returns the same object that DuplicateInto just populated, not a newly built node.
            return duplicateMapping[this];
        }

        /// <summary>
        /// Clones the current context node into the provided target node.
        /// Typically assist in deep copy operations. Only intended to be called by duplicate methods
        /// </summary>
        /// <param name="targetItem">Node to copy settings (i.e. overridden defaults) into for cloned node.  Type must match current instance type.</param>
        /// <param name="duplicateMapping">Collection of current object nodes and their duplicated nodes.  Used for maintaining internal references after duplication.</param>       
        /// <exception cref="ArgumentException">Provided duplicate is not the correct type</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base-class state is copied first. The type check below runs after it.
            base.DuplicateInto(targetItem, duplicateMapping);

            // A null target or one whose type is not ObjectCounts or derived from it raises
            // ArgumentException. IsAssignableFrom lets subclasses of ObjectCounts through.
            if (targetItem == null || !(typeof(ObjectCounts).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            // This cast cannot fail, because the check above already ruled out every other target
            // type.
            var c = (ObjectCounts)targetItem;

            // Each count is copied through the target's property setter, one assignment per
            // property. A count property added to the class needs its own line here, or duplicates
            // will not carry its value.
            c.Aggregate = this.Aggregate;

            c.ApplicationRole = this.ApplicationRole;

            c.Assembly = this.Assembly;

            c.AssemblyFile = this.AssemblyFile;

            c.AssemblySource = this.AssemblySource;

            c.AsymmetricKey = this.AsymmetricKey;

            c.AuditAction = this.AuditAction;

            c.AuditActionGroup = this.AuditActionGroup;

            c.AuditActionSpecification = this.AuditActionSpecification;

            c.BrokerPriority = this.BrokerPriority;

            c.BuiltInServerRole = this.BuiltInServerRole;

            c.BuiltInType = this.BuiltInType;

            c.Certificate = this.Certificate;

            c.CheckConstraint = this.CheckConstraint;

            c.ClrFunctionImplementation = this.ClrFunctionImplementation;

            c.ClrFunctionOrderedColumnSpecification = this.ClrFunctionOrderedColumnSpecification;

            c.ClrMethod = this.ClrMethod;

            c.ClrMethodParameter = this.ClrMethodParameter;

            c.ClrProperty = this.ClrProperty;

            c.ColumnSet = this.ColumnSet;

            c.ColumnStoreIndex = this.ColumnStoreIndex;

            c.ComputedColumn = this.ComputedColumn;

            c.Contract = this.Contract;

            c.Credential = this.Credential;

            c.CryptographicProvider = this.CryptographicProvider;

            c.DatabaseAuditSpecification = this.DatabaseAuditSpecification;

            c.DatabaseDdlTrigger = this.DatabaseDdlTrigger;

            c.DatabaseEncryptionKey = this.DatabaseEncryptionKey;

            c.DatabaseEventNotification = this.DatabaseEventNotification;

            c.DatabaseOption = this.DatabaseOption;

            c.DataCompressionOption = this.DataCompressionOption;

            c.Default = this.Default;

            c.DefaultConstraint = this.DefaultConstraint;

            c.DmlTrigger = this.DmlTrigger;

            c.DynamicColumnSource = this.DynamicColumnSource;

            c.Endpoint = this.Endpoint;

            c.ErrorMessage = this.ErrorMessage;

            c.EventSession = this.EventSession;

            c.EventSessionAction = this.EventSessionAction;

            c.EventSessionDefinition = this.EventSessionDefinition;

            c.EventSessionSetting = this.EventSessionSetting;

            c.EventSessionTarget = this.EventSessionTarget;

            c.ExtendedProcedure = this.ExtendedProcedure;

            c.ExtendedProperty = this.ExtendedProperty;

            c.File = this.File;

            c.Filegroup = this.Filegroup;

            c.FileTable = this.FileTable;

            c.ForeignKeyConstraint = this.ForeignKeyConstraint;

            c.FullTextCatalog = this.FullTextCatalog;

            c.FullTextIndex = this.FullTextIndex;

            c.FullTextStopList = this.FullTextStopList;

            // Assignments follow alphabetical property order up to XmlSchemaCollection, so the
            // order has no bearing on the result.
            c.Index = this.Index;

            c.InlineTableValuedFunction = this.InlineTableValuedFunction;

            c.LinkedServer = this.LinkedServer;

            c.LinkedServerLogin = this.LinkedServerLogin;

            c.Login = this.Login;

            c.MasterKey = this.MasterKey;

            c.MessageType = this.MessageType;

            c.MultiStatementTableValuedFunction = this.MultiStatementTableValuedFunction;

            c.PartitionFunction = this.PartitionFunction;

            c.PartitionScheme = this.PartitionScheme;

            c.PartitionValue = this.PartitionValue;

            c.PrimaryKeyConstraint = this.PrimaryKeyConstraint;

            c.Procedure = this.Procedure;

            c.Queue = this.Queue;

            c.QueueEventNotification = this.QueueEventNotification;

            c.RemoteServiceBinding = this.RemoteServiceBinding;

            c.ResourceGovernor = this.ResourceGovernor;

            c.ResourcePool = this.ResourcePool;

            c.Role = this.Role;

            c.RoleMembership = this.RoleMembership;

            c.Route = this.Route;

            c.Rule = this.Rule;

            c.ScalarFunction = this.ScalarFunction;

            c.Schema = this.Schema;

            c.Script = this.Script;

            c.ScriptFunctionImplementation = this.ScriptFunctionImplementation;

            c.SearchProperty = this.SearchProperty;

            c.SearchPropertyList = this.SearchPropertyList;

            c.Sequence = this.Sequence;

            c.ServerAudit = this.ServerAudit;

            c.ServerAuditSpecification = this.ServerAuditSpecification;

            c.ServerDdlTrigger = this.ServerDdlTrigger;

            c.ServerEventNotification = this.ServerEventNotification;

            c.ServerOption = this.ServerOption;

            c.ServerRoleMembership = this.ServerRoleMembership;

            c.Service = this.Service;

            c.Signature = this.Signature;

            c.SignatureEncryptionMechanism = this.SignatureEncryptionMechanism;

            c.SimpleColumn = this.SimpleColumn;

            c.SoapMethodSpecification = this.SoapMethodSpecification;

            c.SpatialIndex = this.SpatialIndex;

            c.Statistic = this.Statistic;

            c.SubroutineParameter = this.SubroutineParameter;

            c.SymmetricKey = this.SymmetricKey;

            c.SymmetricKeyEncryptionPassword = this.SymmetricKeyEncryptionPassword;

            c.Synonym = this.Synonym;

            c.Table = this.Table;

            c.TableType = this.TableType;

            c.TableTypeCheckConstraint = this.TableTypeCheckConstraint;

            c.TableTypeComputedColumn = this.TableTypeComputedColumn;

            c.TableTypeDefaultConstraint = this.TableTypeDefaultConstraint;

            c.TableTypeIndexedColumnSpecification = this.TableTypeIndexedColumnSpecification;

            c.TableTypePrimaryKeyConstraint = this.TableTypePrimaryKeyConstraint;

            c.TableTypeSimpleColumn = this.TableTypeSimpleColumn;

            c.TableTypeUniqueConstraint = this.TableTypeUniqueConstraint;

            c.UniqueConstraint = this.UniqueConstraint;

            c.User = this.User;

            // The UserDefinedDataType through XmlSchemaCollection assignments cover the counts
            // whose emitters appear in this file.
            c.UserDefinedDataType = this.UserDefinedDataType;

            c.UserDefinedServerRole = this.UserDefinedServerRole;

            c.UserDefinedType = this.UserDefinedType;

            c.View = this.View;

            c.WorkloadGroup = this.WorkloadGroup;

            c.XmlIndex = this.XmlIndex;

            c.XmlSchemaCollection = this.XmlSchemaCollection;

            // PermissionStatement is assigned last, after the alphabetical run, matching the
            // placement of its emitter at the end of the emit methods.
            c.PermissionStatement = this.PermissionStatement;
        }

        /// <summary>
        /// Creates a shallow copy of the current context node for the purposes of deep cloning behavior.
        /// </summary>
        /// <param name="parentItem">Framework node to serve as parent to the duplicated node</param>
        /// <returns>New instance of ObjectCounts</returns>
        /// <remarks>Typically this should only be called from DuplicateInto as part of a DeepClone operation.</remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the parent and XmlMapping.PropertyName carry over; the counts are filled later
            // by DuplicateInto. The nested initializer sets PropertyName on the existing
            // XmlMapping object rather than replacing it, and this name is what GetSchemaLocalName
            // compares against "ObjectCounts".
            return new ObjectCounts(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName } };
        }

        #endregion AST Context Overrides
    }
}
