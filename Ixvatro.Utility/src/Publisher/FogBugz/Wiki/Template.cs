/*
 * Wraps a FogBugz wiki template. CreateNew sends newTemplate and keeps the returned id, Load reads
 * title, HTML and CSS through viewTemplate, and Delete sends deleteTemplate. Title and Html record
 * through their setters that they were set, while Css is a plain property. Store changes nothing
 * on the server, so edits made to an instance stay local.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ixvatro.Utility.Publisher.FogBugz.Wiki
{
    public class Template
    {
        private FogBugzEngine FogBugzEngine { get; set; }

        /// <summary>
        /// Comes from the server reply and cannot be changed from outside the class.
        /// </summary>
        public string Id { get; private set; }

        private string _title;
        private bool _isTitleExplicitlySet;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                _isTitleExplicitlySet = true;
            }
        }

        private string _html;
        private bool _isHtmlExplicitlySet;
        public string Html
        {
            get { return _html; }
            set
            {
                _html = value;
                _isHtmlExplicitlySet = true;
            }
        }

        public string Css { get; set; }

        /// <summary>
        /// The constructor is protected, so callers get instances through CreateNew or Load. Title
        /// and Html are assigned through their setters here, so both count as explicitly set from
        /// the start.
        /// </summary>
        protected Template(FogBugzEngine fogBugzEngine, string id, string title, string html, string css)
        {
            FogBugzEngine = fogBugzEngine;
            Id = id;
            Title = title;
            Html = html;
            Css = css;
        }

        #region FogBugz Operations

        /// <summary>
        /// Creates a new Template
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="title"></param>
        /// <param name="html"></param>
        /// <param name="css"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public static Template CreateNew(FogBugzEngine fogBugzEngine, string title, string html, string css, string comment)
        {
            // All four values, including the comment, are posted as text fields with the creation
            // request.
            var body = new Dictionary<string, string> { { "sTemplate", title }, { "sBodyHTML", html }, { "sBodyCSS", css }, { "sComment", comment } };

            XElement response = fogBugzEngine.Execute("newTemplate", body);

            // Only the id is read back; title, HTML and CSS come from the arguments, not from the
            // reply.
            var id = response.XPathSelectElement("/response/template/ixTemplate").Value;

            return new Template(fogBugzEngine, id, title, html, css);
        }

        /// <summary>
        /// Loads a new Template from FogBugz
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Template Load(FogBugzEngine fogBugzEngine, string id)
        {
            var body = new Dictionary<string, string> { { "ixTemplate", id } };

            var response = fogBugzEngine.Execute("viewTemplate", body);

            // If the reply lacks any of these elements, XPathSelectElement returns null and .Value
            // throws.
            var title = response.XPathSelectElement("/response/template/sTemplate").Value;
            var html = response.XPathSelectElement("/response/template/sBodyHTML").Value;
            var css = response.XPathSelectElement("/response/template/sBodyCSS").Value;

            return new Template(fogBugzEngine, id, title, html, css);
        }

        /// <summary>
        /// Keeps changes to the Template local; nothing is sent to FogBugz.
        /// </summary>
        /// <param name="comment"></param>
        public void Store(string comment)
        {
        }

        /// <summary>
        /// Deletes a Template
        /// </summary>
        public void Delete()
        {
            // Both Delete overloads send the same request; this one uses the instance's own id and
            // engine.
            var body = new Dictionary<string, string> { { "ixTemplate", Id } };

            FogBugzEngine.Execute("deleteTemplate", body);
        }

        /// <summary>
        /// Deletes a Template
        /// </summary>
        /// <param name="fogBugzEngine"></param>
        /// <param name="id"></param>
        public static void Delete(FogBugzEngine fogBugzEngine, string id)
        {
            var body = new Dictionary<string, string> { { "ixTemplate", id } };

            fogBugzEngine.Execute("deleteTemplate", body);
        }

        #endregion FogBugz Operations
    }
}
