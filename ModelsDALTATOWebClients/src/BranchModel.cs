using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;

namespace Models.DALTATOWebClients
{
    /// <summary>
    /// A branch of the client (table Branches of the client database): where its databases are,
    /// its licence counts (kept encrypted as issued), its settings and its data-centre folders.
    /// The connection strings are built from the server and database names plus ConnectionProvider,
    /// the rest of a SqlClient connection string (credentials and options, appSetting
    /// "ConnectionProvider" when not set on the model).
    /// </summary>
    public class BranchModel
    {
        /// <summary>
        /// Root of every branch's data-centre folder (virtual path).
        /// </summary>
        private const string DataCenterRoot = "~/_DC";

        public int? BranchId { get; set; }
        public int? ClientCode { get; set; }
        public int? BranchCode { get; set; }
        public int? BranchGroupCode { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string LogDatabaseName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
        public string DCenterFolderName { get; set; }
        public string BranchLogo { get; set; }
        public string BranchColor { get; set; }
        public string CountryCode { get; set; }
        public int? RoomsCount { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDefault { get; set; }
        public string EmployeesCountLicense { get; set; }
        public string UsersCountLicense { get; set; }
        public string ConcurrentUsersCountLicense { get; set; }
        public string InventoryBranchCountLicense { get; set; }
        public string InventoryBranchCountAboveLicense { get; set; }

        public List<AppModuleClientModel> BranchModuleLicenses { get; set; } = new List<AppModuleClientModel>();
        public List<AppSettingModel> AppSettings { get; set; } = new List<AppSettingModel>();

        public string ConnectionProvider { get; set; }

        public string BranchAppConnection => BuildConnection(ServerName, DatabaseName);
        public string BranchLogConnection => BuildConnection(ServerName, LogDatabaseName);
        public string PayrollAppConnection => BuildConnection(string.IsNullOrEmpty(PayrollServerName) ? ServerName : PayrollServerName, PayrollDataBaseName);

        /// <summary>
        /// The branch's value of a setting, or null when the branch has none.
        /// </summary>
        public string GetAppSettingByKey(ClientKeySetting key)
        {
            return AppSettings?.FirstOrDefault(p => p.AppSettingId == (int)key)?.ValueSetting;
        }

        public string DcRootFolder => DataCenterRoot;
        public string BranchFolder => $"{DataCenterRoot}/{DCenterFolderName}";
        public string TempArchiveFolder => $"{BranchFolder}/TempArchive/";
        public string EmailFilesFolder => $"{BranchFolder}/EmailFiles";
        public string WorkFlowFolder => $"{BranchFolder}/WorkFlow";
        public string LocationLogoFolder => $"{BranchFolder}/LocationLogo/";
        public string EmployeesImageFolder => $"{BranchFolder}/EmployeesImage/";
        public string RecruitmentFolder => $"{BranchFolder}/Recruitment/";
        public string TasksFolder => $"{BranchFolder}/Tasks/";
        public string AdminCommTransactionFolder => $"{BranchFolder}/AdminComm/Transaction";
        public string AdminCommTransactionReplyFolder => $"{BranchFolder}/AdminComm/TransactionReply";
        public string AdminCommEmpTransactionFolder => $"{BranchFolder}/AdminComm/EmpTransaction";
        public string AdminCommDecisionFolder => $"{BranchFolder}/AdminComm/Decision";
        public string CompanyRegulationFolder => $"{BranchFolder}/CompanyRegulation";
        public string ArchiveFolder => $"{BranchFolder}/Archive";
        public string GlFolder => $"{BranchFolder}/GL";
        public string MeetingFolder => $"{BranchFolder}/Meeting";
        public string AppraisalFolder => $"{BranchFolder}/Appraisal";
        public string ReportsArabicFolder => $"{BranchFolder}/Reports/Ar";
        public string ReportsEnglishFolder => $"{BranchFolder}/Reports/En";

        /// <summary>
        /// Application-relative file paths of the "cancelled" stamp printed on cancelled requests.
        /// </summary>
        public string CancelledImageAr => $"_DC/{DCenterFolderName}/Images/CancelledAr.png";
        public string CancelledImageEn => $"_DC/{DCenterFolderName}/Images/CancelledEn.png";

        private string BuildConnection(string serverName, string databaseName)
        {
            var builder = new SqlConnectionStringBuilder(ConnectionProvider ?? ConfigurationManager.AppSettings["ConnectionProvider"] ?? string.Empty)
            {
                DataSource = serverName ?? string.Empty,
                InitialCatalog = databaseName ?? string.Empty
            };
            return builder.ConnectionString;
        }
    }
}
