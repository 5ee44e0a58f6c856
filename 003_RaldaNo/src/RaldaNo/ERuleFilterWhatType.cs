namespace RaldaNo
{
    /// <summary>
    /// What a rule filter targets, numbered from zero.
    /// </summary>
    public enum ERuleFilterWhatType
    {
        Person,
        PeopleList,
        Directory,
        NumOrRegExp,
        Group,
        Number,
        Info
    }
}
