/*
 * Encrypts strings with AES, using a key and IV derived from a passphrase through SHA-1, and
 * builds API keys as pipe-separated text that is then encrypted and Base64-encoded. CreateApi
 * assembles a version, the scope number, the server name, a fixed username, a minute-precision UTC
 * timestamp, three random characters and an optional application. It then encrypts that text with
 * CCryptage keyed by the API-key passphrase and replaces "+" in the output. Decryption returns its
 * input unchanged when it is empty or when decryption fails.
 */
using System;
using RaldaNo;

namespace TWS_Security
{
    #region KEY
    /// <summary>
    /// Passphrases given to CCryptage. They are public, non-readonly statics, so assigning them
    /// changes the keys of every later instance.
    /// </summary>
    public static class SKey
    {
        public static string __KEY__DEFAULT__ = "<DEFAULT_KEY>";
        public static string __KEY__AUTHENTICATION__ = "<AUTHENTICATION_KEY>";
        public static string __KEY__COLLABORATION__ = "<COLLABORATION_KEY>";
        public static string __KEY__APIKEY__ = "<APIKEY_KEY>";
    }
    #endregion

    #region CRYPTAGE
    public class CCryptage : ICryptage
    {
        private string _userKey = SKey.__KEY__DEFAULT__;

        /// <summary>
        /// A 32-byte array makes AesManaged use a 256-bit key.
        /// </summary>
        private byte[] _secretKey = new byte[32];
        /// <summary>
        /// 16 bytes, the AES block size that CreateEncryptor requires for the IV.
        /// </summary>
        private byte[] _secretIV = new byte[16];

        private bool resultat;

        private byte[] Key { get { return _secretKey; } set { _secretKey = value; } }
        private byte[] IV { get { return _secretIV; } set { _secretIV = value; } }
        private bool keyIsCreated { get { return resultat; } }

        /// <summary>
        /// Both constructors derive the key at once and throw if derivation fails, so an instance
        /// always holds a derived key.
        /// </summary>
        public CCryptage(string cle)
        {
            this._userKey = cle;

            if (!this.GenereCle(cle))
            {
                throw new Exception("Erreur à la creation de la cle");
            }
        }

        public CCryptage()
        {
            string cle = this._userKey;

            if (!this.GenereCle(cle))
            {
                throw new Exception("Erreur à la creation de la cle");
            }
        }

        private bool GenereCle(string strKey)
        {
            byte[] keyArray2;
            try
            {
                // Sized by character count, so a passphrase with multi-byte UTF-8 characters does
                // not fit and GetBytes throws. GenereCle then returns false, as it also does for a
                // null passphrase.
                keyArray2 = new byte[strKey.Length];
                System.Text.UTF8Encoding tmpKey = new System.Text.UTF8Encoding();
                tmpKey.GetBytes(strKey, 0, strKey.Length, keyArray2, 0);
                System.Security.Cryptography.SHA1Managed mySha = new System.Security.Cryptography.SHA1Managed();
                byte[] tmpGenereKey = mySha.ComputeHash(keyArray2);

                // Key bytes 0 to 7 take hash bytes 0 to 7 in order.
                for (int i = 0; i < 8; i++)
                { _secretKey[i] = tmpGenereKey[i]; }

                // The IV takes the same eight hash bytes reversed: IV[0] gets hash[7] and IV[7]
                // gets hash[0].
                for (int i = 7; i >= 0; i = i - 1)
                { _secretIV[7 - i] = tmpGenereKey[i]; }

                this.resultat = true;
            }
            catch (Exception)
            {
                this.resultat = false;
            }

            return this.resultat;
        }

        public string EncrypterChaine(string Chaine)
        {
            // Null or empty input comes back unchanged. Otherwise AesManaged's default CBC mode
            // with PKCS7 padding applies, so 20 UTF-8 bytes become 32 cipher bytes, or 44 Base64
            // characters.
            if (!string.IsNullOrEmpty(Chaine))
            {
                System.Security.Cryptography.AesManaged myAes = new System.Security.Cryptography.AesManaged();
                System.Security.Cryptography.ICryptoTransform encryptor = myAes.CreateEncryptor(_secretKey, _secretIV);
                byte[] toEncrypt = System.Text.Encoding.UTF8.GetBytes(Chaine.ToCharArray());
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();

                byte[] finalBytes = encryptor.TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);
                mStream.Write(finalBytes, 0, finalBytes.Length);
                return Convert.ToBase64String(mStream.ToArray());
            }
            else
                return Chaine;
        }

        public string DecrypterChaine(string ChaineCrypte)
        {
            string strDataResultat;
            try
            {
                System.Security.Cryptography.AesManaged myAes = new System.Security.Cryptography.AesManaged();
                System.Security.Cryptography.ICryptoTransform decryptor = myAes.CreateDecryptor(_secretKey, _secretIV);

                if (string.IsNullOrEmpty(ChaineCrypte))
                    return ChaineCrypte;
                else
                {
                    byte[] fromEncrypt = Convert.FromBase64String(ChaineCrypte);
                    // Sized to the ciphertext, which is longer than the unpadded plaintext; the
                    // loop below drops the NUL characters left in the unused tail.
                    byte[] result = new byte[fromEncrypt.Length];

                    System.IO.MemoryStream mStream = new System.IO.MemoryStream(fromEncrypt);
                    System.Security.Cryptography.CryptoStream cStream = new System.Security.Cryptography.CryptoStream(mStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
                    cStream.Read(result, 0, result.Length);

                    mStream.Close();
                    cStream.Close();

                    string uneChaine = System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
                    strDataResultat = "";
                    foreach (char car in uneChaine)
                    {
                        if (car != (char)0)
                            strDataResultat += car.ToString();
                    }

                    return strDataResultat;
                }
            }
            catch (Exception)
            {
                // Bad Base64 or a wrong key returns the input itself, so callers cannot tell a
                // failure from input that was never encrypted.
                return ChaineCrypte;
            }
        }

        public string DecrypterChaineOuPas(string chaineCrypte)
        {
            try
            {
                return DecrypterChaine(chaineCrypte);
            }
            catch
            {
                return chaineCrypte;
            }
        }
    }
    #endregion

    #region CAPIKEY
    public class CApiKeysManager : IApiKeysManager
    {
        #region VARIABLES
        /// <summary>
        /// Twelve digits: year, month, day, hour and minute.
        /// </summary>
        static string _dateFormat = "yyyyMMddHHmm";
        /// <summary>
        /// Text substituted for each "+" in the Base64 key.
        /// </summary>
        private static string _plusReplacer = "p1U5";
        #endregion

        #region METHODES

        public static string GeneratePassword(int length = 8)
        {
            try
            {
                const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

                string charSet = string.Empty;
                using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    byte[] randomBytes = new byte[4];

                    for (int i = 0; i < length; i++)
                    {
                        random.GetBytes(randomBytes);
                        // Four random bytes per character, reduced modulo the 62 allowed
                        // characters.
                        int index = (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)chars.Length);
                        charSet += chars[index].ToString();
                    }
                }

                return charSet;
            }
            catch
            {
                return "toto147!";
            }
        }

        public string CreateApi(string serverName, EApiKeyScope scope = EApiKeyScope.NORMAL, string application = null)
        {
            //version  sep  scope  sep serverName  sep username  sep UtcNow.Year+Month+Day+H+m  sep gen_pass
            string apivalue = "";
            // VERSION
            apivalue += 2.ToString() + "|";
            // SCOPE
            apivalue += ((int)scope).ToString() + "|";
            // SERVERNAME
            apivalue += serverName + "|";
            // USERNAME
            apivalue += "unknown|";
            // DATE
            apivalue += DateTime.UtcNow.ToString(_dateFormat) + "|";
            // PASSWORD
            apivalue += GeneratePassword(3);
            // APPLICATION
            if (!string.IsNullOrWhiteSpace(application))
            {
                // The application is appended only when given, so a key holds six or seven fields.
                apivalue += "|" + application;
            }

            // Reading the key back needs the same API-key passphrase.
            CCryptage c = new CCryptage(SKey.__KEY__APIKEY__);
            string encrypted = c.EncrypterChaine(apivalue);
            // Skipped when the output already contains the replacement text. Otherwise every "+"
            // is replaced, so "ab+c" becomes "abp1U5c".
            if (encrypted.IndexOf(_plusReplacer) < 0 && encrypted.IndexOf("+") >= 0)
            {
                encrypted = encrypted.Replace("+", _plusReplacer);
            }

            return encrypted;
        }

        /// <summary>
        /// Static shortcut that builds a key without an application field.
        /// </summary>
        public static string Create(string serverName, EApiKeyScope scope = EApiKeyScope.NORMAL)
        {
            CApiKeysManager manager = new CApiKeysManager();
            return manager.CreateApi(serverName, scope);
        }
        #endregion
    }
    #endregion
}
