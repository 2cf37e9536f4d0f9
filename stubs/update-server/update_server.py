#!/usr/bin/env python3
"""Stand-in for the MELRAVO update server (the library's "http://www.updates.example/").

A small static HTTP server: it serves the files of the folder it is given, laid out as the addresses the
library asks for (Programs/<program name>/MELRAVO Updater.dat and .exe, Programs/MELRAVO Updater/...).
Runs and tests point the library at it with the http_proxy variable, so it answers proxy-style request
lines that carry the full address; doubled slashes and backslashes in a path count as one '/'.

usage: update_server.py PORT FOLDER   (binds 127.0.0.1; port 0 picks a free one and prints it)
"""
import http.server
import os
import re
import sys
import urllib.parse


def make_handler(folder):
    class Handler(http.server.BaseHTTPRequestHandler):
        def do_GET(self):
            path = urllib.parse.urlsplit(self.path).path if '://' in self.path else self.path
            parts = [p for p in re.split(r'[/\\]+', urllib.parse.unquote(path)) if p not in ('', '.', '..')]
            file_path = os.path.join(folder, *parts)
            if not parts or not os.path.isfile(file_path):
                self.send_error(404)
                return
            with open(file_path, 'rb') as f:
                data = f.read()
            self.send_response(200)
            self.send_header('Content-Type', 'application/octet-stream')
            self.send_header('Content-Length', str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        def log_message(self, format, *args):
            sys.stderr.write('update-server: ' + (format % args) + '\n')

    return Handler


def main():
    port, folder = int(sys.argv[1]), os.path.abspath(sys.argv[2])
    server = http.server.ThreadingHTTPServer(('127.0.0.1', port), make_handler(folder))
    print(server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
