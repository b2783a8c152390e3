#!/usr/bin/env python3
"""Stand-in for a Propeller board whose cogs run the on-chip debugger, reached over a serial port.

python3 propeller.py [PORT]   (PORT defaults to /dev/ttyUSB0)

Opens a pseudo-terminal, makes PORT a symbolic link to it, prints the port and answers the
debugger until it is ended; then it removes the link. It loads its program from the download
that stubs/bstc writes (0xF9, the listing's text, 0x00) and carries out mov, add, sub and
jmp #label; every other instruction just moves the PC on. Written from what the debugger sends
and parses, not from any firmware.
"""
import os
import pty
import re
import signal
import sys
import tty

REGISTERS = ("PAR CNT INA INB OUTA OUTB DIRA DIRB CTRA CTRB FRQA FRQB PHSA PHSB VCFG VSCL").split()
DAT_LINE = re.compile(r"^\S+::\d+ \d{4}\(([0-9A-F]{4})\)((?: [0-9A-F]{2}){4})? \| (.*)$")
TASKSTART = re.compile(r"\.taskstart\s*\(\s*@(\w+)\s*,[^,]*,(.*)$", re.IGNORECASE)
TASKNAME = re.compile(r'string\s*\(\s*"([^"]*)"')
MASK = 0xFFFFFFFF


def number(text):
    text = text.replace("_", "")
    if text.startswith("$"):
        return int(text[1:], 16)
    if text.startswith("%"):
        return int(text[1:], 2)
    return int(text)


def parse(source):
    """The label, mnemonic, destination and source of a DAT line's text."""
    code = source.split("'")[0]
    words = code.split(None, 1)
    label = None
    if words and not code[:1].isspace():
        label = words.pop(0)
        words = words[0].split(None, 1) if words else []
    if words and words[0].lower().startswith("if_"):
        words = words[1].split(None, 1) if len(words) > 1 else []
    if not words:
        return label, None, None, None
    operands = [o.strip() for o in words[1].split(",")] if len(words) > 1 else []
    operands = [o.split()[0] if o.split() else "" for o in operands]
    if len(operands) == 1:
        return label, words[0].lower(), None, operands[0]
    return label, words[0].lower(), (operands[0] if operands else None), (operands[1] if len(operands) > 1 else None)


class Task:
    def __init__(self, name, part):
        self.name = name
        self.part = part
        self.breaks = set()
        self.restart()

    def restart(self):
        """PC 0, stopped, memory reloaded from the task's part of the listing."""
        self.mem = [0] * 512
        self.labels = {}
        self.code = {}
        for cog, data, source in self.part:
            label, op, dst, src = parse(source)
            if label:
                self.labels[label.lower()] = cog
            if data:
                self.mem[cog] = int.from_bytes(bytes.fromhex(data), "little")
                self.code[cog] = (op or "nop", dst, src)
        self.size = max([cog + 1 for cog, data, source in self.part if data] or [1])
        self.pc = 0
        self.z = self.c = False
        self.running = False

    def address(self, operand):
        if not operand:
            return 0
        name = operand.lstrip("#").lower()
        if name in self.labels:
            return self.labels[name]
        if name.upper() in REGISTERS:
            return 0x1F0 + REGISTERS.index(name.upper())
        try:
            return number(name) & 0x1FF
        except ValueError:
            return 0

    def source(self, operand):
        """The value of S: an immediate's own value, else the long at its address."""
        if operand and operand.startswith("#"):
            name = operand[1:].lower()
            return self.labels[name] if name in self.labels else self.address(operand)
        return self.mem[self.address(operand)]

    def step(self):
        """Carries out the instruction at the PC; returns the result line."""
        op, dst, src = self.code.get(self.pc, ("nop", None, None))
        d = self.address(dst)
        pc = self.pc + 1
        if op in ("mov", "add", "sub"):
            s = self.source(src)
            if op == "mov":
                result = s
            elif op == "add":
                result = self.mem[d] + s
                self.c = result > MASK
            else:
                result = self.mem[d] - s
                self.c = result < 0
            self.mem[d] = result & MASK
            self.z = self.mem[d] == 0
        elif op == "jmp":
            pc = self.source(src) & 0x1FF
        self.mem[0x1F1] = (self.mem[0x1F1] + 4) & MASK
        self.pc = pc if pc < self.size else 0
        self.running = False
        return "\nD=%03X %08X%s%s" % (d, self.mem[d], " Z" if self.z else "", " C" if self.c else "")

    def instruction(self, index):
        """The line for the instruction at the PC. Values are in lower-case hex, so that no
        space followed by D stands after D:."""
        op, dst, src = self.code.get(self.pc, ("nop", None, None))
        d = self.address(dst)
        line = "\nT%d.PC %03X .      : %-8s %08x D:%03X %08x " % (index, self.pc, op, self.mem[self.pc], d, self.mem[d])
        if src and src.startswith("#"):
            return line + "S#%03X" % (self.source(src) & 0x1FF)
        s = self.address(src)
        return line + "S:%03X %08x" % (s, self.mem[s])

    def go(self):
        if self.breaks:
            after = sorted(b for b in self.breaks if b > self.pc)
            self.pc = after[0] if after else min(self.breaks)
        else:
            self.running = True


class Board:
    def __init__(self):
        self.tasks = []
        self.current = 0
        self.command = None
        self.download = None

    def load(self, text):
        """Tasks in the order of the taskstart lines, each with its part of the listing: from its
        entry label's line up to the next line whose cog address is 0000."""
        dat = []
        starts = []
        for line in text.splitlines():
            match = DAT_LINE.match(line)
            if match:
                data = match.group(2).replace(" ", "") if match.group(2) else None
                dat.append((int(match.group(1), 16), data, match.group(3)))
                continue
            start = TASKSTART.search(line)
            if start:
                name = TASKNAME.search(start.group(2))
                starts.append((start.group(1).lower(), name.group(1) if name else None))
        self.tasks = []
        for entry, name in starts:
            first = [i for i, (cog, data, source) in enumerate(dat) if (parse(source)[0] or "").lower() == entry]
            part = []
            for cog, data, source in dat[first[0]:] if first else []:
                if cog == 0 and any(d for c, d, s in part):
                    break
                part.append((cog, data, source))
            self.tasks.append(Task(name, part))
        self.current = 0

    def prompt(self):
        task = self.task()
        if task and task.running:
            return "\nT%d.PC COG Running. Ok> " % self.current
        return "\nT%d.PC %03X Ok> " % (self.current, task.pc if task else 0)

    def task(self):
        return self.tasks[self.current] if self.current < len(self.tasks) else None

    def receive(self, byte):
        """Takes one byte from the debugger; returns the reply, if any."""
        if self.download is not None:
            if byte == 0:
                self.load(self.download.decode("ascii", "replace"))
                self.download = None
            else:
                self.download.append(byte)
            return ""
        if byte == 0xF9:
            self.download = bytearray()
            return ""
        char = chr(byte)
        if self.command is not None:
            if char not in "\r\n":
                self.command += char
                return ""
            command, self.command = self.command, None
            return self.run(command)
        if char in "tbdp":
            self.command = char
            return ""
        task = self.task()
        if char in "\r\nn":
            if not task:
                return self.prompt()
            result = task.step()
            return result + task.instruction(self.current) + self.prompt()
        if char == "g":
            if task:
                task.go()
            return self.prompt()
        if char == "R" and task:
            task.restart()
        return char + " " + self.prompt()

    def run(self, command):
        """The commands that end with a new line: t, b, d and p."""
        words = command[1:].split()
        digits = re.match(r"[0-9A-Fa-f]*", command[1:]).group(0)
        value = int(digits, 16) if digits else 0
        task = self.task()
        reply = command
        if command[0] == "t":
            if value < len(self.tasks):
                self.current = value
                if self.tasks[value].name:
                    reply += "\nTask: " + self.tasks[value].name
        elif command[0] == "b" and task:
            task.breaks ^= {value}
        elif command[0] == "d" and task:
            count = int(words[1]) if len(words) > 1 and words[1].isdigit() else 1
            for addr in range(value, min(value + count, 512)):
                reply += "\n%03X: %08X" % (addr, task.mem[addr])
        elif command[0] == "p" and task and value < 512:
            if value >= 0x1F0:
                reply += "\n%s %03X %08X %s" % (REGISTERS[value - 0x1F0], value, task.mem[value], format(task.mem[value], "032b"))
            else:
                reply += "\n%03X %08X" % (value, task.mem[value])
        return reply + self.prompt()


def main(args):
    port = args[0] if args else "/dev/ttyUSB0"
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(port):
        os.remove(port)
    os.symlink(os.ttyname(slave), port)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print(port, flush=True)
    board = Board()
    try:
        while True:
            reply = "".join(board.receive(byte) for byte in os.read(master, 4096))
            if reply:
                os.write(master, reply.encode("ascii", "replace"))
    finally:
        if os.path.islink(port):
            os.remove(port)


if __name__ == "__main__":
    main(sys.argv[1:])
