#!/usr/bin/env python3
"""Stand-in for the game's server: users, notices, uploaded levels, rankings and ratings.

Python 3 standard library only. Binds 127.0.0.1, takes requests in proxy form (the whole URL in
the request line) as well as plain paths, answers by the URL's path with JSON, and keeps its state
in memory. Start: python3 stubs/server/server.py [--port 8080] [--notice TEXT]...
"""
import argparse
import hashlib
import json
import secrets
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PAGE_SIZE = 20


class Refused(Exception):
    def __init__(self, code, message):
        super().__init__(message)
        self.code = code


class Game:
    def __init__(self, notices):
        self.lock = threading.Lock()
        self.notices = list(notices)
        self.users = {}  # name -> {"id", "jym"}
        self.levels = {}  # name -> level, kept in upload order

    def user(self, name, jym):
        user = self.users.get(name)
        if user is None or user["jym"] != jym:
            raise Refused(201, "unknown player")
        return user

    def level(self, name):
        if name not in self.levels:
            raise Refused(202, "no such level")
        return self.levels[name]

    def new_user(self, f):
        name = f.get("name", "")
        if not name:
            raise Refused(203, "empty name")
        if name in self.users:
            raise Refused(204, "name taken")
        user = {"id": len(self.users) + 1, "jym": secrets.token_hex(8)}
        self.users[name] = user
        return {"code": 101, "message": "ok", "data": dict(user)}

    def notice(self, f):
        return {"code": len(self.notices), "message": self.notices[-1] if self.notices else ""}

    def query_list(self, f):
        try:
            sort, page = int(f.get("fs", "")), int(f.get("ym", ""))
        except ValueError:
            raise Refused(205, "bad sort or page")
        if sort not in (0, 1, 2, 3) or page < 0:
            raise Refused(205, "bad sort or page")
        levels = list(self.levels.values())
        if sort == 0:
            levels.reverse()
        else:
            key = ("fl", "dl", "pn")[sort - 1]
            levels.sort(key=lambda level: self.summary(level)[key], reverse=True)
        shown = levels[page * PAGE_SIZE:(page + 1) * PAGE_SIZE]
        return {"code": 104, "message": "ok",
                "data": {"map_nums": len(levels), "data": [self.summary(level) for level in shown]}}

    @staticmethod
    def mean(values):
        return round(sum(values) / len(values), 2) if values else 0

    def summary(self, level):
        rates = level["rates"].values()
        return {"mn": level["mn"], "ts": level["ts"], "mu": level["mu"], "pn": level["pn"],
                "fl": self.mean([fun for fun, _ in rates]), "dl": self.mean([difficulty for _, difficulty in rates]),
                "av": self.mean([time for time, _ in level["marks"].values()])}

    def down_map(self, f):
        level = self.level(f.get("mn", ""))
        level["pn"] += 1
        return {"code": 103, "message": level["data"]}

    def upload_map(self, f):
        self.user(f.get("una", ""), f.get("jym", ""))
        name, data = f.get("mname", ""), f.get("data", "")
        if not name or name in self.levels:
            raise Refused(206, "level name taken")
        if f.get("mm", "") != hashlib.md5(data.encode("utf-8")).hexdigest().upper():
            raise Refused(207, "checksum does not match")
        self.levels[name] = {"mn": name, "ts": f.get("title", ""), "mu": f["una"], "data": data,
                             "pn": 0, "marks": {}, "rates": {}}
        return {"code": 102, "message": "ok"}

    def query_rank(self, f):
        level = self.level(f.get("mn", ""))
        ranking = sorted(level["marks"].items(), key=lambda mark: mark[1][0])
        rows = [{"ui": name, "ut": text} for name, (_, text) in ranking]
        data = {"fr": rows[:100]}
        names = [name for name, user in self.users.items() if str(user["id"]) == f.get("ui", "")]
        if not names or names[0] not in level["marks"]:
            return {"code": 105, "message": "ok", "data": data}
        place = [name for name, _ in ranking].index(names[0])
        data.update(ur=rows[max(0, place - 10):place][::-1], st=level["marks"][names[0]][1], sn=place + 1)
        return {"code": 106, "message": "ok", "data": data}

    def upload_mark(self, f):
        self.user(f.get("un", ""), f.get("uj", ""))
        level = self.level(f.get("mn", ""))
        try:
            time = float(f.get("ti", ""))
        except ValueError:
            raise Refused(208, "bad time")
        best = level["marks"].get(f["un"])
        if best is None or time < best[0]:
            level["marks"][f["un"]] = (time, f["ti"])
        return {"code": 105, "message": "ok"}

    def upload_rate(self, f):
        self.user(f.get("un", ""), f.get("uj", ""))
        level = self.level(f.get("mn", ""))
        try:
            fun, difficulty = int(f.get("fl", "")), int(f.get("dl", ""))
        except ValueError:
            raise Refused(209, "bad rating")
        if not (1 <= fun <= 10 and 1 <= difficulty <= 10):
            raise Refused(209, "bad rating")
        level["rates"][f["un"]] = (fun, difficulty)
        return {"code": 107, "message": "ok"}


ROUTES = {
    "/QQZC/new_user.php": Game.new_user, "/QQZC/notice.php": Game.notice,
    "/QQZC/query_list.php": Game.query_list, "/QQZC/down_map.php": Game.down_map,
    "/QQZC/upload_map.php": Game.upload_map, "/QQZC/query_rank.php": Game.query_rank,
    "/game/upload_mark.php": Game.upload_mark, "/game/upload_rate.php": Game.upload_rate,
}


class Handler(BaseHTTPRequestHandler):
    game = None

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        form = parse_qs(self.rfile.read(length).decode("utf-8"), keep_blank_values=True)
        fields = {key: values[0] for key, values in form.items()}
        route = ROUTES.get(urlsplit(self.path).path)
        status = 200
        try:
            if route is None:
                status = 404
                raise Refused(404, "no such path")
            with self.game.lock:
                answer = route(self.game, fields)
        except Refused as refusal:
            answer = {"code": refusal.code, "message": str(refusal)}
        body = json.dumps(answer, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_GET = do_POST

    def log_message(self, format, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--notice", action="append", default=[])
    args = parser.parse_args()
    Handler.game = Game(args.notice)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print(f"listening on 127.0.0.1:{server.server_address[1]}", flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
