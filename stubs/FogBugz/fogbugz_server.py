#!/usr/bin/env python3
"""Stand-in for a FogBugz site's web API (api.asp), as called by Ixvatro.Utility's FogBugzEngine.

A small HTTP server on 127.0.0.1 that keeps wikis, articles and templates in memory. It answers
POST /api.asp with multipart/form-data fields (cmd, token, ...) in XML, errors as
<response><error code="N">text</error></response>, and serves an article at GET /default.asp?W<id>.
It prints "listening on http://127.0.0.1:<port>" once it is ready.

    python3 stubs/FogBugz/fogbugz_server.py [--port N] [--email E] [--password P]
"""
import argparse
import html
import itertools
import re
import secrets
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.etree import ElementTree as ET

NOT_FOUND, LOGON_FAILED, NOT_LOGGED_ON, UNKNOWN_COMMAND, MISSING_ARGUMENT = 10, 1, 3, 4, 11


class ApiError(Exception):
    def __init__(self, code, text):
        super().__init__(text)
        self.code = code


class Site:
    def __init__(self, email, password):
        self.users = {email: password}
        self.tokens = set()
        self.ids = itertools.count(1)
        self.wikis, self.articles, self.templates = {}, {}, {}
        self.lock = threading.Lock()

    def run(self, fields):
        cmd = fields.get("cmd")
        if cmd == "logon":
            if self.users.get(fields.get("email")) != fields.get("password"):
                raise ApiError(LOGON_FAILED, "Incorrect password or username")
            token = secrets.token_hex(15)
            self.tokens.add(token)
            return [("token", token)]
        if fields.get("token") not in self.tokens:
            raise ApiError(NOT_LOGGED_ON, "Not logged on")
        handler = getattr(self, "cmd_" + str(cmd), None)
        if handler is None:
            raise ApiError(UNKNOWN_COMMAND, "Unknown command: %s" % cmd)
        return handler(fields)

    def cmd_logoff(self, f):
        self.tokens.discard(f["token"])
        return []

    def find(self, table, f, key):
        if key not in f:
            raise ApiError(MISSING_ARGUMENT, "Missing argument: " + key)
        if f[key] not in table:
            raise ApiError(NOT_FOUND, "No such item: %s=%s" % (key, f[key]))
        return table[f[key]]

    def new_article(self, wiki, headline, body, tags):
        page = str(next(self.ids))
        self.articles[page] = {"wiki": wiki, "sHeadline": headline, "sBody": body, "sTags": tags}
        return page

    def cmd_newWiki(self, f):
        wiki, template, dictionary = (str(next(self.ids)) for _ in range(3))
        self.templates[template] = {"sTemplate": f.get("s", ""), "sBodyHTML": "", "sBodyCSS": ""}
        self.wikis[wiki] = {"s": f.get("s", ""), "sTagLineHTML": f.get("sTagLineHTML", ""),
                            "ixTemplate": template, "ixDictionary": dictionary}
        root = self.new_article(wiki, f.get("s", ""), "", "")
        self.wikis[wiki]["ixWikiPageRoot"] = root
        return [("wiki", [("ixWiki", wiki), ("ixWikiPageRoot", root), ("ixTemplate", template), ("ixDictionary", dictionary)])]

    def cmd_editWiki(self, f):
        wiki = self.find(self.wikis, f, "ixWiki")
        wiki.update({k: f[k] for k in ("s", "sTagLineHTML") if k in f})
        return [("wiki", [("ixWiki", f["ixWiki"])])]

    def cmd_deleteWiki(self, f):
        self.find(self.wikis, f, "ixWiki")
        del self.wikis[f["ixWiki"]]
        for page in [p for p, a in self.articles.items() if a["wiki"] == f["ixWiki"]]:
            del self.articles[page]
        return []

    def cmd_listArticles(self, f):
        self.find(self.wikis, f, "ixWiki")
        return [("articles", [("article", [("ixWikiPage", p), ("sHeadline", a["sHeadline"])])
                              for p, a in self.articles.items() if a["wiki"] == f["ixWiki"]])]

    def cmd_newArticle(self, f):
        self.find(self.wikis, f, "ixWiki")
        page = self.new_article(f["ixWiki"], f.get("sHeadline", ""), f.get("sBody", ""), f.get("sTags", ""))
        return [("wikipage", [("ixWikiPage", page)])]

    def cmd_viewArticle(self, f):
        a = self.find(self.articles, f, "ixWikiPage")
        return [("wikipage", [("ixWikiPage", f["ixWikiPage"]), ("sHeadline", a["sHeadline"]),
                              ("sBody", a["sBody"]), ("tags", a["sTags"])])]

    def cmd_editArticle(self, f):
        a = self.find(self.articles, f, "ixWikiPage")
        a.update({k: f[k] for k in ("sHeadline", "sBody", "sTags") if k in f})
        return [("wikipage", [("ixWikiPage", f["ixWikiPage"])])]

    def cmd_deleteArticle(self, f):
        self.find(self.articles, f, "ixWikiPage")
        del self.articles[f["ixWikiPage"]]
        return []

    def cmd_viewTemplate(self, f):
        t = self.find(self.templates, f, "ixTemplate")
        return [("template", [("ixTemplate", f["ixTemplate"])] + list(t.items()))]

    def cmd_deleteTemplate(self, f):
        self.find(self.templates, f, "ixTemplate")
        del self.templates[f["ixTemplate"]]
        return []


def to_xml(parent, items):
    for name, value in items:
        child = ET.SubElement(parent, name)
        if isinstance(value, list):
            to_xml(child, value)
        else:
            child.text = value


def parse_multipart(body, content_type):
    """Fields of a multipart/form-data body; lines must end in CRLF (RFC 7578)."""
    match = re.search(r'boundary="?([^";]+)"?', content_type or "")
    if not match:
        raise ApiError(MISSING_ARGUMENT, "Expected multipart/form-data with a boundary")
    delimiter = b"--" + match.group(1).encode("ascii")
    fields = {}
    for part in body.split(delimiter)[1:]:
        if part.startswith(b"--"):
            break
        head, sep, value = part.partition(b"\r\n\r\n")
        if not head.startswith(b"\r\n") or not sep or not value.endswith(b"\r\n"):
            raise ApiError(MISSING_ARGUMENT, "Malformed multipart part (lines must end in CRLF)")
        name = re.search(rb'name="([^"]*)"', head)
        if name:
            fields[name.group(1).decode("utf-8")] = value[:-2].decode("utf-8")
    return fields


def make_handler(site):
    class Handler(BaseHTTPRequestHandler):
        protocol_version = "HTTP/1.1"
        disable_nagle_algorithm = True

        def reply(self, status, content_type, data):
            self.send_response(status)
            self.send_header("Content-Type", content_type)
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        def do_POST(self):
            if self.path.split("?")[0] != "/api.asp":
                return self.reply(404, "text/plain", b"Not found")
            body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
            root = ET.Element("response")
            try:
                with site.lock:
                    to_xml(root, site.run(parse_multipart(body, self.headers.get("Content-Type"))))
            except ApiError as e:
                root = ET.Element("response")
                error = ET.SubElement(root, "error", code=str(e.code))
                error.text = str(e)
            self.reply(200, "text/xml; charset=utf-8", ET.tostring(root, encoding="utf-8"))

        def do_GET(self):
            match = re.fullmatch(r"/default\.asp\?W(\d+)", self.path)
            with site.lock:
                article = site.articles.get(match.group(1)) if match else None
            if article is None:
                return self.reply(404, "text/plain", b"Not found")
            page = "<html><head><title>%s</title></head><body>%s</body></html>" % (
                html.escape(article["sHeadline"]), article["sBody"])
            self.reply(200, "text/html; charset=utf-8", page.encode("utf-8"))

        def log_message(self, format, *args):
            pass

    return Handler


def main():
    parser = argparse.ArgumentParser(description="FogBugz web API stand-in")
    parser.add_argument("--port", type=int, default=0, help="0 picks a free port")
    parser.add_argument("--email", default="admin@example.com")
    parser.add_argument("--password", default="password")
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), make_handler(Site(args.email, args.password)))
    print("listening on http://127.0.0.1:%d" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
