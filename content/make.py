#!/usr/bin/env python3
"""Writes the placeholder content and the AI tables, built, into src/Content (XNB for MonoGame 3.8.3 DesktopGL).

    python3 content/make.py [path/to/mgcb]

The .NET SDK runs content/AITables.cs for the AI tables. With an mgcb (dotnet-mgcb 3.8.3) it also builds the three fonts from content/*.spritefont.
"""
import os, struct, subprocess, sys, tempfile, zlib

HERE = os.path.dirname(os.path.abspath(__file__))
OUT = os.path.join(HERE, '..', 'src', 'Content')


def u7(n):
    b = b''
    while n > 0x7f:
        b += bytes([n & 0x7f | 0x80])
        n >>= 7
    return b + bytes([n])


def s(t):
    t = t.encode()
    return u7(len(t)) + t


def i(*v): return struct.pack('<%di' % len(v), *v)
def f(*v): return struct.pack('<%df' % len(v), *v)


ID = f(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1)


def put(name, data):
    path = os.path.join(OUT, name)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as o:
        o.write(data)


def xnb(name, readers, body, shared=0):
    """An uncompressed DesktopGL XNB whose primary object is read by readers[0]."""
    data = u7(len(readers)) + b''.join(s('Microsoft.Xna.Framework.Content.' + r) + i(0) for r in readers)
    data += u7(shared) + u7(1) + body
    put(name + '.xnb', b'XNBd\x05\x00' + i(len(data) + 10) + data)


# Textures: 4x4 of one colour each.
def tex(name, rgba=(40, 60, 100, 160)):
    xnb('Textures/' + name, ['Texture2DReader'], i(0, 4, 4, 1, 64) + bytes(rgba) * 16)


for n in ('selection dealer-button small-button big-button potMD-button potME-button potMP-button potMY-button '
          'pot1-button pot2-button pot3-button pot4-button pot5-button menu-unselected title logo border-game '
          'pad-up pad-down pad-left pad-right rules-border padlock').split():
    tex('GUI/' + n)
tex('GUI/menu-selected', (90, 120, 200, 200))
tex('GUI/sky-background', (8, 8, 24, 255))
tex('GUI/star-background', (8, 8, 24, 255))
tex('room-shadow', (0, 0, 0, 128))
for n in 'b-button a-button y-button updown-button leftright-button'.split():
    tex('Controller/' + n)
for k in range(12):
    tex('Borders/border-%d' % k)
for k in range(6):
    tex('Borders/pot-border-%d' % k)
for d in 'Small', 'Large':
    for c in [r + p for p in 'hdcs' for r in '2 3 4 5 6 7 8 9 10 J Q K A'.split()] + ['Joker', 'Wild']:
        tex('Cards-%s/%s' % (d, c), (240, 240, 240, 255))
    tex('Cards-%s/Back' % d, (150, 30, 30, 255))
for n in ('high pair 2pair 3kind straight flush full 4kind straight-flush royal-flush 5kind high-small pair-small '
          '2pair-small 3kind-small straight-small flush-small full-small 4kind-small straight-flush-small '
          'royal-small 5kind-small high-sub pair-sub low-sub badugi1 badugi2 badugi3 badugi4').split():
    tex('Ranks/rank-' + n)


# Models: one root bone and no mesh, or one quad mesh (position, normal, texture coordinate)
# with a BasicEffect, w by h, centred at (x, y) in its plane and n in front of it. 'xy' quads
# face +Z (the game camera), 'xz' quads face +Y (the menu camera); the texture's top is +Y or -Z.
def model(name, plane=None, w=0, h=0, x=0, y=0, n=0):
    body = i(1) + u7(0) + ID + b'\0' + i(0)
    readers = ['ModelReader']
    if not plane:
        xnb('Models/' + name, readers, body + i(0) + b'\1' + u7(0))
        return
    p = (lambda a, b, c: (a, b, c)) if plane == 'xy' else (lambda a, b, c: (a, c, -b))
    v = b''
    for u, t in (0, 0), (1, 0), (1, 1), (0, 1):
        v += f(*p(x + (u - .5) * w, y + (.5 - t) * h, n) + p(0, 0, 1) + (u, t))
    body += i(1) + u7(0) + b'\1' + f(*p(x, y, n)) + f((w * w + h * h) ** .5 / 2) + u7(0) + i(1, 0, 4, 0, 2)
    body += u7(0) + u7(1) + u7(2) + u7(3) + b'\1' + u7(0)
    body += u7(3) + i(32, 3, 0, 2, 0, 0, 12, 2, 3, 0, 24, 1, 2, 0) + i(4) + v
    body += u7(4) + b'\1' + i(12) + struct.pack('<6H', 0, 1, 2, 0, 2, 3)
    body += u7(5) + s('') + f(1, 1, 1, 0, 0, 0, 0, 0, 0, 16, 1) + b'\0'
    readers += ['VertexDeclarationReader', 'VertexBufferReader', 'IndexBufferReader', 'BasicEffectReader']
    xnb('Models/' + name, readers, body, 3)


for k in ['table', 'chairs', 'room', 'Chips/chip-start'] + ['Chips/chip-%d' % k for k in range(1, 26)]:
    model(k)
model('cardSmallModel', 'xy', 7.5, 10.5)
model('cardLargeModel', 'xz', 2.5, 3.5)
model('roomShadow', 'xz', 40, 40)
for k, q in {'menu': ('xz', 24, 4), 'title': ('xz', 32, 16), 'rules': ('xz', 54, 19), 'menuButton': ('xz', 4, 4),
             'guiItemModel': ('xy', 36, 6), 'subhandRankModel': ('xy', 24, 6), 'selection': ('xy', 8, 2),
             'gameModel': ('xy', 48, 6), 'button': ('xy', 3.5, 3.5), 'borderModel': ('xy', 104, 18),
             'potModel': ('xy', 56, 8), 'handRankModel': ('xy', 24, 6), 'padText': ('xy', 12, 9),
             'controllerButton': ('xy', 5, 5), 'padUp': ('xy', 6, 6, 0, 6.5), 'padDown': ('xy', 6, 6, 0, -6.5),
             'padLeft': ('xy', 6, 6, -8), 'padRight': ('xy', 6, 6, 8)}.items():
    model('GUI/' + k, *q)
# The sky lies 200 below its position, behind everything the menu camera sees.
model('GUI/skyBackground', 'xz', 600, 600, 0, 0, -200)

# MenuEffect: an MGFX v10 (OpenGL) effect with GLSL shaders. Parameters in order:
# 0 World 1 View 2 Projection 3 EyePosition 4 DirLight0Direction 5 DirLight0DiffuseColor 6 DiffuseColor
# 7 EmissiveColor 8 Alpha 9 UseKey 10 Offset 11 BasicTexture1 12 BasicTexture2. Vertex constants: World, View,
# Projection (columns); pixel constants: (DiffuseColor, EmissiveColor), (Alpha, UseKey, Offset).
VS = '''uniform vec4 vs_uniforms_vec4[12];
uniform vec4 posFixup;
attribute vec4 vs_v0;
attribute vec4 vs_v1;
varying vec4 vTexCoord0;
#define M(p, i) vec4(dot(p, vs_uniforms_vec4[i]), dot(p, vs_uniforms_vec4[i + 1]), dot(p, vs_uniforms_vec4[i + 2]), dot(p, vs_uniforms_vec4[i + 3]))
void main()
{
	gl_Position = M(M(M(vs_v0, 0), 4), 8);
	vTexCoord0 = vs_v1;
	gl_Position.y = gl_Position.y * posFixup.y;
	gl_Position.xy += posFixup.zw * gl_Position.ww;
	gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;
}
'''
# The picture slides left by Offset (0..1): BasicTexture1 leaves, BasicTexture2 comes in.
PS = '''uniform vec4 ps_uniforms_vec4[2];
uniform sampler2D ps_s0;
uniform sampler2D ps_s1;
varying vec4 vTexCoord0;
void main()
{
	vec4 d = ps_uniforms_vec4[0];
	vec4 k = ps_uniforms_vec4[1];
	vec2 t = vTexCoord0.xy + vec2(k.z, 0.0);
	vec4 c = t.x < 1.0 ? texture2D(ps_s0, t) : texture2D(ps_s1, t - vec2(1.0, 0.0));
	if (k.y > 0.5 && dot(c.rgb, vec3(1.0)) < 0.01) c.a = 0.0;
	gl_FragColor = vec4(c.rgb * (d.rgb + d.w), c.a * k.x);
}
'''


def cbuf(name, size, params):
    return s(name) + struct.pack('<h', size) + i(len(params)) + b''.join(i(p) + struct.pack('<H', o) for p, o in params)


def shader(vertex, code, samplers, attributes):
    b = bytes([vertex]) + i(len(code)) + code.encode() + bytes([len(samplers)])
    for slot, name, param in samplers:
        b += bytes([0, slot, slot, 0]) + s(name) + bytes([param])
    b += bytes([1, 0 if vertex else 1, len(attributes)])
    return b + b''.join(s(n) + bytes([u, 0]) + struct.pack('<h', 0) for n, u in attributes)


def param(name, cls, typ, rows, cols, *data):
    return bytes([cls, typ]) + s(name) + s('') + i(0) + bytes([rows, cols]) + i(0, 0) + f(*data)


fx = i(2) + cbuf('vs_uniforms_vec4', 192, [(0, 0), (1, 64), (2, 128)])
fx += cbuf('ps_uniforms_vec4', 32, [(6, 0), (7, 12), (8, 16), (9, 20), (10, 24)])
fx += i(2) + shader(1, VS, [], [('vs_v0', 0), ('vs_v1', 2)])
fx += shader(0, PS, [(0, 'ps_s0', 11), (1, 'ps_s1', 12)], [])
fx += i(13) + b''.join(param(n, 2, 3, 4, 4, *struct.unpack('<16f', ID)) for n in ('World', 'View', 'Projection'))
fx += b''.join(param(n, 1, 3, 1, 3, 0, 0, 0) for n in ('EyePosition', 'DirLight0Direction', 'DirLight0DiffuseColor'))
fx += param('DiffuseColor', 1, 3, 1, 3, 1, 1, 1) + param('EmissiveColor', 0, 3, 1, 1, 0) + param('Alpha', 0, 3, 1, 1, 1)
fx += param('UseKey', 0, 1, 1, 1, 0) + param('Offset', 0, 3, 1, 1, 0)
fx += param('BasicTexture1', 3, 7, 0, 0) + param('BasicTexture2', 3, 7, 0, 0)
fx += i(1) + s('Menu') + i(0, 1) + s('P0') + i(0, 0, 1) + b'\0\0\0'
fx = b'MGFX\x0a\x00' + i(zlib.crc32(fx) & 0x7fffffff) + fx + b'MGFX'
xnb('Shaders/MenuEffect', ['EffectReader'], i(len(fx)) + fx)

# Animations: one identity key frame of bone 0 at time 0, one second long.
AD = 'PokerNight.Animation.%s, PokerNight'
for n in 'Idle IdleCards BetCards FoldCards DrawFirst Discard CheckCards'.split():
    xnb('Animations/' + n, ['ReflectiveReader`1[[%s]]' % AD % 'AnimationData', 'StringReader', 'TimeSpanReader',
                            'ListReader`1[[%s]]' % AD % 'Keyframe', 'ReflectiveReader`1[[%s]]' % AD % 'Keyframe',
                            'Int32Reader', 'MatrixReader'],
        u7(2) + s(n) + struct.pack('<q', 10 ** 7) + u7(4) + i(1) + u7(5) + i(0) + struct.pack('<q', 0) + ID)

# Sounds: 16-bit mono silence at 22050 Hz.
for n, ms in [('Audio/' + n, 100) for n in 'menu-slide confirm cancel card fold chips'.split()] + \
        [('Music/track-menu', 1000), ('Music/track-game', 1000)]:
    k = 22050 * ms // 1000
    xnb(n, ['SoundEffectReader'], i(18) + struct.pack('<hhiihhh', 1, 1, 22050, 44100, 2, 16, 0) +
        i(2 * k) + bytes(2 * k) + i(0, k, ms))

# AI hand-strength tables: content/AITables.cs rates every card set that the AI looks up, with the game's own
# hand classes. Nothing reads LowballThree, which stays empty (a record count of zero).
put('AI/LowballThree.aib', i(0))
subprocess.run(['dotnet', 'run', '-c', 'Release', '--project', os.path.join(HERE, 'AITables.csproj'), '--',
                os.path.join(OUT, 'AI')], check=True)

if len(sys.argv) > 1:
    subprocess.run([sys.argv[1], '/workingDir:' + HERE, '/outputDir:' + os.path.join(OUT, 'Fonts'),
                    '/intermediateDir:' + tempfile.mkdtemp(), '/platform:DesktopGL',
                    '/build:tuffy.spritefont', '/build:rabbit.spritefont', '/build:menu.spritefont'], check=True)
