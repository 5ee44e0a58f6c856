/*
 * Finds the first provider whose m_pbxLink.Guid equals guid by a linear scan, returning null when
 * none matches or the array is empty.
 */
namespace Telvirex.TWS.Server {
    public class CGenericProviders {
        
        public static CGenericProvider getGenericProviderByGuid(CGenericProvider[] genericProviders, string guid) {
            for (int i = 0; (i < genericProviders.Length); i = (i + 1)) {
                if ((genericProviders[i].m_pbxLink.Guid == guid)) {
                    return genericProviders[i];
                }
            }
            return null;
        }
    }
}
