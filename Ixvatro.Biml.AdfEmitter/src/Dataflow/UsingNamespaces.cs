// The data-flow translators import these namespaces, which hold nothing they use; declaring them
// (empty) here lets those using directives stand as they are.
namespace Ixvatro.Biml.Extensions.ExtensionPointExecution.Adf.Signatures { }
namespace Ixvatro.Languages.Biml.DataFactory.Extensions { }
namespace Ixvatro.Languages.Biml.Extensions { }
namespace Ixvatro.Languages.Biml.Transformation.Translator { }
namespace Ixvatro.Languages.Biml.Transformation.Transformer { }
