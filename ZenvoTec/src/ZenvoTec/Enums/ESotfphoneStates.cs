/*
 * Softphone state codes: zero for none, the HTTP status values 401, 403, 408 and 503, and one
 * negative media engine failure code.
 */
namespace ZenvoTec.Enums
{
    public enum ESotfphoneStates
    {
        None = 0,

        ERequestUnauthorized = 401,

        ERequestForbidden = 403,

        ERequestTimeout = 408,

        EServiceUnavailable = 503,

        ECoreCreateMediaEngineFailure = -60081,
    }
}
