using System;
using System.Configuration;

using TWS_Context;
using TWS_Interfaces;

namespace TWS_Factory
{
	/// <summary>
	/// The IFactory of the server programs: builds each business controller. Init() is the first
	/// call of every program's start (050, 029, 046, 048, 028, 047, 007).
	/// </summary>
	public class CFactory : IFactory
	{
		/// <summary>
		/// Hands the factory to CContext, and the database connection string of the program's
		/// configuration (appSettings "DatabaseConnectionString") when none was set before.
		/// </summary>
		static public void Init()
		{
			if (CContext.DatabaseConnectionString == null)
			{
				CContext.DatabaseConnectionString = ConfigurationManager.AppSettings["DatabaseConnectionString"];
			}

			CContext.Factory = new CFactory();
		}

		public IAdminController BuildAdminController() { return new RenleZo.CAdminController(); }

		public IDialingPlanController BuildDialingPlanController() { return new TeltaTor.CDialingPlanController(); }

		public IParametersController BuildParametersController() { return new TWS_ParametersController.CParametersController(); }

		public IAuthorizationsController BuildAuthorizationsController() { return new TWS_Controller_Authorizations.CAuthorizationsController(); }

		public IUpdateController BuildUpdateController() { return new TWS_UpdateController.CUpdateController(); }

		public ISecurityController BuildSecurityController() { return new TWS_SecurityController.CSecurityController(); }

		public IContactsController BuildContactsController() { return new EvlaNex.CContactsController(); }

		public IGroupCollabController BuildGroupCollabController() { return new TWS_GroupCollabController.CGroupCollabController(); }

		public IRulesController BuildRulesController() { return new TWS_RulesController.CRulesController(); }

		public IMediaFileController BuildMediaFileController() { return new TWS_MediaFileController.CMediaFileController(); }

		public IActionsController BuildActionsController() { return new TWS_ActionsController.CActionsController(); }

		public IContactsListsController BuildContactsListsController() { return new TWS_ContactsListsController.CContactsListsController(); }

		public ITokensController BuildTokensController() { return new TWS_TokensController.CTokensController(); }

		public IUserController BuildUserController() { return new TWS_UserController.CUserController(); }

		public INotificationsController BuildNotificationsController() { return new TWS_NotificationsController.CNotificationsController(); }

		public IApiKeysController BuildApiKeysController() { return new TWS_SecurityController.CApiKeysController(); }

		// No caller reads an AstAdmin or Collaboration controller, and no class implements them.
		public IAstAdminController BuildAstAdminController() { throw new NotSupportedException("No class implements the AstAdmin controller."); }

		public ICollaborationController BuildCollaborationController() { throw new NotSupportedException("No class implements the Collaboration controller."); }

		public IIndexerController BuildIndexerController() { return new TWS_IndexerController.CIndexerController(); }
	}
}
