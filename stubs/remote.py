#!/usr/bin/env python3
"""Stand-in for the LAN remote: asks the miner for its status over UDP and prints the answer.
Usage: remote.py [host] [port]"""
import socket
import sys

s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
s.settimeout(5)
s.sendto(b'{"function":"minerStatus"}', (sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 22345))
print(s.recv(65535).decode())
