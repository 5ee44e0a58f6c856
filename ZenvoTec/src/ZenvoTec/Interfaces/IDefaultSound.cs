/*
 * Named sound passed to IAudioManager.PlaySound, identified by its string Value.
 */
namespace ZenvoTec.Interfaces
{
    public interface IDefaultSound
    {
        string Value { get; set; }
    }
}
