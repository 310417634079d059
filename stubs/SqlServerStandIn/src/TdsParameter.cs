/*
 * Decodes one RPC parameter of a TDS request into a CLR value and the NpgsqlDbType it maps to,
 * then builds the NpgsqlParameter that carries it to PostgreSQL. Read takes the name, status byte
 * and type info in wire order and leaves Value null for a null. ToNpgsql sends the value either
 * with that type or as text of unknown type.
 */
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    /// <summary>An RPC parameter as SqlClient sends it (name, TYPE_INFO, value), and its Npgsql form.</summary>
    public sealed class TdsParameter
    {
        static readonly Encoding Ansi = GetAnsi();

        public string Name { get; private set; }
        public object Value { get; private set; }
        NpgsqlDbType type;

        public bool IsUntypedNull => Value == null && type == NpgsqlDbType.Text;

        /// <summary>The PostgreSQL type of a number or date parameter, for a place that gives it none; null for the rest.</summary>
        public string Cast => Value == null ? null : type == NpgsqlDbType.Integer ? "integer" : type == NpgsqlDbType.Bigint ? "bigint"
            : type == NpgsqlDbType.Numeric ? "numeric" : type == NpgsqlDbType.Double ? "double precision" : type == NpgsqlDbType.Timestamp ? "timestamp" : null;

        /// <summary>Reads one parameter of an RPC request.</summary>
        public static TdsParameter Read(BinaryReader r)
        {
            var p = new TdsParameter();
            p.Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte(); // status (output parameters are not used)
            byte tdsType = r.ReadByte();
            switch (tdsType)
            {
                case 0x26: // INTN
                    r.ReadByte();
                    p.type = NpgsqlDbType.Bigint;
                    switch (r.ReadByte())
                    {
                        case 1: p.Value = (short)r.ReadByte(); p.type = NpgsqlDbType.Smallint; break;
                        case 2: p.Value = r.ReadInt16(); p.type = NpgsqlDbType.Smallint; break;
                        case 4: p.Value = r.ReadInt32(); p.type = NpgsqlDbType.Integer; break;
                        case 8: p.Value = r.ReadInt64(); break;
                    }
                    break;
                case 0x68: // BITN
                    r.ReadByte();
                    p.type = NpgsqlDbType.Boolean;
                    if (r.ReadByte() == 1) p.Value = r.ReadByte() != 0;
                    break;
                case 0x6D: // FLTN
                    r.ReadByte();
                    p.type = NpgsqlDbType.Double;
                    switch (r.ReadByte())
                    {
                        case 4: p.Value = (double)r.ReadSingle(); break;
                        case 8: p.Value = r.ReadDouble(); break;
                    }
                    break;
                case 0x6E: // MONEYN
                    r.ReadByte();
                    p.type = NpgsqlDbType.Numeric;
                    switch (r.ReadByte())
                    {
                        case 4: p.Value = r.ReadInt32() / 10000m; break;
                        case 8: long high = r.ReadInt32(); p.Value = ((high << 32) | r.ReadUInt32()) / 10000m; break;
                    }
                    break;
                case 0x6F: // DATETIMN
                    r.ReadByte();
                    p.type = NpgsqlDbType.Timestamp;
                    switch (r.ReadByte())
                    {
                        case 4: p.Value = new DateTime(1900, 1, 1).AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()); break;
                        case 8:
                            DateTime day = new DateTime(1900, 1, 1).AddDays(r.ReadInt32());
                            p.Value = day.AddTicks((long)Math.Round(r.ReadUInt32() * (TimeSpan.TicksPerSecond / 300.0)));
                            break;
                    }
                    break;
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    r.ReadByte();
                    r.ReadByte();
                    byte scale = r.ReadByte();
                    p.type = NpgsqlDbType.Numeric;
                    int length = r.ReadByte();
                    if (length > 0)
                    {
                        bool positive = r.ReadByte() == 1;
                        byte[] bytes = Concat(r.ReadBytes(length - 1), new byte[17]);
                        // A value whose integer part is beyond decimal's range makes decimal.Parse
                        // below throw here. SQL Server's decimal and numeric hold up to 38 digits.
                        if (scale <= 28 && BitConverter.ToInt32(bytes, 12) == 0)
                            p.Value = new decimal(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8), !positive, scale);
                        else
                        {
                            string digits = new BigInteger(bytes).ToString().PadLeft(scale + 1, '0');
                            p.Value = decimal.Parse((positive ? "" : "-") + digits.Insert(digits.Length - scale, "."), CultureInfo.InvariantCulture);
                        }
                    }
                    break;
                case 0x24: // GUIDN
                    r.ReadByte();
                    p.type = NpgsqlDbType.Uuid;
                    if (r.ReadByte() == 16) p.Value = new Guid(r.ReadBytes(16));
                    break;
                case 0x28: // DATEN
                    p.type = NpgsqlDbType.Date;
                    if (r.ReadByte() == 3) p.Value = DateTime.MinValue.AddDays(ReadUInt(r, 3));
                    break;
                case 0x29: // TIMEN
                {
                    byte s = r.ReadByte();
                    p.type = NpgsqlDbType.Time;
                    int n = r.ReadByte();
                    if (n > 0) p.Value = new TimeSpan(Ticks(ReadUInt(r, n), s));
                    break;
                }
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                {
                    byte s = r.ReadByte();
                    int n = r.ReadByte();
                    p.type = tdsType == 0x2A ? NpgsqlDbType.Timestamp : NpgsqlDbType.TimestampTz;
                    if (n == 0) break;
                    int timeLength = n - 3 - (tdsType == 0x2B ? 2 : 0);
                    long ticks = Ticks(ReadUInt(r, timeLength), s);
                    DateTime dt = DateTime.MinValue.AddDays(ReadUInt(r, 3)).AddTicks(ticks);
                    if (tdsType == 0x2A) p.Value = dt;
                    else
                    {
                        var offset = TimeSpan.FromMinutes(r.ReadInt16());
                        p.Value = new DateTimeOffset(dt + offset, offset);
                    }
                    break;
                }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                {
                    ushort max = r.ReadUInt16();
                    // The collation is skipped, here and for text below. Varchar, char and text
                    // data are decoded with code page 1252, or Latin-1 where that is missing,
                    // whatever collation the client names. SQL Server uses the code page of the
                    // collation.
                    r.ReadBytes(5); // collation
                    byte[] data = max == 0xFFFF ? ReadPlp(r) : ReadUShortLength(r);
                    p.type = NpgsqlDbType.Text;
                    if (data != null) p.Value = (tdsType == 0xE7 || tdsType == 0xEF ? Encoding.Unicode : Ansi).GetString(data);
                    break;
                }
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                {
                    ushort max = r.ReadUInt16();
                    p.type = NpgsqlDbType.Bytea;
                    p.Value = max == 0xFFFF ? ReadPlp(r) : ReadUShortLength(r);
                    break;
                }
                case 0x63: // NTEXT
                case 0x23: // TEXT
                case 0x22: // IMAGE
                {
                    r.ReadInt32();
                    if (tdsType != 0x22) r.ReadBytes(5);
                    int n = r.ReadInt32();
                    byte[] data = n < 0 ? null : r.ReadBytes(n);
                    p.type = tdsType == 0x22 ? NpgsqlDbType.Bytea : NpgsqlDbType.Text;
                    if (tdsType == 0x22) p.Value = data;
                    else if (data != null) p.Value = (tdsType == 0x63 ? Encoding.Unicode : Ansi).GetString(data);
                    break;
                }
                case 0xF1: // XML
                {
                    // Xml bound to a schema collection is refused here, though SQL Server accepts
                    // it.
                    if (r.ReadByte() != 0) throw new NotSupportedException("typed xml parameters are not supported");
                    byte[] data = ReadPlp(r);
                    p.type = NpgsqlDbType.Xml;
                    if (data != null) p.Value = Encoding.Unicode.GetString(data).TrimStart('\uFEFF');
                    break;
                }
                default:
                    // Any other TDS type, such as a table-valued or sql_variant parameter, is
                    // refused here, though SQL Server accepts them. RunRpc catches the exception
                    // and answers the whole call with an error.
                    throw new NotSupportedException("parameter type 0x" + tdsType.ToString("X2") + " is not supported");
            }
            return p;
        }

        /// <summary>The Npgsql parameter. Untyped, a value goes as text of unknown type, so that PostgreSQL reads it
        /// as the type the statement needs there, as SQL Server converts parameters implicitly.</summary>
        public NpgsqlParameter ToNpgsql(bool typed)
        {
            var np = new NpgsqlParameter { ParameterName = Name.TrimStart('@') };
            if (Value == null) np.Value = DBNull.Value;
            else if (typed || Value is byte[])
            {
                np.NpgsqlDbType = type;
                np.Value = Value;
            }
            else
            {
                np.NpgsqlDbType = NpgsqlDbType.Unknown;
                np.Value = Text(Value);
            }
            if (Value == null && typed) np.NpgsqlDbType = type;
            return np;
        }

        static string Text(object value)
        {
            switch (value)
            {
                case bool b: return b ? "1" : "0"; // read as boolean and as a number alike
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                case DateTimeOffset d: return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
                case TimeSpan t: return t.ToString("c", CultureInfo.InvariantCulture);
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        static long Ticks(ulong units, byte scale)
        {
            long ticks = (long)units;
            for (int i = scale; i < 7; i++) ticks *= 10;
            return ticks;
        }

        static ulong ReadUInt(BinaryReader r, int bytes)
        {
            ulong v = 0;
            for (int i = 0; i < bytes; i++) v |= (ulong)r.ReadByte() << (8 * i);
            return v;
        }

        static byte[] ReadUShortLength(BinaryReader r)
        {
            ushort n = r.ReadUInt16();
            return n == 0xFFFF ? null : r.ReadBytes(n);
        }

        static byte[] ReadPlp(BinaryReader r)
        {
            ulong total = r.ReadUInt64();
            if (total == ulong.MaxValue) return null;
            var data = new MemoryStream();
            for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32()) data.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            return data.ToArray();
        }

        static byte[] Concat(byte[] a, byte[] b)
        {
            var c = new byte[a.Length + b.Length];
            a.CopyTo(c, 0);
            b.CopyTo(c, a.Length);
            return c;
        }

        static Encoding GetAnsi()
        {
            try { return Encoding.GetEncoding(1252); }
            catch (Exception) { return Encoding.GetEncoding(28591); }
        }
    }
}
