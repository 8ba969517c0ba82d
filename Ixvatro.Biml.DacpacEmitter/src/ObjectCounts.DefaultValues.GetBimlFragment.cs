/*
 * Supplies a default int value for each SQL Server object kind on ObjectCounts and writes the node
 * out as a Biml XML element. Every XxxDefaultValue property returns default(int), which is 0.
 * GetDefaultValue maps a property name string to the matching property, so each name it knows
 * yields a boxed 0 and any other name is passed on to AstNode.GetDefaultValue. The generic
 * GetDefaultValue<T> only casts that object result. GetBimlFragment is separate from the defaults:
 * it writes the opening tag, its attributes and an optional default namespace, then either
 * self-closes or writes the child fragments one indent level deeper before the closing tag.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using Ixvatro.Utility.Common;
#endregion

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// Represents a SQL Server ObjectCounts
    /// </summary>
    public partial class ObjectCounts : AstNode
    {
        #region Methods

        #region AggregateDefaultValue
        /// <summary>
        /// Read by GetDefaultValue under the key "Aggregate". Like the other properties here it has
        /// no backing field, so each read evaluates the getter again and there is no stored value
        /// to change at run time.
        /// </summary>
        public static int AggregateDefaultValue
        {
            // default(int) is the constant 0. Because it is written in terms of the property's
            // type, changing the property to another type would change the default along with it.
            get { return default(int); }
        }
        #endregion

        #region ApplicationRoleDefaultValue
        /// <summary>
        /// Read for the key "ApplicationRole". The switch returns object, so the int is boxed on
        /// the way out and callers get a boxed 0 rather than an int.
        /// </summary>
        public static int ApplicationRoleDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AssemblyDefaultValue
        /// <summary>
        /// Only the exact key "Assembly" reaches this property. String switch cases compare
        /// ordinally and case-sensitively, so "assembly" falls through to the AstNode lookup
        /// instead.
        /// </summary>
        public static int AssemblyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AssemblyFileDefaultValue
        /// <summary>
        /// Kept separate from AssemblyDefaultValue even though both are 0. The switch matches whole
        /// strings, so "AssemblyFile" never lands on the shorter "Assembly" case.
        /// </summary>
        public static int AssemblyFileDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AssemblySourceDefaultValue
        public static int AssemblySourceDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AsymmetricKeyDefaultValue
        /// <summary>
        /// Static, so it is read as ObjectCounts.AsymmetricKeyDefaultValue without an instance. The
        /// static GetDefaultValue can only call it because of this.
        /// </summary>
        public static int AsymmetricKeyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AuditActionDefaultValue
        public static int AuditActionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AuditActionGroupDefaultValue
        public static int AuditActionGroupDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region AuditActionSpecificationDefaultValue
        /// <summary>
        /// Has only a getter, so assigning to ObjectCounts.AuditActionSpecificationDefaultValue
        /// does not compile. This default changes only by editing the getter itself.
        /// </summary>
        public static int AuditActionSpecificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region BrokerPriorityDefaultValue
        public static int BrokerPriorityDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region BuiltInServerRoleDefaultValue
        public static int BuiltInServerRoleDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region BuiltInTypeDefaultValue
        /// <summary>
        /// The lookup returns this value as a boxed int. object.Equals between that result and a
        /// boxed long 0 is false, so unbox to int before comparing it with a count of another
        /// numeric type.
        /// </summary>
        public static int BuiltInTypeDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region CertificateDefaultValue
        public static int CertificateDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region CheckConstraintDefaultValue
        /// <summary>
        /// Each GetDefaultValue("CheckConstraint") call boxes this int anew. Two results compare
        /// unequal by reference even though Equals reports them equal.
        /// </summary>
        public static int CheckConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ClrFunctionImplementationDefaultValue
        public static int ClrFunctionImplementationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ClrFunctionOrderedColumnSpecificationDefaultValue
        /// <summary>
        /// The key "ClrFunctionOrderedColumnSpecification" must be spelled in full. Shorter names
        /// such as "ClrFunction" have no case and go to the base lookup.
        /// </summary>
        public static int ClrFunctionOrderedColumnSpecificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ClrMethodDefaultValue
        public static int ClrMethodDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ClrMethodParameterDefaultValue
        public static int ClrMethodParameterDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ClrPropertyDefaultValue
        public static int ClrPropertyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ColumnSetDefaultValue
        public static int ColumnSetDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ColumnStoreIndexDefaultValue
        public static int ColumnStoreIndexDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ComputedColumnDefaultValue
        /// <summary>
        /// The switch reads this property rather than a literal 0. Changing this getter therefore
        /// changes both direct reads and GetDefaultValue("ComputedColumn") together.
        /// </summary>
        public static int ComputedColumnDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ContractDefaultValue
        public static int ContractDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region CredentialDefaultValue
        public static int CredentialDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region CryptographicProviderDefaultValue
        public static int CryptographicProviderDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DatabaseAuditSpecificationDefaultValue
        public static int DatabaseAuditSpecificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DatabaseDdlTriggerDefaultValue
        public static int DatabaseDdlTriggerDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DatabaseEncryptionKeyDefaultValue
        public static int DatabaseEncryptionKeyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DatabaseEventNotificationDefaultValue
        public static int DatabaseEventNotificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DatabaseOptionDefaultValue
        /// <summary>
        /// Reached by "DatabaseOption" only. "DataCompressionOption" further down has its own case
        /// and property.
        /// </summary>
        public static int DatabaseOptionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DataCompressionOptionDefaultValue
        /// <summary>
        /// Key "DataCompressionOption". It shares no prefix case with "DatabaseOption", so each
        /// name returns its own property.
        /// </summary>
        public static int DataCompressionOptionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DefaultDefaultValue
        /// <summary>
        /// The name is Default plus the DefaultValue suffix used throughout this list. Its switch
        /// key is "Default", not "DefaultDefault".
        /// </summary>
        public static int DefaultDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DefaultConstraintDefaultValue
        public static int DefaultConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DmlTriggerDefaultValue
        public static int DmlTriggerDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region DynamicColumnSourceDefaultValue
        public static int DynamicColumnSourceDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region EndpointDefaultValue
        public static int EndpointDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ErrorMessageDefaultValue
        public static int ErrorMessageDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region EventSessionDefaultValue
        /// <summary>
        /// Key "EventSession". The four longer EventSession names below each have their own case,
        /// so none of them reads this property.
        /// </summary>
        public static int EventSessionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region EventSessionActionDefaultValue
        public static int EventSessionActionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region EventSessionDefinitionDefaultValue
        public static int EventSessionDefinitionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region EventSessionSettingDefaultValue
        public static int EventSessionSettingDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region EventSessionTargetDefaultValue
        public static int EventSessionTargetDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ExtendedProcedureDefaultValue
        public static int ExtendedProcedureDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ExtendedPropertyDefaultValue
        public static int ExtendedPropertyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region FileDefaultValue
        public static int FileDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region FilegroupDefaultValue
        /// <summary>
        /// The key is "Filegroup" with a lowercase g. "FileGroup" matches no case and is passed on
        /// to AstNode.GetDefaultValue.
        /// </summary>
        public static int FilegroupDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region FileTableDefaultValue
        public static int FileTableDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ForeignKeyConstraintDefaultValue
        public static int ForeignKeyConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region FullTextCatalogDefaultValue
        public static int FullTextCatalogDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region FullTextIndexDefaultValue
        public static int FullTextIndexDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region FullTextStopListDefaultValue
        /// <summary>
        /// The key is "FullTextStopList" with a capital L. Any other casing falls through to the
        /// base lookup.
        /// </summary>
        public static int FullTextStopListDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region IndexDefaultValue
        /// <summary>
        /// Key "Index". ColumnStoreIndex, FullTextIndex, SpatialIndex and XmlIndex each have
        /// separate cases and properties, all also 0.
        /// </summary>
        public static int IndexDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region InlineTableValuedFunctionDefaultValue
        /// <summary>
        /// "InlineTableValuedFunction", "MultiStatementTableValuedFunction" and "ScalarFunction"
        /// are three distinct keys. There is no shared "Function" key.
        /// </summary>
        public static int InlineTableValuedFunctionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region LinkedServerDefaultValue
        public static int LinkedServerDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region LinkedServerLoginDefaultValue
        public static int LinkedServerLoginDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region LoginDefaultValue
        /// <summary>
        /// Key "Login". "LinkedServerLogin" has its own case, so a linked-server login name does
        /// not read this property.
        /// </summary>
        public static int LoginDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region MasterKeyDefaultValue
        public static int MasterKeyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region MessageTypeDefaultValue
        public static int MessageTypeDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region MultiStatementTableValuedFunctionDefaultValue
        public static int MultiStatementTableValuedFunctionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region PartitionFunctionDefaultValue
        public static int PartitionFunctionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region PartitionSchemeDefaultValue
        public static int PartitionSchemeDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region PartitionValueDefaultValue
        public static int PartitionValueDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region PrimaryKeyConstraintDefaultValue
        public static int PrimaryKeyConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ProcedureDefaultValue
        public static int ProcedureDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region QueueDefaultValue
        public static int QueueDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region QueueEventNotificationDefaultValue
        public static int QueueEventNotificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region RemoteServiceBindingDefaultValue
        public static int RemoteServiceBindingDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ResourceGovernorDefaultValue
        /// <summary>
        /// ResourceGovernorDefaultValue, ResourcePoolDefaultValue and WorkloadGroupDefaultValue are
        /// looked up by separate keys, although all three are 0.
        /// </summary>
        public static int ResourceGovernorDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ResourcePoolDefaultValue
        public static int ResourcePoolDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region RoleDefaultValue
        /// <summary>
        /// Key "Role". "ApplicationRole", "BuiltInServerRole" and "UserDefinedServerRole" each
        /// return their own property instead.
        /// </summary>
        public static int RoleDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region RoleMembershipDefaultValue
        /// <summary>
        /// Key "RoleMembership". "ServerRoleMembership" is matched as a whole string by its own
        /// case, not by this one.
        /// </summary>
        public static int RoleMembershipDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region RouteDefaultValue
        public static int RouteDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region RuleDefaultValue
        public static int RuleDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ScalarFunctionDefaultValue
        public static int ScalarFunctionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SchemaDefaultValue
        public static int SchemaDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ScriptDefaultValue
        /// <summary>
        /// The key "Script" reads this property. "ScriptFunctionImplementation" is a separate case.
        /// </summary>
        public static int ScriptDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ScriptFunctionImplementationDefaultValue
        public static int ScriptFunctionImplementationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SearchPropertyDefaultValue
        public static int SearchPropertyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SearchPropertyListDefaultValue
        public static int SearchPropertyListDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SequenceDefaultValue
        public static int SequenceDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServerAuditDefaultValue
        public static int ServerAuditDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServerAuditSpecificationDefaultValue
        public static int ServerAuditSpecificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServerDdlTriggerDefaultValue
        public static int ServerDdlTriggerDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServerEventNotificationDefaultValue
        public static int ServerEventNotificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServerOptionDefaultValue
        public static int ServerOptionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServerRoleMembershipDefaultValue
        public static int ServerRoleMembershipDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ServiceDefaultValue
        public static int ServiceDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SignatureDefaultValue
        public static int SignatureDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SignatureEncryptionMechanismDefaultValue
        public static int SignatureEncryptionMechanismDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SimpleColumnDefaultValue
        public static int SimpleColumnDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SoapMethodSpecificationDefaultValue
        public static int SoapMethodSpecificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SpatialIndexDefaultValue
        public static int SpatialIndexDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region StatisticDefaultValue
        /// <summary>
        /// The key is singular: "Statistic" matches, while "Statistics" has no case and goes to
        /// AstNode.GetDefaultValue.
        /// </summary>
        public static int StatisticDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SubroutineParameterDefaultValue
        public static int SubroutineParameterDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SymmetricKeyDefaultValue
        public static int SymmetricKeyDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SymmetricKeyEncryptionPasswordDefaultValue
        /// <summary>
        /// Key "SymmetricKeyEncryptionPassword". It is distinct from "SymmetricKey" because the
        /// switch compares the full string.
        /// </summary>
        public static int SymmetricKeyEncryptionPasswordDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region SynonymDefaultValue
        public static int SynonymDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableDefaultValue
        /// <summary>
        /// Key "Table". The nine TableType names have their own cases, so none of them reads this
        /// property.
        /// </summary>
        public static int TableDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeDefaultValue
        /// <summary>
        /// Key "TableType". The TableType-prefixed constraint and column names below are matched
        /// separately.
        /// </summary>
        public static int TableTypeDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeCheckConstraintDefaultValue
        public static int TableTypeCheckConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeComputedColumnDefaultValue
        public static int TableTypeComputedColumnDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeDefaultConstraintDefaultValue
        public static int TableTypeDefaultConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeIndexedColumnSpecificationDefaultValue
        public static int TableTypeIndexedColumnSpecificationDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypePrimaryKeyConstraintDefaultValue
        public static int TableTypePrimaryKeyConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeSimpleColumnDefaultValue
        public static int TableTypeSimpleColumnDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region TableTypeUniqueConstraintDefaultValue
        public static int TableTypeUniqueConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region UniqueConstraintDefaultValue
        public static int UniqueConstraintDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region UserDefaultValue
        public static int UserDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region UserDefinedDataTypeDefaultValue
        /// <summary>
        /// "UserDefinedDataType" and "UserDefinedType" are different keys with different
        /// properties.
        /// </summary>
        public static int UserDefinedDataTypeDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region UserDefinedServerRoleDefaultValue
        public static int UserDefinedServerRoleDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region UserDefinedTypeDefaultValue
        public static int UserDefinedTypeDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region ViewDefaultValue
        public static int ViewDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region WorkloadGroupDefaultValue
        public static int WorkloadGroupDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region XmlIndexDefaultValue
        public static int XmlIndexDefaultValue
        {
            get { return default(int); }
        }
        #endregion

        #region XmlSchemaCollectionDefaultValue
        public static int XmlSchemaCollectionDefaultValue
        {
            get { return default(int); }
        }
        #endregion

       #region PermissionStatementDefaultValue
        /// <summary>
        /// Listed after the alphabetical run, and its case is also last in the switch. The position
        /// has no effect, because the switch matches by value and not by order.
        /// </summary>
        public static int PermissionStatementDefaultValue
        {
            // Like every getter above, this returns 0.
            get { return default(int); }
        }
        #endregion

        #region GetDefaultValue
        /// <summary>
        /// Hides AstNode.GetDefaultValue with new, since static methods cannot be overridden. A
        /// call written as AstNode.GetDefaultValue("Table") never reaches this switch, so the
        /// result depends on the type named at compile time.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            // Matching here is exact and ordinal, and the order of the cases does not decide which
            // one wins. A null propertyName matches no case and goes to the default branch.
            switch (propertyName)
            {
                // Each key is the property name without its DefaultValue suffix. For example,
                // "Aggregate" reads AggregateDefaultValue and returns it boxed, so
                // GetDefaultValue("Aggregate") yields a boxed 0.
                case "Aggregate":
                    return AggregateDefaultValue;
                case "ApplicationRole":
                    return ApplicationRoleDefaultValue;
                case "Assembly":
                    return AssemblyDefaultValue;
                case "AssemblyFile":
                    return AssemblyFileDefaultValue;
                case "AssemblySource":
                    return AssemblySourceDefaultValue;
                case "AsymmetricKey":
                    return AsymmetricKeyDefaultValue;
                case "AuditAction":
                    return AuditActionDefaultValue;
                case "AuditActionGroup":
                    return AuditActionGroupDefaultValue;
                case "AuditActionSpecification":
                    return AuditActionSpecificationDefaultValue;
                case "BrokerPriority":
                    return BrokerPriorityDefaultValue;
                case "BuiltInServerRole":
                    return BuiltInServerRoleDefaultValue;
                case "BuiltInType":
                    return BuiltInTypeDefaultValue;
                case "Certificate":
                    return CertificateDefaultValue;
                case "CheckConstraint":
                    return CheckConstraintDefaultValue;
                case "ClrFunctionImplementation":
                    return ClrFunctionImplementationDefaultValue;
                case "ClrFunctionOrderedColumnSpecification":
                    return ClrFunctionOrderedColumnSpecificationDefaultValue;
                case "ClrMethod":
                    return ClrMethodDefaultValue;
                case "ClrMethodParameter":
                    return ClrMethodParameterDefaultValue;
                case "ClrProperty":
                    return ClrPropertyDefaultValue;
                case "ColumnSet":
                    return ColumnSetDefaultValue;
                case "ColumnStoreIndex":
                    return ColumnStoreIndexDefaultValue;
                case "ComputedColumn":
                    return ComputedColumnDefaultValue;
                case "Contract":
                    return ContractDefaultValue;
                case "Credential":
                    return CredentialDefaultValue;
                case "CryptographicProvider":
                    return CryptographicProviderDefaultValue;
                case "DatabaseAuditSpecification":
                    return DatabaseAuditSpecificationDefaultValue;
                case "DatabaseDdlTrigger":
                    return DatabaseDdlTriggerDefaultValue;
                case "DatabaseEncryptionKey":
                    return DatabaseEncryptionKeyDefaultValue;
                case "DatabaseEventNotification":
                    return DatabaseEventNotificationDefaultValue;
                case "DatabaseOption":
                    return DatabaseOptionDefaultValue;
                case "DataCompressionOption":
                    return DataCompressionOptionDefaultValue;
                // The key "Default" maps to DefaultDefaultValue. Callers pass the plain name, the
                // same as for every other case.
                case "Default":
                    return DefaultDefaultValue;
                case "DefaultConstraint":
                    return DefaultConstraintDefaultValue;
                case "DmlTrigger":
                    return DmlTriggerDefaultValue;
                case "DynamicColumnSource":
                    return DynamicColumnSourceDefaultValue;
                case "Endpoint":
                    return EndpointDefaultValue;
                case "ErrorMessage":
                    return ErrorMessageDefaultValue;
                case "EventSession":
                    return EventSessionDefaultValue;
                case "EventSessionAction":
                    return EventSessionActionDefaultValue;
                case "EventSessionDefinition":
                    return EventSessionDefinitionDefaultValue;
                case "EventSessionSetting":
                    return EventSessionSettingDefaultValue;
                case "EventSessionTarget":
                    return EventSessionTargetDefaultValue;
                case "ExtendedProcedure":
                    return ExtendedProcedureDefaultValue;
                case "ExtendedProperty":
                    return ExtendedPropertyDefaultValue;
                // "File", "Filegroup", "FileTable" and "AssemblyFile" are separate keys.
                // Whole-string matching means none is reached through a prefix of another.
                case "File":
                    return FileDefaultValue;
                case "Filegroup":
                    return FilegroupDefaultValue;
                case "FileTable":
                    return FileTableDefaultValue;
                case "ForeignKeyConstraint":
                    return ForeignKeyConstraintDefaultValue;
                case "FullTextCatalog":
                    return FullTextCatalogDefaultValue;
                case "FullTextIndex":
                    return FullTextIndexDefaultValue;
                case "FullTextStopList":
                    return FullTextStopListDefaultValue;
                case "Index":
                    return IndexDefaultValue;
                case "InlineTableValuedFunction":
                    return InlineTableValuedFunctionDefaultValue;
                case "LinkedServer":
                    return LinkedServerDefaultValue;
                case "LinkedServerLogin":
                    return LinkedServerLoginDefaultValue;
                case "Login":
                    return LoginDefaultValue;
                case "MasterKey":
                    return MasterKeyDefaultValue;
                case "MessageType":
                    return MessageTypeDefaultValue;
                case "MultiStatementTableValuedFunction":
                    return MultiStatementTableValuedFunctionDefaultValue;
                case "PartitionFunction":
                    return PartitionFunctionDefaultValue;
                case "PartitionScheme":
                    return PartitionSchemeDefaultValue;
                case "PartitionValue":
                    return PartitionValueDefaultValue;
                case "PrimaryKeyConstraint":
                    return PrimaryKeyConstraintDefaultValue;
                case "Procedure":
                    return ProcedureDefaultValue;
                case "Queue":
                    return QueueDefaultValue;
                case "QueueEventNotification":
                    return QueueEventNotificationDefaultValue;
                case "RemoteServiceBinding":
                    return RemoteServiceBindingDefaultValue;
                case "ResourceGovernor":
                    return ResourceGovernorDefaultValue;
                case "ResourcePool":
                    return ResourcePoolDefaultValue;
                case "Role":
                    return RoleDefaultValue;
                case "RoleMembership":
                    return RoleMembershipDefaultValue;
                case "Route":
                    return RouteDefaultValue;
                case "Rule":
                    return RuleDefaultValue;
                case "ScalarFunction":
                    return ScalarFunctionDefaultValue;
                case "Schema":
                    return SchemaDefaultValue;
                case "Script":
                    return ScriptDefaultValue;
                case "ScriptFunctionImplementation":
                    return ScriptFunctionImplementationDefaultValue;
                case "SearchProperty":
                    return SearchPropertyDefaultValue;
                case "SearchPropertyList":
                    return SearchPropertyListDefaultValue;
                case "Sequence":
                    return SequenceDefaultValue;
                case "ServerAudit":
                    return ServerAuditDefaultValue;
                case "ServerAuditSpecification":
                    return ServerAuditSpecificationDefaultValue;
                case "ServerDdlTrigger":
                    return ServerDdlTriggerDefaultValue;
                case "ServerEventNotification":
                    return ServerEventNotificationDefaultValue;
                case "ServerOption":
                    return ServerOptionDefaultValue;
                case "ServerRoleMembership":
                    return ServerRoleMembershipDefaultValue;
                case "Service":
                    return ServiceDefaultValue;
                case "Signature":
                    return SignatureDefaultValue;
                case "SignatureEncryptionMechanism":
                    return SignatureEncryptionMechanismDefaultValue;
                case "SimpleColumn":
                    return SimpleColumnDefaultValue;
                case "SoapMethodSpecification":
                    return SoapMethodSpecificationDefaultValue;
                case "SpatialIndex":
                    return SpatialIndexDefaultValue;
                case "Statistic":
                    return StatisticDefaultValue;
                case "SubroutineParameter":
                    return SubroutineParameterDefaultValue;
                case "SymmetricKey":
                    return SymmetricKeyDefaultValue;
                case "SymmetricKeyEncryptionPassword":
                    return SymmetricKeyEncryptionPasswordDefaultValue;
                case "Synonym":
                    return SynonymDefaultValue;
                // "Table" and the TableType keys below are independent cases. A TableType name
                // never returns TableDefaultValue.
                case "Table":
                    return TableDefaultValue;
                case "TableType":
                    return TableTypeDefaultValue;
                case "TableTypeCheckConstraint":
                    return TableTypeCheckConstraintDefaultValue;
                case "TableTypeComputedColumn":
                    return TableTypeComputedColumnDefaultValue;
                case "TableTypeDefaultConstraint":
                    return TableTypeDefaultConstraintDefaultValue;
                case "TableTypeIndexedColumnSpecification":
                    return TableTypeIndexedColumnSpecificationDefaultValue;
                case "TableTypePrimaryKeyConstraint":
                    return TableTypePrimaryKeyConstraintDefaultValue;
                case "TableTypeSimpleColumn":
                    return TableTypeSimpleColumnDefaultValue;
                case "TableTypeUniqueConstraint":
                    return TableTypeUniqueConstraintDefaultValue;
                case "UniqueConstraint":
                    return UniqueConstraintDefaultValue;
                case "User":
                    return UserDefaultValue;
                case "UserDefinedDataType":
                    return UserDefinedDataTypeDefaultValue;
                case "UserDefinedServerRole":
                    return UserDefinedServerRoleDefaultValue;
                case "UserDefinedType":
                    return UserDefinedTypeDefaultValue;
                case "View":
                    return ViewDefaultValue;
                case "WorkloadGroup":
                    return WorkloadGroupDefaultValue;
                case "XmlIndex":
                    return XmlIndexDefaultValue;
                case "XmlSchemaCollection":
                    return XmlSchemaCollectionDefaultValue;
                // A property added to this class without a matching case is reachable only by
                // direct reads. GetDefaultValue would pass its name on to AstNode.
                case "PermissionStatement":
                    return PermissionStatementDefaultValue;
                // Names with no case here fall to this branch, including null, an empty string and
                // a name that differs only in letter case. The base result is returned unchanged.
                default:
                    // Qualified with AstNode because this method hides the base one. An
                    // unqualified GetDefaultValue(propertyName) here would bind to this same
                    // method and recurse until the stack overflows.
                    return AstNode.GetDefaultValue(propertyName);
            }
        }

        /// <summary>
        /// Typed wrapper over the object lookup above. It also hides the base generic method, so it
        /// must be called through ObjectCounts to use this class's keys.
        /// </summary>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes rather than converts. For any key in the switch the object is a
            // boxed int, so T must be int, int?, object or an interface int implements.
            // GetDefaultValue<int>("Table") returns 0, while GetDefaultValue<long>("Table") throws
            // InvalidCastException.
            return (T)ObjectCounts.GetDefaultValue(propertyName);
        }
        #endregion

        /// <summary>
        /// Create a BimlFragment representing this XML node.
        /// </summary>
        /// <param name="builder">StringBuilder object to be used for fragment generation</param>
        /// <param name="indentCount">Number of spaces to insert at start of fragment</param>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Fetched once and used for both the opening and closing tags, so the two tag names
            // always match.
            string elementName = GetSchemaLocalName();

            // The opening tag is left without its closing bracket so that attributes and the
            // namespace can still be added inside it. indentCount is handed to the builder to
            // place the tag.
            builder.Append(indentCount, "<{0}", elementName);
            // Attributes must be appended before the tag is closed with " />" or ">" below. Moved
            // after either, they would end up outside the tag as element text.
            GetBimlAttributeFragment(builder);

            // Only this element gets the default namespace attribute, because the flag is not
            // passed to GetBimlChildFragment. Unprefixed child elements still fall in that
            // namespace through ordinary XML namespace scoping.
            if (includeDefaultNamespace)
            {
                // Appended after the other attributes, so it comes last in the tag. The leading
                // space separates it from the previous attribute or the element name.
                builder.Append(
                    " xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }

            // A node with no Biml children is written as an empty element. With indentCount 2, the
            // whole element is one line at level 2 ending in " />", and no closing tag follows.
            if (!(HasAnyBimlChildNodes()))
            {
                builder.AppendLine(" />");
                // Returning here keeps the closing tag below from being written for an element
                // that has already closed itself.
                return;
            }

            // The newline after ">" puts the first child fragment on its own line.
            builder.AppendLine(">");
            // Children go one level deeper: with indentCount 2 they are written at level 3, while
            // the closing tag below returns to level 2.
            GetBimlChildFragment(builder, indentCount + 1);
            // Uses the elementName read at the start, so the closing tag cannot disagree with the
            // opening tag whatever the children wrote in between.
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }
        #endregion
    }
}
