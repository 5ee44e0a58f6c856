/*
 * Deployment roles: STANDALONE is 0, MASTER 1 and SLAVE 2.
 */
namespace RaldaNo
{
    public enum EUtilisationType
    {
        STANDALONE,
        MASTER,
        SLAVE
    }
}
