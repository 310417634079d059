using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One tabular-result message (packet type 4) being written: its tokens, sent in packets of the
    /// session's packet size as it grows and closed by <see cref="End"/>.</summary>
    public sealed class TdsResponse
    {
        public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttention = 0x20;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

        /// <summary>SQL_Latin1_General_CP1_CI_AS, the collation given to the client and to every text column.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly Stream stream;
        readonly int packetSize;
        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter w;
        byte packetId = 1;
        bool pendingDone;
        byte doneToken;
        ushort doneStatus, doneCommand;
        long doneRows;

        public TdsResponse(Stream stream, int packetSize)
        {
            this.stream = stream;
            this.packetSize = packetSize;
            w = new BinaryWriter(buffer, Encoding.Unicode);
        }

        /// <summary>True once anything has been written (results can't be taken back then).</summary>
        public bool Started { get; private set; }

        public BinaryWriter Writer { get { FlushDone(); Started = true; return w; } }

        public void BVarChar(string s) { var x = Writer; x.Write((byte)s.Length); x.Write(Encoding.Unicode.GetBytes(s)); }

        public void UsVarChar(string s) { var x = Writer; x.Write((ushort)s.Length); x.Write(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var x = Writer;
            x.Write((byte)0xE3);
            x.Write((ushort)(3 + 2 * newValue.Length + 2 * oldValue.Length));
            x.Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            var x = Writer;
            x.Write((byte)0xE3);
            x.Write((ushort)(3 + newValue.Length + oldValue.Length));
            x.Write(type);
            x.Write((byte)newValue.Length);
            x.Write(newValue);
            x.Write((byte)oldValue.Length);
            x.Write(oldValue);
        }

        public void Error(int number, byte severity, string message)
        {
            var x = Writer;
            string server = "127.0.0.1";
            x.Write((byte)0xAA);
            x.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            x.Write(number);
            x.Write((byte)1);
            x.Write(severity);
            UsVarChar(message);
            BVarChar(server);
            BVarChar("");
            x.Write(1);
        }

        /// <summary>Queues a DONE-kind token; it is written with DONE_MORE when more follows, as the final one by End.</summary>
        public void DoneToken(byte token, ushort status, ushort command, long rows)
        {
            FlushDone();
            pendingDone = true;
            doneToken = token;
            doneStatus = status;
            doneCommand = command;
            doneRows = rows;
        }

        void FlushDone()
        {
            if (!pendingDone) return;
            pendingDone = false;
            WriteDone(doneToken, (ushort)(doneStatus | DoneMore), doneCommand, doneRows);
        }

        void WriteDone(byte token, ushort status, ushort command, long rows)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(rows);
            Started = true;
        }

        /// <summary>Sends what is buffered in whole packets once there is enough of it.</summary>
        public void FlushIfLarge()
        {
            if (buffer.Length >= 4 * packetSize) Send(false);
        }

        /// <summary>Writes the final DONE (the queued one, else the given token) and sends the rest.</summary>
        public void End(byte finalToken = Done, ushort finalStatus = 0)
        {
            if (pendingDone) { pendingDone = false; WriteDone(doneToken, doneStatus, doneCommand, doneRows); }
            else WriteDone(finalToken, finalStatus, 0, 0);
            Send(true);
        }

        /// <summary>Sends the buffer as it is, for messages that end without a DONE (PRELOGIN).</summary>
        public void SendRaw(byte type)
        {
            Send(true, type);
        }

        void Send(bool last, byte type = 4)
        {
            byte[] data = buffer.GetBuffer();
            int length = (int)buffer.Length, offset = 0, room = packetSize - 8;
            while (length - offset > room || (last && offset < length) || (last && length == 0 && offset == 0))
            {
                int n = Math.Min(room, length - offset);
                bool eom = last && offset + n == length;
                var header = new byte[8];
                header[0] = type;
                header[1] = (byte)(eom ? 1 : 0);
                header[2] = (byte)((n + 8) >> 8);
                header[3] = (byte)(n + 8);
                header[6] = packetId++;
                stream.Write(header, 0, 8);
                stream.Write(data, offset, n);
                offset += n;
                if (eom) break;
            }
            var rest = new byte[length - offset];
            Buffer.BlockCopy(data, offset, rest, 0, rest.Length);
            buffer.SetLength(0);
            buffer.Write(rest, 0, rest.Length);
            if (last) stream.Flush();
        }
    }
}
