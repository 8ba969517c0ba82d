/*
 * Holds the data flow object model that the importer reads from a pipeline's XML: the pipeline
 * with its buffer settings, its components, their connections, inputs, outputs and columns, and
 * the paths that join one component's output to another's input. Each type's Read calls base.Read
 * first and then reads its own attributes and child lists, replacing the empty collections it
 * started with. ReadItems is given the wrapper element name, the item element name, and a factory
 * that creates each child with the reader as its parent. Children exposes the nested objects, with
 * components before paths and inputs before outputs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;

namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow
{
    /// <summary>The pipeline of a data flow task: its components, the paths between their outputs and inputs, and the task's buffer settings.</summary>
    public class Pipeline : PipelinePropertyProvider
    {
        public Pipeline(Executable executable)
            : base(executable)
        {
        }

        public IList<Component> components { get; private set; } = new List<Component>();

        public IList<Path> paths { get; private set; } = new List<Path>();

        /// <summary>
        /// These defaults hold until Read; 10485760 is 10 × 1024 × 1024 bytes, that is 10 MB.
        /// </summary>
        public int DefaultBufferMaxRows { get; set; } = 10000;

        public int DefaultBufferSize { get; set; } = 10485760;

        public int EngineThreads { get; set; }

        public string BlobTempStoragePath { get; set; }

        public string BufferTempStoragePath { get; set; }

        public bool RunInOptimizedMode { get; set; } = true;

        public bool AutoAdjustBufferSize { get; set; }

        protected override IEnumerable<object> Children
        {
            // All components come before any path.
            get { return components.Cast<object>().Concat(paths); }
        }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // Each reader gets the current value as its fallback argument, and that value is the
            // default set above: 10000 rows, 10485760 bytes, 0 threads, optimized mode on and
            // auto-adjust off.
            DefaultBufferMaxRows = Int(element, "defaultBufferMaxRows", DefaultBufferMaxRows);
            DefaultBufferSize = Int(element, "defaultBufferSize", DefaultBufferSize);
            EngineThreads = Int(element, "engineThreads", EngineThreads);
            // XML attribute names are case-sensitive, so the upper-case BLOBTempStoragePath is
            // matched exactly as written, unlike bufferTempStoragePath; either path is null when
            // its attribute is absent.
            BlobTempStoragePath = (string)element.Attribute("BLOBTempStoragePath");
            BufferTempStoragePath = (string)element.Attribute("bufferTempStoragePath");
            RunInOptimizedMode = Bool(element, "runInOptimizedMode", RunInOptimizedMode);
            AutoAdjustBufferSize = Bool(element, "autoAdjustBufferSize", AutoAdjustBufferSize);
            // Both the wrapper and the item element are named, here components and component, and
            // each component gets the pipeline as its parent.
            components = ReadItems(element, "components", "component", () => new Component(this));
            paths = ReadItems(element, "paths", "path", () => new Path(this));
        }
    }

    public class Component : PipelinePropertyProvider
    {
        public Component(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The class GUID ("{BCEFE59B-...}") or ProgID ("Microsoft.OLEDBSource") of the component.</summary>
        public string ComponentClassId { get; set; }

        public int Version { get; set; }

        public string ContactInfo { get; set; }

        /// <summary>The component's LCID; without one, the machine's (as SSIS runs it).</summary>
        public int LocaleId { get; set; }

        public string ValidateExternalMetadata { get; set; }

        public IList<Connection> connections { get; private set; } = new List<Connection>();

        public IList<Input> inputs { get; private set; } = new List<Input>();

        public Collection<Output> outputs { get; private set; } = new Collection<Output>();

        protected override IEnumerable<object> Children
        {
            // Connections come first, then inputs, then outputs.
            get { return connections.Cast<object>().Concat(inputs).Concat(outputs); }
        }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // Never null after Read: a missing componentClassID becomes the empty string.
            ComponentClassId = (string)element.Attribute("componentClassID") ?? string.Empty;
            Version = Int(element, "version", 0);
            ContactInfo = (string)element.Attribute("contactInfo");
            // The fallback is the LCID of the culture of the thread that runs Read; for example,
            // it is 1033 when that culture is en-US.
            LocaleId = Int(element, "localeId", CultureInfo.CurrentCulture.LCID);
            ValidateExternalMetadata = (string)element.Attribute("validateExternalMetadata");
            connections = ReadItems(element, "connections", "connection", () => new Connection(this));
            inputs = ReadItems(element, "inputs", "input", () => new Input(this));
            // The read list is wrapped in a Collection<Output> to match the declared property
            // type.
            outputs = new Collection<Output>(ReadItems(element, "outputs", "output", () => new Output(this)));
        }
    }

    /// <summary>A component's use of a connection manager.</summary>
    public class Connection : PipelinePropertyProvider
    {
        public Connection(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The connection manager: its DTSID in older formats, its refId (Package.ConnectionManagers[Name]) from 2012 on.</summary>
        public string ConnectionManagerId { get; set; }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // The refId attribute wins when both attributes are present; with neither, the id is
            // null.
            ConnectionManagerId = (string)element.Attribute("connectionManagerRefId") ?? (string)element.Attribute("connectionManagerID");
        }
    }

    /// <summary>What inputs and outputs share: their external columns, error handling and whether they are attached.</summary>
    public abstract class InputOutputBase : PipelinePropertyProvider
    {
        protected InputOutputBase(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        public ExternalMetadataColumns ExternalMetadataColumns { get; private set; } = new ExternalMetadataColumns();

        public bool Dangling { get; set; }

        public bool HasSideEffects { get; set; }

        public string ErrorOrTruncationOperation { get; set; }

        public SsisRowDisposition ErrorRowDisposition { get; set; }

        public SsisRowDisposition TruncationRowDisposition { get; set; }

        protected override IEnumerable<object> Children
        {
            // The ExternalMetadataColumns holder comes first, then each of its columns.
            get { return new object[] { ExternalMetadataColumns }.Concat(ExternalMetadataColumns.Columns); }
        }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // Dangling, HasSideEffects and the disposition settings get false or NotSet as their
            // fallback when the attribute is absent.
            Dangling = Bool(element, "dangling", false);
            HasSideEffects = Bool(element, "hasSideEffects", false);
            ErrorOrTruncationOperation = (string)element.Attribute("errorOrTruncationOperation");
            // The RD_ prefix is passed alongside the attribute name, because dispositions are
            // written with it, as in RD_FailComponent.
            ErrorRowDisposition = Enum(element, "errorRowDisposition", "RD_", SsisRowDisposition.NotSet);
            TruncationRowDisposition = Enum(element, "truncationRowDisposition", "RD_", SsisRowDisposition.NotSet);
            var external = element.Element("externalMetadataColumns");
            // IsUsed is null both when the externalMetadataColumns element is missing and when it
            // has no isUsed attribute; otherwise it is the attribute text as written.
            ExternalMetadataColumns.IsUsed = external == null ? null : (string)external.Attribute("isUsed");
            // Columns are read from the same wrapper and get this input or output as their parent,
            // not the holder object.
            ExternalMetadataColumns.Columns = ReadItems(element, "externalMetadataColumns", "externalMetadataColumn", () => new ExternalMetadataColumn(this));
        }
    }

    public class Input : InputOutputBase
    {
        public Input(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        public IList<InputColumn> inputColumns { get; private set; } = new List<InputColumn>();

        protected override IEnumerable<object> Children
        {
            // Input columns follow the shared external metadata children.
            get { return base.Children.Concat(inputColumns); }
        }

        protected override void Read(XElement element)
        {
            base.Read(element);
            inputColumns = ReadItems(element, "inputColumns", "inputColumn", () => new InputColumn(this));
        }
    }

    public class Output : InputOutputBase
    {
        public Output(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        public bool IsErrorOut { get; set; }

        public bool IsSorted { get; set; }

        public int ExclusionGroup { get; set; }

        /// <summary>The input whose buffer the output shares (its refId, or its ID in older formats); null or "0" for an asynchronous output.</summary>
        public string SynchronousInputId { get; set; }

        public bool DeleteOutputOnPathDetached { get; set; }

        public IList<OutputColumn> outputColumns { get; private set; } = new List<OutputColumn>();

        protected override IEnumerable<object> Children
        {
            get { return base.Children.Concat(outputColumns); }
        }

        protected override void Read(XElement element)
        {
            base.Read(element);
            IsErrorOut = Bool(element, "isErrorOut", false);
            IsSorted = Bool(element, "isSorted", false);
            ExclusionGroup = Int(element, "exclusionGroup", 0);
            // Kept as the raw string, so "0" and null both stay as written, and the reader of this
            // property decides whether the output is synchronous.
            SynchronousInputId = (string)element.Attribute("synchronousInputId");
            DeleteOutputOnPathDetached = Bool(element, "deleteOutputOnPathDetached", false);
            outputColumns = ReadItems(element, "outputColumns", "outputColumn", () => new OutputColumn(this));
        }
    }

    /// <summary>An upstream column a component reads, by its lineage id.</summary>
    public class InputColumn : PipelinePropertyProvider
    {
        public InputColumn(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        public string LineageId { get; set; }

        public SsisUsageType UsageType { get; set; }

        public string ExternalMetadataColumnId { get; set; }

        /// <summary>The name of the upstream column as the package last saw it.</summary>
        public string CachedName { get; set; }

        public string ErrorOrTruncationOperation { get; set; }

        public SsisRowDisposition ErrorRowDisposition { get; set; }

        public SsisRowDisposition TruncationRowDisposition { get; set; }

        protected override void Read(XElement element)
        {
            base.Read(element);
            LineageId = (string)element.Attribute("lineageId");
            CachedName = (string)element.Attribute("cachedName");
            // ReadOnly is the fallback when usageType is absent; the UT_ prefix is passed because
            // usage types are written with it, as in UT_READONLY.
            UsageType = Enum(element, "usageType", "UT_", SsisUsageType.ReadOnly);
            ExternalMetadataColumnId = (string)element.Attribute("externalMetadataColumnId");
            ErrorOrTruncationOperation = (string)element.Attribute("errorOrTruncationOperation");
            ErrorRowDisposition = Enum(element, "errorRowDisposition", "RD_", SsisRowDisposition.NotSet);
            TruncationRowDisposition = Enum(element, "truncationRowDisposition", "RD_", SsisRowDisposition.NotSet);
        }
    }

    /// <summary>A column with a data type: an external (source or destination) column.</summary>
    public class ExternalMetadataColumn : PipelinePropertyProvider
    {
        public ExternalMetadataColumn(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The data type as written (wstr, i4, ...).</summary>
        public string DataType { get; set; }

        public SsisDataType SsisDataType { get; set; }

        public int Length { get; set; }

        public int Precision { get; set; }

        public int Scale { get; set; }

        public int CodePage { get; set; }

        /// <summary>The id other columns name this one by (its RefId).</summary>
        public string EmitRefId
        {
            // Returns the inherited RefId unchanged.
            get { return RefId; }
        }

        protected override void Read(XElement element)
        {
            base.Read(element);
            DataType = (string)element.Attribute("dataType");
            // SsisDataType is derived from the raw text, so both forms stay available; a missing
            // dataType passes null to ParseDataType.
            SsisDataType = ParseDataType(DataType);
            // Length, Precision, Scale and CodePage take 0 as their fallback, so 0 means either
            // that the attribute was absent or that it was written as 0.
            Length = Int(element, "length", 0);
            Precision = Int(element, "precision", 0);
            Scale = Int(element, "scale", 0);
            CodePage = Int(element, "codePage", 0);
        }
    }

    /// <summary>A column a component adds to (or passes through) an output.</summary>
    public class OutputColumn : ExternalMetadataColumn
    {
        public OutputColumn(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        public string LineageId { get; set; }

        public int SortKeyPosition { get; set; }

        public int ComparisonFlags { get; set; }

        /// <summary>1 and 2 mark the ErrorCode and ErrorColumn columns of an error output.</summary>
        public int SpecialFlags { get; set; }

        public string ExternalMetadataColumnId { get; set; }

        public string ErrorOrTruncationOperation { get; set; }

        public SsisRowDisposition ErrorRowDisposition { get; set; }

        public SsisRowDisposition TruncationRowDisposition { get; set; }

        protected override void Read(XElement element)
        {
            // This base.Read is the ExternalMetadataColumn one, so an output column gets its data
            // type, length, precision, scale and code page before its own attributes.
            base.Read(element);
            LineageId = (string)element.Attribute("lineageId");
            SortKeyPosition = Int(element, "sortKeyPosition", 0);
            ComparisonFlags = Int(element, "comparisonFlags", 0);
            SpecialFlags = Int(element, "specialFlags", 0);
            ExternalMetadataColumnId = (string)element.Attribute("externalMetadataColumnId");
            ErrorOrTruncationOperation = (string)element.Attribute("errorOrTruncationOperation");
            ErrorRowDisposition = Enum(element, "errorRowDisposition", "RD_", SsisRowDisposition.NotSet);
            TruncationRowDisposition = Enum(element, "truncationRowDisposition", "RD_", SsisRowDisposition.NotSet);
        }
    }

    public class ExternalMetadataColumns
    {
        /// <summary>The isUsed attribute as written ("True", "False" or null).</summary>
        public string IsUsed { get; set; }

        public IList<ExternalMetadataColumn> Columns { get; set; } = new List<ExternalMetadataColumn>();
    }

    /// <summary>A path from a component's output (StartId) to another's input (EndId), by refId or, in older formats, by ID.</summary>
    public class Path : PipelinePropertyProvider
    {
        public Path(PipelinePropertyProvider parentItem)
            : base(parentItem)
        {
        }

        public string StartId { get; set; }

        public string EndId { get; set; }

        protected override void Read(XElement element)
        {
            base.Read(element);
            // Both ids are kept as written; either one is null when its attribute is missing, and
            // nothing here checks that they name an existing output or input.
            StartId = (string)element.Attribute("startId");
            EndId = (string)element.Attribute("endId");
        }
    }
}
