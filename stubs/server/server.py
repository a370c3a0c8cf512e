#!/usr/bin/env python3
"""
Stand-in for the data and update server (ServerPath / ServerPathDat / TryUrl of system.ini).
Every answer is built from DATA_DIR when it is asked for:
  /dat/NAME.bin              the files of DATA_DIR/NAME joined the way BinaryOperation.FileCombine
                             writes them: "[file_cut.file_period.filename=FILE]" (Shift_JIS), then
                             the file's bytes, for each file
  /dat/NAME.bin.gz           the same, gzip-compressed (business.bin.gz: DATA_DIR/business holding
                             business.csv, credit.csv and financial.csv)
  /revdat.aspx?...           appends the query as a line to DATA_DIR/revdat.log and answers OK
  /datfile.aspx?type=update  an LHA archive (-lh0-, header level 0) of DATA_DIR/update's files
                             (type=T: of DATA_DIR/T's files)
  anything else              a plain HTML page (stand-in for the trial banner ad)
A missing folder answers 404.

usage: python3 server.py DATA_DIR [PORT]   (127.0.0.1, PORT defaults to 8765; 0 takes a free one)
The first line written to stdout is the server's URL.
"""
import gzip
import os
import sys
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

DATA_DIR = ""


def folder_files(name):
    """DATA_DIR/name のファイル (名前順)。フォルダが無ければ None"""
    folder = os.path.join(DATA_DIR, name)
    if not name or "/" in name or name.startswith(".") or not os.path.isdir(folder):
        return None
    return [os.path.join(folder, f) for f in sorted(os.listdir(folder))
            if os.path.isfile(os.path.join(folder, f))]


def file_combine(files):
    """BinaryOperation.FileCombine と同じ形に 1 つにまとめる"""
    out = b""
    for path in files:
        out += ("[file_cut.file_period.filename=%s]" % os.path.basename(path)).encode("shift_jis")
        with open(path, "rb") as f:
            out += f.read()
    return out


def crc16(data):
    """LHA の CRC-16 (多項式 0xA001、初期値 0)"""
    crc = 0
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def dos_time(mtime):
    t = time.localtime(mtime)
    return ((t.tm_hour << 11) | (t.tm_min << 5) | (t.tm_sec // 2),
            (max(t.tm_year - 1980, 0) << 9) | (t.tm_mon << 5) | t.tm_mday)


def lha_archive(files):
    """無圧縮 (-lh0-)、ヘッダレベル 0 の LHA 書庫"""
    out = b""
    for path in files:
        with open(path, "rb") as f:
            data = f.read()
        name = os.path.basename(path).encode("shift_jis")
        tm, dt = dos_time(os.path.getmtime(path))
        body = (b"-lh0-" + len(data).to_bytes(4, "little") + len(data).to_bytes(4, "little")
                + tm.to_bytes(2, "little") + dt.to_bytes(2, "little") + b"\x20\x00"
                + bytes([len(name)]) + name + crc16(data).to_bytes(2, "little"))
        out += bytes([len(body), sum(body) & 0xFF]) + body + data
    return out + b"\x00"


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body, ctype="application/octet-stream"):
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        path = url.path
        if path.startswith("/dat/") and (path.endswith(".bin") or path.endswith(".bin.gz")):
            name = path[len("/dat/"):].split(".bin")[0]
            files = folder_files(name)
            if files is None:
                return self.answer(404, b"Not Found", "text/plain")
            body = file_combine(files)
            return self.answer(200, gzip.compress(body) if path.endswith(".gz") else body)
        if path.lower() == "/revdat.aspx":
            with open(os.path.join(DATA_DIR, "revdat.log"), "a", encoding="utf-8") as f:
                f.write(url.query + "\n")
            return self.answer(200, b"OK", "text/plain")
        if path.lower() == "/datfile.aspx":
            files = folder_files(parse_qs(url.query).get("type", [""])[0])
            if files is None:
                return self.answer(404, b"Not Found", "text/plain")
            return self.answer(200, lha_archive(files))
        page = "<html><head><title>KabuChart</title></head><body><p>株チャート 試用版</p></body></html>"
        return self.answer(200, page.encode("utf-8"), "text/html; charset=utf-8")


def main():
    global DATA_DIR
    DATA_DIR = os.path.abspath(sys.argv[1])
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("http://127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
