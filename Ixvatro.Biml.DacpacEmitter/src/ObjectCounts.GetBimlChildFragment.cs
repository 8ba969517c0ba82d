#pragma warning disable 1591

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;

    using Ixvatro.Languages.Biml;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Common;

    public partial class ObjectCounts : AstNode
    {
        #region Public Methods

        /// <summary>
        /// Writes this node's object counts as child elements into builder, after whatever the base
        /// class writes. Each non-zero count becomes one element holding its number, and every
        /// element uses the same indentCount. A zero count writes nothing, so a zero count and an
        /// absent element give the same text. Example: with Table = 3, View = 1 and every other
        /// count 0, the output after the base content is &lt;Table&gt;3&lt;/Table&gt; then
        /// &lt;View&gt;1&lt;/View&gt;.
        /// </summary>
        public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            // The base fragment is written first, so its content always comes before the count
            // elements. Its return value is overwritten on the next line.
            bool hasNodes = base.GetBimlChildFragment(builder, indentCount);
            // From here on the method reports true whether or not the base wrote anything and
            // whether or not any count is non-zero. That includes the case where every count is
            // zero and nothing is appended below.
            hasNodes = true;

            // The blocks run in a fixed order, and the element order in the output follows the
            // order of the checks, so moving a block moves its element. The test is != 0 rather
            // than > 0, so a negative value, where the type allows one, is written with its sign.
            if (Aggregate != 0)
            {
                // Invariant culture makes the number's text the same on every machine, whatever
                // the current thread's culture is. Only the value goes through EscapeXmlText. The
                // tags are literal text in the format string, so a tag name must already be a
                // valid element name when it is typed.
                builder.Append(indentCount, "<Aggregate>{0}</Aggregate>", UnencodedXml.EscapeXmlText(Aggregate.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ApplicationRole is checked second, right after Aggregate. With Aggregate = 0 and
            // ApplicationRole = 4, the first count element written is
            // <ApplicationRole>4</ApplicationRole>, so no block can rely on an earlier element
            // having been written.
            if (ApplicationRole != 0)
            {
                // Every Append passes the caller's indentCount unchanged, so all count elements
                // sit at one depth. Nesting any of them would need a different value here and in
                // every sibling block.
                builder.Append(indentCount, "<ApplicationRole>{0}</ApplicationRole>", UnencodedXml.EscapeXmlText(ApplicationRole.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Assembly, AssemblyFile and AssemblySource are three separate counts, each tested on
            // its own. A non-zero AssemblyFile with Assembly = 0 writes only <AssemblyFiles>,
            // never an <Assembly> element.
            if (Assembly != 0)
            {
                // Assembly keeps its singular name while the two blocks after it write plural
                // names. The three related elements therefore read <Assembly>, <AssemblyFiles> and
                // <AssemblySources>.
                builder.Append(indentCount, "<Assembly>{0}</Assembly>", UnencodedXml.EscapeXmlText(Assembly.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (AssemblyFile != 0)
            {
                // Element names are typed by hand and do not always match the property name.
                // AssemblyFile writes <AssemblyFiles>, and AssemblySource, AsymmetricKey, the
                // audit and broker properties and BuiltInServerRole also write plural names.
                // Renaming a property leaves its element name unchanged, and renaming an element
                // leaves the property unchanged.
                builder.Append(indentCount, "<AssemblyFiles>{0}</AssemblyFiles>", UnencodedXml.EscapeXmlText(AssemblyFile.ToString(CultureInfo.InvariantCulture)));
            }
            
            // AssemblySource = 2 appends <AssemblySources>2</AssemblySources>, placed after any
            // <AssemblyFiles> element and before any <AsymmetricKeys> element.
            if (AssemblySource != 0)
            {
                builder.Append(indentCount, "<AssemblySources>{0}</AssemblySources>", UnencodedXml.EscapeXmlText(AssemblySource.ToString(CultureInfo.InvariantCulture)));
            }
            
            // AsymmetricKey and SymmetricKey are unrelated counts far apart in the order. This one
            // is written in the plural, while the symmetric one further down is written as the
            // singular <SymmetricKey>.
            if (AsymmetricKey != 0)
            {
                builder.Append(indentCount, "<AsymmetricKeys>{0}</AsymmetricKeys>", UnencodedXml.EscapeXmlText(AsymmetricKey.ToString(CultureInfo.InvariantCulture)));
            }
            
            // The three audit-action counts are checked one after another, and each writes a
            // plural name. DatabaseAuditSpecification, ServerAudit and ServerAuditSpecification
            // further down keep singular names, so audit-related elements appear in both forms in
            // one output.
            if (AuditAction != 0)
            {
                builder.Append(indentCount, "<AuditActions>{0}</AuditActions>", UnencodedXml.EscapeXmlText(AuditAction.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (AuditActionGroup != 0)
            {
                builder.Append(indentCount, "<AuditActionGroups>{0}</AuditActionGroups>", UnencodedXml.EscapeXmlText(AuditActionGroup.ToString(CultureInfo.InvariantCulture)));
            }
            
            // AuditActionSpecification writes <AuditActionSpecifications>. The similar
            // DatabaseAuditSpecification and ServerAuditSpecification counts write singular names,
            // so the three specification elements do not share a pattern.
            if (AuditActionSpecification != 0)
            {
                builder.Append(indentCount, "<AuditActionSpecifications>{0}</AuditActionSpecifications>", UnencodedXml.EscapeXmlText(AuditActionSpecification.ToString(CultureInfo.InvariantCulture)));
            }
            
            // BrokerPriority = 2 writes <BrokerPriorities>2</BrokerPriorities>. The change from y
            // to ies exists only in this string, so searching for the property name will not find
            // the element name.
            if (BrokerPriority != 0)
            {
                builder.Append(indentCount, "<BrokerPriorities>{0}</BrokerPriorities>", UnencodedXml.EscapeXmlText(BrokerPriority.ToString(CultureInfo.InvariantCulture)));
            }
            
            // BuiltInServerRole is plural while UserDefinedServerRole near the end is singular.
            // The two server-role counts therefore produce differently shaped element names.
            if (BuiltInServerRole != 0)
            {
                builder.Append(indentCount, "<BuiltInServerRoles>{0}</BuiltInServerRoles>", UnencodedXml.EscapeXmlText(BuiltInServerRole.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (BuiltInType != 0)
            {
                // BuiltInType and the blocks after it go back to the singular property name, so
                // each block's element name has to be read from its own format string rather than
                // assumed from its neighbours.
                builder.Append(indentCount, "<BuiltInType>{0}</BuiltInType>", UnencodedXml.EscapeXmlText(BuiltInType.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Certificate != 0)
            {
                builder.Append(indentCount, "<Certificate>{0}</Certificate>", UnencodedXml.EscapeXmlText(Certificate.ToString(CultureInfo.InvariantCulture)));
            }
            
            // CheckConstraint is counted apart from TableTypeCheckConstraint. With CheckConstraint
            // = 1 and TableTypeCheckConstraint = 2, both elements appear in separate places in the
            // output, and neither value is added to the other.
            if (CheckConstraint != 0)
            {
                builder.Append(indentCount, "<CheckConstraint>{0}</CheckConstraint>", UnencodedXml.EscapeXmlText(CheckConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            // The five Clr counts are checked one after another. When several are non-zero, their
            // elements come out as one unbroken run, in the order written here.
            if (ClrFunctionImplementation != 0)
            {
                builder.Append(indentCount, "<ClrFunctionImplementation>{0}</ClrFunctionImplementation>", UnencodedXml.EscapeXmlText(ClrFunctionImplementation.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ClrFunctionOrderedColumnSpecification sorts after ClrFunctionImplementation because
            // "Im" comes before "Or". Both are still written independently whenever each is
            // non-zero.
            if (ClrFunctionOrderedColumnSpecification != 0)
            {
                builder.Append(indentCount, "<ClrFunctionOrderedColumnSpecification>{0}</ClrFunctionOrderedColumnSpecification>", UnencodedXml.EscapeXmlText(ClrFunctionOrderedColumnSpecification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ClrMethod != 0)
            {
                builder.Append(indentCount, "<ClrMethod>{0}</ClrMethod>", UnencodedXml.EscapeXmlText(ClrMethod.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ClrMethodParameter != 0)
            {
                builder.Append(indentCount, "<ClrMethodParameter>{0}</ClrMethodParameter>", UnencodedXml.EscapeXmlText(ClrMethodParameter.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ClrProperty != 0)
            {
                builder.Append(indentCount, "<ClrProperty>{0}</ClrProperty>", UnencodedXml.EscapeXmlText(ClrProperty.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ColumnSet is its own count and is not summed with SimpleColumn or ComputedColumn.
            // Each of the three writes its own element only when its own value is non-zero.
            if (ColumnSet != 0)
            {
                builder.Append(indentCount, "<ColumnSet>{0}</ColumnSet>", UnencodedXml.EscapeXmlText(ColumnSet.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ColumnStoreIndex, FullTextIndex, Index, SpatialIndex and XmlIndex are separate
            // counts, and none is derived from another here. With Index = 0 and ColumnStoreIndex =
            // 5, the method still writes <ColumnStoreIndex>5</ColumnStoreIndex>.
            if (ColumnStoreIndex != 0)
            {
                builder.Append(indentCount, "<ColumnStoreIndex>{0}</ColumnStoreIndex>", UnencodedXml.EscapeXmlText(ColumnStoreIndex.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ComputedColumn and TableTypeComputedColumn are independent. ComputedColumn = 3
            // writes <ComputedColumn>3</ComputedColumn> whatever the table-type count holds.
            if (ComputedColumn != 0)
            {
                builder.Append(indentCount, "<ComputedColumn>{0}</ComputedColumn>", UnencodedXml.EscapeXmlText(ComputedColumn.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Contract != 0)
            {
                builder.Append(indentCount, "<Contract>{0}</Contract>", UnencodedXml.EscapeXmlText(Contract.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Credential != 0)
            {
                builder.Append(indentCount, "<Credential>{0}</Credential>", UnencodedXml.EscapeXmlText(Credential.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (CryptographicProvider != 0)
            {
                builder.Append(indentCount, "<CryptographicProvider>{0}</CryptographicProvider>", UnencodedXml.EscapeXmlText(CryptographicProvider.ToString(CultureInfo.InvariantCulture)));
            }
            
            // DatabaseAuditSpecification keeps a singular name, unlike AuditActionSpecification
            // above, which writes <AuditActionSpecifications>.
            if (DatabaseAuditSpecification != 0)
            {
                builder.Append(indentCount, "<DatabaseAuditSpecification>{0}</DatabaseAuditSpecification>", UnencodedXml.EscapeXmlText(DatabaseAuditSpecification.ToString(CultureInfo.InvariantCulture)));
            }
            
            // The four database-prefixed counts that start here are checked consecutively. Their
            // element names match the property names exactly, which is not true of DatabaseOption
            // further down.
            if (DatabaseDdlTrigger != 0)
            {
                builder.Append(indentCount, "<DatabaseDdlTrigger>{0}</DatabaseDdlTrigger>", UnencodedXml.EscapeXmlText(DatabaseDdlTrigger.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (DatabaseEncryptionKey != 0)
            {
                builder.Append(indentCount, "<DatabaseEncryptionKey>{0}</DatabaseEncryptionKey>", UnencodedXml.EscapeXmlText(DatabaseEncryptionKey.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (DatabaseEventNotification != 0)
            {
                builder.Append(indentCount, "<DatabaseEventNotification>{0}</DatabaseEventNotification>", UnencodedXml.EscapeXmlText(DatabaseEventNotification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (DatabaseOption != 0)
            {
                // DatabaseOption writes the plural <DatabaseOptions>, unlike the database
                // properties around it. ServerOption further down does the same with
                // <ServerOptions>.
                builder.Append(indentCount, "<DatabaseOptions>{0}</DatabaseOptions>", UnencodedXml.EscapeXmlText(DatabaseOption.ToString(CultureInfo.InvariantCulture)));
            }
            
            // DataCompressionOption comes after DatabaseOption, which matches a case-insensitive
            // alphabetical order. An ordinal, case-sensitive sort would put the capital C before
            // the lowercase b and move this element ahead of <DatabaseOptions>.
            if (DataCompressionOption != 0)
            {
                builder.Append(indentCount, "<DataCompressionOption>{0}</DataCompressionOption>", UnencodedXml.EscapeXmlText(DataCompressionOption.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Default and DefaultConstraint are separate counts. Default = 1 on its own writes
            // only <Default>1</Default>, and no <DefaultConstraint> element.
            if (Default != 0)
            {
                builder.Append(indentCount, "<Default>{0}</Default>", UnencodedXml.EscapeXmlText(Default.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (DefaultConstraint != 0)
            {
                builder.Append(indentCount, "<DefaultConstraint>{0}</DefaultConstraint>", UnencodedXml.EscapeXmlText(DefaultConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (DmlTrigger != 0)
            {
                builder.Append(indentCount, "<DmlTrigger>{0}</DmlTrigger>", UnencodedXml.EscapeXmlText(DmlTrigger.ToString(CultureInfo.InvariantCulture)));
            }
            
            // DynamicColumnSource = 6 writes <DynamicColumnSource>6</DynamicColumnSource>, between
            // any DmlTrigger and Endpoint elements.
            if (DynamicColumnSource != 0)
            {
                builder.Append(indentCount, "<DynamicColumnSource>{0}</DynamicColumnSource>", UnencodedXml.EscapeXmlText(DynamicColumnSource.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Endpoint != 0)
            {
                builder.Append(indentCount, "<Endpoint>{0}</Endpoint>", UnencodedXml.EscapeXmlText(Endpoint.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ErrorMessage != 0)
            {
                builder.Append(indentCount, "<ErrorMessage>{0}</ErrorMessage>", UnencodedXml.EscapeXmlText(ErrorMessage.ToString(CultureInfo.InvariantCulture)));
            }
            
            // EventSession starts the run of event-session counts. Each count in the run is tested
            // alone, so a non-zero EventSessionTarget is written even when EventSession is 0.
            if (EventSession != 0)
            {
                builder.Append(indentCount, "<EventSession>{0}</EventSession>", UnencodedXml.EscapeXmlText(EventSession.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (EventSessionAction != 0)
            {
                builder.Append(indentCount, "<EventSessionAction>{0}</EventSessionAction>", UnencodedXml.EscapeXmlText(EventSessionAction.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (EventSessionDefinition != 0)
            {
                // EventSessionDefinition is the only event-session count written under a plural
                // name. EventSession, EventSessionAction, EventSessionSetting and
                // EventSessionTarget keep the property name.
                builder.Append(indentCount, "<EventSessionDefinitions>{0}</EventSessionDefinitions>", UnencodedXml.EscapeXmlText(EventSessionDefinition.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (EventSessionSetting != 0)
            {
                builder.Append(indentCount, "<EventSessionSetting>{0}</EventSessionSetting>", UnencodedXml.EscapeXmlText(EventSessionSetting.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (EventSessionTarget != 0)
            {
                builder.Append(indentCount, "<EventSessionTarget>{0}</EventSessionTarget>", UnencodedXml.EscapeXmlText(EventSessionTarget.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ExtendedProcedure != 0)
            {
                builder.Append(indentCount, "<ExtendedProcedure>{0}</ExtendedProcedure>", UnencodedXml.EscapeXmlText(ExtendedProcedure.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ExtendedProcedure and ExtendedProperty are neighbours only by spelling. They are
            // different counts, and each writes its own element.
            if (ExtendedProperty != 0)
            {
                builder.Append(indentCount, "<ExtendedProperty>{0}</ExtendedProperty>", UnencodedXml.EscapeXmlText(ExtendedProperty.ToString(CultureInfo.InvariantCulture)));
            }
            
            // File, Filegroup and FileTable are three separate counts. File = 1 writes
            // <File>1</File> and says nothing about the other two.
            if (File != 0)
            {
                builder.Append(indentCount, "<File>{0}</File>", UnencodedXml.EscapeXmlText(File.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Filegroup is checked before FileTable, again a case-insensitive order. The element
            // name has a lowercase g, and that exact casing is what appears in the output.
            if (Filegroup != 0)
            {
                builder.Append(indentCount, "<Filegroup>{0}</Filegroup>", UnencodedXml.EscapeXmlText(Filegroup.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (FileTable != 0)
            {
                builder.Append(indentCount, "<FileTable>{0}</FileTable>", UnencodedXml.EscapeXmlText(FileTable.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ForeignKeyConstraint != 0)
            {
                builder.Append(indentCount, "<ForeignKeyConstraint>{0}</ForeignKeyConstraint>", UnencodedXml.EscapeXmlText(ForeignKeyConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            // The three full-text counts are written consecutively. FullTextIndex is not folded
            // into Index, and FullTextStopList is not folded into FullTextCatalog.
            if (FullTextCatalog != 0)
            {
                builder.Append(indentCount, "<FullTextCatalog>{0}</FullTextCatalog>", UnencodedXml.EscapeXmlText(FullTextCatalog.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (FullTextIndex != 0)
            {
                builder.Append(indentCount, "<FullTextIndex>{0}</FullTextIndex>", UnencodedXml.EscapeXmlText(FullTextIndex.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (FullTextStopList != 0)
            {
                builder.Append(indentCount, "<FullTextStopList>{0}</FullTextStopList>", UnencodedXml.EscapeXmlText(FullTextStopList.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Index != 0)
            {
                builder.Append(indentCount, "<Index>{0}</Index>", UnencodedXml.EscapeXmlText(Index.ToString(CultureInfo.InvariantCulture)));
            }
            
            // The table-valued function counts are split by kind. InlineTableValuedFunction,
            // MultiStatementTableValuedFunction and ScalarFunction each write their own element,
            // and the three are spread through the alphabetical order.
            if (InlineTableValuedFunction != 0)
            {
                builder.Append(indentCount, "<InlineTableValuedFunction>{0}</InlineTableValuedFunction>", UnencodedXml.EscapeXmlText(InlineTableValuedFunction.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (LinkedServer != 0)
            {
                builder.Append(indentCount, "<LinkedServer>{0}</LinkedServer>", UnencodedXml.EscapeXmlText(LinkedServer.ToString(CultureInfo.InvariantCulture)));
            }
            
            // LinkedServerLogin is checked after LinkedServer and before Login. It counts apart
            // from both, so Login = 2 alone writes only <Login>2</Login>.
            if (LinkedServerLogin != 0)
            {
                builder.Append(indentCount, "<LinkedServerLogin>{0}</LinkedServerLogin>", UnencodedXml.EscapeXmlText(LinkedServerLogin.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Login != 0)
            {
                builder.Append(indentCount, "<Login>{0}</Login>", UnencodedXml.EscapeXmlText(Login.ToString(CultureInfo.InvariantCulture)));
            }
            
            // MasterKey is one of several key counts, alongside AsymmetricKey,
            // DatabaseEncryptionKey and SymmetricKey. Each key count writes its own element.
            if (MasterKey != 0)
            {
                builder.Append(indentCount, "<MasterKey>{0}</MasterKey>", UnencodedXml.EscapeXmlText(MasterKey.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (MessageType != 0)
            {
                builder.Append(indentCount, "<MessageType>{0}</MessageType>", UnencodedXml.EscapeXmlText(MessageType.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (MultiStatementTableValuedFunction != 0)
            {
                builder.Append(indentCount, "<MultiStatementTableValuedFunction>{0}</MultiStatementTableValuedFunction>", UnencodedXml.EscapeXmlText(MultiStatementTableValuedFunction.ToString(CultureInfo.InvariantCulture)));
            }
            
            // PartitionFunction, PartitionScheme and PartitionValue are three separate counts,
            // written consecutively in that order when non-zero.
            if (PartitionFunction != 0)
            {
                builder.Append(indentCount, "<PartitionFunction>{0}</PartitionFunction>", UnencodedXml.EscapeXmlText(PartitionFunction.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (PartitionScheme != 0)
            {
                builder.Append(indentCount, "<PartitionScheme>{0}</PartitionScheme>", UnencodedXml.EscapeXmlText(PartitionScheme.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (PartitionValue != 0)
            {
                builder.Append(indentCount, "<PartitionValue>{0}</PartitionValue>", UnencodedXml.EscapeXmlText(PartitionValue.ToString(CultureInfo.InvariantCulture)));
            }
            
            // PrimaryKeyConstraint is apart from TableTypePrimaryKeyConstraint. Both can appear in
            // one output with different numbers.
            if (PrimaryKeyConstraint != 0)
            {
                builder.Append(indentCount, "<PrimaryKeyConstraint>{0}</PrimaryKeyConstraint>", UnencodedXml.EscapeXmlText(PrimaryKeyConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Procedure != 0)
            {
                builder.Append(indentCount, "<Procedure>{0}</Procedure>", UnencodedXml.EscapeXmlText(Procedure.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Queue and QueueEventNotification are distinct counts. QueueEventNotification is also
            // apart from DatabaseEventNotification and ServerEventNotification.
            if (Queue != 0)
            {
                builder.Append(indentCount, "<Queue>{0}</Queue>", UnencodedXml.EscapeXmlText(Queue.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (QueueEventNotification != 0)
            {
                builder.Append(indentCount, "<QueueEventNotification>{0}</QueueEventNotification>", UnencodedXml.EscapeXmlText(QueueEventNotification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (RemoteServiceBinding != 0)
            {
                builder.Append(indentCount, "<RemoteServiceBinding>{0}</RemoteServiceBinding>", UnencodedXml.EscapeXmlText(RemoteServiceBinding.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ResourceGovernor, ResourcePool and WorkloadGroup are separate counts. WorkloadGroup
            // is written near the very end because of its name, far from the other two.
            if (ResourceGovernor != 0)
            {
                builder.Append(indentCount, "<ResourceGovernor>{0}</ResourceGovernor>", UnencodedXml.EscapeXmlText(ResourceGovernor.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ResourcePool != 0)
            {
                builder.Append(indentCount, "<ResourcePool>{0}</ResourcePool>", UnencodedXml.EscapeXmlText(ResourcePool.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Role, RoleMembership and ServerRoleMembership are independent counts. With Role = 2
            // and RoleMembership = 0, only <Role>2</Role> is written.
            if (Role != 0)
            {
                builder.Append(indentCount, "<Role>{0}</Role>", UnencodedXml.EscapeXmlText(Role.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (RoleMembership != 0)
            {
                builder.Append(indentCount, "<RoleMembership>{0}</RoleMembership>", UnencodedXml.EscapeXmlText(RoleMembership.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Route != 0)
            {
                builder.Append(indentCount, "<Route>{0}</Route>", UnencodedXml.EscapeXmlText(Route.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Rule != 0)
            {
                builder.Append(indentCount, "<Rule>{0}</Rule>", UnencodedXml.EscapeXmlText(Rule.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ScalarFunction != 0)
            {
                builder.Append(indentCount, "<ScalarFunction>{0}</ScalarFunction>", UnencodedXml.EscapeXmlText(ScalarFunction.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Schema != 0)
            {
                builder.Append(indentCount, "<Schema>{0}</Schema>", UnencodedXml.EscapeXmlText(Schema.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Script and ScriptFunctionImplementation are separate counts.
            // ScriptFunctionImplementation is also not added into ClrFunctionImplementation.
            if (Script != 0)
            {
                builder.Append(indentCount, "<Script>{0}</Script>", UnencodedXml.EscapeXmlText(Script.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ScriptFunctionImplementation != 0)
            {
                builder.Append(indentCount, "<ScriptFunctionImplementation>{0}</ScriptFunctionImplementation>", UnencodedXml.EscapeXmlText(ScriptFunctionImplementation.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (SearchProperty != 0)
            {
                builder.Append(indentCount, "<SearchProperty>{0}</SearchProperty>", UnencodedXml.EscapeXmlText(SearchProperty.ToString(CultureInfo.InvariantCulture)));
            }
            
            // SearchPropertyList follows SearchProperty because a name that is a prefix of another
            // sorts first. Both counts are written independently.
            if (SearchPropertyList != 0)
            {
                builder.Append(indentCount, "<SearchPropertyList>{0}</SearchPropertyList>", UnencodedXml.EscapeXmlText(SearchPropertyList.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Sequence != 0)
            {
                builder.Append(indentCount, "<Sequence>{0}</Sequence>", UnencodedXml.EscapeXmlText(Sequence.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ServerAudit starts the server-prefixed run. ServerAudit and ServerAuditSpecification
            // keep singular names, unlike the plural audit-action elements near the top.
            if (ServerAudit != 0)
            {
                builder.Append(indentCount, "<ServerAudit>{0}</ServerAudit>", UnencodedXml.EscapeXmlText(ServerAudit.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ServerAuditSpecification != 0)
            {
                builder.Append(indentCount, "<ServerAuditSpecification>{0}</ServerAuditSpecification>", UnencodedXml.EscapeXmlText(ServerAuditSpecification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ServerDdlTrigger != 0)
            {
                builder.Append(indentCount, "<ServerDdlTrigger>{0}</ServerDdlTrigger>", UnencodedXml.EscapeXmlText(ServerDdlTrigger.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ServerEventNotification != 0)
            {
                builder.Append(indentCount, "<ServerEventNotification>{0}</ServerEventNotification>", UnencodedXml.EscapeXmlText(ServerEventNotification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (ServerOption != 0)
            {
                // The plural form again: ServerOption writes <ServerOptions>, matching
                // DatabaseOption above.
                builder.Append(indentCount, "<ServerOptions>{0}</ServerOptions>", UnencodedXml.EscapeXmlText(ServerOption.ToString(CultureInfo.InvariantCulture)));
            }
            
            // ServerRoleMembership is checked after ServerOption and is not combined with
            // RoleMembership.
            if (ServerRoleMembership != 0)
            {
                builder.Append(indentCount, "<ServerRoleMembership>{0}</ServerRoleMembership>", UnencodedXml.EscapeXmlText(ServerRoleMembership.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Service != 0)
            {
                builder.Append(indentCount, "<Service>{0}</Service>", UnencodedXml.EscapeXmlText(Service.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Signature != 0)
            {
                builder.Append(indentCount, "<Signature>{0}</Signature>", UnencodedXml.EscapeXmlText(Signature.ToString(CultureInfo.InvariantCulture)));
            }
            
            // SignatureEncryptionMechanism is its own count, distinct from Signature. Signature =
            // 1 alone writes <Signature>1</Signature> and no mechanism element.
            if (SignatureEncryptionMechanism != 0)
            {
                builder.Append(indentCount, "<SignatureEncryptionMechanism>{0}</SignatureEncryptionMechanism>", UnencodedXml.EscapeXmlText(SignatureEncryptionMechanism.ToString(CultureInfo.InvariantCulture)));
            }
            
            // SimpleColumn counts apart from TableTypeSimpleColumn and ComputedColumn. With
            // SimpleColumn = 12, the output is <SimpleColumn>12</SimpleColumn>.
            if (SimpleColumn != 0)
            {
                builder.Append(indentCount, "<SimpleColumn>{0}</SimpleColumn>", UnencodedXml.EscapeXmlText(SimpleColumn.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (SoapMethodSpecification != 0)
            {
                builder.Append(indentCount, "<SoapMethodSpecification>{0}</SoapMethodSpecification>", UnencodedXml.EscapeXmlText(SoapMethodSpecification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (SpatialIndex != 0)
            {
                builder.Append(indentCount, "<SpatialIndex>{0}</SpatialIndex>", UnencodedXml.EscapeXmlText(SpatialIndex.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Statistic keeps a singular element name, like most counts from BuiltInType onward.
            if (Statistic != 0)
            {
                builder.Append(indentCount, "<Statistic>{0}</Statistic>", UnencodedXml.EscapeXmlText(Statistic.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (SubroutineParameter != 0)
            {
                builder.Append(indentCount, "<SubroutineParameter>{0}</SubroutineParameter>", UnencodedXml.EscapeXmlText(SubroutineParameter.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (SymmetricKey != 0)
            {
                builder.Append(indentCount, "<SymmetricKey>{0}</SymmetricKey>", UnencodedXml.EscapeXmlText(SymmetricKey.ToString(CultureInfo.InvariantCulture)));
            }
            
            // SymmetricKeyEncryptionPassword follows SymmetricKey as a separate count. The two are
            // never merged into one element.
            if (SymmetricKeyEncryptionPassword != 0)
            {
                builder.Append(indentCount, "<SymmetricKeyEncryptionPassword>{0}</SymmetricKeyEncryptionPassword>", UnencodedXml.EscapeXmlText(SymmetricKeyEncryptionPassword.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (Synonym != 0)
            {
                builder.Append(indentCount, "<Synonym>{0}</Synonym>", UnencodedXml.EscapeXmlText(Synonym.ToString(CultureInfo.InvariantCulture)));
            }
            
            // Table = 3 writes <Table>3</Table>. TableType and the seven TableType-prefixed counts
            // after it are not part of this value, and each writes its own element.
            if (Table != 0)
            {
                builder.Append(indentCount, "<Table>{0}</Table>", UnencodedXml.EscapeXmlText(Table.ToString(CultureInfo.InvariantCulture)));
            }
            
            // TableType sorts before every TableType-prefixed name because it is their common
            // prefix. With TableType = 1 and TableTypeSimpleColumn = 4, <TableType>1</TableType>
            // comes first.
            if (TableType != 0)
            {
                builder.Append(indentCount, "<TableType>{0}</TableType>", UnencodedXml.EscapeXmlText(TableType.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (TableTypeCheckConstraint != 0)
            {
                builder.Append(indentCount, "<TableTypeCheckConstraint>{0}</TableTypeCheckConstraint>", UnencodedXml.EscapeXmlText(TableTypeCheckConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (TableTypeComputedColumn != 0)
            {
                builder.Append(indentCount, "<TableTypeComputedColumn>{0}</TableTypeComputedColumn>", UnencodedXml.EscapeXmlText(TableTypeComputedColumn.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (TableTypeDefaultConstraint != 0)
            {
                builder.Append(indentCount, "<TableTypeDefaultConstraint>{0}</TableTypeDefaultConstraint>", UnencodedXml.EscapeXmlText(TableTypeDefaultConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            // TableTypeIndexedColumnSpecification has no plain counterpart in this method. It
            // writes its own element when non-zero, like the other TableType counts.
            if (TableTypeIndexedColumnSpecification != 0)
            {
                builder.Append(indentCount, "<TableTypeIndexedColumnSpecification>{0}</TableTypeIndexedColumnSpecification>", UnencodedXml.EscapeXmlText(TableTypeIndexedColumnSpecification.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (TableTypePrimaryKeyConstraint != 0)
            {
                builder.Append(indentCount, "<TableTypePrimaryKeyConstraint>{0}</TableTypePrimaryKeyConstraint>", UnencodedXml.EscapeXmlText(TableTypePrimaryKeyConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (TableTypeSimpleColumn != 0)
            {
                builder.Append(indentCount, "<TableTypeSimpleColumn>{0}</TableTypeSimpleColumn>", UnencodedXml.EscapeXmlText(TableTypeSimpleColumn.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (TableTypeUniqueConstraint != 0)
            {
                builder.Append(indentCount, "<TableTypeUniqueConstraint>{0}</TableTypeUniqueConstraint>", UnencodedXml.EscapeXmlText(TableTypeUniqueConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            // UniqueConstraint follows the whole TableType run because U sorts after T. It is
            // independent of TableTypeUniqueConstraint.
            if (UniqueConstraint != 0)
            {
                builder.Append(indentCount, "<UniqueConstraint>{0}</UniqueConstraint>", UnencodedXml.EscapeXmlText(UniqueConstraint.ToString(CultureInfo.InvariantCulture)));
            }
            
            // User = 5 writes <User>5</User>. The UserDefined counts after it are separate values,
            // not parts of this one.
            if (User != 0)
            {
                builder.Append(indentCount, "<User>{0}</User>", UnencodedXml.EscapeXmlText(User.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (UserDefinedDataType != 0)
            {
                builder.Append(indentCount, "<UserDefinedDataType>{0}</UserDefinedDataType>", UnencodedXml.EscapeXmlText(UserDefinedDataType.ToString(CultureInfo.InvariantCulture)));
            }
            
            // UserDefinedServerRole is written with a singular name. BuiltInServerRole near the
            // top writes the plural <BuiltInServerRoles>.
            if (UserDefinedServerRole != 0)
            {
                builder.Append(indentCount, "<UserDefinedServerRole>{0}</UserDefinedServerRole>", UnencodedXml.EscapeXmlText(UserDefinedServerRole.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (UserDefinedType != 0)
            {
                builder.Append(indentCount, "<UserDefinedType>{0}</UserDefinedType>", UnencodedXml.EscapeXmlText(UserDefinedType.ToString(CultureInfo.InvariantCulture)));
            }
            
            // With Table = 3 and View = 1, every block between them is skipped when its count is
            // 0, so <View>1</View> directly follows <Table>3</Table> in the output.
            if (View != 0)
            {
                builder.Append(indentCount, "<View>{0}</View>", UnencodedXml.EscapeXmlText(View.ToString(CultureInfo.InvariantCulture)));
            }
            
            if (WorkloadGroup != 0)
            {
                builder.Append(indentCount, "<WorkloadGroup>{0}</WorkloadGroup>", UnencodedXml.EscapeXmlText(WorkloadGroup.ToString(CultureInfo.InvariantCulture)));
            }
            
            // XmlIndex is checked after WorkloadGroup, and XmlSchemaCollection follows it.
            // XmlIndex counts apart from Index and the other index kinds.
            if (XmlIndex != 0)
            {
                builder.Append(indentCount, "<XmlIndex>{0}</XmlIndex>", UnencodedXml.EscapeXmlText(XmlIndex.ToString(CultureInfo.InvariantCulture)));
            }
            
            // XmlSchemaCollection closes the alphabetical run. A block added after the
            // PermissionStatement check below would stop that element from being the last one
            // appended.
            if (XmlSchemaCollection != 0)
            {
                builder.Append(indentCount, "<XmlSchemaCollection>{0}</XmlSchemaCollection>", UnencodedXml.EscapeXmlText(XmlSchemaCollection.ToString(CultureInfo.InvariantCulture)));
            }
            
            // PermissionStatement is checked after XmlSchemaCollection, outside the alphabetical
            // order of the blocks above. So its element, when written, is always the last one this
            // method appends.
            if (PermissionStatement != 0)
            {
                // With only PermissionStatement = 7 non-zero, the whole count output is
                // <PermissionStatement>7</PermissionStatement>, preceded only by whatever the base
                // class wrote.
                builder.Append(indentCount, "<PermissionStatement>{0}</PermissionStatement>", UnencodedXml.EscapeXmlText(PermissionStatement.ToString(CultureInfo.InvariantCulture)));
            }
            // Always true, because hasNodes is set to true before any count is checked.
            return hasNodes;
        }

        /// <summary>
        /// True when GetBimlChildFragment would write any count element.
        /// </summary>
        public override bool HasAnyBimlChildNodes()
        {
            // A new builder is made on every call, so this check never writes into a caller's
            // output. The fragment is built only to be measured and then dropped.
            var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
            // An indent of 0 is passed because only whether any text appears matters, not its
            // layout. The call's return value is ignored because it is always true and cannot tell
            // empty output from non-empty output.
            GetBimlChildFragment(builder, 0);
            // The length counts every character appended, base class content included, so a node
            // with all counts zero still returns true when the base writes anything. With every
            // count zero and nothing from the base, the text is empty and the result is false.
            // With Table = 3 the text holds <Table>3</Table> and the result is true. Each call
            // rebuilds the full text.
            return builder.ToString().Length > 0;
        }

        #endregion
    }
}
#pragma warning restore 1591
