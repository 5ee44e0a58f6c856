/*
 * Loader contract: Run starts it with an untyped parameter, and Close ends it.
 */
namespace ZenvoTec.Interfaces
{
    public interface ILoader
    {
        void Run(object parameter);

        void Close();
    }
}
