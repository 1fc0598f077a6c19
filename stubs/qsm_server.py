#!/usr/bin/env python3
"""Stand-in for the access-control server (a PHP back end that these machines lack).

It answers the library's POSTs: a JSON array whose first element is the command code, answered
with {"status": int, "val": [strings], "option": {string: string}}. Status codes are QsmError's.
Accounts (per customer code: password, options per application name, optional password expiry
date) come from qsm_accounts.json beside this file; terminals it registers live in memory only.
Ids travel as 8 hex digits, little-endian.

    python3 stubs/qsm_server.py [--port N]     # 127.0.0.1, port 8780 unless told
"""
import argparse
import datetime
import json
import os
import secrets
import struct
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

UNREGISTERED_ID = 1
PASSWORD_MISMATCH = 4
SHARE_MISMATCH = 11
INVALID_SESSIONID = 21
NO_USABLE_APL = 56
UNKNOWN_CID = 57
RECENT_PASSWORD = 61
PASSWORD_EXPIRING = 65
PASSWORD_EXPIRED = 66

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "qsm_accounts.json"), encoding="utf-8") as f:
    ACCOUNTS = json.load(f)
terminals = {}   # entity id -> {cid, account, sid, d1, d2, token, elo}
login_ids = {}   # (cid, login) -> login entity id
logins = {}      # login entity id -> (cid, login)
volumes = {}     # (cid, login, volume) -> {account, date, password}
last_auth = {}   # (cid, login) -> (time, user agent)
lock = threading.Lock()


def to_hex(n):
    return struct.pack("<I", n).hex().upper()


def from_hex(s):
    return struct.unpack("<I", bytes.fromhex(s))[0]


def new_id(taken):
    while True:
        n = secrets.randbits(32)
        if n and n not in taken:
            return n


def login_entity(cid, login):
    if (cid, login) not in login_ids:
        elo = new_id(logins)
        login_ids[(cid, login)] = elo
        logins[elo] = (cid, login)
    return login_ids[(cid, login)]


def check_login(cid, login, password):
    account = ACCOUNTS[cid].get(login)
    if account is None:
        return UNREGISTERED_ID
    return 0 if account["password"] == password else PASSWORD_MISMATCH


def keyed_terminal(cid, req):
    """The terminal whose entity id, D1 and D2 are req[1], req[2] and req[3], or None."""
    t = terminals.get(from_hex(req[1]))
    if t and t["cid"] == cid and t["d1"] == req[2] and t["d2"] == req[3]:
        return t
    return None


def login_of(cid, hex_id):
    """The login that an entity id or a login entity id stands for, or None."""
    n = from_hex(hex_id)
    if n in terminals and terminals[n]["cid"] == cid:
        return terminals[n]["account"]
    if n in logins and logins[n][0] == cid:
        return logins[n][1]
    return None


def handle(cid, req, user_agent):
    code = req[0]
    if code == 110:
        return 0, ["qsm_%s.dat" % cid], {}
    if code in (101, 122, 127):
        status = check_login(cid, req[1], req[2])
        if status:
            return status, [], {}
        eid, sid = new_id(terminals), new_id({})
        d1, d2 = secrets.token_hex(16).upper(), secrets.token_hex(16).upper()
        terminals[eid] = {"cid": cid, "account": req[1], "sid": sid, "d1": d1, "d2": d2, "token": None, "elo": 0}
        return 0, [to_hex(sid), to_hex(eid), d2, d1], {}
    if code in (102, 104):
        t = keyed_terminal(cid, req)
        if t is None:
            return SHARE_MISMATCH, [], {}
        login = t["account"]
        if len(req) == 12:
            login = req[4]
            status = check_login(cid, login, req[5])
            if status:
                return status, [], {}
        t["account"], t["sid"], t["d2"] = login, new_id({}), secrets.token_hex(16).upper()
        t["elo"] = login_entity(cid, login)
        last_auth[(cid, login)] = (datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S"), user_agent)
        val = [to_hex(t["sid"]), t["d2"]]
        return 0, val + [to_hex(t["elo"])] if code == 104 else val, {}
    if code in (198, 196, 197):
        t = terminals.get(from_hex(req[1]))
        if t is None or t["cid"] != cid or to_hex(t["sid"]) != req[2]:
            return INVALID_SESSIONID, [], {}
        t["token"] = secrets.token_hex(16).upper()
        return 0, [t["token"], t["account"]] if code == 198 else [t["token"]], {}
    if code == 123:
        # The list is the account's licence for each application; a stand-in never grants one.
        return NO_USABLE_APL, [], {}
    if code in (132, 133):
        t = keyed_terminal(cid, req)
        if t is None:
            return SHARE_MISMATCH, [], {}
        login = login_of(cid, req[5]) if code == 133 else t["account"]
        options = ACCOUNTS[cid].get(login, {}).get("options", {})
        return 0, [], options.get(req[4], {})
    if code == 125:
        return (0 if login_of(cid, req[1]) else SHARE_MISMATCH), [], {}
    if code in (126, 129):
        return (0 if keyed_terminal(cid, req) else SHARE_MISMATCH), [], {}
    if code == 142:
        login = login_of(cid, req[1])
        if login is None:
            return SHARE_MISMATCH, [], {}
        expires = ACCOUNTS[cid][login].get("expires")
        if expires:
            days = (datetime.date.fromisoformat(expires) - datetime.date.today()).days
            if days < 0:
                return PASSWORD_EXPIRED, [], {}
            if days <= 7:
                return PASSWORD_EXPIRING, [], {}
        return 0, [], {}
    if code in (140, 141):
        t = keyed_terminal(cid, req)
        if t is None:
            return SHARE_MISMATCH, [], {}
        account = ACCOUNTS[cid][login_of(cid, req[6]) if code == 141 else t["account"]]
        if account["password"] != req[4]:
            return PASSWORD_MISMATCH, [], {}
        if req[5] == req[4]:
            return RECENT_PASSWORD, [], {}
        account["password"] = req[5]
        return 0, [], {}
    if code == 151:
        if req[1] not in ACCOUNTS[cid]:
            return UNREGISTERED_ID, [], {}
        password = secrets.token_urlsafe(9)
        volumes[(cid, req[1], req[2])] = {"account": req[3], "date": datetime.date.today().isoformat(),
                                          "password": password}
        return 0, [password], {}
    if code == 152:
        if req[1] not in ACCOUNTS[cid]:
            return UNREGISTERED_ID, [], {}
        option = {}
        if (cid, req[1], req[2]) in volumes:
            option["qsm_registerd_date"] = volumes[(cid, req[1], req[2])]["date"]
        if (cid, req[1]) in last_auth:
            option["qsm_last_auth_date"], option["qsm_browser_you_use"] = last_auth[(cid, req[1])]
        return 0, [], option
    return -1, [], {}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        cid = parse_qs(urlparse(self.path).query).get("cid", [""])[0]
        try:
            req = json.loads(body.decode("utf-8"))
            if not (isinstance(req, list) and req and isinstance(req[0], int)):
                raise ValueError("not a command array")
            if cid not in ACCOUNTS:
                status, val, option = UNKNOWN_CID, [], {}
            else:
                with lock:
                    status, val, option = handle(cid, req, self.headers.get("User-Agent", ""))
        except (ValueError, IndexError, KeyError, TypeError, struct.error):
            status, val, option = -1, [], {}
        data = json.dumps({"status": status, "val": val, "option": option}).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8780)
    port = parser.parse_args().port
    print("qsm stand-in listening on http://localhost:%d/auth.php" % port, flush=True)
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
