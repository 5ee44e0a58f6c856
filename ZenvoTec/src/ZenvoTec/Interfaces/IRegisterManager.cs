/*
 * Checks whether the application can start automatically, and sets or removes that start.
 */
namespace ZenvoTec.Interfaces
{
    public interface IRegisterManager
    {
        bool CanAutoStart();

        void SetAutoStart();

        void RemoveAutoStart();
    }
}
