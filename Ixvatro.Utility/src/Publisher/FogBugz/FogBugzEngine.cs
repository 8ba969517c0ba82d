/*
 * Talks to a FogBugz server's api.asp endpoint: each command is posted as multipart form data, and
 * the XML reply is parsed and returned as its root element. Every Execute overload ends up in the
 * one that takes arguments and files. That overload adds the command name and, once LogOn has
 * stored one, the session token. Overloads with an XPath then pick a single element out of that
 * root. LogOn must run before commands that need a session; LogOff ends the session and clears
 * Token, so later calls go out without one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ixvatro.Utility.Publisher.FogBugz
{
    public class FogBugzEngine
    {
        /// <summary>
        /// A shared zero-length file list used when the caller gives no files, so the request
        /// carries fields only.
        /// </summary>
        private readonly Dictionary<string, byte[]>[] _emptyFiles = new Dictionary<string, byte[]>[0];

        /// <summary>
        /// BaseUrl is used exactly as given, so a trailing slash on it produces a double slash
        /// before api.asp.
        /// </summary>
        public string ApiUrl { get { return string.Format(CultureInfo.CurrentCulture, "{0}/api.asp", BaseUrl); } }

        public string BaseUrl { get; set; }

        public string Token { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// This is off by default, and then callers must check the returned XML for an error
        /// element themselves.
        /// </summary>
        public bool ExceptionOnErrorResponse { get; set; }

        public FogBugzEngine(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public void LogOn(string email, string password)
        {
            Email = email;
            Password = password;

            try
            {
                var logonBody = new Dictionary<string, string> { { "email", Email }, { "password", Password } };
                var response = Execute("logon", logonBody);
                // If the reply has no token element, FirstOrDefault returns null and .Value
                // throws. That failure, like any other in this block, is rewrapped below with the
                // same credentials message.
                Token = response.Descendants("token").FirstOrDefault().Value;

                if (Token == null)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unexpected result from FogBugz:\r\n{0}", response));
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Invalid FogBugz username/password...", ex);
            }
        }

        public void LogOff()
        {
            Execute("logoff");
            // Token is cleared only after the logoff call succeeds, so if that call throws, the
            // old token stays in place.
            Token = null;
        }

        public XElement Execute(string cmd)
        {
            return Execute(cmd, new Dictionary<string, string>());
        }

        public XElement Execute(string cmd, string xpath)
        {
            return Execute(cmd, new Dictionary<string, string>(), xpath);
        }

        public XElement Execute(string cmd, Dictionary<string, string> args)
        {
            return Execute(cmd, args, _emptyFiles);
        }

        public XElement Execute(string cmd, Dictionary<string, string> args, string xpath)
        {
            // Passes null for files, which CallRestApiWithFiles treats the same as an empty list.
            return Execute(cmd, args, null, xpath);
        }

        public XElement Execute(string cmd, Dictionary<string, string> args, Dictionary<string, byte[]>[] files)
        {
            if (args == null)
            {
                args = new Dictionary<string, string>();
            }
            // This adds to the caller's own dictionary. If it already holds a cmd or token key, or
            // is reused for a second call, Add throws.
            args.Add("cmd", cmd);

            if (!string.IsNullOrEmpty(Token))
            {
                args.Add("token", Token);
            }

            // The whole reply must be well-formed XML, or XDocument.Parse throws.
            XDocument doc = XDocument.Parse(CallRestApiWithFiles(ApiUrl, args, files));
            if (ExceptionOnErrorResponse)
            {
                ExceptionOnError(doc.Root);
            }

            return doc.Root;
        }

        public XElement Execute(string cmd, Dictionary<string, string> args, Dictionary<string, byte[]>[] files, string xpath)
        {
            // Returns null when the XPath matches nothing.
            return Execute(cmd, args, files).XPathSelectElement(xpath);
        }

        private static string GetRandomString(int length)
        {
            var sb = new StringBuilder();
            var rnd = new Random();

            var s = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXTZabcdefghiklmnopqrstuvwxyz";
            for (int i = 0; i < length; i++)
            {
                sb.Append(s[rnd.Next(0, s.Length)]);
            }

            return sb.ToString();
        }

        public static void ExceptionOnError(XNode response)
        {
            // The leading slash makes the path start at the document root, whatever node is passed
            // in.
            var errorElement = response.XPathSelectElement("/response/error");
            if (errorElement != null)
            {
                var codeAttribute = errorElement.Attribute("code");
                // A missing code attribute leaves the code blank in the message, giving for
                // example "Error : text".
                string code = codeAttribute == null ? string.Empty : codeAttribute.Value;

                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Error {0}: {1}", code, errorElement.Value));
            }
        }

        /// <summary>
        /// Posts the fields and files to the server as multipart form data.
        /// </summary>
        /// <param name="url">The url to hit</param>
        /// <param name="args">the fields</param>
        /// <param name="files">the files to send</param>
        /// <returns>the response</returns>
        private static string CallRestApiWithFiles(string url, Dictionary<string, string> args, Dictionary<string, byte[]>[] files)
        {
            var randomString = GetRandomString(30);
            // Each part opens with two dashes plus the boundary, while the Content-Type header
            // names the boundary without the dashes, as multipart form data requires.
            var dashBoundary = "--" + randomString;
            var encoding = new ASCIIEncoding();
            var utf8 = new UTF8Encoding();

            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "POST";
            webRequest.AllowWriteStreamBuffering = true;
            webRequest.ContentType = "multipart/form-data; boundary=" + randomString;

            var newLine = "\r\n";
            var byteQueue = new Queue();

            // Add any fields
            foreach (var pair in args)
            {
                byteQueue.Enqueue(encoding.GetBytes(dashBoundary + newLine));
                byteQueue.Enqueue(encoding.GetBytes("Content-Type: text/plain; charset=\"utf-8\"" + newLine));
                byteQueue.Enqueue(encoding.GetBytes("Content-Disposition: form-data; name=\"" + pair.Key + "\"" + newLine + newLine));
                // Field values are encoded as UTF-8, while headers and names go through
                // ASCIIEncoding, which turns any non-ASCII character into a question mark.
                byteQueue.Enqueue(utf8.GetBytes(pair.Value));
                byteQueue.Enqueue(encoding.GetBytes(newLine));
            }

            // Add any files
            if (files != null)
            {
                // Each file dictionary must hold the keys name, filename, contenttype and data,
                // all already as bytes; a missing key throws KeyNotFoundException.
                foreach (var file in files)
                {
                    byteQueue.Enqueue(encoding.GetBytes(dashBoundary + newLine));
                    byteQueue.Enqueue(encoding.GetBytes("Content-Disposition: form-data; name=\""));
                    byteQueue.Enqueue(file["name"]);
                    byteQueue.Enqueue(encoding.GetBytes("\"; filename=\""));
                    byteQueue.Enqueue(file["filename"]);
                    byteQueue.Enqueue(encoding.GetBytes("\"" + newLine));
                    byteQueue.Enqueue(encoding.GetBytes("Content-Transfer-Encoding: base64" + newLine));
                    byteQueue.Enqueue(encoding.GetBytes("Content-Type: "));
                    byteQueue.Enqueue(file["contenttype"]);
                    byteQueue.Enqueue(encoding.GetBytes(newLine + newLine));
                    byteQueue.Enqueue(file["data"]);
                    byteQueue.Enqueue(encoding.GetBytes(newLine));
                }

            }

            // The closing boundary carries two trailing dashes to mark the end of the body.
            byteQueue.Enqueue(encoding.GetBytes(dashBoundary + "--"));

            // ContentLength must be set before GetRequestStream, so the queue is walked twice:
            // once to add up the lengths and once to write the bytes.
            var length = 0;
            foreach (byte[] ba in byteQueue)
            {
                length += ba.Length;
            }
            webRequest.ContentLength = length;

            var requestStream = webRequest.GetRequestStream();
            foreach (byte[] ba in byteQueue)
            {
                requestStream.Write(ba, 0, ba.Length);
            }
            requestStream.Close();

            // A non-success HTTP status makes GetResponse throw WebException before any XML is
            // read.
            var httpWebResponse = webRequest.GetResponse();
            var stream = httpWebResponse.GetResponseStream();
            var streamReader = new StreamReader(stream);

            var response = streamReader.ReadToEnd();
            streamReader.Close();
            return response;
        }
    }
}
