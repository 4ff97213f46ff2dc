#!/usr/bin/env python3
"""Stands in for the outside hosts the program names, reached as its HTTP proxy (http_proxy).

Answers from the tables in data/, nothing canned:
  GET  www.bankofcanada.ca/en/markets/csv/exchange_eng.csv        rates feed (exchange_rates.csv)
  GET  sg.finance.yahoo.com/lookup?s=TEXT                         lookup page (companies.csv)
  GET  download.finance.yahoo.com/d/quotes.csv/q?s=A+B&f=snl1     quotes CSV (companies.csv)
  POST www.worldlingo.com/<account>/api  wl_data, wl_srclang, wl_trglang: word-by-word translation
                                         (dictionary.csv)
  GET  www.infopanes.example/server/panes/infopanes/<id>/paneldata.php?keyword=K  share commands
  GET  www.wordmenu.example/hwserver/<name>/infopanes/<id>/isavailable.php?keyword=K  1 or 0
                                         (infopanes.json)
  GET  www.wordmenu.example/hwwin/update/version.txt                (version.txt)
Anything else (a host, path, language or pane it lacks): 404.
Usage: server.py PORT_FILE; binds 127.0.0.1:$STUBS_PORT (0: a free port), writes the port to PORT_FILE.
"""
import csv, datetime, html, json, os, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlsplit

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data')


def table(name):
    with open(os.path.join(DATA, name), encoding='utf-8', newline='') as f:
        return list(csv.DictReader(f))


def panes():
    with open(os.path.join(DATA, 'infopanes.json'), encoding='utf-8') as f:
        return json.load(f)


def rates(q):
    lines = ['# Exchange rates in Canadian dollars', '#',
             'Date (<m>/<d>/<year>),' + datetime.date.today().strftime('%m/%d/%Y')]
    lines += ['%s,%s' % (r['name'], r['cad_per_unit']) for r in table('exchange_rates.csv')]
    return 'text/csv', '\n'.join(lines) + '\n'


def lookup(q):
    text = q.get('s', [''])[0].strip().lower()
    found = [c for c in table('companies.csv')
             if text and (text == c['symbol'].lower() or text in c['name'].lower())]
    rows = ''.join('<tr><td>%s</td><td>%s</td></tr>' % (html.escape(c['symbol']), html.escape(c['name']))
                   for c in found)
    link = ('<a href="/q?s=%s">View Quotes for All Above Symbols</a>' % '+'.join(quote(c['symbol']) for c in found)
            if found else '<p>No results</p>')
    return 'text/html', '<html><body><table>%s</table>%s</body></html>' % (rows, link)


def quotes(q):
    companies = {c['symbol'].upper(): c for c in table('companies.csv')}
    fields = re.findall(r'[a-z]\d?', q.get('f', ['snl1'])[0])
    lines = []
    for s in re.split(r'[\s,]+', q.get('s', [''])[0].strip()):
        c = companies.get(s.upper())
        values = {'s': '"%s"' % s, 'n': '"%s"' % c['name'] if c else 'N/A',
                  'l1': '%.2f' % float(c['price']) if c else 'N/A'}
        lines.append(','.join(values.get(f, 'N/A') for f in fields))
    return 'text/csv', '\r\n'.join(lines) + '\r\n'


def translate(q):
    src, trg = q.get('wl_srclang', [''])[0], q.get('wl_trglang', [''])[0]
    words = table('dictionary.csv')
    if not words or src not in words[0] or trg not in words[0]:
        return None
    d = {w[src].lower(): w[trg] for w in words}

    def word(m):
        t = d.get(m.group(0).lower(), m.group(0))
        return t[:1].upper() + t[1:] if m.group(0)[:1].isupper() else t
    return 'text/plain', re.sub(r'\w+', word, q.get('wl_data', [''])[0])


def panel_data(q, pane):
    p = panes().get(pane)
    if not p or 'share' not in p:
        return None
    k = q.get('keyword', [''])[0]
    items = p['share'] if re.search(p['match'], k) else []
    commands = {str(i + 1): {'label': s['label'], 'command_function': 'show_link', 'parent': '0',
                             'urls': {'_': {'url': s['url'].replace('{keyword}', quote(k)), 'method': 'GET'}}}
                for i, s in enumerate(items)}
    return 'application/json', json.dumps(commands)


def is_available(q, pane):
    p = panes().get(pane)
    return 'text/plain', '1' if p and re.search(p['match'], q.get('keyword', [''])[0]) else '0'


def version(q):
    with open(os.path.join(DATA, 'version.txt'), encoding='utf-8') as f:
        return 'text/plain', f.read().strip()


ROUTES = [
    ('GET', 'www.bankofcanada.ca', r'/en/markets/csv/exchange_eng\.csv', rates),
    ('GET', 'sg.finance.yahoo.com', r'/lookup', lookup),
    ('GET', 'download.finance.yahoo.com', r'/d/quotes\.csv(?:/q)?', quotes),
    ('POST', 'www.worldlingo.com', r'/[^/]+/api', translate),
    ('GET', 'www.infopanes.example', r'/server/panes/infopanes/([^/]+)/paneldata\.php', panel_data),
    ('GET', 'www.wordmenu.example', r'/hwserver/[^/]+/infopanes/([^/]+)/isavailable\.php', is_available),
    ('GET', 'www.wordmenu.example', r'/hwwin/update/version\.txt', version),
]


class Handler(BaseHTTPRequestHandler):
    def handle_one(self, method):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get('Host', '').split(':')[0]).lower()
        query = url.query
        if method == 'POST':
            query = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8')
        q = parse_qs(query, keep_blank_values=True)
        for m, h, pattern, handler in ROUTES:
            match = re.fullmatch(pattern, url.path)
            if m == method and h == host and match:
                reply = handler(q, *match.groups())
                if reply:
                    return self.answer(200, *reply)
        self.answer(404, 'text/plain', 'Not found\n')

    def answer(self, code, ctype, body):
        data = body.encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', ctype + '; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.handle_one('GET')

    def do_POST(self):
        self.handle_one('POST')


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(os.environ.get('STUBS_PORT') or 0)), Handler)
    with open(sys.argv[1], 'w') as f:
        f.write(str(server.server_address[1]))
    server.serve_forever()
