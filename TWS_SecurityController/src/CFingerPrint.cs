/*
 * Computes a machine fingerprint as an upper-case MD5 hex string of hardware identifiers read
 * through WMI, and caches it in static fields. Value uses one of two input sets: the older one is
 * CPU, BIOS, baseboard, disk, video and MAC; with newV4 it is a per-machine GUID kept in the
 * registry, the MAC and, when the version check passes, the application version. Each computed
 * fingerprint is remembered with its raw inputs. LogDongleChanges later writes those inputs for an
 * accepted fingerprint to an encrypted log on a background task. GetAllValues lets callers compute
 * the fingerprint from each IP-enabled adapter's MAC in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

using Microsoft.Win32;

using RaldaNo;
using TWS_Context;
using TWS_Logger;


namespace TWS_SecurityController
{
	public class CFingerPrint
	{
		/// <summary>
		/// Last computed fingerprint; returned as is until a MAC is passed explicitly, the cache is
		/// empty, or the newV4 mode changes.
		/// </summary>
		private static string fingerPrint = string.Empty;
		/// <summary>
		/// Mode that fingerprint was built in; asking for the other mode forces a rebuild.
		/// </summary>
		private static bool isNewV4DongleCodeValue = false;
		/// <summary>
		/// Maps each fingerprint computed in this process to the "||"-joined raw inputs it came
		/// from; access goes through Dongles under a lock on the dictionary.
		/// </summary>
		private static Dictionary<string, string> dongles;
		private static Dictionary<string, string> Dongles { get { if (dongles == null) dongles = new Dictionary<string, string>(); return dongles; } }

		/// <summary>
		/// Passing an empty MAC lets the private overload pick the adapter through macId and reuse
		/// the cached value when possible.
		/// </summary>
		public static string Value(bool newV4 = false)
		{
			return Value(newV4, "");
		}
		private static string Value(bool newV4, string mac)
		{
			// The log text starts with the mode flag ("True"/"False"), then the MAC, then the
			// other identifiers, so the MAC is always its second field.
			string dongleLog = newV4.ToString();
			if (!string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(fingerPrint) || newV4 != isNewV4DongleCodeValue)
			{
				// The mode is recorded before the MAC lookup; if no MAC is found, fingerprint
				// keeps whatever it held before.
				isNewV4DongleCodeValue = newV4;
				if (string.IsNullOrWhiteSpace(mac))
					mac = macId(newV4);
				if (!string.IsNullOrEmpty(mac)) {
					string contentToHash = "";
					dongleLog += "||" + mac;
					if (!newV4)
					{
						string cpu = cpuId();
						string bios = biosId();
						string bas = baseId();
						string disk = diskId();
						string video = videoId();
						dongleLog += "||" + cpu + "||" + bios + "||" + bas + "||" + disk + "||" + video;
						// The labels and newlines are part of the hashed text, so changing them
						// changes every fingerprint produced.
						contentToHash = "CPU >> " + cpu + "\n"
										+ "BIOS >> " + bios + "\n"
										+ "BASE >> " + bas + "\n"
										+ "DISK >> " + disk + "\n"
										+ "VIDEO >> " + video + "\n"
										+ "MAC >> " + mac;
						fingerPrint = GetHash(contentToHash);
					}
					else
					{
						string appVersion = "";
						// The version joins the hash only when the check returns true; otherwise
						// the hash covers just the GUID and the MAC.
						bool validAppVersion = ESystemVersionComparer.IsTWSSystemVersionEqualOrUpperThan(ESystemVersion.TWS_4300, out appVersion);
						string localMachineGuid = GetLocalMachineGuid();
						dongleLog += "||" + localMachineGuid;
						contentToHash = "LOCAL >> " + localMachineGuid + "\n"
										+ "MAC >> " + mac;
						if (validAppVersion)
						{
							dongleLog += "||" + appVersion;
							contentToHash += "\nV >> " + appVersion;
						}
						fingerPrint = GetHash(contentToHash);
					}
				}
			}
			// Runs on every call, including cached ones; an existing key is left alone, so the
			// first detailed inputs recorded for a fingerprint are the ones kept.
			AddDongleInfoForLog(fingerPrint, dongleLog);
			return fingerPrint;
		}

		private static void AddDongleInfoForLog(string fingerPrint, string dongleLog)
		{
			if (!string.IsNullOrEmpty(fingerPrint))
			{
				lock (Dongles)
				{
					if (!Dongles.ContainsKey(fingerPrint))
						Dongles.Add(fingerPrint, dongleLog);
				}
			}
		}

		/// <summary>
		/// Puts the encrypted newText first and the previous file content after it, so the newest
		/// entry is always the first line, which is the one WriteInFile compares against.
		/// </summary>
		private static void InsertText(string path, string newText)
		{
			if (File.Exists(path))
			{
				string text = File.ReadAllText(path);
				using (StreamWriter sw = new StreamWriter(path, false))
				{
					sw.WriteLine(CryptAes(newText));
					sw.WriteLine(text);
				}
			}
			else
			{
				File.WriteAllText(path, CryptAes(newText));
			}
		}

		/// <summary>
		/// Runs on a background task with the line to log; a null argument becomes an empty line.
		/// The Logs folder two levels above the config path is used when it exists, otherwise the
		/// config folder. For a line "date time|| d:ABC||False||MAC||…", splitting on "||" gives
		/// [1]=" d:ABC", [2]="False", [3]=MAC. A new line is prepended only when the fingerprint,
		/// mode or MAC differs from the first line, or the file is empty.
		/// </summary>
		private static void WriteInFile(object obj)
		{
			try
			{
				StreamReader sr = null;
				bool hasToUpdateDongle = true;
				string lineToWrite = "";
				if (obj != null)
					lineToWrite = (string)obj;
				string filePath = TWS_Context.CContext.ConfigPath + Path.DirectorySeparatorChar + "TWS_key.log";
				DirectoryInfo di = new DirectoryInfo(TWS_Context.CContext.ConfigPath);
				di = di.Parent;
				di = di.Parent;
				di = new DirectoryInfo(di.FullName + Path.DirectorySeparatorChar + "Logs");
				if (di.Exists)
					filePath = di.FullName + Path.DirectorySeparatorChar + "TWS_key.log";
				// Creating an empty file lets the read below proceed; an empty first line leaves
				// hasToUpdateDongle true, so the first entry is written.
				if (!File.Exists(filePath)) File.Create(filePath).Close();
				if (File.Exists(filePath))
				{
					// Read first line
					string previousDongle = "";
					using (sr = new StreamReader(filePath))
					{
						previousDongle = sr.ReadLine();
						if (!string.IsNullOrEmpty(previousDongle))
						{
							// UncryptAes returns its input on failure, so an unreadable first line
							// is split as it stands.
							previousDongle = UncryptAes(previousDongle);
							string[] dongAssembly_n = previousDongle.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
							string[] dongAssembly_n1 = lineToWrite.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
							if (dongAssembly_n != null && dongAssembly_n1 != null && dongAssembly_n.Length >= 4 && dongAssembly_n1.Length >= 4)
								hasToUpdateDongle = dongAssembly_n[1] != dongAssembly_n1[1] || dongAssembly_n[2] != dongAssembly_n1[2] || dongAssembly_n[3] != dongAssembly_n1[3];
							else
								hasToUpdateDongle = false;
						}
					}
				}
				if (hasToUpdateDongle)
				{
					InsertText(filePath, lineToWrite);
				}
			}
			catch (Exception e)
			{
				// Exceptions are only logged because this runs on a detached task where nothing
				// would observe them.
				CLogger.Error(e, true);
			}
		}

		/// <summary>
		/// Only fingerprints already produced by Value in this process are logged; other values are
		/// ignored. The timestamp is taken before the task starts, so it reflects the call time.
		/// </summary>
		public static void LogDongleChanges(string validDongle)
		{
			try
			{
				if (Dongles != null)
				{
					lock (Dongles)
					{
						if (Dongles.ContainsKey(validDongle))
						{
							DateTime now = DateTime.Now;
							new System.Threading.Tasks.Task(() => WriteInFile(now.ToShortDateString() + " " + now.ToLongTimeString() + "|| d:" + validDongle + "||" + Dongles[validDongle])).Start();
						}
					}
				}
			}
			catch (Exception e)
			{
				CLogger.Error(e);
			}
		}

		#region MACHINE DATA RETRIEVING
		/// <summary>
		/// MACs of IP-enabled adapters in WMI order, without duplicates, filled once by Gets;
		/// GetAllValues indexes into it.
		/// </summary>
		static List<string> Macs;
		private static void AddId(string mac)
		{
			if (Macs == null)
				Macs = new List<string>();
			if (Macs != null && !string.IsNullOrWhiteSpace(mac) && !Macs.Contains(mac))
				Macs.Add(mac);
		}

		/// <summary>
		/// Keeps adapters whose IPEnabled reads "true" in any case; an adapter with a null
		/// MACAddress throws inside the try and is logged and skipped.
		/// </summary>
		private static void Gets()
		{
			string queryString 		= "Win32_NetworkAdapterConfiguration";
			string filterName 		= "IPEnabled";
			string filterValue = "True";
			string getValuesName 	= "MACAddress";

			ManagementClass objMC = new ManagementClass(queryString);
			ManagementObjectCollection objMOC = objMC.GetInstances();

			foreach (ManagementObject objMO in objMOC)
			{
				if (objMO[filterName].ToString().ToLower() == filterValue.ToLower())
				{
					try
					{
						AddId(objMO[getValuesName].ToString());
					}
					catch (System.Exception e)
					{
						CLogger.Error(e);
					}
				}
			}
		}
		#endregion

		#region Alternative Mac Testing
		/// <summary>
		/// An index outside Macs or a blank entry yields "" and leaves the cache untouched. A valid
		/// index always recomputes and replaces the cached fingerprint with the value for that
		/// adapter. Macs is filled only on the first call, so adapters that appear later are not
		/// seen.
		/// </summary>
		public static string GetAllValues(int index, bool newV4 = false)
		{
			string newFP = "";
			if (Macs == null) Gets();
			if (
				Macs != null
				&& index >= 0
				&& Macs.Count > index
				)
			{
				string mac = Macs[index];
				if (!string.IsNullOrWhiteSpace(mac))
					newFP = Value(newV4, mac);
			}
			return newFP;
		}
		#endregion

		#region AES
		/// <summary>
		/// Key and IV buffers, refilled by GenerateKey before each encryption or decryption.
		/// </summary>
		static byte[] _secretKeyAes = new byte[32];
		static byte[] _secretIvAes = new byte[16];

		#region Conversion
		/// <summary>
		/// Copies the raw UTF-16 code units, two bytes per character, e.g. "AB" becomes 41 00 42 00
		/// on a little-endian machine.
		/// </summary>
		private static Byte[] GetBytes(string str)
		{
			Byte[] bytes = new Byte[str.Length * 2];
			Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		/// <summary>
		/// Inverse of GetBytes; expects an even byte count, as GetBytes produces.
		/// </summary>
		private static String GetString(Byte[] bytes)
		{
			Char[] chars = new Char[bytes.Length / 2];
			Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
			return new String(chars);
		}
		#endregion

		/// <summary>
		/// Copies the first eight bytes of a SHA-1 digest into the key's first eight positions, and
		/// the same bytes in reverse order into the IV's first eight positions. Returns false if
		/// hashing throws.
		/// </summary>
		static bool GenerateKey()
		{
			try
			{
				byte[] tmpSource;
				byte[] tmpHash;
				tmpSource = Encoding.UTF8.GetBytes("");
				SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
				tmpHash = sha1.ComputeHash(tmpSource);

				for (int i = 0; i < 8; i++)
				{
					_secretKeyAes[i] = tmpHash[i];
				}

				for (int i = 7; i >= 0; i--)
				{
					_secretIvAes[(7 - i)] = tmpHash[i];
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Encrypts the UTF-8 bytes of text with the default AesManaged mode and padding and
		/// returns Base64; this Base64 form is what the log file and the registry value store.
		/// </summary>
		public static string CryptAes(string text)
		{
			AesManaged aes = new AesManaged();

			GenerateKey();

			ICryptoTransform encryptor = aes.CreateEncryptor(_secretKeyAes, _secretIvAes);
			byte[] returnedEncrypt = Encoding.UTF8.GetBytes(text.ToCharArray());
			String cryptAes = String.Empty;

			MemoryStream msEncrypt = new MemoryStream();
			CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
			csEncrypt.Write(returnedEncrypt, 0, returnedEncrypt.Length);
			csEncrypt.FlushFinalBlock();

			cryptAes = Convert.ToBase64String(msEncrypt.ToArray());
			msEncrypt.Close();
			csEncrypt.Close();
			return cryptAes;
		}

		/// <summary>
		/// Reverses CryptAes. Empty input is returned as is, and any failure (bad Base64, bad
		/// padding) also returns the input, so text that was never encrypted passes through
		/// unchanged.
		/// </summary>
		public static string UncryptAes(string text)
		{
			try
			{
				AesManaged aes = new AesManaged();

				GenerateKey();

				ICryptoTransform decryptor = aes.CreateDecryptor(_secretKeyAes, _secretIvAes);
				if (string.IsNullOrEmpty(text))
					return text;
				byte[] cryptText = Convert.FromBase64String(text);
				byte[] returnedDecrypt = new byte[cryptText.Length];

				MemoryStream msDecrypt = new MemoryStream(cryptText);
				CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
				// The buffer is as long as the ciphertext, which is at least the plaintext length;
				// the unfilled bytes decode to NUL characters, which the loop below strips.
				csDecrypt.Read(returnedDecrypt, 0, returnedDecrypt.Length);
				msDecrypt.Close();
				csDecrypt.Close();
				String soluce = Encoding.UTF8.GetString(returnedDecrypt, 0, returnedDecrypt.Length);
				string result = "";
				foreach (char c in soluce)
				{
					if (c != 0)
						result += c;
				}

				return result;
			}
			catch (Exception)
			{
				return text;
			}
		}
		#endregion

		#region Local Machine Guid
		/// <summary>
		/// Creates the GUID once and stores it as the byte form of its encrypted string; later
		/// calls decrypt and return that same value, so it stays stable across runs. Opening the
		/// key with write access under HKLM can fail without sufficient rights, and any exception
		/// yields "".
		/// </summary>
		private static string GetLocalMachineGuid()
		{
			string szLocalMachineGuid = "";
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Classes\\{82B5CE8A-E45F-4959-B464-5C3A08CF0199}", true);
				if (key == null)
				{
					key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Classes\\{82B5CE8A-E45F-4959-B464-5C3A08CF0199}");
					if (key != null)
						key.SetValue("{2DA023AA-B0EE-48AE-BC90-1C12F169DE7D}", GetBytes(CryptAes(Guid.NewGuid().ToString())), RegistryValueKind.Binary);
				}
				if (key != null)
				{
					// The cast throws if the value was stored as another kind; the catch below
					// then returns "".
					byte[] lmGuid = (byte[])key.GetValue("{2DA023AA-B0EE-48AE-BC90-1C12F169DE7D}");
					if (lmGuid == null)
					{
						key.SetValue("{2DA023AA-B0EE-48AE-BC90-1C12F169DE7D}", GetBytes(CryptAes(Guid.NewGuid().ToString())), RegistryValueKind.Binary);
						lmGuid = (byte[])key.GetValue("{2DA023AA-B0EE-48AE-BC90-1C12F169DE7D}");
					}

					if (lmGuid != null)
						szLocalMachineGuid = UncryptAes(GetString(lmGuid));
				}

			}
			catch (Exception)
			{
				CLogger.Error("Get Local Mac.");
				szLocalMachineGuid = "";
			}

			return szLocalMachineGuid;
		}
		#endregion

		#region MD5
		/// <summary>
		/// Hashes the ASCII bytes of s, so any non-ASCII character becomes '?' before hashing.
		/// </summary>
		private static string GetHash(string s)
		{
			//convert the input text to array of bytes
			MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
			byte[] bs = new ASCIIEncoding().GetBytes(s);

			return GetHexString(x.ComputeHash(bs));
		}
		/// <summary>
		/// Writes two upper-case hex digits per byte and a dash after every second byte except the
		/// last. For bytes 1A 2B 3C: i=0 gives "1A", i=1 gives "2B" plus "-", and i=2 gives "3C"
		/// with no dash, so the result is "1A2B-3C". A 16-byte MD5 value therefore becomes eight
		/// 4-digit groups.
		/// </summary>
		private static string GetHexString(byte[] bt)
		{
			string _s = string.Empty;
			for (int i = 0; i < bt.Length; i++)
			{
				byte b = bt[i];
				int n, n1;
				n = (b) & 0x0F;
				n1 = (b >> (4)) & 0x0F;

				// n1 - 10 + 65 maps 10..15 to 'A'..'F'.
				if (n1 > 9)
					_s += (((char)(n1 - 10 + 65))).ToString();
				else
					_s += (n1).ToString();

				if (n > 9)
					_s += (((char)(n - 10 + 65))).ToString();
				else
					_s += (n).ToString();

				if (i + 1 != bt.Length && (i + 1) % 2 == 0) _s += "-";
			}

			return _s;
		}
		#endregion

		#region FINGER PRINT
		/// <summary>
		/// Returns the property of the first WMI instance that passes the filters, stopping there
		/// even if that property is null. wmiMustBeTrue names a property that must read "true".
		/// When wmifilter is given, instances whose string array is empty, lacks wmifilterValue, or
		/// holds an address starting with "169.254." are skipped. The first non-null value seen is
		/// kept as a backup and used only when a filter was given and nothing matched. Returns ""
		/// when nothing is found.
		/// </summary>
		private static string identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue = "", string wmifilter = "", string wmifilterValue = "")
		{
			string result = "";
			string backupResult = "";
			ManagementClass mc = new ManagementClass(wmiClass);
			ManagementObjectCollection moc = mc.GetInstances();
			foreach (ManagementObject mo in moc)
			{
				if (string.IsNullOrWhiteSpace(wmiMustBeTrue) || mo[wmiMustBeTrue].ToString().ToLower() == "True".ToLower())
				{
					if (string.IsNullOrWhiteSpace(result) && string.IsNullOrWhiteSpace(backupResult))
					{
						try
						{
							var objProperty = mo[wmiProperty];
							if (objProperty != null)
								backupResult = objProperty.ToString();
						}
						catch (Exception e)
						{
							CLogger.Error(e);
						}
					}
					if (result == "")
					{
						//Check if network dongle
						if (
							!string.IsNullOrWhiteSpace(wmifilter)
							&& mo[wmifilter] != null
							&& mo[wmifilter].GetType() == (new String[0]).GetType()
							)
						{
							if (((String[])mo[wmifilter]).Length == 0) continue;
							if (!((String[])mo[wmifilter]).Contains(wmifilterValue)) continue;
							// 169.254.x.x is the link-local range that Windows assigns when no
							// address is obtained, so such adapters are passed over.
							if (((String[])mo[wmifilter]).AsQueryable().Any(a => !string.IsNullOrEmpty(a) && a.IndexOf("169.254.") == 0))
								continue;
						}

						try
						{
							var objProperty = mo[wmiProperty];
							if (objProperty != null)
								result = objProperty.ToString();
							break;
						}
						catch (Exception e)
						{
							CLogger.Error(e);
						}
					}
				}
			}
			if (string.IsNullOrWhiteSpace(result) && !string.IsNullOrWhiteSpace(backupResult) && !string.IsNullOrWhiteSpace(wmifilter))
				result = backupResult;
			return result;
		}

		//Processor ID
		private static string cpuId()
		{
			// Each identifier call runs a fresh WMI query; in the fallback path the clock speed is
			// appended directly after the name or manufacturer, with no separator.
			string retVal = identifier("Win32_Processor", "UniqueId");
			if (retVal == "") //If no UniqueID, use ProcessorID
			{
				retVal = identifier("Win32_Processor", "ProcessorId");
				if (retVal == "") //If no ProcessorId, use Name
				{
					retVal = identifier("Win32_Processor", "Name");
					if (retVal == "") //If no Name, use Manufacturer
					{
						retVal = identifier("Win32_Processor", "Manufacturer");
					}
					//Add clock speed for extra security
					retVal += identifier("Win32_Processor", "MaxClockSpeed");
				}
			}
			return retVal;
		}

		//BIOS Identifier
		private static string biosId()
		{
			// Parts are concatenated without separators; a missing property contributes "".
			return identifier("Win32_BIOS", "Manufacturer")
			+ identifier("Win32_BIOS", "SMBIOSBIOSVersion")
			+ identifier("Win32_BIOS", "IdentificationCode")
			+ identifier("Win32_BIOS", "SerialNumber")
			+ identifier("Win32_BIOS", "ReleaseDate")
			+ identifier("Win32_BIOS", "Version");
		}
		//Main physical hard drive ID
		private static string diskId()
		{
			return identifier("Win32_DiskDrive", "Model")
			+ identifier("Win32_DiskDrive", "Manufacturer")
			+ identifier("Win32_DiskDrive", "Signature")
			+ identifier("Win32_DiskDrive", "TotalHeads");
		}
		//Motherboard ID
		private static string baseId()
		{
			return identifier("Win32_BaseBoard", "Model")
			+ identifier("Win32_BaseBoard", "Manufacturer")
			+ identifier("Win32_BaseBoard", "Name")
			+ identifier("Win32_BaseBoard", "SerialNumber");
		}

		//Primary video controller ID
		private static string videoId()
		{
			return identifier("Win32_VideoController", "DriverVersion")
			+ identifier("Win32_VideoController", "Name");
		}

		//First enabled network card ID
		private static string macId(bool newV4 = false)
		{
			// In newV4 mode, pings the local host name with a one-second timeout and uses the
			// replying address to choose the adapter that holds that IP. If the ping fails, or
			// when not in newV4 mode, the first IP-enabled adapter with a MAC is used.
			string ip = "";
			if (newV4)
			{
				Ping p = new Ping();
				PingReply r = p.Send(Dns.GetHostName(), 1000);
				ip = r.Status == IPStatus.Success ? r.Address.ToString() : "";
			}
			
			return identifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled"
								, !string.IsNullOrWhiteSpace(ip) ? "IPAddress" : ""
								, ip
				);
		}
		#endregion
	}
}
