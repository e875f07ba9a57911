#!/usr/bin/env python3
"""TRX Android app stand-in (another program these machines lack): a TCP client of the server.

Sends the 9-byte 'c' request and 10-byte 'k' key commands, reads the server's packets (type, little-endian
length, 4 filler bytes, payload, 2-byte checksum = sum of the bytes before it), checks each checksum, prints
the LCD ('D') lines, status ('S') values and the 'R' remote-control flag, and appends the audio payloads
('n' raw PCM, 'N' GSM 6.10) to a file.
Usage: android_client.py [--port 8086] [--request] [--key CODE] [--audio FILE] [--seconds 5]"""
import argparse, socket, struct, sys, time


def read_exact(sock, n):
    data = b""
    while len(data) < n:
        part = sock.recv(n - len(data))
        if not part:
            raise EOFError
        data += part
    return data


def show(kind, payload):
    if kind == "D":
        text = payload[:96].decode("latin-1")
        print("D " + " | ".join(text[i:i + 16] for i in range(0, 96, 16)))
    elif kind == "S":
        mode, flags, batt, rssi, zero, r, g, b, freq, rxmode = struct.unpack("<BBHHH3BiB", payload[:16])
        print("S mode=%d squelch=%d unmuted=%d battery=%d rssi=%d zeromatic=%d led=%d,%d,%d freq=%d rxmode=%d"
              % (mode, flags & 1, flags >> 1 & 1, batt, rssi, zero, r, g, b, freq, rxmode))
    elif kind == "R":
        print("R remote=%d" % payload[0])
    else:
        print("%s %d bytes" % (kind, len(payload)))


def main():
    args = argparse.ArgumentParser()
    args.add_argument("--port", type=int, default=8086)
    args.add_argument("--request", action="store_true")
    args.add_argument("--key", type=int)
    args.add_argument("--audio")
    args.add_argument("--seconds", type=float, default=5)
    opt = args.parse_args()
    sock = socket.create_connection(("127.0.0.1", opt.port))
    if opt.request:
        sock.sendall(b"c" + bytes(8))
    if opt.key is not None:
        sock.sendall(b"k" + bytes(6) + bytes([opt.key]) + bytes(2))
    audio = open(opt.audio, "ab") if opt.audio else None
    sock.settimeout(0.5)
    end = time.time() + opt.seconds
    while time.time() < end:
        try:
            head = read_exact(sock, 3)
        except socket.timeout:
            continue
        except EOFError:
            break
        sock.settimeout(None)
        packet = head + read_exact(sock, struct.unpack("<H", head[1:3])[0] - 3)
        sock.settimeout(0.5)
        if struct.unpack("<H", packet[-2:])[0] != sum(packet[:-2]) & 0xFFFF:
            print("bad checksum in a %s packet" % chr(packet[0]))
            sys.exit(1)
        kind, payload = chr(packet[0]), packet[7:-2]
        if kind in "nN" and audio:
            audio.write(payload)
        show(kind, payload)
    sock.close()


if __name__ == "__main__":
    main()
