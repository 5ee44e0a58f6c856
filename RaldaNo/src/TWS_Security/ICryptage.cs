/*
 * Contract of three methods, each taking one string and returning a string.
 */
namespace TWS_Security
{
    public interface ICryptage
    {
        string EncrypterChaine(string Chaine);

        string DecrypterChaine(string ChaineCrypte);


        string DecrypterChaineOuPas(string chaineCrypte);
    }
}
