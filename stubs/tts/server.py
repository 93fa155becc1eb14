#!/usr/bin/env python3
# Stand-in for the translate_tts speech service: a plain HTTP server on 127.0.0.1 that answers the
# request as a proxy would (it receives the absolute URL) with MP3 speech of q in the language tl,
# made by espeak-ng and lame. Start: python3 stubs/tts/server.py [port] (8765 if none is given).
import subprocess
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit


class Speech(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if not url.path.endswith('/translate_tts'):
            self.send_error(404)
            return
        query = parse_qs(url.query)
        voice = ['espeak-ng', '--stdout', '-v', query.get('tl', ['en'])[0], query.get('q', [''])[0]]
        wav = subprocess.run(voice, capture_output=True, check=True).stdout
        mp3 = subprocess.run(['lame', '--quiet', '-', '-'], input=wav, capture_output=True, check=True).stdout
        self.send_response(200)
        self.send_header('Content-Type', 'audio/mpeg')
        self.send_header('Content-Length', str(len(mp3)))
        self.end_headers()
        self.wfile.write(mp3)


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Speech).serve_forever()
