// Stand-in for FNCClient11Lib, the COM interop library of the update agent, which this machine
// lacks (and COM activation aborts Mono). It holds only the types and members that
// src/FNCClientUtils.cs calls, as plain interfaces and enums, so that file compiles; nothing here
// has behaviour, and no object of these types can be created here. On a host with the agent, the
// real interop assembly is used instead. Argument names beyond what the calls show are not known.
namespace FNCClient11Lib
{
	public interface USAgent
	{
		string GetNotificationServerURL(string strProductGUID);
		bool IsConnectedToNotificationServer(string strProductGUID);
		NotificationCollection GetNotificationCollection(string strProductGUID);
		bool IsServiceEnabled(string strProductGUID);
		void EnableService(string strProductGUID, bool bEnable);
		void SetNotificationServerURL(string strProductGUID, string strServerURL);
	}

	public interface IUSAgent6
	{
		void Register(string strProductGUID, string strVersion, LanguageCode eLanguage, string strText1, string strText2, bool bFlag, string strText3);
	}

	public interface NotificationCollection
	{
		int Count { get; }

		/// <summary>
		/// 1-based, as COM collections are.
		/// </summary>
		object this[int iIndex] { get; }
	}

	public interface Notification
	{
		string GetProperty(NotificationProperty eProperty);
		void CancelUpdate();
	}

	public interface InstrumentationMgr
	{
		void LogTransaction(string strProductGUID, string strGroup, string strAction, TStage eStage, string strValue);
		void UploadTransactions(string strProductGUID);
	}

	public interface ProfileMgr
	{
		void AddGroup(string strProductGUID, string strGroup);
		void SetValue(string strProductGUID, string strGroup, string strName, string strValue);
		void UploadCollection(string strProductGUID);
	}

	public enum TStage
	{
		TSstart,
		TSinprocess,
		TSend,
		TSunknown,
	}

	public enum LanguageCode
	{
		English,
	}

	public enum NotificationProperty
	{
		NP_ID,
		NP_NEW,
		NP_HIDDEN,
		NP_CATEGORY,
		NP_TYPE,
		NP_SEVERITY,
		NP_START_DATE,
		NP_EXPIRE_DATE,
		NP_SECURITY_SIGNATURE,
		NP_SECURITY_TYPE,
		NP_ELEVATION_REQUIRED,
		NP_TITLE,
		NP_DESCRIPTION,
		NP_PRODUCT_NAME,
		NP_PRODUCT_DISPLAY_NAME,
		NP_PRODUCT_CODE,
		NP_PRODUCT_VERSION,
		NP_DOWNLOAD_URL,
		NP_DOWNLOAD_SIZE,
		NP_DOWNLOAD_TYPE,
		NP_SECONDARY_URL,
		NP_CALLOUT_URL,
		NP_ADDITIONAL_INFO_URL,
		NP_AUTHENTICATION_INFO_URL,
		NP_AUTHENTICATION_NOT_ENTITLED_MSG,
		NP_AUTHENTICATION_QUESTION,
		NP_AUTHENTICATION_REQUIRED,
		NP_BASKET_PRIORITY,
		NP_BASKETABLE,
		NP_COMMAND_LINE,
		NP_CLIENT_ACTION,
		NP_INSTALL_INSTRUCTIONS,
		NP_INSTALL_PACKAGE_TYPE,
		NP_DBVERSION_ID,
		NP_LOCAL_FILENAME,
		NP_TARGETDIR,
	}
}
