using DorsaLix;

namespace TWS_Context
{
	/// <summary>
	/// Save and Delete written on a model object, as the admin controller calls them: DorsaLix
	/// cannot reach CContext.Database, so they are answered here over IDatabase. Only the types
	/// the callers use.
	/// </summary>
	public static class CModelExtensions
	{
		public static CResult<CContact> Save(this CContact contact)
		{
			return CContext.Database.Save(contact);
		}

		public static CResult<CIntercomGroup> Save(this CIntercomGroup intercomGroup)
		{
			return CContext.Database.Save(intercomGroup);
		}

		public static CResult<CBotsGroup> Save(this CBotsGroup botsGroup)
		{
			return CContext.Database.Save(botsGroup);
		}

		public static CResult<CCallbackGroup> Save(this CCallbackGroup callbackGroup)
		{
			return CContext.Database.Save(callbackGroup);
		}

		public static CResult Delete(this CPhoneQueue phoneQueue)
		{
			return CContext.Database.Delete(phoneQueue);
		}
	}
}
