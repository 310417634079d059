/*
 * Serves one client connection. Run reads whole TDS messages, applies any reset the packet status
 * asks for, and dispatches PRELOGIN, LOGIN7, SQL batches, RPC calls and transaction-manager
 * requests, each on the session's one PostgreSQL connection. Batches and sp_executesql go through
 * Execute, which catches USE and BACKUP DATABASE, translates the rest, and retries once with typed
 * parameters on certain PostgreSQL type errors. The tinyint columns read at connect time and the
 * batch's own spellings of names shape the column metadata that RunStatements writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>One client connection: PRELOGIN and LOGIN7, then SQL batches, RPC calls (sp_executesql) and
    /// transaction requests, each run on this session's PostgreSQL connection.</summary>
    public sealed class TdsSession
    {
        const byte SqlBatch = 1, Rpc = 3, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        const ushort ProcExecuteSql = 10;
        static readonly Regex Use = new Regex(@"^\s*use\s+\[?([^\]\s;]+)\]?\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex Backup = new Regex(@"^\s*backup\s+database\s+\[?([^\]\s]+)\]?\s+to\s+disk\s*=\s*N?'([^']+)'\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex QuotedName = new Regex(@"\[([^\]]+)\]|""([^""]+)""");
        static readonly Regex BareName = new Regex(@"\b[A-Za-z_][A-Za-z0-9_]*\b");
        static readonly Regex Named = new Regex(@"\s+AS\s+\[(\w+)\]", RegexOptions.IgnoreCase);
        static readonly Regex ColumnReference = new Regex(@"\]\.\[(\w+)\]");
        static readonly Regex TinyintCast = new Regex(@"\bAS\s+tinyint\b", RegexOptions.IgnoreCase);
        static readonly Regex CaseCondition = new Regex(@"\bWHEN\b.*?\bTHEN\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        const BindingFlags Internal = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly FieldInfo RowDescription = typeof(NpgsqlDataReader).GetField("RowDescription", Internal);
        static readonly PropertyInfo TableOid = typeof(Npgsql.BackendMessages.FieldDescription).GetProperty("TableOID", Internal);
        static readonly PropertyInfo ColumnNumber = typeof(Npgsql.BackendMessages.FieldDescription).GetProperty("ColumnAttributeNumber", Internal);

        readonly TcpClient client;
        readonly Stream stream;
        readonly string postgres, defaultDatabase, pgDump;
        NpgsqlConnection pg;
        NpgsqlTransaction transaction;
        HashSet<long> tinyintColumns;
        HashSet<string> tinyintNames;
        long transactionId;
        string database, loginDatabase;
        int packetSize = 4096;

        public TdsSession(TcpClient client, string postgres, string defaultDatabase, string pgDump)
        {
            this.client = client;
            this.postgres = postgres;
            this.defaultDatabase = defaultDatabase;
            this.pgDump = pgDump;
            stream = client.GetStream();
        }

        /// <summary>The PostgreSQL database of a SQL Server database name: lower case, other characters than
        /// [a-z0-9_] as '_'; SQL Server's own master is PostgreSQL's own postgres.</summary>
        public static string PostgresName(string database)
        {
            if (database.Equals("master", StringComparison.OrdinalIgnoreCase)) return "postgres";
            return Regex.Replace(database.ToLowerInvariant(), "[^a-z0-9_]", "_");
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte[] message = ReadMessage(out byte type, out byte status);
                    if (message == null) return;
                    var response = new TdsResponse(stream, packetSize);
                    // The reset touches only the open transaction and the current database.
                    // Session state such as temporary tables or SET options stays on the
                    // PostgreSQL connection, whereas SQL Server's reset clears it.
                    if ((status & 0x18) != 0) ResetConnection((status & 0x10) == 0);
                    switch (type)
                    {
                        case PreLogin: AnswerPreLogin(response); break;
                        case Login7: if (!LogIn(message, response)) return; break;
                        case SqlBatch: RunBatch(message, response); break;
                        case Rpc: RunRpc(message, response); break;
                        case TransactionManager: RunTransactionRequest(message, response); break;
                        case Attention: response.End(TdsResponse.Done, TdsResponse.DoneAttention); break;
                        default: throw new InvalidDataException("unexpected TDS packet type " + type);
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally
            {
                pg?.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            do
            {
                if (!ReadExactly(header, 8)) return null;
                type = header[0];
                status = (byte)(status | header[1]);
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
            } while ((header[1] & 1) == 0);
            return message.ToArray();
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0) return false;
            return true;
        }

        void AnswerPreLogin(TdsResponse response)
        {
            // VERSION 13.0.4001, ENCRYPTION not supported, INSTOPT ok, MARS off.
            byte[] options =
            {
                0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                13, 0, 0x0F, 0xA1, 0, 0, 2, 0, 0
            };
            response.Writer.Write(options);
            response.SendRaw(4);
        }

        bool LogIn(byte[] login, TdsResponse response)
        {
            // Only the packet size and the database are read from LOGIN7. The user name and
            // password are never checked, so any login is accepted, where SQL Server authenticates
            // them.
            int requested = BitConverter.ToInt32(login, 8);
            string name = LoginString(login, 68);
            // A login that names no database goes to the login's default database.
            if (name.Length == 0) name = defaultDatabase;
            try
            {
                pg = Connect(name);
            }
            catch (Exception e)
            {
                Console.WriteLine("login to database \"" + name + "\" refused: " + e.Message);
                response.Error(4060, 11, "Cannot open database \"" + name + "\" requested by the login. The login failed. " + e.Message);
                response.End(TdsResponse.Done, TdsResponse.DoneError);
                return false;
            }
            database = loginDatabase = name;
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            response.EnvChange(1, name, "master");
            response.EnvChange(7, TdsResponse.Collation, new byte[0]);
            response.EnvChange(2, "us_english", "");
            response.EnvChange(4, packetSize.ToString(), "4096");
            var w = response.Writer;
            string program = "Microsoft SQL Server";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0, 0, 4 });
            response.BVarChar(program);
            w.Write(new byte[] { 13, 0, 0x0F, 0xA1 });
            response.End();
            return true;
        }

        static string LoginString(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2);
            return Encoding.Unicode.GetString(login, offset, length * 2);
        }

        NpgsqlConnection Connect(string name)
        {
            var builder = new NpgsqlConnectionStringBuilder(postgres)
            {
                Database = PostgresName(name),
                Pooling = false,
                Enlist = false
            };
            var connection = new NpgsqlConnection(builder.ConnectionString);
            connection.Open();
            tinyintColumns = new HashSet<long>();
            tinyintNames = new HashSet<string>();
            const string tinyint = "SELECT a.attrelid::bigint, a.attnum, a.attname::text FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid WHERE t.typname = 'tinyint'";
            using (var command = new NpgsqlCommand(tinyint, connection))
            using (NpgsqlDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    tinyintColumns.Add((reader.GetInt64(0) << 16) | (ushort)reader.GetInt16(1));
                    tinyintNames.Add(reader.GetString(2));
                }
            return connection;
        }

        /// <summary>The reset SqlClient asks for when it takes a pooled connection: an open transaction is rolled back
        /// (unless it asks to keep it) and the login's database comes back.</summary>
        void ResetConnection(bool endTransaction)
        {
            if (endTransaction && transaction != null)
            {
                try { transaction.Rollback(); } catch (Exception) { }
                transaction = null;
            }
            if (database != loginDatabase && pg != null)
            {
                pg.Dispose();
                pg = Connect(loginDatabase);
                database = loginDatabase;
            }
        }

        static int SkipAllHeaders(byte[] message)
        {
            int total = BitConverter.ToInt32(message, 0);
            return total >= 4 && total <= message.Length ? total : 0;
        }

        void RunBatch(byte[] message, TdsResponse response)
        {
            int start = SkipAllHeaders(message);
            string text = Encoding.Unicode.GetString(message, start, message.Length - start);
            if (!Execute(text, new List<TdsParameter>(), response, TdsResponse.Done))
            {
                response.End(TdsResponse.Done, TdsResponse.DoneError);
                return;
            }
            response.End();
        }

        void RunRpc(byte[] message, TdsResponse response)
        {
            var r = new BinaryReader(new MemoryStream(message, SkipAllHeaders(message), message.Length - SkipAllHeaders(message)));
            ushort nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? (r.ReadUInt16() == ProcExecuteSql ? "sp_executesql" : "?")
                : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16(); // option flags
            var parameters = new List<TdsParameter>();
            bool ok;
            try
            {
                while (r.BaseStream.Position < r.BaseStream.Length) parameters.Add(TdsParameter.Read(r));
                ok = true;
            }
            catch (Exception e)
            {
                response.Error(50000, 16, e.Message);
                ok = false;
            }
            procedure = procedure.ToLowerInvariant();
            if (ok && (procedure == "sp_executesql" || procedure.EndsWith(".sp_executesql")))
            {
                ok = Execute((string)parameters[0].Value, parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2)), response, TdsResponse.DoneInProc);
            }
            else if (ok && procedure != "sp_reset_connection")
            {
                // Only sp_executesql runs, and sp_reset_connection does nothing. Any other
                // procedure, including the database's own stored procedures and sp_prepare or
                // sp_execute, gets error 2812 here, where SQL Server would run it.
                response.Error(2812, 16, "Could not find stored procedure '" + procedure + "'.");
                ok = false;
            }
            response.Writer.Write((byte)0x79);
            response.Writer.Write(ok ? 0 : -6);
            response.End(TdsResponse.DoneProc, ok ? (ushort)0 : TdsResponse.DoneError);
        }

        /// <summary>Runs a batch's statements on PostgreSQL and writes their results; false after an error.</summary>
        bool Execute(string text, List<TdsParameter> parameters, TdsResponse response, byte doneToken)
        {
            // USE and BACKUP are caught only when they are the whole batch. Inside a longer batch
            // they go to the translator and PostgreSQL, whereas SQL Server runs them among other
            // statements.
            Match use = Use.Match(text);
            if (use.Success) return UseDatabase(use.Groups[1].Value, response, doneToken);
            Match backup = Backup.Match(text);
            if (backup.Success) return BackUp(backup.Groups[1].Value, backup.Groups[2].Value, response, doneToken);
            string sql = SqlTranslator.Translate(text);
            // A parameter selected as a column ("@p AS [C1]", as EF writes a constant) has no place that gives it a
            // type, so PostgreSQL would answer text: it gets its own.
            foreach (TdsParameter p in parameters)
                if (p.Cast != null) sql = Regex.Replace(sql, Regex.Escape(p.Name) + @"(?![\w@#$])(?=\s+AS\s)", "CAST(" + p.Name + " AS " + p.Cast + ")", RegexOptions.IgnoreCase);
            for (int attempt = 0; ; attempt++)
            {
                bool typed = attempt > 0;
                try
                {
                    RunStatements(typed ? InlineNulls(sql, parameters) : sql, parameters, typed, response, doneToken, Spellings(text),
                        TinyintResults(text));
                    return true;
                }
                catch (PostgresException e) when (!typed && parameters.Count > 0 && transaction == null && !response.Started
                                                  && (e.SqlState == "42P18" || e.SqlState == "42P08" || e.SqlState == "42725" || e.SqlState == "42883"))
                {
                    // The statement needs the parameters' own types: run it again with them.
                }
                catch (PostgresException e)
                {
                    response.Error(ErrorNumber(e.SqlState), 16, e.MessageText + (e.Detail != null ? " " + e.Detail : ""));
                    response.DoneToken(doneToken, TdsResponse.DoneError, 0, 0);
                    return false;
                }
                catch (Exception e) when (!(e is IOException))
                {
                    response.Error(50000, 16, e.Message);
                    response.DoneToken(doneToken, TdsResponse.DoneError, 0, 0);
                    return false;
                }
            }
        }

        /// <summary>A null that SqlClient sends without a type of its own (as nvarchar) goes into the statement as NULL,
        /// so that PostgreSQL takes it as the type its place needs ("@X IS NULL OR Flag = @X"), as SQL Server does.</summary>
        static string InlineNulls(string sql, List<TdsParameter> parameters)
        {
            foreach (TdsParameter p in parameters)
                if (p.IsUntypedNull) sql = Regex.Replace(sql, Regex.Escape(p.Name) + @"(?![\w@#$])", "NULL", RegexOptions.IgnoreCase);
            return sql;
        }

        /// <summary>The names as the T-SQL spells them, by their lower-case form: PostgreSQL gives result columns back
        /// folded to lower case, SQL Server as the statement wrote them (EF6 looks generated keys up by that name).</summary>
        static Dictionary<string, string> Spellings(string text)
        {
            var names = new Dictionary<string, string>();
            foreach (Match m in QuotedName.Matches(text))
            {
                string name = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                if (!names.ContainsKey(name.ToLowerInvariant())) names.Add(name.ToLowerInvariant(), name);
            }
            foreach (Match m in BareName.Matches(text))
                if (!names.ContainsKey(m.Value.ToLowerInvariant())) names.Add(m.Value.ToLowerInvariant(), m.Value);
            return names;
        }

        /// <summary>The result names that a statement gives to tinyint values other than a table's own column (EF's
        /// "MAX([Extent1].[period]) AS [A1]", "CASE .. THEN CAST(0 AS tinyint) ELSE [Project1].[period] END AS [A1]",
        /// "[GroupBy1].[A1] AS [C1]"): PostgreSQL answers them as the domain's base type, smallint.</summary>
        HashSet<string> TinyintResults(string text)
        {
            var names = new HashSet<string>();
            var named = new List<KeyValuePair<string, string>>();
            foreach (Match m in Named.Matches(text))
            {
                int depth = 0, at = m.Index - 1;
                for (; at >= 0; at--)
                {
                    char c = text[at];
                    if (c == ')') depth++;
                    else if (c == '(' && --depth < 0) break;
                    else if (c == ',' && depth == 0) break;
                }
                // a CASE's conditions give it no type ("CASE WHEN (0 = [MainType]) THEN [PYEAR] .. END" is PYEAR's smallint)
                named.Add(new KeyValuePair<string, string>(m.Groups[1].Value.ToLowerInvariant(), CaseCondition.Replace(text.Substring(at + 1, m.Index - at - 1), " ")));
            }
            for (bool changed = true; changed; )
            {
                changed = false;
                foreach (var n in named)
                    if (!names.Contains(n.Key) && n.Value.IndexOf("smallint", StringComparison.OrdinalIgnoreCase) < 0
                        && (TinyintCast.IsMatch(n.Value) || ColumnReference.Matches(n.Value).Cast<Match>().Any(r =>
                            tinyintNames.Contains(r.Groups[1].Value.ToLowerInvariant()) || names.Contains(r.Groups[1].Value.ToLowerInvariant()))))
                    {
                        names.Add(n.Key);
                        changed = true;
                    }
            }
            return names;
        }

        void RunStatements(string sql, List<TdsParameter> parameters, bool typed, TdsResponse response, byte doneToken,
            Dictionary<string, string> spellings, HashSet<string> tinyintResults)
        {
            using (var command = new NpgsqlCommand(sql, pg, transaction))
            {
                command.CommandTimeout = 0;
                foreach (TdsParameter p in parameters) command.Parameters.Add(p.ToNpgsql(typed));
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0) continue;
                        var columns = new TdsColumn[reader.FieldCount];
                        object description = RowDescription.GetValue(reader);
                        var fields = (System.Collections.IList)description.GetType().GetProperty("Fields", Internal).GetValue(description);
                        var w = response.Writer;
                        w.Write((byte)0x81);
                        w.Write((ushort)columns.Length);
                        for (int i = 0; i < columns.Length; i++)
                        {
                            string name = reader.GetName(i);
                            // Npgsql keeps a field's table and column number internal; PostgreSQL gives a domain's base type.
                            bool isTinyint = tinyintColumns.Contains(((long)(uint)TableOid.GetValue(fields[i]) << 16) | (ushort)(short)ColumnNumber.GetValue(fields[i]))
                                || ((uint)TableOid.GetValue(fields[i]) == 0 && reader.GetDataTypeOID(i) == 21 && tinyintResults.Contains(name));
                            columns[i] = TdsColumn.For(reader, i, spellings.TryGetValue(name, out string spelled) ? spelled : name, isTinyint);
                            columns[i].WriteMetadata(response);
                        }
                        long rows = 0;
                        // A row goes out whole: a value that fails leaves none of its row behind the error.
                        var row = new MemoryStream();
                        var rowWriter = new BinaryWriter(row);
                        while (reader.Read())
                        {
                            row.SetLength(0);
                            rowWriter.Write((byte)0xD1);
                            for (int i = 0; i < columns.Length; i++) columns[i].WriteValue(rowWriter, reader.GetValue(i));
                            response.Writer.Write(row.GetBuffer(), 0, (int)row.Length);
                            rows++;
                            response.FlushIfLarge();
                        }
                        response.DoneToken(doneToken, TdsResponse.DoneCount, TdsResponse.CmdSelect, rows);
                    } while (reader.NextResult());
                }
                // The row counts of INSERT, UPDATE and DELETE go out after all result sets. SQL
                // Server sends each statement's DONE token in statement order.
                foreach (NpgsqlStatement statement in command.Statements)
                {
                    ushort cmd;
                    switch (statement.StatementType)
                    {
                        case Npgsql.StatementType.Insert: cmd = TdsResponse.CmdInsert; break;
                        case Npgsql.StatementType.Update: cmd = TdsResponse.CmdUpdate; break;
                        case Npgsql.StatementType.Delete: cmd = TdsResponse.CmdDelete; break;
                        default: continue;
                    }
                    response.DoneToken(doneToken, TdsResponse.DoneCount, cmd, (long)statement.Rows);
                }
            }
        }

        bool UseDatabase(string name, TdsResponse response, byte doneToken)
        {
            try
            {
                NpgsqlConnection next = Connect(name);
                pg.Dispose();
                pg = next;
            }
            catch (Exception e)
            {
                response.Error(911, 16, "Database '" + name + "' does not exist. " + e.Message);
                return false;
            }
            response.EnvChange(1, name, database);
            database = name;
            response.DoneToken(doneToken, 0, 0, 0);
            return true;
        }

        /// <summary>BACKUP DATABASE x TO DISK = 'file': PostgreSQL's dump of that database (pg_dump, custom format) into
        /// the file, its Windows separators taken as '/'.</summary>
        bool BackUp(string name, string disk, TdsResponse response, byte doneToken)
        {
            var server = new NpgsqlConnectionStringBuilder(postgres);
            string file = disk.Replace('\\', '/');
            var start = new ProcessStartInfo(pgDump, "-Fc -h " + server.Host + " -p " + server.Port + " -U " + server.Username
                + " -d " + PostgresName(name) + " -f \"" + file.Replace("\"", "\\\"") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["PGPASSWORD"] = server.Password;
            using (Process dump = Process.Start(start))
            {
                string error = dump.StandardError.ReadToEnd();
                dump.WaitForExit();
                if (dump.ExitCode != 0)
                {
                    response.Error(3201, 16, "Cannot open backup device '" + disk + "'. " + error.Trim());
                    return false;
                }
            }
            response.DoneToken(doneToken, 0, 0, 0);
            return true;
        }

        void RunTransactionRequest(byte[] message, TdsResponse response)
        {
            var r = new BinaryReader(new MemoryStream(message, SkipAllHeaders(message), message.Length - SkipAllHeaders(message)));
            ushort request = r.ReadUInt16();
            try
            {
                switch (request)
                {
                    case 5: // begin
                        Begin(r.ReadByte(), response);
                        break;
                    case 7: // commit
                    case 8: // rollback
                    {
                        string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte()));
                        byte flags = r.ReadByte();
                        if (transaction == null) throw new InvalidOperationException("There is no transaction to end.");
                        if (request == 8 && name.Length > 0)
                        {
                            transaction.Rollback(name);
                            break;
                        }
                        if (request == 7) transaction.Commit(); else transaction.Rollback();
                        transaction = null;
                        response.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(transactionId));
                        if ((flags & 1) != 0) Begin(r.ReadByte(), response);
                        break;
                    }
                    case 9: // save
                        if (transaction == null) throw new InvalidOperationException("There is no transaction to save.");
                        transaction.Save(Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte())));
                        break;
                    default:
                        throw new NotSupportedException("transaction request " + request + " is not supported");
                }
            }
            catch (Exception e) when (!(e is IOException))
            {
                response.Error(e is PostgresException pe ? ErrorNumber(pe.SqlState) : 3902, 16, e.Message);
                response.End(TdsResponse.Done, TdsResponse.DoneError);
                return;
            }
            response.End();
        }

        void Begin(byte isolation, TdsResponse response)
        {
            IsolationLevel level = isolation == 3 || isolation == 5 ? IsolationLevel.RepeatableRead
                : isolation == 4 ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted;
            transaction = pg.BeginTransaction(level);
            transactionId++;
            response.EnvChange(8, BitConverter.GetBytes(transactionId), new byte[0]);
        }

        /// <summary>The SQL Server error number the program may look for, from PostgreSQL's SQLSTATE.</summary>
        static int ErrorNumber(string sqlState)
        {
            switch (sqlState)
            {
                case "23505": return 2627;
                case "23503": return 547;
                case "23502": return 515;
                case "42P01": return 208;
                case "42703": return 207;
                case "22012": return 8134;
                case "40P01": return 1205;
                // Every SQLSTATE not listed above gives 50000. A program that tests for another
                // SQL Server error number will not see it here.
                default: return 50000;
            }
        }
    }
}
