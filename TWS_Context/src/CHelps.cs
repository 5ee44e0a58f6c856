using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using DorsaLix;

namespace TWS_Context
{
	/// <summary>
	/// Helpers shared by the server parts: password crypting, hashes, server name.
	/// </summary>
	public static class CHelps
	{
		/// <summary>
		/// Crypts a text (AES of CCryptingManager) with the given key; a null key keeps
		/// CCryptingManager's default key.
		/// </summary>
		public static string Crypt(string text, string key)
		{
			return new CCryptingManager(key).CryptAes(text);
		}

		/// <summary>
		/// Reverse of Crypt with the same key. A text that cannot be uncrypted is returned as it
		/// is (CCryptingManager.UncryptAes).
		/// </summary>
		public static string Uncrypt(string text, string key = null)
		{
			return new CCryptingManager(key).UncryptAes(text);
		}

		/// <summary>
		/// MD5 of the UTF-8 text, as 32 lower-case hex digits.
		/// </summary>
		public static string Md5Hash(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
				var sb = new StringBuilder();

				foreach (byte b in hash)
				{
					sb.Append(b.ToString("x2"));
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// True when the text has the form of an MD5 hash (32 hex digits).
		/// </summary>
		public static bool IsMd5(string text)
		{
			return text != null && Regex.IsMatch(text, "^[0-9a-fA-F]{32}$");
		}

		public static bool IsGuid(string text)
		{
			return Guid.TryParse(text, out _);
		}

		/// <summary>
		/// Name of this server: the machine name, or its fully qualified DNS name.
		/// </summary>
		public static string GetServerName(bool fullyQualified)
		{
			return fullyQualified ? Dns.GetHostEntry(Dns.GetHostName()).HostName : Environment.MachineName;
		}

		private static string _serverName;

		/// <summary>
		/// GetServerName(false), read once.
		/// </summary>
		public static string GetServerNameCached()
		{
			if (_serverName == null)
			{
				_serverName = GetServerName(false);
			}

			return _serverName;
		}

		/// <summary>
		/// GET on host:portAndPath followed by parameters, for example
		/// HTTPGET("https://localhost", "8443/", "") gets https://localhost:8443/.
		/// </summary>
		public static async Task<HttpResponseMessage> HTTPGET(string host, string portAndPath, string parameters)
		{
			using (var client = new HttpClient())
			{
				return await client.GetAsync(host + ":" + portAndPath + parameters).ConfigureAwait(false);
			}
		}
	}
}
