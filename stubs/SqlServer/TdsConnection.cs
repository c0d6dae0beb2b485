// Stands in for Microsoft SQL Server: the TDS 7.4 side of one client connection, as much of it as
// System.Data.SqlClient needs here: PRELOGIN (no encryption), LOGIN7, SQL batches, sp_executesql
// RPCs, attention, and the reset of a pooled connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    class TdsConnection
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

        readonly Stream stream;
        readonly string dataFolder, user, password;
        int packetSize = 4096;
        Session session;

        public TdsConnection(Stream stream, string dataFolder, string user, string password)
        {
            this.stream = stream;
            this.dataFolder = dataFolder;
            this.user = user;
            this.password = password;
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] payload;
                while (ReadMessage(out type, out status, out payload))
                {
                    if ((status & 0x18) != 0 && session != null)
                        session.Reset();
                    switch (type)
                    {
                        case PreLogin: Send(PreLoginReply()); break;
                        case Login7: if (!Login(payload)) return; break;
                        case SqlBatch: Batch(payload); break;
                        case Rpc: Procedure(payload); break;
                        case Attention: Send(new TokenWriter().Done(0xFD, DoneAttention, 0, 0)); break;
                        default: Send(new TokenWriter().Error(new SqlServerError(8009, "Unsupported TDS message type " + type + ".")).Done(0xFD, DoneError, 0, 0)); break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (session != null)
                    session.Close();
                stream.Dispose();
            }
        }

        bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = status = 0;
            bool first = true;
            while (true)
            {
                if (!ReadFully(header, header.Length))
                {
                    payload = null;
                    return false;
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(body, body.Length))
                    throw new IOException("connection closed inside a packet");
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    break;
            }
            payload = message.ToArray();
            return true;
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        void Send(TokenWriter tokens)
        {
            byte[] data = tokens.ToArray();
            int offset = 0, packetId = 1;
            do
            {
                int size = Math.Min(packetSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                // Bytes 4 and 5 of every header, the SPID, stay zero, whereas SQL Server fills in
                // the session's ID.
                packet[6] = (byte)packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < data.Length);
            stream.Flush();
        }

        /// <summary>VERSION, ENCRYPTION (not supported: the client then sends everything in clear), INSTOPT, MARS.</summary>
        static TokenWriter PreLoginReply()
        {
            byte[][] options = { new byte[] { 11, 0, 0x08, 0x34, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            TokenWriter w = new TokenWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte(tokens[i]).Byte((byte)(offset >> 8)).Byte((byte)offset).Byte(0).Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] option in options)
                w.Bytes(option);
            return w;
        }

        bool Login(byte[] login)
        {
            int requested = BitConverter.ToInt32(login, 8);
            string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            string name = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 40), BitConverter.ToUInt16(login, 42) * 2);
            // Each password byte is sent with its two 4-bit halves swapped, then XORed with 0xA5.
            int secretStart = BitConverter.ToUInt16(login, 44);
            byte[] secret = new byte[BitConverter.ToUInt16(login, 46) * 2];
            for (int i = 0; i < secret.Length; i++)
            {
                int b = login[secretStart + i] ^ 0xA5;
                secret[i] = (byte)((b << 4) | (b >> 4));
            }
            try
            {
                if (!string.Equals(name, user, StringComparison.OrdinalIgnoreCase) || Encoding.Unicode.GetString(secret) != password)
                    throw new SqlServerError(18456, "Login failed for user '" + name + "'.", 14);
                session = new Session(dataFolder, database);
            }
            catch (SqlServerError e)
            {
                Send(new TokenWriter().Error(e).Done(0xFD, DoneError, 0, 0));
                return false;
            }
            string size = (requested >= 512 && requested <= 32767 ? requested : packetSize).ToString(CultureInfo.InvariantCulture);
            TokenWriter w = new TokenWriter();
            w.EnvChange(1, w.Part().BVarChar(session.Database).BVarChar("master"));
            w.EnvChange(7, w.Part().Byte((byte)TokenWriter.Collation.Length).Bytes(TokenWriter.Collation).Byte(0));
            w.EnvChange(4, w.Part().BVarChar(size).BVarChar(packetSize.ToString(CultureInfo.InvariantCulture)));
            w.Byte(0xAD).Sized(w.Part().Byte(1).Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }).BVarChar("SqlServer stand-in").Bytes(new byte[] { 11, 0, 0x08, 0x34 }));
            w.Done(0xFD, 0, 0, 0);
            Send(w);
            packetSize = int.Parse(size, CultureInfo.InvariantCulture);
            return true;
        }

        static int HeadersLength(byte[] payload)
        {
            return BitConverter.ToInt32(payload, 0);
        }

        void Batch(byte[] payload)
        {
            int start = HeadersLength(payload);
            Respond(Encoding.Unicode.GetString(payload, start, payload.Length - start), null, false);
        }

        /// <summary>An RPC for sp_executesql: the statement, its declarations, then the values bound by name.</summary>
        void Procedure(byte[] payload)
        {
            int pos = HeadersLength(payload);
            ushort nameLength = BitConverter.ToUInt16(payload, pos);
            pos += 2;
            string procedure;
            if (nameLength == 0xFFFF)
            {
                // Of the procedure IDs, only 10 is known here. Any other ID or name ends in error
                // 2812, where SQL Server would run the procedure.
                procedure = BitConverter.ToUInt16(payload, pos) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(payload, pos);
                pos += 2;
            }
            else
            {
                procedure = Encoding.Unicode.GetString(payload, pos, nameLength * 2);
                pos += nameLength * 2;
            }
            pos += 2;
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            try
            {
                // Parsing stops at the first batch separator, so a second RPC in the same message
                // is never run, unlike in SQL Server.
                while (pos < payload.Length && payload[pos] != 0x80 && payload[pos] != 0xFF)
                {
                    string name = Encoding.Unicode.GetString(payload, pos + 1, payload[pos] * 2);
                    // The parameter's status byte is skipped, so output parameters never come back
                    // in a RETURNVALUE token as they would from SQL Server.
                    pos += 1 + payload[pos] * 2 + 1;
                    values.Add(new KeyValuePair<string, object>(name, ReadValue(payload, ref pos)));
                }
                if (!string.Equals(procedure, "sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0 || !(values[0].Value is string))
                    throw new SqlServerError(2812, "Could not find stored procedure '" + procedure + "'.");
            }
            catch (SqlServerError e)
            {
                Send(new TokenWriter().Error(e).Done(0xFE, DoneError, 0, 0));
                return;
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The declaration string in values[1] is never parsed, so a value without a matching
            // declaration is accepted, where SQL Server rejects it.
            for (int i = 2; i < values.Count; i++)
                parameters[values[i].Key] = values[i].Value;
            Respond((string)values[0].Value, parameters, true);
        }

        static object ReadValue(byte[] p, ref int pos)
        {
            byte type = p[pos++];
            switch (type)
            {
                case 0x26: // INTN
                    {
                        int length = p[pos + 1];
                        pos += 2 + length;
                        switch (length)
                        {
                            case 0: return null;
                            case 1: return (long)p[pos - 1];
                            case 2: return (long)BitConverter.ToInt16(p, pos - 2);
                            case 4: return (long)BitConverter.ToInt32(p, pos - 4);
                            default: return BitConverter.ToInt64(p, pos - 8);
                        }
                    }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                    {
                        ushort max = BitConverter.ToUInt16(p, pos);
                        pos += 2 + 5;
                        if (max == 0xFFFF)
                            return ReadPlp(p, ref pos);
                        ushort length = BitConverter.ToUInt16(p, pos);
                        pos += 2;
                        if (length == 0xFFFF)
                            return null;
                        pos += length;
                        return Encoding.Unicode.GetString(p, pos - length, length);
                    }
                case 0x63: // NTEXT
                    {
                        pos += 4 + 5;
                        int length = BitConverter.ToInt32(p, pos);
                        pos += 4;
                        if (length == -1)
                            return null;
                        pos += length;
                        return Encoding.Unicode.GetString(p, pos - length, length);
                    }
                // Only INTN, NVARCHAR, NCHAR and NTEXT parameters are read here, while SQL Server
                // accepts every TDS type.
                default:
                    throw new SqlServerError(8016, "The parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        static string ReadPlp(byte[] p, ref int pos)
        {
            ulong total = BitConverter.ToUInt64(p, pos);
            pos += 8;
            if (total == ulong.MaxValue)
                return null;
            MemoryStream data = new MemoryStream();
            int chunk;
            while ((chunk = BitConverter.ToInt32(p, pos)) != 0)
            {
                data.Write(p, pos + 4, chunk);
                pos += 4 + chunk;
            }
            pos += 4;
            return Encoding.Unicode.GetString(data.ToArray());
        }

        /// <summary>
        /// Each statement's results end in DONE (DONEINPROC in an RPC), with DONE_MORE while another
        /// follows. A failed statement gives an ERROR token and a DONE with the error bit.
        /// </summary>
        void Respond(string sql, IDictionary<string, object> parameters, bool rpc)
        {
            TokenWriter w = new TokenWriter();
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            StatementResult pending = null;
            Action<ushort> flush = more =>
            {
                if (pending != null)
                    w.Done(done, (ushort)(more | (pending.RowCount.HasValue ? DoneCount : 0)), pending.Command, pending.RowCount ?? 0);
                pending = null;
            };
            try
            {
                session.Execute(sql, parameters, result =>
                {
                    flush(DoneMore);
                    if (result.Names != null)
                        w.ResultSet(result);
                    pending = result;
                });
                flush(0);
                if (rpc)
                    w.Byte(0x79).Int(0).Done(0xFE, 0, 0, 0);
                else if (w.Length == 0)
                    w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                flush(DoneMore);
                // Failures that are not SqlServerError get number 50000, plus the SQLite error
                // code when SQLite raised them, instead of SQL Server's own numbers.
                SqlServerError error = e as SqlServerError ?? new SqlServerError(e is Microsoft.Data.Sqlite.SqliteException ? 50000 + ((Microsoft.Data.Sqlite.SqliteException)e).SqliteErrorCode : 50000, e.Message);
                w.Error(error);
                if (rpc)
                    w.Done(0xFF, DoneError, 0, 0).Byte(0x79).Int(0).Done(0xFE, DoneError, 0, 0);
                else
                    w.Done(0xFD, DoneError, 0, 0);
            }
            Send(w);
        }
    }

    /// <summary>Writes TDS tokens, little-endian, into a buffer.</summary>
    class TokenWriter
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream buffer = new MemoryStream();

        public long Length { get { return buffer.Length; } }
        public byte[] ToArray() { return buffer.ToArray(); }
        public TokenWriter Part() { return new TokenWriter(); }
        public TokenWriter Byte(byte b) { buffer.WriteByte(b); return this; }
        public TokenWriter Bytes(byte[] b) { buffer.Write(b, 0, b.Length); return this; }
        public TokenWriter UShort(int v) { return Bytes(BitConverter.GetBytes((ushort)v)); }
        public TokenWriter Int(int v) { return Bytes(BitConverter.GetBytes(v)); }
        public TokenWriter Long(long v) { return Bytes(BitConverter.GetBytes(v)); }
        public TokenWriter Unicode(string s) { return Bytes(Encoding.Unicode.GetBytes(s)); }
        public TokenWriter BVarChar(string s) { s = s.Length > 255 ? s.Substring(0, 255) : s; return Byte((byte)s.Length).Unicode(s); }
        public TokenWriter Sized(TokenWriter part) { return UShort((int)part.Length).Bytes(part.ToArray()); }

        public TokenWriter EnvChange(byte type, TokenWriter values)
        {
            return Byte(0xE3).Sized(Part().Byte(type).Bytes(values.ToArray()));
        }

        public TokenWriter Done(byte token, ushort status, byte command, long count)
        {
            return Byte(token).UShort(status).UShort(command).Long(count);
        }

        public TokenWriter Error(SqlServerError e)
        {
            string message = e.Message.Length > 4000 ? e.Message.Substring(0, 4000) : e.Message;
            return Byte(0xAA).Sized(Part().Int(e.Number).Byte(1).Byte(e.Class).UShort(message.Length).Unicode(message).BVarChar("SqlServer stand-in").BVarChar("").Int(1));
        }

        public TokenWriter ResultSet(StatementResult r)
        {
            bool[] plp = new bool[r.Names.Length];
            Byte(0x81).UShort(r.Names.Length);
            for (int i = 0; i < r.Names.Length; i++)
            {
                // Each column is sent with user type 0 and only the nullable flag, whatever the
                // column allows.
                Int(0).UShort(0x0001);
                switch (r.Types[i])
                {
                    case ColumnType.Int: Byte(0x26).Byte(4); break;
                    case ColumnType.BigInt: Byte(0x26).Byte(8); break;
                    case ColumnType.Float: Byte(0x6D).Byte(8); break;
                    case ColumnType.DateTime: Byte(0x6F).Byte(8); break;
                    default:
                        int column = i;
                        plp[i] = r.Rows.Exists(row => row[column] != null && Text(row[column]).Length > 4000);
                        // Text columns are described as nvarchar(4000), or as nvarchar(max) once
                        // any row holds more than 4000 characters, instead of by their declared
                        // type.
                        Byte(0xE7).UShort(plp[i] ? 0xFFFF : 8000).Bytes(Collation);
                        break;
                }
                BVarChar(r.Names[i]);
            }
            foreach (object[] row in r.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++)
                    Value(r.Types[i], plp[i], row[i]);
            }
            return this;
        }

        static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        void Value(ColumnType type, bool plp, object value)
        {
            if (value == null)
            {
                if (type != ColumnType.NVarChar)
                    Byte(0);
                else if (plp)
                    Long(-1);
                else
                    UShort(0xFFFF);
                return;
            }
            switch (type)
            {
                case ColumnType.Int: Byte(4).Int(Convert.ToInt32(value, CultureInfo.InvariantCulture)); break;
                case ColumnType.BigInt: Byte(8).Long(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
                case ColumnType.Float: Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture))); break;
                case ColumnType.DateTime:
                    DateTime t = value is string ? DateTime.Parse((string)value, CultureInfo.InvariantCulture) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(t.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                    if (ticks >= 300L * 86400)
                    {
                        days++;
                        ticks = 0;
                    }
                    Byte(8).Int(days).Int((int)ticks);
                    break;
                default:
                    byte[] text = Encoding.Unicode.GetBytes(Text(value));
                    if (plp)
                        (text.Length > 0 ? Long(text.Length).Int(text.Length).Bytes(text) : Long(0)).Int(0);
                    else
                        UShort(text.Length).Bytes(text);
                    break;
            }
        }
    }
}
