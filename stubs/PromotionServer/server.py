# Stand-in for the PRIDALIN promotion web service (PromoService.asmx) and its image host: answers every POST with campaigns.json and every *.png with blank.png.
# The game reaches it through http_proxy, so a request line holds the whole URL. Usage: python3 server.py [port] (default 8931).
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))


def read(name):
    with open(os.path.join(HERE, name), "rb") as f:
        return f.read()


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, content_type):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        # The XML request body (GetAllPackageDetailByPackageIDAndInsertToken) is read and not used:
        # every caller gets the same campaigns, as plain JSON, which ProcessData parses directly.
        self.rfile.read(int(self.headers.get("Content-Length", 0)))
        self.answer(read("campaigns.json"), "application/json; charset=utf-8")

    def do_GET(self):
        if urlsplit(self.path).path.endswith(".png"):
            self.answer(read("blank.png"), "image/png")
        else:
            self.send_error(404)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8931
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
