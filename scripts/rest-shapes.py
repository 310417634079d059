#!/usr/bin/env python3
"""What each call of the site's API services reads from the REST back ends, for their stand-in.

  scripts/rest-shapes.py           writes stubs/RestBackEndStandIn/shapes.tsv from the callers
                                   (_integrationManager.Get<T>/Post<TIn, T>/Put/Delete(api, "Resource/Action", ...))
  scripts/rest-shapes.py --check   starts a stand-in of its own, asks it each caller's path and lists the callers
                                   it answers in another shape than they read (none: prints nothing, exits 0); a
                                   service method nothing in the site calls is left out (and gives way in shapes.tsv)

shapes.tsv: "<verb> <path> <shape>", a path's segments with * for what the caller fills in (a trailing * is the key
appended to the path), shape one of object, list, page, number, bool, text, date; and "key <Resource> <Property>":
the key of a resource's items, as its callers' Put passes it (model.XCode) or its body's model declares it;
"enumkey <verb> <path> <Enum>": the site passes a member of that enum as the path's key (the back end binds its name
as its value), and "enum <Enum> <name> <value>": the names of such an enum with their values.
"""
import collections, json, os, re, socket, subprocess, sys, time, urllib.request, urllib.error

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
out = os.path.join(root, 'stubs/RestBackEndStandIn/shapes.tsv')
sources = [os.path.join(root, d) for d in ('ERPWeb/src', 'DALTATOIntegration/src')]


def files():
    for top in sources:
        for d, _, names in os.walk(top):
            for n in sorted(names):
                if n.endswith('.cs'):
                    yield os.path.join(d, n)


def closing(s, i):
    """Index of the bracket closing the one at s[i], skipping strings."""
    depth, q = 0, None
    for j in range(i, len(s)):
        c = s[j]
        if q:
            if c == '\\' and q == '"':
                continue
            if c == q and s[j - 1] != '\\':
                q = None
        elif c == '"':
            q = c
        elif c in '(<[{':
            depth += 1
        elif c in ')>]}':
            depth -= 1
            if depth == 0:
                return j
    return -1


def split(s):
    """The comma-separated parts of s at its top level."""
    parts, depth, q, cur = [], 0, None, ''
    for i, c in enumerate(s):
        if q:
            if c == q and s[i - 1] != '\\':
                q = None
        elif c == '"':
            q = c
        elif c in '(<[{':
            depth += 1
        elif c in ')>]}':
            depth -= 1
        elif c == ',' and depth == 0:
            parts.append(cur.strip())
            cur = ''
            continue
        cur += c
    return parts + [cur.strip()] if cur.strip() else parts


texts = {f: open(f, encoding='utf-8-sig', errors='replace').read() for f in files()}
defs = {}
for s in texts.values():
    for m in re.finditer(r'(?:const|static|static readonly) string (\w+)\s*(?:=>|=)\s*((?:"[^"]*"|[\w.]+)(?:\s*\+\s*(?:"[^"]*"|[\w.]+))*)\s*;', s):
        cls = re.findall(r'class (\w+)', s[:m.start()])
        defs.setdefault(m.group(1), m.group(2))
        defs[(cls[-1] + '.' if cls else '') + m.group(1)] = m.group(2)


def const(name, depth=0):
    """The value of a string constant or property given by a literal, else None."""
    expr = defs.get(name) or defs.get('.'.join(name.split('.')[-2:])) if depth < 5 else None
    if expr is None:
        return None
    parts = [p.strip() for p in expr.split('+')]
    values = [p[1:-1] if p.startswith('"') else const(p, depth + 1) for p in parts]
    return None if None in values else ''.join(values)


models, enums = {}, {}
for dp, dirs, names in os.walk(root):
    dirs[:] = [d for d in dirs if d not in ('obj', 'bin', 'tests', 'stubs', '.git', '.run')]
    for n in names:
        if n.endswith('.cs'):
            s = open(os.path.join(dp, n), encoding='utf-8-sig', errors='replace').read()
            for m in re.finditer(r'class (\w+)[^{;]*\{', s):
                body = s[m.end():closing(s, m.end() - 1)]
                models.setdefault(m.group(1), re.findall(r'public [\w<>?,. \[\]]+? (\w+) \{ get;', body))
            for m in re.finditer(r'\benum (\w+)\s*(?::\s*\w+\s*)?\{', s):
                ns = re.findall(r'\bnamespace ([\w.]+)', s[:m.start()])
                outer = [c.group(1) for c in re.finditer(r'class (\w+)[^{;]*\{', s[:m.start()]) if closing(s, c.end() - 1) > m.start()]
                enums['.'.join(ns[-1:] + outer + [m.group(1)])] = s[m.end():closing(s, m.end() - 1)]


def members(name, depth=0):
    """The names of an enum (its full name) with their values: literal, another member's or one more than the last."""
    values, last = {}, -1
    for part in split(re.sub(r'//[^\n]*|/\*.*?\*/|\[[^\]]*\]', '', enums[name], flags=re.S)):
        m = re.fullmatch(r'(\w+)\s*(?:=\s*(.+))?', part.strip(), re.S)
        if not m:
            continue
        expr = (m.group(2) or '').strip()
        ref = expr.split('.')[-1]
        other = [e for e in enums if e.endswith('.' + '.'.join(expr.split('.')[-2:-1]))] if '.' in expr and depth < 3 else []
        value = last + 1 if not expr else int(expr, 0) if re.fullmatch(r'-?(0x[0-9a-fA-F]+|\d+)', expr) \
            else values.get(ref) if ref in values else members(other[0], depth + 1).get(ref) if other else None
        if value is None:
            break
        values[m.group(1)], last = value, value
    return values


def enum_of(typename, text):
    """The full name of the enum a type name means in a file (through its namespace and using lines), else None."""
    typename = typename.replace('global::', '')
    scopes = [''] + re.findall(r'^\s*using ([\w.]+)\s*;', text, re.M)
    for ns in re.findall(r'\bnamespace ([\w.]+)', text):
        scopes += ['.'.join(ns.split('.')[:i]) for i in range(1, len(ns.split('.')) + 1)]
    found = [(sc + '.' if sc else '') + typename for sc in scopes if (sc + '.' if sc else '') + typename in enums]
    return found[0] if found else None


def enum_passed(method, at):
    """The enums whose members the site passes as a service method's parameter number at (an EnumType.Member, or a
    field, constant or variable declared of an enum type)."""
    found = set()
    for f, t in texts.items():
        for m in re.finditer(r'\.\s*' + re.escape(method) + r'\s*\(', t):
            args = split(t[m.end():closing(t, m.end() - 1)])
            arg = args[at].strip() if len(args) > at else ''
            if re.fullmatch(r'[\w.]+\.\w+', arg) and enum_of(arg.rsplit('.', 1)[0], t):
                found.add(enum_of(arg.rsplit('.', 1)[0], t))
            elif re.fullmatch(r'\w+', arg):
                typed = [enum_of(d, t) for d in re.findall(r'([\w.]+)\s+' + arg + r'\s*[=;,)]', t) if enum_of(d, t)]
                found.update(typed[:1])
    return found


def path_of(expr):
    """The path an argument names, with * for the parts only known at run time; None when it can't be told."""
    expr = re.sub(r'^path:\s*', '', expr.strip())
    parts = [p.strip() for p in re.split(r'\s\+\s', expr)]
    path = ''
    for p in parts:
        m = re.fullmatch(r'\$?@?"(.*)"', p)
        if m:
            path += re.sub(r'\{([^}]*)\}', lambda g: const(g.group(1)) or '*', m.group(1))
        elif re.fullmatch(r'[\w.]+', p) and const(p) is not None:
            path += const(p)
        elif parts.index(p) > 0:
            path += '*'
        else:
            return None
    path = path.split('?')[0].strip('/')
    return '/'.join(x if '*' not in x else '*' for x in path.split('/')) if path else None


def shape_of(t, path):
    t = re.sub(r'global::|System\.Collections\.Generic\.|DALTATOArchitectureBase\.Paging\.', '', t.replace(' ', ''))
    if t in ('object', 'dynamic', 'JObject', 'JToken'):
        return None
    if t.rstrip('?') == 'bool':
        return 'bool'
    if t.rstrip('?') in ('int', 'long', 'short', 'byte', 'decimal', 'double', 'float'):
        return 'number'
    if t == 'string':
        return 'number' if re.search('next|serial', path, re.I) else 'text'
    if t == 'byte[]':
        return 'text'
    if t.rstrip('?') == 'DateTime':
        return 'date'
    if re.match(r'(I?List|IEnumerable|ICollection|IReadOnlyList|IReadOnlyCollection)<', t) or t.endswith('[]'):
        return 'list'
    if t.startswith('PagingResult<'):
        return 'page'
    return 'object'


def dictionary(name, text):
    return name.startswith(('new Dictionary', '(Dictionary')) or re.search(r'(Dictionary<[^;()]*>\s+|var\s+)' + re.escape(name) + r'\s*=\s*new\s+(\w+\.)*Dictionary', text) \
        or re.search(r'I?Dictionary<[^;()]*>\s+' + re.escape(name) + r'\b', text)


apis = dict(re.findall(r'(\w+) = (\d+)', open(os.path.join(root, 'ModelsDALTATOWebClients/src/ClientApi.cs')).read()))


def api_of(expr, text):
    """The ApiId the call's api argument picks (the first segment of the stand-in's paths), * when it can't be told."""
    named = r'\b' + re.escape(expr.split(':')[-1].strip()) + r'\s*(?:=>|=|\{)[^;]*ClientApi\.(\w+)'
    m = re.search(r'ClientApi\.(\w+)', expr) or re.fullmatch(r'(?:api:\s*)?(\w+)', expr) and (re.search(named, text) or re.search(named, site))
    return apis.get(m.group(1), '*') if m else '*'


declaration = re.compile(r'(?:public|private|protected|internal|Task<)[^;{}=\n]*?\s(\w+)\s*(?:<[^>\n]*>)?\s*\(')
site = '\n'.join(texts.values())
bare = collections.Counter(re.findall(r'(?<![.\w])(\w+)\s*\(', site))
through = collections.Counter(re.findall(r'(?i:\w*(?:api|service)\w*)\s*\.\s*(\w+)\s*\(', site))
declarations = collections.Counter(m.group(1) for m in declaration.finditer(site))


def reached(s, i):
    """Whether the method holding index i is called in the site: through a service, or by its bare name."""
    methods = list(declaration.finditer(s, 0, i))
    name = methods[-1].group(1) if methods else None
    return not name or through[name] > 0 or bare[name] > declarations[name]


def calls():
    """(file, line, verb, path, shape, body model, key property, whether the site reaches it) of each call."""
    rx = re.compile(r'\b_?[iI]ntegrationManager\s*\.\s*(Get|Post|Put|Delete|PostForChatHub|GetForChatHub)\s*<')
    for f, s in texts.items():
        for m in rx.finditer(s):
            gt = closing(s, m.end() - 1)
            types = split(s[m.end():gt])
            po = s.index('(', gt)
            args = split(s[po + 1:closing(s, po)])
            verb = m.group(1).replace('ForChatHub', '')
            path = path_of(args[1]) if len(args) > 1 else None
            shape = shape_of(types[-1], path or '')
            if not path or not shape:
                continue
            at = {'Get': 2, 'Delete': 2, 'Put': 3}.get(verb)
            positional = [a for a in args if not re.match(r'\w+:', a) or a.startswith('key:')]
            key = positional[at].replace('key:', '').strip() if at is not None and len(positional) > at else None
            typed = re.findall(r'\b([A-Z]\w+)\s+' + re.escape(key) + r'\s*[,)]', s[:m.start()]) if key else None
            if typed and typed[-1] in models:
                path += '/*.' + typed[-1]  # an object as the key: its type's full name
            elif m.group(1) == 'GetForChatHub' or key and key not in ('true', 'false', 'null') and not dictionary(key, s):
                path += '/*'
            else:
                key = None
            model = types[0].split('.')[-1] if len(types) == 2 else None
            body = args[2] if verb in ('Post', 'Put') and len(args) > 2 else None
            key_property = key.split('.', 1)[1] if key and body and key.startswith(body + '.') and '.' not in key.split('.', 1)[1] else None
            # a key the service method is given: the enums whose members its callers pass as that parameter
            method = list(declaration.finditer(s, 0, m.start()))[-1:] if key and re.fullmatch(r'\w+', key) else []
            params = [p.split('=')[0].split()[-1] for p in split(s[method[0].end():closing(s, method[0].end() - 1)])] if method else []
            passed = enum_passed(method[0].group(1), params.index(key)) if key in params else set()
            yield f[len(root) + 1:], s.count('\n', 0, m.start()) + 1, verb, api_of(args[0], s) + '/' + path, shape, model, key_property, reached(s, m.start()), passed


def key_of(model, resource):
    """The key property a body's model declares: the XCode/XId whose X ends its name or the resource's (plural or
    not), else Id."""
    props = models.get(model or '', [])
    names = [n.rstrip('s') for n in (re.sub('Model$', '', model or ''), resource) if n]
    found = [p for p in props for n in names for suffix in ('Code', 'Id') if p.endswith(suffix) and n.endswith(p[:-len(suffix)].rstrip('s')) and len(p) > len(suffix)]
    return max(found, key=len) if found else ('Id' if 'Id' in props else None)


def default(verb, segments):
    """The shape the stand-in gives a path shapes.tsv leaves out (the same rule is in RestBackEnd.DefaultShape): a
    delete a bool; a resource, or one item of it, an object (a read of the whole resource a list); an action's read
    a list, a posted one a page."""
    one = len(segments) == 1 or len(segments) == 2 and not segments[1][:1].isalpha()
    if verb == 'Delete':
        return 'bool'
    if verb == 'Get':
        return 'list' if len(segments) == 1 or not one else 'object'
    return 'object' if one or verb == 'Put' else 'page'


def write():
    shapes, keys = collections.defaultdict(collections.Counter), collections.defaultdict(collections.Counter)
    named = collections.defaultdict(set)
    for f, line, verb, path, shape, model, key, used, passed in calls():
        named[(verb, path)].update(passed)
        shapes[(verb, path)][shape] += 1000 if used else 1
        resource = path.split('/')[1]
        if verb in ('Post', 'Put') and model and resource != '*':
            k = key or key_of(model, resource)
            if k:
                keys[resource][k] += 2 if key else 1
    with open(out, 'w') as o:
        o.write('# made by scripts/rest-shapes.py from the callers in ERPWeb: <verb> <ApiId>/<path> <shape> where it\n'
                '# differs from RestBackEnd.DefaultShape, and key <Resource> <key property> where it is not <Resource>Code\n')
        for (verb, path), c in sorted(shapes.items()):
            shape = c.most_common(1)[0][0]
            if shape != default(verb, path.replace('*', '1').split('/')[1:]):
                o.write(f'{verb}\t{path}\t{shape}\n')
        for resource, c in sorted(keys.items()):
            if c.most_common(1)[0][0] != resource + 'Code':
                o.write(f'key\t{resource}\t{c.most_common(1)[0][0]}\n')
        for (verb, path), passed in sorted(named.items()):
            for name in sorted(passed):
                o.write(f'enumkey\t{verb}\t{path}\t{name}\n')
        for name in sorted(set().union(*named.values())):
            for member, value in members(name).items():
                o.write(f'enum\t{name}\t{member}\t{value}\n')


def fits(shape, text):
    try:
        v = json.loads(text)
    except ValueError:
        return False
    return {'object': v is None or isinstance(v, dict), 'list': isinstance(v, list), 'bool': isinstance(v, bool),
            'page': isinstance(v, dict) and isinstance(v.get('Items'), list) and 'Count' in v,
            'number': isinstance(v, (int, float)) and not isinstance(v, bool), 'text': isinstance(v, str),
            'date': isinstance(v, str) and re.match(r'\d{4}-\d\d-\d\d', v) is not None}[shape]


def check():
    sock = socket.socket()
    sock.bind(('127.0.0.1', 0))
    port = sock.getsockname()[1]
    sock.close()
    exe = os.path.join(root, 'stubs/RestBackEndStandIn/bin/RestBackEndStandIn.exe')
    server = subprocess.Popen(['mono', exe, str(port), os.path.join(root, 'database/rest-backend')], stdout=subprocess.DEVNULL)
    try:
        time.sleep(2)
        bad = 0
        for f, line, verb, path, shape, model, key, used, passed in calls():
            if not used:
                continue
            url = f'http://127.0.0.1:{port}/' + re.sub('^[*]', '0', path).replace('*', '1').replace(' ', '%20')
            data = b'{}' if verb in ('Post', 'Put') else None
            request = urllib.request.Request(url, data=data, method=verb.upper(), headers={'Content-Type': 'application/json'})
            try:
                text = urllib.request.urlopen(request).read().decode()
            except urllib.error.HTTPError as e:
                text = e.read().decode()
            if not fits(shape, text):
                bad += 1
                print(f'{f}:{line}\t{verb} {path}\treads {shape}, answered {text[:60]}')
        return 1 if bad else 0
    finally:
        server.kill()


if __name__ == '__main__':
    sys.exit(check() if '--check' in sys.argv else write())
