#!/usr/bin/env python3
"""Stand-in for the robot and its infrared transceiver.

Makes a pseudo terminal and names it for port number N (argument, default 9): COM<N> in the
working directory (what the program's packer opens) and /dev/ttyS<N> (so that the port selection
lists it), never replacing an existing file. It reads the program's packages (STX NUM SDR ADS
MSG-NUM TYP CMD LEN DATA... STE CHK ETX, every byte summing to 170), prints each good one and
answers it with an Acknowledge package; a bad package gets no answer. Commands on standard input:
awake, number N, battery, mute, unmute, quit.
"""
import os
import pty
import re
import select
import signal
import sys
import tty

HERE = os.path.dirname(os.path.abspath(__file__))
COM_NWA, RBT_NWA = 1, 2


def enum(name):
    """The members of a C# enum of the program's message definitions, by value."""
    src = open(os.path.join(HERE, '..', 'src', '_DEFINITIONS_EasyAsuro2p0.cs'), encoding='utf-8').read()
    body = re.search(r'enum ' + name + r'\s*\{(.*?)\}', src, re.S).group(1)
    body = re.sub(r'//.*', '', body)
    return [m.strip() for m in body.split(',') if m.strip()]


TYP, CMD = enum('enuXrmTyp'), enum('enuXrmCmd')


def package(num, typ, cmd, data=b'', sdr=RBT_NWA, ads=COM_NWA, msg_num=0):
    pkg = bytes([2, num & 255, sdr, ads, msg_num, TYP.index(typ), CMD.index(cmd), len(data)]) + data + b'\0'
    return pkg + bytes([(170 - sum(pkg) - 3) & 255, 3])


class Robot:
    def __init__(self, port):
        self.master, self.slave = pty.openpty()
        tty.setraw(self.slave)
        tty.setraw(self.master)
        self.links = []
        for link in ('COM%d' % port, '/dev/ttyS%d' % port):
            if os.path.islink(link) and not os.path.exists(link):
                os.remove(link)  # left dangling by an earlier stand-in
            if not os.path.lexists(link):
                try:
                    os.symlink(os.ttyname(self.slave), link)
                    self.links.append(link)
                except OSError as err:
                    print('cannot name the terminal %s: %s' % (link, err))
        print('robot stand-in on %s as %s' % (os.ttyname(self.slave), ', '.join(self.links) or '-'), flush=True)
        self.muted = False
        self.rx = bytearray()
        self.typed = b''

    def send(self, data):
        os.write(self.master, data)

    def received(self, data):
        self.rx += data
        while self.rx:
            if self.rx[0] != 2:
                del self.rx[0]
                continue
            if len(self.rx) < 8 or len(self.rx) < 11 + self.rx[7]:
                return
            pkg, self.rx = bytes(self.rx[:11 + self.rx[7]]), self.rx[11 + self.rx[7]:]
            if pkg[-1] != 3 or sum(pkg) & 255 != 170:
                print('bad package dropped:', pkg.hex(' '), flush=True)
                continue
            typ = TYP[pkg[5]] if pkg[5] < len(TYP) else pkg[5]
            cmd = CMD[pkg[6]] if pkg[6] < len(CMD) else pkg[6]
            print('received %s %s data: %s' % (typ, cmd, pkg[8:-3].hex(' ')), flush=True)
            if not self.muted:
                self.send(package(pkg[1] + 1, 'Acknowledge', cmd, sdr=pkg[3], ads=pkg[2], msg_num=pkg[4]))

    def command(self, line):
        words = line.split()
        if not words:
            return True
        if words[0] == 'awake':
            self.send(package(1, 'Robot', 'RobotAwakeReport'))
        elif words[0] == 'number' and len(words) == 2:
            self.send(package(1, 'Robot', 'RobotNumberSpeakMessage', bytes([int(words[1]) & 255])))
        elif words[0] == 'battery':
            self.send(b'VL')
        elif words[0] in ('mute', 'unmute'):
            self.muted = words[0] == 'mute'
        elif words[0] == 'quit':
            return False
        else:
            print('commands: awake, number N, battery, mute, unmute, quit', flush=True)
        return True

    def run(self):
        try:
            while True:
                ready, _, _ = select.select([self.master, sys.stdin], [], [])
                # Commands first: a mute typed before a package arrives applies to that package
                if sys.stdin in ready:
                    data = os.read(sys.stdin.fileno(), 1024)
                    if not data:
                        return
                    self.typed += data
                    while b'\n' in self.typed:
                        line, _, self.typed = self.typed.partition(b'\n')
                        if not self.command(line.decode()):
                            return
                if self.master in ready:
                    self.received(os.read(self.master, 256))
        finally:
            for link in self.links:
                os.remove(link)


if __name__ == '__main__':
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    signal.signal(signal.SIGHUP, lambda *_: sys.exit(0))
    Robot(int(sys.argv[1]) if len(sys.argv) > 1 else 9).run()
