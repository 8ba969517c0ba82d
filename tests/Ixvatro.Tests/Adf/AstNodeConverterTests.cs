using System.Linq;
using Ixvatro.Biml.AdfEmitter.Converters;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Newtonsoft.Json;
using Xunit;

namespace Ixvatro.Tests.Adf
{
    public class AstNodeConverterTests
    {
        [Fact]
        public void NodesAreReadBackFromJsonWithReferencesBoundByGuidAfterTheWholeTree()
        {
            // The dataset names its linked service by guid before the linked service appears.
            var json = "{\"bimlObjectType\":\"AstRootNode\",\"dataFactories\":[{\"bimlObjectType\":\"AstAdfDataFactoryNode\",\"name\":\"F\","
                + "\"datasets\":[{\"bimlObjectType\":\"AstAdfAzureSqlDatabaseDatasetNode\",\"name\":\"T\",\"table\":\"Orders\",\"linkedService\":\"g-1\"}],"
                + "\"linkedServices\":[{\"bimlObjectType\":\"AstAdfAzureSqlDatabaseLinkedServiceNode\",\"name\":\"Sql\",\"guid\":\"g-1\"}]}]}";

            var root = JsonConvert.DeserializeObject<AstRootNode>(json, new AstNodeConverter(astNode: typeof(AstNode)));

            var factory = Assert.Single(root.DataFactories);
            var dataset = Assert.IsType<AstAdfAzureSqlDatabaseDatasetNode>(Assert.Single(factory.Datasets));
            Assert.Equal("Orders", dataset.Table);
            Assert.Same(factory.LinkedServices.Single(), dataset.LinkedService);
            Assert.Same(factory, dataset.ParentItem);
        }
    }
}
