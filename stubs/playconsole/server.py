#!/usr/bin/env python3
# Stand-in for the Google Play developer console and its sign-in: a plain HTTP server on 127.0.0.1
# with pages holding the elements that GooglePlay.cs looks for. It accepts any sign-in and prints
# what each step submits. Start: python3 stubs/playconsole/server.py [port] (8766 if none is given).
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

LOGIN = b'''<form method="post"><input id="Email" name="Email"><input id="Passwd" name="Passwd" type="password"></form>'''

# One page; the hash (#ApkPlace, #PricingPlace, #MarketListingPlace, then ":p=" and the package)
# picks the view. Each save posts what the page holds to /record.
CONSOLE = r'''<html><body><div id="view"></div><script>
var view = document.getElementById('view');
function record(step, data) { data.step = step; data.app = location.hash.split(':p=')[1] || '';
  return fetch('/record', {method: 'POST', body: JSON.stringify(data)}); }
function button(text, click) { var b = document.createElement('button'); b.innerHTML = '<div>' + text + '</div>'; b.onclick = click; view.appendChild(b); }
function check(label) { return '<label><input type="checkbox">' + label + '</label>'; }
function field(selector) { return view.querySelector(selector); }
function upload(input, step, then) { input.onchange = function () { var f = input.files[0];
  fetch('/upload?step=' + step + '&name=' + f.name, {method: 'POST', body: f}).then(then); }; }
function saved(data, step) { record(step, data).then(function () { view.insertAdjacentHTML('beforeend', '<span>Your application was saved.</span>');
  button('Ready to publish', function () { view.insertAdjacentHTML('beforeend', '<span id="publish">Publish this app</span>');
    field('#publish').onclick = function () { record('published', {}).then(function () {
      view.insertAdjacentHTML('beforeend', '<span>Your application has been published.</span>'); }); }; }); }); }
function apk() { view.innerHTML = '<div>Upload an APK</div>';
  button('Upload your first APK', function () { view.insertAdjacentHTML('beforeend', '<input type="file" style="display:none">');
    upload(field('input'), 'apk', function () { button('Upload new APK'); }); }); }
function pricing() { var countries = ''; for (var i = 1; i < 140; i++) countries += check('Country ' + i);
  view.innerHTML = check('Select all countries') + countries + check('Korea') + check('Do not promote') + check('Meets the content guidelines') + check('I acknowledge that');
  var boxes = view.querySelectorAll('input');
  boxes[0].onchange = function () { for (var i = 1; i <= 140; i++) boxes[i].checked = boxes[0].checked; };
  button('Save', function () { var n = 0; for (var i = 1; i <= 140; i++) n += boxes[i].checked;
    saved({countries: n, korea: boxes[140].checked, doNotPromote: boxes[141].checked, guidelines: boxes[142].checked, acknowledged: boxes[143].checked}, 'pricing'); }); }
function listing() {
  view.innerHTML = '<div><div><select class="gwt-ListBox"><option>Applications<option>Games</select></div>' +
    '<div><div><select><option>Arcade<option>Cards</select></div><div><div><select><option>Low<option>Medium<option>High</select></div></div></div></div>' +
    '<input class="gwt-TextBox"><textarea class="gwt-TextArea"></textarea>' + check('Rated for every region') + '<label>Not submitting a promo video</label>' +
    '<h3 style="display:none">Images</h3><input type="file"><input type="file"><input type="file"><img><img><img><img><img><img><img><img><img>' +
    '<div><div><div><div><div><button><div>English</div></button></div></div></div></div></div>';
  var files = view.querySelectorAll('input[type=file]'), images = view.querySelectorAll('img');
  [[0, 2], [1, 4], [2, 8]].forEach(function (p) { upload(files[p[0]], 'image', function () { images[p[1]].src = URL.createObjectURL(files[p[0]].files[0]); }); });
  button('Save', function () { var s = view.querySelectorAll('select');
    saved({title: field('input.gwt-TextBox').value, description: field('textarea').value, type: s[0].value, category: s[1].value,
      rating: s[2].value, rated: field('input[type=checkbox]').checked}, 'listing'); }); }
function show() { var h = location.hash; if (h.indexOf('#ApkPlace') == 0) apk(); else if (h.indexOf('#PricingPlace') == 0) pricing();
  else if (h.indexOf('#MarketListingPlace') == 0) listing();
  else { view.innerHTML = ''; button('Add new application', function () {
    view.insertAdjacentHTML('beforeend', '<div><div><input value="Untitled"></div></div>');
    button('Upload APK', function () { record('app', {title: field('input').value}).then(apk); }); }); } }
window.onhashchange = show; show();
</script></body></html>'''


class Console(BaseHTTPRequestHandler):
    def answer(self, body):
        self.send_response(200)
        self.send_header('Content-Type', 'text/html')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        self.answer(LOGIN if urlsplit(self.path).path.endswith('ServiceLogin') else CONSOLE.encode())

    def do_POST(self):
        url = urlsplit(self.path)
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        if url.path.endswith('ServiceLogin'):
            print('signed in:', parse_qs(body.decode())['Email'][0], flush=True)
        elif url.path == '/upload':
            query = parse_qs(url.query)
            print(query['step'][0], 'uploaded:', query['name'][0], len(body), 'bytes', flush=True)
        else:
            print(json.dumps(json.loads(body), sort_keys=True), flush=True)
        self.answer(b'<html><body>Signed in.</body></html>')

    def log_message(self, format, *args):
        pass


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8766), Console).serve_forever()
