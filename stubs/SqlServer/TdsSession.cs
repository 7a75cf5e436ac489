// The SQL Server stand-in's side of the TDS protocol (MS-TDS 7.4): pre-login without encryption, login,
// SQL batches and sp_executesql calls, answered with column metadata, rows, done tokens and errors.
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsSession
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly Database _database;
        private byte _packetId;

        public TdsSession(TcpClient client, Database database)
        {
            _client = client;
            _stream = client.GetStream();
            _database = database;
        }

        public void Run()
        {
            try
            {
                while (ReadMessage(out int type, out byte[] data))
                {
                    switch (type)
                    {
                        case 0x12: Send(PreLogin()); break;
                        case 0x10: Send(Login(data)); break;
                        case 0x01: Send(Batch(data)); break;
                        case 0x03: Send(Rpc(data)); break;
                        // An attention gets a DONE with the attention flag, but nothing is
                        // cancelled, because the previous request has already run to its end.
                        case 0x06: Send(Done(0xFD, 0x20, 0, 0)); break;
                        // Other requests, such as a transaction manager request, get a bare DONE
                        // here; SQL Server would begin or end a transaction and report it.
                        default: Send(Done(0xFD, 0, 0, 0)); break;
                    }
                }
            }
            catch (IOException) { }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
            finally { _client.Close(); }
        }

        private bool ReadMessage(out int type, out byte[] data)
        {
            var message = new MemoryStream();
            type = -1;
            while (true)
            {
                byte[] header = ReadExact(8);
                if (header == null) { data = null; return false; }
                type = header[0];
                message.Write(ReadExact(((header[2] << 8) | header[3]) - 8));
                if ((header[1] & 0x01) != 0) break;
            }
            data = message.ToArray();
            return true;
        }

        private byte[] ReadExact(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0) return read == 0 ? null : throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }

        private void Send(byte[] payload)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + chunk >= payload.Length;
                var packet = new byte[chunk + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)(chunk + 8);
                packet[6] = ++_packetId;
                Buffer.BlockCopy(payload, offset, packet, 8, chunk);
                _stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < payload.Length);
        }

        private static byte[] PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off).
            var options = new (byte Token, byte[] Data)[]
            {
                (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x04, new byte[] { 0x00 })
            };
            var w = new TdsWriter();
            int offset = options.Length * 5 + 1;
            foreach (var o in options)
            {
                w.Byte(o.Token);
                w.UShortBE(offset);
                w.UShortBE(o.Data.Length);
                offset += o.Data.Length;
            }
            w.Byte(0xFF);
            foreach (var o in options) w.Bytes(o.Data);
            return w.ToArray();
        }

        private static byte[] Login(byte[] login)
        {
            // No login name or password is checked, and the database named in the login is taken
            // without checking that it exists; SQL Server refuses such logins.
            int dbOffset = BitConverter.ToUInt16(login, 68), dbLength = BitConverter.ToUInt16(login, 70);
            string database = dbLength > 0 ? Encoding.Unicode.GetString(login, dbOffset, dbLength * 2) : "master";

            var w = new TdsWriter();
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, Collation);
            w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
            var ack = new TdsWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("SQL Server stand-in");
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            w.Byte(0xAD);
            w.UShort(ack.Length);
            w.Bytes(ack.ToArray());
            w.Bytes(Done(0xFD, 0, 0, 0));
            return w.ToArray();
        }

        private byte[] Batch(byte[] data)
        {
            int headers = BitConverter.ToInt32(data, 0);
            string sql = Encoding.Unicode.GetString(data, headers, data.Length - headers);
            return Results(sql, new List<KeyValuePair<string, object>>(), false);
        }

        private byte[] Rpc(byte[] data)
        {
            var r = new TdsReader(data, BitConverter.ToInt32(data, 0));
            int nameLength = r.UShort();
            string procedure = nameLength == 0xFFFF ? "#" + r.UShort() : r.Unicode(nameLength);
            r.UShort();

            var values = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string name = r.Unicode(r.Byte());
                r.Byte();
                values.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }

            // Only sp_executesql, by name or by procedure id 10, is run; any other procedure gets
            // an error, where SQL Server would execute it.
            if (procedure != "#10" && !procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                return Error("Could not find stored procedure '" + procedure + "'.", true);
            string sql = values[0].Value as string;
            return Results(sql, values.Skip(2).ToList(), true);
        }

        private byte[] Results(string sql, List<KeyValuePair<string, object>> parameters, bool inProc)
        {
            Outcome outcome;
            try
            {
                outcome = _database.Execute(sql, parameters);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error: " + ex.Message + "\n  in: " + sql);
                return Error(ex.Message, inProc);
            }

            var w = new TdsWriter();
            byte doneToken = (byte)(inProc ? 0xFF : 0xFD);
            foreach (ResultSet set in outcome.ResultSets)
            {
                w.ColumnMetadata(set);
                foreach (object[] row in set.Rows) w.Row(set, row);
                w.Bytes(Done(doneToken, 0x11, 0xC1, set.Rows.Count));
            }
            if (outcome.RecordsAffected >= 0)
                w.Bytes(Done(doneToken, 0x11, 0xC5, outcome.RecordsAffected));
            if (inProc)
            {
                w.Byte(0x79);
                w.Int(0);
                w.Bytes(Done(0xFE, 0, 0xE0, 0));
            }
            else
            {
                w.Bytes(Done(0xFD, 0, 0, 0));
            }
            return w.ToArray();
        }

        private static byte[] Error(string message, bool inProc)
        {
            var body = new TdsWriter();
            // Every error goes out as number 50000, state 1, class 16, whatever failed, where SQL
            // Server sends the specific error number.
            body.Int(50000);
            body.Byte(1);
            body.Byte(16);
            body.UShort(message.Length);
            body.Bytes(Encoding.Unicode.GetBytes(message));
            body.BVarChar("SQL Server stand-in");
            body.BVarChar(string.Empty);
            body.Int(1);
            var w = new TdsWriter();
            w.Byte(0xAA);
            w.UShort(body.Length);
            w.Bytes(body.ToArray());
            w.Bytes(Done((byte)(inProc ? 0xFE : 0xFD), 0x02, 0, 0));
            return w.ToArray();
        }

        private static byte[] Done(byte token, int status, int command, long count)
        {
            var w = new TdsWriter();
            w.Byte(token);
            w.UShort(status);
            w.UShort(command);
            w.Long(count);
            return w.ToArray();
        }
    }
}
