using TWS_Interfaces;

namespace TWS_Context
{
	/// <summary>
	/// The business controllers, each built from the factory on first access and kept. Built one
	/// by one and not all at once, because a controller's constructor may itself read
	/// CContext.Controllers (the dialing plan controller subscribes to Update).
	/// </summary>
	public class CControllers
	{
		private readonly IFactory _factory;

		private IParametersController _parameters;
		private IAdminController _admin;
		private IContactsController _contacts;
		private ITokensController _tokens;
		private IAuthorizationsController _authorizations;
		private IUserController _user;
		private IDialingPlanController _dialingPlan;
		private IUpdateController _update;
		private IMediaFileController _mediaFiles;
		private IContactsListsController _contactsLists;
		private IIndexerController _indexerController;
		private IGroupCollabController _groupCollab;
		private IRulesController _rules;
		private ISecurityController _security;
		private INotificationsController _notifications;
		private IApiKeysController _apiKeys;
		private IActionsController _actions;

		public CControllers(IFactory factory)
		{
			_factory = factory;
		}

		public IParametersController Parameters
		{
			get { return _parameters ?? (_parameters = _factory.BuildParametersController()); }
		}

		public IAdminController Admin
		{
			get { return _admin ?? (_admin = _factory.BuildAdminController()); }
		}

		public IContactsController Contacts
		{
			get { return _contacts ?? (_contacts = _factory.BuildContactsController()); }
		}

		public ITokensController Tokens
		{
			get { return _tokens ?? (_tokens = _factory.BuildTokensController()); }
		}

		public IAuthorizationsController Authorizations
		{
			get { return _authorizations ?? (_authorizations = _factory.BuildAuthorizationsController()); }
		}

		public IUserController User
		{
			get { return _user ?? (_user = _factory.BuildUserController()); }
		}

		public IDialingPlanController DialingPlan
		{
			get { return _dialingPlan ?? (_dialingPlan = _factory.BuildDialingPlanController()); }
		}

		public IUpdateController Update
		{
			get { return _update ?? (_update = _factory.BuildUpdateController()); }
		}

		public IMediaFileController MediaFiles
		{
			get { return _mediaFiles ?? (_mediaFiles = _factory.BuildMediaFileController()); }
		}

		public IContactsListsController ContactsLists
		{
			get { return _contactsLists ?? (_contactsLists = _factory.BuildContactsListsController()); }
		}

		public IIndexerController IndexerController
		{
			get { return _indexerController ?? (_indexerController = _factory.BuildIndexerController()); }
		}

		public IGroupCollabController GroupCollab
		{
			get { return _groupCollab ?? (_groupCollab = _factory.BuildGroupCollabController()); }
		}

		public IRulesController Rules
		{
			get { return _rules ?? (_rules = _factory.BuildRulesController()); }
		}

		public ISecurityController Security
		{
			get { return _security ?? (_security = _factory.BuildSecurityController()); }
		}

		public INotificationsController Notifications
		{
			get { return _notifications ?? (_notifications = _factory.BuildNotificationsController()); }
		}

		public IApiKeysController ApiKeys
		{
			get { return _apiKeys ?? (_apiKeys = _factory.BuildApiKeysController()); }
		}

		public IActionsController Actions
		{
			get { return _actions ?? (_actions = _factory.BuildActionsController()); }
		}
	}
}
