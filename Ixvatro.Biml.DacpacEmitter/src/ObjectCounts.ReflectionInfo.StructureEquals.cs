/*
 * Maps bare XML element names to the ObjectCounts properties that receive them, and compares two
 * ObjectCounts nodes member by member. The resolver tests the name against a fixed chain of string
 * literals. For the first hit it returns the PropertyInfo that reflection finds on ObjectCounts,
 * and it hands every miss to AstNode's resolver. Equality narrows an object to ObjectCounts, lets
 * the base comparison decide first, and then walks the per-kind members in the resolver's order.
 * No method here keeps or shares state; each reads only its argument, the type's reflection data
 * and the two instances' properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.XPath;
using System.Xml.Serialization;
using Ixvatro.Biml;
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Languages.Biml;
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    #region //ObjectCounts (ObjectCounts)
    
    public partial class ObjectCounts : AstNode
    {
        #region InfrastructureCode (ObjectCounts InfrastructureCode)
        /// <summary>
        /// Resolves one XML parse path segment to the ObjectCounts property it fills. It returns
        /// the PropertyInfo for a known element name. Any name not listed below falls through to
        /// AstNode's own resolver. For example, "AuditActions" yields the AuditAction property,
        /// "Table" yields Table, and "tables" matches nothing here because string.Equals is ordinal
        /// and case-sensitive, so it is handed to the base. The method hides rather than overrides
        /// the base static, so a call made through AstNode never reaches this mapping.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a bare element name with no "/" is matched here. Any input that contains a
            // slash, such as "Table/Name", skips the whole chain and goes straight to AstNode's
            // lookup. A null input throws here, before any name is compared.
            if(input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                // The chain is tried from top to bottom and stops at the first literal that equals
                // the whole input, so a prefix never matches. Because the names are all distinct,
                // the order changes only the cost, not the result. "Aggregate" is found on the
                // first test, while "PermissionStatement" is reached only after every other
                // literal has been compared and rejected.
                if(input.Equals("Aggregate"))
                {
                    // Type.GetProperty returns null when no public property has this exact name. A
                    // renamed or misspelled property therefore makes the lookup yield null for a
                    // name that did match. It does not fall back to the base resolver.
                    return typeof(ObjectCounts).GetProperty("Aggregate");
                }
                else if(input.Equals("ApplicationRole"))
                {
                    // As in most branches, the XML name and the property name are the same string
                    // held in two separate literals. Renaming the property means changing this
                    // argument, and renaming the element means changing the tested literal;
                    // neither edit carries over to the other.
                    return typeof(ObjectCounts).GetProperty("ApplicationRole");
                }
                else if(input.Equals("Assembly"))
                {
                    // "Assembly" does not claim "AssemblyFiles" or "AssemblySources". Equals
                    // compares the full string, so those inputs fail here and are caught by their
                    // own branches just below.
                    return typeof(ObjectCounts).GetProperty("Assembly");
                }
                else if(input.Equals("AssemblyFiles"))
                {
                    // This is the first of the plural-to-singular pairs. The XML name
                    // "AssemblyFiles" resolves to the property "AssemblyFile". The names are not
                    // spelled alike, so each string must be edited on its own side if either one
                    // changes.
                    return typeof(ObjectCounts).GetProperty("AssemblyFile");
                }
                else if(input.Equals("AssemblySources"))
                {
                    // Only the plural form reaches this property. A caller that sends the property
                    // name "AssemblySource" itself matches no branch in the chain and gets
                    // whatever AstNode's resolver returns instead.
                    return typeof(ObjectCounts).GetProperty("AssemblySource");
                }
                else if(input.Equals("AsymmetricKeys"))
                {
                    return typeof(ObjectCounts).GetProperty("AsymmetricKey");
                }
                else if(input.Equals("AuditActions"))
                {
                    return typeof(ObjectCounts).GetProperty("AuditAction");
                }
                else if(input.Equals("AuditActionGroups"))
                {
                    return typeof(ObjectCounts).GetProperty("AuditActionGroup");
                }
                else if(input.Equals("AuditActionSpecifications"))
                {
                    return typeof(ObjectCounts).GetProperty("AuditActionSpecification");
                }
                else if(input.Equals("BrokerPriorities"))
                {
                    // "BrokerPriorities" differs from the property "BrokerPriority" by more than a
                    // trailing "s". No rule of adding or dropping a letter would turn one into the
                    // other, so the pair is spelled out literally.
                    return typeof(ObjectCounts).GetProperty("BrokerPriority");
                }
                else if(input.Equals("BuiltInServerRoles"))
                {
                    return typeof(ObjectCounts).GetProperty("BuiltInServerRole");
                }
                else if(input.Equals("BuiltInType"))
                {
                    // This branch takes the singular "BuiltInType", unlike its neighbour
                    // "BuiltInServerRoles". An input of "BuiltInTypes" matches no branch here and
                    // is passed on to AstNode's resolver, so the plural and singular forms are not
                    // interchangeable.
                    return typeof(ObjectCounts).GetProperty("BuiltInType");
                }
                else if(input.Equals("Certificate"))
                {
                    return typeof(ObjectCounts).GetProperty("Certificate");
                }
                else if(input.Equals("CheckConstraint"))
                {
                    // "CheckConstraint" and "TableTypeCheckConstraint" resolve to two different
                    // properties. The match is on the whole string, so the longer name never lands
                    // here even though it ends with this one.
                    return typeof(ObjectCounts).GetProperty("CheckConstraint");
                }
                else if(input.Equals("ClrFunctionImplementation"))
                {
                    return typeof(ObjectCounts).GetProperty("ClrFunctionImplementation");
                }
                else if(input.Equals("ClrFunctionOrderedColumnSpecification"))
                {
                    return typeof(ObjectCounts).GetProperty("ClrFunctionOrderedColumnSpecification");
                }
                else if(input.Equals("ClrMethod"))
                {
                    return typeof(ObjectCounts).GetProperty("ClrMethod");
                }
                else if(input.Equals("ClrMethodParameter"))
                {
                    return typeof(ObjectCounts).GetProperty("ClrMethodParameter");
                }
                else if(input.Equals("ClrProperty"))
                {
                    return typeof(ObjectCounts).GetProperty("ClrProperty");
                }
                else if(input.Equals("ColumnSet"))
                {
                    return typeof(ObjectCounts).GetProperty("ColumnSet");
                }
                else if(input.Equals("ColumnStoreIndex"))
                {
                    return typeof(ObjectCounts).GetProperty("ColumnStoreIndex");
                }
                else if(input.Equals("ComputedColumn"))
                {
                    return typeof(ObjectCounts).GetProperty("ComputedColumn");
                }
                else if(input.Equals("Contract"))
                {
                    return typeof(ObjectCounts).GetProperty("Contract");
                }
                else if(input.Equals("Credential"))
                {
                    return typeof(ObjectCounts).GetProperty("Credential");
                }
                else if(input.Equals("CryptographicProvider"))
                {
                    return typeof(ObjectCounts).GetProperty("CryptographicProvider");
                }
                else if(input.Equals("DatabaseAuditSpecification"))
                {
                    return typeof(ObjectCounts).GetProperty("DatabaseAuditSpecification");
                }
                else if(input.Equals("DatabaseDdlTrigger"))
                {
                    return typeof(ObjectCounts).GetProperty("DatabaseDdlTrigger");
                }
                else if(input.Equals("DatabaseEncryptionKey"))
                {
                    return typeof(ObjectCounts).GetProperty("DatabaseEncryptionKey");
                }
                else if(input.Equals("DatabaseEventNotification"))
                {
                    return typeof(ObjectCounts).GetProperty("DatabaseEventNotification");
                }
                else if(input.Equals("DatabaseOptions"))
                {
                    // Another plural XML name mapped to a singular property: "DatabaseOptions"
                    // resolves to "DatabaseOption". The other pairs of this kind are
                    // AssemblySources, AsymmetricKeys, AuditActions, AuditActionGroups,
                    // AuditActionSpecifications, BrokerPriorities, BuiltInServerRoles,
                    // EventSessionDefinitions and ServerOptions. Every other branch uses the same
                    // string on both sides.
                    return typeof(ObjectCounts).GetProperty("DatabaseOption");
                }
                else if(input.Equals("DataCompressionOption"))
                {
                    // "DataCompressionOption" stays singular on both sides, unlike
                    // "DatabaseOptions" two branches above. An input of "DataCompressionOptions"
                    // finds nothing here and falls through to the base resolver.
                    return typeof(ObjectCounts).GetProperty("DataCompressionOption");
                }
                else if(input.Equals("Default"))
                {
                    return typeof(ObjectCounts).GetProperty("Default");
                }
                else if(input.Equals("DefaultConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("DefaultConstraint");
                }
                else if(input.Equals("DmlTrigger"))
                {
                    return typeof(ObjectCounts).GetProperty("DmlTrigger");
                }
                else if(input.Equals("DynamicColumnSource"))
                {
                    return typeof(ObjectCounts).GetProperty("DynamicColumnSource");
                }
                else if(input.Equals("Endpoint"))
                {
                    return typeof(ObjectCounts).GetProperty("Endpoint");
                }
                else if(input.Equals("ErrorMessage"))
                {
                    return typeof(ObjectCounts).GetProperty("ErrorMessage");
                }
                else if(input.Equals("EventSession"))
                {
                    return typeof(ObjectCounts).GetProperty("EventSession");
                }
                else if(input.Equals("EventSessionAction"))
                {
                    // The EventSession family mixes forms. "EventSessionAction",
                    // "EventSessionSetting" and "EventSessionTarget" are tested in the singular,
                    // while "EventSessionDefinitions" just below is plural. Each name must be sent
                    // exactly as written here to reach its property; "EventSessionActions", for
                    // example, goes to AstNode.
                    return typeof(ObjectCounts).GetProperty("EventSessionAction");
                }
                else if(input.Equals("EventSessionDefinitions"))
                {
                    return typeof(ObjectCounts).GetProperty("EventSessionDefinition");
                }
                else if(input.Equals("EventSessionSetting"))
                {
                    return typeof(ObjectCounts).GetProperty("EventSessionSetting");
                }
                else if(input.Equals("EventSessionTarget"))
                {
                    return typeof(ObjectCounts).GetProperty("EventSessionTarget");
                }
                else if(input.Equals("ExtendedProcedure"))
                {
                    return typeof(ObjectCounts).GetProperty("ExtendedProcedure");
                }
                else if(input.Equals("ExtendedProperty"))
                {
                    return typeof(ObjectCounts).GetProperty("ExtendedProperty");
                }
                else if(input.Equals("File"))
                {
                    // "File" matches only the bare word. "FileTable" and "Filegroup" are wholly
                    // different strings and are handled by the two branches that follow.
                    return typeof(ObjectCounts).GetProperty("File");
                }
                else if(input.Equals("Filegroup"))
                {
                    // Note the lower-case "g". "FileGroup" with a capital G is a different ordinal
                    // string, so it matches nothing in the chain and is resolved by AstNode
                    // instead.
                    return typeof(ObjectCounts).GetProperty("Filegroup");
                }
                else if(input.Equals("FileTable"))
                {
                    return typeof(ObjectCounts).GetProperty("FileTable");
                }
                else if(input.Equals("ForeignKeyConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("ForeignKeyConstraint");
                }
                else if(input.Equals("FullTextCatalog"))
                {
                    return typeof(ObjectCounts).GetProperty("FullTextCatalog");
                }
                else if(input.Equals("FullTextIndex"))
                {
                    return typeof(ObjectCounts).GetProperty("FullTextIndex");
                }
                else if(input.Equals("FullTextStopList"))
                {
                    return typeof(ObjectCounts).GetProperty("FullTextStopList");
                }
                else if(input.Equals("Index"))
                {
                    return typeof(ObjectCounts).GetProperty("Index");
                }
                else if(input.Equals("InlineTableValuedFunction"))
                {
                    return typeof(ObjectCounts).GetProperty("InlineTableValuedFunction");
                }
                else if(input.Equals("LinkedServer"))
                {
                    return typeof(ObjectCounts).GetProperty("LinkedServer");
                }
                else if(input.Equals("LinkedServerLogin"))
                {
                    return typeof(ObjectCounts).GetProperty("LinkedServerLogin");
                }
                else if(input.Equals("Login"))
                {
                    return typeof(ObjectCounts).GetProperty("Login");
                }
                else if(input.Equals("MasterKey"))
                {
                    return typeof(ObjectCounts).GetProperty("MasterKey");
                }
                else if(input.Equals("MessageType"))
                {
                    return typeof(ObjectCounts).GetProperty("MessageType");
                }
                else if(input.Equals("MultiStatementTableValuedFunction"))
                {
                    // "MultiStatementTableValuedFunction" and "InlineTableValuedFunction" share
                    // their ending but are separate literals mapped to separate properties. A name
                    // that only ends in "TableValuedFunction" matches neither.
                    return typeof(ObjectCounts).GetProperty("MultiStatementTableValuedFunction");
                }
                else if(input.Equals("PartitionFunction"))
                {
                    return typeof(ObjectCounts).GetProperty("PartitionFunction");
                }
                else if(input.Equals("PartitionScheme"))
                {
                    return typeof(ObjectCounts).GetProperty("PartitionScheme");
                }
                else if(input.Equals("PartitionValue"))
                {
                    return typeof(ObjectCounts).GetProperty("PartitionValue");
                }
                else if(input.Equals("PrimaryKeyConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("PrimaryKeyConstraint");
                }
                else if(input.Equals("Procedure"))
                {
                    return typeof(ObjectCounts).GetProperty("Procedure");
                }
                else if(input.Equals("Queue"))
                {
                    return typeof(ObjectCounts).GetProperty("Queue");
                }
                else if(input.Equals("QueueEventNotification"))
                {
                    return typeof(ObjectCounts).GetProperty("QueueEventNotification");
                }
                else if(input.Equals("RemoteServiceBinding"))
                {
                    return typeof(ObjectCounts).GetProperty("RemoteServiceBinding");
                }
                else if(input.Equals("ResourceGovernor"))
                {
                    return typeof(ObjectCounts).GetProperty("ResourceGovernor");
                }
                else if(input.Equals("ResourcePool"))
                {
                    return typeof(ObjectCounts).GetProperty("ResourcePool");
                }
                else if(input.Equals("Role"))
                {
                    return typeof(ObjectCounts).GetProperty("Role");
                }
                else if(input.Equals("RoleMembership"))
                {
                    // "Role", "RoleMembership", "ServerRoleMembership", "BuiltInServerRoles" and
                    // "UserDefinedServerRole" each have their own branch. Because the whole string
                    // must match, "ServerRoleMembership" never resolves to RoleMembership, even
                    // though it contains that name.
                    return typeof(ObjectCounts).GetProperty("RoleMembership");
                }
                else if(input.Equals("Route"))
                {
                    return typeof(ObjectCounts).GetProperty("Route");
                }
                else if(input.Equals("Rule"))
                {
                    return typeof(ObjectCounts).GetProperty("Rule");
                }
                else if(input.Equals("ScalarFunction"))
                {
                    return typeof(ObjectCounts).GetProperty("ScalarFunction");
                }
                else if(input.Equals("Schema"))
                {
                    return typeof(ObjectCounts).GetProperty("Schema");
                }
                else if(input.Equals("Script"))
                {
                    return typeof(ObjectCounts).GetProperty("Script");
                }
                else if(input.Equals("ScriptFunctionImplementation"))
                {
                    return typeof(ObjectCounts).GetProperty("ScriptFunctionImplementation");
                }
                else if(input.Equals("SearchProperty"))
                {
                    return typeof(ObjectCounts).GetProperty("SearchProperty");
                }
                else if(input.Equals("SearchPropertyList"))
                {
                    return typeof(ObjectCounts).GetProperty("SearchPropertyList");
                }
                else if(input.Equals("Sequence"))
                {
                    return typeof(ObjectCounts).GetProperty("Sequence");
                }
                else if(input.Equals("ServerAudit"))
                {
                    return typeof(ObjectCounts).GetProperty("ServerAudit");
                }
                else if(input.Equals("ServerAuditSpecification"))
                {
                    return typeof(ObjectCounts).GetProperty("ServerAuditSpecification");
                }
                else if(input.Equals("ServerDdlTrigger"))
                {
                    return typeof(ObjectCounts).GetProperty("ServerDdlTrigger");
                }
                else if(input.Equals("ServerEventNotification"))
                {
                    return typeof(ObjectCounts).GetProperty("ServerEventNotification");
                }
                else if(input.Equals("ServerOptions"))
                {
                    // "ServerOptions" maps to "ServerOption", in the same way as DatabaseOptions
                    // above.
                    return typeof(ObjectCounts).GetProperty("ServerOption");
                }
                else if(input.Equals("ServerRoleMembership"))
                {
                    return typeof(ObjectCounts).GetProperty("ServerRoleMembership");
                }
                else if(input.Equals("Service"))
                {
                    return typeof(ObjectCounts).GetProperty("Service");
                }
                else if(input.Equals("Signature"))
                {
                    return typeof(ObjectCounts).GetProperty("Signature");
                }
                else if(input.Equals("SignatureEncryptionMechanism"))
                {
                    return typeof(ObjectCounts).GetProperty("SignatureEncryptionMechanism");
                }
                else if(input.Equals("SimpleColumn"))
                {
                    return typeof(ObjectCounts).GetProperty("SimpleColumn");
                }
                else if(input.Equals("SoapMethodSpecification"))
                {
                    return typeof(ObjectCounts).GetProperty("SoapMethodSpecification");
                }
                else if(input.Equals("SpatialIndex"))
                {
                    return typeof(ObjectCounts).GetProperty("SpatialIndex");
                }
                else if(input.Equals("Statistic"))
                {
                    return typeof(ObjectCounts).GetProperty("Statistic");
                }
                else if(input.Equals("SubroutineParameter"))
                {
                    return typeof(ObjectCounts).GetProperty("SubroutineParameter");
                }
                else if(input.Equals("SymmetricKey"))
                {
                    return typeof(ObjectCounts).GetProperty("SymmetricKey");
                }
                else if(input.Equals("SymmetricKeyEncryptionPassword"))
                {
                    return typeof(ObjectCounts).GetProperty("SymmetricKeyEncryptionPassword");
                }
                else if(input.Equals("Synonym"))
                {
                    return typeof(ObjectCounts).GetProperty("Synonym");
                }
                else if(input.Equals("Table"))
                {
                    // "Table" matches here. "TableType" and the names below that begin with
                    // "TableType" are longer strings; they fail this test and reach their own
                    // branches further down.
                    return typeof(ObjectCounts).GetProperty("Table");
                }
                else if(input.Equals("TableType"))
                {
                    return typeof(ObjectCounts).GetProperty("TableType");
                }
                else if(input.Equals("TableTypeCheckConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("TableTypeCheckConstraint");
                }
                else if(input.Equals("TableTypeComputedColumn"))
                {
                    return typeof(ObjectCounts).GetProperty("TableTypeComputedColumn");
                }
                else if(input.Equals("TableTypeDefaultConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("TableTypeDefaultConstraint");
                }
                else if(input.Equals("TableTypeIndexedColumnSpecification"))
                {
                    // Unlike most TableType names, this one has no plain counterpart in the chain.
                    // "IndexedColumnSpecification" on its own matches nothing here and is resolved
                    // by AstNode.
                    return typeof(ObjectCounts).GetProperty("TableTypeIndexedColumnSpecification");
                }
                else if(input.Equals("TableTypePrimaryKeyConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("TableTypePrimaryKeyConstraint");
                }
                else if(input.Equals("TableTypeSimpleColumn"))
                {
                    // "SimpleColumn" earlier in the chain and "TableTypeSimpleColumn" here map to
                    // two different properties. Each XML name selects only its own.
                    return typeof(ObjectCounts).GetProperty("TableTypeSimpleColumn");
                }
                else if(input.Equals("TableTypeUniqueConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("TableTypeUniqueConstraint");
                }
                else if(input.Equals("UniqueConstraint"))
                {
                    return typeof(ObjectCounts).GetProperty("UniqueConstraint");
                }
                else if(input.Equals("User"))
                {
                    // "User" matches only the bare word. "UserDefinedDataType",
                    // "UserDefinedServerRole" and "UserDefinedType" fail this test and are taken
                    // by the branches that follow.
                    return typeof(ObjectCounts).GetProperty("User");
                }
                else if(input.Equals("UserDefinedDataType"))
                {
                    return typeof(ObjectCounts).GetProperty("UserDefinedDataType");
                }
                else if(input.Equals("UserDefinedServerRole"))
                {
                    return typeof(ObjectCounts).GetProperty("UserDefinedServerRole");
                }
                else if(input.Equals("UserDefinedType"))
                {
                    return typeof(ObjectCounts).GetProperty("UserDefinedType");
                }
                else if(input.Equals("View"))
                {
                    return typeof(ObjectCounts).GetProperty("View");
                }
                else if(input.Equals("WorkloadGroup"))
                {
                    return typeof(ObjectCounts).GetProperty("WorkloadGroup");
                }
                else if(input.Equals("XmlIndex"))
                {
                    return typeof(ObjectCounts).GetProperty("XmlIndex");
                }
                else if(input.Equals("XmlSchemaCollection"))
                {
                    // This is the last name in alphabetical order. After it, only the
                    // PermissionStatement test remains before control leaves the chain for the
                    // base resolver.
                    return typeof(ObjectCounts).GetProperty("XmlSchemaCollection");
                }
                else if(input.Equals("PermissionStatement"))
                {
                    // PermissionStatement sits outside the alphabetical run. StructureEquals below
                    // compares it last as well, so keep the two lists in step when adding a kind.
                    return typeof(ObjectCounts).GetProperty("PermissionStatement");
                }
            }
            // This is reached for slash-containing paths and for any single name not matched
            // above. For those inputs the base type's mapping decides the result.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// No property on any node is listed as a possible parent of an ObjectCounts. Each call
        /// builds a new empty list, so a caller that adds to the result changes nothing shared.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Like the resolver, this is a hiding static, so a call made through AstNode gets
            // AstNode's own result rather than this empty one. Enumerating the returned list
            // yields no items, so a search for a parent property of an ObjectCounts finds none
            // from this method.
            return new List<PropertyInfo>
            {
            };
        }

        /// <summary>
        /// Gives a false result, without throwing, when value is null or is not an ObjectCounts. An
        /// instance of a type derived from ObjectCounts passes the cast and is compared on the
        /// ObjectCounts members only.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            // The as cast yields null both for a null argument and for an object of an unrelated
            // type, so one test covers both cases. For example, passing a string gives val ==
            // null, and the method returns false without throwing.
            var val = value as ObjectCounts;
            // The && short-circuits, so the typed overload is never entered with null and can read
            // value's members without a check. Because val is typed ObjectCounts, overload
            // resolution picks the private StructureEquals(ObjectCounts) rather than this method.
            // Passing the object-typed value instead would call this method again without end.
            return val != null && StructureEquals(val);
        }

        /// <summary>
        /// Two nodes are structurally equal only when the base node agrees and every per-kind count
        /// agrees. The checks stop at the first difference. A count that is added to the class but
        /// not listed here is ignored by equality, so each new kind needs a line in this method as
        /// well as a branch in the parse map.
        /// </summary>
        private bool StructureEquals(ObjectCounts value)
        {
            // The base comparison runs first, so nodes that already differ in AstNode state are
            // rejected before any count is read.
            if(!base.StructureEquals(value)) return false;
            // Each member is compared through its own Equals on this instance's value. The member
            // order here follows the parse map above and has no effect on the result.
            if(!Aggregate.Equals(value.Aggregate)) return false;
            // Worked case: two nodes agree in the base comparison and in Aggregate but differ in
            // ApplicationRole. The method returns false here and never reads Assembly or any later
            // member.
            if(!ApplicationRole.Equals(value.ApplicationRole)) return false;
            // This instance's member is the receiver and value's member is the argument, so the
            // Equals that runs is the one chosen by the member's own type. Every line below
            // differs only in the property it reads.
            if(!Assembly.Equals(value.Assembly)) return false;
            // Equality goes by property names, not XML names. The element sent as "AssemblyFiles"
            // resolves to AssemblyFile, and AssemblyFile is what is compared here.
            if(!AssemblyFile.Equals(value.AssemblyFile)) return false;
            if(!AssemblySource.Equals(value.AssemblySource)) return false;
            if(!AsymmetricKey.Equals(value.AsymmetricKey)) return false;
            if(!AuditAction.Equals(value.AuditAction)) return false;
            if(!AuditActionGroup.Equals(value.AuditActionGroup)) return false;
            if(!AuditActionSpecification.Equals(value.AuditActionSpecification)) return false;
            if(!BrokerPriority.Equals(value.BrokerPriority)) return false;
            if(!BuiltInServerRole.Equals(value.BuiltInServerRole)) return false;
            if(!BuiltInType.Equals(value.BuiltInType)) return false;
            if(!Certificate.Equals(value.Certificate)) return false;
            if(!CheckConstraint.Equals(value.CheckConstraint)) return false;
            if(!ClrFunctionImplementation.Equals(value.ClrFunctionImplementation)) return false;
            if(!ClrFunctionOrderedColumnSpecification.Equals(value.ClrFunctionOrderedColumnSpecification)) return false;
            if(!ClrMethod.Equals(value.ClrMethod)) return false;
            if(!ClrMethodParameter.Equals(value.ClrMethodParameter)) return false;
            if(!ClrProperty.Equals(value.ClrProperty)) return false;
            if(!ColumnSet.Equals(value.ColumnSet)) return false;
            if(!ColumnStoreIndex.Equals(value.ColumnStoreIndex)) return false;
            if(!ComputedColumn.Equals(value.ComputedColumn)) return false;
            if(!Contract.Equals(value.Contract)) return false;
            if(!Credential.Equals(value.Credential)) return false;
            if(!CryptographicProvider.Equals(value.CryptographicProvider)) return false;
            if(!DatabaseAuditSpecification.Equals(value.DatabaseAuditSpecification)) return false;
            if(!DatabaseDdlTrigger.Equals(value.DatabaseDdlTrigger)) return false;
            if(!DatabaseEncryptionKey.Equals(value.DatabaseEncryptionKey)) return false;
            if(!DatabaseEventNotification.Equals(value.DatabaseEventNotification)) return false;
            // The property compared here is DatabaseOption. The plural "DatabaseOptions" appears
            // only as the literal tested in the resolver.
            if(!DatabaseOption.Equals(value.DatabaseOption)) return false;
            if(!DataCompressionOption.Equals(value.DataCompressionOption)) return false;
            if(!Default.Equals(value.Default)) return false;
            if(!DefaultConstraint.Equals(value.DefaultConstraint)) return false;
            if(!DmlTrigger.Equals(value.DmlTrigger)) return false;
            if(!DynamicColumnSource.Equals(value.DynamicColumnSource)) return false;
            if(!Endpoint.Equals(value.Endpoint)) return false;
            if(!ErrorMessage.Equals(value.ErrorMessage)) return false;
            if(!EventSession.Equals(value.EventSession)) return false;
            if(!EventSessionAction.Equals(value.EventSessionAction)) return false;
            if(!EventSessionDefinition.Equals(value.EventSessionDefinition)) return false;
            if(!EventSessionSetting.Equals(value.EventSessionSetting)) return false;
            if(!EventSessionTarget.Equals(value.EventSessionTarget)) return false;
            if(!ExtendedProcedure.Equals(value.ExtendedProcedure)) return false;
            if(!ExtendedProperty.Equals(value.ExtendedProperty)) return false;
            if(!File.Equals(value.File)) return false;
            if(!Filegroup.Equals(value.Filegroup)) return false;
            if(!FileTable.Equals(value.FileTable)) return false;
            if(!ForeignKeyConstraint.Equals(value.ForeignKeyConstraint)) return false;
            if(!FullTextCatalog.Equals(value.FullTextCatalog)) return false;
            if(!FullTextIndex.Equals(value.FullTextIndex)) return false;
            if(!FullTextStopList.Equals(value.FullTextStopList)) return false;
            if(!Index.Equals(value.Index)) return false;
            if(!InlineTableValuedFunction.Equals(value.InlineTableValuedFunction)) return false;
            if(!LinkedServer.Equals(value.LinkedServer)) return false;
            if(!LinkedServerLogin.Equals(value.LinkedServerLogin)) return false;
            if(!Login.Equals(value.Login)) return false;
            if(!MasterKey.Equals(value.MasterKey)) return false;
            if(!MessageType.Equals(value.MessageType)) return false;
            if(!MultiStatementTableValuedFunction.Equals(value.MultiStatementTableValuedFunction)) return false;
            if(!PartitionFunction.Equals(value.PartitionFunction)) return false;
            if(!PartitionScheme.Equals(value.PartitionScheme)) return false;
            if(!PartitionValue.Equals(value.PartitionValue)) return false;
            if(!PrimaryKeyConstraint.Equals(value.PrimaryKeyConstraint)) return false;
            if(!Procedure.Equals(value.Procedure)) return false;
            if(!Queue.Equals(value.Queue)) return false;
            if(!QueueEventNotification.Equals(value.QueueEventNotification)) return false;
            if(!RemoteServiceBinding.Equals(value.RemoteServiceBinding)) return false;
            if(!ResourceGovernor.Equals(value.ResourceGovernor)) return false;
            if(!ResourcePool.Equals(value.ResourcePool)) return false;
            if(!Role.Equals(value.Role)) return false;
            if(!RoleMembership.Equals(value.RoleMembership)) return false;
            if(!Route.Equals(value.Route)) return false;
            if(!Rule.Equals(value.Rule)) return false;
            if(!ScalarFunction.Equals(value.ScalarFunction)) return false;
            if(!Schema.Equals(value.Schema)) return false;
            if(!Script.Equals(value.Script)) return false;
            if(!ScriptFunctionImplementation.Equals(value.ScriptFunctionImplementation)) return false;
            if(!SearchProperty.Equals(value.SearchProperty)) return false;
            if(!SearchPropertyList.Equals(value.SearchPropertyList)) return false;
            if(!Sequence.Equals(value.Sequence)) return false;
            if(!ServerAudit.Equals(value.ServerAudit)) return false;
            if(!ServerAuditSpecification.Equals(value.ServerAuditSpecification)) return false;
            if(!ServerDdlTrigger.Equals(value.ServerDdlTrigger)) return false;
            if(!ServerEventNotification.Equals(value.ServerEventNotification)) return false;
            // ServerOption corresponds to the resolver's "ServerOptions". Renaming the property
            // means changing this line and the resolver's GetProperty argument, while the tested
            // literal stays as it is.
            if(!ServerOption.Equals(value.ServerOption)) return false;
            if(!ServerRoleMembership.Equals(value.ServerRoleMembership)) return false;
            if(!Service.Equals(value.Service)) return false;
            if(!Signature.Equals(value.Signature)) return false;
            if(!SignatureEncryptionMechanism.Equals(value.SignatureEncryptionMechanism)) return false;
            if(!SimpleColumn.Equals(value.SimpleColumn)) return false;
            if(!SoapMethodSpecification.Equals(value.SoapMethodSpecification)) return false;
            if(!SpatialIndex.Equals(value.SpatialIndex)) return false;
            if(!Statistic.Equals(value.Statistic)) return false;
            if(!SubroutineParameter.Equals(value.SubroutineParameter)) return false;
            if(!SymmetricKey.Equals(value.SymmetricKey)) return false;
            if(!SymmetricKeyEncryptionPassword.Equals(value.SymmetricKeyEncryptionPassword)) return false;
            if(!Synonym.Equals(value.Synonym)) return false;
            // Table, TableType and the members that begin with TableType are separate properties,
            // each compared on its own line. Equal Table values say nothing about
            // TableTypeSimpleColumn or the others.
            if(!Table.Equals(value.Table)) return false;
            if(!TableType.Equals(value.TableType)) return false;
            if(!TableTypeCheckConstraint.Equals(value.TableTypeCheckConstraint)) return false;
            if(!TableTypeComputedColumn.Equals(value.TableTypeComputedColumn)) return false;
            if(!TableTypeDefaultConstraint.Equals(value.TableTypeDefaultConstraint)) return false;
            if(!TableTypeIndexedColumnSpecification.Equals(value.TableTypeIndexedColumnSpecification)) return false;
            if(!TableTypePrimaryKeyConstraint.Equals(value.TableTypePrimaryKeyConstraint)) return false;
            if(!TableTypeSimpleColumn.Equals(value.TableTypeSimpleColumn)) return false;
            if(!TableTypeUniqueConstraint.Equals(value.TableTypeUniqueConstraint)) return false;
            if(!UniqueConstraint.Equals(value.UniqueConstraint)) return false;
            // User is compared separately from the UserDefined members that follow. A difference
            // in UserDefinedType alone still fails on its own line, even when User agrees.
            if(!User.Equals(value.User)) return false;
            if(!UserDefinedDataType.Equals(value.UserDefinedDataType)) return false;
            if(!UserDefinedServerRole.Equals(value.UserDefinedServerRole)) return false;
            if(!UserDefinedType.Equals(value.UserDefinedType)) return false;
            if(!View.Equals(value.View)) return false;
            if(!WorkloadGroup.Equals(value.WorkloadGroup)) return false;
            if(!XmlIndex.Equals(value.XmlIndex)) return false;
            // XmlSchemaCollection closes the alphabetical run. Only PermissionStatement is
            // compared after it.
            if(!XmlSchemaCollection.Equals(value.XmlSchemaCollection)) return false;
            // PermissionStatement is compared last, which matches its place at the end of the
            // parse map.
            if(!PermissionStatement.Equals(value.PermissionStatement)) return false;

            // This is the only exit that returns true. It is reached only when the base comparison
            // and every member tested above agreed; every other exit returns false at the first
            // difference found.
            return true;
        }


        /// <summary>
        /// This is a static copy of the display name, so it can be read from the type without an
        /// instance. The instance property below returns the same string.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            // Returning a literal creates no new string per call. C# string literals are interned,
            // so every read gives back the same string instance.
            get
            {
                // The literal matches the class name. It is not derived from the type, so a rename
                // of the class leaves this text unchanged.
                return "ObjectCounts";
            }
        }

        /// <summary>
        /// Browsable(false) keeps this property out of property grids. EditorBrowsable(Advanced)
        /// hides it from default code completion lists. Neither attribute affects what it returns.
        /// </summary>
        [Browsable(false),EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            // The override is not sealed. A type derived from ObjectCounts that does not override
            // it again also reports "ObjectCounts" as its name.
            get
            {
                // Forwarding to the static property keeps one literal as the single source, so the
                // static and instance names cannot disagree. Changing the text in the static
                // getter changes both.
                return FriendlyTypeNameStatic;
            }
        }

        #endregion

    }

    #endregion

}
