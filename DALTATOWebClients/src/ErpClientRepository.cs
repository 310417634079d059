/*
 * Reads and writes the client registry with Dapper. Each method opens its own SqlConnection and
 * runs parameterized statements, mapping columns to model properties by name. The column and SET
 * lists are shared constants, so the SELECTs, inserts and updates stay in step. Statements of one
 * call are not wrapped in a transaction, so a licence loop that fails partway keeps the rows it
 * already wrote.
 */
namespace DALTATOWebClients
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Dapper;
    using Models.DALTATOWebClients;

    /// <summary>
    /// The client registry (the client database, DALTATO.ERP_Client): the client, its API list, its
    /// branches with their settings, and the module licences of both. Licence values are read and
    /// written as stored (encrypted).
    /// </summary>
    public class ErpClientRepository
    {
        #region Queries
        /// <summary>
        /// Used both for the SELECTs and as the column list of the insert in Add. The VALUES list
        /// there must keep this exact order, and a new column needs adding in both places.
        /// </summary>
        private const string ClientColumns =
            "ClientCode, ClientName, ClientNameAr, EmployeesCountLicense, UsersCountLicense, ConcurrentUsersCountLicense, " +
            "InventoryBranchCountLicense, InventoryBranchAboveCount, HasWhatsAppService, LicenseByClient, LicenseLastCheckDate, " +
            "SessionExpireNotificationMinutes, ExceededLoginErrorTryAfterMinutes, TransferToNewHost, NewUrl, ExpirationDate";

        /// <summary>
        /// Used only for SELECTs. AddBranch writes its own column list without BranchId, so a new
        /// column must be added there and to BranchValues as well.
        /// </summary>
        private const string BranchColumns =
            "BranchId, ClientCode, BranchCode, BranchGroupCode, Name, NameAr, ServerName, DatabaseName, LogDatabaseName, " +
            "PayrollServerName, PayrollDataBaseName, DCenterFolderName, BranchLogo, BranchColor, RoomsCount, IsVisible, IsDefault, " +
            "EmployeesCountLicense, UsersCountLicense, ConcurrentUsersCountLicense, InventoryBranchCountLicense, InventoryBranchCountAboveLicense";

        /// <summary>
        /// Leaves out ClientCode, since Edit uses it as the WHERE key, so an edit can never change
        /// a client's code.
        /// </summary>
        private const string ClientValues =
            "ClientName = @ClientName, ClientNameAr = @ClientNameAr, EmployeesCountLicense = @EmployeesCountLicense, " +
            "UsersCountLicense = @UsersCountLicense, ConcurrentUsersCountLicense = @ConcurrentUsersCountLicense, " +
            "InventoryBranchCountLicense = @InventoryBranchCountLicense, InventoryBranchAboveCount = @InventoryBranchAboveCount, " +
            "HasWhatsAppService = @HasWhatsAppService, LicenseByClient = @LicenseByClient, LicenseLastCheckDate = @LicenseLastCheckDate, " +
            "SessionExpireNotificationMinutes = @SessionExpireNotificationMinutes, ExceededLoginErrorTryAfterMinutes = @ExceededLoginErrorTryAfterMinutes, " +
            "TransferToNewHost = @TransferToNewHost, NewUrl = @NewUrl, ExpirationDate = @ExpirationDate";

        /// <summary>
        /// Leaves out BranchId, which is the key in EditBranch, but includes ClientCode, so an edit
        /// can move a branch to another client.
        /// </summary>
        private const string BranchValues =
            "ClientCode = @ClientCode, BranchCode = @BranchCode, BranchGroupCode = @BranchGroupCode, Name = @Name, NameAr = @NameAr, " +
            "ServerName = @ServerName, DatabaseName = @DatabaseName, LogDatabaseName = @LogDatabaseName, PayrollServerName = @PayrollServerName, " +
            "PayrollDataBaseName = @PayrollDataBaseName, DCenterFolderName = @DCenterFolderName, BranchLogo = @BranchLogo, BranchColor = @BranchColor, " +
            "RoomsCount = @RoomsCount, IsVisible = @IsVisible, IsDefault = @IsDefault, EmployeesCountLicense = @EmployeesCountLicense, " +
            "UsersCountLicense = @UsersCountLicense, ConcurrentUsersCountLicense = @ConcurrentUsersCountLicense, " +
            "InventoryBranchCountLicense = @InventoryBranchCountLicense, InventoryBranchCountAboveLicense = @InventoryBranchCountAboveLicense";
        #endregion

        private readonly string _connectionString;

        public ErpClientRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        #region Client
        /// <summary>
        /// The client with its API list, and with its visible branches when withBranches is set. A
        /// code that names no client gives an empty model (ClientCode null).
        /// </summary>
        public ClientModel GetClientByCode(string clientCode, bool withBranches = false)
        {
            // A code that is not a number returns the empty model without touching the database,
            // unlike UpdateAppModulesLicenses and GetBranchListByClientCode, which throw on it.
            if (!int.TryParse(clientCode, out var code))
            {
                return new ClientModel();
            }

            using IDbConnection cnn = new SqlConnection(_connectionString);
            var client = cnn.Query<ClientModel>($"SELECT {ClientColumns} FROM [dbo].[Clients] WHERE ClientCode = @ClientCode", new { ClientCode = code }).FirstOrDefault();
            if (client == null)
            {
                return new ClientModel();
            }

            // The API list is always loaded on the same open connection; a client with no APIs
            // gets an empty list.
            client.Apis = cnn.Query<ClientAPIWithURLModel>("SELECT ApiId, ApiUrl FROM [dbo].[ClientAPIs] WHERE ClientCode = @ClientCode", new { ClientCode = code }).ToList();
            if (withBranches)
            {
                // Only visible branches are loaded, ordered by BranchId. Without withBranches,
                // Branches is left as the model sets it.
                client.Branches = cnn.Query<BranchModel>($"SELECT {BranchColumns} FROM [dbo].[Branches] WHERE ClientCode = @ClientCode AND IsVisible = 1 ORDER BY BranchId", new { ClientCode = code }).ToList();
            }
            return client;
        }

        public List<ClientModel> GetAllClient()
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Returns only the client rows, without APIs or branches.
            return cnn.Query<ClientModel>($"SELECT {ClientColumns} FROM [dbo].[Clients] ORDER BY ClientCode").ToList();
        }

        /// <summary>
        /// The code a new client gets: one above the highest in use.
        /// </summary>
        public int GetMaxClientCode()
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // ISNULL makes an empty table give 1; if the highest code is 17, the result is 18.
            return cnn.ExecuteScalar<int>("SELECT ISNULL(MAX(ClientCode), 0) + 1 FROM [dbo].[Clients]");
        }

        public int Add(ClientModel model)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // ClientCode comes from the model and is not generated here. Returns the number of
            // rows inserted.
            return cnn.Execute(
                "INSERT INTO [dbo].[Clients] (" + ClientColumns + ") VALUES (@ClientCode, @ClientName, @ClientNameAr, @EmployeesCountLicense, " +
                "@UsersCountLicense, @ConcurrentUsersCountLicense, @InventoryBranchCountLicense, @InventoryBranchAboveCount, @HasWhatsAppService, " +
                "@LicenseByClient, @LicenseLastCheckDate, @SessionExpireNotificationMinutes, @ExceededLoginErrorTryAfterMinutes, @TransferToNewHost, " +
                "@NewUrl, @ExpirationDate)", model);
        }

        public int Edit(ClientModel model)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Returns 0 when no client has the model's ClientCode.
            return cnn.Execute($"UPDATE [dbo].[Clients] SET {ClientValues} WHERE ClientCode = @ClientCode", model);
        }

        public int Delete(int clientCode)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Returns the number of rows deleted, 0 for an unknown code.
            return cnn.Execute("DELETE FROM [dbo].[Clients] WHERE ClientCode = @ClientCode", new { ClientCode = clientCode });
        }

        /// <summary>
        /// Whether the client has an address for this API in its list.
        /// </summary>
        public bool GetClientApisIsExist(int? clientCode, int apiId)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // A row with a null or empty ApiUrl counts as missing. A null clientCode compares
            // false under SQL's null rules, so the result is false.
            return cnn.ExecuteScalar<int>(
                "SELECT COUNT(1) FROM [dbo].[ClientAPIs] WHERE ClientCode = @ClientCode AND ApiId = @ApiId AND ISNULL(ApiUrl, '') <> ''",
                new { ClientCode = clientCode, ApiId = apiId }) > 0;
        }

        /// <summary>
        /// Writes the client's module licences as given: a module the client has is updated, another
        /// is added.
        /// </summary>
        public int UpdateAppModulesLicenses(List<AppModuleClientModel> modules, string clientCode)
        {
            // Throws FormatException on a code that is not a number.
            var code = int.Parse(clientCode);
            using IDbConnection cnn = new SqlConnection(_connectionString);
            var count = 0;
            // A null list writes nothing and returns 0.
            foreach (var module in modules ?? new List<AppModuleClientModel>())
            {
                // The same parameter object serves both the update and the insert, so the two
                // statements write the same values.
                var values = new { module.AppModuleCode, ClientCode = code, module.IsLicensed, module.LicenseNumber };
                var updated = cnn.Execute(
                    "UPDATE [dbo].[AppModuleClient] SET IsLicensed = @IsLicensed, LicenseNumber = @LicenseNumber WHERE ClientCode = @ClientCode AND AppModuleCode = @AppModuleCode",
                    values);
                // An update that matched no row means the client lacks the module, so it is
                // inserted. With one existing module and one new one, the update gives 1 and the
                // insert gives 1, so the total is 2.
                if (updated == 0)
                {
                    updated = cnn.Execute(
                        "INSERT INTO [dbo].[AppModuleClient] (AppModuleCode, ClientCode, IsLicensed, LicenseNumber) VALUES (@AppModuleCode, @ClientCode, @IsLicensed, @LicenseNumber)",
                        values);
                }
                // The sum of rows written across all modules, one per module when each statement
                // succeeds.
                count += updated;
            }
            return count;
        }
        #endregion

        #region Branch
        /// <summary>
        /// The branch with its settings, or null when there is no branch of this id.
        /// </summary>
        public BranchModel GetBranchByCode(int branchId)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // The settings are loaded only when the branch exists; GetAppSettingByBranchCode opens
            // a second connection of its own.
            var branch = cnn.Query<BranchModel>($"SELECT {BranchColumns} FROM [dbo].[Branches] WHERE BranchId = @BranchId", new { BranchId = branchId }).FirstOrDefault();
            if (branch != null)
            {
                branch.AppSettings = GetAppSettingByBranchCode(branchId);
            }
            return branch;
        }

        /// <summary>
        /// The branch of an id that came in encrypted (already decrypted by the caller).
        /// </summary>
        public BranchModel GetBranchByEncryptedCode(int branchId)
        {
            // No decryption happens here; the id must already be plain.
            return GetBranchByCode(branchId);
        }

        public List<BranchModel> GetBranchListByClientCode(string clientCode)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Returns every branch of the client, hidden ones included, unlike the withBranches
            // list of GetClientByCode. A code that is not a number throws.
            return cnn.Query<BranchModel>($"SELECT {BranchColumns} FROM [dbo].[Branches] WHERE ClientCode = @ClientCode ORDER BY BranchId", new { ClientCode = int.Parse(clientCode) }).ToList();
        }

        public int AddBranch(BranchModel model)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // BranchId is not in the column list, so the row's id is not taken from the model.
            return cnn.Execute(
                "INSERT INTO [dbo].[Branches] (ClientCode, BranchCode, BranchGroupCode, Name, NameAr, ServerName, DatabaseName, LogDatabaseName, " +
                "PayrollServerName, PayrollDataBaseName, DCenterFolderName, BranchLogo, BranchColor, RoomsCount, IsVisible, IsDefault, EmployeesCountLicense, " +
                "UsersCountLicense, ConcurrentUsersCountLicense, InventoryBranchCountLicense, InventoryBranchCountAboveLicense) VALUES (@ClientCode, @BranchCode, " +
                "@BranchGroupCode, @Name, @NameAr, @ServerName, @DatabaseName, @LogDatabaseName, @PayrollServerName, @PayrollDataBaseName, @DCenterFolderName, " +
                "@BranchLogo, @BranchColor, @RoomsCount, @IsVisible, @IsDefault, @EmployeesCountLicense, @UsersCountLicense, @ConcurrentUsersCountLicense, " +
                "@InventoryBranchCountLicense, @InventoryBranchCountAboveLicense)", model);
        }

        public int EditBranch(BranchModel model)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Returns 0 when no branch has the model's BranchId.
            return cnn.Execute($"UPDATE [dbo].[Branches] SET {BranchValues} WHERE BranchId = @BranchId", model);
        }

        public int DeleteBranch(int branchId)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Returns the number of rows deleted, 0 for an unknown id.
            return cnn.Execute("DELETE FROM [dbo].[Branches] WHERE BranchId = @BranchId", new { BranchId = branchId });
        }

        /// <summary>
        /// Gives a branch that has no auditing (log) database the one named after its database.
        /// </summary>
        public int UpdateAuditingBranch(int branchId)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // Only a branch whose LogDatabaseName is null or empty changes: DatabaseName "Sales"
            // gives "SalesLog". Otherwise, or for an unknown id, it returns 0.
            return cnn.Execute(
                "UPDATE [dbo].[Branches] SET LogDatabaseName = DatabaseName + 'Log' WHERE BranchId = @BranchId AND ISNULL(LogDatabaseName, '') = ''",
                new { BranchId = branchId });
        }

        /// <summary>
        /// Writes the branch's module licences as given: a module the branch has is updated, another
        /// is added.
        /// </summary>
        public int UpdateBranchAppModulesLicenses(List<AppModuleClientModel> modules, int branchId)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            var count = 0;
            // A null list writes nothing and returns 0.
            foreach (var module in modules ?? new List<AppModuleClientModel>())
            {
                var values = new { module.AppModuleCode, BranchId = branchId, module.IsLicensed, module.LicenseNumber };
                var updated = cnn.Execute(
                    "UPDATE [dbo].[AppModuleBranch] SET IsLicensed = @IsLicensed, LicenseNumber = @LicenseNumber WHERE BranchId = @BranchId AND AppModuleCode = @AppModuleCode",
                    values);
                // Same update-then-insert as the client licences, keyed by branch instead of
                // client.
                if (updated == 0)
                {
                    updated = cnn.Execute(
                        "INSERT INTO [dbo].[AppModuleBranch] (AppModuleCode, BranchId, IsLicensed, LicenseNumber) VALUES (@AppModuleCode, @BranchId, @IsLicensed, @LicenseNumber)",
                        values);
                }
                count += updated;
            }
            return count;
        }
        #endregion

        #region App settings
        /// <summary>
        /// The settings a branch has a value for.
        /// </summary>
        public List<AppSettingModel> GetAppSettingByBranchCode(int branchId)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // The inner join leaves out the settings this branch has no BranchAppSettings row for.
            return cnn.Query<AppSettingModel>(
                "SELECT s.AppSettingId, s.KeySetting, s.KeyHint, b.ValueSetting FROM [dbo].[AppSettings] s " +
                "INNER JOIN [dbo].[BranchAppSettings] b ON b.AppSettingId = s.AppSettingId WHERE b.BranchId = @BranchId",
                new { BranchId = branchId }).ToList();
        }

        public List<AppSettingModel> GetAllAppSetting()
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            // ValueSetting is not selected, so every returned setting keeps the model's default
            // value for it.
            return cnn.Query<AppSettingModel>("SELECT AppSettingId, KeySetting, KeyHint FROM [dbo].[AppSettings] ORDER BY AppSettingId").ToList();
        }
        #endregion
    }
}
