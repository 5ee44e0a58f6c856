/*
 * Declares the API key contract: listing a company's keys, creating one, and checking or
 * decrypting a key given as an encrypted string.
 */
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IApiKeysController
    {
        CResult<CApiKey[]> Get(string guidCompany);

        CApiKey Create(EApiKeyType type, EApiKeyScope scope, string guidCompany, string serverName, string guidCreator = null, string app = null);

		/// <summary>
		/// Takes the key still encrypted, with the server name, company guid and scope the request
		/// asks for.
		/// </summary>
		CApiKey Check(string apiKeyEncryptedString /* encrypted */, string requestedServerName, string requestedGuidCompany, EApiKeyScope requestedScope, string adminGuidUser = null, string app = null, bool count = false);

		CApiKey Decrypt(string apiKeyEncryptedString);
    }
}
