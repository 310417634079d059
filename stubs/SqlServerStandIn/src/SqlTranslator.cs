/*
 * Translate turns one T-SQL batch into PostgreSQL text. It answers three whole-batch patterns by
 * regular expression first. Any other batch is split by Tokenize into tokens (space, comment,
 * string, bracketed or quoted name, word, parameter, number, symbol), and a fixed sequence of
 * rewrite passes edits that one shared list in place, with inserted SQL built through Seq, which
 * tokenizes it again. The order counts: SeparateStatements inserts the ';' that
 * RewriteRowCountSelect and RewriteRowCount then require before their SELECT. The tokens are then
 * joined, with bracketed and quoted names passed through PgName and spaced from an adjacent word,
 * and an empty result becomes the no-op batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Rewrites the T-SQL the program sends (its given SQL, and what EF6's SqlClient provider
    /// generates) into PostgreSQL. Identifiers: [Name] and "Name" become the lower-case name (quoted
    /// only where PostgreSQL needs it), unquoted names are left for PostgreSQL to fold, the dbo
    /// schema (and a database before it) is dropped. Values: N'..' becomes '..', string + string
    /// becomes ||. Functions: GETDATE, SYSDATETIME, GETUTCDATE, ISNULL, LEN, CHARINDEX, NEWID,
    /// SCOPE_IDENTITY/@@IDENTITY, SERVERPROPERTY, YEAR/MONTH/DAY/DATEPART, DATEADD, DATEDIFF, DATEFROMPARTS, CONVERT and CAST types
    /// (bit is boolean), COUNT (an integer), COUNT_BIG and STUFF (overlay; over a FOR XML PATH('') list, string_agg).
    /// Statements: TOP n becomes LIMIT n,
    /// CROSS/OUTER APPLY become LATERAL joins, INSERT without INTO and DELETE without FROM get it,
    /// "change; SELECT @@ROWCOUNT" counts the change's rows, EF6's "SELECT .. WHERE @@ROWCOUNT > 0 AND .." after a change becomes RETURNING,
    /// SET NOCOUNT / IDENTITY_INSERT / ANSI options are dropped, and statements T-SQL runs one after
    /// the other without a semicolon get one. OFFSET .. ROWS FETCH NEXT .. ROWS ONLY is PostgreSQL's
    /// own form and stays. EF6's "does the database exist" question is answered yes, creating f_split
    /// when it is missing is left to the schema, SQL Server's upkeep (recovery model, shrinking) is
    /// skipped, and a batch left with nothing to do becomes a no-op.
    /// </summary>
    public static class SqlTranslator
    {
        private enum Kind { Space, Comment, String, Ident, QuotedIdent, Word, Param, Number, Symbol }

        private sealed class Token
        {
            public Kind Kind;
            public string Text;

            public Token(Kind kind, string text)
            {
                Kind = kind;
                Text = text;
            }

            public bool Is(string word) => (Kind == Kind.Word || Kind == Kind.Symbol) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);

            public override string ToString() => Text;
        }

        /// <summary>
        /// PostgreSQL's reserved words (and the few names that can't stand bare as a column): such a
        /// name is written quoted.
        /// </summary>
        private static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.Ordinal)
        {
            "all", "analyse", "analyze", "and", "any", "array", "as", "asc", "asymmetric", "authorization", "binary", "both",
            "case", "cast", "check", "collate", "collation", "column", "concurrently", "constraint", "create", "cross",
            "current_catalog", "current_date", "current_role", "current_schema", "current_time", "current_timestamp",
            "current_user", "default", "deferrable", "desc", "distinct", "do", "else", "end", "except", "false", "fetch",
            "for", "foreign", "freeze", "from", "full", "grant", "group", "having", "ilike", "in", "initially", "inner",
            "intersect", "into", "is", "isnull", "join", "lateral", "leading", "left", "like", "limit", "localtime",
            "localtimestamp", "natural", "not", "notnull", "null", "offset", "on", "only", "or", "order", "outer",
            "overlaps", "placing", "primary", "references", "returning", "right", "select", "session_user", "similar",
            "some", "symmetric", "table", "tablesample", "then", "to", "trailing", "true", "union", "unique", "user",
            "using", "variadic", "verbose", "when", "where", "window", "with", "year", "month", "day", "hour", "minute",
            "second", "time", "timestamp", "interval", "position", "value", "values", "char", "character", "varchar",
            "int", "integer", "decimal", "numeric", "float", "real", "bit", "boolean", "coalesce", "national",
            "nchar", "none", "nullif", "overlay", "precision", "row", "setof", "smallint", "substring", "trim", "between",
            "bigint", "dec", "exists", "extract", "greatest", "grouping", "inout", "least", "out", "treat", "xmlattributes"
        };

        private static readonly Dictionary<string, string> TypeNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["bit"] = "boolean", ["tinyint"] = "smallint", ["int"] = "integer", ["datetime"] = "timestamp",
            ["datetime2"] = "timestamp", ["smalldatetime"] = "timestamp", ["datetimeoffset"] = "timestamptz",
            ["nvarchar"] = "varchar", ["nchar"] = "char", ["ntext"] = "text", ["uniqueidentifier"] = "uuid",
            ["float"] = "double precision", ["money"] = "numeric(19,4)", ["varbinary"] = "bytea", ["image"] = "bytea",
        };

        private static readonly HashSet<string> DateParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "year", "yy", "yyyy", "quarter", "qq", "month", "mm", "m", "dayofyear", "dy", "day", "dd", "d", "week", "wk", "ww",
            "weekday", "dw", "hour", "hh", "minute", "mi", "n", "second", "ss", "s", "millisecond", "ms"
        };

        private static readonly Regex DatabaseExists = new Regex(
            @"^\s*IF\s+db_id\s*\(\s*N?'[^']*'\s*\)\s+IS\s+NOT\s+NULL\s+SELECT\s+1\s+ELSE\s+SELECT\s+Count\s*\(\s*\*\s*\)\s+FROM\s+sys\.databases\s+WHERE\s+\[name\]\s*=\s*N?'[^']*'\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>What a batch that does nothing here becomes.</summary>
        private const string NoOperation = "DO $$BEGIN END$$";

        /// <summary>
        /// "Create the function if it is missing" (IF NOT EXISTS (.. sys.objects .. OBJECT_ID(N'[dbo].[f_split]') ..)
        /// BEGIN .. END): the schema files create the functions the program creates on the fly.
        /// </summary>
        private static readonly Regex CreateFunctionIfMissing = new Regex(
            @"^\s*IF\s+NOT\s+EXISTS\s*\(\s*SELECT\s+\*\s+FROM\s+sys\.objects\s+WHERE\s+object_id\s*=\s*OBJECT_ID\s*\(\s*N?'(\[?dbo\]?\.)?\[?(f_split|GetYearMonthsRanges)\]?'\s*\)",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// SQL Server's own upkeep the log-in runs on the branch databases (ALTER DATABASE .. SET RECOVERY, DBCC
        /// SHRINKFILE): nothing to do for PostgreSQL.
        /// </summary>
        private static readonly Regex Upkeep = new Regex(@"^\s*(ALTER\s+DATABASE\s+\S+\s+SET\s+RECOVERY\b|DBCC\s+SHRINK)", RegexOptions.IgnoreCase);

        public static string Translate(string tsql)
        {
            if (string.IsNullOrWhiteSpace(tsql))
            {
                return tsql;
            }

            // EF6 asks whether the database exists before it uses it; the one connected to does.
            if (DatabaseExists.IsMatch(tsql))
            {
                // Any database name gets 1 here; SQL Server answers a NULL db_id with the Count(*)
                // of sys.databases rows of that name, which is 0 for a database that does not
                // exist.
                return "SELECT 1";
            }
            if (CreateFunctionIfMissing.IsMatch(tsql) || Upkeep.IsMatch(tsql))
            {
                // The batch does nothing here, where SQL Server would create f_split or
                // GetYearMonthsRanges when missing, set the recovery model or shrink the file.
                return NoOperation;
            }

            var tokens = Tokenize(tsql);
            DropSetOptions(tokens);
            DropDboSchema(tokens);
            RewriteFunctions(tokens);
            RewriteTop(tokens);
            RewriteApply(tokens);
            RewriteStringConcatenation(tokens);
            SeparateStatements(tokens);
            RewriteRowCountSelect(tokens);
            RewriteRowCount(tokens);
            AddInsertIntoAndDeleteFrom(tokens);
            AddAsBeforeDatePartAliases(tokens);

            var sb = new StringBuilder();
            for (var k = 0; k < tokens.Count; k++)
            {
                var t = tokens[k];
                switch (t.Kind)
                {
                    case Kind.Ident:
                    case Kind.QuotedIdent:
                        // A bracketed name needs no space beside a word in T-SQL ("or[Name]in("); its bare form does.
                        var name = PgName(t.Text);
                        if (sb.Length > 0 && IsWordChar(sb[sb.Length - 1])) sb.Append(' ');
                        sb.Append(name);
                        if (k + 1 < tokens.Count && tokens[k + 1].Text.Length > 0 && IsWordChar(tokens[k + 1].Text[0])) sb.Append(' ');
                        break;
                    default:
                        sb.Append(t.Text);
                        break;
                }
            }
            var pg = sb.ToString().Trim();
            return pg.Length == 0 ? NoOperation : pg;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '$' || c == '#';

        /// <summary>
        /// The PostgreSQL form of a bracketed or quoted T-SQL name (already without its brackets).
        /// </summary>
        public static string PgName(string name)
        {
            var lower = name.ToLowerInvariant();
            if (Regex.IsMatch(lower, "^[a-z_][a-z0-9_]*$") && !Reserved.Contains(lower))
            {
                return lower;
            }
            return "\"" + lower.Replace("\"", "\"\"") + "\"";
        }

        #region Tokens
        private static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            var i = 0;
            while (i < sql.Length)
            {
                var c = sql[i];
                var start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Token(Kind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    list.Add(new Token(Kind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && At(sql, i + 1) == '*')
                {
                    var end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    list.Add(new Token(Kind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(sql, i + 1) == '\''))
                {
                    if (c != '\'') i++;
                    var from = i;
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'')
                        {
                            if (At(sql, i + 1) == '\'') { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    list.Add(new Token(Kind.String, sql.Substring(from, i - from)));
                }
                else if (c == '[')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == ']')
                        {
                            if (At(sql, i + 1) == ']') { sb.Append(']'); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Token(Kind.Ident, sb.ToString()));
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '"')
                        {
                            if (At(sql, i + 1) == '"') { sb.Append('"'); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Token(Kind.QuotedIdent, sb.ToString()));
                }
                else if (c == '@')
                {
                    i++;
                    if (At(sql, i) == '@') i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Kind.Param, sql.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Kind.Word, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(sql, i + 1))))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && (char.IsDigit(At(sql, i + 1)) || ((At(sql, i + 1) == '-' || At(sql, i + 1) == '+') && char.IsDigit(At(sql, i + 2)))))
                    {
                        i += 2;
                        while (i < sql.Length && char.IsDigit(sql[i])) i++;
                    }
                    list.Add(new Token(Kind.Number, sql.Substring(start, i - start)));
                }
                else
                {
                    var two = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" || two == "::")
                    {
                        i += 2;
                        list.Add(new Token(Kind.Symbol, two));
                    }
                    else
                    {
                        i++;
                        list.Add(new Token(Kind.Symbol, c.ToString()));
                    }
                }
            }
            return list;
        }

        private static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        private static bool IsCode(Token t) => t.Kind != Kind.Space && t.Kind != Kind.Comment;

        /// <summary>Index of the next code token after i, or -1.</summary>
        private static int Next(List<Token> tokens, int i)
        {
            for (var j = i + 1; j < tokens.Count; j++)
            {
                if (IsCode(tokens[j])) return j;
            }
            return -1;
        }

        /// <summary>Index of the code token before i, or -1.</summary>
        private static int Prev(List<Token> tokens, int i)
        {
            for (var j = i - 1; j >= 0; j--)
            {
                if (IsCode(tokens[j])) return j;
            }
            return -1;
        }

        /// <summary>Index of the parenthesis that closes the one at open.</summary>
        private static int Close(List<Token> tokens, int open)
        {
            var depth = 0;
            for (var j = open; j < tokens.Count; j++)
            {
                if (tokens[j].Is("(")) depth++;
                else if (tokens[j].Is(")") && --depth == 0) return j;
            }
            return tokens.Count - 1;
        }

        /// <summary>Splits the tokens between a call's parentheses into its arguments (by top-level commas).</summary>
        private static List<List<Token>> Arguments(List<Token> tokens, int open, int close)
        {
            var args = new List<List<Token>> { new List<Token>() };
            var depth = 0;
            for (var j = open + 1; j < close; j++)
            {
                var t = tokens[j];
                if (t.Is("(")) depth++;
                else if (t.Is(")")) depth--;
                if (depth == 0 && t.Is(","))
                {
                    args.Add(new List<Token>());
                    continue;
                }
                args[args.Count - 1].Add(t);
            }
            return args;
        }

        private static Token W(string text) => new Token(Kind.Word, text);

        /// <summary>Tokens of SQL text pieces (strings) and of argument token lists, in order.</summary>
        private static List<Token> Seq(params object[] parts)
        {
            var list = new List<Token>();
            foreach (var part in parts)
            {
                if (part is string text) list.AddRange(Tokenize(text));
                else list.AddRange((IEnumerable<Token>)part);
            }
            return list;
        }

        private static Token S(string text) => new Token(Kind.Symbol, text);

        private static Token Sp() => new Token(Kind.Space, " ");

        private static List<Token> Trimmed(List<Token> arg)
        {
            var a = arg.SkipWhile(t => !IsCode(t)).ToList();
            while (a.Count > 0 && !IsCode(a[a.Count - 1])) a.RemoveAt(a.Count - 1);
            return a;
        }

        private static string Text(List<Token> arg) => string.Concat(Trimmed(arg).Select(t => t.Text)).Trim();
        #endregion

        #region Rewrites
        /// <summary>
        /// SET NOCOUNT, SET IDENTITY_INSERT and the SET ANSI/QUOTED_IDENTIFIER options have no
        /// PostgreSQL form and no effect here (identity columns take given values).
        /// </summary>
        private static void DropSetOptions(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                if (!tokens[i].Is("SET")) continue;
                var n = Next(tokens, i);
                if (n < 0 || tokens[n].Kind != Kind.Word) continue;
                var option = tokens[n].Text.ToUpperInvariant();
                // Unlike SQL Server, these settings change nothing here: SET XACT_ABORT ON no
                // longer makes a run-time error roll back the whole transaction, and SQL Server
                // rejects an explicit value for an identity column unless SET IDENTITY_INSERT is
                // ON.
                if (option != "NOCOUNT" && option != "IDENTITY_INSERT" && !option.StartsWith("ANSI_", StringComparison.Ordinal)
                    && option != "QUOTED_IDENTIFIER" && option != "ARITHABORT" && option != "XACT_ABORT")
                {
                    continue;
                }
                var end = n;
                while (end >= 0 && !tokens[end].Is("ON") && !tokens[end].Is("OFF")) end = Next(tokens, end);
                if (end < 0) end = tokens.Count - 1;
                var semi = Next(tokens, end);
                if (semi >= 0 && tokens[semi].Is(";")) end = semi;
                tokens.RemoveRange(i, end - i + 1);
                i--;
            }
        }

        /// <summary>
        /// dbo is PostgreSQL's public schema: "dbo." goes, with a database name before it
        /// ("Db.dbo.T", "Db..T").
        /// </summary>
        private static void DropDboSchema(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                var isName = t.Kind == Kind.Ident || t.Kind == Kind.Word || t.Kind == Kind.QuotedIdent;
                if (!isName || i + 1 >= tokens.Count || !tokens[i + 1].Is(".")) continue;

                // A database name before dbo. (Db.dbo.T) or before two dots (Db..T) is dropped
                // with it, so the table is looked up in the database connected to, where SQL
                // Server would look in Db.
                var removeFrom = i;
                int removeTo;
                if (string.Equals(t.Text, "dbo", StringComparison.OrdinalIgnoreCase))
                {
                    removeTo = i + 1;
                    if (i >= 2 && tokens[i - 1].Is(".") && tokens[i - 2].Kind != Kind.Space && IsCode(tokens[i - 2]) && tokens[i - 2].Kind != Kind.Symbol)
                    {
                        removeFrom = i - 2;
                    }
                }
                else if (i + 2 < tokens.Count && tokens[i + 2].Is(".") && (i == 0 || !tokens[i - 1].Is(".")))
                {
                    removeTo = i + 2;
                }
                else
                {
                    continue;
                }
                tokens.RemoveRange(removeFrom, removeTo - removeFrom + 1);
                i = removeFrom - 1;
            }
        }

        private static void RewriteFunctions(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Kind == Kind.Param && (t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)))
                {
                    tokens.RemoveAt(i);
                    tokens.InsertRange(i, Seq("lastval()"));
                    continue;
                }
                if (t.Kind != Kind.Word) continue;
                var open = Next(tokens, i);
                if (open < 0 || !tokens[open].Is("(")) continue;
                var close = Close(tokens, open);
                var name = t.Text.ToUpperInvariant();
                var args = Arguments(tokens, open, close);
                List<Token> replacement = null;
                switch (name)
                {
                    case "GETDATE":
                    case "SYSDATETIME":
                        // LOCALTIMESTAMP gives the start time of the current transaction, so every
                        // statement of one transaction sees the same value, whereas SQL Server's
                        // GETDATE and SYSDATETIME read the clock again for each statement.
                        replacement = Seq("LOCALTIMESTAMP");
                        break;
                    case "GETUTCDATE":
                    case "SYSUTCDATETIME":
                        replacement = Seq("(now() AT TIME ZONE 'utc')");
                        break;
                    case "SCOPE_IDENTITY":
                        // lastval() is the value most recently taken from any sequence in this
                        // session, whichever statement or trigger took it, and raises an error if
                        // none has been taken yet; SQL Server's SCOPE_IDENTITY keeps to the
                        // current scope and gives NULL before any insert.
                        replacement = Seq("lastval()");
                        break;
                    case "NEWID":
                        replacement = Seq("gen_random_uuid()");
                        break;
                    case "ISNULL":
                        tokens[i] = W("COALESCE");
                        break;
                    case "LEN":
                        // LENGTH counts the trailing spaces of a varchar or text value, which
                        // T-SQL's LEN leaves out: LEN('ab  ') is 2 in SQL Server, LENGTH('ab  ')
                        // is 4 here.
                        tokens[i] = W("LENGTH");
                        break;
                    case "COUNT_BIG":
                        tokens[i] = W("COUNT");
                        break;
                    case "COUNT":
                        // T-SQL's COUNT is an int (PostgreSQL's a bigint), and EF reads it as one.
                        var p1 = Prev(tokens, i);
                        var p2 = p1 >= 0 ? Prev(tokens, p1) : -1;
                        if (!(p1 >= 0 && tokens[p1].Is("(") && p2 >= 0 && tokens[p2].Is("CAST")))
                        {
                            replacement = Seq("CAST(", tokens.GetRange(i, close - i + 1), " AS integer)");
                        }
                        break;
                    case "CHARINDEX":
                        if (args.Count == 2)
                        {
                            // STRPOS compares case-sensitively, while CHARINDEX follows the
                            // collation: under a case-insensitive one such as ServerProperty
                            // reports, CHARINDEX('A', 'abc') is 1 but STRPOS('abc', 'A') is 0. A
                            // three-argument CHARINDEX (with a start position) is passed on
                            // unchanged.
                            replacement = Call("STRPOS", args[1], args[0]);
                        }
                        break;
                    case "YEAR":
                    case "MONTH":
                    case "DAY":
                        if (args.Count == 1)
                        {
                            replacement = DatePart(name, args[0]);
                        }
                        break;
                    case "DATEPART":
                        if (args.Count == 2)
                        {
                            replacement = DatePart(Text(args[0]), args[1]);
                        }
                        break;
                    case "DATEADD":
                        if (args.Count == 3 && DateParts.Contains(Text(args[0])))
                        {
                            // Adding an interval to a PostgreSQL date gives a timestamp, whereas
                            // DATEADD keeps its input's date type. A fractional number is
                            // multiplied in here but truncated by SQL Server: DATEADD(day, 1.7, d)
                            // adds one day there and 1.7 days here.
                            replacement = Seq("((", args[2], ") + (", args[1], ") * INTERVAL '1 " + IntervalUnit(Text(args[0])) + "')");
                        }
                        break;
                    case "DATEDIFF":
                        if (args.Count == 3 && DateParts.Contains(Text(args[0])))
                        {
                            replacement = DateDiff(IntervalUnit(Text(args[0])), args[1], args[2]);
                        }
                        break;
                    case "DATEFROMPARTS":
                        if (args.Count == 3)
                        {
                            replacement = Seq("make_date(CAST(", args[0], " AS integer), CAST(", args[1], " AS integer), CAST(", args[2], " AS integer))");
                        }
                        break;
                    case "CONVERT":
                    case "TRY_CONVERT":
                        if (args.Count >= 2)
                        {
                            // The style argument is ignored except in EF6's nested 102 form, while
                            // SQL Server formats text by it (style 103 gives dd/mm/yyyy).
                            // TRY_CONVERT becomes a plain CAST, which raises an error where SQL
                            // Server's TRY_CONVERT gives NULL.
                            replacement = Convert(args);
                        }
                        break;
                    case "STUFF":
                        // STUFF((SELECT list FROM .. FOR XML PATH('')), from, count, text): the rows' list joined into one text.
                        if (args.Count == 4)
                        {
                            var sub = Trimmed(args[0]);
                            int sel = sub.FindIndex(x => x.Is("SELECT")), forXml = sub.FindIndex(x => x.Is("FOR")), from = -1;
                            for (int j = sel + 1, depth = 0; sel > 0 && j < forXml && from < 0; j++)
                            {
                                depth += sub[j].Is("(") ? 1 : sub[j].Is(")") ? -1 : 0;
                                if (depth == 0 && sub[j].Is("FROM")) from = j;
                            }
                            var value = from > 0 && sub[Next(sub, forXml)].Is("XML")
                                ? Seq("(SELECT string_agg(", sub.GetRange(sel + 1, from - sel - 1), ", '') ", sub.GetRange(from, forXml - from), ")") : args[0];
                            replacement = Seq("overlay(", value, " placing ", args[3], " from ", args[1], " for ", args[2], ")");
                        }
                        break;
                    case "SERVERPROPERTY":
                        if (args.Count == 1)
                        {
                            replacement = Seq(ServerProperty(Text(args[0])));
                        }
                        break;
                    case "CAST":
                    case "TRY_CAST":
                        // TRY_CAST becomes CAST, so a value that cannot be converted raises an
                        // error here instead of giving NULL as in SQL Server.
                        tokens[i] = W("CAST");
                        MapCastType(tokens, open, close);
                        break;
                }
                if (replacement != null)
                {
                    tokens.RemoveRange(i, close - i + 1);
                    tokens.InsertRange(i, replacement);
                    i--;
                }
            }
        }

        /// <summary>SERVERPROPERTY's answers of the SQL Server this stands for (13.0 SP1, Enterprise); NULL for a name it
        /// doesn't know, as SQL Server gives.</summary>
        private static string ServerProperty(string name)
        {
            switch (name.TrimStart('N', 'n').Trim('\'').ToLowerInvariant())
            {
                case "engineedition": return "3";
                case "edition": return "'Enterprise Edition (64-bit)'";
                case "editionid": return "1804890536";
                case "productversion": return "'13.0.4001.0'";
                case "productmajorversion": return "13";
                case "productminorversion": return "0";
                case "productbuild": return "4001";
                case "productlevel": return "'SP1'";
                case "servername": case "machinename": return "'" + Environment.MachineName.Replace("'", "''") + "'";
                case "collation": return "'SQL_Latin1_General_CP1_CI_AS'";
                case "isclustered": case "isfulltextinstalled": case "isintegratedsecurityonly": case "issingleuser":
                case "ishadrenabled": case "isxtpsupported": case "islocaldb": return "0";
                default: return "NULL";
            }
        }

        private static List<Token> Call(string name, params List<Token>[] args)
        {
            var list = new List<Token> { W(name), S("(") };
            for (var k = 0; k < args.Length; k++)
            {
                if (k > 0) list.Add(S(","));
                list.AddRange(args[k]);
            }
            list.Add(S(")"));
            return list;
        }

        private static string IntervalUnit(string part)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "week": case "wk": case "ww": return "week";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                case "weekday": case "dw": return "dow";
                case "dayofyear": case "dy": return "doy";
                default: return "day";
            }
        }

        /// <summary>DATEPART and YEAR/MONTH/DAY give whole numbers, as the readers expect.</summary>
        private static List<Token> DatePart(string part, List<Token> value)
        {
            var unit = IntervalUnit(part);
            // The + 1 numbers weekdays from Sunday = 1 to Saturday = 7, which matches SQL Server
            // only under its default SET DATEFIRST 7. EXTRACT(week) is the ISO week, while T-SQL's
            // week counts from 1 January. The cast to integer rounds, so a time at 12.7 seconds
            // gives 13 here and 12 in SQL Server.
            return Seq("CAST(EXTRACT(" + unit + " FROM (", value, ")) AS integer)" + (unit == "dow" ? " + 1" : ""));
        }

        /// <summary>
        /// DATEDIFF counts the unit boundaries crossed between the two values, as T-SQL does.
        /// </summary>
        private static List<Token> DateDiff(string unit, List<Token> from, List<Token> to)
        {
            switch (unit)
            {
                case "year":
                    return Seq("(CAST(EXTRACT(year FROM (", to, ")) AS integer) - CAST(EXTRACT(year FROM (", from, ")) AS integer))");
                case "month":
                    return Seq("((CAST(EXTRACT(year FROM (", to, ")) AS integer) - CAST(EXTRACT(year FROM (", from, ")) AS integer)) * 12 + CAST(EXTRACT(month FROM (",
                        to, ")) AS integer) - CAST(EXTRACT(month FROM (", from, ")) AS integer))");
                case "hour":
                case "minute":
                case "second":
                    var seconds = unit == "hour" ? 3600 : unit == "minute" ? 60 : 1;
                    return Seq("CAST(FLOOR(EXTRACT(epoch FROM (date_trunc('" + unit + "', CAST((", to, ") AS timestamp)) - date_trunc('" + unit + "', CAST((",
                        from, ") AS timestamp)))) / " + seconds + ") AS integer)");
                default:
                    // Week, quarter and millisecond also end here and count days, where SQL Server
                    // counts that unit's boundaries: DATEDIFF(week, d, d + 14) is 14 here and 2 in
                    // SQL Server.
                    return Seq("(CAST((", to, ") AS date) - CAST((", from, ") AS date))");
            }
        }

        /// <summary>
        /// CONVERT(type, value[, style]) is CAST(value AS type); EF6's day truncation
        /// (convert(datetime2, convert(varchar(255), x, 102), 102)) is date_trunc('day', x).
        /// </summary>
        private static List<Token> Convert(List<List<Token>> args)
        {
            var type = Text(args[0]);
            var value = Trimmed(args[1]);
            if (args.Count == 3 && Text(args[2]) == "102" && value.Count > 0 && value[0].Is("convert"))
            {
                var innerOpen = Next(value, 0);
                var innerClose = Close(value, innerOpen);
                var inner = Arguments(value, innerOpen, innerClose);
                if (inner.Count == 3 && Text(inner[2]) == "102")
                {
                    return Seq("date_trunc('day', ", inner[1], ")");
                }
            }
            return Seq("CAST(", value, " AS " + PgType(type) + ")");
        }

        private static string PgType(string type)
        {
            var m = Regex.Match(type, @"^\s*(\w+)\s*(\(\s*([^)]*)\))?\s*$");
            if (!m.Success) return type;
            var name = m.Groups[1].Value;
            var size = m.Groups[3].Value.Trim();
            // A varchar or nvarchar without a size becomes unbounded text here; SQL Server's CAST
            // and CONVERT take such a type as 30 characters long, so CAST(x AS varchar) cuts a
            // longer value to 30 there and keeps it whole here.
            if (size.Equals("max", StringComparison.OrdinalIgnoreCase) || ((name.Equals("varchar", StringComparison.OrdinalIgnoreCase) || name.Equals("nvarchar", StringComparison.OrdinalIgnoreCase)) && size.Length == 0))
            {
                return name.IndexOf("binary", StringComparison.OrdinalIgnoreCase) >= 0 ? "bytea" : "text";
            }
            // float(n) PostgreSQL takes as it is.
            if (TypeNames.TryGetValue(name, out var pg) && !(size.Length > 0 && name.Equals("float", StringComparison.OrdinalIgnoreCase)))
            {
                name = pg;
            }
            return size.Length > 0 && !name.Contains("(") && name != "timestamp" && name != "bytea" ? $"{name}({size})" : name;
        }

        /// <summary>The type after the last top-level AS of a CAST(...) gets its PostgreSQL name.</summary>
        private static void MapCastType(List<Token> tokens, int open, int close)
        {
            var depth = 0;
            var asAt = -1;
            for (var j = open + 1; j < close; j++)
            {
                if (tokens[j].Is("(")) depth++;
                else if (tokens[j].Is(")")) depth--;
                else if (depth == 0 && tokens[j].Is("AS")) asAt = j;
            }
            if (asAt < 0) return;
            var type = string.Concat(tokens.Skip(asAt + 1).Take(close - asAt - 1).Select(t => t.Text));
            tokens.RemoveRange(asAt + 1, close - asAt - 1);
            tokens.InsertRange(asAt + 1, Seq(" " + PgType(type)));
        }

        /// <summary>
        /// SELECT [DISTINCT] TOP (n) / TOP n: the limit goes to the end of that SELECT (the end of
        /// its parentheses, or of its statement).
        /// </summary>
        private static void RewriteTop(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                if (!tokens[i].Is("TOP")) continue;
                var before = Prev(tokens, i);
                if (before < 0) continue;
                if (tokens[before].Is("DISTINCT") || tokens[before].Is("ALL")) before = Prev(tokens, before);
                if (before < 0 || !tokens[before].Is("SELECT")) continue;

                var n = Next(tokens, i);
                int last;
                List<Token> count;
                if (tokens[n].Is("("))
                {
                    last = Close(tokens, n);
                    count = tokens.GetRange(n, last - n + 1);
                }
                else
                {
                    last = n;
                    count = new List<Token> { tokens[n] };
                }
                var percent = Next(tokens, last);
                // TOP .. PERCENT is left for PostgreSQL as written, and TOP after UPDATE, DELETE
                // or INSERT is not rewritten, since the check above takes only a TOP after SELECT.
                if (percent >= 0 && tokens[percent].Is("PERCENT")) continue;

                // The end of this SELECT: the parenthesis closing the one it stands in, a ';', or
                // the next statement at the same depth.
                var depth = 0;
                var end = tokens.Count;
                for (var j = last + 1; j < tokens.Count; j++)
                {
                    var t = tokens[j];
                    if (t.Is("(")) depth++;
                    else if (t.Is(")"))
                    {
                        if (depth == 0) { end = j; break; }
                        depth--;
                    }
                    else if (depth == 0 && (t.Is(";") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE") || t.Is("UNION") || t.Is("EXCEPT") || t.Is("INTERSECT")))
                    {
                        end = j;
                        break;
                    }
                }
                while (end > 0 && !IsCode(tokens[end - 1])) end--;
                var limit = new List<Token> { Sp(), W("LIMIT"), Sp() };
                limit.AddRange(count);
                tokens.InsertRange(end, limit);
                tokens.RemoveRange(i, last - i + 1);
                if (i < tokens.Count && tokens[i].Kind == Kind.Space && i > 0 && tokens[i - 1].Kind == Kind.Space) tokens.RemoveAt(i);
            }
        }

        /// <summary>
        /// CROSS APPLY is CROSS JOIN LATERAL; OUTER APPLY (..) AS x is LEFT JOIN LATERAL (..) AS x ON true.
        /// </summary>
        private static void RewriteApply(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                var isCross = tokens[i].Is("CROSS");
                if (!isCross && !tokens[i].Is("OUTER")) continue;
                var apply = Next(tokens, i);
                if (apply < 0 || !tokens[apply].Is("APPLY")) continue;
                tokens.RemoveRange(i, apply - i + 1);
                var join = Seq(isCross ? "CROSS JOIN LATERAL" : "LEFT JOIN LATERAL");
                tokens.InsertRange(i, join);
                if (isCross) continue;
                var open = Next(tokens, i + join.Count - 1);
                if (open < 0 || !tokens[open].Is("(")) continue;
                var alias = Next(tokens, Close(tokens, open));
                if (alias >= 0 && tokens[alias].Is("AS")) alias = Next(tokens, alias);
                if (alias >= 0) tokens.InsertRange(alias + 1, Seq(" ON true"));
            }
        }

        /// <summary>'text' + x and x + 'text' are string concatenation: ||.</summary>
        private static void RewriteStringConcatenation(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                if (!tokens[i].Is("+")) continue;
                var p = Prev(tokens, i);
                var n = Next(tokens, i);
                if ((p >= 0 && tokens[p].Kind == Kind.String) || (n >= 0 && tokens[n].Kind == Kind.String))
                {
                    tokens[i] = S("||");
                }
            }
            // A chain joined once by || is a string chain throughout ('a' + x + y).
            for (var pass = 0; pass < 2; pass++)
            {
                for (var i = 0; i < tokens.Count; i++)
                {
                    if (!tokens[i].Is("+")) continue;
                    var p = Prev(tokens, i);
                    var n = Next(tokens, i);
                    var pp = p >= 0 ? Prev(tokens, p) : -1;
                    var nn = n >= 0 ? Next(tokens, n) : -1;
                    if ((pp >= 0 && tokens[pp].Is("||") && IsOperand(tokens[p])) || (nn >= 0 && tokens[nn].Is("||") && IsOperand(tokens[n])))
                    {
                        tokens[i] = S("||");
                    }
                }
            }
        }

        private static bool IsOperand(Token t) => t.Kind == Kind.Ident || t.Kind == Kind.Word || t.Kind == Kind.Param || t.Kind == Kind.String || t.Kind == Kind.QuotedIdent;

        /// <summary>
        /// T-SQL runs statements one after another without a separator; PostgreSQL wants ';'. A
        /// statement keyword at the top level starts a new statement unless it continues the one
        /// before (INSERT .. SELECT, UNION SELECT, a CTE's SELECT).
        /// </summary>
        private static void SeparateStatements(List<Token> tokens)
        {
            var depth = 0;
            string current = null;
            var valuesSeen = false;
            for (var i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Is("(")) { depth++; continue; }
                if (t.Is(")")) { depth--; continue; }
                if (depth != 0) continue;
                if (t.Is(";")) { current = null; continue; }
                if (t.Kind != Kind.Word) continue;
                var word = t.Text.ToUpperInvariant();
                if (word == "VALUES") { valuesSeen = true; continue; }
                if (word != "SELECT" && word != "INSERT" && word != "UPDATE" && word != "DELETE" && word != "WITH") continue;

                var p = Prev(tokens, i);
                if (current == null || (p >= 0 && tokens[p].Is("(")))
                {
                    current = current ?? word;
                    continue;
                }
                var continues =
                    (current == "WITH") ||
                    (word == "WITH") ||
                    (current == "INSERT" && word == "SELECT" && !valuesSeen) ||
                    (word == "SELECT" && p >= 0 && (tokens[p].Is("UNION") || tokens[p].Is("ALL") || tokens[p].Is("EXCEPT") || tokens[p].Is("INTERSECT")));
                if (continues)
                {
                    if (current == "WITH" && word != "WITH") current = word;
                    continue;
                }
                tokens.Insert(p + 1, S(";"));
                i++;
                current = word;
                valuesSeen = false;
            }
        }

        /// <summary>
        /// EF6 reads back store-generated values with "INSERT/UPDATE ..; SELECT cols FROM t WHERE
        /// @@ROWCOUNT > 0 AND key = scope_identity()" (or = @key): that is RETURNING cols.
        /// </summary>
        private static void RewriteRowCountSelect(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                if (!(tokens[i].Kind == Kind.Param && tokens[i].Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase))) continue;
                var where = Prev(tokens, i);
                if (where < 0 || !tokens[where].Is("WHERE")) continue;
                // Back to the SELECT and the ';' before it.
                var select = where;
                while (select >= 0 && !tokens[select].Is("SELECT")) select--;
                var from = select;
                while (from < where && !tokens[from].Is("FROM")) from++;
                var semi = Prev(tokens, select);
                if (select < 0 || semi < 0 || !tokens[semi].Is(";")) continue;
                var columns = tokens.GetRange(select + 1, from - select - 1);
                var end = i;
                while (end < tokens.Count && !tokens[end].Is(";")) end++;
                tokens.RemoveRange(semi, end - semi);
                var returning = new List<Token> { Sp(), W("RETURNING"), Sp() };
                returning.AddRange(Trimmed(columns));
                tokens.InsertRange(semi, returning);
                i = semi;
            }
        }

        /// <summary>
        /// "change; SELECT @@ROWCOUNT" reads how many rows the change touched: the change runs in a
        /// WITH and its RETURNING rows are counted.
        /// </summary>
        private static void RewriteRowCount(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                if (!(tokens[i].Kind == Kind.Param && tokens[i].Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase))) continue;
                var select = Prev(tokens, i);
                var semi = select >= 0 ? Prev(tokens, select) : -1;
                if (select < 0 || !tokens[select].Is("SELECT") || semi < 0 || !tokens[semi].Is(";")) continue;
                var end = Next(tokens, i);
                while (end >= 0 && !tokens[end].Is(";")) end = Next(tokens, end);
                if (end < 0) end = tokens.Count;

                // The change before it: back to the start of the batch or the ';' before it.
                var start = semi - 1;
                while (start >= 0 && !tokens[start].Is(";")) start--;
                start++;
                while (start < semi && !IsCode(tokens[start])) start++;
                if (!(tokens[start].Is("UPDATE") || tokens[start].Is("INSERT") || tokens[start].Is("DELETE"))) continue;

                var change = tokens.GetRange(start, semi - start);
                var rewritten = Seq("WITH rowcount_change AS (", change, " RETURNING 1) SELECT CAST(COUNT(*) AS integer) FROM rowcount_change");
                tokens.RemoveRange(start, end - start);
                tokens.InsertRange(start, rewritten);
                i = start + rewritten.Count - 1;
            }
        }

        /// <summary>A column alias named like a date part and written without AS ("[CostYear] Year", "2026 Year"): PostgreSQL
        /// takes such a name as an alias only after AS.</summary>
        private static void AddAsBeforeDatePartAliases(List<Token> tokens)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "year", "month", "day", "hour", "minute", "second" };
            for (var i = 0; i < tokens.Count; i++)
            {
                var p = Prev(tokens, i);
                if (tokens[i].Kind == Kind.Word && names.Contains(tokens[i].Text) && p >= 0
                    && (tokens[p].Kind == Kind.Ident || tokens[p].Kind == Kind.QuotedIdent || tokens[p].Kind == Kind.Number
                        || tokens[p].Kind == Kind.String || tokens[p].Is(")")))
                    tokens.Insert(i++, W("AS "));
            }
        }

        /// <summary>T-SQL's INSERT t and DELETE t are INSERT INTO t and DELETE FROM t.</summary>
        private static void AddInsertIntoAndDeleteFrom(List<Token> tokens)
        {
            for (var i = 0; i < tokens.Count; i++)
            {
                var isInsert = tokens[i].Is("INSERT");
                if (!isInsert && !tokens[i].Is("DELETE")) continue;
                var n = Next(tokens, i);
                if (n < 0) continue;
                var t = tokens[n];
                if (t.Is("INTO") || t.Is("FROM")) continue;
                if (t.Kind == Kind.Ident || t.Kind == Kind.QuotedIdent || t.Kind == Kind.Word)
                {
                    tokens.Insert(n, W(isInsert ? "INTO " : "FROM "));
                }
            }
        }
        #endregion
    }
}
