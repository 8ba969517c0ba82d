/*
 * Defines the translation nodes for columns, perspectives, hierarchy levels, measures and
 * hierarchies, all built on TranslationBase. The column, perspective and level nodes add nothing
 * to it. The measure node adds a translated display folder, and the hierarchy node adds a display
 * folder and a list of level translations; both write these after whatever TranslationBase writes
 * to the JSON.
 */
using System.Collections.Generic;
using System.Text;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>The translation of a column of a table translation.</summary>
    public class ObjectTranslationColumn : TranslationBase
    {
        public ObjectTranslationColumn(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>The translation of a perspective of a model translation.</summary>
    public class ObjectTranslationPerspective : TranslationBase
    {
        public ObjectTranslationPerspective(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>The translation of a level of a hierarchy translation.</summary>
    public class ObjectTranslationHierarchyLevel : TranslationBase
    {
        public ObjectTranslationHierarchyLevel(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>The translation of a measure, with its display folder.</summary>
    public class ObjectTranslationMeasure : TranslationBase
    {
        public ObjectTranslationMeasure(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The translated display folder is optional and stays null until it is set.
        /// </summary>
        [AstXNameBinding("TranslatedDisplayFolder")]
        public string TranslatedDisplayFolder { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The folder is written only when set, even if null values are requested; for example,
            // "Finance" gives "translatedDisplayFolder": "Finance" with camel casing.
            if (TranslatedDisplayFolder != null)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "TranslatedDisplayFolder", "\"" + TranslatedDisplayFolder.JsonEscape() + "\"");
            }
        }
    }

    /// <summary>The translation of a hierarchy, with its display folder and levels.</summary>
    public class ObjectTranslationHierarchy : TranslationBase
    {
        public ObjectTranslationHierarchy(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The level list is parented to this hierarchy translation under "Levels", like the
            // other node collections.
            Levels = new VulcanCollection<ObjectTranslationHierarchyLevel>() { ParentItem = this, PropertyName = "Levels" };
        }

        [AstXNameBinding("TranslatedDisplayFolder")]
        public string TranslatedDisplayFolder { get; set; }

        [AstXNameBinding("Levels", PropertyRole.Collection, SchemaType.Xbim, true)]
        public VulcanCollection<ObjectTranslationHierarchyLevel> Levels { get; private set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // As for measures, a null folder is always left out and the request for null values is
            // ignored.
            if (TranslatedDisplayFolder != null)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "TranslatedDisplayFolder", "\"" + TranslatedDisplayFolder.JsonEscape() + "\"");
            }

            // The levels come after the folder, and an empty list is left out unless empty
            // collections are requested.
            AppendJsonList(builder, ref includeLeadingComma, "Levels", Levels, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }
    }
}
