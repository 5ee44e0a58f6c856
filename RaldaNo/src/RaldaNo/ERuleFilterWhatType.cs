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
        Info,
        // Other spellings used by callers
        Contacts = Person,
        PhoneNumber = Number,

        // Used by callers; values follow the existing ones
        NotUseful = 7,
        ALL_Generic = 8,
        Action_CallBack = 9,
        Contact = 10,
        Numbers = 11,
        ACDplan = 12,
        Action_Routing = 13,
        Action_Transfert = 14,
        Condition_CalledDDI_DDIBlock = 15,
        Condition_Calling_CallingNumber = 16,
        ContactNumber = 17,
        MyUserConfig = 18,
        MyUserGenericConfig = 19,
        Queue = 20,
        StrInclusion = 21,
        Toolkit_ToGSM = 22,
        // Not aliases of Directory/Group: an alias can become what ToString() returns for the original (used as text key)
        PhoneBook = 23,
        ContactsGroup = 24,
        // A contact's "all numbers" row of a rule filter search (DaldaLia CProfiles)
        NumberOrNotKnown = 25,
    }
}
