#!/usr/bin/env python3
"""Placeholder XACT sound: writes Prognosis.xgs, Prognosis.xwb and Prognosis.xsb beside itself.

No XACT authoring tool runs here, so this builds the three files the game loads by hand: one
short silent 16-bit mono PCM wave in the wave bank, one category, and one simple cue per name the
game asks for, each playing that wave: once, or for the cues in LOOPED over and over until
stopped. The layout is the one MonoGame's AudioEngine, WaveBank and
SoundBank readers expect. Run it again after adding a cue name.
"""
import os
import struct

CUES = ["introLoop", "fleshLevel1Song", "menuUpDown", "menuOk", "level1Music", "level2Music",
        "level3Music", "endSong", "shieldOn", "shieldOff", "speedOn", "speedOff", "bloodRay",
        "levelUp", "hitSound", "explosion", "powerUp", "boss1Scream", "boss1Ray", "boss2Loop"]
LOOPED = ["introLoop", "fleshLevel1Song", "level1Music", "level2Music", "level3Music", "endSong",
          "bloodRay", "boss1Ray", "boss2Loop"]
BANK = b"Prognosis"
RATE = 22050
WAVE = bytes(RATE // 10 * 2)   # a tenth of a second of silence
HERE = os.path.dirname(os.path.abspath(__file__))


def settings():
    # Header (77 bytes), then one category, its name, and no variables, curves or effects.
    cats, names = 77, 77 + 10
    head = b"XGSF" + struct.pack("<HHHIIB", 0, 42, 0, 0, 0, 3)
    head += struct.pack("<HHHHHHH", 1, 0, 0, 0, 0, 0, 0)
    head += struct.pack("<11I", cats, 0, 0, 0, 0, 0, names, names + 8, 0, 0, 0)
    category = struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0, 0xB4, 0)
    return head + category + b"Default\0"


def wavebank():
    # Header with five segments: bank data, entry metadata, seek tables, names, wave data.
    data, meta = 52, 52 + 84
    play = meta + 24
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)   # PCM, mono, 16-bit
    head = b"WBND" + struct.pack("<ii", 46, 44)
    head += struct.pack("<10i", data, 84, meta, 24, 0, 0, 0, 0, play, len(WAVE))
    bank = struct.pack("<ii", 0, 1) + BANK.ljust(64, b"\0") + struct.pack("<iii", 24, 0, 4)
    entry = struct.pack("<iIiiii", 0, fmt & 0xFFFFFFFF, 0, len(WAVE), 0, 0)
    return head + bank + entry + WAVE


def soundbank():
    # Header (74 bytes), wave bank name, simple cues, the two sounds, then the cue names. A cue
    # plays the simple sound once, or the complex one, whose one clip loops the wave for ever.
    names = b"".join(name.encode() + b"\0" for name in CUES)
    banks = 74
    cues = banks + 64
    sounds = cues + 5 * len(CUES)
    looped = sounds + 12
    cue_names = looped + 36
    head = b"SDBK" + struct.pack("<HHHIIB", 0, 43, 0, 0, 0, 1)
    head += struct.pack("<HHHHBHHH", len(CUES), 0, 0, len(CUES), 1, 1, len(names), 0)
    head += struct.pack("<10I", cues, 0, cue_names, 0, 0, 0, banks, 0, 0, sounds)
    table = b"".join(struct.pack("<BI", 0, looped if name in LOOPED else sounds) for name in CUES)
    sound = struct.pack("<BHBhBHHB", 0, 0, 0xB4, 0, 0, 0, 0, 0)
    loop = struct.pack("<BHBhBHB", 1, 0, 0xB4, 0, 0, 0, 1)
    loop += struct.pack("<BIHH", 0xB4, looped + 19, 0, 0)
    loop += struct.pack("<BIHBBHBBHH", 1, 1, 0, 0, 0, 0, 0, 255, 0, 0)
    return head + BANK.ljust(64, b"\0") + table + sound + loop + names


for name, build in (("xgs", settings), ("xwb", wavebank), ("xsb", soundbank)):
    with open(os.path.join(HERE, "Prognosis." + name), "wb") as f:
        f.write(build())
