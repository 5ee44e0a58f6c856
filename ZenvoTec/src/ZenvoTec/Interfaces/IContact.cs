/*
 * Contract for any object that can hand back its CContact.
 */
using RaldaNo;
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    public interface IContact
    {
        CContact GetContact();
    }
}
