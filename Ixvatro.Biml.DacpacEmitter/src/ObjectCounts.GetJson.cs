#pragma warning disable CS1591
#region Package
namespace Ixvatro.Biml.DacpacEmitter.Model
{
  using System;
  using System.Collections;
  using System.Text;
  using System.ComponentModel;
  using System.Globalization;
  using System.IO;
  using Ixvatro.Utility.Logging;
  using Ixvatro.Biml;
  using System.Data;
  #endregion

public partial class ObjectCounts : AstNode
{
    /// <summary>
    /// Generates JSON output for a given node.
    /// </summary>
    /// <param name="builder">The StringBuilder to populate.</param>
    /// <param name="includeLeadingComma">Whether to include a leading comma on this property.</param>
    /// <param name="includeGuid">Whether to include the GUID of the node in the output.</param>
    /// <param name="includeScopedName">Whether to include the scoped name of the node in the output.</param>
    /// <param name="camelCaseNames">Whether to use camelCase for property names.</param>
    /// <param name="includeObjectType">Whether to include the object type in the output.</param>
    /// <param name="includeDefaultValues">Whether to include default values in the output.</param>
    /// <param name="includeNullValues">Whether to include properties with null values in the output.</param>
    /// <param name="includeEmptyCollections">Whether to include empty collections in the output.</param>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
			// The base call has to come first. It writes the inherited members and may set
			// includeLeadingComma. Because the flag is passed by ref, its value after that call
			// decides whether the first tally here needs a comma. Only builder,
			// includeLeadingComma, camelCaseNames and includeDefaultValues affect the tallies; the
			// other switches are only passed on to the base. No brace is written in this method,
			// so each tally becomes a member of an object whose braces are written outside it.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			        // Zero is treated as the default for every tally. A tally is written when it
			        // is nonzero, negative values included, or when includeDefaultValues is true.
			        // With includeDefaultValues true, all 116 tallies are written, zeros included.
			        // With it false, a node whose tallies are all zero adds nothing and leaves
			        // includeLeadingComma as the base left it.
			        if ((this.Aggregate != 0) || includeDefaultValues)
        {
			// The format puts the comma directly before the quoted name with no space, and one
			// space after the colon. For example, a later member gives ,"aggregate": 7 and the
			// first member written gives "aggregate": 7. InvariantCulture keeps the digits and any
			// minus sign independent of the current thread culture, so the number stays a plain
			// JSON number. Names are fixed literals made only of letters, so nothing is escaped. A
			// new name holding a quote or backslash would produce broken JSON.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregate" : "Aggregate", this.Aggregate.ToString(CultureInfo.InvariantCulture));
			// The flag is set after every write and nothing in this method clears it. Once any
			// member has been written, every later member gets a comma. On return the caller sees
			// true if the base or this method wrote anything, and that tells it whether its own
			// next member needs a comma.
			includeLeadingComma = true;
        }
        // Worked example, with camelCaseNames true and includeDefaultValues false. The flag is
        // false after the base call, Aggregate is 0, ApplicationRole is 3 and Assembly is 2. The
        // Aggregate block writes nothing. This block writes "applicationRole": 3 and sets the
        // flag. The next block then writes ,"assembly": 2, giving "applicationRole": 3,"assembly":
        // 2 in the builder.
        if ((this.ApplicationRole != 0) || includeDefaultValues)
        {
			// camelCaseNames only lowercases the first letter of the PascalCase name, and inner
			// capitals stay as they are, as in applicationRole, clrMethod or xmlIndex. A new tally
			// needs both spellings written out by hand under the same rule, since nothing derives
			// one from the other.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "applicationRole" : "ApplicationRole", this.ApplicationRole.ToString(CultureInfo.InvariantCulture));
			// The flag is set inside each block, not once after the run, because the very next
			// block reads it. Here, with ApplicationRole at 3 and the flag false on entry, this
			// assignment is what makes the Assembly block open with a comma. If it were set only
			// after all the blocks, every member after the first would lack its separating comma.
			includeLeadingComma = true;
        }
        // Blocks share no locals, and each reads only its own property, the two switches and the
        // flag. A block can be removed or moved without editing its neighbours. The only effects
        // are on key order and on whether the next written member starts with a comma.
        if ((this.Assembly != 0) || includeDefaultValues)
        {
			// All three format arguments are already strings when AppendFormat receives them: the
			// comma or empty text, the chosen key and the formatted number. The culture
			// AppendFormat would apply to a raw number therefore plays no part. If the property
			// itself were passed instead of its ToString result, the current culture's number
			// format, such as its negative sign, could reach the output.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "assembly" : "Assembly", this.Assembly.ToString(CultureInfo.InvariantCulture));
			// Worked example with includeDefaultValues true, PascalCase names, every tally zero,
			// and the flag already true because the base wrote members. The first three blocks
			// append ,"Aggregate": 0 then ,"ApplicationRole": 0 then ,"Assembly": 0, and so on for
			// every tally. Each starts with a comma because the flag is never false during the
			// run.
			includeLeadingComma = true;
        }
        // Keys come from the two string literals in each block, not from the property name.
        // Renaming a property leaves its JSON key as it was unless both literals change too. A
        // typo in only one of the pair, such as assemblyFile against AssemblyFIle, would make the
        // two naming modes emit keys that differ by more than their first letter.
        if ((this.AssemblyFile != 0) || includeDefaultValues)
        {
			// Every block only appends, and nothing here clears, trims or rewinds the builder.
			// Whatever the builder held before the call stays in front of this output, and a
			// member written by one block is never altered by a later one.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "assemblyFile" : "AssemblyFile", this.AssemblyFile.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // The property is read once in the test and again for formatting, so each written tally
        // reads its property twice. The || test reads the property before it looks at
        // includeDefaultValues, so the property is read even when the switch alone would decide
        // the outcome.
        if ((this.AssemblySource != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "assemblySource" : "AssemblySource", this.AssemblySource.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.AsymmetricKey != 0) || includeDefaultValues)
        {
			// The format string has exactly three placeholders and each call passes exactly three
			// arguments, so no placeholder is left without a value. Each block carries its own
			// copy of the string. A change to the layout, such as a space after the comma, has to
			// be repeated in every block, or the output will mix two layouts.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "asymmetricKey" : "AsymmetricKey", this.AsymmetricKey.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // AuditAction, AuditActionGroup and AuditActionSpecification are three separate tallies
        // that share a prefix. Each is tested and keyed on its own. A nonzero AuditActionGroup is
        // written even when AuditAction is zero and left out, and the shorter key never stands in
        // for the longer ones.
        if ((this.AuditAction != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "auditAction" : "AuditAction", this.AuditAction.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.AuditActionGroup != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "auditActionGroup" : "AuditActionGroup", this.AuditActionGroup.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.AuditActionSpecification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "auditActionSpecification" : "AuditActionSpecification", this.AuditActionSpecification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // The only test is inequality with zero, so there is no range check. A large tally is
        // written as its plain digits, and a negative one gets a leading minus sign. The invariant
        // culture's default format adds no group separators, so 1500 appears as 1500 and never as
        // 1,500, which keeps the value a valid JSON number.
        if ((this.BrokerPriority != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "brokerPriority" : "BrokerPriority", this.BrokerPriority.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.BuiltInServerRole != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "builtInServerRole" : "BuiltInServerRole", this.BuiltInServerRole.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.BuiltInType != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "builtInType" : "BuiltInType", this.BuiltInType.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // With includeDefaultValues true the whole test is true for every block, so a zero
        // Certificate is written as "certificate": 0 and the flag is set. In that mode the
        // Aggregate block always writes, so the flag is always true when this method returns,
        // whatever the base left.
        if ((this.Certificate != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "certificate" : "Certificate", this.Certificate.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.CheckConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "checkConstraint" : "CheckConstraint", this.CheckConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ClrFunctionImplementation != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "clrFunctionImplementation" : "ClrFunctionImplementation", this.ClrFunctionImplementation.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // Key length does not change the rules, so this long key gets the same spacing and comma
        // as every other. In camelCase mode, after an earlier member and with a value of 4, the
        // block appends ,"clrFunctionOrderedColumnSpecification": 4. In PascalCase mode the same
        // text has a capital C.
        if ((this.ClrFunctionOrderedColumnSpecification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "clrFunctionOrderedColumnSpecification" : "ClrFunctionOrderedColumnSpecification", this.ClrFunctionOrderedColumnSpecification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ClrMethod != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "clrMethod" : "ClrMethod", this.ClrMethod.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ClrMethodParameter != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "clrMethodParameter" : "ClrMethodParameter", this.ClrMethodParameter.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ClrProperty != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "clrProperty" : "ClrProperty", this.ClrProperty.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ColumnSet != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columnSet" : "ColumnSet", this.ColumnSet.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ColumnStoreIndex != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columnStoreIndex" : "ColumnStoreIndex", this.ColumnStoreIndex.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ComputedColumn != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "computedColumn" : "ComputedColumn", this.ComputedColumn.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Contract != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "contract" : "Contract", this.Contract.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // Zero is the only value ever left out, and only when includeDefaultValues is false. A
        // reader of that output must treat a missing tally key as zero. For example, a node with
        // Credential 2 and Login 0 yields a credential key and no login key, rather than a login
        // key with the value 0.
        if ((this.Credential != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "credential" : "Credential", this.Credential.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.CryptographicProvider != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cryptographicProvider" : "CryptographicProvider", this.CryptographicProvider.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DatabaseAuditSpecification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "databaseAuditSpecification" : "DatabaseAuditSpecification", this.DatabaseAuditSpecification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DatabaseDdlTrigger != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "databaseDdlTrigger" : "DatabaseDdlTrigger", this.DatabaseDdlTrigger.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DatabaseEncryptionKey != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "databaseEncryptionKey" : "DatabaseEncryptionKey", this.DatabaseEncryptionKey.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DatabaseEventNotification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "databaseEventNotification" : "DatabaseEventNotification", this.DatabaseEventNotification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DatabaseOption != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "databaseOption" : "DatabaseOption", this.DatabaseOption.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // This follows DatabaseOption because the ordering ignores case: "databaseoption" sorts
        // before "datacompressionoption".
        if ((this.DataCompressionOption != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataCompressionOption" : "DataCompressionOption", this.DataCompressionOption.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // The key "default" is a keyword in C# and JavaScript, but here it is only the text of a
        // JSON string. It needs no quoting beyond the quotes the format already adds.
        if ((this.Default != 0) || includeDefaultValues)
        {
			// The Default tally is not tied to includeDefaultValues. That switch acts on every
			// block in the same way, and Default is tested against zero like any other tally. A
			// nonzero Default is written in both modes, and a zero one only when the switch is
			// true.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "default" : "Default", this.Default.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DefaultConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "defaultConstraint" : "DefaultConstraint", this.DefaultConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DmlTrigger != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dmlTrigger" : "DmlTrigger", this.DmlTrigger.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.DynamicColumnSource != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dynamicColumnSource" : "DynamicColumnSource", this.DynamicColumnSource.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Endpoint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "endpoint" : "Endpoint", this.Endpoint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ErrorMessage != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorMessage" : "ErrorMessage", this.ErrorMessage.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // The bare EventSession key sorts ahead of its four longer relatives because a name that
        // is a whole prefix of another comes first. EventSessionAction, EventSessionDefinition,
        // EventSessionSetting and EventSessionTarget then follow in the order of the first letter
        // after EventSession: A, D, S, T.
        if ((this.EventSession != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "eventSession" : "EventSession", this.EventSession.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.EventSessionAction != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "eventSessionAction" : "EventSessionAction", this.EventSessionAction.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.EventSessionDefinition != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "eventSessionDefinition" : "EventSessionDefinition", this.EventSessionDefinition.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.EventSessionSetting != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "eventSessionSetting" : "EventSessionSetting", this.EventSessionSetting.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.EventSessionTarget != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "eventSessionTarget" : "EventSessionTarget", this.EventSessionTarget.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ExtendedProcedure != 0) || includeDefaultValues)
        {
			// ExtendedProcedure precedes ExtendedProperty because the two names match up to
			// Extended followed by pro and first differ at c against p. A new tally's place is
			// found the same way, by walking the letters, ignoring case, until they differ.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "extendedProcedure" : "ExtendedProcedure", this.ExtendedProcedure.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ExtendedProperty != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "extendedProperty" : "ExtendedProperty", this.ExtendedProperty.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.File != 0) || includeDefaultValues)
        {
			// File is a prefix of Filegroup and FileTable, so it comes before both. Under
			// camelCaseNames a one-word name becomes the whole word in lowercase. That gives file
			// here, and likewise index, login, queue, role, schema, table, user and view further
			// down.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "file" : "File", this.File.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // Tallies are written in case-insensitive alphabetical order of their names. That is why
        // Filegroup comes before FileTable even though an ordinal comparison would put the capital
        // T first. A new tally placed out of that order changes the key order of the output.
        if ((this.Filegroup != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "filegroup" : "Filegroup", this.Filegroup.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.FileTable != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fileTable" : "FileTable", this.FileTable.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ForeignKeyConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foreignKeyConstraint" : "ForeignKeyConstraint", this.ForeignKeyConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.FullTextCatalog != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fullTextCatalog" : "FullTextCatalog", this.FullTextCatalog.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.FullTextIndex != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fullTextIndex" : "FullTextIndex", this.FullTextIndex.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.FullTextStopList != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fullTextStopList" : "FullTextStopList", this.FullTextStopList.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Index != 0) || includeDefaultValues)
        {
			// Index is a tally of its own, separate from ColumnStoreIndex, FullTextIndex,
			// SpatialIndex and XmlIndex. Each of those has its own block and key, and none of
			// their values is added into this one. A reader wanting every kind of index has to sum
			// the keys itself.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "index" : "Index", this.Index.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.InlineTableValuedFunction != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "inlineTableValuedFunction" : "InlineTableValuedFunction", this.InlineTableValuedFunction.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.LinkedServer != 0) || includeDefaultValues)
        {
			// LinkedServer sorts before LinkedServerLogin as its prefix, and both precede Login
			// because li comes before lo. LinkedServerLogin and Login are unrelated keys. A
			// nonzero value in one has no bearing on whether the other is written.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "linkedServer" : "LinkedServer", this.LinkedServer.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.LinkedServerLogin != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "linkedServerLogin" : "LinkedServerLogin", this.LinkedServerLogin.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Login != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "login" : "Login", this.Login.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.MasterKey != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "masterKey" : "MasterKey", this.MasterKey.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.MessageType != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "messageType" : "MessageType", this.MessageType.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.MultiStatementTableValuedFunction != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "multiStatementTableValuedFunction" : "MultiStatementTableValuedFunction", this.MultiStatementTableValuedFunction.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.PartitionFunction != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "partitionFunction" : "PartitionFunction", this.PartitionFunction.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.PartitionScheme != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "partitionScheme" : "PartitionScheme", this.PartitionScheme.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.PartitionValue != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "partitionValue" : "PartitionValue", this.PartitionValue.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.PrimaryKeyConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "primaryKeyConstraint" : "PrimaryKeyConstraint", this.PrimaryKeyConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Procedure != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "procedure" : "Procedure", this.Procedure.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Queue != 0) || includeDefaultValues)
        {
			// QueueEventNotification is placed by its full name, so it sits with Queue rather than
			// next to DatabaseEventNotification or ServerEventNotification. The shared
			// EventNotification ending plays no part in where a tally goes. Only the leading
			// letters, compared without regard to case, decide it.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "queue" : "Queue", this.Queue.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.QueueEventNotification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "queueEventNotification" : "QueueEventNotification", this.QueueEventNotification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.RemoteServiceBinding != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "remoteServiceBinding" : "RemoteServiceBinding", this.RemoteServiceBinding.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ResourceGovernor != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "resourceGovernor" : "ResourceGovernor", this.ResourceGovernor.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ResourcePool != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "resourcePool" : "ResourcePool", this.ResourcePool.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Role != 0) || includeDefaultValues)
        {
			// Role, RoleMembership, Route and Rule show how a new tally is placed. Names are
			// compared letter by letter ignoring case, with a shorter prefix first. Role and
			// RoleMembership share the prefix role. Route follows because l comes before u at the
			// third letter, and Rule follows because o comes before u at the second.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "role" : "Role", this.Role.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.RoleMembership != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "roleMembership" : "RoleMembership", this.RoleMembership.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Route != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "route" : "Route", this.Route.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Rule != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "rule" : "Rule", this.Rule.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ScalarFunction != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "scalarFunction" : "ScalarFunction", this.ScalarFunction.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Schema != 0) || includeDefaultValues)
        {
			// ScalarFunction, Schema, Script and ScriptFunctionImplementation keep the same order:
			// sca before sch before scr, and Script before its longer form. A key placed out of
			// this order still gives valid JSON, since JSON objects carry no key order. Any reader
			// or text comparison that relies on the written order would see a change.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "schema" : "Schema", this.Schema.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Script != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "script" : "Script", this.Script.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ScriptFunctionImplementation != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "scriptFunctionImplementation" : "ScriptFunctionImplementation", this.ScriptFunctionImplementation.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SearchProperty != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "searchProperty" : "SearchProperty", this.SearchProperty.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SearchPropertyList != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "searchPropertyList" : "SearchPropertyList", this.SearchPropertyList.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Sequence != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sequence" : "Sequence", this.Sequence.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ServerAudit != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "serverAudit" : "ServerAudit", this.ServerAudit.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ServerAuditSpecification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "serverAuditSpecification" : "ServerAuditSpecification", this.ServerAuditSpecification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ServerDdlTrigger != 0) || includeDefaultValues)
        {
			// ServerDdlTrigger and DatabaseDdlTrigger are distinct tallies with distinct keys, as
			// are ServerAuditSpecification and DatabaseAuditSpecification. The members of each
			// pair sit far apart in the output because ordering is by the full name, and the part
			// after the Server or Database prefix does not group them.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "serverDdlTrigger" : "ServerDdlTrigger", this.ServerDdlTrigger.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ServerEventNotification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "serverEventNotification" : "ServerEventNotification", this.ServerEventNotification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ServerOption != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "serverOption" : "ServerOption", this.ServerOption.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.ServerRoleMembership != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "serverRoleMembership" : "ServerRoleMembership", this.ServerRoleMembership.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Service != 0) || includeDefaultValues)
        {
			// Service follows all six Server keys because, ignoring case, server and service agree
			// for four letters, and at the fifth e sorts before i. A new ServerSomething tally
			// therefore belongs among the Server keys, before this block.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "service" : "Service", this.Service.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Signature != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "signature" : "Signature", this.Signature.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SignatureEncryptionMechanism != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "signatureEncryptionMechanism" : "SignatureEncryptionMechanism", this.SignatureEncryptionMechanism.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SimpleColumn != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "simpleColumn" : "SimpleColumn", this.SimpleColumn.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SoapMethodSpecification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "soapMethodSpecification" : "SoapMethodSpecification", this.SoapMethodSpecification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SpatialIndex != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "spatialIndex" : "SpatialIndex", this.SpatialIndex.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Statistic != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "statistic" : "Statistic", this.Statistic.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SubroutineParameter != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "subroutineParameter" : "SubroutineParameter", this.SubroutineParameter.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SymmetricKey != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "symmetricKey" : "SymmetricKey", this.SymmetricKey.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.SymmetricKeyEncryptionPassword != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "symmetricKeyEncryptionPassword" : "SymmetricKeyEncryptionPassword", this.SymmetricKeyEncryptionPassword.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Synonym != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "synonym" : "Synonym", this.Synonym.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.Table != 0) || includeDefaultValues)
        {
			// Table, TableType and the seven TableType keys run with the shortest prefix first.
			// When present, each TableType key lands between table and uniqueConstraint. With only
			// Table 1 and TableTypeSimpleColumn 2 nonzero and nothing written before them,
			// camelCase mode gives "table": 1,"tableTypeSimpleColumn": 2.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "table" : "Table", this.Table.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableType != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableType" : "TableType", this.TableType.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // The TableType tallies are separate properties from the plain ones of the same kind, such
        // as CheckConstraint and TableTypeCheckConstraint. Each is tested and written on its own
        // under its own key, and neither value is added into the other.
        if ((this.TableTypeCheckConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypeCheckConstraint" : "TableTypeCheckConstraint", this.TableTypeCheckConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableTypeComputedColumn != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypeComputedColumn" : "TableTypeComputedColumn", this.TableTypeComputedColumn.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableTypeDefaultConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypeDefaultConstraint" : "TableTypeDefaultConstraint", this.TableTypeDefaultConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableTypeIndexedColumnSpecification != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypeIndexedColumnSpecification" : "TableTypeIndexedColumnSpecification", this.TableTypeIndexedColumnSpecification.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableTypePrimaryKeyConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypePrimaryKeyConstraint" : "TableTypePrimaryKeyConstraint", this.TableTypePrimaryKeyConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableTypeSimpleColumn != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypeSimpleColumn" : "TableTypeSimpleColumn", this.TableTypeSimpleColumn.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.TableTypeUniqueConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "tableTypeUniqueConstraint" : "TableTypeUniqueConstraint", this.TableTypeUniqueConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.UniqueConstraint != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "uniqueConstraint" : "UniqueConstraint", this.UniqueConstraint.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.User != 0) || includeDefaultValues)
        {
			// User sorts before the three UserDefined keys as their prefix, and among those
			// DataType, ServerRole and Type follow the letters d, s, t. UserDefinedType and
			// UserDefinedDataType are different keys even though both end in Type, and each is
			// tested on its own value.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "user" : "User", this.User.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.UserDefinedDataType != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "userDefinedDataType" : "UserDefinedDataType", this.UserDefinedDataType.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.UserDefinedServerRole != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "userDefinedServerRole" : "UserDefinedServerRole", this.UserDefinedServerRole.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.UserDefinedType != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "userDefinedType" : "UserDefinedType", this.UserDefinedType.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.View != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "view" : "View", this.View.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.WorkloadGroup != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "workloadGroup" : "WorkloadGroup", this.WorkloadGroup.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.XmlIndex != 0) || includeDefaultValues)
        {
			// XmlIndex and XmlSchemaCollection close the alphabetical run. A new tally whose name
			// sorts after XmlSchemaCollection goes after this block and before the
			// PermissionStatement block, so that the alphabetical run stays unbroken.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xmlIndex" : "XmlIndex", this.XmlIndex.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        if ((this.XmlSchemaCollection != 0) || includeDefaultValues)
        {
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xmlSchemaCollection" : "XmlSchemaCollection", this.XmlSchemaCollection.ToString(CultureInfo.InvariantCulture));
			includeLeadingComma = true;
        }
        // PermissionStatement sits after XmlSchemaCollection, outside the alphabetical run. When
        // written, it is always the last member this method adds. Moving it changes where its key
        // appears in the output.
        if ((this.PermissionStatement != 0) || includeDefaultValues)
        {
			// Worked example with PascalCase names: the base wrote nothing and PermissionStatement
			// at 1 is the only nonzero tally. The flag is still false when this block reads it, so
			// the whole output of the call is "PermissionStatement": 1 with no comma in front.
			builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "permissionStatement" : "PermissionStatement", this.PermissionStatement.ToString(CultureInfo.InvariantCulture));
			// Each comma is written before its member and never after it, so the text this method
			// leaves in the builder never ends with a comma. The caller can close the enclosing
			// object right away, whichever tallies were skipped.
			includeLeadingComma = true;
        }
    }
}
}
#pragma warning restore CS1591
