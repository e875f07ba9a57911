#!/usr/bin/env python3
"""Whistler TRX scanner stand-in (a device these machines lack), on a pseudo-terminal linked as a serial port.

Answers the program's frames (STX code data ETX sum, sum = low byte of code..ETX): 'L' with the 96 LCD
characters and 3 icon bytes, 'A' with the 16 status bytes, 'a' with a 322-byte call record; each key code
('K') is printed and shown on the last LCD line. What it shows comes from a JSON scenario file.
Usage: scanner.py SCENARIO.json [--port /dev/ttyUSB0]"""
import json, os, select, signal, struct, sys, tty
from datetime import datetime

STX, ETX = 0x02, 0x03
REQUEST_LENGTHS = {ord('L'): 0, ord('A'): 0, ord('a'): 0, ord('K'): 1}


def frame(code, data):
    body = bytes([code]) + data + bytes([ETX])
    return bytes([STX]) + body + bytes([sum(body) & 0xFF])


def lcd(scene, last_key):
    lines = list(scene.get("lcd", [])) + [""] * 6
    if last_key is not None:
        lines[5] = "KEY %d" % last_key
    text = "".join(line[:16].ljust(16) for line in lines[:6]).encode("ascii")
    return text + bytes(scene.get("icons", [0, 0, 0]))


def status(scene):
    s = scene.get("status", {})
    flags = s.get("squelch", False) | s.get("unmuted", False) << 1 | s.get("xf", False) << 2
    return struct.pack("<BBHHH3BiB", s.get("mode", 0), flags, s.get("battery", 0), s.get("rssi", 0),
                       s.get("zeromatic", 0), *s.get("led", [0, 0, 0]), s.get("freq", 0), s.get("rxmode", 0))


def call_record(scene):
    c = scene.get("call", {})
    rec = bytearray(322)
    put = lambda at, data: rec.__setitem__(slice(at - 2, at - 2 + len(data)), data)   # at: index in the response
    name = lambda key: c.get(key, "")[:16].ljust(16, "\0").encode("ascii")
    t = datetime.strptime(c.get("time", "2000-01-01 00:00:00"), "%Y-%m-%d %H:%M:%S")
    put(28, bytes([c.get("rectype", 0)]))
    put(29, struct.pack("<6H", t.second, t.minute, t.hour, t.day, t.month - 1, t.year - 1900))
    put(47, name("atag"))
    put(64, name("sys"))
    put(81, name("tgrpInfo"))
    put(94, struct.pack("<I", c.get("objid", 0)))
    put(98, struct.pack(">iiii", c.get("tgrp2", 0), c.get("tgrp", 0), c.get("radioID2", 0), c.get("radioID", 0)))
    put(118, name("site"))
    put(135, struct.pack("<I", c.get("tsysindex", 0)))
    put(139, name("other"))
    put(156, struct.pack(">IIHHB", c.get("vfreq", 0), c.get("cfreq", 0), c.get("sqmode", 0), c.get("sqval", 0),
                         c.get("tsystype", 0)))
    return bytes(rec)


def main():
    scene = json.load(open(sys.argv[1]))
    link = sys.argv[sys.argv.index("--port") + 1] if "--port" in sys.argv else "/dev/ttyUSB0"
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.islink(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print("scanner stand-in on %s (%s)" % (link, os.ttyname(slave)), flush=True)
    buf, last_key = b"", None
    try:
        while True:
            select.select([master], [], [])
            buf += os.read(master, 4096)
            while STX in buf:
                buf = buf[buf.index(STX):]
                if len(buf) < 2 or buf[1] not in REQUEST_LENGTHS:
                    buf = buf[1:]
                    continue
                size = 4 + REQUEST_LENGTHS[buf[1]]
                if len(buf) < size:
                    break
                code, data, buf = buf[1], buf[2:size - 2], buf[size:]
                if code == ord('K'):
                    last_key = data[0]
                    print("key %d" % last_key, flush=True)
                    continue
                answer = {ord('L'): lambda: lcd(scene, last_key), ord('A'): lambda: status(scene),
                          ord('a'): lambda: call_record(scene)}[code]()
                os.write(master, frame(code, answer))
    finally:
        if os.path.islink(link):
            os.remove(link)


if __name__ == "__main__":
    main()
