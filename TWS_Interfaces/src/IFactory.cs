namespace TWS_Interfaces
{
    /// <summary>
    /// This is the public factory of all busines objects available in this dll.
    /// </summary>
    public interface IFactory
    {
        /// <summary>
        /// Creates the controller about administration.
        /// </summary>
        /// <returns>object of contoller</returns>
        IAdminController BuildAdminController();

        /// <summary>
        /// Creates the controller about dialing plans.
        /// </summary>
        /// <returns>object of contoller</returns>
        IDialingPlanController BuildDialingPlanController();

        /// <summary>
        /// Creates the controller about parameter.
        /// </summary>
        /// <returns>object of contoller</returns>
        IParametersController BuildParametersController();

        /// <summary>
        /// Creates the controller about authorizations.
        /// </summary>
        /// <returns>object of contoller</returns>
        IAuthorizationsController BuildAuthorizationsController();

        /// <summary>
        /// Creates the controller about updates.
        /// </summary>
        /// <returns>object of contoller</returns>
        IUpdateController BuildUpdateController();
        
        /// <summary>
        /// Create the controller about security
        /// </summary>
        /// <returns>object of controller</returns>
        ISecurityController BuildSecurityController();

        /// <summary>
        /// Creates the controller about contacts.
        /// </summary>
        /// <returns>object of contoller</returns>
        IContactsController BuildContactsController();

        /// <summary>
        /// Creates the controller about group collab.
        /// </summary>
        /// <returns>object of contoller</returns>
        IGroupCollabController BuildGroupCollabController();

        /// <summary>
        /// Creates the controller about rules.
        /// </summary>
        /// <returns>object of contoller</returns>
        IRulesController BuildRulesController();

        /// <summary>
        /// Creates the controller about media files.
        /// </summary>
        /// <returns>object of contoller</returns>
        IMediaFileController BuildMediaFileController();

        /// <summary>
        /// Creates the controller about actions.
        /// </summary>
        /// <returns>object of contoller</returns>
        IActionsController BuildActionsController();

        /// <summary>
        /// Creates the controller about contacts list.
        /// </summary>
        /// <returns>object of contoller</returns>
        IContactsListsController BuildContactsListsController();

        /// <summary>
        /// Creates the controller about tokens.
        /// </summary>
        /// <returns>object of contoller</returns>
        ITokensController BuildTokensController();

        /// <summary>
        /// Creates the controller about users.
        /// </summary>
        /// <returns>object of contoller</returns>
        IUserController BuildUserController();

        /// <summary>
        /// Creates the controller about notifications.
        /// </summary>
        /// <returns>object of contoller</returns>
        INotificationsController BuildNotificationsController();

        /// <summary>
        /// Creates the controller about ApiKeys.
        /// </summary>
        IApiKeysController BuildApiKeysController();

        /// <summary>
        /// Creates the controller about Ast Admin.
        /// </summary>
        IAstAdminController BuildAstAdminController();

        /// <summary>
        /// Creates the controller about Collaboration.
        /// </summary>
        ICollaborationController BuildCollaborationController();

        /// <summary>
        /// Creates the controller about indexation.
        /// </summary>
        /// <returns>object of controller</returns>
        IIndexerController BuildIndexerController();
    }
}
