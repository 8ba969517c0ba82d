/*
 * Publishes generated pages into a FogBugz wiki and keeps each one findable by a unique id the
 * caller chooses. Each generated block is wrapped in marker divs and stored in the article body: a
 * start tag, a tag holding the id in braces, the content, and a finish tag. At construction the
 * publisher either creates a wiki or takes an existing id, then reads every article and maps each
 * id found in a body to its Article in _articleCache. Publish, PublishToTargetUrl and GetPageUrl
 * then edit or add articles through that cache. Each of them logs on before its server work and
 * off after it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixvatro.Utility.Publisher.FogBugz
{
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Publisher.FogBugz.Wiki;

    public class FogBugzPublisher : IPublisher
    {
        private const string StartTag = @"<div class=""BimlPublisherTag"">__BIML_PUBLISHER__ : START_GENERATED_CONTENT</div>";
        private const string FinishTag = @"<div class=""BimlPublisherTag"">__BIML_PUBLISHER__ : FINISH_GENERATED_CONTENT</div>";
        /// <summary>
        /// As a composite format string, the tripled braces give literal braces around the id, so
        /// id abc becomes ": {abc}".
        /// </summary>
        private const string UniqueIdTag = @"<div class=""BimlPublisherTag"">__BIML_PUBLISHER__ : {{{0}}}</div>";
        /// <summary>
        /// The " *" allows any run of spaces before class and before the closing angle bracket, so
        /// lightly reformatted markers still match.
        /// </summary>
        private const string StartRegex = @"<div *class=""BimlPublisherTag"" *>__BIML_PUBLISHER__ : START_GENERATED_CONTENT</div>";
        private const string FinishRegex = @"<div *class=""BimlPublisherTag"" *>__BIML_PUBLISHER__ : FINISH_GENERATED_CONTENT</div>";
        /// <summary>
        /// Group 1 captures everything between the braces, so an id that itself contains a closing
        /// brace cannot be read back.
        /// </summary>
        private const string UniqueIdRegex = @"<div *class=""BimlPublisherTag"" *>__BIML_PUBLISHER__ : \{([^\}]*)\}</div>";

        #region auxillary methods

        /// <summary>
        /// Maps each unique id to the article that carries it; LoadArticleCache, PrecachePublish
        /// and Publish fill it.
        /// </summary>
        private readonly Dictionary<string, Article> _articleCache;

        /// <summary>
        /// FogBugz id of wiki (can be used later, if the instance was created for the existing wiki)
        /// </summary>
        public string WikiId { get; private set; }

        /// <summary>
        /// URL of the FogBugz API
        /// </summary>
        public string ApiUrl { get; private set; }

        /// <summary>
        /// Email credential
        /// </summary>
        public string Email { get; private set; }

        /// <summary>
        /// Password credential
        /// </summary>
        public string Password { get; private set; }
        public FogBugzEngine FogBugzEngine { get; private set; }

        private FogBugzPublisher(string apiUrl, string email, string password)
        {
            ApiUrl = apiUrl;
            Email = email;
            Password = password;
            // The engine gets this same URL as its base, so it posts to it with /api.asp appended
            // and builds article links from it.
            FogBugzEngine = new FogBugzEngine(ApiUrl);
            _articleCache = new Dictionary<string, Article>();
        }
        #endregion auxillary methods

        #region constructor

        /// <summary>
        /// Creates a new WikiPublisher by creating a new wiki instance
        /// </summary>
        /// <param name="apiUrl">URL to the root of the FogBugz instance to be used as the API URL (e.g., https://yourdomain.fogbugz.com).</param>
        /// <param name="email">E-mail address of the admin FogBugz user.</param>
        /// <param name="password">Password of the admin FogBugz user.</param>
        /// <param name="wikiTitle">Title of the wiki.</param>
        /// <param name="wikiTagline">Tagline of the wiki (text accompanying the wiki title).</param>
        public FogBugzPublisher(string apiUrl, string email, string password, string wikiTitle, string wikiTagline)
            : this(apiUrl, email, password)
        {
            WikiId = CreateNewWiki(wikiTitle, wikiTagline);
            LoadArticleCache();
        }

        /// <summary>
        /// Creates a new WikiPublisher that will operate upon an existing wiki instance
        /// </summary>
        /// <param name="apiUrl">URL to the root of the FogBugz instance to be used as the API URL (e.g., https://yourdomain.fogbugz.com).</param>
        /// <param name="email">E-mail address of the admin FogBugz user.</param>
        /// <param name="password">Password of the admin FogBugz user.</param>
        /// <param name="wikiId">ID of an existing wiki to use (previously posted).</param>
        public FogBugzPublisher(string apiUrl, string email, string password, string wikiId)
            : this(apiUrl, email, password)
        {
            WikiId = wikiId;
            LoadArticleCache();
        }

        private string CreateNewWiki(string wikiTitle, string wikiTagline)
        {
            FogBugzEngine.LogOn(Email, Password);
            var fogBugzWiki = Wiki.Wiki.CreateNew(FogBugzEngine, wikiTitle, wikiTagline);
            FogBugzEngine.LogOff();
            return fogBugzWiki.Id;
        }
        #endregion constructor

        public string Publish(string uniqueId, string title, string content)
        {
            FogBugzEngine.LogOn(Email, Password);
            var fogBugzWiki = Wiki.Wiki.Load(FogBugzEngine, WikiId);

            // A known id has its article edited in place; an unknown one gets a new article whose
            // body is only the annotated block.
            if (_articleCache.ContainsKey(uniqueId))
            {
                var article = _articleCache[uniqueId];
                article.Headline = title;
                // Only the marked region is replaced, so any text a person added around it
                // survives.
                article.Body = ReplaceGeneratedContent(uniqueId, article.Body, content);
                article.Store(string.Empty);

            }
            else
            {
                _articleCache[uniqueId] = fogBugzWiki.AddArticle(FogBugzEngine, title, AnnotateContent(uniqueId, content), string.Empty, System.DateTime.Now, null, string.Empty, string.Empty);
            }
            FogBugzEngine.LogOff();
            // Read back from the cache, which both branches above have just filled.
            return _articleCache[uniqueId].Url;
        }

        public void PublishToTargetUrl(string uniqueId, string targetUrl, string title, string content)
        {
            FogBugzEngine.LogOn(Email, Password);

            // Takes everything after the last "?W", matching the link format of Article.Url:
            // "...default.asp?W42" gives 42. Without "?W", LastIndexOf returns -1 and the id
            // becomes the URL minus its first character.
            string wikiPageId = targetUrl.Substring(targetUrl.LastIndexOf("?W", System.StringComparison.CurrentCulture) + 2);

            // Works on the page named by the URL and leaves _articleCache untouched.
            var article = Article.Load(FogBugzEngine, wikiPageId);
            article.Headline = title;
            article.Body = ReplaceGeneratedContent(uniqueId, article.Body, content);
            article.Store(string.Empty);

            FogBugzEngine.LogOff();
        }

        public string GetPageUrl(string uniqueId)
        {
            // Creates a placeholder article when the id is unknown, so a link exists before any
            // content is published; a later Publish finds it in the cache and replaces the
            // placeholder block.
            PrecachePublish(uniqueId);

            return _articleCache[uniqueId].Url;
        }

        private void PrecachePublish(string uniqueId)
        {
            if (!_articleCache.ContainsKey(uniqueId))
            {
                FogBugzEngine.LogOn(Email, Password);
                var fogBugzWiki = Wiki.Wiki.Load(FogBugzEngine, WikiId);
                // The headline is the unique id itself until Publish sets a title.
                _articleCache[uniqueId] = fogBugzWiki.AddArticle(FogBugzEngine, uniqueId, AnnotateContent(uniqueId, "Placeholder"), string.Empty, System.DateTime.Now, null, string.Empty, string.Empty);
                FogBugzEngine.LogOff();
            }
        }

        private static string AnnotateContent(string uniqueId, string content)
        {
            var sb = new CulturedStringBuilder();
            sb.AppendLine(StartTag);
            sb.AppendLine(UniqueIdTag, uniqueId);
            sb.AppendLine(content);
            // The finish tag gets no trailing line break, so the block ends exactly at its closing
            // div.
            sb.Append(FinishTag);

            return sb.ToString();
        }

        private static string ReplaceGeneratedContent(string uniqueId, string oldContent, string newContent)
        {
            var startRegex = new Regex(StartRegex, RegexOptions.Compiled);
            var finishRegex = new Regex(FinishRegex, RegexOptions.Compiled);
            var startMatch = startRegex.Match(oldContent);
            var finishMatch = finishRegex.Match(oldContent);

            // Both markers must be found, and a failed Match has an empty Value. For example,
            // "Intro<start>...<finish>Outro" keeps Intro and Outro around the new block.
            if (!string.IsNullOrEmpty(startMatch.Value) && !string.IsNullOrEmpty(finishMatch.Value))
            {
                var startPosition = startMatch.Index;
                var finishPosition = finishMatch.Index + finishMatch.Length;
                var sb = new CulturedStringBuilder();

                if (startPosition > 0)
                {
                    sb.Append(oldContent.Substring(0, startPosition));
                }
                sb.Append(AnnotateContent(uniqueId, newContent));
                if (finishPosition < oldContent.Length)
                {
                    sb.Append(oldContent.Substring(finishPosition));
                }

                return sb.ToString();
            }
            // If either marker is missing, the whole old body is dropped and replaced by the new
            // annotated block.
            return AnnotateContent(uniqueId, newContent);
        }

        private void LoadArticleCache()
        {
            FogBugzEngine.LogOn(Email, Password);

            var wiki = Wiki.Wiki.Load(FogBugzEngine, WikiId);
            var uniqueIdRegex = new Regex(UniqueIdRegex, RegexOptions.Compiled);

            // ListArticles fetches each article with its own request, so this costs one call per
            // page in the wiki.
            foreach (Article article in wiki.ListArticles())
            {
                var uniqueIdMatch = uniqueIdRegex.Match(article.Body);

                if (uniqueIdMatch != null && uniqueIdMatch.Captures.Count > 0 && uniqueIdMatch.Groups.Count > 1)
                {
                    // Only the first id tag in a body counts, and when two articles carry the same
                    // id, the later one in the list wins.
                    _articleCache[uniqueIdMatch.Groups[1].Value] = article;
                }
            }
            FogBugzEngine.LogOff();
        }
    }
}
