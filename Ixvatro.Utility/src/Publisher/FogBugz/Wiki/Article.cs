/*
 * Keeps a local copy of a FogBugz wiki page and sends commands for it through a FogBugzEngine.
 * Load runs viewArticle and builds an instance from the headline, body and tags in the XML reply.
 * The constructor fills the fields without marking them as changed, while the Headline, Body and
 * Tags setters each raise their own flag. Store then sends editArticle with the page id, a comment
 * and only the flagged fields. Delete removes a page by id, from an instance or statically.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.XPath;

namespace Ixvatro.Utility.Publisher.FogBugz.Wiki
{
    public class Article
    {
        #region privates

        private FogBugzEngine FogBugzEngine { get; set; }

        private string _headline;
        private bool _isHeadlineExplicitlySet = false;

        private string _body;
        private bool _isBodyExplicitlySet = false;

        private string _tags;
        private bool _isTagsExplicitlySet = false;

        #endregion privates

        #region publics

        public string Id { get; private set; }

        /// <summary>
        /// With a BaseUrl of B and an Id of 42, this gives B/default.asp?W42; it is built on each
        /// read from the engine's current BaseUrl.
        /// </summary>
        public string Url { get { return string.Format(CultureInfo.CurrentCulture, "{0}/default.asp?W{1}", FogBugzEngine.BaseUrl, Id); } }

        public string Headline
        {
            get { return _headline; }
            set
            {
                _headline = value;
                // The flag stays true once set, even if the value is later set back to what Load
                // returned.
                _isHeadlineExplicitlySet = true;
            }
        }

        public string Body
        {
            get { return _body; }
            set
            {
                _body = value;
                _isBodyExplicitlySet = true;
            }
        }

        public string Tags
        {
            get { return _tags; }
            set
            {
                _tags = value;
                _isTagsExplicitlySet = true;
            }
        }
        #endregion publics

        public Article(FogBugzEngine fogBugzEngine, string id, string headline, string body, string tags)
        {
            FogBugzEngine = fogBugzEngine;
            Id = id;
            _headline = headline;
            _body = body;
            _tags = tags;
        }

        #region FogBugz Operations

        public static Article Load(FogBugzEngine fogBugzEngine, string id)
        {
            var body = new Dictionary<string, string> { { "ixWikiPage", id } };

            var response = fogBugzEngine.Execute("viewArticle", body);

            // XPathSelectElement returns null for a path with no match, so a reply lacking any of
            // these three elements throws on .Value.
            var headline = response.XPathSelectElement("/response/wikipage/sHeadline").Value;
            var articleBody = response.XPathSelectElement("/response/wikipage/sBody").Value;
            var tags = response.XPathSelectElement("/response/wikipage/tags").Value;

            return new Article(fogBugzEngine, id, headline, articleBody, tags);
        }

        public void Store(string comment)
        {
            var body = new Dictionary<string, string> { { "ixWikiPage", Id }, { "sComment", comment } };

            // Fields never assigned since construction are left out of the request.
            if (_isHeadlineExplicitlySet)
            {
                body.Add("sHeadline", Headline);
            }
            if (_isBodyExplicitlySet)
            {
                body.Add("sBody", Body);
            }
            if (_isTagsExplicitlySet)
            {
                body.Add("sTags", Tags);
            }

            FogBugzEngine.Execute("editArticle", body);
        }

        /// <summary>
        /// Deletes an Article
        /// </summary>
        public void Delete()
        {
            var body = new Dictionary<string, string> { { "ixWikiPage", Id } };

            FogBugzEngine.Execute("deleteArticle", body);
        }

        /// <summary>
        /// Deletes an Article
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="id"></param>
        public static void Delete(FogBugzEngine fogBugzEngine, string id)
        {
            var body = new Dictionary<string, string> { { "ixWikiPage", id } };

            fogBugzEngine.Execute("deleteArticle", body);
        }

        #endregion // FogBugz Operations
    }
}
