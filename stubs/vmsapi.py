#!/usr/bin/env python3
"""Stand-in for the VMS API server, not the real one: it serves on 127.0.0.1 the one call that
VMSCore makes, the ping. For each POST it prints the path, the form fields and the bearer token,
and answers 200 when a non-empty bearer token came, else 401.

Usage: python3 stubs/vmsapi.py [port]   (8085 when none)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs


class PingHandler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        fields = {name: values[0] for name, values in parse_qs(body).items()}
        scheme, _, token = self.headers.get("Authorization", "").partition(" ")
        token = token.strip() if scheme == "Bearer" else ""
        status = 200 if token else 401
        print(self.path, fields, "token=%r" % token, "->", status, flush=True)
        self.send_response(status)
        self.send_header("Content-Length", "0")
        self.end_headers()

    def log_message(self, *args):
        pass


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8085
HTTPServer(("127.0.0.1", port), PingHandler).serve_forever()
