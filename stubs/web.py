#!/usr/bin/env python3
"""Stand-in for the web pages that EnglishSettings.xml's Internet section names (the product's site,
its Utile pages and the Tranzila payment service), on Python's standard library.

Usage: web.py PORT DIR. Every request is appended to DIR/requests.log as "METHOD PATH BODY" (the body
read as windows-1255, as CExtraHTTP sends it). GetIP answers the caller's address, InternetTime the
current date and time, SendMail keeps the posted mail in DIR/mails.log and answers -true- (-false- when
a field is missing), Tranzila always declines (TRANZILA_ANSWER); any other page echoes the request line.
"""
import datetime
import os
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer

TRANZILA_ANSWER = "004"
MAIL_FIELDS = ("mail_sender", "mail_reciver", "mail_subject", "mail_msg")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.answer("")

    def do_POST(self):
        self.answer(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("cp1255"))

    def answer(self, body):
        line = "%s %s %s" % (self.command, self.path, body)
        with open(os.path.join(self.server.dir, "requests.log"), "a", encoding="utf-8") as log:
            log.write(line + "\n")
        page = urllib.parse.urlsplit(self.path).path.rstrip("/").split("/")[-1]
        if page == "GetIP":
            text = self.client_address[0]
        elif page == "InternetTime":
            text = datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")
        elif page == "SendMail":
            fields = urllib.parse.parse_qs(body, keep_blank_values=True)
            if all(name in fields for name in MAIL_FIELDS):
                with open(os.path.join(self.server.dir, "mails.log"), "a", encoding="utf-8") as mails:
                    mails.write("|".join(fields[name][0] for name in MAIL_FIELDS) + "\n")
                text = "<html><body>-true-</body></html>"
            else:
                text = "<html><body>-false-</body></html>"
        elif page == "Tranzila":
            text = TRANZILA_ANSWER
        else:
            text = line
        data = text.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


def main():
    server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.dir = sys.argv[2]
    server.serve_forever()


if __name__ == "__main__":
    main()
