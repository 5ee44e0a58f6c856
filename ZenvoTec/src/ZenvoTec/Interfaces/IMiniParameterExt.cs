/*
 * Wraps a CMiniParameter; the generic variant adds the value typed as T.
 */
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    public interface IMiniParameterExt
    {
        CMiniParameter MiniParameter { get; set; }
    }

    public interface IMiniParameterExt<T> : IMiniParameterExt
    {
        T TypedValue { get; set; }
    }
}
