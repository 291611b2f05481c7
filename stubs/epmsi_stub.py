#!/usr/bin/env python3
"""Stand-in for the e-PMSI platform, which can't be had here.

It serves a folder of transmitted archives named <finess>.<annee>.<periode>.<version>.zip.
For GET /?finess=F&annee=A&periode=P it finds that FINESS, year and period's newest version
and answers in KEY=VALUE lines:
    ORM_NUM_VERSION=<version>
    SIGNATURE_ARCHIVE=<MD5 of the archive's bytes, in hexadecimal>
When it has no archive for them, the reply has no ORM_NUM_VERSION line.

Usage: python3 epmsi_stub.py FOLDER [PORT]   (bound to 127.0.0.1, port 8765 by default)
"""
import hashlib
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

FOLDER = sys.argv[1]
PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 8765


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        query = {k: v[0] for k, v in parse_qs(urlparse(self.path).query).items()}
        prefix = "%s.%s.%s." % (query.get("finess"), query.get("annee"), query.get("periode"))
        versions = {}
        for name in os.listdir(FOLDER):
            match = re.fullmatch(re.escape(prefix) + r"(\d+)\.zip", name)
            if match:
                versions[int(match.group(1))] = (match.group(1), name)
        body = ""
        if versions:
            version, name = versions[max(versions)]
            with open(os.path.join(FOLDER, name), "rb") as archive:
                signature = hashlib.md5(archive.read()).hexdigest().upper()
            body = "ORM_NUM_VERSION=%s\nSIGNATURE_ARCHIVE=%s\n" % (version, signature)
        data = body.encode("ascii")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
