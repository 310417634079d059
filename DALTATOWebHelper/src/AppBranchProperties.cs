using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Web;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;

namespace DALTATOWeb.Helper
{
    /// <summary>
    /// What the current request knows of its user, branch and client: read from the session (the
    /// signed-in user, the branch connections, the branch's settings, labels and menu) and from the
    /// application (the client-registry connection and the module settings). Outside a request, or
    /// before sign-in, each value is null (or false, 0).
    /// </summary>
    public static class AppBranchProperties
    {
        private static HttpContext Context => HttpContext.Current;

        private static object SessionValue(string key) => Context?.Session?[key];

        private static object ApplicationValue(string key) => Context?.Application[key];

        #region Connections
        /// <summary>
        /// The client registry (DALTATO.ERP_Client).
        /// </summary>
        public static string AppConnectionString => Convert.ToString(ApplicationValue("AppConnection"));

        public static string AppServerName => string.IsNullOrEmpty(AppConnectionString) ? string.Empty : new SqlConnectionStringBuilder(AppConnectionString).DataSource;

        public static string AppDatabaseName => string.IsNullOrEmpty(AppConnectionString) ? string.Empty : new SqlConnectionStringBuilder(AppConnectionString).InitialCatalog;

        public static string BranchAppConnection => Convert.ToString(SessionValue("BranchAppConnection"));

        public static string BranchLogConnection => Convert.ToString(SessionValue("BranchLogConnection"));

        public static string PayrollAppConnection => Convert.ToString(SessionValue("PayrollAppConnection"));
        #endregion

        #region User and branch
        public static LoggedUser CurrentUser => SessionValue("LoggedUser") as LoggedUser;

        public static int CurrentUserCode => CurrentUser?.UserCode ?? 0;

        /// <summary>
        /// The job applicant signed in to the recruitment portal.
        /// </summary>
        public static ForeignerLoggedUser CurrentForeignerLoggedUser => SessionValue("ForeignerLoggedUser") as ForeignerLoggedUser;

        public static string Token => CurrentUser?.Token;

        public static bool IsSendMail => CurrentUser?.IsSendMail ?? false;

        public static bool IsGeneralPassword => CurrentUser?.IsGeneralPassword ?? false;

        public static BranchModel SelectedBranch => CurrentUser?.SelectedBranch;

        public static BranchModel CurrentForeignerSelectedBranch => SessionValue("CurrentForeignerSelectedBranch") as BranchModel;

        public static string BranchServerName => SelectedBranch?.ServerName;

        public static string BranchDatabaseName => SelectedBranch?.DatabaseName;

        public static string BranchLogDatabaseName => SelectedBranch?.LogDatabaseName;

        /// <summary>
        /// The branch's country, as its Timezone setting names it.
        /// </summary>
        public static string BranchCountryCode => SelectedBranch?.GetAppSettingByKey(ClientKeySetting.Timezone);

        /// <summary>
        /// The client's WhatsApp licence flag, encrypted as issued.
        /// </summary>
        public static string HasWhatsAppService => CurrentUser?.Client?.HasWhatsAppService;

        /// <summary>
        /// Whether the branch shows dates as Hijri: its DateConfig setting is set to other than "G".
        /// </summary>
        public static bool IsHijri
        {
            get
            {
                var dateConfig = SelectedBranch?.GetAppSettingByKey(ClientKeySetting.DateConfig);
                return !string.IsNullOrEmpty(dateConfig) && !string.Equals(dateConfig, "G", StringComparison.OrdinalIgnoreCase);
            }
        }

        public static bool CheckAuthorization(int privilegeCode)
        {
            return CurrentUser?.UserPrivileges != null && CurrentUser.UserPrivileges.Any(p => p == privilegeCode);
        }
        #endregion

        #region Settings
        public static Languages CurrentLanguage => Thread.CurrentThread.CurrentCulture.Name == "ar" ? Languages.Arabic : Languages.English;

        /// <summary>
        /// The module settings of the branch signed in to last (application state).
        /// </summary>
        public static AppSettings CurrentAppSettings => ApplicationValue("AppSettings") as AppSettings;

        public static string AuditingDataEnabled => (CurrentAppSettings?.AuditingDataEnabled ?? false).ToString();

        public static AlertNotification AlertNotification => SessionValue("AlertNotification") as AlertNotification;

        /// <summary>
        /// The work-flow counts of the signed-in user, loaded at sign-in and kept up to date by the layout.
        /// </summary>
        public static Models.WorkFlow.WorkFlowNotificationModel WorkFlowNotificationList => SessionValue("WorkFlowNotifications") as Models.WorkFlow.WorkFlowNotificationModel;

        public static SystemMenuModel Menu => SessionValue("menu") as SystemMenuModel;

        /// <summary>
        /// The language of the signed-in user (set at sign-in and when the user changes it).
        /// </summary>
        public static SystemLanguageModel CurentSysLanguage => SessionValue("CurentSysLanguage") as SystemLanguageModel;

        public static string AppVersion => Convert.ToString(SessionValue("AppVersion"));

        public static int AppSessionExpireNotificationMinutes => Convert.ToInt32(ApplicationValue("SessionExpireNotificationMinutes"));

        /// <summary>
        /// How users sign in: "ldap", "domain" or (otherwise) by their password here.
        /// </summary>
        public static string AppActiveMode => ConfigurationManager.AppSettings["AppActiveMode"];

        public static string ServerDomainName => ConfigurationManager.AppSettings["ServerDomainName"];

        /// <summary>
        /// The branch's configuration value of a key, or null when the branch has none.
        /// </summary>
        public static ConfigParameterModel GetConfigParameter(string configKey)
        {
            return (SessionValue("AllConfigParameters") as IEnumerable<ConfigParameterModel>)?.FirstOrDefault(p => p.ConfigKey == configKey);
        }

        /// <summary>
        /// The branch's label of a key, or null when it has none.
        /// </summary>
        public static LabelsNameModel GetLabelName(string key)
        {
            return (SessionValue("LabelsName") as IEnumerable<LabelsNameModel>)?.FirstOrDefault(p => p.LabelKey == key);
        }
        #endregion
    }
}
