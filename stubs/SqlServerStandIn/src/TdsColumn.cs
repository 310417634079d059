using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>A result column: the TDS type a PostgreSQL column goes out as, its COLMETADATA entry and its values.</summary>
    public sealed class TdsColumn
    {
        enum Kind { Bit, Int, Float, Decimal, NVarChar, NVarCharMax, DateTime2, Date, Time, Guid, VarBinaryMax }

        const ushort MaxNVarChar = 4000;
        readonly Kind kind;
        readonly int size;
        readonly byte scale;
        readonly string name;

        TdsColumn(string name, Kind kind, int size = 0, byte scale = 0)
        {
            this.name = name;
            this.kind = kind;
            this.size = size;
            this.scale = scale;
        }

        /// <summary>The column's TDS type; a table column declared with the domain tinyint goes out as tinyint.</summary>
        public static TdsColumn For(NpgsqlDataReader reader, int ordinal, string name, bool isTinyint)
        {
            if (isTinyint) return new TdsColumn(name, Kind.Int, 1);
            string type = reader.GetDataTypeName(ordinal);
            switch (reader.GetDataTypeOID(ordinal))
            {
                case 16: return new TdsColumn(name, Kind.Bit, 1);
                case 21: return new TdsColumn(name, Kind.Int, 2);
                case 23: return new TdsColumn(name, Kind.Int, 4);
                case 20: return new TdsColumn(name, Kind.Int, 8);
                case 700: return new TdsColumn(name, Kind.Float, 4);
                case 701: return new TdsColumn(name, Kind.Float, 8);
                case 1700:
                    int comma = type.IndexOf(',');
                    return new TdsColumn(name, Kind.Decimal, 17, comma < 0 ? (byte)10 : byte.Parse(type.Substring(comma + 1).TrimEnd(')').Trim()));
                case 1114: case 1184: return new TdsColumn(name, Kind.DateTime2, 8, 7);
                case 1082: return new TdsColumn(name, Kind.Date, 3);
                case 1083: return new TdsColumn(name, Kind.Time, 5, 7);
                case 2950: return new TdsColumn(name, Kind.Guid, 16);
                case 17: return new TdsColumn(name, Kind.VarBinaryMax);
                case 1043: case 1042:
                    int open = type.IndexOf('(');
                    int length = open < 0 ? 0 : int.Parse(type.Substring(open + 1).TrimEnd(')'));
                    if (length > 0 && length <= MaxNVarChar) return new TdsColumn(name, Kind.NVarChar, length * 2);
                    return new TdsColumn(name, Kind.NVarCharMax);
                default: return new TdsColumn(name, Kind.NVarCharMax);
            }
        }

        /// <summary>The column's entry in COLMETADATA.</summary>
        public void WriteMetadata(TdsResponse response)
        {
            BinaryWriter w = response.Writer;
            w.Write(0);                 // user type
            // Every column is flagged nullable here, whereas SQL Server sets this flag from each
            // column's own nullability.
            w.Write((ushort)0x0009);    // nullable, updatable unknown
            switch (kind)
            {
                case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case Kind.Int: w.Write((byte)0x26); w.Write((byte)size); break;
                case Kind.Float: w.Write((byte)0x6D); w.Write((byte)size); break;
                // Precision is always sent as 38, whatever the PostgreSQL column's precision,
                // whereas SQL Server reports a decimal column's declared precision.
                case Kind.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(scale); break;
                case Kind.DateTime2: w.Write((byte)0x2A); w.Write(scale); break;
                case Kind.Date: w.Write((byte)0x28); break;
                case Kind.Time: w.Write((byte)0x29); w.Write(scale); break;
                case Kind.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
                case Kind.VarBinaryMax: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                case Kind.NVarChar: w.Write((byte)0xE7); w.Write((ushort)size); w.Write(TdsResponse.Collation); break;
                case Kind.NVarCharMax: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(TdsResponse.Collation); break;
            }
            response.BVarChar(name);
        }

        /// <summary>The value of this column in a ROW token.</summary>
        public void WriteValue(BinaryWriter w, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (kind)
            {
                case Kind.NVarCharMax:
                case Kind.VarBinaryMax:
                    if (isNull) { w.Write(ulong.MaxValue); return; }
                    byte[] data = kind == Kind.VarBinaryMax ? (byte[])value : Encoding.Unicode.GetBytes(Text(value));
                    w.Write((ulong)data.Length);
                    if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                    w.Write(0);
                    return;
                case Kind.NVarChar:
                    if (isNull) { w.Write(ushort.MaxValue); return; }
                    byte[] text = Encoding.Unicode.GetBytes(Text(value));
                    w.Write((ushort)text.Length);
                    w.Write(text);
                    return;
            }
            if (isNull) { w.Write((byte)0); return; }
            switch (kind)
            {
                case Kind.Bit: w.Write((byte)1); w.Write((byte)((bool)value ? 1 : 0)); break;
                case Kind.Int:
                    w.Write((byte)size);
                    if (size == 1) w.Write(Convert.ToByte(value));
                    else if (size == 2) w.Write(Convert.ToInt16(value));
                    else if (size == 4) w.Write(Convert.ToInt32(value));
                    else w.Write(Convert.ToInt64(value));
                    break;
                case Kind.Float:
                    w.Write((byte)size);
                    if (size == 4) w.Write(Convert.ToSingle(value)); else w.Write(Convert.ToDouble(value));
                    break;
                case Kind.Decimal: WriteDecimal(w, Convert.ToDecimal(value), scale); break;
                case Kind.DateTime2:
                    DateTime dt = (DateTime)value;
                    w.Write((byte)8);
                    WriteUInt(w, (ulong)dt.TimeOfDay.Ticks, 5);
                    WriteUInt(w, (ulong)(dt.Date - DateTime.MinValue).Days, 3);
                    break;
                case Kind.Date:
                    w.Write((byte)3);
                    WriteUInt(w, (ulong)(((DateTime)value).Date - DateTime.MinValue).Days, 3);
                    break;
                case Kind.Time:
                    w.Write((byte)5);
                    WriteUInt(w, (ulong)((TimeSpan)value).Ticks, 5);
                    break;
                case Kind.Guid: w.Write((byte)16); w.Write(((Guid)value).ToByteArray()); break;
            }
        }

        static string Text(object value)
        {
            return value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static void WriteUInt(BinaryWriter w, ulong value, int bytes)
        {
            for (int i = 0; i < bytes; i++) w.Write((byte)(value >> (8 * i)));
        }

        static void WriteDecimal(BinaryWriter w, decimal value, byte scale)
        {
            if (scale < 28) value = Math.Round(value, scale, MidpointRounding.AwayFromZero);
            int[] bits = decimal.GetBits(value);
            int valueScale = (bits[3] >> 16) & 0xFF;
            var mantissa = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            mantissa = valueScale <= scale ? mantissa * BigInteger.Pow(10, scale - valueScale) : mantissa / BigInteger.Pow(10, valueScale - scale);
            byte[] bytes = mantissa.ToByteArray();
            w.Write((byte)17);
            w.Write((byte)(value < 0 ? 0 : 1));
            for (int i = 0; i < 16; i++) w.Write(i < bytes.Length ? bytes[i] : (byte)0);
        }
    }
}
