/*
 * Creates the importer's generic dispatcher through reflection, closed over
 * ComponentTranslatorMethod with nonPublic allowed for the constructor. It then compares, for six
 * class ids, the translator type behind the delegate in two of its dictionaries.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;

namespace Ixvatro.Tests.SsisImport
{
    /// <summary>The dispatcher from component class ids to translators, built as the data-flow translator builds it.</summary>
    public class DataflowDispatcherTests
    {
        [Fact]
        public void ClassIdsClaimedByMoreThanOneTranslatorGoToTheOneTheMappingNames()
        {
            // SsisImportResults is used only to reach the importer assembly.
            var assembly = typeof(Ixvatro.Biml.SsisImporter.SsisImportResults).Assembly;
            var method = assembly.GetType("Ixvatro.Biml.SsisImporter.Translator.PlugIns.ComponentTranslatorMethod");
            var dispatcher = Activator.CreateInstance(assembly.GetType("Ixvatro.Biml.SsisImporter.Translator.PlugIns.ComponentClassIdToTranslatorMethodDispatcher`1").MakeGenericType(method), true);
            // ComponentIdMapping is a field and MethodMappingDictionary a property. Both are read
            // as non-generic IDictionary keyed by class id string with delegate values.
            var mapping = (IDictionary)dispatcher.GetType().GetField("ComponentIdMapping").GetValue(dispatcher);
            var translators = (IDictionary)dispatcher.GetType().GetProperty("MethodMappingDictionary").GetValue(dispatcher);

            // The flat-file source and destination ids are claimed by four other translators each.
            var flatFile = new[] { "{90C7770B-DE7C-435E-880E-E718C92C0573}", "{5ACD952A-F16A-41D8-A681-713640837664}", "{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}", "{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}", "{D658C424-8CF0-441C-B3C4-955E183B7FBA}", "{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}" };
            // For every id, both dictionaries must hold a delegate declared by the same translator
            // type, so the mapping decides which translator wins an id several of them claim.
            Assert.Equal(flatFile.Select(i => ((Delegate)mapping[i]).Method.DeclaringType.Name), flatFile.Select(i => ((Delegate)translators[i]).Method.DeclaringType.Name));
            // The second id must resolve to FlatFileSourceTranslator.
            Assert.Equal("FlatFileSourceTranslator", ((Delegate)translators[flatFile[1]]).Method.DeclaringType.Name);
        }
    }
}
