#!/usr/bin/env python3
"""STAND-IN for the two monitoring servers that DemoApp talks to (the Evsavo web service and the
Application Manager server), which can't be had here. It answers every address that
src/DemoApp/GeneralUtils.cs calls, worked out from those callers, and keeps in memory the
transactions that it is sent. Its sign-in is a plain stand-in: one account, given when it starts.
A request through it as a proxy (absolute address in the request line) must carry that account
as Basic proxy credentials, or it is answered 407. GET /stub/transactions?name=N returns the
stored seqinfo XML of a transaction, so that a test can read what the server holds.

    python3 server.py --user USER --password PASSWORD [--https-port 443 --http-port 8080
                      --cert cert.pem --key key.pem]
"""
import argparse, base64, json, ssl, threading, uuid
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, unquote_plus, urlsplit
from xml.sax.saxutils import escape

LOCATIONS = [("North America", ["California", "New Jersey", "Texas", "Seattle"]),
             ("Europe", ["London", "Munich", "Sweden"]),
             ("Asia", ["Singapore", "Tokyo", "Mumbai"])]

store = {}  # monitor id -> {"name", "pollinterval", "xml"}
lock = threading.Lock()
args = None


def form(body):
    """The fields of a form body; seqinfo is the last field and holds the rest, XML and all."""
    body, _, seqinfo = body.partition("&seqinfo=")
    fields = {k: v for k, v in parse_qsl(body, keep_blank_values=True)}
    if seqinfo:
        fields["seqinfo"] = unquote_plus(seqinfo)
    return fields


def steps(xml):
    return [url.get("address", "") for url in ET.fromstring(xml.encode("utf-8")).iter("Url")]


def find(name=None, monitor_id=None):
    with lock:
        if monitor_id is not None:
            return monitor_id if monitor_id in store else None
        return next((i for i, t in store.items() if t["name"] == name), None)


def keep(monitor_id, name, fields):
    steps(fields["seqinfo"])  # refuses what is not the XML of a sequence
    with lock:
        store[monitor_id] = {"name": name, "pollinterval": fields.get("pollinterval"), "xml": fields["seqinfo"]}
    print("stored transaction %r id=%s pollinterval=%s seqinfo=%s"
          % (name, monitor_id, fields.get("pollinterval"), fields["seqinfo"]), flush=True)


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, text, headers=()):
        data = text.encode("utf-8")
        self.send_response(code)
        for key, value in headers:
            self.send_header(key, value)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.handle_request({})

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.handle_request(form(self.rfile.read(length).decode("utf-8")))

    def handle_request(self, fields):
        if self.path.startswith("http://"):
            expected = "Basic " + base64.b64encode(("%s:%s" % (args.user, args.password)).encode()).decode()
            if self.headers.get("Proxy-Authorization") != expected:
                return self.answer(407, "Proxy Authentication Required",
                                   [("Proxy-Authenticate", 'Basic realm="stand-in proxy"')])
        url = urlsplit(self.path)
        query = dict(parse_qsl(url.query))
        fields.update(query)
        path, action = url.path, query.get("actionmethod")
        signed_in = ((fields.get("username") or fields.get("userName")) == args.user
                     and fields.get("password") == args.password)
        try:
            if path == "/" or action == "getWebAppLocations":
                return self.answer(200, "" if path == "/" else "".join(
                    "%s:;:%s:-:" % (group, "".join(city + "," for city in cities)) for group, cities in LOCATIONS))
            if path == "/stub/transactions":
                found = find(name=query.get("name"))
                return self.answer(200, store[found]["xml"]) if found else self.answer(404, "Transaction not found")
            if path == "/androidModule.do":
                if signed_in and fields.get("execute") == "userAuthentication":
                    return self.answer(200, json.dumps({"status": "success", "apikey": uuid.uuid5(uuid.NAMESPACE_URL, args.user).hex}))
                return self.answer(200, json.dumps({"status": "failure", "message": "Invalid user name or password"}))
            if path == "/AppManager/json/Authenticator":
                if fields.get("j_username") == args.user and fields.get("j_password") == args.password:
                    return self.answer(200, json.dumps({"response-code": "4000", "response": {
                        "result": [{"APIKey": uuid.uuid5(uuid.NAMESPACE_DNS, args.user).hex}]}}))
                return self.answer(200, json.dumps({"response-code": "4004", "response": {"error": "Invalid user name or password"}}))
            if not signed_in:
                return self.answer(401, "Invalid user name or password")
            if path == "/webapp/getAllTransactions":
                with lock:
                    rows = "".join("<TRANSACTION><NAME>%s</NAME><MONITORID>%s</MONITORID></TRANSACTION>"
                                   % (escape(t["name"]), i) for i, t in store.items())
                return self.answer(200, "<TRANSACTIONS>%s</TRANSACTIONS>" % rows)
            if path == "/webapp/getTransactionDetails":
                found = find(monitor_id=fields.get("seqname"))
                if not found:
                    return self.answer(404, "Transaction not found")
                urls = "".join("<URL>%s</URL>" % escape(s) for s in steps(store[found]["xml"]))
                return self.answer(200, "<TRANSACTION>%s</TRANSACTION>" % urls)
            if path == "/createurlsequence.do" and action == "createUrlSeq":
                with lock:
                    monitor_id = str(1000 + len(store))
                keep(monitor_id, fields["transactionname"], fields)
                return self.answer(200, "Created Successfully")
            if path == "/createurlsequence.do" and action == "updateUrlSeq":
                found = (find(monitor_id=fields.get("transactionid")) if query.get("type") == "newtool"
                         else find(name=fields.get("transactionID")))
                if not found:
                    return self.answer(404, "Transaction not found")
                keep(found, store[found]["name"], fields)
                return self.answer(200, "Created Successfully")
            if path == "/createurlsequence.do" and action == "getAllTransactions":
                with lock:
                    return self.answer(200, ",".join(t["name"] for t in store.values()))
            if path == "/createurlsequence.do" and action == "getTransactionDetails":
                found = find(name=fields.get("resourceID"))
                if not found:
                    return self.answer(404, "Transaction not found")
                return self.answer(200, ":-:".join(steps(store[found]["xml"])))
        except (KeyError, ET.ParseError) as e:
            return self.answer(400, "Bad request: %s" % e)
        self.answer(404, "Not found")


def main():
    global args
    parser = argparse.ArgumentParser(description=__doc__.split("\n\n")[0])
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    parser.add_argument("--https-port", type=int, default=443)
    parser.add_argument("--http-port", type=int, default=8080)
    parser.add_argument("--cert", default="certs/server.pem")
    parser.add_argument("--key", default="certs/server.key")
    args = parser.parse_args()
    https = ThreadingHTTPServer(("127.0.0.1", args.https_port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(args.cert, args.key)
    https.socket = context.wrap_socket(https.socket, server_side=True)
    http = ThreadingHTTPServer(("127.0.0.1", args.http_port), Handler)
    threading.Thread(target=http.serve_forever, daemon=True).start()
    print("stand-in monitoring server: https://127.0.0.1:%d and http://127.0.0.1:%d, account %s"
          % (args.https_port, args.http_port, args.user), flush=True)
    https.serve_forever()


if __name__ == "__main__":
    main()
