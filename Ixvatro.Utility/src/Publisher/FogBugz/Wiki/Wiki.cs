/*
 * Represents a FogBugz wiki and the calls made against it through a logged-on engine. CreateNew
 * sends newWiki and keeps the ids that the reply returns. Load only builds a handle around a known
 * id and does not contact the server. From a handle, ListArticleIds and ListArticles read its
 * pages and AddArticle creates one. Store and Delete edit or remove the wiki itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ixvatro.Utility.Publisher.FogBugz.Wiki
{
    public class Wiki
    {
        /// <summary>
        /// These ids are filled only by CreateNew; a wiki from Load leaves them null.
        /// </summary>
        private string _rootPageId;
        private string _templateId;
        private string _dictionaryId;
        private FogBugzEngine FogBugzEngine { get; set; }

        #region properties

        public string Id { get; private set; }

        public string Title { get; set; }

        public string Tagline { get; set; }

        #endregion properties

        protected Wiki(FogBugzEngine fogBugzEngine, string id, string title, string tagline, string rootPageId, string templateId, string dictionaryId)
        {
            FogBugzEngine = fogBugzEngine;
            Id = id;
            Title = title;
            Tagline = tagline;
            _rootPageId = rootPageId;
            _templateId = templateId;
            _dictionaryId = dictionaryId;
        }

        #region FogBugz Operations

        /// <summary>
        /// Creates a new Wiki
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="title"></param>
        /// <param name="tagline"></param>
        /// <returns></returns>
        public static Wiki CreateNew(FogBugzEngine fogBugzEngine, string title, string tagline)
        {
            // The key "s" carries the title, and sTagLineHTML carries the tagline as HTML.
            var body = new Dictionary<string, string> { { "s", title }, { "sTagLineHTML", tagline } };

            XElement response = fogBugzEngine.Execute("newWiki", body);

            // All four ids must be in the reply, or .Value on a missing element throws.
            var id = response.XPathSelectElement("/response/wiki/ixWiki").Value;
            var rootPageId = response.XPathSelectElement("/response/wiki/ixWikiPageRoot").Value;
            var templateId = response.XPathSelectElement("/response/wiki/ixTemplate").Value;
            var dictionaryId = response.XPathSelectElement("/response/wiki/ixDictionary").Value;

            return new Wiki(fogBugzEngine, id, title, tagline, rootPageId, templateId, dictionaryId);
        }

        /// <summary>
        /// Loads a new Wiki from FogBugz
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Wiki Load(FogBugzEngine fogBugzEngine, string id)
        {
            // No request is made here, so an unknown id only shows up at the first call that uses
            // it; Title and Tagline stay null.
            return new Wiki(fogBugzEngine, id, null, null, null, null, null);
        }

        /// <summary>
        /// Stores any changes to the Wiki.
        /// </summary>
        public void Store()
        {
            // Sends Title and Tagline as they stand, so on a wiki from Load they must be set
            // first.
            var body = new Dictionary<string, string> { { "ixWiki", Id }, { "s", Title }, { "sTagLineHTML", Tagline } };

            FogBugzEngine.Execute("editWiki", body);
        }

        /// <summary>
        /// Deletes a Wiki
        /// </summary>
        public void Delete()
        {
            var body = new Dictionary<string, string> { { "ixWiki", Id } };

            FogBugzEngine.Execute("deleteWiki", body);
        }

        /// <summary>
        /// Deletes a Wiki
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="id"></param>
        public static void Delete(FogBugzEngine fogBugzEngine, string id)
        {
            var body = new Dictionary<string, string> { { "ixWiki", id } };

            fogBugzEngine.Execute("deleteWiki", body);
        }

        /// <summary>
        /// Returns a list of Article ids in the Wiki.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> ListArticleIds()
        {
            var body = new Dictionary<string, string> { { "ixWiki", Id } };

            // The request runs as soon as this method is called. Select is deferred, but it only
            // walks the reply that is already parsed. It collects ixWikiPage elements at any
            // depth.
            return FogBugzEngine.Execute("listArticles", body).Descendants("ixWikiPage").Select(e => e.Value);
        }

        /// <summary>
        /// Returns a list of Articles in the Wiki.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Article> ListArticles()
        {
            // Loads eagerly, one viewArticle request per id, so the list is complete before it is
            // returned.
            var articles = new List<Article>();

            foreach (string id in ListArticleIds())
            {
                articles.Add(Article.Load(FogBugzEngine, id));
            }

            return articles;
        }

        /// <summary>
        /// Adds a new article to the Wiki.
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="headline"></param>
        /// <param name="body"></param>
        /// <param name="cols"></param>
        /// <param name="date"></param>
        /// <param name="personEditedBy"></param>
        /// <param name="tags"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public Article AddArticle(FogBugzEngine fogBugzEngine, string headline, string body, string cols, System.DateTime date, Person personEditedBy, string tags, string comment)
        {
            // The date argument is not among the posted fields; cols, tags and comment are posted
            // even when empty.
            var bodyCollection = new Dictionary<string, string> { { "ixWiki", Id }, { "sHeadline", headline }, { "sBody", body }, { "cols", cols }, { "sTags", tags }, { "sComment", comment } };
            if (personEditedBy != null)
            {
                // Sent only when a person is given.
                bodyCollection.Add("ixPersonEditedBy", personEditedBy.Id);
            }

            // Uses the engine passed in rather than the wiki's own, and the returned article is
            // bound to that engine.
            XElement response = fogBugzEngine.Execute("newArticle", bodyCollection);

            var id = response.XPathSelectElement("/response/wikipage/ixWikiPage").Value;

            // Built from the arguments; only the id comes from the server.
            return new Article(fogBugzEngine, id, headline, body, tags);
        }
        #endregion FogBugz Operations
    }
}
