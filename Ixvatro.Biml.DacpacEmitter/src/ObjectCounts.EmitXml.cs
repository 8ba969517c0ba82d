/*
 * Writes the explicitly set values of an ObjectCounts node back into the XML element that the node
 * is mapped to. Two public overrides do the routing: one takes an engine property action, the
 * other a property name and an index. Each calls the base handling first, then passes the name
 * through a fixed list of exact string checks to one private emitter. That emitter reads the
 * mapped parent from XmlMapping, finds or creates a single child element in the dac Serialization
 * namespace, pads a new child with whitespace through XmlEmitter, and sets its text from the
 * property's invariant-culture string. The explicitly-set flags and the mapping are the state that
 * every path shares.
 */
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Languages.Biml;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts : AstNode {
        #region Public Methods
        /// <summary>
        /// Writes the count element for a changed property on this node. The base handling runs
        /// first for every action, whichever name it carries.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // The base call is made before any name check, so it also runs for names that none of
            // the branches below match.
            base.EmitXmlForAction(action);

            // Each name is compared with ==, which is ordinal and case-sensitive, so "aggregate"
            // matches nothing. The checks are separate ifs rather than else-ifs, but the names are
            // all distinct, so at most one emitter runs. A name outside this list gets only the
            // base handling.
            if (action.PropertyName == "Aggregate")
            {
                // Worked case: for an action named Aggregate, the base call runs, this check
                // matches, and every comparison below fails, so only this emitter writes. The
                // emitter takes no arguments and reads the mapping, flag and value from the node
                // itself.
                Aggregate_EmitSingletonXml();
            }
            // No branch returns after a match, so every comparison below still runs on each call.
            // After the first hit they all fail, which costs only the string checks and writes
            // nothing more.
            if (action.PropertyName == "ApplicationRole")
            {
                ApplicationRole_EmitSingletonXml();
            }
            // Equality compares the whole string, so a name of AssemblyFile or AssemblySource does
            // not trigger this Assembly branch, even though it starts with the same text.
            if (action.PropertyName == "Assembly")
            {
                Assembly_EmitSingletonXml();
            }
            // The emitter reached from here writes an element spelled AssemblyFiles. For this one
            // property the action name and the written element name differ.
            if (action.PropertyName == "AssemblyFile")
            {
                AssemblyFile_EmitSingletonXml();
            }
            if (action.PropertyName == "AssemblySource")
            {
                AssemblySource_EmitSingletonXml();
            }
            if (action.PropertyName == "AsymmetricKey")
            {
                AsymmetricKey_EmitSingletonXml();
            }
            // AuditAction, AuditActionGroup and AuditActionSpecification are three separate names.
            // The shared start never makes more than one of them fire.
            if (action.PropertyName == "AuditAction")
            {
                AuditAction_EmitSingletonXml();
            }
            if (action.PropertyName == "AuditActionGroup")
            {
                AuditActionGroup_EmitSingletonXml();
            }
            if (action.PropertyName == "AuditActionSpecification")
            {
                AuditActionSpecification_EmitSingletonXml();
            }
            if (action.PropertyName == "BrokerPriority")
            {
                BrokerPriority_EmitSingletonXml();
            }
            if (action.PropertyName == "BuiltInServerRole")
            {
                BuiltInServerRole_EmitSingletonXml();
            }
            if (action.PropertyName == "BuiltInType")
            {
                BuiltInType_EmitSingletonXml();
            }
            if (action.PropertyName == "Certificate")
            {
                Certificate_EmitSingletonXml();
            }
            if (action.PropertyName == "CheckConstraint")
            {
                CheckConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "ClrFunctionImplementation")
            {
                ClrFunctionImplementation_EmitSingletonXml();
            }
            if (action.PropertyName == "ClrFunctionOrderedColumnSpecification")
            {
                ClrFunctionOrderedColumnSpecification_EmitSingletonXml();
            }
            // ClrMethod and ClrMethodParameter are separate branches. Only the exact name
            // ClrMethod reaches this emitter.
            if (action.PropertyName == "ClrMethod")
            {
                ClrMethod_EmitSingletonXml();
            }
            if (action.PropertyName == "ClrMethodParameter")
            {
                ClrMethodParameter_EmitSingletonXml();
            }
            if (action.PropertyName == "ClrProperty")
            {
                ClrProperty_EmitSingletonXml();
            }
            if (action.PropertyName == "ColumnSet")
            {
                ColumnSet_EmitSingletonXml();
            }
            if (action.PropertyName == "ColumnStoreIndex")
            {
                ColumnStoreIndex_EmitSingletonXml();
            }
            if (action.PropertyName == "ComputedColumn")
            {
                ComputedColumn_EmitSingletonXml();
            }
            if (action.PropertyName == "Contract")
            {
                Contract_EmitSingletonXml();
            }
            if (action.PropertyName == "Credential")
            {
                Credential_EmitSingletonXml();
            }
            if (action.PropertyName == "CryptographicProvider")
            {
                CryptographicProvider_EmitSingletonXml();
            }
            if (action.PropertyName == "DatabaseAuditSpecification")
            {
                DatabaseAuditSpecification_EmitSingletonXml();
            }
            if (action.PropertyName == "DatabaseDdlTrigger")
            {
                DatabaseDdlTrigger_EmitSingletonXml();
            }
            if (action.PropertyName == "DatabaseEncryptionKey")
            {
                DatabaseEncryptionKey_EmitSingletonXml();
            }
            if (action.PropertyName == "DatabaseEventNotification")
            {
                DatabaseEventNotification_EmitSingletonXml();
            }
            if (action.PropertyName == "DatabaseOption")
            {
                DatabaseOption_EmitSingletonXml();
            }
            if (action.PropertyName == "DataCompressionOption")
            {
                DataCompressionOption_EmitSingletonXml();
            }
            // Default matches only the exact word. DefaultConstraint and
            // TableTypeDefaultConstraint each go to their own branch below.
            if (action.PropertyName == "Default")
            {
                Default_EmitSingletonXml();
            }
            if (action.PropertyName == "DefaultConstraint")
            {
                DefaultConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "DmlTrigger")
            {
                DmlTrigger_EmitSingletonXml();
            }
            if (action.PropertyName == "DynamicColumnSource")
            {
                DynamicColumnSource_EmitSingletonXml();
            }
            if (action.PropertyName == "Endpoint")
            {
                Endpoint_EmitSingletonXml();
            }
            if (action.PropertyName == "ErrorMessage")
            {
                ErrorMessage_EmitSingletonXml();
            }
            // EventSession shares its start with the four names that follow it. Each of those has
            // its own branch, and this one matches only the bare name.
            if (action.PropertyName == "EventSession")
            {
                EventSession_EmitSingletonXml();
            }
            if (action.PropertyName == "EventSessionAction")
            {
                EventSessionAction_EmitSingletonXml();
            }
            if (action.PropertyName == "EventSessionDefinition")
            {
                EventSessionDefinition_EmitSingletonXml();
            }
            if (action.PropertyName == "EventSessionSetting")
            {
                EventSessionSetting_EmitSingletonXml();
            }
            if (action.PropertyName == "EventSessionTarget")
            {
                EventSessionTarget_EmitSingletonXml();
            }
            if (action.PropertyName == "ExtendedProcedure")
            {
                ExtendedProcedure_EmitSingletonXml();
            }
            if (action.PropertyName == "ExtendedProperty")
            {
                ExtendedProperty_EmitSingletonXml();
            }
            // File matches only exactly. Filegroup and FileTable, which follow, are compared as
            // whole strings and do not reach this emitter.
            if (action.PropertyName == "File")
            {
                File_EmitSingletonXml();
            }
            if (action.PropertyName == "Filegroup")
            {
                Filegroup_EmitSingletonXml();
            }
            if (action.PropertyName == "FileTable")
            {
                FileTable_EmitSingletonXml();
            }
            if (action.PropertyName == "ForeignKeyConstraint")
            {
                ForeignKeyConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "FullTextCatalog")
            {
                FullTextCatalog_EmitSingletonXml();
            }
            if (action.PropertyName == "FullTextIndex")
            {
                FullTextIndex_EmitSingletonXml();
            }
            if (action.PropertyName == "FullTextStopList")
            {
                FullTextStopList_EmitSingletonXml();
            }
            // FullTextIndex, ColumnStoreIndex, SpatialIndex and XmlIndex never reach this plain
            // Index branch, because matching is by whole name and not by suffix.
            if (action.PropertyName == "Index")
            {
                Index_EmitSingletonXml();
            }
            if (action.PropertyName == "InlineTableValuedFunction")
            {
                InlineTableValuedFunction_EmitSingletonXml();
            }
            // LinkedServer and LinkedServerLogin are separate, and so is Login below. A
            // LinkedServerLogin action therefore writes neither the Login nor the LinkedServer
            // element.
            if (action.PropertyName == "LinkedServer")
            {
                LinkedServer_EmitSingletonXml();
            }
            if (action.PropertyName == "LinkedServerLogin")
            {
                LinkedServerLogin_EmitSingletonXml();
            }
            if (action.PropertyName == "Login")
            {
                Login_EmitSingletonXml();
            }
            if (action.PropertyName == "MasterKey")
            {
                MasterKey_EmitSingletonXml();
            }
            if (action.PropertyName == "MessageType")
            {
                MessageType_EmitSingletonXml();
            }
            if (action.PropertyName == "MultiStatementTableValuedFunction")
            {
                MultiStatementTableValuedFunction_EmitSingletonXml();
            }
            if (action.PropertyName == "PartitionFunction")
            {
                PartitionFunction_EmitSingletonXml();
            }
            if (action.PropertyName == "PartitionScheme")
            {
                PartitionScheme_EmitSingletonXml();
            }
            if (action.PropertyName == "PartitionValue")
            {
                PartitionValue_EmitSingletonXml();
            }
            if (action.PropertyName == "PrimaryKeyConstraint")
            {
                PrimaryKeyConstraint_EmitSingletonXml();
            }
            // Procedure is distinct from ExtendedProcedure above. Each name writes only its own
            // element.
            if (action.PropertyName == "Procedure")
            {
                Procedure_EmitSingletonXml();
            }
            if (action.PropertyName == "Queue")
            {
                Queue_EmitSingletonXml();
            }
            if (action.PropertyName == "QueueEventNotification")
            {
                QueueEventNotification_EmitSingletonXml();
            }
            if (action.PropertyName == "RemoteServiceBinding")
            {
                RemoteServiceBinding_EmitSingletonXml();
            }
            if (action.PropertyName == "ResourceGovernor")
            {
                ResourceGovernor_EmitSingletonXml();
            }
            if (action.PropertyName == "ResourcePool")
            {
                ResourcePool_EmitSingletonXml();
            }
            // Role matches only the exact word. RoleMembership, ApplicationRole, BuiltInServerRole
            // and UserDefinedServerRole each have their own branch.
            if (action.PropertyName == "Role")
            {
                Role_EmitSingletonXml();
            }
            if (action.PropertyName == "RoleMembership")
            {
                RoleMembership_EmitSingletonXml();
            }
            if (action.PropertyName == "Route")
            {
                Route_EmitSingletonXml();
            }
            if (action.PropertyName == "Rule")
            {
                Rule_EmitSingletonXml();
            }
            if (action.PropertyName == "ScalarFunction")
            {
                ScalarFunction_EmitSingletonXml();
            }
            // Schema and XmlSchemaCollection are different names, so only the exact word Schema
            // reaches this emitter.
            if (action.PropertyName == "Schema")
            {
                Schema_EmitSingletonXml();
            }
            if (action.PropertyName == "Script")
            {
                Script_EmitSingletonXml();
            }
            if (action.PropertyName == "ScriptFunctionImplementation")
            {
                ScriptFunctionImplementation_EmitSingletonXml();
            }
            if (action.PropertyName == "SearchProperty")
            {
                SearchProperty_EmitSingletonXml();
            }
            if (action.PropertyName == "SearchPropertyList")
            {
                SearchPropertyList_EmitSingletonXml();
            }
            if (action.PropertyName == "Sequence")
            {
                Sequence_EmitSingletonXml();
            }
            // ServerAudit, ServerAuditSpecification and DatabaseAuditSpecification each route to
            // their own emitter. None of them triggers another.
            if (action.PropertyName == "ServerAudit")
            {
                ServerAudit_EmitSingletonXml();
            }
            if (action.PropertyName == "ServerAuditSpecification")
            {
                ServerAuditSpecification_EmitSingletonXml();
            }
            if (action.PropertyName == "ServerDdlTrigger")
            {
                ServerDdlTrigger_EmitSingletonXml();
            }
            if (action.PropertyName == "ServerEventNotification")
            {
                ServerEventNotification_EmitSingletonXml();
            }
            if (action.PropertyName == "ServerOption")
            {
                ServerOption_EmitSingletonXml();
            }
            if (action.PropertyName == "ServerRoleMembership")
            {
                ServerRoleMembership_EmitSingletonXml();
            }
            // Service is compared whole, so RemoteServiceBinding, which contains it, goes only to
            // its own branch above.
            if (action.PropertyName == "Service")
            {
                Service_EmitSingletonXml();
            }
            // Signature and SignatureEncryptionMechanism are separate entries, and each writes a
            // different element.
            if (action.PropertyName == "Signature")
            {
                Signature_EmitSingletonXml();
            }
            if (action.PropertyName == "SignatureEncryptionMechanism")
            {
                SignatureEncryptionMechanism_EmitSingletonXml();
            }
            if (action.PropertyName == "SimpleColumn")
            {
                SimpleColumn_EmitSingletonXml();
            }
            if (action.PropertyName == "SoapMethodSpecification")
            {
                SoapMethodSpecification_EmitSingletonXml();
            }
            if (action.PropertyName == "SpatialIndex")
            {
                SpatialIndex_EmitSingletonXml();
            }
            if (action.PropertyName == "Statistic")
            {
                Statistic_EmitSingletonXml();
            }
            if (action.PropertyName == "SubroutineParameter")
            {
                SubroutineParameter_EmitSingletonXml();
            }
            // SymmetricKey and SymmetricKeyEncryptionPassword are separate entries. An action for
            // the password name does not touch the SymmetricKey element.
            if (action.PropertyName == "SymmetricKey")
            {
                SymmetricKey_EmitSingletonXml();
            }
            if (action.PropertyName == "SymmetricKeyEncryptionPassword")
            {
                SymmetricKeyEncryptionPassword_EmitSingletonXml();
            }
            if (action.PropertyName == "Synonym")
            {
                Synonym_EmitSingletonXml();
            }
            // Table, TableType and the seven TableType-prefixed names below are all compared
            // whole. An action for a table type column never writes the Table or TableType
            // element.
            if (action.PropertyName == "Table")
            {
                Table_EmitSingletonXml();
            }
            if (action.PropertyName == "TableType")
            {
                TableType_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypeCheckConstraint")
            {
                TableTypeCheckConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypeComputedColumn")
            {
                TableTypeComputedColumn_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypeDefaultConstraint")
            {
                TableTypeDefaultConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypeIndexedColumnSpecification")
            {
                TableTypeIndexedColumnSpecification_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypePrimaryKeyConstraint")
            {
                TableTypePrimaryKeyConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypeSimpleColumn")
            {
                TableTypeSimpleColumn_EmitSingletonXml();
            }
            if (action.PropertyName == "TableTypeUniqueConstraint")
            {
                TableTypeUniqueConstraint_EmitSingletonXml();
            }
            if (action.PropertyName == "UniqueConstraint")
            {
                UniqueConstraint_EmitSingletonXml();
            }
            // User is compared whole, so UserDefinedDataType, UserDefinedServerRole and
            // UserDefinedType reach only their own emitters.
            if (action.PropertyName == "User")
            {
                User_EmitSingletonXml();
            }
            if (action.PropertyName == "UserDefinedDataType")
            {
                UserDefinedDataType_EmitSingletonXml();
            }
            if (action.PropertyName == "UserDefinedServerRole")
            {
                UserDefinedServerRole_EmitSingletonXml();
            }
            if (action.PropertyName == "UserDefinedType")
            {
                UserDefinedType_EmitSingletonXml();
            }
            if (action.PropertyName == "View")
            {
                View_EmitSingletonXml();
            }
            if (action.PropertyName == "WorkloadGroup")
            {
                WorkloadGroup_EmitSingletonXml();
            }
            if (action.PropertyName == "XmlIndex")
            {
                XmlIndex_EmitSingletonXml();
            }
            if (action.PropertyName == "XmlSchemaCollection")
            {
                // Worked case for a name that is not in this list, such as Column: the base call
                // has already run, this check and the PermissionStatement check below both fail,
                // and the method returns without writing anything of its own.
                XmlSchemaCollection_EmitSingletonXml();
            }
            // This name sits last and out of alphabetical order. Position has no effect, because
            // only one branch can match.
            if (action.PropertyName == "PermissionStatement")
            {
                // After this last check the method ends. There is no else branch and no fallback,
                // so an unmatched name raises nothing here.
                PermissionStatement_EmitSingletonXml();
            }
        }

        /// <summary>
        /// Per-property counterpart of EmitXmlForAction with the same set of names. A name added to
        /// one list has to be added to the other, or that count is written on one path only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Only the base call receives index. Each count maps to a single element, so none of
            // the emitters below takes a position.
            base.EmitXmlForProperty(propertyName, index);

            // The comparison rules are the same as in EmitXmlForAction: exact, case-sensitive, and
            // at most one match.
            if (propertyName == "Aggregate") {
                // A null propertyName compares unequal to every literal under string ==. It falls
                // through all the checks, and only the base call acts on it.
                Aggregate_EmitSingletonXml();
            }
            // As in EmitXmlForAction, a match does not stop the later checks. They still run, and
            // they all fail.
            if (propertyName == "ApplicationRole") {
                ApplicationRole_EmitSingletonXml();
            }
            if (propertyName == "Assembly") {
                // Worked case: EmitXmlForProperty("Assembly", 3) passes 3 to the base call and
                // then reaches this branch. The emitter updates the same single Assembly element
                // it would update for index 0.
                Assembly_EmitSingletonXml();
            }
            if (propertyName == "AssemblyFile") {
                // The AssemblyFile property writes the element AssemblyFiles on this path too, so
                // both entry points produce the same element name.
                AssemblyFile_EmitSingletonXml();
            }
            if (propertyName == "AssemblySource") {
                AssemblySource_EmitSingletonXml();
            }
            if (propertyName == "AsymmetricKey") {
                AsymmetricKey_EmitSingletonXml();
            }
            if (propertyName == "AuditAction") {
                AuditAction_EmitSingletonXml();
            }
            if (propertyName == "AuditActionGroup") {
                AuditActionGroup_EmitSingletonXml();
            }
            if (propertyName == "AuditActionSpecification") {
                AuditActionSpecification_EmitSingletonXml();
            }
            if (propertyName == "BrokerPriority") {
                BrokerPriority_EmitSingletonXml();
            }
            if (propertyName == "BuiltInServerRole") {
                BuiltInServerRole_EmitSingletonXml();
            }
            if (propertyName == "BuiltInType") {
                BuiltInType_EmitSingletonXml();
            }
            if (propertyName == "Certificate") {
                Certificate_EmitSingletonXml();
            }
            if (propertyName == "CheckConstraint") {
                CheckConstraint_EmitSingletonXml();
            }
            if (propertyName == "ClrFunctionImplementation") {
                ClrFunctionImplementation_EmitSingletonXml();
            }
            if (propertyName == "ClrFunctionOrderedColumnSpecification") {
                ClrFunctionOrderedColumnSpecification_EmitSingletonXml();
            }
            if (propertyName == "ClrMethod") {
                ClrMethod_EmitSingletonXml();
            }
            if (propertyName == "ClrMethodParameter") {
                ClrMethodParameter_EmitSingletonXml();
            }
            if (propertyName == "ClrProperty") {
                ClrProperty_EmitSingletonXml();
            }
            if (propertyName == "ColumnSet") {
                ColumnSet_EmitSingletonXml();
            }
            if (propertyName == "ColumnStoreIndex") {
                ColumnStoreIndex_EmitSingletonXml();
            }
            if (propertyName == "ComputedColumn") {
                ComputedColumn_EmitSingletonXml();
            }
            if (propertyName == "Contract") {
                Contract_EmitSingletonXml();
            }
            if (propertyName == "Credential") {
                Credential_EmitSingletonXml();
            }
            if (propertyName == "CryptographicProvider") {
                CryptographicProvider_EmitSingletonXml();
            }
            if (propertyName == "DatabaseAuditSpecification") {
                DatabaseAuditSpecification_EmitSingletonXml();
            }
            if (propertyName == "DatabaseDdlTrigger") {
                DatabaseDdlTrigger_EmitSingletonXml();
            }
            if (propertyName == "DatabaseEncryptionKey") {
                DatabaseEncryptionKey_EmitSingletonXml();
            }
            if (propertyName == "DatabaseEventNotification") {
                DatabaseEventNotification_EmitSingletonXml();
            }
            if (propertyName == "DatabaseOption") {
                DatabaseOption_EmitSingletonXml();
            }
            if (propertyName == "DataCompressionOption") {
                DataCompressionOption_EmitSingletonXml();
            }
            if (propertyName == "Default") {
                // Only the exact name Default reaches here. DefaultConstraint has its own check
                // just below.
                Default_EmitSingletonXml();
            }
            if (propertyName == "DefaultConstraint") {
                DefaultConstraint_EmitSingletonXml();
            }
            if (propertyName == "DmlTrigger") {
                DmlTrigger_EmitSingletonXml();
            }
            if (propertyName == "DynamicColumnSource") {
                DynamicColumnSource_EmitSingletonXml();
            }
            if (propertyName == "Endpoint") {
                Endpoint_EmitSingletonXml();
            }
            if (propertyName == "ErrorMessage") {
                ErrorMessage_EmitSingletonXml();
            }
            if (propertyName == "EventSession") {
                EventSession_EmitSingletonXml();
            }
            if (propertyName == "EventSessionAction") {
                EventSessionAction_EmitSingletonXml();
            }
            if (propertyName == "EventSessionDefinition") {
                EventSessionDefinition_EmitSingletonXml();
            }
            if (propertyName == "EventSessionSetting") {
                EventSessionSetting_EmitSingletonXml();
            }
            if (propertyName == "EventSessionTarget") {
                EventSessionTarget_EmitSingletonXml();
            }
            if (propertyName == "ExtendedProcedure") {
                ExtendedProcedure_EmitSingletonXml();
            }
            if (propertyName == "ExtendedProperty") {
                ExtendedProperty_EmitSingletonXml();
            }
            if (propertyName == "File") {
                // File, Filegroup and FileTable are three separate checks here, matching the
                // action list.
                File_EmitSingletonXml();
            }
            if (propertyName == "Filegroup") {
                Filegroup_EmitSingletonXml();
            }
            if (propertyName == "FileTable") {
                FileTable_EmitSingletonXml();
            }
            if (propertyName == "ForeignKeyConstraint") {
                ForeignKeyConstraint_EmitSingletonXml();
            }
            if (propertyName == "FullTextCatalog") {
                FullTextCatalog_EmitSingletonXml();
            }
            if (propertyName == "FullTextIndex") {
                FullTextIndex_EmitSingletonXml();
            }
            if (propertyName == "FullTextStopList") {
                FullTextStopList_EmitSingletonXml();
            }
            if (propertyName == "Index") {
                // Repeated calls for Index with different index values all update the one Index
                // element, because the element lookup ignores position.
                Index_EmitSingletonXml();
            }
            if (propertyName == "InlineTableValuedFunction") {
                InlineTableValuedFunction_EmitSingletonXml();
            }
            if (propertyName == "LinkedServer") {
                LinkedServer_EmitSingletonXml();
            }
            if (propertyName == "LinkedServerLogin") {
                LinkedServerLogin_EmitSingletonXml();
            }
            if (propertyName == "Login") {
                Login_EmitSingletonXml();
            }
            if (propertyName == "MasterKey") {
                MasterKey_EmitSingletonXml();
            }
            if (propertyName == "MessageType") {
                MessageType_EmitSingletonXml();
            }
            if (propertyName == "MultiStatementTableValuedFunction") {
                MultiStatementTableValuedFunction_EmitSingletonXml();
            }
            if (propertyName == "PartitionFunction") {
                PartitionFunction_EmitSingletonXml();
            }
            if (propertyName == "PartitionScheme") {
                PartitionScheme_EmitSingletonXml();
            }
            if (propertyName == "PartitionValue") {
                PartitionValue_EmitSingletonXml();
            }
            if (propertyName == "PrimaryKeyConstraint") {
                PrimaryKeyConstraint_EmitSingletonXml();
            }
            if (propertyName == "Procedure") {
                // ExtendedProcedure is checked apart from Procedure, so each writes only its own
                // element.
                Procedure_EmitSingletonXml();
            }
            if (propertyName == "Queue") {
                Queue_EmitSingletonXml();
            }
            if (propertyName == "QueueEventNotification") {
                QueueEventNotification_EmitSingletonXml();
            }
            if (propertyName == "RemoteServiceBinding") {
                RemoteServiceBinding_EmitSingletonXml();
            }
            if (propertyName == "ResourceGovernor") {
                ResourceGovernor_EmitSingletonXml();
            }
            if (propertyName == "ResourcePool") {
                ResourcePool_EmitSingletonXml();
            }
            if (propertyName == "Role") {
                // Exact match only, so RoleMembership and the server role names do not land in
                // this branch.
                Role_EmitSingletonXml();
            }
            if (propertyName == "RoleMembership") {
                RoleMembership_EmitSingletonXml();
            }
            if (propertyName == "Route") {
                Route_EmitSingletonXml();
            }
            if (propertyName == "Rule") {
                Rule_EmitSingletonXml();
            }
            if (propertyName == "ScalarFunction") {
                ScalarFunction_EmitSingletonXml();
            }
            if (propertyName == "Schema") {
                Schema_EmitSingletonXml();
            }
            if (propertyName == "Script") {
                Script_EmitSingletonXml();
            }
            if (propertyName == "ScriptFunctionImplementation") {
                ScriptFunctionImplementation_EmitSingletonXml();
            }
            if (propertyName == "SearchProperty") {
                SearchProperty_EmitSingletonXml();
            }
            if (propertyName == "SearchPropertyList") {
                SearchPropertyList_EmitSingletonXml();
            }
            if (propertyName == "Sequence") {
                Sequence_EmitSingletonXml();
            }
            if (propertyName == "ServerAudit") {
                ServerAudit_EmitSingletonXml();
            }
            if (propertyName == "ServerAuditSpecification") {
                ServerAuditSpecification_EmitSingletonXml();
            }
            if (propertyName == "ServerDdlTrigger") {
                ServerDdlTrigger_EmitSingletonXml();
            }
            if (propertyName == "ServerEventNotification") {
                ServerEventNotification_EmitSingletonXml();
            }
            if (propertyName == "ServerOption") {
                ServerOption_EmitSingletonXml();
            }
            if (propertyName == "ServerRoleMembership") {
                ServerRoleMembership_EmitSingletonXml();
            }
            if (propertyName == "Service") {
                Service_EmitSingletonXml();
            }
            if (propertyName == "Signature") {
                Signature_EmitSingletonXml();
            }
            if (propertyName == "SignatureEncryptionMechanism") {
                SignatureEncryptionMechanism_EmitSingletonXml();
            }
            if (propertyName == "SimpleColumn") {
                SimpleColumn_EmitSingletonXml();
            }
            if (propertyName == "SoapMethodSpecification") {
                SoapMethodSpecification_EmitSingletonXml();
            }
            if (propertyName == "SpatialIndex") {
                SpatialIndex_EmitSingletonXml();
            }
            if (propertyName == "Statistic") {
                Statistic_EmitSingletonXml();
            }
            if (propertyName == "SubroutineParameter") {
                SubroutineParameter_EmitSingletonXml();
            }
            if (propertyName == "SymmetricKey") {
                SymmetricKey_EmitSingletonXml();
            }
            if (propertyName == "SymmetricKeyEncryptionPassword") {
                SymmetricKeyEncryptionPassword_EmitSingletonXml();
            }
            if (propertyName == "Synonym") {
                Synonym_EmitSingletonXml();
            }
            if (propertyName == "Table") {
                // The TableType names that follow are separate keys. Passing one of them never
                // writes the Table element.
                Table_EmitSingletonXml();
            }
            if (propertyName == "TableType") {
                TableType_EmitSingletonXml();
            }
            if (propertyName == "TableTypeCheckConstraint") {
                TableTypeCheckConstraint_EmitSingletonXml();
            }
            if (propertyName == "TableTypeComputedColumn") {
                TableTypeComputedColumn_EmitSingletonXml();
            }
            if (propertyName == "TableTypeDefaultConstraint") {
                TableTypeDefaultConstraint_EmitSingletonXml();
            }
            if (propertyName == "TableTypeIndexedColumnSpecification") {
                TableTypeIndexedColumnSpecification_EmitSingletonXml();
            }
            if (propertyName == "TableTypePrimaryKeyConstraint") {
                TableTypePrimaryKeyConstraint_EmitSingletonXml();
            }
            if (propertyName == "TableTypeSimpleColumn") {
                TableTypeSimpleColumn_EmitSingletonXml();
            }
            if (propertyName == "TableTypeUniqueConstraint") {
                TableTypeUniqueConstraint_EmitSingletonXml();
            }
            if (propertyName == "UniqueConstraint") {
                UniqueConstraint_EmitSingletonXml();
            }
            if (propertyName == "User") {
                // UserDefinedDataType, UserDefinedServerRole and UserDefinedType follow as
                // separate keys and never reach this emitter.
                User_EmitSingletonXml();
            }
            if (propertyName == "UserDefinedDataType") {
                UserDefinedDataType_EmitSingletonXml();
            }
            if (propertyName == "UserDefinedServerRole") {
                UserDefinedServerRole_EmitSingletonXml();
            }
            if (propertyName == "UserDefinedType") {
                UserDefinedType_EmitSingletonXml();
            }
            if (propertyName == "View") {
                View_EmitSingletonXml();
            }
            if (propertyName == "WorkloadGroup") {
                WorkloadGroup_EmitSingletonXml();
            }
            if (propertyName == "XmlIndex") {
                XmlIndex_EmitSingletonXml();
            }
            if (propertyName == "XmlSchemaCollection") {
                // XmlSchemaCollection is matched whole. The plain Schema check above does not fire
                // for it.
                XmlSchemaCollection_EmitSingletonXml();
            }
            if (propertyName == "PermissionStatement") {
                // PermissionStatement comes last here as well, the same as in the action list, so
                // the two lists can be compared name by name.
                PermissionStatement_EmitSingletonXml();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Creates or updates the single Aggregate element under the mapped parent. It writes only
        /// when the count was set explicitly. A count that was never set adds nothing and leaves
        /// any existing element as it is. Calling it again for the same parent only rewrites the
        /// text, because the element is found the second time and no more whitespace is added. The
        /// other *_EmitSingletonXml methods follow the same steps with their own name and flag.
        /// </summary>
        private void Aggregate_EmitSingletonXml()
        {
            // The mapped object can be null or an XObject that is not an element. In both cases
            // the as-cast gives null and nothing is written.
            XElement parentXNode = XmlMapping.GetXObject() as XElement;

            // Everything below runs only when the mapping is an element. With a null mapping the
            // method returns without reading the flag or the value.
            if (parentXNode != null)
            {
                // Lookup and creation both use this namespace. An Aggregate child in no namespace,
                // or in another one, is not found, so a second element in this namespace would be
                // appended beside it.
                XName name = XName.Get("Aggregate", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // An explicit set is the only trigger. A default value never produces an element,
                // so documents that lack the element keep lacking it.
                if (_isAggregateExplicitlySet)
                {
                    // Element returns the first matching child only. If the parent holds
                    // duplicates, the first is updated and the rest keep their old text.
                    XElement propertyNode = parentXNode.Element(name);
                    // Whitespace is added only on creation. Updating an element that already
                    // exists leaves the surrounding layout untouched.
                    if (propertyNode == null)
                    {
                        // The element is created empty, and its text is set only after it has been
                        // placed. The padding checks below therefore see the parent without it.
                        propertyNode = new XElement(name);
                        // The result is passed to both padding calls, so the new lines follow the
                        // parent's own tab or space style.
                        var tabSpacing = XmlEmitter.UsesTabSpacing(parentXNode);
                        // Nodes() counts every child node, including text and comments. A parent
                        // holding only whitespace therefore counts as non-empty. When the parent
                        // has content, its last node is normally the whitespace before its closing
                        // tag, and a single tab is appended to it. For example, a parent ending in
                        // "\n\t" leaves the new element after "\n\t\t". An empty parent has no
                        // such whitespace, so a full indent one level deeper than the parent is
                        // produced instead.
                        XText leftPadding = parentXNode.Nodes().Count() > 0
                            ? new XText("\t")
                            : XmlEmitter.GetLeftPadding(parentXNode, 1, true, tabSpacing);
                        // This indent is at the parent's own depth (level 0). It goes after the
                        // new element so that the parent's closing tag lines up with its opening
                        // tag again.
                        XText rightPadding = XmlEmitter.GetLeftPadding(parentXNode, 0, true, tabSpacing);
                        // Both pieces are needed to keep the layout balanced. If either is null,
                        // the element is added with no whitespace at all rather than with half of
                        // it.
                        if (leftPadding != null && rightPadding != null) 
                        {
                            // The order is left padding, element, right padding, all appended
                            // after the existing children. The new element therefore always ends
                            // up last in the parent.
                            parentXNode.Add(leftPadding, propertyNode, rightPadding);
                        } 
                        else 
                        {
                            // In this fallback the element sits directly after the parent's last
                            // node with no line break. It can share a line with the text before it
                            // and with the parent's closing tag.
                            parentXNode.Add(propertyNode);
                        }
                    }
                    // Setting Value replaces all content of the element with a single text node,
                    // so any child nodes an existing element had are removed. The invariant
                    // culture keeps the written text the same whatever culture the machine runs
                    // under.
                    propertyNode.Value = Aggregate.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps as Aggregate_EmitSingletonXml for the ApplicationRole element and flag.
        /// </summary>
        private void ApplicationRole_EmitSingletonXml()
        {
            // A null or non-element mapping writes nothing.
            XElement parentXNode = XmlMapping.GetXObject() as XElement;

            // The flag is checked only after the parent is known, so when the mapping is missing
            // the flag is never read.
            if (parentXNode != null)
            {
                // A differently namespaced ApplicationRole child is not matched, and a new one is
                // appended beside it.
                XName name = XName.Get("ApplicationRole", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // When the flag is false, any existing ApplicationRole element and its text stay
                // as they are. This method never removes an element.
                if (_isApplicationRoleExplicitlySet)
                {
                    // Only the first matching child is updated.
                    XElement propertyNode = parentXNode.Element(name);
                    // Worked case: the first call for a parent without the element creates and
                    // pads it. A second call finds it here, skips creation, and only overwrites
                    // its text.
                    if (propertyNode == null)
                    {
                        // The new element uses the same XName as the lookup above, so the next
                        // lookup for this parent finds it.
                        propertyNode = new XElement(name);
                        var tabSpacing = XmlEmitter.UsesTabSpacing(parentXNode);
                        // A parent whose only child is a comment or a single text node still
                        // counts as non-empty here. It gets the literal tab, not a computed
                        // indent.
                        XText leftPadding = parentXNode.Nodes().Count() > 0
                            ? new XText("\t")
                            : XmlEmitter.GetLeftPadding(parentXNode, 1, true, tabSpacing);
                        // The closing indent does not depend on which left padding was chosen. It
                        // is requested at level 0 in both cases.
                        XText rightPadding = XmlEmitter.GetLeftPadding(parentXNode, 0, true, tabSpacing);
                        // Example: if GetLeftPadding returns null for the closing side, the
                        // literal tab on the left is dropped as well, and only the bare element is
                        // added.
                        if (leftPadding != null && rightPadding != null) 
                        {
                            // All three nodes are added in one call, so they sit next to each
                            // other at the end of the parent's child list.
                            parentXNode.Add(leftPadding, propertyNode, rightPadding);
                        } 
                        else 
                        {
                            // With no padding, the element still ends up as the parent's last
                            // child and is still found by later lookups.
                            parentXNode.Add(propertyNode);
                        }
                    }
                    // Replaces the element's whole content with the invariant-culture text.
                    propertyNode.Value = ApplicationRole.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps as Aggregate_EmitSingletonXml for the Assembly element and flag.
        /// </summary>
        private void Assembly_EmitSingletonXml()
        {
            // A null or non-element mapping writes nothing.
            XElement parentXNode = XmlMapping.GetXObject() as XElement;

            // The same guard as the other emitters: a mapping that is an attribute or a text node
            // gives null from the cast, and the method ends here.
            if (parentXNode != null)
            {
                // The local name Assembly is looked up and created only in this namespace. An
                // Assembly element in no namespace is a different XName and is left alone.
                XName name = XName.Get("Assembly", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // A false flag leaves the document as it is, including any Assembly element
                // written by an earlier call.
                if (_isAssemblyExplicitlySet)
                {
                    // Only the first matching child is updated.
                    XElement propertyNode = parentXNode.Element(name);
                    // If the parent holds several Assembly children in this namespace, the first
                    // already exists, so no padding or new element is added.
                    if (propertyNode == null)
                    {
                        // Creation happens only on the path where the lookup found nothing, so a
                        // parent never receives two Assembly elements from this method.
                        propertyNode = new XElement(name);
                        // UsesTabSpacing inspects the parent once, and the answer is reused for
                        // both padding calls below, so both sides use one style.
                        var tabSpacing = XmlEmitter.UsesTabSpacing(parentXNode);
                        // Count() walks every child node, even though the test only asks whether
                        // any node exists. A parent with many children is walked in full.
                        XText leftPadding = parentXNode.Nodes().Count() > 0
                            ? new XText("\t")
                            : XmlEmitter.GetLeftPadding(parentXNode, 1, true, tabSpacing);
                        // Level 0 is the parent's own depth. The level 1 request above applies
                        // only to an empty parent.
                        XText rightPadding = XmlEmitter.GetLeftPadding(parentXNode, 0, true, tabSpacing);
                        // Both padding results must be non-null for the padded form. Otherwise
                        // both are dropped together.
                        if (leftPadding != null && rightPadding != null) 
                        {
                            // The tab goes before the element and the closing indent after it.
                            // Reversing them would place the element against the parent's trailing
                            // whitespace.
                            parentXNode.Add(leftPadding, propertyNode, rightPadding);
                        } 
                        else 
                        {
                            // The unpadded form still adds the element at the end of the parent,
                            // the same position the padded form gives.
                            parentXNode.Add(propertyNode);
                        }
                    }
                    // Replaces the element's whole content with the invariant-culture text.
                    propertyNode.Value = Assembly.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same steps as Aggregate_EmitSingletonXml, driven by the AssemblyFile flag and value.
        /// </summary>
        private void AssemblyFile_EmitSingletonXml()
        {
            // The parent is read from the mapping on every call. No reference is kept between
            // calls, so a remapped node is written to its new element.
            XElement parentXNode = XmlMapping.GetXObject() as XElement;

            // A non-element or null mapping ends the method before the flag is read, as in the
            // other emitters.
            if (parentXNode != null)
            {
                // The element name here is plural, AssemblyFiles, unlike the property name. Both
                // the lookup and the creation use this spelling. An element named AssemblyFile is
                // therefore never found or updated, and readers of the document have to look for
                // AssemblyFiles.
                XName name = XName.Get("AssemblyFiles", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // The flag and the value keep the singular name. Setting AssemblyFile explicitly
                // is what makes an AssemblyFiles element appear.
                if (_isAssemblyFileExplicitlySet)
                {
                    // Only the first AssemblyFiles child is updated.
                    XElement propertyNode = parentXNode.Element(name);
                    // An existing singular AssemblyFile element does not satisfy this check, so a
                    // plural AssemblyFiles element is created beside it.
                    if (propertyNode == null)
                    {
                        // The created element carries the plural name, so the next call finds it
                        // at the lookup above and only rewrites its text.
                        propertyNode = new XElement(name);
                        // The spacing style comes from this parent alone, so sibling emitters
                        // writing under the same parent arrive at the same style.
                        var tabSpacing = XmlEmitter.UsesTabSpacing(parentXNode);
                        // An empty parent, with no child nodes at all, takes the computed indent.
                        // Any existing child, even whitespace alone, takes the single tab.
                        XText leftPadding = parentXNode.Nodes().Count() > 0
                            ? new XText("\t")
                            : XmlEmitter.GetLeftPadding(parentXNode, 1, true, tabSpacing);
                        // The closing indent is requested at the parent's own level, whichever
                        // left padding was picked.
                        XText rightPadding = XmlEmitter.GetLeftPadding(parentXNode, 0, true, tabSpacing);
                        // A null from either padding call sends the element to the bare fallback
                        // below.
                        if (leftPadding != null && rightPadding != null) 
                        {
                            // The padded AssemblyFiles element is added after all existing
                            // children of the parent.
                            parentXNode.Add(leftPadding, propertyNode, rightPadding);
                        } 
                        else 
                        {
                            // Without padding, the AssemblyFiles element is still appended last,
                            // and its text is set next as in the padded case.
                            parentXNode.Add(propertyNode);
                        }
                    }
                    // Replaces the element's whole content with the invariant-culture text.
                    propertyNode.Value = AssemblyFile.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        #endregion
    }
}
