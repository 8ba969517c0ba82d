/*
 * Checks that the JSON converter rebuilds a node tree through Json.NET. Each node's concrete type
 * comes from its "bimlObjectType" value. References written as guids are bound to the nodes that
 * carry those guids. Free-form "typeProperties" objects survive a write-back unchanged. Each test
 * deserializes with the converter and then inspects the resulting objects.
 */
using System.Linq;
using System.Text;
using Ixvatro.Biml.AdfEmitter.Converters;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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

            // The dataset's "g-1" appears earlier in the text than the linked service carrying
            // that guid, so this passes only if binding waits until the whole tree has been read.
            var root = JsonConvert.DeserializeObject<AstRootNode>(json, new AstNodeConverter(astNode: typeof(AstNode)));

            var factory = Assert.Single(root.DataFactories);
            var dataset = Assert.IsType<AstAdfAzureSqlDatabaseDatasetNode>(Assert.Single(factory.Datasets));
            Assert.Equal("Orders", dataset.Table);
            // Assert.Same rather than Equal: the dataset must point at the very instance held in
            // the factory's LinkedServices, not at an equal copy.
            Assert.Same(factory.LinkedServices.Single(), dataset.LinkedService);
            // The dataset sits inside the "datasets" array, yet its parent is the factory node
            // itself, not the collection.
            Assert.Same(factory, dataset.ParentItem);
        }

        [Fact]
        public void FreeFormTypePropertiesKeepArraysAndDeeperObjectsInsideAnObject()
        {
            // The source object mixes a scalar, an array and an object two levels deep, so each
            // nesting kind must be kept when the property is written back.
            var json = "{\"name\":\"Copy\",\"typeProperties\":{\"source\":{\"type\":\"AzureSqlSource\",\"additionalColumns\":[\"a\",\"b\"],\"storeSettings\":{\"options\":{\"recursive\":true}}}}}";

            var activity = JsonConvert.DeserializeObject<Ixvatro.Biml.AdfEmitter.Model.Activity>(json, new AstNodeConverter(astNode: typeof(Ixvatro.Biml.AdfEmitter.Model.AstNode)));

            var builder = new StringBuilder();
            // The free-form bag holds exactly one property, "source", and WriteValue writes that
            // property's value as JSON text.
            Assert.Single(activity.TypeProperties.Properties).WriteValue(builder);
            // DeepEquals compares structure and values but not whitespace, so a flattened array or
            // a dropped nested object would fail here.
            Assert.True(JToken.DeepEquals(JObject.Parse(json)["typeProperties"]["source"], JObject.Parse(builder.ToString())));
        }
    }
}
