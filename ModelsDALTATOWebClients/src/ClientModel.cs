using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.DALTATOWebClients
{
    /// <summary>
    /// The client (table Clients of the client database) with its API list and, when asked for, its
    /// branches. Licence values are kept encrypted as issued.
    /// </summary>
    public class ClientModel
    {
        public int? ClientCode { get; set; }
        public string ClientName { get; set; }
        public string ClientNameAr { get; set; }
        public string EmployeesCountLicense { get; set; }
        public string UsersCountLicense { get; set; }
        public string ConcurrentUsersCountLicense { get; set; }
        public string InventoryBranchCountLicense { get; set; }
        public string InventoryBranchAboveCount { get; set; }
        public string HasWhatsAppService { get; set; }
        public bool LicenseByClient { get; set; }
        public DateTime? LicenseLastCheckDate { get; set; }
        public int SessionExpireNotificationMinutes { get; set; }
        public int ExceededLoginErrorTryAfterMinutes { get; set; }
        public bool TransferToNewHost { get; set; }
        public string NewUrl { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string LoginBackgroundImage { get; set; }
        public int OnlineUsersCount { get; set; }

        /// <summary>
        /// Where the client's licensed API packages are downloaded from (licence database).
        /// </summary>
        public string FtpApiUrl { get; set; }

        public List<BranchModel> Branches { get; set; } = new List<BranchModel>();
        public List<AppModuleClientModel> ClientModuleLicenses { get; set; } = new List<AppModuleClientModel>();
        public List<ClientAPIWithURLModel> Apis { get; set; } = new List<ClientAPIWithURLModel>();

        /// <summary>
        /// The base address of the client's API for this key, or null when the client has none.
        /// </summary>
        public string GetApiByKey(ClientApi key)
        {
            return Apis?.FirstOrDefault(p => p.ApiId == (int)key)?.ApiUrl;
        }
    }
}
