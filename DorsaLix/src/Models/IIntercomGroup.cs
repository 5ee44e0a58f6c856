namespace DorsaLix
{
    /// <summary>
    /// What the event server reads of an intercom group.
    /// </summary>
    public interface IIntercomGroup
    {
        string Guid { get; }

        string DomainGuid { get; }

        string Name { get; }
    }
}
