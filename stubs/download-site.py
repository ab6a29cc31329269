#!/usr/bin/env python3
# Stand-in for Apple's download site: a proxy on 127.0.0.1:8080 answering a GET with the file of
# that name in stubs/ (404 when none). It first builds the installer stand-in.
import http.server, os, subprocess

here = os.path.dirname(os.path.abspath(__file__))
subprocess.run(['mcs', '-out:' + here + '/BonjourPSSetup.exe', here + '/BonjourPSSetup.cs'], check=True)

class Site(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return os.path.join(here, os.path.basename(path))

http.server.HTTPServer(('127.0.0.1', 8080), Site).serve_forever()
