using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow
{
    /// <summary>An object of a package whose settings are DTS properties (DTS: attributes, or DTS:Property elements in the older format).</summary>
    public interface IPropertyProvider : IFrameworkItem
    {
        IList<DtsProperty> Properties { get; }

        /// <summary>SSIS defaults of properties a package leaves out, as the numbers SSIS stores.</summary>
        IDictionary<string, string> DefaultValues { get; }
    }

    public interface IExecutable : IPropertyProvider
    {
        string Name { get; }

        /// <summary>The task's ProgID, type name or class GUID.</summary>
        string ExecutableType { get; }

        ObjectData ObjectData { get; }

        IList<IVariable> Variables { get; }

        IList<PropertyExpression> Expressions { get; }

        IList<IEventHandler> EventHandlers { get; }

        LoggingOptions LoggingOptions { get; }
    }

    public interface IContainer : IExecutable
    {
        IList<IExecutable> Executables { get; }

        IList<Ixvatro.Biml.SsisEmitter.Model.ControlFlow.PrecedenceConstraint> PrecedenceConstraints { get; }

        Executable ForEachEnumerator { get; }

        IList<ForEachVariableMapping> ForEachVariableMappings { get; }
    }

    public interface IPackage : IContainer
    {
        IList<ConnectionManager> ConnectionManagers { get; }

        IList<Configuration> Configurations { get; }

        IList<LogProvider> LogProviders { get; }

        string DtsxId { get; }

        string PackageFileName { get; set; }

        bool ForceDisableIncrementalChangeTracking { get; set; }
    }

    public interface IEventHandler : IContainer
    {
    }

    public interface IConnectionManager : IPropertyProvider
    {
        string Name { get; }

        ObjectData ObjectData { get; }

        IList<PropertyExpression> Expressions { get; }

        bool ForceDisableIncrementalChangeTracking { get; set; }
    }

    public interface IVariable : IPropertyProvider
    {
        VariableValue VariableValue { get; }
    }

    public interface ILogProvider : IPropertyProvider
    {
    }

    public interface IPrecedenceConstraint : IPropertyProvider
    {
        /// <summary>The refId of the executable the constraint starts at (2012 format).</summary>
        string From { get; }

        string To { get; }

        /// <summary>The executables by DTSID, with IsFrom (older formats).</summary>
        IList<ExecutableReference> ExecutableReferences { get; }
    }
}
