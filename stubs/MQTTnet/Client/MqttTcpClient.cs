// Stands in for MQTTnet 3's managed client (only the members Meldetra calls).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    /// <summary>
    /// One MQTT 3.1.1 connection over TCP that publishes and subscribes at QoS 0. Incoming
    /// messages are reported on its reader thread; once closed it cannot be reused.
    /// </summary>
    public sealed class MqttTcpClient
    {
        private readonly object _writeLock = new object();
        private TcpClient _tcp;
        private NetworkStream _stream;
        private int _packetId;
        private int _closed;
        private long _lastReceivedTicks;

        /// <summary>
        /// Raised on the reader thread with the topic and payload of each incoming PUBLISH.
        /// </summary>
        public event Action<string, byte[]> MessageReceived;

        /// <summary>
        /// Raised once when a connection that was accepted ends, for whatever reason.
        /// </summary>
        public event Action Disconnected;

        /// <summary>
        /// When the last packet arrived from the broker.
        /// </summary>
        public DateTime LastReceivedUtc
        {
            get { return new DateTime(Interlocked.Read(ref _lastReceivedTicks), DateTimeKind.Utc); }
        }

        /// <summary>
        /// Opens the TCP connection, sends CONNECT and waits for an accepting CONNACK, then starts
        /// the reader thread. Throws if the broker cannot be reached or refuses the connection.
        /// </summary>
        public void Connect(string host, int port, string clientId, string userName, string password,
            bool cleanSession, ushort keepAliveSeconds, TimeSpan timeout)
        {
            _tcp = new TcpClient();
            if (!_tcp.ConnectAsync(host, port).Wait(timeout))
            {
                _tcp.Close();
                throw new TimeoutException($"No TCP connection to {host}:{port} within {timeout}.");
            }
            _tcp.NoDelay = true;
            _tcp.SendTimeout = (int)timeout.TotalMilliseconds;
            _stream = _tcp.GetStream();

            // The password flag may only be set together with the user name flag.
            bool hasUserName = !string.IsNullOrEmpty(userName);
            bool hasPassword = hasUserName && !string.IsNullOrEmpty(password);
            byte flags = (byte)((hasUserName ? 0x80 : 0) | (hasPassword ? 0x40 : 0) | (cleanSession ? 0x02 : 0));

            var body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte(4);
            body.WriteByte(flags);
            WriteUInt16(body, keepAliveSeconds);
            WriteString(body, clientId ?? string.Empty);
            if (hasUserName)
            {
                WriteString(body, userName);
            }
            if (hasPassword)
            {
                WriteString(body, password);
            }

            try
            {
                Write(MqttControlPacketType.Connect, 0, body);
                _stream.ReadTimeout = (int)timeout.TotalMilliseconds;
                ReadPacket(out byte header, out byte[] connAck);
                if ((MqttControlPacketType)(header >> 4) != MqttControlPacketType.ConnAck || connAck.Length < 2)
                {
                    throw new IOException("The broker did not answer CONNECT with CONNACK.");
                }
                if (connAck[1] != 0)
                {
                    throw new IOException($"The broker refused the connection, return code {connAck[1]}.");
                }
                _stream.ReadTimeout = Timeout.Infinite;
            }
            catch
            {
                _closed = 1;
                _tcp.Close();
                throw;
            }

            Interlocked.Exchange(ref _lastReceivedTicks, DateTime.UtcNow.Ticks);
            new Thread(ReadLoop) { IsBackground = true, Name = "MQTT reader " + clientId }.Start();
        }

        /// <summary>
        /// Sends one SUBSCRIBE for all the topic filters, each at QoS 0. Returns false if the
        /// connection is gone.
        /// </summary>
        public bool Subscribe(IEnumerable<string> topics)
        {
            var body = new MemoryStream();
            WriteUInt16(body, NextPacketId());
            foreach (var topic in topics)
            {
                WriteString(body, topic);
                body.WriteByte((byte)MqttQualityOfServiceLevel.AtMostOnce);
            }
            return Write(MqttControlPacketType.Subscribe, 0x02, body);
        }

        /// <summary>
        /// Sends UNSUBSCRIBE for one topic filter. Returns false if the connection is gone.
        /// </summary>
        public bool Unsubscribe(string topic)
        {
            var body = new MemoryStream();
            WriteUInt16(body, NextPacketId());
            WriteString(body, topic);
            return Write(MqttControlPacketType.Unsubscribe, 0x02, body);
        }

        /// <summary>
        /// Sends PUBLISH at QoS 0 without retain. Returns false if the connection is gone.
        /// </summary>
        public bool Publish(string topic, byte[] payload)
        {
            var body = new MemoryStream();
            WriteString(body, topic);
            body.Write(payload, 0, payload.Length);
            return Write(MqttControlPacketType.Publish, 0, body);
        }

        /// <summary>
        /// Sends PINGREQ. Returns false if the connection is gone.
        /// </summary>
        public bool Ping()
        {
            return Write(MqttControlPacketType.PingReq, 0, new MemoryStream());
        }

        /// <summary>
        /// Drops the TCP connection and raises Disconnected if that has not happened yet.
        /// </summary>
        public void Close()
        {
            if (Interlocked.Exchange(ref _closed, 1) != 0)
            {
                return;
            }
            _tcp.Close();
            Disconnected?.Invoke();
        }

        private void ReadLoop()
        {
            try
            {
                while (true)
                {
                    ReadPacket(out byte header, out byte[] body);
                    Interlocked.Exchange(ref _lastReceivedTicks, DateTime.UtcNow.Ticks);
                    switch ((MqttControlPacketType)(header >> 4))
                    {
                        case MqttControlPacketType.Publish:
                            OnPublish(header, body);
                            break;
                        case MqttControlPacketType.SubAck:
                            for (int i = 2; i < body.Length; i++)
                            {
                                if (body[i] == 0x80)
                                {
                                    Trace.WriteLine("MQTT: the broker refused a subscription.");
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (_closed == 0)
                {
                    Trace.WriteLine("MQTT: connection lost: " + ex.Message);
                }
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Subscriptions ask for QoS 0, so the broker sends QoS 0; a QoS 1 message is still
        /// acknowledged with PUBACK.
        /// </summary>
        private void OnPublish(byte header, byte[] body)
        {
            int qos = (header >> 1) & 0x03;
            int length = (body[0] << 8) | body[1];
            string topic = Encoding.UTF8.GetString(body, 2, length);
            int offset = 2 + length;
            if (qos > 0)
            {
                if (qos == 1)
                {
                    var ack = new MemoryStream();
                    ack.Write(body, offset, 2);
                    Write(MqttControlPacketType.PubAck, 0, ack);
                }
                offset += 2;
            }
            var payload = new byte[body.Length - offset];
            Buffer.BlockCopy(body, offset, payload, 0, payload.Length);
            MessageReceived?.Invoke(topic, payload);
        }

        private ushort NextPacketId()
        {
            // Packet ids run from 1 to 65535; 0 is not allowed.
            return (ushort)((uint)Interlocked.Increment(ref _packetId) % 65535 + 1);
        }

        /// <summary>
        /// Writes the fixed header and body as one packet. On failure the connection is closed
        /// and false is returned.
        /// </summary>
        private bool Write(MqttControlPacketType type, byte flags, MemoryStream body)
        {
            var packet = new MemoryStream();
            packet.WriteByte((byte)(((byte)type << 4) | flags));
            long remaining = body.Length;
            do
            {
                byte digit = (byte)(remaining % 128);
                remaining /= 128;
                packet.WriteByte(remaining > 0 ? (byte)(digit | 0x80) : digit);
            }
            while (remaining > 0);
            body.WriteTo(packet);

            try
            {
                lock (_writeLock)
                {
                    _stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MQTT: sending failed: " + ex.Message);
                Close();
                return false;
            }
        }

        private void ReadPacket(out byte header, out byte[] body)
        {
            header = ReadByte();
            int length = 0;
            int multiplier = 1;
            byte digit;
            do
            {
                if (multiplier > 128 * 128 * 128)
                {
                    throw new IOException("Malformed remaining length.");
                }
                digit = ReadByte();
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            }
            while ((digit & 0x80) != 0);

            body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = _stream.Read(body, read, length - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException("The broker closed the connection.");
                }
                read += n;
            }
        }

        private byte ReadByte()
        {
            int value = _stream.ReadByte();
            if (value < 0)
            {
                throw new EndOfStreamException("The broker closed the connection.");
            }
            return (byte)value;
        }

        private static void WriteUInt16(MemoryStream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteString(MemoryStream stream, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            WriteUInt16(stream, (ushort)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
