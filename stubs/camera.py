#!/usr/bin/env python3
"""Stand-in for the network camera that VCATest's viewer control talks to: no video, only the
account check, a table of API settings and a queue of status events. The account is admin / 9999.
Start: python3 stubs/camera.py PORT   (binds 127.0.0.1 only)
  GET /live                  account check
  GET /get?name=N            the value of N
  GET /set?name=N&value=V    stores V under N; getmachinecode is read-only
  GET /status                the queued status events, one a line, each handed out once
  GET /event?code=C          queues status event C (1 = alarm input on, 2 = motion on)
Each answer is a code, a line, then the value: 200 OK, 205 NG, 210 NS, 215 UW, 220 UA."""
import base64, sys, threading, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

ACCOUNT = 'Basic ' + base64.b64encode(b'admin:9999').decode()
READ_ONLY = {'getmachinecode': '%012X' % uuid.getnode()}
settings = dict(READ_ONLY)
events = []
lock = threading.Lock()


class Camera(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query, keep_blank_values=True)
        name = query.get('name', [''])[0]
        with lock:
            if url.path == '/event':
                events.append(query['code'][0])
                answer = '200'
            elif self.headers.get('Authorization') != ACCOUNT:
                answer = '220'
            elif url.path == '/live':
                answer = '200'
            elif url.path == '/status':
                answer = '\n'.join(['200'] + events)
                events.clear()
            elif url.path not in ('/get', '/set') or not name:
                answer = '215'
            elif url.path == '/get':
                answer = '200\n' + settings[name] if name in settings else '210'
            elif name in READ_ONLY:
                answer = '205'
            else:
                settings[name] = query.get('value', [''])[0]
                answer = '200'
        body = answer.encode()
        self.send_response(200)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Camera).serve_forever()
