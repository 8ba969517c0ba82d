/*
 * Holds the control-flow object model that the importer reads from DTS package XML: executables,
 * containers, event handlers, variables, parameters, connection managers, precedence constraints
 * and logging options. The DtsObject types fill themselves in an overridden Read that calls
 * base.Read first and then reads child elements through ReadItems, replacing the empty lists they
 * were built with. Containers pick each child's type with CreateChild, so nested sequences and
 * loops recurse to any depth. Typed values come through VariableValue.Read and DtsProperty.Read,
 * which both turn a numeric DTS:DataType into an SsisVariableDataType with FromVarType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.SsisEmitter.Model.ControlFlow
{
    /// <summary>A DTS:Executable: a task, or (as <see cref="Container"/>) a container, loop or package.</summary>
    public class Executable : DtsObject, IExecutable
    {
        public Executable(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        /// <summary>
        /// Falls back from the ExecutableType property to CreationName and then to the empty
        /// string, so callers never get null. A property that is present but has a null Value also
        /// falls through to the next one.
        /// </summary>
        public string ExecutableType
        {
            get { return GetPropertyByName("ExecutableType")?.Value ?? GetPropertyByName("CreationName")?.Value ?? string.Empty; }
        }

        /// <summary>
        /// Starts empty, so an executable that was never read exposes an empty list rather than
        /// null; Read replaces the list.
        /// </summary>
        public IList<IVariable> Variables { get; private set; } = new List<IVariable>();

        public IList<IEventHandler> EventHandlers { get; private set; } = new List<IEventHandler>();

        public LoggingOptions LoggingOptions { get; private set; }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // Each Variable and EventHandler is created with this executable as its parent and the
            // same Context. EventHandler is a Container, so each handler reads its own executables
            // and constraints.
            Variables = ReadItems(element, "Variable", i => new Variable(this, Context)).Cast<IVariable>().ToList();
            EventHandlers = ReadItems(element, "EventHandler", i => new EventHandler(this, Context)).Cast<IEventHandler>().ToList();
            var loggingOptions = element.Element(Dts + "LoggingOptions");
            if (loggingOptions != null)
            {
                LoggingOptions = new LoggingOptions(this, Context);
                // LoggingOptions.Read is protected, so ParseFrom is the entry point that reads it
                // and then its selected log providers.
                LoggingOptions.ParseFrom(loggingOptions);
            }
        }

        /// <summary>A DTS:Executable element as its object: a container for the STOCK: types (sequence, loops), else a task.</summary>
        internal Executable CreateChild(XElement element)
        {
            // Reads the attribute from the raw element, because the child object does not exist
            // yet; a missing attribute becomes the empty string and yields a plain Executable.
            var type = (string)element.Attribute(Dts + "ExecutableType") ?? string.Empty;
            // The prefix test ignores case: "STOCK:SEQUENCE" or "stock:forloop" gives a Container,
            // while "Microsoft.ExecuteSQLTask" or "" gives an Executable.
            return type.StartsWith("STOCK:", StringComparison.OrdinalIgnoreCase) ? new Container(this, Context) : new Executable(this, Context);
        }
    }

    /// <summary>An executable holding executables and the precedence constraints between them (sequence, loops, event handlers, the package).</summary>
    public class Container : Executable, IContainer
    {
        public Container(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public IList<IExecutable> Executables { get; private set; } = new List<IExecutable>();

        public IList<PrecedenceConstraint> PrecedenceConstraints { get; private set; } = new List<PrecedenceConstraint>();

        public Executable ForEachEnumerator { get; private set; }

        public IList<ForEachVariableMapping> ForEachVariableMappings { get; private set; } = new List<ForEachVariableMapping>();

        protected override void Read(XElement element)
        {
            base.Read(element);
            // CreateChild is the factory here, so each child executable is typed by its own
            // element, and nested containers read their children in turn.
            Executables = ReadItems(element, "Executable", CreateChild).Cast<IExecutable>().ToList();
            PrecedenceConstraints = ReadItems(element, "PrecedenceConstraint", i => new PrecedenceConstraint(this, Context));
            // Only the first DTS:ForEachEnumerator is kept, read as a plain Executable; the
            // property is null when there is none.
            ForEachEnumerator = ReadItems(element, "ForEachEnumerator", i => new Executable(this, Context)).FirstOrDefault();
            ForEachVariableMappings = ReadItems(element, "ForEachVariableMapping", i => new ForEachVariableMapping(this, Context));
        }
    }

    public class EventHandler : Container, IEventHandler
    {
        public EventHandler(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }
    }

    public class ConnectionManager : DtsObject, IConnectionManager
    {
        public ConnectionManager(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        /// <summary>A connection manager of a package or a project (.conmgr), to be read by <see cref="Ixvatro.Flow.FlowFramework.Engine.AstParser"/>.</summary>
        public static IConnectionManager CreateConnectionManager(IFrameworkItem parentItem, IR.Context context)
        {
            return new ConnectionManager(parentItem, context);
        }
    }

    public class Variable : DtsObject, IVariable
    {
        public Variable(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public VariableValue VariableValue { get; private set; }

        protected override void Read(XElement element)
        {
            base.Read(element);
            var value = element.Element(Dts + "VariableValue");
            // A variable without DTS:VariableValue has a null VariableValue, not an empty one.
            VariableValue = value == null ? null : VariableValue.Read(value);
        }
    }

    /// <summary>A package parameter (SSIS 2012 and later); its value is the DTS:Property named ParameterValue.</summary>
    public class PackageParameter : DtsObject
    {
        public PackageParameter(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public VariableValue ParameterValue { get; private set; }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // The value is the first direct DTS:Property child whose DTS:Name is exactly
            // ParameterValue. That property's own DTS:DataType and DTS:IsNull attributes give the
            // type and the nullness through VariableValue.Read.
            var value = element.Elements(Dts + "Property").FirstOrDefault(i => (string)i.Attribute(Dts + "Name") == "ParameterValue");
            ParameterValue = value == null ? null : VariableValue.Read(value);
        }
    }

    public class Configuration : DtsObject
    {
        public Configuration(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }
    }

    public class LogProvider : DtsObject, ILogProvider
    {
        public LogProvider(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }
    }

    public class ForEachVariableMapping : DtsObject
    {
        public ForEachVariableMapping(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }
    }

    public class PrecedenceConstraint : DtsObject, IPrecedenceConstraint
    {
        public PrecedenceConstraint(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public string From
        {
            // Null when the constraint has no From property; To is read the same way.
            get { return GetPropertyByName("From")?.Value; }
        }

        public string To
        {
            get { return GetPropertyByName("To")?.Value; }
        }

        public IList<ExecutableReference> ExecutableReferences { get; private set; } = new List<ExecutableReference>();

        protected override void Read(XElement element)
        {
            base.Read(element);
            ExecutableReferences = element.Elements(Dts + "Executable")
                .Select(i => new ExecutableReference { IDREF = (string)i.Attribute("IDREF"), IsFrom = (string)i.Attribute(Dts + "IsFrom") == "0" ? BimlBoolean.False : BimlBoolean.True })
                .ToList();
        }
    }

    /// <summary>An end of a precedence constraint in the older formats: the DTSID of an executable and whether the constraint starts there.</summary>
    public class ExecutableReference
    {
        public string IDREF { get; set; }

        public BimlBoolean IsFrom { get; set; }
    }

    public class PropertyExpression
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class LoggingOptions : DtsObject
    {
        public LoggingOptions(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public IList<SelectedLogProvider> SelectedLogProviders { get; private set; } = new List<SelectedLogProvider>();

        internal void ParseFrom(XElement element)
        {
            // Reads the common DtsObject data first, then replaces the empty SelectedLogProviders
            // list with the parsed one.
            Read(element);
            SelectedLogProviders = ReadItems(element, "SelectedLogProvider", i => new SelectedLogProvider(this, Context));
        }
    }

    public class SelectedLogProvider : DtsObject
    {
        public SelectedLogProvider(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public string InstanceID
        {
            get { return GetPropertyByName("InstanceID")?.Value; }
        }
    }

    /// <summary>A value with its type: a variable's DTS:VariableValue, or a parameter's ParameterValue property.</summary>
    public class VariableValue
    {
        public SsisVariableDataType DataType { get; set; }

        public DtsValue Value { get; set; }

        internal static VariableValue Read(XElement element)
        {
            var dataType = (string)element.Attribute(DtsObject.Dts + "DataType");
            return new VariableValue
            {
                DataType = dataType == null ? SsisVariableDataType.Empty : FromVarType(int.Parse(dataType, System.Globalization.CultureInfo.InvariantCulture)),
                Value = (string)element.Attribute(DtsObject.Dts + "IsNull") == "true" ? null : new DtsValue { Xml = element.Value },
            };
        }

        /// <summary>A value type as DTS XML writes it (a COM VARTYPE: 3 Int32, 8 String, 11 Boolean, ...).</summary>
        public static SsisVariableDataType FromVarType(int varType)
        {
            // Codes that are not listed, including 0 and 1, map to Empty instead of failing. Both
            // 6 and 14 map to Decimal, so those two cannot be told apart afterwards.
            switch (varType)
            {
                case 2: return SsisVariableDataType.Int16;
                case 3: return SsisVariableDataType.Int32;
                case 4: return SsisVariableDataType.Single;
                case 5: return SsisVariableDataType.Double;
                case 6: return SsisVariableDataType.Decimal;
                case 7: return SsisVariableDataType.DateTime;
                case 8: return SsisVariableDataType.String;
                case 11: return SsisVariableDataType.Boolean;
                case 13: return SsisVariableDataType.Object;
                case 14: return SsisVariableDataType.Decimal;
                case 16: return SsisVariableDataType.SByte;
                case 17: return SsisVariableDataType.Byte;
                case 18: return SsisVariableDataType.Char;
                case 19: return SsisVariableDataType.UInt32;
                case 20: return SsisVariableDataType.Int64;
                case 21: return SsisVariableDataType.UInt64;
                case 135: return SsisVariableDataType.DBTimeStamp;
                default: return SsisVariableDataType.Empty;
            }
        }
    }

    public class DtsValue
    {
        public string Xml { get; set; }
    }

    /// <summary>A DTS property: a DTS: attribute or a DTS:Property element (which may hold properties of its own, as a log event's column filter).</summary>
    public class DtsProperty
    {
        public DtsProperty(IFrameworkItem parentItem)
        {
            ParentItem = parentItem;
            Properties = new List<DtsProperty>();
        }

        public IFrameworkItem ParentItem { get; private set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public SsisVariableDataType DataType { get; set; }

        public string EventName { get; set; }

        public IList<DtsProperty> Properties { get; private set; }

        internal static DtsProperty Read(IFrameworkItem parentItem, XElement element)
        {
            var property = new DtsProperty(parentItem)
            {
                Name = (string)element.Attribute(DtsObject.Dts + "Name"),
                Value = string.Concat(element.Nodes().OfType<XText>().Select(i => i.Value)),
                EventName = (string)element.Attribute(DtsObject.Dts + "EventName"),
            };
            var dataType = (string)element.Attribute(DtsObject.Dts + "DataType");
            // Same rule as VariableValue.Read: a missing attribute gives Empty, and a non-integer
            // attribute throws.
            property.DataType = dataType == null ? SsisVariableDataType.Empty : VariableValue.FromVarType(int.Parse(dataType, CultureInfo.InvariantCulture));
            foreach (var child in element.Elements(DtsObject.Dts + "Property"))
            {
                // Nested properties recurse to any depth and keep the same parent item, not the
                // enclosing property.
                property.Properties.Add(Read(parentItem, child));
            }

            return property;
        }
    }
}
