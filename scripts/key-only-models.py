#!/usr/bin/env python3
"""Lists the models added after the first commit that a screen's Save takes or its grid read (*_Read) lists
and that hold only their key (members named ...Code/...Id/Serial, Audit, with at most one other record's code) or
nothing, and the keys that a controller tests against null while the model declares them not nullable.
Run from the checkout's root: python3 scripts/key-only-models.py (exit code 1 when something is listed)."""
import os, re, subprocess, sys

FIRST = 'a7954e3'
first = set(subprocess.run(['git', 'ls-tree', '-r', FIRST, '--name-only'], capture_output=True, text=True).stdout.split())
MODEL_DIR = re.compile(r'^(Models\w*|0(02|10|11|13|20|21|23|24)_\w+)/')

def cs_files(top):
    for root, dirs, files in os.walk(top):
        dirs[:] = [d for d in dirs if d not in ('bin', 'obj')]
        for f in files:
            if f.endswith('.cs'):
                yield os.path.relpath(os.path.join(root, f))

def usings_of(text):
    """The namespaces a file's short type names may come from: its usings, its own namespace and the ones above it."""
    names = set(re.findall(r'using\s+([\w.]+)\s*;', text))
    for ns in re.findall(r'namespace\s+([\w.]+)', text):
        parts = ns.split('.')
        names |= {'.'.join(parts[:i]) for i in range(1, len(parts) + 1)}
    return frozenset(names)

def strip_comments(text):
    return re.sub(r'//[^\n]*|/\*.*?\*/', '', text, flags=re.S)

CLASS = re.compile(r'\b(?:class|interface)\s+(\w+)(?:<[^>]*>)?\s*(?::\s*([\w.<>, ]+?))?\s*(?:where\b[^{]*)?\{')
PROP = re.compile(r'public\s+(?:virtual\s+|override\s+|new\s+)*([\w.<>\[\]?, ]+?)\s+(\w+)\s*\{\s*(?:get|set)')

# model classes: name -> list of (namespace, file, props {name: type}, bases)
models = {}
for top in sorted(os.listdir('.')):
    if not MODEL_DIR.match(top + '/'):
        continue
    for path in cs_files(top):
        text = strip_comments(open(path, encoding='utf-8-sig', errors='replace').read())
        ns = re.search(r'namespace\s+([\w.]+)', text)
        hits = list(CLASS.finditer(text))
        for i, m in enumerate(hits):
            body = text[m.end():hits[i + 1].start() if i + 1 < len(hits) else len(text)]
            props = {p.group(2): p.group(1) for p in PROP.finditer(body)}
            bases = [b.strip().split('<')[0].split('.')[-1] for b in (m.group(2) or '').split(',') if b.strip()]
            models.setdefault(m.group(1), []).append((ns.group(1) if ns else '', path, props, bases))

def all_props(name, seen=(), path=None):
    props = {}
    for ns, mpath, own, bases in models.get(name, []):
        if path and mpath != path:
            continue
        for b in bases:
            if b not in seen:
                props.update(all_props(b, seen + (name,)))
        props.update(own)
    return props

KEYISH = re.compile(r'(Code|Id|ID|Serial|Audit)$')
# models that are meant to hold codes only, and why
LINKS = {
    'PaySlipPrivilegeLevelsModel': 'the levels chosen for a pay-slip privilege: its SQL reads and writes LevelCode only',
    'RequestTypeClosingExceptionModel': 'its form posts the request type only; the employees travel in the session list',
    'EvaluationInterviewStageModel': 'joins an interview stage to the evaluation parameters chosen for it',
    'SecurityUserLevelModel': 'a user\'s correspondence privilege on a level (AC_SecurityUserLevel)',
    'SecurityUserTransTypeModel': 'a user\'s privilege on a transaction type (AC_SecurityUserTransType)',
    'SecurityUserExportAuthorityModel': 'a user\'s privilege on an exporting authority (AC_SecurityUserExportAuthority)',
    'SecurityUserTemplateModel': 'a user\'s privilege on a template (AC_SecurityUserTemplate)',
}

def key_only(name, path=None):
    """Whether a model holds its own key (the XCode/XId its name ends with) and at most one other record's code: a
    record that joins two or more others by their codes holds what its job stores (the ones picked for it)."""
    props = all_props(name, path=path)
    if any(not KEYISH.search(p) for p in props):
        return False
    own = re.sub(r'(Add|Save|Grid|Master)*Model$|Dto$', '', name)
    others = [p for p in props if re.search(r'(Code|Id|ID)$', p) and not own.endswith(re.sub(r'(Code|Id|ID)$', '', p))]
    return len(others) < 2

# declared return types of every method in the web project (services, repositories)
returns = {}
web_texts = {}
for path in cs_files('ERPWeb/src'):
    text = strip_comments(open(path, encoding='utf-8-sig', errors='replace').read())
    web_texts[path] = text
    for m in re.finditer(r'^[ \t]*(?:public\s+)?(?:async\s+)?(\S+(?: \S+>+)*)\s+(\w+)\s*\([^;{)]*\)\s*;', text, re.M):
        returns.setdefault(m.group(2), set()).add((m.group(1), usings_of(text)))

not_built = set()
for root, dirs, files in os.walk('ERPWeb'):
    for f in files:
        if f == 'NotBuilt.props':
            for r in re.findall(r'Remove="([^"]+)"', open(os.path.join(root, f)).read()):
                not_built.add(os.path.normpath(os.path.join('ERPWeb', r.replace('\\', '/'))))

ACTION = re.compile(r'public\s+(?:async\s+)?[\w<>]+\s+(\w+)\s*\(([^)]*)\)\s*\{')
IDENT = re.compile(r'\b([A-Z]\w*)\b')
found = []
pairs = []  # (controller, action, model, file) of every added Save or grid model
for path, text in sorted(web_texts.items()):
    if not path.endswith('Controller.cs') or os.path.normpath(path) in not_built:
        continue
    usings = usings_of(text)
    acts = list(ACTION.finditer(text))
    for i, m in enumerate(acts):
        name, params = m.group(1), m.group(2)
        body = text[m.end():acts[i + 1].start() if i + 1 < len(acts) else len(text)]
        types = {}  # type name -> namespaces it may come from (the usings of the file that names it)
        if name.startswith('Save'):
            types = {t: usings for t in IDENT.findall(params)}
        elif name.endswith('_Read'):
            for call in re.findall(r'\.(\w+)\s*\(', body):
                for r, declared_usings in returns.get(call, ()):
                    for t in IDENT.findall(r):
                        types[t] = types.get(t, frozenset()) | declared_usings
        else:
            continue
        line = text[:m.start()].count('\n') + 1
        for t in sorted(types):
            for ns, mpath, own, bases in models.get(t, []):
                if mpath in first or ns not in types[t]:
                    continue
                pairs.append((path, name, t, mpath))
                if key_only(t, mpath) and t not in LINKS:
                    found.append('%s:%d %s -> %s (%s) holds only %s' % (path, line, name, t, mpath, sorted(all_props(t, path=mpath)) or 'nothing'))
                if name.startswith('Save'):
                    props = all_props(t, path=mpath)
                    for key in set(re.findall(r'model\.(\w+)\s*(?:[!=]=\s*null|is\s+(?:not\s+)?null|\.HasValue)', body)):
                        if props.get(key, '?') in ('int', 'long', 'short', 'byte', 'decimal', 'Guid'):
                            found.append('%s:%d %s -> %s.%s is tested for null but declared %s' % (path, line, name, t, key, props[key]))

if __name__ == '__main__':
    for f in sorted(set(found)):
        print(f)
    sys.exit(1 if found else 0)
