#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server (SQL Server can't be had on these machines).

A small TDS 7.4 server for Mono's System.Data.SqlClient, on 127.0.0.1 at the port given
on the command line. Every statement is handed to SQLite (one database file) and what
SQLite computes is sent back. The T-SQL that the program uses and SQLite lacks is
translated, or registered as a function; nothing else is. A new database file is loaded
with the schema given by --schema.

    python3 tds_server.py --port 14330 --db MG.db --schema ../../src/Database/MG.sql
"""
import argparse
import datetime
import decimal
import os
import re
import socketserver
import sqlite3
import struct
import threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
DECIMAL_SCALE = 2          # every DECIMAL of the schema is DECIMAL(18,2)
EPOCH_1900 = datetime.datetime(1900, 1, 1)


# ---------------------------------------------------------------- dates
class SqlDate:
    def __init__(self, v): self.v = v


class SqlDateTime:
    def __init__(self, v): self.v = v


class SqlBit:
    def __init__(self, v): self.v = v


def parse_stored(text):
    """The one form dates are kept in: 'YYYY-MM-DD HH:MM:SS[.ffffff]'."""
    if text is None:
        return None
    text = text.decode() if isinstance(text, bytes) else str(text)
    for fmt in ("%Y-%m-%d %H:%M:%S.%f", "%Y-%m-%d %H:%M:%S", "%Y-%m-%d"):
        try:
            return datetime.datetime.strptime(text, fmt)
        except ValueError:
            pass
    raise ValueError("not a date: %r" % text)


def stored(dt):
    if dt.microsecond:
        return dt.strftime("%Y-%m-%d %H:%M:%S.%f")
    return dt.strftime("%Y-%m-%d %H:%M:%S")


sqlite3.register_converter("DATE", lambda b: SqlDate(parse_stored(b)))
for name in ("DATETIME", "DATETIME2", "SMALLDATETIME"):
    sqlite3.register_converter(name, lambda b: SqlDateTime(parse_stored(b)))
sqlite3.register_converter("BIT", lambda b: SqlBit(bool(int(float(b)))))
for name in ("DECIMAL", "NUMERIC", "MONEY"):
    sqlite3.register_converter(name, lambda b: decimal.Decimal(b.decode()).quantize(decimal.Decimal(1).scaleb(-DECIMAL_SCALE)))


def f_datepart(part, value):
    d = parse_stored(value) if value is not None else None
    if d is None:
        return None
    part = part.lower()
    if part in ("dw", "weekday", "w"):
        return d.isoweekday() % 7 + 1          # Sunday = 1 ... Saturday = 7
    if part in ("year", "yy", "yyyy"):
        return d.year
    if part in ("month", "mm", "m"):
        return d.month
    if part in ("day", "dd", "d"):
        return d.day
    raise ValueError("DATEPART " + part)


def f_dateadd(part, n, value):
    d = parse_stored(value) if value is not None else None
    if d is None or n is None:
        return None
    if part.lower() not in ("day", "dd", "d"):
        raise ValueError("DATEADD " + part)
    return stored(d + datetime.timedelta(days=int(n)))


def register_functions(db):
    db.create_function("YEAR", 1, lambda v: f_datepart("year", v), deterministic=True)
    db.create_function("MONTH", 1, lambda v: f_datepart("month", v), deterministic=True)
    db.create_function("DAY", 1, lambda v: f_datepart("day", v), deterministic=True)
    db.create_function("DATEPART", 2, f_datepart, deterministic=True)
    db.create_function("DATEADD", 3, f_dateadd, deterministic=True)
    db.create_function("GETUTCDATE", 0, lambda: stored(datetime.datetime.utcnow().replace(microsecond=0)))


# ---------------------------------------------------------------- T-SQL to SQLite
CODE_RULES = [
    (re.compile(r"\bINT\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", re.I),
     "INTEGER PRIMARY KEY AUTOINCREMENT"),
    (re.compile(r"\bISNULL\s*\(", re.I), "IFNULL("),
    (re.compile(r"\b(DATEADD|DATEPART)\s*\(\s*(\w+)\s*,", re.I), r"\1('\2',"),
    (re.compile(r"(?<![\w.@$])(\d+)(?=[A-Za-z_])"), r"\1 "),   # "5AND" reads "5 AND"
]
YMD = re.compile(r"^(\d{4})(\d{2})(\d{2})$")
YDM = re.compile(r"^(\d{4})-(\d{2})-(\d{2})(?: (\d{2}):(\d{2})(?::(\d{2}))?)?$")


def literal(text):
    """A date literal as SQL Server reads it: 'yyyyMMdd', or 'yyyy-dd-MM[ hh:mm[:ss]]' (day first)."""
    try:
        m = YMD.match(text)
        if m:
            return stored(datetime.datetime(int(m[1]), int(m[2]), int(m[3])))
        m = YDM.match(text)
        if m:
            return stored(datetime.datetime(int(m[1]), int(m[3]), int(m[2]),
                                            int(m[4] or 0), int(m[5] or 0), int(m[6] or 0)))
    except ValueError:
        pass
    return text


def translate(sql):
    out, i, n = [], 0, len(sql)
    while i < n:
        j = sql.find("'", i)
        if j < 0:
            j = n
        code = sql[i:j]
        for rule, repl in CODE_RULES:
            code = rule.sub(repl, code)
        out.append(code)
        if j >= n:
            break
        k = j + 1
        while True:
            k = sql.find("'", k)
            if k < 0:
                raise ValueError("unclosed quotation mark")
            if sql[k + 1:k + 2] == "'":
                k += 2
                continue
            break
        out.append("'" + literal(sql[j + 1:k].replace("''", "'")).replace("'", "''") + "'")
        i = k + 1
    return "".join(out)


CREATE_PROC = re.compile(r"^\s*CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?\s+AS\s+(.*)$", re.I | re.S)


# ---------------------------------------------------------------- TDS reading
class Reader:
    def __init__(self, data, pos=0):
        self.d, self.p = data, pos

    def take(self, n):
        b = self.d[self.p:self.p + n]
        self.p += n
        return b

    def u8(self): return self.take(1)[0]
    def u16(self): return struct.unpack("<H", self.take(2))[0]
    def u32(self): return struct.unpack("<I", self.take(4))[0]
    def u64(self): return struct.unpack("<Q", self.take(8))[0]
    def bvarchar(self): return self.take(self.u8() * 2).decode("utf-16-le")

    def plp(self):
        total = self.u64()
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        parts = []
        while True:
            size = self.u32()
            if size == 0:
                return b"".join(parts)
            parts.append(self.take(size))

    def typed_value(self):
        """TYPE_INFO then the value of an RPC parameter, as a Python value for SQLite."""
        t = self.u8()
        if t in (0x26, 0x68, 0x6D, 0x6F, 0x6E):          # INTN BITN FLTN DATETIMN MONEYN
            self.u8()
            size = self.u8()
            if size == 0:
                return None
            raw = self.take(size)
            if t == 0x26:
                return int.from_bytes(raw, "little", signed=size > 1)
            if t == 0x68:
                return raw[0]
            if t == 0x6D:
                return struct.unpack("<d" if size == 8 else "<f", raw)[0]
            if t == 0x6E:
                v = struct.unpack("<q", raw[4:] + raw[:4])[0] if size == 8 else struct.unpack("<i", raw)[0]
                return v / 10000.0
            if size == 8:
                days, ticks = struct.unpack("<iI", raw)
                return stored(EPOCH_1900 + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3)))
            days, minutes = struct.unpack("<HH", raw)
            return stored(EPOCH_1900 + datetime.timedelta(days=days, minutes=minutes))
        if t in (0x30, 0x34, 0x38, 0x7F, 0x32):          # fixed INT1 INT2 INT4 INT8 BIT
            size = {0x30: 1, 0x34: 2, 0x38: 4, 0x7F: 8, 0x32: 1}[t]
            return int.from_bytes(self.take(size), "little", signed=size > 1)
        if t in (0x6A, 0x6C):                            # DECIMALN NUMERICN
            self.u8(); self.u8()
            scale = self.u8()
            size = self.u8()
            if size == 0:
                return None
            sign = self.u8()
            v = decimal.Decimal(int.from_bytes(self.take(size - 1), "little")).scaleb(-scale)
            return float(v if sign else -v)
        if t in (0xE7, 0xEF, 0xA7, 0xAF, 0xA5, 0xAD):    # NVARCHAR NCHAR VARCHAR CHAR VARBINARY BINARY
            maxlen = self.u16()
            if t not in (0xA5, 0xAD):
                self.take(5)
            if maxlen == 0xFFFF:
                raw = self.plp()
            else:
                size = self.u16()
                raw = None if size == 0xFFFF else self.take(size)
            if raw is None:
                return None
            if t in (0xE7, 0xEF):
                return raw.decode("utf-16-le")
            return raw if t in (0xA5, 0xAD) else raw.decode("cp1252")
        if t in (0x63, 0x23):                            # NTEXT TEXT
            self.u32(); self.take(5)
            size = self.u32()
            if size == 0xFFFFFFFF:
                return None
            raw = self.take(size)
            return raw.decode("utf-16-le" if t == 0x63 else "cp1252")
        if t == 0x28:                                    # DATEN
            size = self.u8()
            if size == 0:
                return None
            days = int.from_bytes(self.take(3), "little")
            return stored(datetime.datetime.fromordinal(days + 1))
        if t == 0x2A:                                    # DATETIME2N
            scale = self.u8()
            size = self.u8()
            if size == 0:
                return None
            units = int.from_bytes(self.take(size - 3), "little")
            days = int.from_bytes(self.take(3), "little")
            seconds = decimal.Decimal(units).scaleb(-scale)
            return stored(datetime.datetime.fromordinal(days + 1) +
                          datetime.timedelta(microseconds=int(seconds * 1000000)))
        raise ValueError("parameter type 0x%02X is not supported" % t)


# ---------------------------------------------------------------- TDS writing
def bvarchar(s):
    b = s.encode("utf-16-le")
    return bytes([len(s)]) + b


def usvarchar(s):
    return struct.pack("<H", len(s)) + s.encode("utf-16-le")


def done(token, status, curcmd=0, count=0):
    return bytes([token]) + struct.pack("<HHQ", status, curcmd, count)


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return b"\xE3" + struct.pack("<H", len(body)) + body


def error_token(message, number=50000):
    body = (struct.pack("<iBB", number, 1, 16) + usvarchar(message[:4000]) +
            bvarchar("PririLioSQL") + bvarchar("") + struct.pack("<i", 1))
    return b"\xAA" + struct.pack("<H", len(body)) + body


def column_kind(values):
    kind = None
    for v in values:
        if v is None:
            continue
        if isinstance(v, SqlBit) or isinstance(v, bool):
            k = "bit"
        elif isinstance(v, SqlDate):
            k = "date"
        elif isinstance(v, SqlDateTime):
            k = "datetime"
        elif isinstance(v, decimal.Decimal):
            k = "decimal"
        elif isinstance(v, int):
            k = "int" if -2 ** 31 <= v < 2 ** 31 else "bigint"
        elif isinstance(v, float):
            k = "float"
        else:
            k = "nvarcharmax" if len(str(v)) > 4000 else "nvarchar"
        if kind is None or kind == k:
            kind = k
        elif {kind, k} <= {"int", "bigint"}:
            kind = "bigint"
        elif {kind, k} <= {"int", "bigint", "float", "decimal"}:
            kind = "float"
        elif {kind, k} <= {"nvarchar", "nvarcharmax"}:
            kind = "nvarcharmax"
        else:
            kind = "nvarcharmax"
    return kind or "nvarchar"


TYPE_INFO = {
    "int": b"\x26\x04", "bigint": b"\x26\x08", "bit": b"\x68\x01", "float": b"\x6D\x08",
    "decimal": bytes([0x6A, 17, 38, DECIMAL_SCALE]), "date": b"\x28", "datetime": b"\x6F\x08",
    "nvarchar": b"\xE7" + struct.pack("<H", 8000) + COLLATION,
    "nvarcharmax": b"\xE7\xFF\xFF" + COLLATION,
}


def encode_value(kind, v):
    if kind in ("nvarchar", "nvarcharmax"):
        if v is None:
            return b"\xFF\xFF" if kind == "nvarchar" else b"\xFF" * 8
        if isinstance(v, (SqlDate, SqlDateTime)):
            v = stored(v.v)
        elif isinstance(v, SqlBit):
            v = "1" if v.v else "0"
        b = str(v).encode("utf-16-le")
        if kind == "nvarchar":
            return struct.pack("<H", len(b)) + b
        return struct.pack("<QI", len(b), len(b)) + b + b"\x00\x00\x00\x00" if b else struct.pack("<QI", 0, 0)
    if v is None:
        return b"\x00"
    if kind == "int":
        return b"\x04" + struct.pack("<i", int(v))
    if kind == "bigint":
        return b"\x08" + struct.pack("<q", int(v))
    if kind == "bit":
        return b"\x01" + bytes([1 if (v.v if isinstance(v, SqlBit) else v) else 0])
    if kind == "float":
        return b"\x08" + struct.pack("<d", float(v))
    if kind == "decimal":
        q = int(decimal.Decimal(v).scaleb(DECIMAL_SCALE).to_integral_value())
        return b"\x11" + bytes([1 if q >= 0 else 0]) + abs(q).to_bytes(16, "little")
    if kind == "date":
        return b"\x03" + (v.v.toordinal() - 1).to_bytes(3, "little")
    if kind == "datetime":
        delta = v.v - EPOCH_1900
        ticks = round((delta.seconds + delta.microseconds / 1e6) * 300)
        return b"\x08" + struct.pack("<iI", delta.days, ticks)
    raise ValueError(kind)


def result_set(description, rows):
    names = [d[0] for d in description]
    kinds = [column_kind([r[i] for r in rows]) for i in range(len(names))]
    out = [b"\x81" + struct.pack("<H", len(names))]
    for name, kind in zip(names, kinds):
        out.append(struct.pack("<IH", 0, 0x0009) + TYPE_INFO[kind] + bvarchar(name[:128]))
    for r in rows:
        out.append(b"\xD1" + b"".join(encode_value(k, v) for k, v in zip(kinds, r)))
    return b"".join(out)


CURCMD = {"SELECT": 0xC1, "INSERT": 0xC3, "DELETE": 0xC4, "UPDATE": 0xC5}


# ---------------------------------------------------------------- the server
class Connection(socketserver.BaseRequestHandler):
    def setup(self):
        self.db = sqlite3.connect(self.server.db_path, timeout=30, isolation_level=None,
                                  detect_types=sqlite3.PARSE_DECLTYPES)
        register_functions(self.db)
        self.packet_size = 4096

    def finish(self):
        self.db.close()

    def recv_exact(self, n):
        buf = b""
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                raise ConnectionError
            buf += chunk
        return buf

    def read_message(self):
        data, kind = b"", None
        while True:
            header = self.recv_exact(8)
            kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
            data += self.recv_exact(length - 8)
            if status & 0x01:
                return kind, data

    def send(self, payload, kind=0x04):
        room = self.packet_size - 8
        chunks = [payload[i:i + room] for i in range(0, len(payload), room)] or [b""]
        out = []
        for i, chunk in enumerate(chunks):
            last = i == len(chunks) - 1
            out.append(struct.pack(">BBHHBB", kind, 1 if last else 0, len(chunk) + 8, 0, (i + 1) % 256, 0) + chunk)
        self.request.sendall(b"".join(out))

    def handle(self):
        try:
            while True:
                kind, data = self.read_message()
                if kind == 0x12:
                    self.prelogin()
                elif kind == 0x10:
                    self.login(data)
                elif kind == 0x01:
                    self.send(self.run(self.batch_text(data), {}, rpc=False))
                elif kind == 0x03:
                    self.send(self.rpc(data))
                elif kind == 0x06:
                    self.send(done(0xFD, 0x0020))
        except (ConnectionError, OSError):
            pass

    def prelogin(self):
        options = [(0x00, bytes([16, 0, 0x10, 0x3C, 0, 0])), (0x01, b"\x02"), (0x02, b"\x00"),
                   (0x03, b""), (0x04, b"\x00")]
        offset = len(options) * 5 + 1
        head, body = b"", b""
        for token, value in options:
            head += struct.pack(">BHH", token, offset + len(body), len(value))
            body += value
        self.send(head + b"\xFF" + body)

    def login(self, data):
        requested = struct.unpack("<I", data[8:12])[0]
        if 512 <= requested <= 32767:
            self.packet_size = requested
        size = str(self.packet_size)
        ack_body = b"\x01" + bytes([0x74, 0, 0, 4]) + bvarchar("Microsoft SQL Server") + bytes([16, 0, 0x10, 0x3C])
        self.send(envchange(1, bvarchar("MG"), bvarchar("master")) +
                  envchange(7, bytes([5]) + COLLATION, b"\x00") +
                  b"\xAD" + struct.pack("<H", len(ack_body)) + ack_body +
                  envchange(4, bvarchar(size), bvarchar("4096")) +
                  done(0xFD, 0))

    @staticmethod
    def batch_text(data):
        headers = struct.unpack("<I", data[:4])[0]
        return data[headers:].decode("utf-16-le")

    def rpc(self, data):
        r = Reader(data, struct.unpack("<I", data[:4])[0])
        length = r.u16()
        if length == 0xFFFF:
            proc, name = r.u16(), None
        else:
            proc, name = None, r.take(length * 2).decode("utf-16-le")
        r.u16()
        params = []
        while r.p < len(data):
            pname = r.bvarchar()
            r.u8()
            params.append((pname, r.typed_value()))
        if proc == 10:                                   # sp_executesql @stmt, @params, values
            sql = params[0][1]
            values = {p[0].lstrip("@").lower(): p[1] for p in params[2:]}
            return self.run(sql, values, rpc=True)
        if proc is not None:
            return error_token("procedure id %d is not supported" % proc) + done(0xFE, 0x0002)
        name = name.split(".")[-1].strip("[]")
        row = self.db.execute("SELECT BODY FROM __PROCEDURES WHERE NAME = ? COLLATE NOCASE", (name,)).fetchone()
        if row is None:
            return error_token("Could not find stored procedure '%s'." % name, 2812) + done(0xFE, 0x0002)
        return self.run(row[0], {p[0].lstrip("@").lower(): p[1] for p in params}, rpc=True, translated=True)

    def run(self, sql, values, rpc, translated=False):
        try:
            reply = execute(self.db, sql, values, translated)
        except (sqlite3.Error, ValueError, KeyError) as e:
            return error_token(str(e)) + done(0xFE if rpc else 0xFD, 0x0002)
        tokens, verb, count = reply
        if rpc:
            return tokens + done(0xFF, 0x0010 | 0x0001, verb, count) + done(0xFE, 0)
        return tokens + done(0xFD, 0x0010, verb, count)


class Parameters(dict):
    """@NAME values, looked up as SQL Server does: without regard to case."""
    def __getitem__(self, name):
        return dict.__getitem__(self, name.lower())


def execute(db, sql, values, translated=False):
    """Runs one statement; returns (tokens, curcmd, row count)."""
    m = CREATE_PROC.match(sql)
    if m:
        db.execute("INSERT OR REPLACE INTO __PROCEDURES(NAME, BODY) VALUES (?, ?)",
                   (m.group(1), translate(m.group(2).strip().rstrip(";"))))
        return b"", 0, 0
    text = sql if translated else translate(sql)
    cur = db.execute(text, Parameters(values))
    verb = CURCMD.get(text.strip().split(None, 1)[0].upper() if text.strip() else "", 0)
    if cur.description:
        rows = cur.fetchall()
        return result_set(cur.description, rows), 0xC1, len(rows)
    return b"", verb, max(cur.rowcount, 0)


def create_database(path, schema):
    db = sqlite3.connect(path, isolation_level=None)
    register_functions(db)
    db.execute("CREATE TABLE __PROCEDURES (NAME TEXT PRIMARY KEY COLLATE NOCASE, BODY TEXT)")
    with open(schema, encoding="utf-8") as f:
        script = f.read()
    script = re.sub(r"--[^\n]*", "", script)
    # text compares ignoring case, as the collation announced to the client (SQL_Latin1_General_CP1_CI_AS)
    script = re.sub(r"\bN?(?:VAR)?CHAR\s*\([^)]*\)", r"\g<0> COLLATE NOCASE", script, flags=re.I)
    for statement in re.split(r";\s*(?:\n|$)", script):
        if statement.strip():
            execute(db, statement, {})
    db.close()


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", type=int, required=True)
    ap.add_argument("--db", required=True)
    ap.add_argument("--schema", required=True)
    args = ap.parse_args()
    if not os.path.exists(args.db):
        create_database(args.db, args.schema)
    server = Server(("127.0.0.1", args.port), Connection)
    server.db_path = args.db
    print("SQL Server stand-in on 127.0.0.1:%d, database %s" % (args.port, args.db), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
