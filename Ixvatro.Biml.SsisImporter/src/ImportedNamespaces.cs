// Namespaces the first commit's files here import that hold nothing they use (or nothing until the
// data-flow part lands); declaring them (empty) lets those using directives stand as they are.
namespace Ixvatro.Biml.Extensions { }
namespace Ixvatro.Biml.SsisEmitter.Model.Connection { }
namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow { }
namespace Ixvatro.Biml.SsisEmitter.Model.Enums { }
namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.Components { }
namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.Data { }
namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.Logging { }
namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.Managed { }
namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.PrecedenceConstraint { }
namespace Ixvatro.Biml.SsisEmitter.Object { }
namespace Ixvatro.Biml.SsisEmitter.Utility { }
namespace Ixvatro.Biml.SsisImporter.Commands { }
namespace Ixvatro.Biml.SsisImporter.Properties { }
namespace Ixvatro.Biml.SsisImporter.Translator.Components { }
namespace Ixvatro.Biml.SsisImporter.Translator.Connections { }
namespace Ixvatro.Collections { }
namespace Ixvatro.Flow.FlowFramework.Compilers.Biml { }
namespace Ixvatro.Flow.FlowFramework.Engine.ResourceProvider { }
namespace Ixvatro.IO { }
namespace Ixvatro.Languages.Biml.DirectoryConnectionManager { }
namespace Ixvatro.Languages.Biml.Package { }
namespace Ixvatro.Languages.Biml.Transformation { }
namespace Ixvatro.Languages.Biml.Variable { }
namespace Ixvatro.Utility.DataLocation { }
namespace Ixvatro.Xml.Extensions { }
namespace Ixvatro.Biml.SsisEmitter.Object.Interfaces { }
