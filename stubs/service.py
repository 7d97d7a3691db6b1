#!/usr/bin/env python3
"""Stand-in for the program's web service, on 127.0.0.1: captcha images and registration, the tool
page, the update list and the notices (from the files in service/), miner cores zipped from bin/,
and the web reports, of which it keeps the last per MAC. Usage: service.py [port]"""
import base64
import hashlib
import io
import json
import os
import random
import secrets
import struct
import sys
import zipfile
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HERE = os.path.dirname(os.path.abspath(__file__))
# 3x5 glyphs of the digits 0-9, rows from the top.
GLYPHS = ["111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
          "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111"]
codes = {}     # captcha session -> its code
accounts = {}  # email -> sha256 of the password
reports = {}   # MAC -> last web report


def captcha_png(code, scale=6):
    width, height = (len(code) * 4 + 1) * scale, 7 * scale
    pixels = [[random.randint(200, 255) for _ in range(width)] for _ in range(height)]
    for i, digit in enumerate(code):
        for bit, on in enumerate(GLYPHS[int(digit)]):
            if on == "1":
                x0, y0 = (1 + i * 4 + bit % 3) * scale, (1 + bit // 3) * scale
                for y in range(y0, y0 + scale):
                    for x in range(x0, x0 + scale):
                        pixels[y][x] = random.randint(0, 60)
    raw = b"".join(b"\0" + bytes(row) for row in pixels)

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 0, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


def register(q):
    code = codes.pop(q.get("session", ""), None)
    if code is None or q.get("vcode", "") != code:
        return {"state": "error", "msg": "验证码错误"}
    email, password = q.get("userLogin", ""), q.get("userPass", "")
    if "@" not in email:
        return {"state": "error", "msg": "邮箱格式错误"}
    if not password or password != q.get("reUserPass"):
        return {"state": "error", "msg": "两次输入的密码不匹配"}
    if q.get("agree") != "1":
        return {"state": "error", "msg": "请同意使用协议"}
    if email in accounts:
        return {"state": "error", "msg": "该邮箱已注册"}
    accounts[email] = hashlib.sha256(password.encode()).hexdigest()
    return {"state": "success", "msg": ""}


def zip_folder(name):
    folder, buffer = os.path.join(HERE, "bin", name), io.BytesIO()
    with zipfile.ZipFile(buffer, "w") as z:
        for file in sorted(os.listdir(folder)):
            z.write(os.path.join(folder, file), name + "/" + file)
    return buffer.getvalue()


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, kind="application/json; charset=utf-8", status=200):
        body = body if isinstance(body, bytes) else body.encode()
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def data(self, name):
        with open(os.path.join(HERE, "service", name), encoding="utf-8") as f:
            return f.read()

    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/api/vcode.ashx":
            session, code = secrets.token_hex(8), "".join(random.choice("0123456789") for _ in range(4))
            codes[session] = code
            self.answer(json.dumps({"session": session, "img": base64.b64encode(captcha_png(code)).decode()}))
        elif url.path == "/api/groupUser.ashx" and q.get("action") == "regUser":
            self.answer(json.dumps(register(q), ensure_ascii=False))
        elif url.path == "/softlist.aspx":
            self.answer(self.data("softlist.html"), "text/html; charset=utf-8")
        elif url.path in ("/api/update", "/api/notice"):
            self.answer(self.data(url.path[5:] + ".json"))
        elif url.path.startswith("/core/") and url.path.endswith(".zip"):
            self.answer(zip_folder(os.path.basename(url.path)[:-4]), "application/zip")
        elif url.path == "/api/report":
            self.answer(json.dumps(reports.get(q.get("mac"), reports), ensure_ascii=False, indent=1))
        else:
            self.answer("not found", "text/plain", 404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if urlparse(self.path).path != "/api/report":
            return self.answer("not found", "text/plain", 404)
        report = json.loads(body)
        reports[report.get("MAC", "")] = report
        self.answer(json.dumps({"state": "success"}))


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8077), Handler).serve_forever()
