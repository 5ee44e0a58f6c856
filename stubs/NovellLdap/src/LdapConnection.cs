// Stand-in for the outside Novell.Directory.Ldap library, written from its callers (045 tokens controller, 030 LDAP contacts reader):
// an LDAPv3 connection over TCP or TLS that does a simple bind (RFC 4511, BER encoded).
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace Novell.Directory.Ldap
{
	/// <summary>
	/// Options of a connection: TLS and the check of the server's certificate.
	/// </summary>
	public class LdapConnectionOptions
	{
		internal bool Ssl { get; private set; }
		internal RemoteCertificateValidationCallback CertificateValidationCallback { get; private set; }

		public LdapConnectionOptions UseSsl()
		{
			Ssl = true;
			return this;
		}

		public LdapConnectionOptions ConfigureRemoteCertificateValidationCallback(RemoteCertificateValidationCallback callback)
		{
			CertificateValidationCallback = callback;
			return this;
		}
	}

	/// <summary>
	/// An LDAP error answered by the server (its result code) or met on the connection.
	/// </summary>
	public class LdapException : Exception
	{
		public const int Success = 0;
		public const int InvalidCredentials = 49;
		public const int ConnectError = 91;

		public int ResultCode { get; }

		public LdapException(string message, int resultCode) : base(message)
		{
			ResultCode = resultCode;
		}
	}

	/// <summary>
	/// A connection to an LDAP server.
	/// </summary>
	public partial class LdapConnection : IDisposable
	{
		private readonly LdapConnectionOptions _options;
		private TcpClient _client;
		private Stream _stream;
		private int _messageId;
		private bool _bound;

		public LdapConnection() : this(new LdapConnectionOptions())
		{
		}

		public LdapConnection(LdapConnectionOptions options)
		{
			_options = options ?? new LdapConnectionOptions();
			SecureSocketLayer = _options.Ssl;
		}

		public bool SecureSocketLayer { get; set; }

		public bool Connected { get { return _stream != null; } }

		/// <summary>
		/// True once a bind with a name and a password has succeeded (an anonymous bind does not count).
		/// </summary>
		public bool Bound { get { return Connected && _bound; } }

		public void Connect(string host, int port)
		{
			Disconnect();
			try
			{
				_client = new TcpClient(host, port);
				Stream stream = _client.GetStream();
				if (SecureSocketLayer)
				{
					SslStream ssl = new SslStream(stream, false, _options.CertificateValidationCallback);
					ssl.AuthenticateAsClient(host);
					stream = ssl;
				}
				_stream = stream;
			}
			catch (Exception e)
			{
				Disconnect();
				throw new LdapException("Connect Error: " + e.Message, LdapException.ConnectError);
			}
		}

		/// <summary>
		/// Simple bind (LDAPv3). Throws LdapException when the server refuses it.
		/// </summary>
		public void Bind(string dn, string passwd)
		{
			if (_stream == null)
				throw new LdapException("Not connected", LdapException.ConnectError);
			_bound = false;
			dn = dn ?? "";
			passwd = passwd ?? "";

			int id = ++_messageId;
			byte[] bindRequest = Tlv(0x60, Concat(Tlv(0x02, new byte[] { 3 }), Tlv(0x04, Encoding.UTF8.GetBytes(dn)), Tlv(0x80, Encoding.UTF8.GetBytes(passwd))));
			byte[] message = Tlv(0x30, Concat(Tlv(0x02, Integer(id)), bindRequest));
			_stream.Write(message, 0, message.Length);
			_stream.Flush();

			// LDAPMessage ::= SEQUENCE { messageID, BindResponse [APPLICATION 1] { resultCode ENUMERATED, matchedDN, diagnosticMessage, ... } }
			byte[] response = ReadTlv(_stream, 0x30);
			int pos = 0;
			ReadElement(response, ref pos, 0x02);
			byte[] bindResponse = ReadElement(response, ref pos, 0x61);
			pos = 0;
			byte[] resultCodeBytes = ReadElement(bindResponse, ref pos, 0x0A);
			int resultCode = 0;
			foreach (byte b in resultCodeBytes)
				resultCode = (resultCode << 8) | b;
			ReadElement(bindResponse, ref pos, 0x04);
			string diagnostic = Encoding.UTF8.GetString(ReadElement(bindResponse, ref pos, 0x04));
			if (resultCode != LdapException.Success)
				throw new LdapException(string.IsNullOrEmpty(diagnostic) ? "LDAP result code " + resultCode : diagnostic, resultCode);
			_bound = dn.Length > 0 && passwd.Length > 0;
		}

		public void Disconnect()
		{
			_bound = false;
			try
			{
				if (_stream != null)
				{
					byte[] unbind = Tlv(0x30, Concat(Tlv(0x02, Integer(++_messageId)), new byte[] { 0x42, 0x00 }));
					_stream.Write(unbind, 0, unbind.Length);
				}
			}
			catch (Exception)
			{
			}
			_stream?.Dispose();
			_client?.Close();
			_stream = null;
			_client = null;
		}

		public void Dispose()
		{
			Disconnect();
		}

		#region BER
		private static byte[] Integer(int value)
		{
			if (value < 0x80) return new byte[] { (byte)value };
			if (value < 0x8000) return new byte[] { (byte)(value >> 8), (byte)value };
			return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}

		private static byte[] Concat(params byte[][] parts)
		{
			MemoryStream ms = new MemoryStream();
			foreach (byte[] part in parts)
				ms.Write(part, 0, part.Length);
			return ms.ToArray();
		}

		private static byte[] Tlv(byte tag, byte[] value)
		{
			MemoryStream ms = new MemoryStream();
			ms.WriteByte(tag);
			int length = value.Length;
			if (length < 0x80)
				ms.WriteByte((byte)length);
			else
			{
				byte[] lengthBytes = { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length };
				int skip = 0;
				while (lengthBytes[skip] == 0) skip++;
				ms.WriteByte((byte)(0x80 | (4 - skip)));
				ms.Write(lengthBytes, skip, 4 - skip);
			}
			ms.Write(value, 0, value.Length);
			return ms.ToArray();
		}

		private static int ReadByte(Stream stream)
		{
			int b = stream.ReadByte();
			if (b < 0)
				throw new LdapException("Connection closed by the server", LdapException.ConnectError);
			return b;
		}

		private static byte[] ReadTlv(Stream stream, byte expectedTag)
		{
			int tag = ReadByte(stream);
			if (tag != expectedTag)
				throw new LdapException("Unexpected LDAP answer", LdapException.ConnectError);
			int length = ReadByte(stream);
			if ((length & 0x80) != 0)
			{
				int count = length & 0x7F;
				length = 0;
				for (int i = 0; i < count; i++)
					length = (length << 8) | ReadByte(stream);
			}
			byte[] value = new byte[length];
			int read = 0;
			while (read < length)
			{
				int n = stream.Read(value, read, length - read);
				if (n <= 0)
					throw new LdapException("Connection closed by the server", LdapException.ConnectError);
				read += n;
			}
			return value;
		}

		private static byte[] ReadElement(byte[] data, ref int pos, byte expectedTag)
		{
			if (pos >= data.Length || data[pos] != expectedTag)
				throw new LdapException("Unexpected LDAP answer", LdapException.ConnectError);
			pos++;
			int length = data[pos++];
			if ((length & 0x80) != 0)
			{
				int count = length & 0x7F;
				length = 0;
				for (int i = 0; i < count; i++)
					length = (length << 8) | data[pos++];
			}
			byte[] value = new byte[length];
			Array.Copy(data, pos, value, 0, length);
			pos += length;
			return value;
		}
		#endregion
	}
}
