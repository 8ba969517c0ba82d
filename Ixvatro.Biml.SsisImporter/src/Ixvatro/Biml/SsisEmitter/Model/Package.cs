/*
 * Models an SSIS package read from its XML. Read fills the container part through the base class,
 * then replaces the connection manager, configuration and log provider lists with items read from
 * the same element; the 2012 subclass then adds package parameters. CreatePackage picks the class
 * from the context's SSIS version, so only packages for 2012 and later carry parameters. Every
 * read item is created with this package as its parent and with the package's Context.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Platform;

namespace Ixvatro.Biml.SsisEmitter.Model
{
    /// <summary>A package: the root DTS:Executable of a .dtsx file, with its connection managers, configurations and log providers.</summary>
    public class Package : Container, IPackage
    {
        public Package(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        /// <summary>
        /// Starts as an empty list, so a package that was never read exposes no connection managers
        /// rather than null; Read replaces the whole list.
        /// </summary>
        public IList<ConnectionManager> ConnectionManagers { get; private set; } = new List<ConnectionManager>();

        public IList<Configuration> Configurations { get; private set; } = new List<Configuration>();

        public IList<LogProvider> LogProviders { get; private set; } = new List<LogProvider>();

        public string DtsxId
        {
            // Null when the package has no DTSID property, because the null-conditional stops
            // before Value.
            get { return GetPropertyByName("DTSID")?.Value; }
        }

        public string PackageFileName { get; set; }

        /// <summary>A package for the context's SSIS version, to be read by <see cref="Ixvatro.Flow.FlowFramework.Engine.AstParser"/>: packages of SSIS 2012 and later have parameters.</summary>
        public static IPackage CreatePackage(IFrameworkItem parentItem, IR.Context context)
        {
            // A context below Ssis2012 gets a plain Package, whose Read never looks for
            // PackageParameter elements.
            return context.SsisVersion >= SsisVersion.Ssis2012 ? new Package2012(parentItem, context) : new Package(parentItem, context);
        }

        protected override void Read(XElement element)
        {
            // Base first, so the container part is read before the package's own child lists.
            base.Read(element);
            ConnectionManagers = ReadItems(element, "ConnectionManager", i => new ConnectionManager(this, Context));
            Configurations = ReadItems(element, "Configuration", i => new Configuration(this, Context));
            LogProviders = ReadItems(element, "LogProvider", i => new LogProvider(this, Context));
        }
    }

    public class Package2012 : Package
    {
        public Package2012(IFrameworkItem parentItem, IR.Context context)
            : base(parentItem, context)
        {
        }

        public IList<PackageParameter> PackageParameters { get; private set; } = new List<PackageParameter>();

        protected override void Read(XElement element)
        {
            // Calls the Package read first, so parameters are read after connection managers,
            // configurations and log providers.
            base.Read(element);
            PackageParameters = ReadItems(element, "PackageParameter", i => new PackageParameter(this, Context));
        }
    }
}
