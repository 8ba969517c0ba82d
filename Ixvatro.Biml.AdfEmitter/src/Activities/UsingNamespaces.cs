// Namespaces the activity, copy source/sink and trigger translators import but take nothing from:
// declared empty so the using directives resolve.
namespace Ixvatro.Biml.AdfEmitter.Serialization.DataFactory { }
namespace Ixvatro.Biml.AdfEmitter.Translators.General { }
namespace Ixvatro.Biml.Extensions.AzureDataFactory { }
namespace Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data { }
namespace Ixvatro.Languages.Biml.AzureDatabricks { }
namespace Ixvatro.Languages.Biml.AzureStorage { }
namespace Ixvatro.Languages.Biml.DataFactory.LinkedServices { }
namespace Ixvatro.Languages.DataTransformationModel { }
