using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace DorsaLix
{
    /// <summary>
    /// Cette classe a la responsabilité de gérer les cryptage et décryptages des mots de passes, notament celui de l'utilisateur. Il es possible de changer cette clé.
    /// </summary>
    public class CCryptingManager
    {
        /// <summary>
        /// Used as the key source by the parameterless constructor and whenever null is passed to
        /// the other one.
        /// </summary>
        private string _userKey = "<DEFAULT_USER_KEY>";
        //clée et IV pour algo DES
        private byte[] _secretKeyDes = new byte[8];
        private byte[] _secretIvDes = new byte[8];
        //clée et IV pour algo AES
        private byte[] _secretKeyAes = new byte[32];
        private byte[] _secretIvAes = new byte[16];

        public CCryptingManager()
        {
            GenerateKey();
        }

        /// <summary>
        /// constructeur de l'instance . Il faut passer la cléUtilisateur.
        /// </summary>
        /// <param name="userKey">si nul, la clé par défaut est conservée</param>
        public CCryptingManager(string userKey)
        {
            if (userKey != null)
            {
                _userKey = userKey;
            }
            GenerateKey();
        }

        /// <summary>
        /// Returns false after logging if hashing fails; both constructors ignore the result, so
        /// the key and IV arrays then keep their initial zero bytes.
        /// </summary>
        private bool GenerateKey()
        {
            try
            {
                //on génère une clée de type SHA160 de 20 bytes à partir de la clée de l'utilisateur. 
                byte[] secretkey = System.Text.Encoding.UTF8.GetBytes(_userKey);
                SHA1CryptoServiceProvider sha1Key = new SHA1CryptoServiceProvider();
                // SHA-1 yields 20 bytes, and only bytes 0 to 7 are used below. The same key always
                // gives the same key and IV, so anything encrypted earlier stays readable only
                // while the key text is unchanged.
                byte[] cleSha1 = sha1Key.ComputeHash(secretkey);
                //on recupère les premiers 8 cara, pour servir de clées pour DES, Aes  
                for (int i = 0; i < 8; i++)
                {
                    _secretKeyDes[i] = cleSha1[i];
                    // Only the first 8 of the 32 AES key bytes are set here; bytes 8 to 31 keep
                    // their initial zero.
                    _secretKeyAes[i] = cleSha1[i];
                }
                //ainsi que les mêmes en inversé pour servir de Iv pour DES, AEs 
                for (int i = 7; i >= 0; i--)
                {
                    // The IV is the key reversed: IV[0] = hash[7] and IV[7] = hash[0]. AES IV
                    // bytes 8 to 15 stay zero.
                    _secretIvDes[7 - i] = cleSha1[i];
                    _secretIvAes[7 - i] = cleSha1[i];
                }
                return true;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
               
                return false;
            }
        }
        /// <summary>
        /// cryptage AES
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string CryptAes(string text)
        {
            //génération carryproto pour le cryptage
            ICryptoTransform cryptor_T = new AesManaged().CreateEncryptor(this._secretKeyAes, this._secretIvAes);
            //converstion du texte en byte, puis cryptage
            byte[] array = Encoding.UTF8.GetBytes(text.ToCharArray());
       
            string cryptedTxt = string.Empty;
            MemoryStream memoStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoStream, cryptor_T, CryptoStreamMode.Write);
            cryptoStream.Write(array, 0, array.Length);
            // Writes the final padded block. Without it the last block never reaches memoStream.
            // With the default padding, a 5-byte text gives 16 bytes, which is 24 Base64
            // characters.
            cryptoStream.FlushFinalBlock();
            cryptedTxt = System.Convert.ToBase64String(memoStream.ToArray());
            memoStream.Close();
            cryptoStream.Close();
            return cryptedTxt;
        }
        /// <summary>
        /// cryptage DES
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string CryptDes(string text)
        {
            //génération carryproto pour le cryptage
            ICryptoTransform cryptor_T = new DESCryptoServiceProvider().CreateEncryptor(this._secretKeyDes, this._secretIvDes);
            //converstion du texte en byte, puis cryptage
            byte[] array = Encoding.UTF8.GetBytes(text);
            string cryptedTxt = string.Empty;
            MemoryStream memoStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoStream, cryptor_T, CryptoStreamMode.Write);
            cryptoStream.Write(array, 0, array.Length);
            cryptoStream.FlushFinalBlock();
            cryptedTxt = System.Convert.ToBase64String(memoStream.ToArray());
            memoStream.Close();
            cryptoStream.Close();
            return cryptedTxt;
        }
        /// <summary>
        /// décryptage AES
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string UncryptAes(string text)
        {
            
            try
            {
                  //génération carryproto pour le décryptage
               
                ICryptoTransform cryptor_T = new AesManaged().CreateDecryptor(_secretKeyAes, _secretIvAes);
                // Null or empty input is returned unchanged, before FromBase64String, which would
                // throw on null.
                if (String.IsNullOrEmpty(text))
                {
                    return text;
                }
                byte[] cryptedBytes = Convert.FromBase64String(text);
                //initialisation stream avec la source caryptée
                MemoryStream memoStream = new MemoryStream(cryptedBytes);
                //cryptage décryptage avec transform 
                CryptoStream cryptoStream = new CryptoStream(memoStream, cryptor_T, CryptoStreamMode.Read);
                //il faut un object résultant qui sera la lecture de du crytostream 
                string uncriptedString = "";
              
                using (StreamReader reader = new StreamReader(cryptoStream))
                {
                    uncriptedString = reader.ReadToEnd();
                }
                memoStream.Close();
                cryptoStream.Close();
                return uncriptedString;
            }
            catch (Exception ex)
            {
                
                TWS_Logger.CLogger.Error(ex);              
                // Any failure, such as bad Base64 or a wrong key or padding, logs the error and
                // returns the input as it was.
                return text;
            }

        }
        /// <summary>
        /// décryptage DES
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string UncryptDes(string text)
        {
            try
            {
                //génération carryproto pour le décryptage
                ICryptoTransform cryptor_T = new DESCryptoServiceProvider().CreateDecryptor(_secretKeyDes, _secretIvDes);
                if (String.IsNullOrEmpty(text))
                {
                    return text;
                }
                byte[] cryptedBytes = Convert.FromBase64String(text);
                // Sized to the ciphertext, which is 1 to 8 bytes longer than the plaintext because
                // of padding. The unused tail stays zero.
                byte[] unCryptedBytes = new byte[cryptedBytes.Length];
                //initialisation stream avec la source caryptée
                MemoryStream memoStream = new MemoryStream(cryptedBytes);
                //cryptage décryptage avec transform 
                CryptoStream cryptoStream = new CryptoStream(memoStream, cryptor_T, CryptoStreamMode.Read);
                cryptoStream.Read(unCryptedBytes, 0, unCryptedBytes.Length);
                memoStream.Close();
                cryptoStream.Close();
                string result = Encoding.UTF8.GetString(unCryptedBytes);
                //on construit la chaine en ignorant les caractères 0 ( représentation invisible) 
                string uncriptedString = "";
                // Dropping zero characters strips that unused tail, but it also removes any NUL
                // characters that were in the original text.
                foreach (char c in result)
                {
                    if (c != 0)
                    {
                        uncriptedString += c;
                    }
                }
                return uncriptedString;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
               
                return text;
            }

        }
    }
}
