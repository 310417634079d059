/*
 * Collects the web layer's shared helpers on one static class. Most properties pass through to
 * AppBranchProperties or to the current user's selected branch, so their values depend on who is
 * calling and which branch they chose. A large group of lookup builders returns code/label pairs
 * whose labels come from resource classes, so the text follows the current UI culture while the
 * codes stay fixed. Several date lookups switch between the Gregorian and Hijri calendars through
 * IsHijri, and read Hijri strings with the GetHijri helpers. A few members query the database or
 * config on each call, and the two news readers keep their results in MemoryCache.Default, one of
 * them loading on a background thread.
 */
using BLL.Common;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Appraisal.Resources;
using Models.Archive.Resources;
using Models.Attendance.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Budget.Resources;
using Models.Common;
using Models.Common.Resources;
using Models.Dashboard.Resources;
using Models.NotificationService.Resources;
using Models.Personal.Resources;
using Models.Recruitment.Resources;
using Models.DALTATOWebClients;
using Models.Training.Resources;
using Models.WorkFlow;
using Models.WorkFlow.AcademicResources;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;

namespace ERPWeb.Helper
{
    /// <summary>
    /// Static facade used by views and controllers. Most members forward to AppBranchProperties or
    /// the current user's selected branch. The rest return fixed values or lookups, and each lookup
    /// call builds a new list or array, so callers may modify what they get.
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// A single static field shared by every request and user of the application.
        /// </summary>
        public static IList<RequestTypeListModel> SmartRequestTypeModels;
        /// <summary>
        /// Builds a repository and queries the menus on every read, with no caching. It needs the
        /// current user to be set.
        /// </summary>
        public static List<SystemMenuModel> UserMenu
        {
            get
            {
                // Menus are selected by the current user's UserCode, through a repository built
                // from the branch connection and the current language. Two users in the same
                // branch, or one user in two languages, can therefore get different lists.
                return new SecurityRepository(AppBranchProperties.BranchAppConnection, AppBranchProperties.CurrentLanguage).GetSystemMenusForBoard(CurrentUser.UserCode);
            }
        }

        public static ConfigParameterModel GetConfigParameter(string configKey)
        {
            // Config reads in this class all go through this method: NumberOfDecimals, GetYears,
            // GetYearForWorkBySeason, GetCalculationNumber and the offline branch of
            // GetEmailSettings. Each of those callers reads ConfigValue straight off the returned
            // object, so they depend on it being non-null for every key they ask for.
            return AppBranchProperties.GetConfigParameter(configKey);
        }
        /// <summary>
        /// Read from config on each access. A null value converts to 0, and a non-numeric one
        /// throws FormatException.
        /// </summary>
        public static int NumberOfDecimals
        {
            get
            {
                // Example: a ConfigValue of "3" gives 3. A value such as "2.5" is not an integer
                // string, and Convert.ToInt32 rejects it with FormatException rather than
                // rounding.
                return Convert.ToInt32(GetConfigParameter("ACC_NumberOfDecimals").ConfigValue);
            }
        }
        /// <summary>
        /// Custom numeric format that pads to seven digits: 42 becomes "0000042".
        /// </summary>
        public static String UserCodeStringFormat
        {
            // The format pads on the left but never truncates. A value wider than seven digits
            // prints in full, so 12345678 stays "12345678".
            get { return "0000000"; }
        }

        public static string WorkFlowModuel { get { return "WorkFlow"; } }
        /// <summary>
        /// Unlike LoginUrl, this route has neither a leading slash nor "~/", so it is relative to
        /// whatever base it is combined with.
        /// </summary>
        public static string UnAuthorized { get { return "Security/UnAuthorized"; } }

        public static bool CheckAuthorization(int privilegeCode)
        {
            // Privilege codes are plain ints. GetBudgetDashboardCompareType also works with
            // privilege numbers, but it filters CurrentUser.UserPrivileges directly rather than
            // calling this check.
            return AppBranchProperties.CheckAuthorization(privilegeCode);
        }
        public static LabelsNameModel GetLabelName(string key)
        {
            // The key is passed on unchanged, so any rules on case or missing keys belong to the
            // AppBranchProperties lookup.
            return AppBranchProperties.GetLabelName(key);
        }

        /// <summary>
        /// Returns 1 for right-to-left and 2 otherwise. When LanguageCode is 2 the second direction
        /// is used, and a blank SecondDirection counts as "rtl". Comparisons ignore case.
        /// </summary>
        public static int SecondLangDirection
        {
            get
            {
                // The language object is read once into a local, so the code test and the
                // direction test both use the same instance.
                var curentSysLanguage = AppBranchProperties.CurentSysLanguage;
                if (curentSysLanguage.LanguageCode == 2)
                {
                    // Example: LanguageCode 2 with SecondDirection "LTR" gives 2, and with a null
                    // SecondDirection gives 1. Any other LanguageCode with Direction "RTL" gives
                    // 1. In that else branch a blank Direction is not defaulted, so a null
                    // Direction gives 2.
                    return string.Equals(string.IsNullOrWhiteSpace(curentSysLanguage.SecondDirection) ? "rtl" : curentSysLanguage.SecondDirection, "rtl", StringComparison.OrdinalIgnoreCase) ? 1 : 2;
                }
                else
                    return string.Equals(curentSysLanguage.Direction, "rtl", StringComparison.OrdinalIgnoreCase) ? 1 : 2;
            }
        }
        /// <summary>
        /// Returns the raw LanguageCode. SecondLangDirection switches on the value 2 of this same
        /// code, so the number decides both the id and the direction rule.
        /// </summary>
        public static int CurentSysLanguageId { get { return AppBranchProperties.CurentSysLanguage.LanguageCode; } }

        /// <summary>
        /// A missing ClientCode setting gives null. Convert.ToString passes a null string through.
        /// </summary>
        public static String ClientCode
        {
            get
            {
                return Convert.ToString(ConfigurationManager.AppSettings["ClientCode"]);
            }
        }
        /// <summary>
        /// The leading "~/" is resolved against the application root by ASP.NET helpers, so the
        /// login route follows whatever virtual directory the site runs under.
        /// </summary>
        public static String LoginUrl { get { return "~/login/"; } }
        public static String BasicDbConnection
        {
            get
            {
                // Built again on each access from fixed arguments, with null as the first one.
                // None of the arguments depend on the current branch or user, so every branch gets
                // the same basic-data connection. GetActiveDALTATONews reads it on the request
                // thread before starting its worker.
                return SharedKernel.ConnectionStringData.GetConnectionString(null, "tcp:sqlserver.example,1433", "DALTATOBasicData");
            }
        }
        public static String ExceptionsLoggingDataUrl
        {
            get
            {
                // Returns the raw setting, so a missing key gives null. ClientCode goes through
                // Convert.ToString, but the result is the same for a string setting.
                return ConfigurationManager.AppSettings["ExceptionsLoggingDataUrl"];
            }
        }
        public static String ExceptionsLoggingDataEndPoint
        {
            get
            {
                // Read separately from ExceptionsLoggingDataUrl. Nothing here joins or checks the
                // two, so each caller sees exactly what its setting holds.
                return ConfigurationManager.AppSettings["ExceptionsLoggingDataEndPoint"];
            }
        }

        /// <summary>
        /// Needs a live request. HttpContext.Current is null on background threads, and this then
        /// throws NullReferenceException.
        /// </summary>
        public static String ApplicationPath
        {
            get
            {
                return HttpContext.Current.Server.MapPath("~/");
            }
        }

        /// <summary>
        /// MapPath("~/") already ends in a separator, so the result has mixed separators. Windows
        /// path APIs accept them.
        /// </summary>
        public static String SqlScriptFolderPath
        {
            get
            {
                // Example: with ApplicationPath "C:\site\" the result is
                // "C:\site\/DBScript/script/".
                return ApplicationPath + "/DBScript/script/";
            }
        }


        /// <summary>
        /// Every member that uses SelectedBranch, UserCode, GroupCode or UserPrivileges reaches
        /// them through this property. All of them therefore see whatever
        /// AppBranchProperties.CurrentUser returns for the current call.
        /// </summary>
        public static LoggedUser CurrentUser { get { return AppBranchProperties.CurrentUser; } }

        public static AlertNotification AlertNotification { get { return AppBranchProperties.AlertNotification; } }
        /// <summary>
        /// This comes from AppBranchProperties, not from SelectedBranch like the branch name and
        /// database properties below.
        /// </summary>
        public static string BranchCountryCode { get { return AppBranchProperties.BranchCountryCode; } }

        /// <summary>
        /// These branch properties throw NullReferenceException when there is no current user or no
        /// selected branch.
        /// </summary>
        public static BranchModel SelectedBranch { get { return CurrentUser.SelectedBranch; } }

        /// <summary>
        /// Goes through CurrentUser.SelectedBranch directly, the same object the SelectedBranch
        /// property returns.
        /// </summary>
        public static string BranchName { get { return CurrentUser.SelectedBranch.Name; } }

        /// <summary>
        /// Both branch names are exposed as they are. Nothing in this class picks one of them by
        /// the current language.
        /// </summary>
        public static string BranchNameAr { get { return CurrentUser.SelectedBranch.NameAr; } }

        /// <summary>
        /// This name is part of the cache keys in GetActiveNews and GetActiveDALTATONews, so each
        /// branch database keeps its own cached news.
        /// </summary>
        public static string BranchDatabaseName { get { return CurrentUser.SelectedBranch.DatabaseName; } }

        public static string BranchServerName { get { return CurrentUser.SelectedBranch.ServerName; } }

        /// <summary>
        /// The payroll server and database come from the same selected branch as the main server
        /// and database. Switching branch changes both pairs together.
        /// </summary>
        public static string PayrollServerName { get { return CurrentUser.SelectedBranch.PayrollServerName; } }

        public static string PayrollDataBaseName { get { return CurrentUser.SelectedBranch.PayrollDataBaseName; } }

        public static ForeignerLoggedUser CurrentForeignerLoggedUser { get { return AppBranchProperties.CurrentForeignerLoggedUser; } }

        /// <summary>
        /// Separate from CurrentUser. The branch properties above never read it, so code serving
        /// this kind of login has to use CurrentForeignerSelectedBranch rather than SelectedBranch.
        /// </summary>
        public static BranchModel CurrentForeignerSelectedBranch { get { return AppBranchProperties.CurrentForeignerSelectedBranch; } }
        /// <summary>
        /// This is the connection given to the repositories in GetEnquiryTransactionNotifications,
        /// GetFieldsDataSource and both news readers. UserMenu reads the same AppBranchProperties
        /// value directly.
        /// </summary>
        public static String BranchAppConnection { get { return AppBranchProperties.BranchAppConnection; } }

        public static String PayrollAppConnection { get { return AppBranchProperties.PayrollAppConnection; } }

        public static String BranchLogConnection { get { return AppBranchProperties.BranchLogConnection; } }

        /// <summary>
        /// GetEmailSettings takes its connection as a parameter and reads none of these properties,
        /// so online mail settings can come from any database the caller names.
        /// </summary>
        public static String AppConnectionString { get { return AppBranchProperties.AppConnectionString; } }
        public static string AppActiveMode { get { return AppBranchProperties.AppActiveMode; } }
        public static string ServerDomainName { get { return AppBranchProperties.ServerDomainName; } }
        public static string AppServerName { get { return AppBranchProperties.AppServerName; } }
        public static string AppDatabaseName { get { return AppBranchProperties.AppDatabaseName; } }
        public static int AppSessionExpireNotificationMinutes { get { return AppBranchProperties.AppSessionExpireNotificationMinutes; } }
        /// <summary>
        /// This language is passed to every repository the class creates, except the
        /// ConfigParameterRepository in GetEmailSettings, which always gets Languages.English.
        /// </summary>
        public static Languages CurrentLanguage { get { return AppBranchProperties.CurrentLanguage; } }
        public static AppSettings CurrentAppSettings { get { return AppBranchProperties.CurrentAppSettings; } }
        public static SystemMenuModel Menu { get { return AppBranchProperties.Menu; } }

        /// <summary>
        /// Only an exact culture name of "ar" counts. A specific culture such as "ar-SA" gives
        /// false.
        /// </summary>
        public static bool IsRtl
        {
            get
            {
                // Reads CurrentCulture, not CurrentUICulture. It is independent of
                // SecondLangDirection, which uses the configured language direction, so the two
                // can disagree for the same request.
                return (Thread.CurrentThread.CurrentCulture.Name == "ar");
            }
        }
        /// <summary>
        /// This flag changes the month names in GetMonths and the year and month arithmetic in
        /// GetYears, GetYearForWorkBySeason, GetNextYearMonths and GetYearMonths.
        /// GetYearsToCurrent, GetNextYears and GetBirthYears stay Gregorian whatever it says.
        /// </summary>
        public static bool IsHijri { get { return AppBranchProperties.IsHijri; } }
        /// <summary>
        /// The Hijri helpers read fixed positions: year at 0-3, month at 5-6, day at 8-9. Example:
        /// "1445-09-12" gives 1445, 9 and 12. A string shorter than these positions throws
        /// ArgumentOutOfRangeException, and non-digits throw FormatException.
        /// </summary>
        public static int GetHijriYear(string hijriDate)
        {
            // The month helpers apply these readers to the output of
            // DateUtilities.ConvertDateToHijri. That conversion therefore has to keep the
            // "yyyy-MM-dd" character layout.
            return Convert.ToInt32(hijriDate.Substring(0, 4));
        }
        public static int GetHijriMonth(string hijriDate)
        {
            // Convert.ToInt32 accepts the leading zero, so "09" reads as 9.
            return Convert.ToInt32(hijriDate.Substring(5, 2));
        }
        public static int GetHijriDay(string hijriDate)
        {
            // Only two characters from position 8 are read. Anything after the day, such as a time
            // part, is ignored.
            return Convert.ToInt32(hijriDate.Substring(8, 2));
        }
        /// <summary>
        /// Only RequestTypeId is filled, from the enum's underlying value. All other fields keep
        /// their defaults.
        /// </summary>
        public static WorkFlowNotificationModel GeHubtWorkFlowNotificationType(RequestType requestType)
        {
            // Example: an enum member whose underlying value is 7 gives RequestTypeId 7. No step
            // checks that the value is a defined member of RequestType.
            var model = new WorkFlowNotificationModel()
            {
                RequestTypeId = (int)requestType,
            };
            return model;
        }
        /// <summary>
        /// Queries the count on every call, for the current user.
        /// </summary>
        public static EnquiryNotificationModel GetEnquiryTransactionNotifications()
        {
            // The repository is built before CurrentUser.UserCode is read as the argument. If no
            // current user is set, reading UserCode throws NullReferenceException, so no count is
            // queried.
            var totalCount = new NotificationRepository(BranchAppConnection, CurrentLanguage).GetEnquiryTransactionNotificationCount(CommonHelper.CurrentUser.UserCode);
            // Only TotalCount is set, and every other field of the model keeps its default value.
            var model = new EnquiryNotificationModel()
            {
                TotalCount = totalCount

            };
            return model;
        }
        /// <summary>
        /// Entries are lower-case with a leading dot. This list and GetArchiveCorpAllowedExtensions
        /// hold the same values, so a change to one belongs in the other.
        /// </summary>
        public static String[] GetAllowedExtensions()
        {
            // The entries are lower-case, so an exact, case-sensitive Contains test on this array
            // rejects ".PDF" or ".Jpg". Callers that compare extensions need to lower-case them
            // first.
            return new String[] { ".tif",".tiff", ".jpg", ".jpeg", ".png", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".msg", ".txt", ".pdf", ".csv", ".rar", ".zip", ".mp3", ".mp4", ".vtt", ".rpt", ".dwg" };
        }
        public static String[] GetAllowedViedoSubTitle()
        {
            // ".vtt" is also accepted by the two general lists, GetAllowedExtensions and
            // GetArchiveCorpAllowedExtensions.
            return new String[] { ".vtt" };
        }
        public static String[] GetAllowedOrientationExtensions()
        {
            // Apart from the two general lists, this is the only list that admits ".mp4".
            return new String[] { ".pdf",".mp4", ".ppt",".pptx" };
        }
        public static String[] GetAllowedExcelExtensions()
        {
            // These are the same two entries as the Excel part of
            // GetImagePdfExcelAllowedExtensions and GetAllowedArchiveExtensions.
            return new String[] { ".xls", ".xlsx" };
        }
        public static String[] GetImagePdfExcelAllowedExtensions()
        {
            // The union of GetAllowedImages, GetPdfAllowedExtensions and
            // GetAllowedExcelExtensions, in that order.
            return new String[] { ".jpg", ".jpeg", ".png", ".pdf", ".xls", ".xlsx" };
        }
        public static String[] GetAllowedImages()
        {
            // The only image types are ".jpg", ".jpeg" and ".png". ".tif" and ".tiff" appear only
            // in the two general lists.
            return new String[] { ".jpg", ".jpeg", ".png" };
        }
        public static String[] GetImagePdfAllowedExtensions()
        {
            // GetAllowedImages with ".pdf" appended.
            return new String[] { ".jpg", ".jpeg", ".png", ".pdf" };
        }
        public static String[] GetPdfAllowedExtensions()
        {
            return new String[] { ".pdf" };
        }

        public static String[] GetAllowedCvExtensions()
        {
            // The same six entries as GetImagePdfAndWordAllowedExtensions, in a different order.
            // Set membership is identical, so either one accepts the same files.
            return new String[] { ".jpg", ".jpeg", ".png", ".doc", ".docx", ".pdf" };
        }
        public static String[] GetAllowedReortExtensions()
        {
            // ".trdx" appears in no other list, while ".rpt" is also in both general lists.
            return new String[] { ".rpt", ".trdx" };
        }
        public static String[] GetAllowedArchiveExtensions()
        {
            // A subset of GetAllowedExtensions. It leaves out the scan, archive, media and
            // subtitle types, and also ".msg", ".csv", ".rpt" and ".dwg".
            return new String[] { ".jpg", ".jpeg", ".png", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".txt", ".pdf" };
        }
        public static String[] GetImagePdfAndWordAllowedExtensions()
        {

            return new String[] { ".jpg", ".jpeg", ".png", ".pdf", ".doc", ".docx" };
        }
        public static String[] GetArchiveCorpAllowedExtensions()
        {
            return new String[] { ".tif",".tiff", ".jpg", ".jpeg", ".png", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".msg", ".txt", ".pdf", ".csv", ".rar", ".zip", ".mp3", ".mp4", ".vtt", ".rpt", ".dwg" };
        }

        /// <summary>
        /// Composite format strings for String.Format with the value at index 0. DoubleFormatGr
        /// turns 1234.5 into "1,234.50", with group and decimal separators taken from the current
        /// culture.
        /// </summary>
        public static string DateTimeFormatGr { get { return "{0:yyyy-MM-dd HH:mm}"; } }
        /// <summary>
        /// Custom date patterns use the calendar of the current culture. Under a culture whose
        /// default calendar is not Gregorian, the year these formats print is in that calendar.
        /// </summary>
        public static string DateFormatGr { get { return "{0:yyyy-MM-dd}"; } }
        public static string DoubleFormatGr { get { return "{0:n2}"; } }
        public static String[] GetAllowedFile()
        {
            // Unlike every other list here, this entry is not lower-case, so a case-sensitive
            // comparison matches only ".Bak" exactly.
            return new String[] { ".Bak" };
        }

        /// <summary>
        /// Page-size choices offered by grids, ascending. The default counts below are separate
        /// values and do not need to appear here.
        /// </summary>
        public static int[] GetGridPageSizes()
        {
            return new int[] { 5, 10, 15, 20, 50, 100, 250, 500, 1000, 2000, 3000, 4000, 5000 };
        }

        public static int GetGridPageCount()
        {
            // Default page size. This value and the 20, 15 and 100 below are all present in
            // GetGridPageSizes, so a grid using them finds its size among the choices.
            return 10;
        }
        public static int GetGridPageCount20()
        {
            return 20;
        }
        public static int GetGridPageCount15()
        {
            return 15;
        }
        public static int GetGridPageCountAC()
        {
            return 100;
        }


        public static int GetGridButtonsCount()
        {
            // Number of pager buttons. It is a separate setting from the page size values above.
            return 5;
        }

        public static string SaveRequestWindow { get { return "saveRequestWindow"; } }

        public static string GridNameWFRequest { get { return "gridContainer"; } }
        public static string GridNameWFSignature { get { return "gridContainerWfSignature"; } }
        public static string GridNameChangeSignature { get { return "gridChangeSignature"; } }
        /// <summary>
        /// 5 MiB: 1024 * 1024 * 5 = 5,242,880 bytes.
        /// </summary>
        public static int GetMaxFileSize { get { return 1024 * 1024 * 5; } }
        #region Fixed Lookups
        /// <summary>
        /// Codes 1/0 pair with lower-case "true"/"false" strings. Callers binding to LookUpCodeStr
        /// depend on that casing.
        /// </summary>
        public static List<LookupModel> GetBooleanTypes()
        {
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookUpCodeStr = "true", LookupName = CommonRes.Yes });
            items.Add(new LookupModel() { LookupCode = 0, LookUpCodeStr = "false", LookupName = CommonRes.No });
            return items;
        }
        public static List<LookupModel> GetDisclaimerDecisionStatus()
        {
            // Codes start at 0, so an int field left at its default already selects the first
            // option, the deferred decision.
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 0, LookupName = WFCommonRes.DeferredToLaterTimeLabel });
            items.Add(new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.NotRelevantToRequestLabel });
            return items;
        }
        public static List<LookupModel> GetRandomPasswordStatus()
        {
            var items = new List<LookupModel>();
            // Codes 0 to 4 are consecutive, and each one appears once.
            items.Add(new LookupModel() { LookupCode = 0, LookupName = SecurityUserRes.RandomPasswordHasNotBeenSentPreviously });
            items.Add(new LookupModel() { LookupCode = 1, LookupName = SecurityUserRes.PasswordNotPreviouslySet });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = SecurityUserRes.PasswordSetForAdmin });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = SecurityUserRes.LoggedInPasswordChanged });
            items.Add(new LookupModel() { LookupCode = 4, LookupName = SecurityUserRes.FailedToSendResetEmail });
            return items;
        }

        public static List<LookupModel> GetKillerQuestionStatus()
        {
            // There is no code 0, so an int left at its default matches none of the three options.
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgCompatible });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgInCompatible });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = CommonRes.MsgNotExist });
            return items;
        }
        public static List<LookupModel> GetDurationTypes()
        {
            // Day, hour and minute are codes 1, 2 and 3. GetTimeType uses 1 for minutes and 2 for
            // hours, so a stored code means different units in the two lists.
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgDay });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgHour });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = CommonRes.MsgMinute });
            return items;
        }

        public static List<LookupModel> GetEvaluationStageTypes()
        {
            // Code 4 adds the killer-question stage. Codes 1 to 3 carry the same labels as
            // GetStagesApplyForJobTypes.
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = DashboardRes.MsgAcceptedInJobs });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = DashboardRes.MsgRejectedInJobs });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = DashboardRes.MsgNoActionYet });
            items.Add(new LookupModel() { LookupCode = 4, LookupName = DashboardRes.MsgkillerQuestionInJobs });
            return items;
        }

        public static List<LookupModel> GetStagesApplyForJobTypes()
        {
            // This list is GetEvaluationStageTypes without code 4.
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = DashboardRes.MsgAcceptedInJobs });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = DashboardRes.MsgRejectedInJobs });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = DashboardRes.MsgNoActionYet });
            return items;
        }
        public static List<LookupModel> GetCandidateOfferTypes()
        {
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = DashboardRes.MsgHaveOffersInJobs });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = DashboardRes.MsgNotHaveOffersInJobs });
            return items;
        }

        public static List<LookupModel> GetCandidateHireTypes()
        {
            var items = new List<LookupModel>();
            // Code 3 reuses DashboardRes.MsgNoActionYet, which is also code 3 in both stage lists.
            items.Add(new LookupModel() { LookupCode = 1, LookupName = DashboardRes.MsgHiredInJobs });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = DashboardRes.MsgNotHiredInJobs });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = DashboardRes.MsgNoActionYet });
            return items;
        }

        public static List<LookupModel> GetConfidentialityDegrees()
        {
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgNormal });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgConfidential });
            return items;
        }
        public static List<LookupModel> GetAuthorityKinds()
        {
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgCEO });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgAC });
            items.Add(new LookupModel() { LookupCode = 3, LookupName = CommonRes.MsgOther });
            return items;
        }
        /// <summary>
        /// Fixed window centred on 1990: 29 years either side, 59 items in all, 1961..2019
        /// ascending. It does not move with the current date.
        /// </summary>
        public static List<LookupModel> GetBirthYears()
        {
            var items = new List<LookupModel>();
            // Names use the invariant culture, so the years print with Western digits and no group
            // separator, even under an Arabic culture.
            var temp = new LookupModel { LookupCode = 1990, LookupName = 1990.ToString(CultureInfo.InvariantCulture) };
            items.Add(temp);
            var divDateYear = temp.LookupCode;
            // i runs from 1 to 29 and adds two items on each pass, so the count is 1 + 2 * 29 =
            // 59.
            for (var i = 1; i < 30; i++)
            {
                var prevItem = new LookupModel { LookupCode = divDateYear - i, LookupName = (divDateYear - i).ToString(CultureInfo.InvariantCulture) };
                // Earlier years go to the front and later years to the back, so the list stays
                // ascending.
                items.Insert(0, prevItem);

                var nextItem = new LookupModel { LookupCode = divDateYear + i, LookupName = (divDateYear + i).ToString(CultureInfo.InvariantCulture) };
                items.Add(nextItem);
            }
            return items;
        }
        /// <summary>
        /// Ten consecutive years ending at the current year, or at next year in December. Example:
        /// December 2024 gives 2016..2025, ascending unless isDescending is set.
        /// </summary>
        public static List<LookupModel> GetYearsToCurrent(bool isDescending = false)
        {
            var items = new List<LookupModel>();
            var currentYear = DateTime.Now.Year;
            // Because of this shift, the December list and the list for the following January are
            // the same. Both December 2024 and January 2025 give 2016..2025.
            if (DateTime.Now.Month == 12)
            {
                currentYear++;
            }
            var temp = new LookupModel { LookupCode = currentYear, LookupName = currentYear.ToString(CultureInfo.InvariantCulture) };
            items.Add(temp);
            var divDateYear = temp.LookupCode;
            for (var i = 1; i < 10; i++)
            {
                // Each item goes one year further back, so after nine passes the first item is
                // nine years before the end year.
                var prevItem = new LookupModel { LookupCode = divDateYear - i, LookupName = (divDateYear - i).ToString(CultureInfo.InvariantCulture) };
                // Inserting at index 0 keeps the list ascending without a later sort.
                items.Insert(0, prevItem);
            }
            if (!isDescending)
            {
                return items;
            }
            // The descending path sorts into a new list, and the ascending path returns the built
            // list itself. Example: isDescending in June 2024 gives 2024 down to 2015.
            return items.OrderByDescending(x => x.LookupCode).ToList();
        }

        /// <summary>
        /// Lists every year from the SyncYear config value up to and including the current year,
        /// ascending. Example: SyncYear 2019 in June 2024 gives 2019..2024. If SyncYear is later
        /// than the current year the list is empty.
        /// </summary>
        public static List<LookupModel> GetYears()
        {
            var items = new List<LookupModel>();
            var currentYear = DateTime.Now.Year;
            LookupModel obj;
            obj = new LookupModel
            {
                LookupCode = currentYear,
                LookupName = currentYear.ToString(CultureInfo.InvariantCulture)
            };
            var currentHYearDate = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            // With Hijri enabled the upper bound becomes the Hijri year taken from today's UTC
            // date. The December check below still uses the local Gregorian month.
            if (IsHijri)
            {
                // The first four characters of the converted string are the Hijri year, the same
                // layout GetHijriYear reads. Example: "1445-11-20" makes the upper bound 1445.
                // SyncYear is then compared against a Hijri year, so a Gregorian SyncYear such as
                // 2019 is above 1445 and the list comes out empty.
                currentYear = Convert.ToInt32(currentHYearDate.Substring(0, 4));
            }
            // In December the next year is already offered, so in December 2024 the range ends at
            // 2025.
            if (DateTime.Now.Month == 12)
            {
                currentYear++;
            }
            // A null ConfigValue converts to 0, which would start the range at year 0. A
            // non-numeric value throws FormatException.
            for (var i = Convert.ToInt32(GetConfigParameter("SyncYear").ConfigValue); i <= currentYear; i++)
            {
                // LookupCode and LookupName carry the same year, and the name is written with the
                // invariant culture.
                var item = new LookupModel { LookupCode = i, LookupName = i.ToString(CultureInfo.InvariantCulture) };
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Returns countNextYear + 1 years starting at the current year (next year in December).
        /// The default 5 gives 2024..2029 in June 2024. Zero or a negative count leaves only the
        /// starting year.
        /// </summary>
        public static List<LookupModel> GetNextYears(int countNextYear = 5)
        {
            var items = new List<LookupModel>();
            var temp = new LookupModel();
            var currentYear = DateTime.Now.Year;
            if (DateTime.Now.Month == 12)
            {
                currentYear++;
            }
            temp = new LookupModel
            {
                LookupCode = currentYear,
                LookupName = currentYear.ToString(CultureInfo.InvariantCulture)
            };
            items.Add(temp);
            var divDateYear = temp.LookupCode;
            // Example: countNextYear 2 in December 2024 starts at 2025 and gives 2025, 2026 and
            // 2027.
            for (var i = 1; i <= countNextYear; i++)
            {
                var nextItem = new LookupModel { LookupCode = divDateYear + i, LookupName = (divDateYear + i).ToString(CultureInfo.InvariantCulture) };
                items.Add(nextItem);
            }
            return items;
        }
        /// <summary>
        /// Same bounds as GetYears, but the current year itself is excluded. Each item is labelled
        /// as a span, so code 2022 reads "2022 - 2023". SyncYear 2020 in June 2024 gives
        /// 2020..2023.
        /// </summary>
        public static List<LookupModel> GetYearForWorkBySeason()
        {
            var items = new List<LookupModel>();
            var currentYear = DateTime.Now.Year;
            var obj = new LookupModel
            {
                LookupCode = currentYear,
                LookupName = currentYear.ToString(CultureInfo.InvariantCulture)
            };
            var currentHYearDate = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            if (IsHijri)
            {
                // This is the same Hijri switch as in GetYears. With it on, the labels become
                // Hijri spans such as "1443 - 1444", and SyncYear has to be a Hijri year to give
                // any items.
                currentYear = Convert.ToInt32(currentHYearDate.Substring(0, 4));
            }
            if (DateTime.Now.Month == 12)
            {
                // The December bump brings the span that starts in the current year into range.
                // December 2024 with SyncYear 2020 gives 2020..2024, and the last item reads "2024
                // - 2025".
                currentYear++;
            }
            // The upper bound is exclusive here, unlike GetYears.
            for (var i = Convert.ToInt32(GetConfigParameter("SyncYear").ConfigValue); i < currentYear; i++)
            {
                var FYNEXTYEAR = i;
                // The label joins i and FYNEXTYEAR + 1, and FYNEXTYEAR is a copy of i. Both
                // numbers are written with the invariant culture.
                var item = new LookupModel { LookupCode = i, LookupName = i.ToString(CultureInfo.InvariantCulture) + " - " + (FYNEXTYEAR + 1).ToString(CultureInfo.InvariantCulture) };
                items.Add(item);
            }
            return items;
        }
        /// <summary>
        /// Returns months 1 through toDate's month, but only when toDate's year is later than
        /// fromDate's. Example: 2023-05-01 to 2024-03-15 gives Jan, Feb, Mar. The years and month
        /// are Hijri when IsHijri is set.
        /// </summary>
        public static List<LookupModel> GetNextYearMonths(DateTime fromDate, DateTime toDate)
        {
            var fYear = fromDate.Year;
            var currMonth = toDate.Month;
            // The Gregorian parts are set first and only overwritten under IsHijri, so both paths
            // leave the same three variables filled.
            var currYear = toDate.Year;
            if (IsHijri)
            {
                // fromDate contributes only its year, and its month plays no part in the result.
                fYear = GetHijriYear(DateUtilities.ConvertDateToHijri(fromDate));
                var currHijDate = DateUtilities.ConvertDateToHijri(toDate);
                currMonth = GetHijriMonth(currHijDate);
                currYear = GetHijriYear(currHijDate);
            }

            // Same year or an earlier year gives an empty list, never null.
            if (currYear == fYear || currYear < fYear)
            {
                return new List<LookupModel>();
            }
            // The size of the year gap is not used. 2020-06-01 to 2024-03-15 also gives only
            // January to March, and a toDate in month 12 gives all twelve months.
            var monthLst = new List<int>();
            for (var i = 1; i <= currMonth; i++)
            {
                monthLst.Add(i);
            }
            // Filtering GetMonths, rather than building items here, keeps the month names in step
            // with IsHijri.
            return GetMonths().Where(m => monthLst.Contains(m.LookupCode)).ToList();
        }

        /// <summary>
        /// Months 1 to fMonth-1 are always included. Then come fMonth to currMonth when both dates
        /// fall in one year, or fMonth to 12 otherwise. Example: 2024-04-10 to 2024-09-01 gives
        /// 1..9, and 2023-04-10 to 2024-02-01 gives all 12. When IsHijri is set, the parts come
        /// from the Hijri forms of both dates.
        /// </summary>
        public static List<LookupModel> GetYearMonths(DateTime fromDate, DateTime toDate)
        {
            var fMonth = fromDate.Month;
            var fYear = fromDate.Year;
            var currMonth = toDate.Month;
            var currYear = toDate.Year;
            if (IsHijri)
            {
                // Each date is converted once, and both its month and year are read from that one
                // string.
                var hijFromDate = DateUtilities.ConvertDateToHijri(fromDate);
                fMonth = GetHijriMonth(hijFromDate);
                fYear = GetHijriYear(hijFromDate);
                var hijcurrDate = DateUtilities.ConvertDateToHijri(toDate);
                currMonth = GetHijriMonth(hijcurrDate);
                currYear = GetHijriYear(hijcurrDate);
            }
            var monthLst = new List<int>();
            // Example: fMonth 4 adds 1, 2 and 3 here, whatever toDate is.
            for (var i = 1; i < fMonth; i++)
            {
                monthLst.Add(i);
            }
            // In the same year with currMonth below fMonth this loop adds nothing, leaving only
            // 1..fMonth-1.
            if (fYear == currYear)
            {
                for (var i = fMonth; i <= currMonth; i++)
                {
                    monthLst.Add(i);
                }
            }
            else
            {
                // When the years differ, this branch always runs to 12 and ignores toDate's month.
                // Together with 1..fMonth-1 the result is all twelve months, even when toDate lies
                // in an earlier year than fromDate.
                for (var i = fMonth; i <= 12; i++)
                {
                    monthLst.Add(i);
                }
            }
            // The filter keeps GetMonths order (1 to 12) and its Hijri or Gregorian names,
            // whatever order monthLst was built in.
            return GetMonths().Where(m => monthLst.Contains(m.LookupCode)).ToList();
        }

        public static List<LookupModel> GetMonths()
        {
            // The codes 1 to 12 are the same in both calendars, and only the labels change. A
            // stored month number keeps its code when IsHijri changes, but it then names a month
            // of the other calendar.
            if (IsHijri)
            {
                return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 1, LookupName = CommonRes.Moharram },
                    new LookupModel() { LookupCode = 2, LookupName = CommonRes.Safar },
                    new LookupModel() { LookupCode = 3, LookupName = CommonRes.Rabialawwal},
                    new LookupModel() { LookupCode = 4, LookupName =CommonRes.RabiAlThani},
                    new LookupModel() { LookupCode = 5, LookupName = CommonRes.JumadaAlAwwal },
                    new LookupModel() { LookupCode = 6, LookupName = CommonRes.JumadaAlThani },
                    new LookupModel() { LookupCode = 7, LookupName = CommonRes.Rajab },
                    new LookupModel() { LookupCode = 8, LookupName = CommonRes.Shaaban },
                    new LookupModel() { LookupCode = 9, LookupName = CommonRes.Ramadan },
                    new LookupModel() { LookupCode = 10, LookupName = CommonRes.Shawwal },
                    new LookupModel() { LookupCode = 11, LookupName = CommonRes.DhualQidah },
                    new LookupModel() { LookupCode = 12, LookupName = CommonRes.DhualHijjah }
                };
            }
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.January },
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.February },
                new LookupModel() { LookupCode = 3, LookupName = CommonRes.March },
                new LookupModel() { LookupCode = 4, LookupName = CommonRes.April },
                new LookupModel() { LookupCode = 5, LookupName = CommonRes.May },
                new LookupModel() { LookupCode = 6, LookupName = CommonRes.June },
                new LookupModel() { LookupCode = 7, LookupName = CommonRes.July },
                new LookupModel() { LookupCode = 8, LookupName = CommonRes.August },
                new LookupModel() { LookupCode = 9, LookupName = CommonRes.September },
                new LookupModel() { LookupCode = 10, LookupName = CommonRes.October },
                new LookupModel() { LookupCode = 11, LookupName = CommonRes.November },
                new LookupModel() { LookupCode = 12, LookupName = CommonRes.December }
            };
        }
        /// <summary>
        /// Hours 0..23. Names use int.ToString under the current culture.
        /// </summary>
        public static List<LookupModel> GetHoursDay()
        {
            var items = new List<LookupModel>();
            for (var i = 0; i < 24; i++)
            {
                // No padding is applied, so hour 5 is named "5", not "05".
                var temp = new LookupModel { LookupCode = i, LookupName = i.ToString() };
                items.Add(temp);
            }
            return items;
        }

        public static List<LookupModel> GetSeasonsYear()
        {
            // Quarters are coded 1 to 4 in calendar order.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.FirstQuarterOfYear },
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.SecondQuarterOfYear },
                new LookupModel() { LookupCode = 3, LookupName =  CommonRes.ThirdQuarterOfYear},
                new LookupModel() { LookupCode = 4, LookupName = CommonRes.FourthQuarterOfYear}
            };
        }

        public static List<LookupModel> GetRequestType()
        {
            // Plain requests are code 0, the default of an int field. Cancellation requests are
            // code 1.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = WFCommonRes.Requests },
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.RequestsCancel }
            };
        }


        public static List<LookupModel> GetLoanDependOnType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.MsgSalaryItems },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.MsgTotalSalary },
                new LookupModel() { LookupCode = 3, LookupName = WFCommonRes.standerNet }
            };
        }
        public static List<LookupModel> GetLoanPercentFromSalaryType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.MsgSalaryMonthly },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.MsgSalaryYearly },
                new LookupModel() { LookupCode = 3, LookupName = WFCommonRes.MsgSalaryMonthsRemainingContract }
            };
        }
        public static List<LookupModel> GetGroupByTypes()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.SectionLabel },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.EmployeeLabel }
            };
        }


        public static List<LookupModel> GetLoanType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.Normal },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.Monthly },
                new LookupModel() { LookupCode = 3, LookupName = WFCommonRes.Annual }
            };
        }
        public static List<LookupModel> GetAnnualMonthly()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.Monthly },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.Annual }
            };
        }

        /// <summary>
        /// Monthly is code 0 in this list but code 1 in GetAnnualMonthly and code 2 in GetLoanType.
        /// The codes are not interchangeable between lists.
        /// </summary>
        public static List<LookupModel> GetPayway()
        {
            // Monthly is code 0 here, so an unset int field means monthly pay.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = WFCommonRes.Monthly },
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.DailyLabel },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.HourlyLabel }
            };
        }
        public static List<LookupModel> GetTimeType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = PolicyRes.Minutes },
                new LookupModel() { LookupCode = 2, LookupName = PolicyRes.Hours }
            };
        }
        public static List<LookupModel> GetApprovalTypes()
        {
            // GetApprovalTypesForRequest keeps codes 1 and 2 with the same labels and drops the
            // pending code 0.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = WFCommonRes.Pending },
                new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.Approve },
                new LookupModel() { LookupCode = 2, LookupName = WFCommonRes.Refuse }
            };
        }
        public static List<LookupModel> GetTransactionKinds()
        {
            // GetRecJobStatus shows the same internal and external labels with codes 1 and 2
            // instead of 0 and 1.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = CommonRes.MsgInternal },
                new LookupModel() { LookupCode = 1, LookupName =CommonRes.MsgExternal}
            };
        }

        public static List<LookupModel> GetPendingOnKinds()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = CommonRes.MsgPendingOnMe },
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgPendingOnOthers }
            };
        }
        public static List<LookupModel> GetDirectionTypes()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = FingerPrintRequestRes.DirectIN },
                new LookupModel() { LookupCode = 1, LookupName = FingerPrintRequestRes.DirectOut }
            };
        }
        public static List<LookupModel> GetGender()
        {
            // Female is 2 here, while GetGenderBasedOnZero codes female as 0. A stored gender code
            // has to be read with the list it was saved from.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.Male },
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.Female }
            };
        }
        public static List<LookupModel> GetRepeatVacationType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName =CommonRes.MsgByYearly},
                new LookupModel() { LookupCode = 2, LookupName =CommonRes.MsgOneTimeInService},
                new LookupModel() { LookupCode = 3, LookupName =CommonRes.MsgTwoTimeInService}
            };
        }
        public static List<LookupModel> GetCalcVacationYearlyFrom()
        {
            // A one-item list, so code 1 is the only choice a caller can offer.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgFromLastVacationDate },
            };
        }
        /// <summary>
        /// LookupNameAr and LookupName share the same resource, so both show the current culture's
        /// text.
        /// </summary>
        public static List<LookupModel> GetLanguage()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupNameAr =CommonRes.MsgArabic ,LookupName = CommonRes.MsgArabic},
                new LookupModel() { LookupCode = 2, LookupNameAr =CommonRes.MsgEnglish,LookupName = CommonRes.MsgEnglish},
                new LookupModel() { LookupCode = 3, LookupNameAr =CommonRes.MsgHindi,LookupName = CommonRes.MsgHindi},
                new LookupModel() { LookupCode = 4, LookupNameAr =CommonRes.MsgUrdu,LookupName = CommonRes.MsgUrdu}
            };
        }
        /// <summary>
        /// LookUpCodeStr here comes from bool.ToString(), so it is "True"/"False", while
        /// GetBooleanTypes uses lower-case "true"/"false". Names carry their code as a prefix, for
        /// example "1 - " followed by the male label.
        /// </summary>
        public static List<LookupModel> GetGenderBasedOnZero()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1,  LookUpCodeStr=true.ToString(), LookupName = 1 + " - " + CommonRes.Male },
                new LookupModel() { LookupCode = 0, LookUpCodeStr=false.ToString(),  LookupName = 0 + " - " + CommonRes.Female }
            };
        }
        public static List<LookupModel> GetInsurableValuesList()
        {
            // The codes are listed 1 then 0, so the list is not in ascending code order.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1,   LookupName = PersonalCommonRes.InsurableB },
                new LookupModel() { LookupCode = 0,  LookupName = PersonalCommonRes.InsurableN }
            };
        }
        public static List<LookupModel> GetParameterTypes()
        {
            // GetCategoryType uses the same first five positions for bool, integer, decimal, text
            // and date from another resource class. At 6 it has dropdown where this list has
            // money, and it adds password at 7.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgTrueOrFalse },
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgIntegerNumber },
                new LookupModel() { LookupCode = 3, LookupName = CommonRes.MsgDecimalNumber },
                new LookupModel() { LookupCode = 4, LookupName = CommonRes.MsgText },
                new LookupModel() { LookupCode = 5, LookupName = CommonRes.MsgDate },
                new LookupModel() { LookupCode = 6, LookupName = CommonRes.MsgMoney }
            };
        }

        /// <summary>
        /// Codes 68 to 81 match GetExpiryNotificationsType item for item, so a change to one list
        /// belongs in the other.
        /// </summary>
        public static List<LookupModel> GetExpiryNotificationsCategories()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 68, LookupName = DashboardRes.MsgExpiredProbationPeriod},
                new LookupModel() {LookupCode = 69, LookupName = DashboardRes.MsgContractExpiration},
                new LookupModel() {LookupCode = 70, LookupName = DashboardRes.MsgIdPersonalExpiration},
                new LookupModel() {LookupCode = 71, LookupName = DashboardRes.MsgMilitaryCertificate},
                new LookupModel() {LookupCode = 72, LookupName = DashboardRes.MsgHealthCard},
                new LookupModel() {LookupCode = 73, LookupName = DashboardRes.MsgDrivingLicense},
                new LookupModel() {LookupCode = 74, LookupName = DashboardRes.MsgMedicalInsurance},
                new LookupModel() {LookupCode = 75, LookupName = DashboardRes.MsgRescueCertificate},
                new LookupModel() {LookupCode = 76, LookupName = DashboardRes.MsgSkillTestCertificate},
                new LookupModel() {LookupCode = 77, LookupName = DashboardRes.MsgMarineCertificate},
                new LookupModel() {LookupCode = 78, LookupName = DashboardRes.MsgCriminalInvestigation},
                new LookupModel() {LookupCode = 79, LookupName = DashboardRes.MsgWorkPermissions},
                new LookupModel() {LookupCode = 80, LookupName = DashboardRes.MsgResidenceExpiration},
                new LookupModel() {LookupCode = 81, LookupName = DashboardRes.MsgRetirement},
            };
        }
        /// <summary>
        /// A subset of the expiry codes (72, 73, 75, 76, 77, 79) with the same labels.
        /// </summary>
        public static List<LookupModel> GetMissedNotificationsCategories()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 72, LookupName = DashboardRes.MsgHealthCard},
                new LookupModel() {LookupCode = 73, LookupName = DashboardRes.MsgDrivingLicense},
                new LookupModel() {LookupCode = 75, LookupName = DashboardRes.MsgRescueCertificate},
                new LookupModel() {LookupCode = 76, LookupName = DashboardRes.MsgSkillTestCertificate},
                new LookupModel() {LookupCode = 77, LookupName = DashboardRes.MsgMarineCertificate},
                new LookupModel() {LookupCode = 79, LookupName = DashboardRes.MsgWorkPermissions},
            };
        }
        public static List<LookupModel> GetDistributionLevels()
        {
            // Location is 1 and sections are 4 here. GetEvaluationGroup numbers the same kinds of
            // level the other way round, with section 1 and location 4.
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName =DashboardRes.Msglocation},
                new LookupModel() {LookupCode = 2, LookupName =DashboardRes.MsgDivisions},
                new LookupModel() {LookupCode = 3, LookupName =DashboardRes.MsgDepartments},
                new LookupModel() {LookupCode = 4, LookupName =DashboardRes.MsgSections}
            };
        }
        public static List<LookupModel> GetEmployeeStatusType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName =DashboardRes.MsgActive},
                new LookupModel() {LookupCode = 2, LookupName =DashboardRes.MsgHired},
                new LookupModel() {LookupCode = 3, LookupName =DashboardRes.MsgResignation}
            };
        }
        public static List<LookupModel> GetEmployeeStatus()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 1, LookupName = WFCommonRes.Active},
                    new LookupModel() {LookupCode = 2, LookupName = WFCommonRes.NotActive}
                };
        }

        public static List<LookupModel> GetEmployeeActiveStatus()
        {
            // Terminated-only is code 0 and is listed last, so the list is not in code order.
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName = WFCommonRes.ActiveOnly},
                new LookupModel() {LookupCode = 2, LookupName = WFCommonRes.TerminatedDuringMonthOnly},
                new LookupModel() {LookupCode = 0, LookupName = WFCommonRes.TerminatedOnly}
            };
        }
        public static List<LookupModel> GetEmployeeType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName =DashboardRes.EmployeeLabel},
                new LookupModel() {LookupCode = 2, LookupName =DashboardRes.ManagerLabel}
            };
        }
        /// <summary>
        /// The list always starts with Saturday. Codes come from DateUtilities.GetDayOfWeek, so the
        /// numbering follows that helper, not DayOfWeek's own values.
        /// </summary>
        public static List<LookupModel> GetDayOfWeekName(bool isShortName)
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Saturday), LookupName = isShortName?CommonRes.DayOfWeekShortNameSaturday:CommonRes.DayOfWeekNameSaturday},
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Sunday), LookupName =isShortName?CommonRes.DayOfWeekShortNameSunday:CommonRes.DayOfWeekNameSunday },
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Monday), LookupName =isShortName?CommonRes.DayOfWeekShortNameMonday:CommonRes.DayOfWeekNameMonday },
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Tuesday), LookupName = isShortName?CommonRes.DayOfWeekShortNameTuesday:CommonRes.DayOfWeekNameTuesday},
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Wednesday), LookupName =isShortName?CommonRes.DayOfWeekShortNameWednesday:CommonRes.DayOfWeekNameWednesday},
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Thursday), LookupName =isShortName?CommonRes.DayOfWeekShortNameThursday:CommonRes.DayOfWeekNameThursday},
                new LookupModel() {LookupCode = DateUtilities.GetDayOfWeek(DayOfWeek.Friday), LookupName = isShortName?CommonRes.DayOfWeekShortNameFriday:CommonRes.DayOfWeekNameFriday}
            };
        }
        public static List<LookupModel> GetScholarshipFor()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName =WFCommonRes.MsgPersonal},
                new LookupModel() {LookupCode = 2, LookupName =WFCommonRes.MsgFamily}
            };
        }

        /// <summary>
        /// Same codes and labels as GetExpiryNotificationsCategories.
        /// </summary>
        public static List<LookupModel> GetExpiryNotificationsType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 68, LookupName = DashboardRes.MsgExpiredProbationPeriod},
                new LookupModel() {LookupCode = 69, LookupName = DashboardRes.MsgContractExpiration},
                new LookupModel() {LookupCode = 70, LookupName = DashboardRes.MsgIdPersonalExpiration},
                new LookupModel() {LookupCode = 71, LookupName = DashboardRes.MsgMilitaryCertificate},
                new LookupModel() {LookupCode = 72, LookupName = DashboardRes.MsgHealthCard},
                new LookupModel() {LookupCode = 73, LookupName = DashboardRes.MsgDrivingLicense},
                new LookupModel() {LookupCode = 74, LookupName = DashboardRes.MsgMedicalInsurance},
                new LookupModel() {LookupCode = 75, LookupName = DashboardRes.MsgRescueCertificate},
                new LookupModel() {LookupCode = 76, LookupName = DashboardRes.MsgSkillTestCertificate},
                new LookupModel() {LookupCode = 77, LookupName = DashboardRes.MsgMarineCertificate},
                new LookupModel() {LookupCode = 78, LookupName = DashboardRes.MsgCriminalInvestigation},
                new LookupModel() {LookupCode = 79, LookupName = DashboardRes.MsgWorkPermissions},
                new LookupModel() {LookupCode = 80, LookupName = DashboardRes.MsgResidenceExpiration},
                new LookupModel() {LookupCode = 81, LookupName = DashboardRes.MsgRetirement},
            };
        }

        /// <summary>
        /// Null, or any code not listed below, gives an empty list. Every listed code gets both
        /// employee-name items, and two groups also get a type-name pair.
        /// </summary>
        public static List<LookupModel> GetSubjectAppendItems(int? templateTypeCode)
        {
            var items = new List<LookupModel>();
            // HasValue is tested first, so the .Value read in the switch cannot throw.
            if (templateTypeCode == null)
            {
                return items;
            }
            switch (templateTypeCode.Value)
            {
                // Template codes between the listed ones, such as 25 to 27, 36, 37, 46 and 59,
                // match no case and give an empty list. In every group that does match, the Arabic
                // employee-name item comes before the English one.
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 60:
                case 61:
                case 62:
                case 63:
                // Codes 272 to 279 fall into the same two-item group as the run from 28 to 63.
                case 272:
                case 273:
                case 274:
                case 275:
                case 276:
                case 277:
                case 278:
                case 279:
                    // The item codes come from SubjectAppendCodes, not from the template code, so
                    // every group shares the same employee-name codes.
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.EmployeeNameAr, LookupName = CommonRes.MsgEmployeeNameAr });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.EmployeeNameEn, LookupName = CommonRes.MsgEmployeeNameEn });
                    break;
                // These codes add the vacation type names after the employee names.
                case 64:
                case 65:
                case 66:
                case 67:
                // Code 280 joins the vacation group, and 271 joins the permission group below. The
                // high codes therefore sit beside the low runs instead of forming groups of their
                // own.
                case 280:
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.EmployeeNameAr, LookupName = CommonRes.MsgEmployeeNameAr });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.EmployeeNameEn, LookupName = CommonRes.MsgEmployeeNameEn });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.VacationTypeNameAr, LookupName = CommonRes.MsgVacationTypeAr });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.VacationTypeNameEn, LookupName = CommonRes.MsgVacationTypeEn });
                    break;
                // These codes add the permission type names after the employee names.
                case 21:
                case 22:
                case 23:
                case 24:
                case 271:
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.EmployeeNameAr, LookupName = CommonRes.MsgEmployeeNameAr });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.EmployeeNameEn, LookupName = CommonRes.MsgEmployeeNameEn });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.PermissionTypeNameAr, LookupName = CommonRes.MsgPermissionTypeAr });
                    items.Add(new LookupModel { LookupCode = (int)SubjectAppendCodes.PermissionTypeNameEn, LookupName = CommonRes.MsgPermissionTypeEn });
                    break;
            }

            return items;
        }



        public static List<LookupModel> GetNotificationSortItems()
        {

            // Code 1 sorts by notification type, and codes 2 and 3 are the two directions of date
            // order.
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName =CommonRes.NotificationTypeLabel},
                new LookupModel() {LookupCode = 2, LookupName =CommonRes.MsgNotificationDateFromOldToNew},
                new LookupModel() {LookupCode = 3, LookupName =CommonRes.MsgNotificationDateFromNewToOld}
            };
        }
        /// <summary>
        /// Items appear in Create, Update, Delete order, which is not code order.
        /// </summary>
        public static List<LookupModel> GetAuditTypes()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 67, LookupName = CommonRes.MsgCreate },
                new LookupModel() { LookupCode =85, LookupName = CommonRes.MsgUpdate },
                new LookupModel() { LookupCode =68, LookupName = CommonRes.MsgDelete }
            };
        }
        public static List<LookupModel> GetTransactionReminderTimer()
        {
            // Labels run before, after, at, so the list order is not the time order of the
            // reminders.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgBeforeTransactionExpiry},
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgAfterTransactionExpiry},
                new LookupModel() { LookupCode = 3, LookupName = CommonRes.MsgAtTransactionExpiry}
            };
        }
        public static List<LookupModel> GetCalculationOfReminderDuration()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgFromTransactionExportDate },
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgFromLastReplyDate}
            };
        }
        /// <summary>
        /// Read from the database on every call, not cached.
        /// </summary>
        public static List<FieldsDataSourceModel> GetFieldsDataSource()
        {
            return new LookupRepository(BranchAppConnection, CurrentLanguage).GetFieldsDataSource();
        }
        public static List<LookupModel> GetReadingStatuses()
        {
            return new List<LookupModel>()
            {
                new LookupModel(){LookupCode = 1, LookupName = CommonRes.MsgReaded},
                new LookupModel(){LookupCode = 0, LookupName = CommonRes.MsgNotReaded}
            };
        }

        public static List<LookupModel> GetExceededDurations()
        {
            return new List<LookupModel>()
            {
                new LookupModel(){LookupCode = 1, LookupName = CommonRes.MsgExceededDuration},
                new LookupModel(){LookupCode = 0, LookupName = CommonRes.MsgNotExceededDuration}
            };
        }
        public static List<LookupModel> GetEmployeeOverTimeRequestType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = OverTimeRequestRes.IsHotelLabel },
                new LookupModel() { LookupCode =2, LookupName = OverTimeRequestRes.IsCasualLabel }
            };
        }

        public static List<LookupModel> GetFoldersSortItems()
        {
            // Odd codes sort ascending and even codes descending, first by folder name (1, 2) and
            // then by modification date (3, 4).
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName =UsersFilesArchiveRes.MsgFolderNameAsc},
                new LookupModel { LookupCode = 2, LookupName =UsersFilesArchiveRes.MsgFolderNameDesc},
                new LookupModel { LookupCode = 3, LookupName =UsersFilesArchiveRes.MsgFolderModificationDateAsc},
                new LookupModel { LookupCode = 4, LookupName =UsersFilesArchiveRes.MsgFolderModificationDateDesc}
            };
        }
        public static List<LookupModel> GetResultStatus()
        {
            // Pending is code 3 and is listed after accepted and rejected.
            return new List<LookupModel>()
            {
                new LookupModel{LookupCode =1 ,LookupName = CandidateApplyingStagesRes.MsgAcceptable },
                new LookupModel{LookupCode = 2, LookupName = CandidateApplyingStagesRes.MsgRejected},
                new LookupModel { LookupCode = 3, LookupName =CandidateApplyingStagesRes.MSGPending }
            };
        }
        /// <summary>
        /// Codes 1 and 2 match GetResultStatus, and 0 is added for not yet evaluated.
        /// </summary>
        public static List<LookupModel> GetEvaluationStatus()
        {
            return new List<LookupModel>()
            {
                new LookupModel{LookupCode =0 ,LookupName = CandidateApplyingStagesRes.MsgNotEvaluated },
                new LookupModel{LookupCode =1 ,LookupName = CandidateApplyingStagesRes.MsgAcceptable },
                new LookupModel{LookupCode = 2, LookupName = CandidateApplyingStagesRes.MsgRejected}
            };
        }
        public static List<LookupModel> GetPeriodStatus()
        {
            // Codes 0 to 3 run from starting the evaluation to finished, in the same order as the
            // labels.
            return new List<LookupModel>()
            {
                new LookupModel{LookupCode =0 ,LookupName = EvaluationTypeRes.MsgStartEvaluation },
                new LookupModel{LookupCode =1 ,LookupName = EvaluationTypeRes.MsgPendingForIncentive },
                new LookupModel{LookupCode =2 ,LookupName = EvaluationTypeRes.MsgFinishedIncentive },
                new LookupModel{LookupCode =3 ,LookupName = EvaluationTypeRes.MsgFinished }
            };
        }
        /// <summary>
        /// Instance method, unlike the rest of the class, so it needs a CommonHelper object.
        /// </summary>
        public List<LookupModel> GetCompetencyTypes()
        {
            // Codes 1 to 5 rise with the rating, from weak to excellent.
            return new List<LookupModel>()
            {
                new LookupModel(){LookupCode = 1, LookupName=WFCommonRes.MsgWeak},
                new LookupModel(){LookupCode = 2, LookupName=WFCommonRes.MsgAcceptable},
                new LookupModel(){LookupCode = 3, LookupName=WFCommonRes.MsgGood},
                new LookupModel(){LookupCode = 4, LookupName=WFCommonRes.MsgVeryGood},
                new LookupModel(){LookupCode = 5, LookupName=WFCommonRes.MsgExcellent},
            };
        }
        /// <summary>
        /// Refuse has code 1 but is appended after code 2, so the list is not in code order. It is
        /// present only when canChangeRefuse is true.
        /// </summary>
        public static List<LookupModel> GetSignatureTurns(bool canChangeRefuse)
        {
            var list = new List<LookupModel>()
            {
                new LookupModel(){LookupCode = 0, LookupName=WFCommonRes.Pending},
                new LookupModel(){LookupCode = 2, LookupName=WFCommonRes.NotPending},
            };
            if (canChangeRefuse)
            {
                list.Add(new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.Refuse });
            }
            return list;
        }
        public static List<LookupModel> GetServiceChargeRatesTypes()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 1, LookupName = DashboardRes.MsgPerForG},
                    new LookupModel() { LookupCode = 2, LookupName = DashboardRes.MsgPerForNG }
                };
        }
        public static List<LookupModel> GetEmployeeSalaryStatisticsTypes()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 1, LookupName = DashboardRes.MsgActiveEmployeesForSalary},
                    new LookupModel() { LookupCode = 2, LookupName = DashboardRes.MsgHiredEmployeesForSalary},
                    new LookupModel() { LookupCode = 3, LookupName = DashboardRes.MsgResignationWithOutAdjustment},
                    new LookupModel() { LookupCode = 4, LookupName = DashboardRes.MsgResignationWithAdjustment}
                };
        }
        public static List<LookupModel> GetReferenceStatus()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 1, LookupName = NewHireRequestRes.MsgGood },
                    new LookupModel() { LookupCode = 2, LookupName = NewHireRequestRes.MsgBad }
                };
        }
        public static List<LookupModel> GetOperator()
        {
            // The operators pair up as positive and negated forms: 1/2 equal, 3/4 one-of and 9/10
            // between. Codes 5 to 8 are the four ordering comparisons.
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 1, LookupName =BudgetItemRes.MsgIsEqual},
                    new LookupModel() {LookupCode = 2, LookupName =BudgetItemRes.MsgIsNotEqual},
                    new LookupModel() {LookupCode = 3, LookupName =BudgetItemRes.MsgIsOneOf},
                    new LookupModel() {LookupCode = 4, LookupName =BudgetItemRes.MsgIsNotOneOf},
                    new LookupModel() {LookupCode = 5, LookupName =BudgetItemRes.MsgIsLessThan},
                    new LookupModel() {LookupCode = 6, LookupName =BudgetItemRes.MsgIsLessThanOrEqual},
                    new LookupModel() {LookupCode = 7, LookupName =BudgetItemRes.MsgIsGreaterThan},
                    new LookupModel() {LookupCode = 8, LookupName =BudgetItemRes.MsgIsGreaterThanOrEqual},
                    new LookupModel() {LookupCode = 9, LookupName =BudgetItemRes.MsgIsBetween},
                    new LookupModel() {LookupCode = 10, LookupName =BudgetItemRes.MsgIsNotBetween}
                };
        }

        /// <summary>
        /// Codes step by 10 (0, 10, 20, 30) and follow the order of the stages.
        /// </summary>
        public static List<LookupModel> GetBudgetItemSaveStatus()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 0, LookupName =BudgetItemRes.MsgBudgetItemTemp},
                    new LookupModel() {LookupCode = 10, LookupName = BudgetItemRes.MsgConfigured},
                    new LookupModel() {LookupCode = 20, LookupName = BudgetItemRes.MsgCalculated},
                    new LookupModel() {LookupCode = 30, LookupName = BudgetItemRes.MsgClosed}
                };
        }
        public static List<LookupModel> GetBudgetItemCalculationMethod()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 1, LookupName = BudgetItemRes.MsgBasedOnSalaryBand},
                    new LookupModel() {LookupCode = 2, LookupName = BudgetItemRes.MsgBasedOnBudgetItems},
                    new LookupModel() {LookupCode = 3, LookupName =BudgetItemRes.MsgFromExcelSheet},
                    new LookupModel() {LookupCode = 4, LookupName = BudgetItemRes.MsgOther},
                };
        }
        public static List<LookupModel> GetBudgetItemCompareType()
        {
            return new List<LookupModel>()
            {
                    new LookupModel() {LookupCode = 1, LookupName = BudgetItemRes.BudgetItemCompareTypeActualCost},
                    new LookupModel() {LookupCode = 2, LookupName = BudgetItemRes.BudgetItemCompareTypeSalaryBand}
            };
        }
        public static List<LookupModel> GetBudgetItemEffectType()
        {
            // Code 1 leaves the value unchanged. By their labels, codes 2 and 5 are amounts and
            // codes 3 and 4 are percentages.
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 1, LookupName =BudgetItemRes.MsgNoChange},
                    new LookupModel() {LookupCode = 2, LookupName =BudgetItemRes.MsgIncreaseFixedAmount},
                    new LookupModel() {LookupCode = 3, LookupName =BudgetItemRes.MsgPercentage},
                    new LookupModel() {LookupCode = 4, LookupName =BudgetItemRes.MsgIncreasePercentage},
                    new LookupModel() {LookupCode = 5, LookupName =BudgetItemRes.MsgFixedAmount}
                };
        }
        public static List<LookupModel> GetBudgetItemCalculationDateType()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 1, LookupName =BudgetItemRes.MsgEndOfContract},
                    new LookupModel() {LookupCode = 2, LookupName =BudgetItemRes.MsgEndOfBudget}
                };
        }
        public static List<LookupModel> GetCostEntryType()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() {LookupCode = 1, LookupName =BudgetActualCostRes.MsgMonthly},
                    new LookupModel() {LookupCode = 2, LookupName =BudgetActualCostRes.MsgDaily}
                };
        }

        public static List<LookupModel> GetExpiryNotificationsSearchType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() {LookupCode = 1, LookupName =DashboardRes.MsgExpired},
                new LookupModel() {LookupCode = 2, LookupName =DashboardRes.MsgMissed}
            };
        }

        /// <summary>
        /// Builds the list from the current user's privileges. Only 12048 and 12049 are kept, each
        /// labelled by its code, in the order they appear in UserPrivileges. A user with neither
        /// gets an empty list, and a repeated privilege gives a repeated item.
        /// </summary>
        public static List<LookupModel> GetBudgetDashboardCompareType()
        {
            // ToList materialises a new list, so later changes to UserPrivileges do not alter the
            // returned items.
            return CurrentUser.UserPrivileges.Where(p => p == 12048
                || p == 12049)
                .Select(p => new LookupModel
                {
                    LookupCode = p,
                    LookupName = p == 12048
                    ? BudgetActualCostRes.BudgetDashboardCompareActualSalary
                    : BudgetActualCostRes.BudgetDashboardCompareStandardSalary
                }).ToList();
        }
        public static List<LookupModel> GetAllowanceType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = CompensationAllowanceTypeRes.Mony},
                new LookupModel() { LookupCode = 1, LookupName = CompensationAllowanceTypeRes.Balance },
                new LookupModel() { LookupCode =2, LookupName = CompensationAllowanceTypeRes.MoneyAndBalance }
            };
        }
        public static List<LookupModel> GetInstallmentTypes()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode =1, LookupName = LoanTypeRes.MsgWithInstallment },
                new LookupModel() { LookupCode =2, LookupName = LoanTypeRes.MsgWithOutInstallment }
            };
        }
        /// <summary>
        /// Code 2 (money and balance) is offered only when workingByMoneyAndBalance is true. Codes
        /// 0 and 1 match GetAllowanceType.
        /// </summary>
        public static List<LookupModel> GetOverTimeAllowanceType(bool workingByMoneyAndBalance)
        {
            // Codes 0 and 1 are always present, so a stored 2 is missing from the list whenever
            // workingByMoneyAndBalance is false.
            var items = new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = CompensationAllowanceTypeRes.Mony},
                new LookupModel() { LookupCode = 1, LookupName =CompensationAllowanceTypeRes.Balance },
            };
            if (workingByMoneyAndBalance)
            {
                items.Add(new LookupModel() { LookupCode = 2, LookupName = CompensationAllowanceTypeRes.MoneyAndBalance });
            }
            return items;
        }
        public static List<LookupModel> GetOvertimeDependOnType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = OverTimeRequestRes.DependOnAttendanceLabel},
                new LookupModel() { LookupCode = 1, LookupName =OverTimeRequestRes.DependOnVacationTimeLabel },
                new LookupModel() { LookupCode =2, LookupName = OverTimeRequestRes.DependOnMissionpermissionLabel }
            };
        }

        /// <summary>
        /// Code 1 here is the mission/permission label, which is code 2 in GetOvertimeDependOnType.
        /// </summary>
        public static List<LookupModel> GetCompensationReqForADayOfRestDependOn()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = OverTimeRequestRes.DependOnAttendanceLabel},
                new LookupModel() { LookupCode =1, LookupName = OverTimeRequestRes.DependOnMissionpermissionLabel }
            };
        }
        public static List<LookupModel> GetWorkingHourExchange()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CompensationAllowanceTypeRes.MsgWorkingHoursMustBeCompleted},
                new LookupModel() { LookupCode =2, LookupName = CompensationAllowanceTypeRes.MsgWorkingHoursMustNotBeCompleted},

                new LookupModel() { LookupCode = 3, LookupName = CompensationAllowanceTypeRes.MsgActualWorkingHours}
            };
        }
        public static List<LookupModel> LoanCategoryType()
        {
            // Uses the same three codes as GetLoanType, with names from LoanTypeRes instead of
            // WFCommonRes.
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = LoanTypeRes.DefaultLoanLabel },
                new LookupModel { LookupCode = 2, LookupName = LoanTypeRes.MonthlyLoanLabel },
                new LookupModel { LookupCode = 3, LookupName =LoanTypeRes.AnnualLoanLabel },
            };
        }
        public static List<LookupModel> GetFinancialPaymentTypeRelated()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = FinancialPaymentTypeRes.FinancialPaymentForEmployees },
                new LookupModel { LookupCode = 2, LookupName = FinancialPaymentTypeRes.FinancialPaymentForHR },
            };
        }
        public static List<LookupModel> GetCostCenterRelated()
        {
            // Code 3 covers both of the other two, by its label.
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = CostCenterRes.RelatedToEmployeeLabel },
                new LookupModel { LookupCode = 2, LookupName =CostCenterRes.RelatedToHRLabel },
                new LookupModel { LookupCode =3, LookupName = CostCenterRes.RelatedToAllLabel },
            };
        }
        public static List<LookupModel> GetAuthorityType()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = AuthorityRes.DepartmentResLabel },
                new LookupModel { LookupCode = 2, LookupName =AuthorityRes.SectionLabel },
            };
        }
        public static List<LookupModel> GetViewInOrganisationChart()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 0, LookupName = OrganizationCategoryRes.FullName },
                new LookupModel { LookupCode = 1, LookupName =OrganizationCategoryRes.Nickname },
            };
        }

        public static List<LookupModel> GetMinStaffEvalType()
        {
            // A percentage is 0 and a count is 1, so an int field left at its default means a
            // percentage.
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 0, LookupName =EvaluationTypeRes.Percentage },
                new LookupModel { LookupCode = 1, LookupName = EvaluationTypeRes.CountLabel },
            };
        }
        public static List<LookupModel> GetCalculatedByType()
        {
            // Daily 1 and hourly 2 match GetPayway, but GetPayway's code 0 (monthly) has no entry
            // here, and code 3 is an amount.
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName =WFCommonRes.DailyLabel },
                new LookupModel { LookupCode = 2, LookupName = WFCommonRes.HourlyLabel },
                new LookupModel { LookupCode = 3, LookupName = WFCommonRes.AmountLabel },
            };
        }
        public static List<LookupModel> GetVacationType()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 0, LookupName = CompensationAllowanceTypeRes.Festivals},
                    new LookupModel() { LookupCode =1, LookupName = CompensationAllowanceTypeRes.Weekend}
                };
        }
        public static List<LookupModel> GetApprovalTypesForRequest()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = WFCommonRes.Approve },
                new LookupModel { LookupCode = 2, LookupName = WFCommonRes.Refuse }
            };
        }
        public static List<LookupModel> GetLawType()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = OvertimeTypeRes.EgyptionLaw },
                new LookupModel { LookupCode = 2, LookupName = OvertimeTypeRes.AnotherLaw }
            };
        }
        public static List<LookupModel> GetMaxRequestCountType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = BonusTypeRes.MsgMonth},
                new LookupModel() { LookupCode = 2, LookupName = BonusTypeRes.MsgYear },
                new LookupModel() { LookupCode =3, LookupName = BonusTypeRes.MsgDurationWork }
            };
        }
        public static List<LookupModel> GetBonusType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = BonusTypeRes.MsgFixed},
                new LookupModel() { LookupCode = 2, LookupName = BonusTypeRes.MsgMaxLimit }
            };
        }
        public static List<LookupModel> GetSectionStatus()
        {
            // Code 2 selects all sections, so it is a filter value rather than a state a single
            // section can have.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = CommonRes.MsgOpenedSection},
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.MsgClosedSection },
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgAllSection }
            };
        }
        public static List<LookupModel> GetPointCategory()
        {
            return new List<LookupModel>
            {
                new LookupModel() { LookupCode = 1, LookupName = AttendancePointSetupRes.PointVacationLabel },
                new LookupModel() { LookupCode = 2, LookupName = AttendancePointSetupRes.PointPenaltyLabel },
                new LookupModel() { LookupCode = 3, LookupName = AttendancePointSetupRes.PointTimePermissionLabel },
                new LookupModel() { LookupCode = 4, LookupName = AttendancePointSetupRes.PointComeLateMinuteLabel },
                new LookupModel() { LookupCode = 5, LookupName = AttendancePointSetupRes.PointShortMinuteLabel },
                new LookupModel() { LookupCode = 6, LookupName = AttendancePointSetupRes.FingerprintEntryLabel },
                new LookupModel() { LookupCode = 7, LookupName = AttendancePointSetupRes.FingerprintExitLabel }
            };
        }
        public static List<LookupModel> GetCategoryType()
        {
            // Compare GetParameterTypes: codes 1 to 5 cover the same five value kinds in the same
            // order.
            return new List<LookupModel>
            {
                new LookupModel() { LookupCode = 1, LookupName = LocationRes.Bool },
                new LookupModel() { LookupCode = 2, LookupName = LocationRes.Integer },
                new LookupModel() { LookupCode = 3, LookupName = LocationRes.Decimal },
                new LookupModel() { LookupCode = 4, LookupName = LocationRes.String },
                new LookupModel() { LookupCode = 5, LookupName = LocationRes.Date },
                new LookupModel() { LookupCode = 6, LookupName = LocationRes.Dropdown },
                new LookupModel() { LookupCode = 7, LookupName = LocationRes.Password }
            };
        }
        public static List<LookupModel> GetDisplayUserNameType()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = RequestTypeRes.FromEmployees },
                new LookupModel { LookupCode = 2, LookupName =  RequestTypeRes.FromUsers }
            };
        }
        public static List<LookupModel> GetBeneficiaryType()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = ScientificActivityRequestRes.NULabel },
                new LookupModel() { LookupCode =2, LookupName = ScientificActivityRequestRes.OtherLabel }
            };
        }
        /// <summary>
        /// Returns 1..N, where N is the ClosingTransactionNumber config value. Example: 3 gives
        /// items 1, 2, 3. Zero, a negative value or a null value (which converts to 0) gives an
        /// empty list.
        /// </summary>
        public static List<LookupModel> GetCalculationNumber()
        {
            var list = new List<LookupModel>();
            var countCount = Convert.ToInt32(CommonHelper.GetConfigParameter("ClosingTransactionNumber").ConfigValue);
            if (countCount > 0)
            {
                for (var i = 1; i <= countCount; i++)
                {
                    // Names use int.ToString under the current culture, unlike the year lists,
                    // which use the invariant culture.
                    var model1 = new LookupModel()
                    {
                        LookupCode = i,
                        LookupName = i.ToString()
                    };
                    list.Add(model1);
                }
            }
            return list;
        }
        public static List<LookupModel> GetAppraisalCategoryNatureType()
        {

            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = AppraisalCategoryRes.DefaultLabel },
                new LookupModel() { LookupCode = 1, LookupName =AppraisalCategoryRes.PonusLabel },
                new LookupModel() { LookupCode = 2, LookupName =AppraisalCategoryRes.IncreaseLabel },
            };
        }
        public static List<LookupModel> GetMappingTable()
        {
            // The codes are not consecutive. They run 1, 2, 5, 6, 7.
            var mappingLst = new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = MappingDataRes.PositionLabel },
                new LookupModel { LookupCode = 2, LookupName =MappingDataRes.SectionLabel },
                new LookupModel { LookupCode = 5, LookupName = MappingDataRes.NationalityLabel },
                new LookupModel { LookupCode = 6, LookupName = MappingDataRes.CitiesLabel },
                new LookupModel { LookupCode =7, LookupName = MappingDataRes.ContractLabel }
            };
            return mappingLst;
        }

        /// <summary>
        /// The names are literal strings, not resources, so they do not change with the UI culture.
        /// Both English and Arabic names are set.
        /// </summary>
        public static List<LookupModel> GetCardLanguage()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode =1, LookupName =  "Arabic",LookupNameAr = "عربى" },
                new LookupModel() { LookupCode =2, LookupName =  "English",LookupNameAr = "إنجليزى" },
                new LookupModel() { LookupCode =3, LookupName =  "Two Language",LookupNameAr = "عربى وإنجليزى" },
            };
        }
        public static List<LookupModel> GetRecJobStatus()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode =1, LookupName = CommonRes.MsgInternal},
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.MsgExternal }
            };
        }

        public static List<LookupModel> GetRepetitionPeriod()
        {
            // Day is code 1, as in GetDurationTypes. Month and year take 2 and 3, where that list
            // has hour and minute.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode =1, LookupName = CommonRes.MsgDay},
                new LookupModel() { LookupCode =2, LookupName = CommonRes.MsgMonth},
                new LookupModel() { LookupCode =3, LookupName = CommonRes.MsgYear}
            };
        }
        public static List<LookupModel> GetRequsetPrint()
        {
            // After-signature is code 1 and before-signature code 2, so code order is the reverse
            // of the signing order the labels describe.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode =1, LookupName = WFCommonRes.LabelAfterSignature},
                new LookupModel() { LookupCode =2, LookupName = WFCommonRes.LableBeforeSignature}
            };
        }
        public static List<LookupModel> GetTransactionEnquiryReplyStatus()
        {
            // Codes 2 and 4 have no entry, so the list runs 0, 1, 3, 5, 6.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode =0, LookupName = TransactionRes.EnquiryPending},
                new LookupModel() { LookupCode =1, LookupName = TransactionRes.PendingLabel},
                new LookupModel() { LookupCode =3, LookupName = TransactionRes.EnquiryCEOApprov},
                new LookupModel() { LookupCode =5, LookupName = TransactionRes.EnquiryPenalty},
                new LookupModel() { LookupCode =6, LookupName = TransactionRes.EnquiryClose}
            };
        }
        /// <summary>
        /// With isOnline set, the mail settings come from config category 1 read through the given
        /// connection. Otherwise they come from GetConfigParameter, and connection is not used.
        /// </summary>
        public static EmailSettings GetEmailSettings(string connection, bool isOnline)
        {
            var emailsettings = new EmailSettings();
            if (isOnline)
            {
                // The repository always gets Languages.English, whatever the current language is.
                var configParamRepo = new ConfigParameterRepository(connection, Languages.English);
                // Single throws InvalidOperationException if a key is missing from the category or
                // appears more than once, so all seven keys must exist exactly once.
                var configs = configParamRepo.GetByCategory(1);
                // Each key is found by its own Single scan over the same category list, so seven
                // keys mean seven passes.
                emailsettings.HostName = configs.Single(p => p.ConfigKey == "MailHost").ConfigValue;
                emailsettings.FromAddress = configs.Single(p => p.ConfigKey == "FromAddress").ConfigValue;
                emailsettings.UserName = configs.Single(p => p.ConfigKey == "MailUserName").ConfigValue;
                emailsettings.Password = configs.Single(p => p.ConfigKey == "MailPassword").ConfigValue;
                // Convert.ToInt32 needs a numeric port. Convert.ToBoolean below accepts only
                // "True"/"False" in any case, and "1" or "yes" throw FormatException.
                emailsettings.PortNumber = Convert.ToInt32(configs.Single(p => p.ConfigKey == "MailPort").ConfigValue);
                emailsettings.DisplayName = configs.Single(p => p.ConfigKey == "MailSenderName").ConfigValue;
                emailsettings.EnableSsl = Convert.ToBoolean(configs.Single(p => p.ConfigKey == "MailIsEnableSSL").ConfigValue);
            }
            else
            {
                // The offline path reads the same seven keys, each through a separate
                // GetConfigParameter call.
                emailsettings.HostName = GetConfigParameter("MailHost").ConfigValue;
                emailsettings.FromAddress = GetConfigParameter("FromAddress").ConfigValue;
                emailsettings.UserName = GetConfigParameter("MailUserName").ConfigValue;
                emailsettings.Password = GetConfigParameter("MailPassword").ConfigValue;
                // A null MailPort converts to 0, and a null MailIsEnableSSL converts to false, as
                // in the online path.
                emailsettings.PortNumber = Convert.ToInt32(GetConfigParameter("MailPort").ConfigValue);
                emailsettings.DisplayName = GetConfigParameter("MailSenderName").ConfigValue;
                emailsettings.EnableSsl = Convert.ToBoolean(GetConfigParameter("MailIsEnableSSL").ConfigValue);
            }
            return emailsettings;
        }
        public static List<LookupModel> GetHiredStatus()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = RecruitJobCandidatesRes.MsgIsRefused },
                new LookupModel() { LookupCode = 1, LookupName = RecruitJobCandidatesRes.MsgIsHired }
            };
        }
        /// <summary>
        /// Items are keyed only by LookUpCodeStr ("ar"/"en"), so LookupCode is 0 for both.
        /// </summary>
        public static List<LookupModel> GetLang()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookUpCodeStr = "ar", LookupName = SecurityUserRes.MsgArLang },
                new LookupModel { LookUpCodeStr = "en", LookupName = SecurityUserRes.MsEnLang }
            };
        }
        public static List<LookupModel> GetEvaluationGroup()
        {
            return new List<LookupModel>()
            {
                new LookupModel { LookupCode = 1, LookupName = CommonRes.MsgSection },
                new LookupModel { LookupCode = 2, LookupName = CommonRes.MsgDepartment },
                new LookupModel { LookupCode = 3, LookupName = CommonRes.MsgDivison },
                new LookupModel { LookupCode = 4, LookupName = CommonRes.MsgLocation }
            };
        }
        public static List<LookupModel> GetNotificationServiceLogSendBy()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = EmployeeNotificationRes.WhatsAppNotification },
                new LookupModel() { LookupCode =2, LookupName = EmployeeNotificationRes.RealTimeNotification }
            };
        }
        public static List<LookupModel> GetBlockEvaluateStatus()
        {
            // Both employee-evaluation status lists use 1 for the positive state and 2 for the
            // negative one.
            return new List<LookupModel>()
            {
                new LookupModel{LookupCode =1 ,LookupName = EmployeeEvaluationRes.MsgBlockEvaluate },
                new LookupModel{LookupCode = 2, LookupName = EmployeeEvaluationRes.MsgNotBlockEvaluate}
            };
        }
        public static List<LookupModel> GetEvaluateStatus()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = EmployeeEvaluationRes.MsgEvaluated },
                new LookupModel() { LookupCode = 2, LookupName = EmployeeEvaluationRes.MsgNotEvaluated }
            };
        }

        public static List<LookupModel> GetStatusCoursePlan()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName =CommonRes.Pending },
                new LookupModel() { LookupCode = 1, LookupName = CommonRes.Published},
                new LookupModel() { LookupCode = 2, LookupName = CommonRes.ClosedLabel }
            };
        }
        public static List<LookupModel> GetIsTrainer()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = CoursePlanRes.InternalTrainerCodeLabel },
                new LookupModel() { LookupCode =2, LookupName = CoursePlanRes.ExternalTrainerCodeLabel }
            };
        }
        public static List<LookupModel> GetRelatedRequest()
        {
            // Code 1 is the all option, while 2 and 3 each narrow the filter to one kind of
            // request.
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 1, LookupName =WFCommonRes.AllLabel},
                    new LookupModel() { LookupCode =2, LookupName =WFCommonRes.RequestWorkingHoursLabel},
                    new LookupModel() { LookupCode =3, LookupName = WFCommonRes.RequestMonthlyEffectsLabel}
                };
        }
        /// <summary>
        /// The sign carries the meaning: 1 for entitlements, -1 for deductions.
        /// </summary>
        public static List<LookupModel> GetBandSystemEffect()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.EntitlementsLabel},
                    new LookupModel() { LookupCode =-1, LookupName = WFCommonRes.DeductionsLabel }
                };
        }
        public static List<LookupModel> GetRepeatLoan()
        {
            // Year is 1 and month 2 here, the reverse of GetMaxRequestCountType, where month is 1
            // and year 2.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = LoanTypeRes.RepeatLoanYearLabel},
                new LookupModel() { LookupCode =2, LookupName = LoanTypeRes.RepeatLoanMonthLabel},
                new LookupModel() { LookupCode =3, LookupName = LoanTypeRes.RepeatLoanServicePeriodLabel }
            };
        }
        public static List<LookupModel> GetDocumented()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = RenewContractRequestRes.LabelDocumented},
                new LookupModel() { LookupCode =0, LookupName = RenewContractRequestRes.LabelUndocumented }
            };
        }

        public static List<LookupModel> GetHealthInsuranceTypeFamily()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName =PersonalCommonRes.labelEmployee},
                new LookupModel() { LookupCode =2, LookupName = PersonalCommonRes.labelSon},
                new LookupModel() { LookupCode =3, LookupName = PersonalCommonRes.labelDaughter},
                new LookupModel() { LookupCode =4, LookupName = PersonalCommonRes.labelWife},
                new LookupModel() { LookupCode =5, LookupName = PersonalCommonRes.labelBrother},
            };
        }
        public static List<LookupModel> GetBalanceCalculateType()
        {
            // Unlimited is code 0, so an int field left at its default selects the unlimited
            // option.
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 0, LookupName = PersonalCommonRes.LabelUnlimited},
                new LookupModel() { LookupCode =1, LookupName = PersonalCommonRes.LabelDefaultAmount},
                new LookupModel() { LookupCode = 2, LookupName = PersonalCommonRes.LabelCalculatedAccordingToSpecifiRules}
            };
        }
        public static List<LookupModel> GetStatus()
        {
            return new List<LookupModel>
            {
                new LookupModel { LookupCode = 1, LookupName = WFCommonRes.Active },
                new LookupModel { LookupCode = 2, LookupName = WFCommonRes.NotActive },
            };
        }
        /// <summary>
        /// No is 2 here, not 0 as in GetBooleanTypes.
        /// </summary>
        public static List<LookupModel> GetBooleanTypesStartWithOne()
        {
            var items = new List<LookupModel>();
            items.Add(new LookupModel() { LookupCode = 1, LookupName = CommonRes.Yes });
            items.Add(new LookupModel() { LookupCode = 2, LookupName = CommonRes.No });
            return items;
        }
        /// <summary>
        /// Same labels as GetDirectionTypes, but the codes are strings in LookUpCodeStr and
        /// LookupCode stays 0.
        /// </summary>
        public static List<LookupModel> GetInOutValue()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookUpCodeStr = "0", LookupName = FingerPrintRequestRes.DirectIN },
                    new LookupModel() { LookUpCodeStr = "1", LookupName = FingerPrintRequestRes.DirectOut }
                };
        }
        /// <summary>
        /// Active is 1 and inactive 0 here. GetEmployeeStatus and GetStatus use 1 and 2.
        /// </summary>
        public static List<LookupModel> GetEmployeeFilterStatus()
        {
            return new List<LookupModel>()
                {
                    new LookupModel() { LookupCode = 0, LookupName = WFCommonRes.NotActive },
                    new LookupModel() { LookupCode = 1, LookupName = WFCommonRes.Active }
                };
        }
        #endregion

        #region From Data Base

        /// <summary>
        /// Returns the active news for the current branch, from MemoryCache.Default when present,
        /// otherwise from the repository, which then fills the cache.
        /// </summary>
        public static List<NewsModel> GetActiveNews()
        {
            // The key holds the branch database name and the language, so users of the branch
            // share one list per language for up to 60 minutes.
            var cacheKey = "News_" + BranchDatabaseName + "_" + CurrentLanguage;

            // MemoryCache.Default is one cache for the whole process. These entries sit beside any
            // other code's entries and are trimmed under the same memory limits.
            var memoryCache = System.Runtime.Caching.MemoryCache.Default;

            // Lookup and Set are separate steps. Concurrent first calls can each query the
            // repository, and the last Set wins.
            var news = memoryCache.Get(cacheKey) as List<NewsModel>;

            // A cached empty list is not null, so an empty result is kept for the full hour rather
            // than being queried again.
            if (news == null)
            {
                // The repository uses the same connection and language the key was built from, so
                // the stored list matches its key.
                var newsRep = new NewsRepository(BranchAppConnection, CurrentLanguage);
                news = newsRep.GetActiveNews();

                // The expiry is absolute, so a news change shows up at most 60 minutes after the
                // entry was stored, however often it is read.
                var cachePolicy = new System.Runtime.Caching.CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(60),
                    Priority = System.Runtime.Caching.CacheItemPriority.Default
                };

                // Set replaces any entry stored under the key in the meantime.
                memoryCache.Set(cacheKey, news, cachePolicy);
            }
            // Callers get the cached instance itself. A change one caller makes to the list is
            // seen by every later caller until the entry expires.
            return news;
        }
        /// <summary>
        /// Returns the cached list or null. On a miss it starts a background load and does not wait
        /// for it.
        /// </summary>
        public static List<NewsModel> GetActiveDALTATONews()
        {
            // The key holds the branch database name, the group code and the language passed to
            // the repository, so each combination keeps its own entry until it expires.
            var cacheKey = "News_" + BranchDatabaseName + "_" + "DALTATOBasicData" + "_" + CurrentUser.GroupCode + "_" + CurrentLanguage;

            var memoryCache = System.Runtime.Caching.MemoryCache.Default;
            // Both news keys start with "News_" and the branch database name, but the extra parts
            // of this key keep it apart from the GetActiveNews key.
            var news = memoryCache.Get(cacheKey) as List<NewsModel>;
            if (news == null)
            {
                // These values are read on the calling thread so the worker uses fixed copies
                // rather than reading the shared properties itself.
                var groupCode = CurrentUser.GroupCode;
                var branchAppCon = BranchAppConnection;
                // BasicDbConnection is built here, once for each cache miss.
                var basicDbCon = BasicDbConnection;
                var lang = CurrentLanguage;
                // The worker never returns data to this call. The caller gets null until the
                // background load stores a list, and every call that finds the key empty starts
                // another thread, so requests made while a load is running start extra loads.
                var t = new Thread((object obj) =>
                {
                    // Any exception in the worker is caught and dropped. Nothing is then stored,
                    // and the next call that finds the key empty starts a new load.
                    try
                    {
                        // The repository gets both connections: the branch connection through its
                        // constructor and the basic-data connection as an argument, together with
                        // the captured group code.
                        var resultTask = new NewsRepository(branchAppCon, lang).GetActiveDaltaToNews(basicDbCon, groupCode);
                        var cachePolicy = new System.Runtime.Caching.CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(120)
                        };
                        // Result blocks the worker thread, not the request, until the repository
                        // task completes. The entry then lives 120 minutes from this moment.
                        memoryCache.Set(cacheKey, resultTask.Result, cachePolicy);
                    }
                    catch (Exception) { }
                })
                { IsBackground = true };
                // IsBackground lets the process shut down without waiting for this thread to
                // finish.
                t.Start();
            }
            return news;
        }
        #endregion
        /// <summary>
        /// Online is 1 and offline is 2. Neither uses 0.
        /// </summary>
        public static List<LookupModel> GetFromOnlineAndOffLine()
        {
            return new List<LookupModel>()
            {
                new LookupModel() { LookupCode = 1, LookupName = RecruitEmployeeRes.OnlineLabel },
                new LookupModel() { LookupCode =2, LookupName = RecruitEmployeeRes.OfflineLabel }
            };
        }

    }
}
