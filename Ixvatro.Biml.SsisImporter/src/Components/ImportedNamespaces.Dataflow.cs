// Namespaces the first commit's data-flow files import that hold nothing they use; declaring them
// (empty) lets those using directives stand as they are.
namespace Ixvatro.Biml.DataflowEngine.DataflowRelationships { }
namespace Ixvatro.Biml.SsisEmitter.Model.ControlFlow.Tasks { }
namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow.Transform { }
namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow.Transform.Inputs { }
namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow.Transform.Paths { }
namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.Dataflow.Transform { }
namespace Ixvatro.Biml.SsisEmitter.Model.PackageFormat.Dataflow { }
namespace Ixvatro.Biml.SsisEmitter.Translator.Components.Transforms { }
namespace Ixvatro.Biml.SsisEmitter.X2Translator { }
namespace Ixvatro.Biml.SsisImporter.Translator.Common { }
namespace Ixvatro.Flow.FlowFramework.AST.Enums { }
namespace Ixvatro.Flow.FlowFramework.AST.Interfaces { }
namespace Ixvatro.Flow.FlowFramework.Transformations.Interfaces { }
namespace Ixvatro.Languages.Biml.CustomSsisConversion { }
namespace Ixvatro.Languages.Biml.Extensions { }
namespace Ixvatro.Languages.Biml.Transformation.Destination { }
