namespace ZenvoTec.Enums
{
    /// <summary>
    /// What happened to a contacts list (CContactsListAction message).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EContactsListAction
    {
        AVAILABILITY,
        positionChanged,
        deleted,
        publicUpdated,
        directory_update,
        updated,
        added,
        groupCollab,
        refresh,
        turnOffPublic,
        UpdateSortList,
        EUpdateMyContactsList,
        EUpdateMyContactsList_ReloadNameContactsAndPictures,
        UpdatePublicList,
        UpdateCallerList,
        UpdateListsSupervised,
        EDeleteMyContactsList,
        ECreateMyContactsList,
        ESubscribePublicContactsList,
        UpdateAfterCreationUpdate,
        DeletingOrLeaving,
        ADDPERSON,
        CHANGE_STATE,
        SORT_BY_LASTNAME,
        CALLLOG_SORT,
        ADD_SORT,
        TypeListSave,
        ContactFavoriteSave,
        ListAffectationSave,
        DisplayContactSave,
        ContactsListSave,
        ListUnaffectationSave,
        UpdateListEnabling,
        ChangePresenceOnConcernedLists,
        Update,
    }
}
