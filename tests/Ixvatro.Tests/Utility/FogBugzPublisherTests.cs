/*
 * Tests a wiki publisher and its API engine against a Python server script that is started once
 * and shared by every test in the class. The fixture finds the solution root, launches the script
 * on a port the OS picks, and reads the server's address from the first line it prints. Server
 * state lasts for the whole class, so each test works in its own wiki or uses only its own page
 * keys. Disposing the fixture kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using Ixvatro.Utility.Publisher.FogBugz;
using Ixvatro.Utility.Publisher.FogBugz.Wiki;
using Xunit;

namespace Ixvatro.Tests.Utility
{
    /// <summary>
    /// Starts the FogBugz stand-in (stubs/FogBugz/fogbugz_server.py) on a free loopback port.
    /// </summary>
    public sealed class FogBugzServer : IDisposable
    {
        public const string Email = "admin@example.com";
        public const string Password = "secret";

        private readonly Process _process;

        public string BaseUrl { get; private set; }

        public FogBugzServer()
        {
            var root = AppContext.BaseDirectory;
            // Climbs parent directories from the test output folder until one holds the solution
            // file.
            while (!File.Exists(Path.Combine(root, "Ixvatro.sln")))
            {
                // Without trimming the trailing separator, GetDirectoryName would return the same
                // folder and the loop would never move up.
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Redirecting stdout needs UseShellExecute set to false.
            var start = new ProcessStartInfo("python3") { RedirectStandardOutput = true, UseShellExecute = false };
            // Port 0 asks the OS for a free port, so parallel runs don't collide. ArgumentList
            // quotes each argument separately.
            foreach (var arg in new[] { Path.Combine(root, "stubs", "FogBugz", "fogbugz_server.py"), "--port", "0", "--email", Email, "--password", Password })
            {
                start.ArgumentList.Add(arg);
            }
            _process = Process.Start(start);
            BaseUrl = Regex.Match(_process.StandardOutput.ReadLine() ?? string.Empty, @"http://127\.0\.0\.1:\d+").Value;
        }

        public string Get(string url)
        {
            using (var client = new HttpClient())
            {
                // Blocking on Result keeps the test helpers synchronous. A non-success status code
                // throws instead of returning a body.
                return client.GetStringAsync(url).Result;
            }
        }

        public void Dispose()
        {
            // Waiting after Kill ensures the process has exited before its handle is released.
            _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one FogBugzServer for the whole class and passes it into every test's
    /// constructor.
    /// </summary>
    public class FogBugzPublisherTests : IClassFixture<FogBugzServer>
    {
        private readonly FogBugzServer _server;

        public FogBugzPublisherTests(FogBugzServer server)
        {
            _server = server;
        }

        [Fact]
        public void PublishRepublishAndReattachKeepOnePageWithTheLatestContent()
        {
            var publisher = new FogBugzPublisher(_server.BaseUrl, FogBugzServer.Email, FogBugzServer.Password, "Docs", "Generated");
            var url = publisher.Publish("Package.dtsx", "Package", "<p>first</p>");
            Assert.Matches(@"/default\.asp\?W\d+$", url);
            Assert.Contains("<p>first</p>", _server.Get(url));

            // Publishing identical content again must return the same URL and leave the page body
            // byte-for-byte unchanged.
            var firstBody = _server.Get(url);
            Assert.Equal(url, publisher.Publish("Package.dtsx", "Package", "<p>first</p>"));
            Assert.Equal(firstBody, _server.Get(url));

            // A new publisher on the same wiki finds the page by its marker and replaces only the generated part.
            var reattached = new FogBugzPublisher(_server.BaseUrl, FogBugzServer.Email, FogBugzServer.Password, publisher.WikiId);
            Assert.Equal(url, reattached.GetPageUrl("Package.dtsx"));
            Assert.Equal(url, reattached.Publish("Package.dtsx", "Package v2", "<p>second</p>"));
            var page = _server.Get(url);
            Assert.Contains("<title>Package v2</title>", page);
            Assert.Contains("<p>second</p>", page);
            Assert.DoesNotContain("<p>first</p>", page);
            Assert.Contains("__BIML_PUBLISHER__ : {Package.dtsx}", page);
        }

        [Fact]
        public void GetPageUrlMakesAPlaceholderThatPublishToTargetUrlFills()
        {
            // The empty last argument is this test's way of publishing into an existing wiki with
            // no extra grouping name.
            var publisher = new FogBugzPublisher(_server.BaseUrl, FogBugzServer.Email, FogBugzServer.Password, "Target", string.Empty);
            var url = publisher.GetPageUrl("table1");
            Assert.Contains("Placeholder", _server.Get(url));
            // A second lookup for the same key returns the existing placeholder instead of
            // creating another.
            Assert.Equal(url, publisher.GetPageUrl("table1"));

            publisher.PublishToTargetUrl("table1", url, "Table 1", "<b>columns</b>");
            var page = _server.Get(url);
            Assert.Contains("<b>columns</b>", page);
            Assert.DoesNotContain("Placeholder", page);
        }

        [Fact]
        public void ArticleDeleteRemovesTheArticleAndKeepsTheTemplates()
        {
            // The error-response flag makes error replies surface as InvalidOperationException,
            // and the assertions below depend on that.
            var engine = new FogBugzEngine(_server.BaseUrl) { ExceptionOnErrorResponse = true };
            engine.LogOn(FogBugzServer.Email, FogBugzServer.Password);
            var wiki = engine.Execute("newWiki", new Dictionary<string, string> { { "s", "Delete" } });
            // The newWiki reply carries the ids of both the wiki's template and its root page.
            var template = wiki.XPathSelectElement("/response/wiki/ixTemplate").Value;
            var page = wiki.XPathSelectElement("/response/wiki/ixWikiPageRoot").Value;

            Article.Load(engine, page).Delete();
            Assert.StartsWith("Error 10: ", Assert.Throws<InvalidOperationException>(() => engine.Execute("viewArticle", new Dictionary<string, string> { { "ixWikiPage", page } })).Message);
            // Deleting an article that is already gone fails with the same error code as viewing
            // it.
            Assert.StartsWith("Error 10: ", Assert.Throws<InvalidOperationException>(() => Article.Delete(engine, page)).Message);
            // No assertion is needed here: the test fails if viewing the template throws, which
            // shows the template survived.
            engine.Execute("viewTemplate", new Dictionary<string, string> { { "ixTemplate", template } });
        }

        [Fact]
        public void ApiErrorsAreReported()
        {
            // The publisher logs on in its constructor, so bad credentials fail at construction.
            var wrongPassword = Assert.Throws<InvalidOperationException>(() => new FogBugzPublisher(_server.BaseUrl, FogBugzServer.Email, "wrong", "W", string.Empty));
            Assert.Equal("Invalid FogBugz username/password...", wrongPassword.Message);

            var engine = new FogBugzEngine(_server.BaseUrl) { ExceptionOnErrorResponse = true };
            engine.LogOn(FogBugzServer.Email, FogBugzServer.Password);
            var error = Assert.Throws<InvalidOperationException>(() => engine.Execute("viewArticle", new Dictionary<string, string> { { "ixWikiPage", "999" } }));
            Assert.StartsWith("Error 10: ", error.Message);
            engine.LogOff();
            // After LogOff the session token is no longer valid, and calls fail with error code 3.
            Assert.StartsWith("Error 3: ", Assert.Throws<InvalidOperationException>(() => engine.Execute("listArticles")).Message);
        }
    }
}
