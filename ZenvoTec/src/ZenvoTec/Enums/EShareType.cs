namespace ZenvoTec.Enums
{
    /// <summary>
    /// How a document is shared; its name is what the document's ShareType holds and what the DefaultShareType parameter stores.
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EShareType
    {
        Private,
        Internal,
        Public,
        Custom,
        Together,
    }
}
