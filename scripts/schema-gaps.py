#!/usr/bin/env python3
"""Lists the tables and columns the code names that database/*.sql (with the files they include) doesn't create.
Read from the code: SQL text in C# string literals (pieces joined by + taken as one text, other pieces as '?') and
in the reports' queries (.trdx SelectCommand):
tables after FROM/JOIN/INTO/UPDATE, columns qualified by a table or its alias, INSERT and UPDATE column lists, the
bracketed names of a one-table statement; EF maps: ToTable (and [Table] on a class a context has a DbSet of) with the
class's scalar auto-properties (HasColumnName/[Column] names, Ignore/[NotMapped] left out), and the store model
(*.ssdl) of database-first contexts. The month tables named at run time (TimeAttend<yyyymm>: a variable given
"TimeAttend" + year + month, or an interpolated TimeAttend{..}{..}) count as one table, whose columns every month
table the database files create must have; in their statements a column named without its table is theirs unless
another table of the statement has it. Left out: other names made at run time, tables the code looks up
before it uses them (INFORMATION_SCHEMA.TABLES), sys.* and temporary tables. Names compare in lower case, dbo and a
database before the schema dropped; a table counts as created when any database file creates it.
  python3 scripts/schema-gaps.py      one line a gap: "table <name>  <file>" or "column <table>.<column>  <file>";
                                      exit status 1 when there is one
"""
import glob, html, os, re, sys

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
os.chdir(root)
IDENT = r'(?:\[[^\]]+\]|[A-Za-z_#@?][\w$#@?]*)'
NAME = IDENT + r'(?:\s*\.\s*' + IDENT + r'){0,3}'
SKIP_WORDS = {'select', 'where', 'set', 'values', 'on', 'as', 'with', 'inner', 'left', 'outer', 'join', 'order', 'group',
              'lateral', 'deleted', 'inserted', 'dual', 'unnest', 'generate_series', 'cross', 'apply'}


def norm(name):
    parts = [p.strip().strip('[]"').lower() for p in re.split(r'\s*\.\s*', name)]
    parts = [p for p in parts[-2:] if p and p != 'dbo'] if len(parts) > 1 else parts
    return '.'.join(parts[-2:])


# The schema: CREATE TABLE/VIEW and ALTER TABLE .. ADD COLUMN in the database files.
schema = {}
for path in glob.glob('database/*.sql') + glob.glob('database/*/*.sql'):
    sql = re.sub(r'--[^\n]*', '', open(path, encoding='utf-8').read())
    for m in re.finditer(r'CREATE\s+(?:OR\s+REPLACE\s+)?(TABLE|VIEW)\s+(?:IF\s+NOT\s+EXISTS\s+)?([\w."]+)\s*(\(|AS\b)', sql, re.I):
        cols = schema.setdefault(norm(m.group(2)), set())
        if m.group(1).upper() == 'VIEW':
            cols.add('*')
            continue
        depth, i = 1, m.end()
        while depth and i < len(sql):
            depth += {'(': 1, ')': -1}.get(sql[i], 0)
            i += 1
        for item in re.split(r',(?![^()]*\))', sql[m.end():i - 1]):
            word = item.split()[0].strip('"').lower() if item.split() else ''
            if word == 'like':
                cols |= schema.get(norm(item.split()[1]), set())
            elif word not in ('primary', 'unique', 'constraint', 'foreign', 'check', 'exclude', ''):
                cols.add(word)
    for m in re.finditer(r'ALTER\s+TABLE\s+(?:ONLY\s+)?([\w."]+)\s+(ADD\b[^;]*)', sql, re.I):
        for c in re.findall(r'\bADD\s+(?:COLUMN\s+)?(?:IF\s+NOT\s+EXISTS\s+)?([\w"]+)', m.group(2), re.I):
            schema.setdefault(norm(m.group(1)), set()).add(c.strip('"').lower())

used = {}  # (table, column or None) -> first file
guarded = set()  # tables the code looks up first (IF EXISTS .. INFORMATION_SCHEMA.TABLES .. TABLE_NAME = N'x')


def use(table, column, where):
    if table and table not in guarded and '?' not in table + (column or '') and table not in ('if', 'dbo') and not table.startswith(('#', '@', '?', 'sys.', 'information_schema.')) and table not in SKIP_WORDS:
        used.setdefault((table, column.lower() if column else None), where)


def literals(code):
    """The SQL texts of a C# file: adjacent string pieces joined by + made one (other operands as '?'), and the
    pieces a StringBuilder's Append/AppendLine calls put together, all of a file as one text."""
    out, built, cur, plus, depth, appended = [], [], None, False, 0, False
    tok = re.compile(r'\$?@\$?"((?:[^"]|"")*)"|\$?"((?:[^"\\\n]|\\.)*)"|//[^\n]*|/\*.*?\*/|\'(?:[^\'\\]|\\.)*\'|(\+)|(\s+)|(\w+|.)', re.S)
    for m in tok.finditer(code):
        if m.group(1) is not None or m.group(2) is not None:
            text = m.group(1).replace('""', '"') if m.group(1) is not None else m.group(2).replace('\\"', '"').replace('\\n', '\n').replace('\\t', ' ')
            text = re.sub(r'\{[^{}]*\}', '?', text) if '$' in m.group(0)[:2] else re.sub(r'\{\d+(:[^{}]*)?\}', '?', text)
            if cur is None:
                appended = bool(re.search(r'\.Append(Line|Format)?\s*\(\s*$', code[max(0, m.start() - 40):m.start()]))
            cur, plus, depth = (cur or '') + text, False, 0
        elif m.group(3):
            plus = True
        elif m.group(4) is None and m.group(0) and not m.group(0).startswith(('//', '/*')) and cur is not None:
            t = m.group(0)
            if plus:
                cur, plus = cur + '?', False
            depth += {'(': 1, '[': 1, ')': -1, ']': -1}.get(t, 0)
            if t in (';', '{', '}') or depth < 0 or (t == ',' and depth == 0):
                (built if appended else out).append(cur)
                cur = None
    return out + [cur or '', ' '.join(built)]


MONTHLY = 'timeattendyyyymm'  # the TimeAttend<yyyymm> tables, named at run time


def month_tables(code):
    """The code with each run-time TimeAttend name (a variable given "TimeAttend" + year + month, used as + name +)
    written as the one name TimeAttendYYYYMM."""
    for var in set(re.findall(r'\b(\w+)\s*=\s*"(?:\[dbo\]\.\[)?TimeAttend"', code)):
        code = re.sub(r'(\+\s*)' + var + r'\b(?:\.Replace\("[^"]*",\s*"[^"]*"\))?', r'\1"TimeAttendYYYYMM"', code)
    return code


code_files = [f for f in glob.glob('**/*.cs', recursive=True) if not re.search(r'(^|/)(obj|bin|tests|stubs)/', f)]
texts = [(path, text) for path in code_files for text in literals(month_tables(open(path, encoding='utf-8-sig', errors='replace').read()))]
# the reports' own queries (<SelectCommand> of the .trdx report definitions)
texts += [(path, html.unescape(q)) for path in glob.glob('*/**/*.trdx', recursive=True) if not re.search(r'(^|/)(obj|bin)/', path)
          for q in re.findall(r'<SelectCommand>(.*?)</SelectCommand>', open(path, encoding='utf-8-sig', errors='replace').read(), re.S)]
for path, text in texts:
        if not re.search(r'\bselect\b.*\bfrom\s|\binsert\s+into\s|\bupdate\s+\S+\s+set\s|\bdelete\s+(from\s+)?\S+', text, re.I | re.S) \
                or not re.search(r'[=*@,(\[]', text):
            continue
        guarded.update(n.lower() for n in re.findall(r"TABLE_NAME\s*=\s*N?'(\w+)'", text, re.I))
        sql = re.sub(r"N?'(?:[^']|'')*'", "''", text)
        sql = re.sub(r'TimeAttend\?+(?![\w?])', 'TimeAttendYYYYMM', sql)
        aliases, ctes = {}, {c.lower() for c in re.findall(r'(?:\bwith|,)\s*(\w+)\s+as\s*\(', sql, re.I)}
        ctes |= {a.lower() for a in re.findall(r'\b(?:from|join)\s+' + NAME + r'\s+(?:as\s+)?(\w+)', sql, re.I)}
        ctes -= SKIP_WORDS | {'where', 'order', 'group', 'left', 'right', 'full', 'union', 'having'}
        for m in re.finditer(r'\b(from|join|into|update|delete(?!\s+from))\s+(' + NAME + r')(\s*\()?(?:\s+(?:as\s+)?(' + IDENT + r'))?', sql, re.I):
            if (m.group(3) and m.group(1).lower() != 'into') or m.group(2).strip('[]').lower() in ctes:
                continue
            table = norm(m.group(2))
            use(table, None, path)
            alias = (m.group(4) or '').strip('[]').lower()
            if alias and alias not in SKIP_WORDS and alias not in ('where', 'order', 'group', 'left', 'right', 'full', 'cross', 'outer', 'union', 'having'):
                aliases[alias] = table
            aliases[table.split('.')[-1]] = table
            if m.group(1).lower() == 'into':
                after = sql[m.end(2):].lstrip()
                if after.startswith('('):
                    for c in after[1:after.find(')')].split(','):
                        if re.fullmatch(r'\s*' + IDENT + r'\s*', c):
                            use(table, c.strip().strip('[]"'), path)
        # a statement of one table: its bracketed names other than the table's and an alias's are its columns
        tables = {t for (t, c), w in used.items() if w == path and c is None and re.search(r'\b' + re.escape(t.split('.')[-1]) + r'\b', sql.lower())}
        if len(re.findall(r'\b(from|join|into|update)\s', sql, re.I)) == 1 and len(tables) == 1:
            table = tables.pop()
            for c in re.findall(r'(?<![.\w])\[(\w+)\](?!\s*\.)', re.sub(r'\bas\s+\[\w+\]', '', sql, flags=re.I)):
                if c.lower() not in table.split('.') + ['dbo']:
                    use(table, c, path)
        for m in re.finditer(r'\bupdate\s+(' + NAME + r')\s+set\s+(.*?)(?:\bwhere\b|\bfrom\b|$)', sql, re.I | re.S):
            for c in re.findall(r'(?:^|,)\s*(?:\w+\.)?(' + IDENT + r')\s*=', m.group(2)):
                use(aliases.get(norm(m.group(1)), norm(m.group(1))), c.strip('[]"'), path)
        for m in re.finditer(r'(?<![\w.@#\]])(' + IDENT + r')\s*\.\s*(' + IDENT + r')(?!\s*[.(])', sql):
            table = aliases.get(m.group(1).strip('[]"').lower())
            if table and table not in ctes and not m.group(2).startswith(('@', '#')) and m.group(2) != '*':
                use(table, m.group(2).strip('[]"'), path)

# The columns a statement over the TimeAttend<yyyymm> tables names without a table: theirs, unless another table of the
# statement has them (a statement: from one SELECT to the next; subqueries, aliases and table names left out).
SQL_WORDS = {'select', 'distinct', 'top', 'from', 'as', 'inner', 'left', 'right', 'outer', 'full', 'cross', 'join', 'on',
             'where', 'and', 'or', 'not', 'is', 'null', 'in', 'between', 'like', 'case', 'when', 'then', 'else', 'end',
             'group', 'by', 'order', 'asc', 'desc', 'having', 'union', 'all', 'exists', 'date', 'time', 'datetime',
             'varchar', 'nvarchar', 'int', 'bit', 'minute', 'hour', 'day', 'month', 'year', 'dbo', 'with', 'nolock'}
for path, text in texts:
    sql = re.sub(r"N?'(?:[^']|'')*'", "''", text)
    sql = re.sub(r'TimeAttend\?+(?![\w?])', 'TimeAttendYYYYMM', sql)
    for stmt in re.split(r'(?<!\()(?=\bselect\b)', sql, flags=re.I):
        tables = [norm(t) for t in re.findall(r'\b(?:from|join)\s+(' + NAME + r')', stmt, re.I)]
        if MONTHLY not in tables:
            continue
        others = [t for t in tables if t != MONTHLY]
        stmt = re.sub(r'\(\s*select\b(?:[^()]|\([^()]*\))*\)', ' ', stmt, flags=re.I)
        stmt = re.sub(r'\b(?:from|join)\s+' + NAME + r'(?:\s+(?:as\s+)?(?!on\b|where\b|inner\b|left\b|join\b)\w+)?|\bas\s+\[?\w+\]?', ' ', stmt, flags=re.I)
        for word in re.findall(r'(?<![\w.@#\[])\[?([A-Za-z_]\w*)\]?(?!\s*[.(])(?![\w])', stmt):
            if word.lower() not in SQL_WORDS and not any(word.lower() in schema.get(t, ()) for t in others):
                use(MONTHLY, word, path)

# EF code-first maps: the classes' scalar properties ([Table] counts on a class a context has a DbSet of).
classes = {}
dbsets = ' '.join(re.findall(r'DbSet<\w+>', ' '.join(open(f, encoding='utf-8-sig', errors='replace').read() for f in code_files)))
for path in code_files:
    code = open(path, encoding='utf-8-sig', errors='replace').read()
    for m in re.finditer(r'(?:\[Table\("(\w+)"(?:,\s*Schema\s*=\s*"(\w+)")?\)\]\s*)?(?:public|internal)\s+(?:partial\s+|abstract\s+)*class\s+(\w+)(?:<[^>]*>)?(?:\s*:\s*([\w.]+))?', code):
        entry = classes.setdefault(m.group(3), {'props': {}, 'base': None, 'table': None, 'file': path})
        entry['base'] = entry['base'] or (m.group(4) or '').split('.')[-1]
        if m.group(1) and re.search(r'DbSet<' + m.group(3) + '>', dbsets):
            entry['table'] = ((m.group(2) or '') + '.' + m.group(1)).strip('.')
        body = code[m.end():]
        nxt = re.search(r'\n\s*(?:public|internal)\s+(?:partial\s+|abstract\s+|sealed\s+|static\s+)*class\s', body)
        body = body[:nxt.start()] if nxt else body
        for p in re.finditer(r'((?:\[[^\]]*\]\s*)*)public\s+(?:virtual\s+|override\s+)?([\w.]+\??|byte\[\])\s+(\w+)\s*\{\s*get;\s*(?:private\s+|protected\s+|internal\s+)?set;', body):
            if 'NotMapped' in p.group(1) or not re.fullmatch(r'(?:System\.)?(int|long|short|byte|bool|decimal|double|float|string|DateTime|TimeSpan|Guid|DateTimeOffset|Int32|Int64|Boolean|Decimal|Double|String)\??|byte\[\]', p.group(2)):
                continue
            named = re.search(r'Column\("(\w+)"', p.group(1))
            entry['props'][p.group(3)] = named.group(1) if named else p.group(3)
for path in code_files:
    code = open(path, encoding='utf-8-sig', errors='replace').read()
    for m in re.finditer(r'(?:EntityTypeConfiguration<([\w.]+)>|Entity<([\w.]+)>\(\))[^;]*?\.?ToTable\("(\w+)"(?:,\s*"(\w+)")?\)', code, re.S):
        cls = (m.group(1) or m.group(2)).split('.')[-1]
        if cls in classes:
            classes[cls]['table'] = ((m.group(4) or '') + '.' + m.group(3)).strip('.')
            renames = dict(re.findall(r'Property\(\s*\w+\s*=>\s*\w+\.(\w+)\s*\)[^;]*?HasColumnName\("(\w+)"\)', code, re.S))
            ignored = set(re.findall(r'Ignore\(\s*\w+\s*=>\s*\w+\.(\w+)\s*\)', code))
            classes[cls]['renames'], classes[cls]['ignored'] = renames, ignored
for cls, entry in classes.items():
    if not entry['table']:
        continue
    table, props, seen, base = norm(entry['table']), {}, set(), entry
    while base and base.get('file') and id(base) not in seen:
        seen.add(id(base))
        for k, v in base['props'].items():
            props.setdefault(k, v)
        base = classes.get(base['base'])
    use(table, None, entry['file'])
    for prop, column in props.items():
        if prop not in entry.get('ignored', ()):
            use(table, entry.get('renames', {}).get(prop, column), entry['file'])

# Database-first store models.
for path in glob.glob('*/src/**/*.ssdl', recursive=True):
    xml = open(path, encoding='utf-8').read()
    for m in re.finditer(r'<EntitySet\b([^>]*)>', xml):
        attrs = dict(re.findall(r'([\w:]+)="([^"]*)"', m.group(1)))
        if attrs.get('store:Type') == 'Views' or 'DefiningQuery' in attrs:
            continue
        table = norm((attrs.get('Schema', '') + '.' + attrs.get('Table', attrs['Name'])).strip('.'))
        etype = re.search(r'<EntityType Name="' + attrs['EntityType'].split('.')[-1] + r'">(.*?)</EntityType>', xml, re.S)
        use(table, None, path)
        for col in re.findall(r'<Property Name="(\w+)"', etype.group(1) if etype else ''):
            use(table, col, path)

gaps = 0
months = sorted(t for t in schema if re.fullmatch(r'timeattend\d{6}', t))
for (table, column), where in sorted(used.items(), key=lambda kv: (kv[0][0], kv[0][1] or '')):
    if table == MONTHLY:
        lacking = [t for t in months if column and column not in schema[t]] if months else ['timeattend<yyyymm>']
        for t in lacking:
            print(('column ' + t + '.' + column if column else 'table ' + t) + '  ' + where)
            gaps += 1
        continue
    cols = schema.get(table)
    if cols is None and '.' not in table and column is None:
        cols = next((c for t, c in schema.items() if t.split('.')[-1] == table), None)
    if cols is None and column is None:
        print('table ' + table + '  ' + where)
        gaps += 1
    elif cols is not None and column and column not in cols and '*' not in cols:
        print('column ' + table + '.' + column + '  ' + where)
        gaps += 1
sys.exit(1 if gaps else 0)
