namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// A profile as the profiles list shows it (CProfileLight, and CProfileAdd for the "add" entry).
    /// The members are those both implementations have and the profiles view model reads.
    /// </summary>
    public interface IProfileLight
    {
        string Guid { get; set; }
        string Name { get; set; }
        bool IsDefault { get; set; }
        bool IsSelected { get; set; }
        bool IsActive { get; set; }
    }
}
