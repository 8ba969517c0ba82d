#pragma warning disable 108, 114

#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.Xsl;
using Ixvatro.Biml;
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.Logging;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Utility;
using Ixvatro.Biml.DacpacEmitter.Model;
using System.Xml.Schema;

#endregion

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts : AstNode
    {

        #region Methods
		///<summary>
		///Parse an XML Element
		///</summary>
		///<param name="child">The XElement to parse</param>
		///<param name="context">The current Parser Context</param>
		protected override void ParseChild(XElement child, ParserContext context)
		{
			#region Element: Aggregate
			// Each child is tested against a fixed list of local names in the language's default
			// XML namespace. The first match parses the value, tags the element and returns, so at
			// most one branch handles a given child. The comparison is exact and case-sensitive. A
			// child with one of these local names in any other namespace matches nothing here and
			// falls through to the base call at the end. XName instances are atomized, so each
			// equality test compares references rather than strings. Every local name in the chain
			// is distinct, so the order of the branches does not change the result. A new counter
			// can go anywhere in the chain as long as its element name is not already listed.
			// Every test reads context.LanguageSettings, so a null context or null child throws on
			// the first test, before any branch runs.
			if (child.Name == XName.Get("Aggregate", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// The local receives 0 when parsing fails, but that value is never written to the
				// property. Each branch declares its own numbered local, so the names never clash
				// across branches.
				int num0;
				// Int32.TryParse with no style argument accepts an optional sign and surrounding
				// white space, using the current culture's number format. For example, " 42 "
				// yields 42 and "-3" yields -3. An empty string, "4.0", "1,000" and "2147483648"
				// (one past Int32.MaxValue) all fail. child.Value is the concatenated text of
				// every descendant, so a child holding "<a>1</a><b>2</b>" is read as "12". Nothing
				// in this method rejects a negative count.
				if(Int32.TryParse(child.Value, out num0))
				{
					// The counter changes only when parsing succeeds. On failure the property
					// keeps whatever it held before: its initial value, or the value set by an
					// earlier element of the same name. If the same element appears twice, the
					// later parsable value overwrites the earlier one.
					Aggregate = num0;
				}
	
				// The element is tagged even when its text failed to parse. It still returns
				// before the base call, so an unparsable count is consumed here and never handed
				// on. The owner annotation ties the XML element back to this node.
				child.AddAnnotation(this);
				// The string annotation carries the name of the property that was filled, not the
				// element's local name. It is a different type from the owner annotation added
				// just above. Each can therefore be fetched from the element by its own type,
				// whatever order they were added in.
				child.AddAnnotation("Aggregate");	
				// This return keeps a recognized element from also reaching base.ParseChild below.
				// Without it, the same child would be handled twice and checked against every
				// later name.
				return;	
			}
			#endregion	
	
			#region Element: ApplicationRole
			// An element that reaches this test was not named Aggregate. For example,
			// <ApplicationRole>3</ApplicationRole> in the default namespace matches here and ends
			// with ApplicationRole set to 3.
			if (child.Name == XName.Get("ApplicationRole", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num1;
				// A leading plus sign is accepted under the default number style, so "+5" yields
				// 5. A trailing sign is not, so "5+" fails and ApplicationRole keeps its earlier
				// value.
				if(Int32.TryParse(child.Value, out num1))
				{
					ApplicationRole = num1;
				}
	
				// AddAnnotation appends rather than replaces. If the same XElement were passed to
				// ParseChild twice, it would carry two owner annotations and two string
				// annotations.
				child.AddAnnotation(this);
				// Here the tag, the property and the element share one spelling. A reader calling
				// Annotation<string>() on this element therefore gets "ApplicationRole".
				child.AddAnnotation("ApplicationRole");	
				return;	
			}
			#endregion	
	
			#region Element: Assembly
			// Leading zeros are harmless. <Assembly>007</Assembly> parses to 7 and sets Assembly
			// to 7.
			if (child.Name == XName.Get("Assembly", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num2;
				// Hexadecimal text fails under the default style. "0x1A" leaves Assembly
				// unchanged, yet the element is still tagged and consumed below.
				if(Int32.TryParse(child.Value, out num2))
				{
					// Inside this class, Assembly names the counter property. System.Reflection is
					// not imported in this file, so no type of that name competes with it here.
					Assembly = num2;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Assembly");	
				return;	
			}
			#endregion	
	
			#region Element: AssemblyFiles
			// The element name here is plural, while the property it fills is singular. The
			// annotation below follows the property, so any rename must keep the element string,
			// the property and the tag in step.
			if (child.Name == XName.Get("AssemblyFiles", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num3;
				if(Int32.TryParse(child.Value, out num3))
				{
					// As a worked case, <AssemblyFiles>12</AssemblyFiles> ends here with
					// AssemblyFile set to 12. A singular <AssemblyFile> element matches no branch
					// and goes to the base parser.
					AssemblyFile = num3;
				}
	
				child.AddAnnotation(this);
				// The tag is the property name "AssemblyFile", so it differs from the element name
				// "AssemblyFiles" matched above. Code reading this annotation must use the
				// property spelling.
				child.AddAnnotation("AssemblyFile");	
				return;	
			}
			#endregion	
	
			#region Element: AssemblySources
			// Plural element, singular property: "AssemblySources" fills AssemblySource and is
			// tagged "AssemblySource".
			if (child.Name == XName.Get("AssemblySources", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num4;
				if(Int32.TryParse(child.Value, out num4))
				{
					// Surrounding spaces are trimmed by the parse, so <AssemblySources> -1
					// </AssemblySources> sets AssemblySource to -1. No later check turns that
					// negative count away.
					AssemblySource = num4;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("AssemblySource");	
				return;	
			}
			#endregion	
	
			#region Element: AsymmetricKeys
			// "AsymmetricKeys" fills AsymmetricKey and is tagged with that singular property name.
			if (child.Name == XName.Get("AsymmetricKeys", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num5;
				// XML comments add nothing to child.Value.
				// <AsymmetricKeys>1<!--x-->0</AsymmetricKeys> is therefore read as "10", and
				// AsymmetricKey becomes 10.
				if(Int32.TryParse(child.Value, out num5))
				{
					// AsymmetricKey is a separate counter from SymmetricKey further down. The
					// exact name comparison means a value meant for one never lands in the other.
					AsymmetricKey = num5;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("AsymmetricKey");	
				return;	
			}
			#endregion	
	
			#region Element: AuditActions
			// "AuditActions" fills AuditAction. The tag below follows the property, not the
			// element.
			if (child.Name == XName.Get("AuditActions", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num6;
				// CDATA content counts as text. <AuditActions><![CDATA[ 4 ]]></AuditActions> gives
				// " 4 ", which parses to 4.
				if(Int32.TryParse(child.Value, out num6))
				{
					AuditAction = num6;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("AuditAction");	
				return;	
			}
			#endregion	
	
			#region Element: AuditActionGroups
			// "AuditActionGroups" fills AuditActionGroup and is tagged with the singular name.
			if (child.Name == XName.Get("AuditActionGroups", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num7;
				// An element that holds only child elements, such as
				// <AuditActionGroups><x/></AuditActionGroups>, has no text. Parsing fails and
				// AuditActionGroup is not touched, but the element is still consumed here.
				if(Int32.TryParse(child.Value, out num7))
				{
					AuditActionGroup = num7;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("AuditActionGroup");	
				return;	
			}
			#endregion	
	
			#region Element: AuditActionSpecifications
			// "AuditActionSpecifications" fills AuditActionSpecification and is tagged with the
			// singular name.
			if (child.Name == XName.Get("AuditActionSpecifications", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num8;
				// 2147483647, which is Int32.MaxValue, is the largest count this branch can store.
				// Any larger text overflows and fails, and AuditActionSpecification stays as it
				// was.
				if(Int32.TryParse(child.Value, out num8))
				{
					AuditActionSpecification = num8;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("AuditActionSpecification");	
				return;	
			}
			#endregion	
	
			#region Element: BrokerPriorities
			// "BrokerPriorities" fills BrokerPriority. The tag below is the property name, which
			// does not share the element's ending.
			if (child.Name == XName.Get("BrokerPriorities", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num9;
				// The lower end is Int32.MinValue. "-2147483648" parses and is stored, while
				// "-2147483649" overflows, fails, and leaves BrokerPriority alone.
				if(Int32.TryParse(child.Value, out num9))
				{
					BrokerPriority = num9;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("BrokerPriority");	
				return;	
			}
			#endregion	
	
			#region Element: BuiltInServerRoles
			// "BuiltInServerRoles" fills BuiltInServerRole and is tagged with the singular name.
			if (child.Name == XName.Get("BuiltInServerRoles", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num10;
				// Exponent notation is outside the default style. "1e3" fails, so
				// BuiltInServerRole keeps its previous value even though the text names a whole
				// number.
				if(Int32.TryParse(child.Value, out num10))
				{
					BuiltInServerRole = num10;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("BuiltInServerRole");	
				return;	
			}
			#endregion	
	
			#region Element: BuiltInType
			// BuiltInType shares its first word with BuiltInServerRoles above. Whole local names
			// are compared, so neither element ever enters the other's branch.
			if (child.Name == XName.Get("BuiltInType", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num11;
				// Tabs and line breaks count as leading and trailing white space. A count written
				// on its own indented line, such as a newline, then 8, then a newline, parses to
				// 8.
				if(Int32.TryParse(child.Value, out num11))
				{
					BuiltInType = num11;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("BuiltInType");	
				return;	
			}
			#endregion	
	
			#region Element: Certificate
			if (child.Name == XName.Get("Certificate", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num12;
				// Parentheses do not mean a negative number under the default style. "(2)" fails,
				// while "-2" sets Certificate to -2.
				if(Int32.TryParse(child.Value, out num12))
				{
					Certificate = num12;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Certificate");	
				return;	
			}
			#endregion	
	
			#region Element: CheckConstraint
			// CheckConstraint and TableTypeCheckConstraint are different elements with different
			// counters. An exact match on one never updates the other.
			if (child.Name == XName.Get("CheckConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num13;
				if(Int32.TryParse(child.Value, out num13))
				{
					CheckConstraint = num13;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("CheckConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: ClrFunctionImplementation
			// ClrFunctionImplementation and ScriptFunctionImplementation fill separate counters,
			// matched on their full local names.
			if (child.Name == XName.Get("ClrFunctionImplementation", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num14;
				if(Int32.TryParse(child.Value, out num14))
				{
					ClrFunctionImplementation = num14;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ClrFunctionImplementation");	
				return;	
			}
			#endregion	
	
			#region Element: ClrFunctionOrderedColumnSpecification
			// This is one of the longest names in the list. It still has to match character for
			// character, including the capital letters inside it.
			if (child.Name == XName.Get("ClrFunctionOrderedColumnSpecification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num15;
				if(Int32.TryParse(child.Value, out num15))
				{
					ClrFunctionOrderedColumnSpecification = num15;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ClrFunctionOrderedColumnSpecification");	
				return;	
			}
			#endregion	
	
			#region Element: ClrMethod
			// ClrMethod is tested before ClrMethodParameter, but a ClrMethodParameter element
			// never stops here. The test compares whole names, not prefixes.
			if (child.Name == XName.Get("ClrMethod", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num16;
				if(Int32.TryParse(child.Value, out num16))
				{
					ClrMethod = num16;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ClrMethod");	
				return;	
			}
			#endregion	
	
			#region Element: ClrMethodParameter
			if (child.Name == XName.Get("ClrMethodParameter", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num17;
				if(Int32.TryParse(child.Value, out num17))
				{
					// For example, <ClrMethodParameter>6</ClrMethodParameter> skips the ClrMethod
					// test and sets ClrMethodParameter to 6.
					ClrMethodParameter = num17;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ClrMethodParameter");	
				return;	
			}
			#endregion	
	
			#region Element: ClrProperty
			if (child.Name == XName.Get("ClrProperty", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num18;
				if(Int32.TryParse(child.Value, out num18))
				{
					ClrProperty = num18;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ClrProperty");	
				return;	
			}
			#endregion	
	
			#region Element: ColumnSet
			// ColumnSet, ColumnStoreIndex, ComputedColumn and SimpleColumn are four independent
			// counters. Each is filled only by its own element.
			if (child.Name == XName.Get("ColumnSet", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num19;
				if(Int32.TryParse(child.Value, out num19))
				{
					ColumnSet = num19;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ColumnSet");	
				return;	
			}
			#endregion	
	
			#region Element: ColumnStoreIndex
			if (child.Name == XName.Get("ColumnStoreIndex", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// The parsed number lives only in this branch's local. ColumnStoreIndex changes
				// only through the assignment that follows a successful parse.
				int num20;
				if(Int32.TryParse(child.Value, out num20))
				{
					ColumnStoreIndex = num20;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ColumnStoreIndex");	
				return;	
			}
			#endregion	
	
			#region Element: ComputedColumn
			// ComputedColumn and TableTypeComputedColumn are kept apart by the exact name test, so
			// each counts only its own element.
			if (child.Name == XName.Get("ComputedColumn", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num21;
				if(Int32.TryParse(child.Value, out num21))
				{
					ComputedColumn = num21;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ComputedColumn");	
				return;	
			}
			#endregion	
	
			#region Element: Contract
			if (child.Name == XName.Get("Contract", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num22;
				// Attributes are not part of child.Value. <Contract n="9">4</Contract> sets
				// Contract to 4, and the attribute is ignored by this method.
				if(Int32.TryParse(child.Value, out num22))
				{
					Contract = num22;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Contract");	
				return;	
			}
			#endregion	
	
			#region Element: Credential
			if (child.Name == XName.Get("Credential", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num23;
				// Text that is not a number, such as the word none, fails the parse. Credential
				// then keeps whatever value it held before.
				if(Int32.TryParse(child.Value, out num23))
				{
					Credential = num23;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Credential");	
				return;	
			}
			#endregion	
	
			#region Element: CryptographicProvider
			if (child.Name == XName.Get("CryptographicProvider", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num24;
				if(Int32.TryParse(child.Value, out num24))
				{
					CryptographicProvider = num24;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("CryptographicProvider");	
				return;	
			}
			#endregion	
	
			#region Element: DatabaseAuditSpecification
			// DatabaseAuditSpecification and ServerAuditSpecification are matched separately. A
			// server-level element never updates the database-level counter.
			if (child.Name == XName.Get("DatabaseAuditSpecification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num25;
				if(Int32.TryParse(child.Value, out num25))
				{
					DatabaseAuditSpecification = num25;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DatabaseAuditSpecification");	
				return;	
			}
			#endregion	
	
			#region Element: DatabaseDdlTrigger
			// DatabaseDdlTrigger and ServerDdlTrigger are two distinct names. Each has its own
			// branch and its own counter.
			if (child.Name == XName.Get("DatabaseDdlTrigger", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num26;
				if(Int32.TryParse(child.Value, out num26))
				{
					DatabaseDdlTrigger = num26;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DatabaseDdlTrigger");	
				return;	
			}
			#endregion	
	
			#region Element: DatabaseEncryptionKey
			if (child.Name == XName.Get("DatabaseEncryptionKey", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num27;
				if(Int32.TryParse(child.Value, out num27))
				{
					DatabaseEncryptionKey = num27;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DatabaseEncryptionKey");	
				return;	
			}
			#endregion	
	
			#region Element: DatabaseEventNotification
			// Three event-notification counters exist: database, queue and server. Each is reached
			// only by its exact element name.
			if (child.Name == XName.Get("DatabaseEventNotification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num28;
				if(Int32.TryParse(child.Value, out num28))
				{
					DatabaseEventNotification = num28;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DatabaseEventNotification");	
				return;	
			}
			#endregion	
	
			#region Element: DatabaseOptions
			// "DatabaseOptions" fills DatabaseOption and is tagged with the singular name.
			// Renaming either side must keep the element string, the property and the tag in step.
			if (child.Name == XName.Get("DatabaseOptions", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// Only the plural spelling is recognized. A <DatabaseOption> element matches
				// nothing in the chain and is passed to base.ParseChild instead.
				int num29;
				if(Int32.TryParse(child.Value, out num29))
				{
					// For example, <DatabaseOptions>5</DatabaseOptions> sets DatabaseOption to 5
					// and tags the element "DatabaseOption".
					DatabaseOption = num29;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DatabaseOption");	
				return;	
			}
			#endregion	
	
			#region Element: DataCompressionOption
			if (child.Name == XName.Get("DataCompressionOption", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num30;
				if(Int32.TryParse(child.Value, out num30))
				{
					DataCompressionOption = num30;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DataCompressionOption");	
				return;	
			}
			#endregion	
	
			#region Element: Default
			// Default is matched only as a whole name. DefaultConstraint and
			// TableTypeDefaultConstraint, though they start with the same letters, go to their own
			// branches.
			if (child.Name == XName.Get("Default", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num31;
				if(Int32.TryParse(child.Value, out num31))
				{
					// The Default counter is an ordinary property name. Only the lowercase default
					// is a C# keyword, so no escaping is needed.
					Default = num31;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Default");	
				return;	
			}
			#endregion	
	
			#region Element: DefaultConstraint
			if (child.Name == XName.Get("DefaultConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// A value with a thousands separator fails regardless of culture, since the
				// default style does not allow group separators. DefaultConstraint then keeps its
				// earlier value.
				int num32;
				if(Int32.TryParse(child.Value, out num32))
				{
					DefaultConstraint = num32;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DefaultConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: DmlTrigger
			if (child.Name == XName.Get("DmlTrigger", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num33;
				if(Int32.TryParse(child.Value, out num33))
				{
					DmlTrigger = num33;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DmlTrigger");	
				return;	
			}
			#endregion	
	
			#region Element: DynamicColumnSource
			if (child.Name == XName.Get("DynamicColumnSource", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num34;
				if(Int32.TryParse(child.Value, out num34))
				{
					DynamicColumnSource = num34;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("DynamicColumnSource");	
				return;	
			}
			#endregion	
	
			#region Element: Endpoint
			// Endpoint follows the common pattern. A parsable value sets the counter, and the
			// element is tagged and consumed either way.
			if (child.Name == XName.Get("Endpoint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num35;
				if(Int32.TryParse(child.Value, out num35))
				{
					Endpoint = num35;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Endpoint");	
				return;	
			}
			#endregion	
	
			#region Element: ErrorMessage
			if (child.Name == XName.Get("ErrorMessage", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// ErrorMessage holds a number like every other counter. Message-like text fails
				// the parse and leaves it unchanged.
				int num36;
				if(Int32.TryParse(child.Value, out num36))
				{
					ErrorMessage = num36;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ErrorMessage");	
				return;	
			}
			#endregion	
	
			#region Element: EventSession
			// EventSession, EventSessionAction, EventSessionDefinitions, EventSessionSetting and
			// EventSessionTarget are separate names. Only one of them, EventSessionDefinitions, is
			// plural.
			if (child.Name == XName.Get("EventSession", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num37;
				if(Int32.TryParse(child.Value, out num37))
				{
					EventSession = num37;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("EventSession");	
				return;	
			}
			#endregion	
	
			#region Element: EventSessionAction
			if (child.Name == XName.Get("EventSessionAction", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num38;
				if(Int32.TryParse(child.Value, out num38))
				{
					EventSessionAction = num38;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("EventSessionAction");	
				return;	
			}
			#endregion	
	
			#region Element: EventSessionDefinitions
			// "EventSessionDefinitions" fills EventSessionDefinition and is tagged with the
			// singular name.
			if (child.Name == XName.Get("EventSessionDefinitions", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// As a worked case, <EventSessionDefinitions>2</EventSessionDefinitions> sets
				// EventSessionDefinition to 2. A singular <EventSessionDefinition> element would
				// fall through to the base class.
				int num39;
				if(Int32.TryParse(child.Value, out num39))
				{
					EventSessionDefinition = num39;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("EventSessionDefinition");	
				return;	
			}
			#endregion	
	
			#region Element: EventSessionSetting
			if (child.Name == XName.Get("EventSessionSetting", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num40;
				if(Int32.TryParse(child.Value, out num40))
				{
					EventSessionSetting = num40;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("EventSessionSetting");	
				return;	
			}
			#endregion	
	
			#region Element: EventSessionTarget
			if (child.Name == XName.Get("EventSessionTarget", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num41;
				if(Int32.TryParse(child.Value, out num41))
				{
					EventSessionTarget = num41;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("EventSessionTarget");	
				return;	
			}
			#endregion	
	
			#region Element: ExtendedProcedure
			if (child.Name == XName.Get("ExtendedProcedure", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num42;
				if(Int32.TryParse(child.Value, out num42))
				{
					ExtendedProcedure = num42;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ExtendedProcedure");	
				return;	
			}
			#endregion	
	
			#region Element: ExtendedProperty
			if (child.Name == XName.Get("ExtendedProperty", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num43;
				if(Int32.TryParse(child.Value, out num43))
				{
					ExtendedProperty = num43;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ExtendedProperty");	
				return;	
			}
			#endregion	
	
			#region Element: File
			// The element File is matched exactly. FileTable and Filegroup below are different
			// local names and never reach this branch.
			if (child.Name == XName.Get("File", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num44;
				if(Int32.TryParse(child.Value, out num44))
				{
					// Inside this class the name File binds to the counter property, not to
					// System.IO.File imported at the top. Any code in this partial class that
					// needs the file API must qualify it fully.
					File = num44;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("File");	
				return;	
			}
			#endregion	
	
			#region Element: Filegroup
			// Capitalization matters here. Filegroup is recognized only with a lower-case g, so an
			// element spelled FileGroup falls through to the base parser.
			if (child.Name == XName.Get("Filegroup", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num45;
				if(Int32.TryParse(child.Value, out num45))
				{
					Filegroup = num45;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Filegroup");	
				return;	
			}
			#endregion	
	
			#region Element: FileTable
			// FileTable is recognized only with a capital T. Any other casing reaches
			// base.ParseChild.
			if (child.Name == XName.Get("FileTable", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num46;
				if(Int32.TryParse(child.Value, out num46))
				{
					FileTable = num46;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("FileTable");	
				return;	
			}
			#endregion	
	
			#region Element: ForeignKeyConstraint
			// ForeignKeyConstraint, PrimaryKeyConstraint and UniqueConstraint each have their own
			// branch. Each also has a table-type twin with a separate counter.
			if (child.Name == XName.Get("ForeignKeyConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num47;
				if(Int32.TryParse(child.Value, out num47))
				{
					ForeignKeyConstraint = num47;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ForeignKeyConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: FullTextCatalog
			// The FullText family (catalog, index and stop list) uses three distinct names. Each
			// fills only its own counter.
			if (child.Name == XName.Get("FullTextCatalog", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num48;
				if(Int32.TryParse(child.Value, out num48))
				{
					FullTextCatalog = num48;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("FullTextCatalog");	
				return;	
			}
			#endregion	
	
			#region Element: FullTextIndex
			if (child.Name == XName.Get("FullTextIndex", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num49;
				if(Int32.TryParse(child.Value, out num49))
				{
					FullTextIndex = num49;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("FullTextIndex");	
				return;	
			}
			#endregion	
	
			#region Element: FullTextStopList
			if (child.Name == XName.Get("FullTextStopList", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num50;
				if(Int32.TryParse(child.Value, out num50))
				{
					FullTextStopList = num50;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("FullTextStopList");	
				return;	
			}
			#endregion	
	
			#region Element: Index
			// Index is matched only as the bare name. ColumnStoreIndex, FullTextIndex,
			// SpatialIndex and XmlIndex each go to their own branches and never add to this
			// counter.
			if (child.Name == XName.Get("Index", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num51;
				if(Int32.TryParse(child.Value, out num51))
				{
					// For example, <Index>11</Index> sets Index to 11. A second <Index>4</Index>
					// later in the same parent would replace it with 4, not add to it.
					Index = num51;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Index");	
				return;	
			}
			#endregion	
	
			#region Element: InlineTableValuedFunction
			if (child.Name == XName.Get("InlineTableValuedFunction", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num52;
				if(Int32.TryParse(child.Value, out num52))
				{
					InlineTableValuedFunction = num52;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("InlineTableValuedFunction");	
				return;	
			}
			#endregion	
	
			#region Element: LinkedServer
			// LinkedServer and LinkedServerLogin are separate names, and Login further down is a
			// third. None of them updates another's counter.
			if (child.Name == XName.Get("LinkedServer", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num53;
				if(Int32.TryParse(child.Value, out num53))
				{
					LinkedServer = num53;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("LinkedServer");	
				return;	
			}
			#endregion	
	
			#region Element: LinkedServerLogin
			if (child.Name == XName.Get("LinkedServerLogin", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num54;
				if(Int32.TryParse(child.Value, out num54))
				{
					LinkedServerLogin = num54;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("LinkedServerLogin");	
				return;	
			}
			#endregion	
	
			#region Element: Login
			// Login is matched only as the whole name, so a LinkedServerLogin element never
			// reaches this branch.
			if (child.Name == XName.Get("Login", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num55;
				if(Int32.TryParse(child.Value, out num55))
				{
					Login = num55;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Login");	
				return;	
			}
			#endregion	
	
			#region Element: MasterKey
			if (child.Name == XName.Get("MasterKey", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num56;
				if(Int32.TryParse(child.Value, out num56))
				{
					MasterKey = num56;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("MasterKey");	
				return;	
			}
			#endregion	
	
			#region Element: MessageType
			// MessageType follows the common pattern: parse, assign on success, then tag and
			// return.
			if (child.Name == XName.Get("MessageType", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num57;
				if(Int32.TryParse(child.Value, out num57))
				{
					MessageType = num57;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("MessageType");	
				return;	
			}
			#endregion	
	
			#region Element: MultiStatementTableValuedFunction
			// MultiStatementTableValuedFunction and InlineTableValuedFunction are counted
			// separately. Their names share only a suffix, which the exact comparison ignores.
			if (child.Name == XName.Get("MultiStatementTableValuedFunction", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num58;
				if(Int32.TryParse(child.Value, out num58))
				{
					MultiStatementTableValuedFunction = num58;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("MultiStatementTableValuedFunction");	
				return;	
			}
			#endregion	
	
			#region Element: PartitionFunction
			// PartitionFunction, PartitionScheme and PartitionValue are three independent counters
			// with three exact names.
			if (child.Name == XName.Get("PartitionFunction", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num59;
				if(Int32.TryParse(child.Value, out num59))
				{
					PartitionFunction = num59;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("PartitionFunction");	
				return;	
			}
			#endregion	
	
			#region Element: PartitionScheme
			if (child.Name == XName.Get("PartitionScheme", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num60;
				if(Int32.TryParse(child.Value, out num60))
				{
					PartitionScheme = num60;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("PartitionScheme");	
				return;	
			}
			#endregion	
	
			#region Element: PartitionValue
			if (child.Name == XName.Get("PartitionValue", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num61;
				if(Int32.TryParse(child.Value, out num61))
				{
					PartitionValue = num61;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("PartitionValue");	
				return;	
			}
			#endregion	
	
			#region Element: PermissionStatement
			if (child.Name == XName.Get("PermissionStatement", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num62;
				if(Int32.TryParse(child.Value, out num62))
				{
					PermissionStatement = num62;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("PermissionStatement");	
				return;	
			}
			#endregion	
	
			#region Element: PrimaryKeyConstraint
			if (child.Name == XName.Get("PrimaryKeyConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num63;
				if(Int32.TryParse(child.Value, out num63))
				{
					PrimaryKeyConstraint = num63;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("PrimaryKeyConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: Procedure
			// Procedure is distinct from ExtendedProcedure. The exact comparison keeps the two
			// counts apart.
			if (child.Name == XName.Get("Procedure", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num64;
				if(Int32.TryParse(child.Value, out num64))
				{
					Procedure = num64;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Procedure");	
				return;	
			}
			#endregion	
	
			#region Element: Queue
			// Queue and QueueEventNotification are separate elements. Only a bare Queue element
			// changes this counter.
			if (child.Name == XName.Get("Queue", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num65;
				if(Int32.TryParse(child.Value, out num65))
				{
					Queue = num65;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Queue");	
				return;	
			}
			#endregion	
	
			#region Element: QueueEventNotification
			if (child.Name == XName.Get("QueueEventNotification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num66;
				if(Int32.TryParse(child.Value, out num66))
				{
					QueueEventNotification = num66;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("QueueEventNotification");	
				return;	
			}
			#endregion	
	
			#region Element: RemoteServiceBinding
			if (child.Name == XName.Get("RemoteServiceBinding", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num67;
				if(Int32.TryParse(child.Value, out num67))
				{
					RemoteServiceBinding = num67;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("RemoteServiceBinding");	
				return;	
			}
			#endregion	
	
			#region Element: ResourceGovernor
			// ResourceGovernor, ResourcePool and WorkloadGroup each have their own branch and
			// counter.
			if (child.Name == XName.Get("ResourceGovernor", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num68;
				if(Int32.TryParse(child.Value, out num68))
				{
					ResourceGovernor = num68;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ResourceGovernor");	
				return;	
			}
			#endregion	
	
			#region Element: ResourcePool
			if (child.Name == XName.Get("ResourcePool", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num69;
				if(Int32.TryParse(child.Value, out num69))
				{
					ResourcePool = num69;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ResourcePool");	
				return;	
			}
			#endregion	
	
			#region Element: Role
			// Role is matched only as the whole name. ApplicationRole, RoleMembership,
			// BuiltInServerRoles and UserDefinedServerRole are all routed elsewhere.
			if (child.Name == XName.Get("Role", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num70;
				if(Int32.TryParse(child.Value, out num70))
				{
					Role = num70;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Role");	
				return;	
			}
			#endregion	
	
			#region Element: RoleMembership
			// RoleMembership and ServerRoleMembership are separate counters. A server-level
			// membership element never lands here.
			if (child.Name == XName.Get("RoleMembership", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num71;
				if(Int32.TryParse(child.Value, out num71))
				{
					RoleMembership = num71;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("RoleMembership");	
				return;	
			}
			#endregion	
	
			#region Element: Route
			if (child.Name == XName.Get("Route", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num72;
				if(Int32.TryParse(child.Value, out num72))
				{
					Route = num72;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Route");	
				return;	
			}
			#endregion	
	
			#region Element: Rule
			// Rule follows the common pattern. A parsable value sets Rule, and the element is
			// consumed either way.
			if (child.Name == XName.Get("Rule", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num73;
				if(Int32.TryParse(child.Value, out num73))
				{
					Rule = num73;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Rule");	
				return;	
			}
			#endregion	
	
			#region Element: ScalarFunction
			// ScalarFunction is one of several function counters. Each one is reached only through
			// its own exact element name.
			if (child.Name == XName.Get("ScalarFunction", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num74;
				if(Int32.TryParse(child.Value, out num74))
				{
					ScalarFunction = num74;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ScalarFunction");	
				return;	
			}
			#endregion	
	
			#region Element: Schema
			// Schema is matched only as the bare name. XmlSchemaCollection further down is a
			// different element.
			if (child.Name == XName.Get("Schema", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num75;
				if(Int32.TryParse(child.Value, out num75))
				{
					Schema = num75;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Schema");	
				return;	
			}
			#endregion	
	
			#region Element: Script
			// Script and ScriptFunctionImplementation are separate names, and only the first
			// reaches this branch.
			if (child.Name == XName.Get("Script", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num76;
				if(Int32.TryParse(child.Value, out num76))
				{
					Script = num76;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Script");	
				return;	
			}
			#endregion	
	
			#region Element: ScriptFunctionImplementation
			if (child.Name == XName.Get("ScriptFunctionImplementation", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num77;
				if(Int32.TryParse(child.Value, out num77))
				{
					ScriptFunctionImplementation = num77;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ScriptFunctionImplementation");	
				return;	
			}
			#endregion	
	
			#region Element: SearchProperty
			// SearchProperty and SearchPropertyList are distinct names. A SearchPropertyList
			// element passes this test by and is handled by the next branch.
			if (child.Name == XName.Get("SearchProperty", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num78;
				if(Int32.TryParse(child.Value, out num78))
				{
					SearchProperty = num78;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SearchProperty");	
				return;	
			}
			#endregion	
	
			#region Element: SearchPropertyList
			if (child.Name == XName.Get("SearchPropertyList", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num79;
				if(Int32.TryParse(child.Value, out num79))
				{
					SearchPropertyList = num79;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SearchPropertyList");	
				return;	
			}
			#endregion	
	
			#region Element: Sequence
			// Sequence follows the common pattern. For example, <Sequence>1</Sequence> sets
			// Sequence to 1.
			if (child.Name == XName.Get("Sequence", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num80;
				if(Int32.TryParse(child.Value, out num80))
				{
					Sequence = num80;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Sequence");	
				return;	
			}
			#endregion	
	
			#region Element: ServerAudit
			// ServerAudit and ServerAuditSpecification are separate counters. The shorter name
			// never matches the longer element.
			if (child.Name == XName.Get("ServerAudit", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num81;
				if(Int32.TryParse(child.Value, out num81))
				{
					ServerAudit = num81;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ServerAudit");	
				return;	
			}
			#endregion	
	
			#region Element: ServerAuditSpecification
			if (child.Name == XName.Get("ServerAuditSpecification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num82;
				if(Int32.TryParse(child.Value, out num82))
				{
					ServerAuditSpecification = num82;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ServerAuditSpecification");	
				return;	
			}
			#endregion	
	
			#region Element: ServerDdlTrigger
			if (child.Name == XName.Get("ServerDdlTrigger", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num83;
				if(Int32.TryParse(child.Value, out num83))
				{
					ServerDdlTrigger = num83;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ServerDdlTrigger");	
				return;	
			}
			#endregion	
	
			#region Element: ServerEventNotification
			if (child.Name == XName.Get("ServerEventNotification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num84;
				if(Int32.TryParse(child.Value, out num84))
				{
					ServerEventNotification = num84;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ServerEventNotification");	
				return;	
			}
			#endregion	
	
			#region Element: ServerOptions
			// "ServerOptions" fills ServerOption and is tagged with the singular name. Like the
			// other plural elements, it is only recognized under this exact plural spelling.
			if (child.Name == XName.Get("ServerOptions", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num85;
				if(Int32.TryParse(child.Value, out num85))
				{
					ServerOption = num85;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ServerOption");	
				return;	
			}
			#endregion	
	
			#region Element: ServerRoleMembership
			if (child.Name == XName.Get("ServerRoleMembership", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num86;
				if(Int32.TryParse(child.Value, out num86))
				{
					ServerRoleMembership = num86;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("ServerRoleMembership");	
				return;	
			}
			#endregion	
	
			#region Element: Service
			// Service and RemoteServiceBinding are counted separately, each through its own exact
			// name.
			if (child.Name == XName.Get("Service", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num87;
				if(Int32.TryParse(child.Value, out num87))
				{
					Service = num87;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Service");	
				return;	
			}
			#endregion	
	
			#region Element: Signature
			// Signature and SignatureEncryptionMechanism are distinct elements, and only the exact
			// name Signature reaches here.
			if (child.Name == XName.Get("Signature", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num88;
				if(Int32.TryParse(child.Value, out num88))
				{
					Signature = num88;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Signature");	
				return;	
			}
			#endregion	
	
			#region Element: SignatureEncryptionMechanism
			if (child.Name == XName.Get("SignatureEncryptionMechanism", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num89;
				if(Int32.TryParse(child.Value, out num89))
				{
					SignatureEncryptionMechanism = num89;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SignatureEncryptionMechanism");	
				return;	
			}
			#endregion	
	
			#region Element: SimpleColumn
			// SimpleColumn and TableTypeSimpleColumn fill different counters, so the two element
			// kinds never mix.
			if (child.Name == XName.Get("SimpleColumn", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num90;
				if(Int32.TryParse(child.Value, out num90))
				{
					SimpleColumn = num90;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SimpleColumn");	
				return;	
			}
			#endregion	
	
			#region Element: SoapMethodSpecification
			if (child.Name == XName.Get("SoapMethodSpecification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num91;
				if(Int32.TryParse(child.Value, out num91))
				{
					SoapMethodSpecification = num91;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SoapMethodSpecification");	
				return;	
			}
			#endregion	
	
			#region Element: SpatialIndex
			if (child.Name == XName.Get("SpatialIndex", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num92;
				if(Int32.TryParse(child.Value, out num92))
				{
					SpatialIndex = num92;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SpatialIndex");	
				return;	
			}
			#endregion	
	
			#region Element: Statistic
			// Statistic is recognized only in this singular form. A <Statistics> element matches
			// no branch and is handed to the base class.
			if (child.Name == XName.Get("Statistic", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num93;
				if(Int32.TryParse(child.Value, out num93))
				{
					Statistic = num93;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Statistic");	
				return;	
			}
			#endregion	
	
			#region Element: SubroutineParameter
			// SubroutineParameter and ClrMethodParameter are independent counters with different
			// names.
			if (child.Name == XName.Get("SubroutineParameter", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num94;
				if(Int32.TryParse(child.Value, out num94))
				{
					SubroutineParameter = num94;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SubroutineParameter");	
				return;	
			}
			#endregion	
	
			#region Element: SymmetricKey
			// Unlike AsymmetricKeys, this element name is singular. <SymmetricKeys> matches
			// nothing here and goes to base.ParseChild.
			if (child.Name == XName.Get("SymmetricKey", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num95;
				if(Int32.TryParse(child.Value, out num95))
				{
					SymmetricKey = num95;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SymmetricKey");	
				return;	
			}
			#endregion	
	
			#region Element: SymmetricKeyEncryptionPassword
			// SymmetricKeyEncryptionPassword holds only a count here. Its text must parse as an
			// int, or the counter is left as it was.
			if (child.Name == XName.Get("SymmetricKeyEncryptionPassword", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num96;
				if(Int32.TryParse(child.Value, out num96))
				{
					SymmetricKeyEncryptionPassword = num96;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("SymmetricKeyEncryptionPassword");	
				return;	
			}
			#endregion	
	
			#region Element: Synonym
			// Synonym follows the common pattern: the counter is set on a successful parse, and
			// the element is tagged either way.
			if (child.Name == XName.Get("Synonym", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num97;
				if(Int32.TryParse(child.Value, out num97))
				{
					Synonym = num97;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Synonym");	
				return;	
			}
			#endregion	
	
			#region Element: Table
			// Table is one of several counters whose element name, property name and tag all share
			// one spelling. For these, the string annotation equals the element's local name.
			if (child.Name == XName.Get("Table", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num98;
				if(Int32.TryParse(child.Value, out num98))
				{
					Table = num98;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("Table");	
				return;	
			}
			#endregion	
	
			#region Element: TableType
			// TableType is matched whole. Every TableType-prefixed name below is a separate
			// element with its own counter.
			if (child.Name == XName.Get("TableType", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num99;
				if(Int32.TryParse(child.Value, out num99))
				{
					TableType = num99;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableType");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypeCheckConstraint
			// The TableType constraint counters (check, default, primary key and unique) are
			// separate from their plain-table counterparts above.
			if (child.Name == XName.Get("TableTypeCheckConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num100;
				if(Int32.TryParse(child.Value, out num100))
				{
					TableTypeCheckConstraint = num100;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypeCheckConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypeComputedColumn
			if (child.Name == XName.Get("TableTypeComputedColumn", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num101;
				if(Int32.TryParse(child.Value, out num101))
				{
					TableTypeComputedColumn = num101;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypeComputedColumn");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypeDefaultConstraint
			if (child.Name == XName.Get("TableTypeDefaultConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num102;
				if(Int32.TryParse(child.Value, out num102))
				{
					TableTypeDefaultConstraint = num102;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypeDefaultConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypeIndexedColumnSpecification
			// TableTypeIndexedColumnSpecification has no plain-table counterpart in this list. It
			// is matched only by this exact name.
			if (child.Name == XName.Get("TableTypeIndexedColumnSpecification", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num103;
				if(Int32.TryParse(child.Value, out num103))
				{
					TableTypeIndexedColumnSpecification = num103;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypeIndexedColumnSpecification");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypePrimaryKeyConstraint
			if (child.Name == XName.Get("TableTypePrimaryKeyConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num104;
				if(Int32.TryParse(child.Value, out num104))
				{
					TableTypePrimaryKeyConstraint = num104;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypePrimaryKeyConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypeSimpleColumn
			if (child.Name == XName.Get("TableTypeSimpleColumn", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num105;
				if(Int32.TryParse(child.Value, out num105))
				{
					TableTypeSimpleColumn = num105;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypeSimpleColumn");	
				return;	
			}
			#endregion	
	
			#region Element: TableTypeUniqueConstraint
			if (child.Name == XName.Get("TableTypeUniqueConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num106;
				if(Int32.TryParse(child.Value, out num106))
				{
					TableTypeUniqueConstraint = num106;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("TableTypeUniqueConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: UniqueConstraint
			if (child.Name == XName.Get("UniqueConstraint", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num107;
				if(Int32.TryParse(child.Value, out num107))
				{
					UniqueConstraint = num107;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("UniqueConstraint");	
				return;	
			}
			#endregion	
	
			#region Element: User
			// User is matched only as the whole name. UserDefinedDataType, UserDefinedServerRole
			// and UserDefinedType each have their own branch.
			if (child.Name == XName.Get("User", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num108;
				if(Int32.TryParse(child.Value, out num108))
				{
					User = num108;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("User");	
				return;	
			}
			#endregion	
	
			#region Element: UserDefinedDataType
			// UserDefinedDataType and UserDefinedType are two counters. The longer name never
			// satisfies the shorter test, and the shorter never satisfies the longer.
			if (child.Name == XName.Get("UserDefinedDataType", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num109;
				if(Int32.TryParse(child.Value, out num109))
				{
					UserDefinedDataType = num109;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("UserDefinedDataType");	
				return;	
			}
			#endregion	
	
			#region Element: UserDefinedServerRole
			if (child.Name == XName.Get("UserDefinedServerRole", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num110;
				if(Int32.TryParse(child.Value, out num110))
				{
					UserDefinedServerRole = num110;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("UserDefinedServerRole");	
				return;	
			}
			#endregion	
	
			#region Element: UserDefinedType
			if (child.Name == XName.Get("UserDefinedType", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num111;
				if(Int32.TryParse(child.Value, out num111))
				{
					UserDefinedType = num111;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("UserDefinedType");	
				return;	
			}
			#endregion	
	
			#region Element: View
			// View follows the common pattern. For example, <View>15</View> sets View to 15 and
			// tags the element "View".
			if (child.Name == XName.Get("View", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num112;
				if(Int32.TryParse(child.Value, out num112))
				{
					View = num112;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("View");	
				return;	
			}
			#endregion	
	
			#region Element: WorkloadGroup
			// WorkloadGroup is the last Resource Governor-related counter. It is filled only by
			// this exact element.
			if (child.Name == XName.Get("WorkloadGroup", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num113;
				if(Int32.TryParse(child.Value, out num113))
				{
					WorkloadGroup = num113;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("WorkloadGroup");	
				return;	
			}
			#endregion	
	
			#region Element: XmlIndex
			// XmlIndex follows the same rule as every other branch. A parse failure leaves the
			// counter unchanged, and the element is still tagged and kept from the base parser.
			if (child.Name == XName.Get("XmlIndex", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				// Each branch reuses the same three steps: a fresh local, a conditional
				// assignment, and the tagging that always follows.
				int num114;
				if(Int32.TryParse(child.Value, out num114))
				{
					XmlIndex = num114;
				}
	
				child.AddAnnotation(this);
				child.AddAnnotation("XmlIndex");	
				return;	
			}
			#endregion	
	
			#region Element: XmlSchemaCollection
			if (child.Name == XName.Get("XmlSchemaCollection", context.LanguageSettings.DefaultXmlNamespace))
			{
	
				int num115;
				if(Int32.TryParse(child.Value, out num115))
				{
					// Inside this class XmlSchemaCollection binds to the counter property, not to
					// the System.Xml.Schema type of the same name imported at the top. Use the
					// full type name if the type is ever needed here.
					XmlSchemaCollection = num115;
				}
	
				// This is the last recognized name. After this branch, every unmatched child falls
				// through to the base class.
				child.AddAnnotation(this);
				child.AddAnnotation("XmlSchemaCollection");	
				return;	
			}
			#endregion	
			// Only children that matched none of the names above reach this call. That includes
			// recognized local names in a different namespace. What happens to them is decided by
			// the base class, not by this method.
			base.ParseChild(child, context);
		}
        #endregion
    }
}
#pragma warning restore 108, 114
