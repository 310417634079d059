#!/usr/bin/env python3
# Lists every privilege id the code names and the branch database's first data (database/erp_branch*.sql) lacks:
# the ids in CheckAuthorization(...), [DALTATOPermissionAction(...)] and UserPrivileges.Any/Contains(...), literal or
# through an enum or constant, and every member of the privilege lists those name. Exit status 1 when one is missing.
import collections, glob, os, re, sys

root = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..')
code = {}
for d, ds, fs in os.walk(root):
    ds[:] = [x for x in ds if x not in ('bin', 'obj', '.git', '.run', 'tests')]
    for f in fs:
        if f.endswith('.cs'):
            t = open(os.path.join(d, f), encoding='utf-8-sig', errors='replace').read()
            t = re.sub(r'''//[^\n]*|#(?:end)?region[^\n]*|/\*.*?\*/|'(?:[^'\\\n]|\\.)+'|@"(?:[^"]|"")*"|"(?:[^"\\\n]|\\.)*"''', '""', t, flags=re.S)
            code[os.path.join(d, f)] = t

def body(t, i, o, c):  # the text from i to the bracket closing the one opened before i
    n = 1; j = i
    while j < len(t) and n:
        n += (t[j] == o) - (t[j] == c); j += 1
    return t[i:j - 1]

lists = collections.defaultdict(list)  # type name -> [{member: expression}]
for t in code.values():
    for m in re.finditer(r'\b(enum|class)\s+(\w+)[^{;]*\{', t):
        b = body(t, m.end(), '{', '}')
        if m.group(1) == 'enum':
            pairs = [x.groups() for x in (re.match(r'\s*(\w+)\s*(?:=\s*(.+))?$', p, re.S) for p in re.sub(r'\[[^\]]*\]', '', b).split(',')) if x]
        else:
            b = re.sub(r'\{[^{}]*\}', '', re.sub(r'\{[^{}]*\}', '', b))
            pairs = re.findall(r'\b(?:const|static\s+readonly)\s+(?:int|short|long|byte)\s+(\w+)\s*=\s*([^;]+);', b)
        if pairs:
            lists[m.group(2)].append([(k, m.group(1) == 'enum', e) for k, e in pairs])
values = collections.defaultdict(dict)  # type name -> member -> set of values
for _ in range(6):
    for name, decls in lists.items():
        for members in decls:
            prev, own = -1, {}
            for k, is_enum, e in members:
                try:
                    e = re.sub(r'\((?:int|short|long|byte|Int32)\)', '', e) if e else None
                    v = (prev + 1) if e is None and is_enum else int(eval(re.sub(r'[A-Za-z_][\w.]*', lambda x: str(
                        own[x.group(0)] if x.group(0) in own else next(iter(values[x.group(0).split('.')[-2]][x.group(0).split('.')[-1]]))), e), {}))
                    own[k] = v; values[name].setdefault(k, set()).add(v)
                except Exception:
                    v = None
                prev = v

named, used = set(), set()
for t in code.values():
    for m in re.finditer(r'CheckAuthorization\s*\(|DALTATOPermissionAction\s*\(|UserPrivileges\.(?:Any|Contains)\s*\(', t):
        arg = body(t, m.end(), '(', ')').split('=>')[-1]
        for tok in re.findall(r'[A-Za-z_][\w.]*|\d+', arg):
            p = tok.split('.')
            if tok.isdigit():
                used.add(int(tok))
            elif len(p) > 1 and p[-1] in values.get(p[-2], {}):
                named.add(p[-2]); used |= values[p[-2]][p[-1]]
            elif len(p) == 1 and tok not in ('null', 'true', 'false', 'id', 'new', 'int', 'p'):  # a local: what it is given
                for a in re.findall(r'\b' + tok + r'\s*=\s*([^;=][^;]*);', t):
                    used |= {int(x) for x in re.findall(r'\b\d{3,}\b', a)}
                    for x in re.findall(r'(\w+)\.(\w+)', a):
                        if x[1] in values.get(x[0], {}): used |= values[x[0]][x[1]]
named |= {n for n in values if re.search(r'Privilege|Permission', n) and not re.search(r'Model|Type$|Repository|Service|Controller', n)}
named -= {'SystemMenus'}  # menu codes: only those checked as privileges
for n in named:
    for vs in values[n].values():
        used |= vs

seeded = set()
for f in [os.path.join(root, 'database', 'erp_branch.sql')] + glob.glob(os.path.join(root, 'database', 'erp_branch', '*.sql')):
    for block in re.findall(r'INSERT INTO securityprivilege\b[^;]*', open(f).read(), re.I):
        seeded |= {int(x) for x in re.findall(r'\(\s*(\d+)\s*,', block.split('VALUES', 1)[-1])}
missing = sorted(v for v in used if v > 0 and v not in seeded)
print('%d privilege ids named in the code, %d seeded, %d missing%s' % (len(used), len(seeded), len(missing), ': ' if missing else ''))
if missing:
    print(' '.join(map(str, missing)))
sys.exit(1 if missing else 0)

