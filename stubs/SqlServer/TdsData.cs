// Reading and writing the TDS data forms the SQL Server stand-in exchanges: little-endian numbers,
// UCS-2 strings, parameter values by their TYPE_INFO and result columns by ColumnKind.
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsWriter
    {
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        private readonly MemoryStream _buffer = new MemoryStream();

        public int Length => (int)_buffer.Length;
        public byte[] ToArray() => _buffer.ToArray();
        public void Byte(int value) => _buffer.WriteByte((byte)value);
        public void Bytes(byte[] value) => _buffer.Write(value, 0, value.Length);
        public void UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));
        public void UShortBE(int value) { Byte(value >> 8); Byte(value); }
        public void Int(int value) => Bytes(BitConverter.GetBytes(value));
        public void Long(long value) => Bytes(BitConverter.GetBytes(value));

        public void BVarChar(string value)
        {
            Byte(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            var body = new TdsWriter();
            body.Byte(type);
            body.BVarChar(newValue);
            body.BVarChar(oldValue);
            Byte(0xE3);
            UShort(body.Length);
            Bytes(body.ToArray());
        }

        public void EnvChangeBytes(int type, byte[] newValue)
        {
            Byte(0xE3);
            UShort(newValue.Length + 3);
            Byte(type);
            Byte(newValue.Length);
            Bytes(newValue);
            Byte(0);
        }

        public void ColumnMetadata(ResultSet set)
        {
            Byte(0x81);
            UShort(set.Names.Count);
            for (int i = 0; i < set.Names.Count; i++)
            {
                // Every column is flagged nullable here whatever its declaration, where SQL Server
                // sends each column's real nullability.
                Int(0);
                UShort(0x0001);
                switch (set.Kinds[i])
                {
                    case ColumnKind.Int: Byte(0x26); Byte(4); break;
                    case ColumnKind.BigInt: Byte(0x26); Byte(8); break;
                    case ColumnKind.Float: Byte(0x6D); Byte(8); break;
                    case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
                    case ColumnKind.Bit: Byte(0x68); Byte(1); break;
                    // A text column is sent as nvarchar(max) only when some row of this result
                    // holds more than 4000 characters, and as nvarchar(4000) otherwise, where SQL
                    // Server takes the length from the column's declared type.
                    default: Byte(0xE7); UShort(IsMax(set, i) ? 0xFFFF : 8000); Bytes(Collation); break;
                }
                BVarChar(set.Names[i]);
            }
        }

        private static bool IsMax(ResultSet set, int column) =>
            set.Rows.Any(r => r[column] is string s && s.Length > 4000);

        public void Row(ResultSet set, object[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object v = row[i];
                switch (set.Kinds[i])
                {
                    case ColumnKind.Int:
                        if (v == null) Byte(0); else { Byte(4); Int((int)(long)v); }
                        break;
                    case ColumnKind.BigInt:
                        if (v == null) Byte(0); else { Byte(8); Long((long)v); }
                        break;
                    case ColumnKind.Bit:
                        if (v == null) Byte(0); else { Byte(1); Byte((long)v != 0 ? 1 : 0); }
                        break;
                    case ColumnKind.Float:
                        if (v == null) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes((double)v)); }
                        break;
                    case ColumnKind.DateTime:
                        if (v == null) { Byte(0); break; }
                        var t = (DateTime)v;
                        Byte(8);
                        Int((t.Date - Epoch).Days);
                        Int((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                        break;
                    default:
                        byte[] text = v == null ? null : Encoding.Unicode.GetBytes((string)v);
                        if (IsMax(set, i))
                        {
                            if (text == null) { Long(-1); break; }
                            Long(text.Length);
                            if (text.Length > 0) { Int(text.Length); Bytes(text); }
                            Int(0);
                        }
                        else if (text == null) UShort(0xFFFF);
                        else { UShort(text.Length); Bytes(text); }
                        break;
                }
            }
        }
    }

    public sealed class TdsReader
    {
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        private readonly byte[] _data;
        private int _position;

        public TdsReader(byte[] data, int position)
        {
            _data = data;
            _position = position;
        }

        public bool End => _position >= _data.Length;
        public int Byte() => _data[_position++];
        public int UShort() { int v = BitConverter.ToUInt16(_data, _position); _position += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(_data, _position); _position += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(_data, _position); _position += 8; return v; }
        public byte[] Take(int count) { var v = _data.AsSpan(_position, count).ToArray(); _position += count; return v; }
        public string Unicode(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

        /// <summary>
        /// Reads one RPC parameter: its TYPE_INFO, then its value.
        /// </summary>
        public object TypedValue()
        {
            int type = Byte();
            switch (type)
            {
                case 0x30: return (long)Byte();
                case 0x32: return (long)Byte();
                case 0x34: return (long)(short)UShort();
                case 0x38: return (long)Int();
                case 0x7F: return Long();
                case 0x3E: return BitConverter.ToDouble(Take(8));
                case 0x3D: return DateTime8(Take(8));
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    byte[] v = Take(length);
                    if (type == 0x24) return new Guid(v);
                    if (type == 0x6F) return length == 8 ? DateTime8(v) : Epoch.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
                    if (type == 0x6D) return length == 8 ? BitConverter.ToDouble(v) : BitConverter.ToSingle(v);
                    if (type == 0x6E) return (length == 8 ? ((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4) : BitConverter.ToInt32(v, 0)) / 10000.0;
                    return length == 1 ? v[0] : length == 2 ? BitConverter.ToInt16(v) : length == 4 ? BitConverter.ToInt32(v) : (object)BitConverter.ToInt64(v);
                }
                case 0x6A: case 0x6C:
                {
                    Byte();
                    Byte();
                    int scale = Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    byte[] v = Take(length);
                    var magnitude = new System.Numerics.BigInteger(v.AsSpan(1).ToArray().Concat(new byte[] { 0 }).ToArray());
                    decimal d = (decimal)magnitude / (decimal)Math.Pow(10, scale);
                    return v[0] == 1 ? d : -d;
                }
                case 0x28:
                {
                    int length = Byte();
                    return length == 0 ? null : Date3(Take(3));
                }
                case 0x2A:
                {
                    int scale = Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    byte[] v = Take(length);
                    var time = new byte[8];
                    Array.Copy(v, time, length - 3);
                    long ticks = BitConverter.ToInt64(time) * (long)Math.Pow(10, 7 - scale);
                    return Date3(v.AsSpan(length - 3).ToArray()).AddTicks(ticks);
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    int max = UShort();
                    bool text = type != 0xA5 && type != 0xAD;
                    if (text) Take(5);
                    byte[] v;
                    if (max == 0xFFFF) v = Plp();
                    else { int length = UShort(); v = length == 0xFFFF ? null : Take(length); }
                    return Decode(v, type, text);
                }
                case 0x63: case 0x23: case 0x22:
                {
                    Int();
                    if (type != 0x22) Take(5);
                    int length = Int();
                    return length == -1 ? null : Decode(Take(length), type, type != 0x22);
                }
                default:
                    // Types not listed, among them time, datetimeoffset, sql_variant, xml and
                    // table-valued parameters, throw here, where SQL Server accepts them as
                    // parameters.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        private static object Decode(byte[] v, int type, bool text)
        {
            if (v == null) return null;
            if (!text) return v;
            // The collation sent with the value is skipped and single-byte text is always read as
            // Latin-1, where SQL Server decodes varchar and text by that collation's code page.
            return type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode.GetString(v) : Encoding.Latin1.GetString(v);
        }

        private byte[] Plp()
        {
            long total = Long();
            if (total == -1) return null;
            var v = new MemoryStream();
            int chunk;
            while ((chunk = Int()) != 0) v.Write(Take(chunk));
            return v.ToArray();
        }

        private static DateTime DateTime8(byte[] v) =>
            Epoch.AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));

        private static DateTime Date3(byte[] v) => DateTime.MinValue.AddDays(v[0] | (v[1] << 8) | (v[2] << 16));
    }
}
