/*
 * Stores company licence records through an Entity Framework context and maps them to and from
 * CompanyModel, encrypting each count and the WhatsApp flag on write and decrypting them on read.
 * Add and Edit save the company first and then append a CompanyTransactionHistory row built from
 * the saved entity, so each history row mirrors the stored values. Per-customer module licences
 * are listed and saved as a set keyed by CustomerCode. GetLicenseScript turns a stored company,
 * its module licences and its branches into a SQL Server script of INSERT or UPDATE statements
 * separated by Go. The repository owns its context and disposes it in Dispose.
 */
using BLL.Base;
using DAL.License;
using Models.Base;
using Models.License;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.License
{
    public class CompanyRepository : BaseRepository, IRepository<CompanyModel, int>
    {
        /// <summary>
        /// Set once Dispose(bool) has run, so the context is disposed at most once.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Created per repository from the connection string and used by every method, so tracked
        /// entities and changes are shared across calls until SaveChanges.
        /// </summary>
        private readonly LicenseEntities _dbContext;
        public CompanyRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            _dbContext = new LicenseEntities(connectionString);
        }
        /// <summary>
        /// The context is released only when disposing is true; _disposed is set either way, so a
        /// later call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            _disposed = true;
        }
        /// <summary>
        /// Disposes the owned context and suppresses finalization.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Company
        /// <summary>
        /// The first ToList loads all rows, so the mapping, which calls Decrypt, runs in memory and
        /// not inside the database query.
        /// </summary>
        public List<CompanyModel> GetAll()
        {
            return _dbContext.Companies.ToList().Select(MappToCompanyModel).ToList();
        }

        /// <summary>
        /// Each count is read back expecting the shape MappToCompany builds before Encrypt,
        /// count-CustomerCode-random, and only the first part is kept; a blank column or any other
        /// part count yields null.
        /// </summary>
        private static CompanyModel MappToCompanyModel(Company company)
        {
            int? employeesCount = null;
            if (!string.IsNullOrWhiteSpace(company.EmployeesCount))
            {
                var decryptedEmployeesCount = company.EmployeesCount.Decrypt();
                var splitedEmployeesCount = decryptedEmployeesCount.Split('-');
                // A negative count such as -5 would be written as -5-12-4821, which splits into
                // four parts, so it reads back as null; a first part that is not a number makes
                // Convert.ToInt32 throw.
                if (splitedEmployeesCount.Length == 3)
                    employeesCount = Convert.ToInt32(splitedEmployeesCount[0]);
            }

            int? usersCount = null;
            if (!string.IsNullOrWhiteSpace(company.UsersCount))
            {
                var decryptedUsersCount = company.UsersCount.Decrypt();
                var splitedUsersCount = decryptedUsersCount.Split('-');
                if (splitedUsersCount.Length == 3)
                    usersCount = Convert.ToInt32(splitedUsersCount[0]);
            }

            int? concurrentUsersCount = null;
            if (!string.IsNullOrWhiteSpace(company.ConcurrentUsersCount))
            {
                var decryptedConcurrentUsersCount = company.ConcurrentUsersCount.Decrypt();
                var splitedConcurrentUsersCount = decryptedConcurrentUsersCount.Split('-');
                if (splitedConcurrentUsersCount.Length == 3)
                    concurrentUsersCount = Convert.ToInt32(splitedConcurrentUsersCount[0]);
            }

            int? permissionUsersCount = null;
            if (!string.IsNullOrWhiteSpace(company.PermissionUsersCount))
            {
                var decryptedPermissionUsersCount = company.PermissionUsersCount.Decrypt();
                var splitedPermissionUsersCount = decryptedPermissionUsersCount.Split('-');
                if (splitedPermissionUsersCount.Length == 3)
                    permissionUsersCount = Convert.ToInt32(splitedPermissionUsersCount[0]);
            }

            int? inventoryBranchCount = null;
            if (!string.IsNullOrWhiteSpace(company.InventoryBranchCount))
            {
                var decryptedinventoryBranchCount = company.InventoryBranchCount.Decrypt();
                var splitedinventoryBranchCount = decryptedinventoryBranchCount.Split('-');
                if (splitedinventoryBranchCount.Length == 3)
                    inventoryBranchCount = Convert.ToInt32(splitedinventoryBranchCount[0]);
            }

            int? inventoryBranchAboveCount = null;
            if (!string.IsNullOrWhiteSpace(company.InventoryBranchAboveCount))
            {
                var decryptedInventoryBranchAbove = company.InventoryBranchAboveCount.Decrypt();
                var splitedInventoryBranchAbove = decryptedInventoryBranchAbove.Split('-');
                if (splitedInventoryBranchAbove.Length == 3)
                    inventoryBranchAboveCount = Convert.ToInt32(splitedInventoryBranchAbove[0]);
            }

            // A blank column reads as false; otherwise the decrypted text must be a value
            // Convert.ToBoolean accepts, such as True or False, or it throws.
            var whatsApp = false;
            if (!string.IsNullOrWhiteSpace(company.HasWhatsAppService))
            {
                var decryptedWhatsApp = company.HasWhatsAppService.Decrypt();
                whatsApp = Convert.ToBoolean(decryptedWhatsApp);
            }
            return new CompanyModel
            {
                CompanyCode = company.CompanyCode,
                CompanyName = company.CompanyName,
                CompanyArabicName = company.CompanyArabicName,
                CustomerCode = company.CustomerCode,
                GMName = company.GMName,
                HRName = company.HRName,
                EmployeesCount = employeesCount,
                UsersCount = usersCount,
                ConcurrentUsersCount = concurrentUsersCount,
                PermissionUsersCount = permissionUsersCount,
                InventoryBranchCount = inventoryBranchCount,
                InventoryBranchAboveCount = inventoryBranchAboveCount,
                HasWhatsAppService = whatsApp,
                LicenseByClient = company.LicenseByClient,
                MobileSkin = company.MobileSkin
            };
        }
        /// <summary>
        /// Single throws if no company or more than one has this code.
        /// </summary>
        public CompanyModel GetById(int id)
        {
            var company = _dbContext.Companies.Single(p => p.CompanyCode == id);
            return MappToCompanyModel(company);
        }
        /// <summary>
        /// The history row is added after the first SaveChanges so it copies the CompanyCode as
        /// saved; OperationResult ends up holding the count from the second save.
        /// </summary>
        public int Add(CompanyModel model, int userCode)
        {
            var company = MappToCompany(model, userCode);
            _dbContext.Companies.Add(company);
            OperationResult = _dbContext.SaveChanges();
            AddCompanyTransactionH(company, userCode);
            return company.CompanyCode;
        }
        /// <summary>
        /// Saves immediately, so a caller that passes an entity with pending changes also commits
        /// those.
        /// </summary>
        public void AddCompanyTransactionH(Company entity, int userCode)
        {
            _dbContext.CompanyTransactionHistories.Add(MappCompanyTransactionHistoryEntity(entity, userCode));
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Copies the stored, already encrypted strings as they are and stamps the user and the
        /// local time.
        /// </summary>
        private CompanyTransactionHistory MappCompanyTransactionHistoryEntity(Company entity, int userCode)
        {
            return new CompanyTransactionHistory
            {
                CompanyCode = entity.CompanyCode,
                CompanyName = entity.CompanyName,
                CompanyArabicName = entity.CompanyArabicName,
                CustomerCode = entity.CustomerCode,
                GMName = entity.GMName,
                HRName = entity.HRName,
                EmployeesCount = entity.EmployeesCount,
                UsersCount = entity.UsersCount,
                ConcurrentUsersCount = entity.ConcurrentUsersCount,
                PermissionUsersCount = entity.PermissionUsersCount,
                InventoryBranchCount = entity.InventoryBranchCount,
                InventoryBranchAboveCount = entity.InventoryBranchAboveCount,
                LicenseByClient = entity.LicenseByClient,
                HasWhatsAppService = entity.HasWhatsAppService,
                MobileSkin = entity.MobileSkin,
                CreatedBy = userCode,
                CreatedDate = DateTime.Now
            };
        }
        /// <summary>
        /// Each count becomes count-CustomerCode-random before Encrypt, e.g. count 50 for customer
        /// 12 gives 50-12-4821; random.Next(1000, 1000000) yields 1000 to 999999, so repeated saves
        /// of the same values encrypt different text. A null count stays null and is not encrypted.
        /// </summary>
        private static Company MappToCompany(CompanyModel company, int userCode)
        {
            Random random = new Random();
            string employeesCount = null;
            if (company.EmployeesCount != null)
                employeesCount = $"{company.EmployeesCount}-{company.CustomerCode}-{random.Next(1000, 1000000)}".Encrypt();

            string usersCount = null;
            if (company.UsersCount != null)
                usersCount = $"{company.UsersCount}-{company.CustomerCode}-{random.Next(1000, 1000000)}".Encrypt();

            string concurrentUsersCount = null;
            if (company.ConcurrentUsersCount != null)
                concurrentUsersCount = $"{company.ConcurrentUsersCount}-{company.CustomerCode}-{random.Next(1000, 1000000)}".Encrypt();

            string permissionUsersCount = null;
            if (company.PermissionUsersCount != null)
                permissionUsersCount = $"{company.PermissionUsersCount}-{company.CustomerCode}-{random.Next(1000, 1000000)}".Encrypt();

            string inventoryBranchCount = null;
            if (company.InventoryBranchCount != null)
                inventoryBranchCount = $"{company.InventoryBranchCount}-{company.CustomerCode}-{random.Next(1000, 1000000)}".Encrypt();

            string inventoryBranchAboveCount = null;
            if (company.InventoryBranchAboveCount != null)
                inventoryBranchAboveCount = $"{company.InventoryBranchAboveCount}-{company.CustomerCode}-{random.Next(1000, 1000000)}".Encrypt();


            // Unlike the counts, this value is encrypted with no null check and no customer or
            // random part.
            string whatsApp = $"{company.HasWhatsAppService}".Encrypt();


            return new Company
            {
                CompanyCode = company.CompanyCode.GetValueOrDefault(),
                CompanyName = company.CompanyName,
                CompanyArabicName = company.CompanyArabicName,
                CustomerCode = company.CustomerCode,
                GMName = company.GMName,
                HRName = company.HRName,
                EmployeesCount = employeesCount,
                UsersCount = usersCount,
                ConcurrentUsersCount = concurrentUsersCount,
                PermissionUsersCount = permissionUsersCount,
                InventoryBranchCount = inventoryBranchCount,
                InventoryBranchAboveCount = inventoryBranchAboveCount,
                LicenseByClient = company.LicenseByClient,
                ModificationDate = DateTime.Now,
                ModifiedBy = userCode,
                HasWhatsAppService = whatsApp,
                MobileSkin = company.MobileSkin
            };
        }
        /// <summary>
        /// SetValues copies every scalar of the freshly mapped entity onto the tracked one, so null
        /// counts in the model clear the stored columns and ModificationDate is always reset.
        /// </summary>
        public void Edit(CompanyModel model)
        {
            var company = _dbContext.Companies.Single(p => p.CompanyCode == model.CompanyCode);
            _dbContext.Entry(company).CurrentValues.SetValues(MappToCompany(model, model.ModifiedBy.GetValueOrDefault()));
            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns 0 when no column changed; that case is reported as 1 so callers
            // read it as success.
            if (OperationResult == 0) OperationResult = 1;
            // The tracked entity now holds the new values, so the history row records the state
            // after the edit.
            AddCompanyTransactionH(company, model.ModifiedBy.GetValueOrDefault());
        }
        /// <summary>
        /// Module licences are matched by CustomerCode, not CompanyCode; both removals go in one
        /// SaveChanges, licences and company together.
        /// </summary>
        public void Delete(int id)
        {
            var request = _dbContext.Companies.Single(p => p.CompanyCode == id);
            _dbContext.CustomerModuleLicenses.RemoveRange(_dbContext.CustomerModuleLicenses.Where(p => p.CustomerCode == request.CustomerCode));
            _dbContext.Companies.Remove(request);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// DefaultIfEmpty(0) makes an empty table return 1; with a highest code of 41 the result is
        /// 42. The code is not reserved, so ValidateCompany's -1 check is what rejects a taken
        /// value.
        /// </summary>
        public int GetNextCustomerCode()
        {
            return _dbContext.Companies.Select(p => p.CustomerCode).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// Checks run in order and stop at the first hit: -1 for a taken CustomerCode, -2 for a
        /// taken CompanyName, -3 for a taken Arabic name, else 1. With a null CompanyCode any match
        /// counts; otherwise the company's own row is excluded, so an edit that keeps its own
        /// values returns 1.
        /// </summary>
        public int ValidateCompany(CompanyModel model)
        {
            if (_dbContext.Companies.Where(p => p.CustomerCode == model.CustomerCode).Where(p => model.CompanyCode == null || p.CompanyCode != model.CompanyCode).Any())
                return -1;
            if (_dbContext.Companies.Where(p => p.CompanyName == model.CompanyName).Where(p => model.CompanyCode == null || p.CompanyCode != model.CompanyCode).Any())
                return -2;
            if (_dbContext.Companies.Where(p => p.CompanyArabicName == model.CompanyArabicName).Where(p => model.CompanyCode == null || p.CompanyCode != model.CompanyCode).Any())
                return -3;
            return 1;
        }
        #endregion

        #region Company License
        /// <summary>
        /// Builds one entry per AppModule, whether or not the customer has a licence row for it; a
        /// module with no row comes back unlicensed with null code and end date.
        /// </summary>
        public List<CustomerModuleLicenseModel> GetCustomerLicenses(int id)
        {
            var licensedModules = _dbContext.CustomerModuleLicenses
                .Where(p => p.CustomerCode == id).ToList();
            var modules = _dbContext.AppModules.ToList();


            var licenses = new List<CustomerModuleLicenseModel>();
            foreach (var appModule in modules)
            {

                // SingleOrDefault throws if the customer has two licence rows for the same module.
                var licensedModule = licensedModules.SingleOrDefault(p => p.AppModuleCode == appModule.AppModuleCode);
                DateTime? licenseEndDate = null;
                // The licence number is expected to be the four-part
                // AppModuleCode-Ticks-CustomerCode-random text that SaveCustomerLicenses encrypts,
                // and the end date is rebuilt from the ticks in the second part.
                if (!string.IsNullOrWhiteSpace(licensedModule?.LicenseNumber))
                {
                    var decryptedLicense = licensedModule.LicenseNumber.Decrypt();
                    var splitedLicense = decryptedLicense.Split('-');
                    if (splitedLicense.Length == 4)
                        licenseEndDate = new DateTime(Convert.ToInt64(splitedLicense[1]));
                }

                licenses.Add(
                    new CustomerModuleLicenseModel
                    {
                        CustomerModuleLicenseCode = licensedModule?.CustomerModuleLicenseCode,
                        IsLicensed = licensedModule != null && licensedModule.IsLicensed,
                        LicenseEndDate = licenseEndDate,
                        CustomerCode = id,
                        AppModuleCode = appModule.AppModuleCode,
                        AppModuleName = LanguageId == Languages.Arabic ? appModule.Arabic_Name : appModule.Name
                    });
            }

            return licenses;
        }

        /// <summary>
        /// Every entry is taken to belong to the customer of the first one, so an empty list throws
        /// on model[0]. Existing rows for that customer are updated and missing ones added, all in
        /// one SaveChanges.
        /// </summary>
        public void SaveCustomerLicenses(List<CustomerModuleLicenseModel> model)
        {
            var customerCode = model[0].CustomerCode;
            var customerModuleLicenses = _dbContext.CustomerModuleLicenses
                .Where(p => p.CustomerCode == customerCode).ToList();
            Random random = new Random();
            foreach (var appModule in model)
            {
                string licenseNumber = null;
                // An unlicensed module gets a null licence number, which clears any earlier number
                // on an existing row.
                if (appModule.IsLicensed)
                    licenseNumber =
                        $"{appModule.AppModuleCode}-{appModule.LicenseEndDate?.Ticks}-{appModule.CustomerCode}-{random.Next(1000, 1000000)}"
                            .Encrypt();

                // Matching is by module code within the customer's loaded rows; two rows for one
                // module make SingleOrDefault throw.
                var customerModuleLicense =
                    customerModuleLicenses.SingleOrDefault(p => p.AppModuleCode == appModule.AppModuleCode);
                if (customerModuleLicense == null)
                    _dbContext.CustomerModuleLicenses.Add(new CustomerModuleLicense
                    {
                        IsLicensed = appModule.IsLicensed,
                        CustomerCode = appModule.CustomerCode,
                        AppModuleCode = appModule.AppModuleCode,
                        LicenseNumber = licenseNumber
                    });
                else
                {
                    customerModuleLicense.IsLicensed = appModule.IsLicensed;
                    customerModuleLicense.LicenseNumber = licenseNumber;
                    _dbContext.Entry(customerModuleLicense).State = System.Data.Entity.EntityState.Modified;
                }


            }
            OperationResult = _dbContext.SaveChanges();
            // As in Edit, a save that changed nothing is reported as 1.
            if (OperationResult == 0) OperationResult = 1;
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal; O'Neil becomes
        /// O''Neil. Null stays null and concatenates as an empty string, giving ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// state true yields INSERT statements and false yields UPDATE statements for the same
        /// three tables; each statement ends with Go, the batch separator that SQL Server tools
        /// such as sqlcmd and SSMS recognise.
        /// </summary>
        public string GetLicenseScript(int companyCode, bool state)
        {
            var model = _dbContext.Companies.Single(p => p.CompanyCode == companyCode);
            string query;
            if (state)
            {
                // The counts and the WhatsApp flag are copied as their stored encrypted strings,
                // not decrypted. The session and login-retry minutes are fixed at 2 and 5, and +5
                // is just 5 with a unary plus.
                string dynamicScriptClient =
                    "INSERT INTO [dbo].[Clients]([ClientCode], [ClientName], [ClientNameAr],[EmployeesCountLicense],[UsersCountLicense] ,[ConcurrentUsersCountLicense] , [SessionExpireNotificationMinutes]," +
                     "[ExceededLoginErrorTryAfterMinutes] ,[LicenseByClient],[InventoryBranchAboveCount] , [HasWhatsAppService]) \r\n VALUES\r\n("
                     +model.CustomerCode+",'"+EscapeSqlValue(model.CompanyName)+"',N'" + EscapeSqlValue(model.CompanyArabicName)+"','"+EscapeSqlValue(model.EmployeesCount)+"','"+EscapeSqlValue(model.UsersCount)+"','"+EscapeSqlValue(model.ConcurrentUsersCount)+"',"+2+","+ +5 + 
                     ","+(model.LicenseByClient ? 1 : 0) + ",N'"+EscapeSqlValue(model.InventoryBranchAboveCount)+"',N'"+EscapeSqlValue(model.HasWhatsAppService)+"')\r\n" + "Go\r\n";
                query = dynamicScriptClient;
                
                // Module licence rows go into the script only when the company is licensed by
                // client.
                if (model.LicenseByClient)
                {
                    var modules = _dbContext.CustomerModuleLicenses.Where(p => p.CustomerCode == model.CustomerCode)
                        .ToList();
                    foreach (var module in modules)
                    {
                        const string dynamicScriptAppModuleClient =
                            "INSERT INTO [dbo].[AppModuleClient] ([AppModuleCode]  ,[ClientCode]  ,[IsLicensed] ,[LicenseNumber])   VALUES (";
                        // IsLicensed concatenates as True or False inside quotes, which SQL Server
                        // converts when it fills a bit column.
                        query +=
                            dynamicScriptAppModuleClient+module.AppModuleCode+","+model.CustomerCode+",'"+ module.IsLicensed
                             + "', '"+ EscapeSqlValue(module.LicenseNumber)+"')\r\n" + "Go\r\n";
                    }
                }

                // Branches are selected by ClientCode equal to the company's CustomerCode, the
                // same key used for the Clients row.
                var branches = _dbContext.Branches.Where(p => p.ClientCode == model.CustomerCode).ToList();
                foreach (var branch in branches)
                {

                    const string dynamicScriptForBranch =
                        "INSERT INTO [dbo].[Branches]  ([ClientCode]  ,[Name]  ,[NameAr] ,[ServerName]   ,[DatabaseName],[LogDatabaseName] ,[DCenterFolderName] ,[IsVisible] ,[IsDefault] ,[EmployeesCountLicense] ,[UsersCountLicense] ,[ConcurrentUsersCountLicense] ,[BranchCode],[InventoryBranchCountLicense],[InventoryBranchCountAboveLicense])  VALUES (";
                    query += dynamicScriptForBranch +model.CustomerCode+",'"+EscapeSqlValue(branch.Name)+"',N'"+EscapeSqlValue(branch.NameAr)+"', '" +EscapeSqlValue(branch.ServerName)+"', '" +
                             EscapeSqlValue(branch.DatabaseName) + "', '" +EscapeSqlValue(branch.LogDatabaseName) + "', '" +EscapeSqlValue(branch.DCenterFolderName) +
                             "', '" +branch.IsVisible+ "', '" + branch.IsDefault+ "','" +EscapeSqlValue(branch.EmployeesCountLicense) +
                             "','" +EscapeSqlValue(branch.UsersCountLicense)+ "','" + EscapeSqlValue(branch.ConcurrentUsersCountLicense)+
                             "'," +branch.BranchCode 
                             + ",N'" + EscapeSqlValue(branch.InventoryBranchCountLicense) + "',N'" +
                             EscapeSqlValue(branch.InventoryBranchCountAboveLicense)
                             + "')\r\n" + "Go\r\n";

                }
            }
            else
            {
                // Only the columns named here are updated, keyed by ClientCode; the company's
                // other counts, such as PermissionUsersCount, do not appear in this script.
                string dynamicScript =
                    "Update [dbo].[Clients] Set\r\n ClientName = '" + EscapeSqlValue(model.CompanyName) + "', ClientNameAr = N'" + EscapeSqlValue(model.CompanyArabicName) + "'" +
                    ",EmployeesCountLicense = '" + EscapeSqlValue(model.EmployeesCount) + "',UsersCountLicense = '" + EscapeSqlValue(model.UsersCount) + "',ConcurrentUsersCountLicense = '" + EscapeSqlValue(model.ConcurrentUsersCount) +
                    "',SessionExpireNotificationMinutes = 2,ExceededLoginErrorTryAfterMinutes = 5 ,LicenseByClient=" + (model.LicenseByClient ? 1 : 0) + ",InventoryBranchAboveCount =N'" +EscapeSqlValue(model.InventoryBranchAboveCount)+ "',HasWhatsAppService =N'"+EscapeSqlValue(model.HasWhatsAppService)+"'\r\n" +
                    " Where  ClientCode =" + model.CustomerCode + "\r\n" + "Go\r\n";
                query = dynamicScript;
                if (model.LicenseByClient)
                {
                    var modules = _dbContext.CustomerModuleLicenses.Where(p => p.CustomerCode == model.CustomerCode)
                        .ToList();
                    foreach (var module in modules)
                    {
                        // Each update targets the row for this client and module, so a module with
                        // no row yet in the target database is not created by this script.
                        string dynamicScriptAppModuleClient =
                            "Update [dbo].[AppModuleClient] Set\r\n AppModuleCode = '" + module.AppModuleCode + "', ClientCode = " + model.CustomerCode +
                            " ,IsLicensed = '" + module.IsLicensed + "' ,LicenseNumber = '" + EscapeSqlValue(module.LicenseNumber) +
                            "'\r\n" + " Where  ClientCode =" + model.CustomerCode + " and AppModuleCode=" + module.AppModuleCode + " \r\n" +
                            "Go\r\n";
                        query += dynamicScriptAppModuleClient;
                    }
                }
                var branches = _dbContext.Branches.Where(p => p.ClientCode == model.CustomerCode).ToList();
                foreach (var branch in branches)
                {

                    // Each branch update is keyed by ClientCode and BranchCode, and as in the
                    // insert its licence columns carry the stored strings unchanged.
                    string dynamicScriptForBranch =
                        "Update [dbo].[Branches] Set\r\n Name = '" + EscapeSqlValue(branch.Name) + "', NameAr = N'" + EscapeSqlValue(branch.NameAr) + "'" +
                        ",ServerName = '" + EscapeSqlValue(branch.ServerName) + "',DatabaseName = '" + EscapeSqlValue(branch.DatabaseName) + "',LogDatabaseName = '" + EscapeSqlValue(branch.LogDatabaseName) +
                        "',DCenterFolderName ='" + EscapeSqlValue(branch.DCenterFolderName) + "',IsVisible ='" + branch.IsVisible + "',IsDefault ='" + branch.IsDefault +
                        "',EmployeesCountLicense ='" + EscapeSqlValue(branch.EmployeesCountLicense) + "',UsersCountLicense ='" +
                        EscapeSqlValue(branch.UsersCountLicense) + "',ConcurrentUsersCountLicense ='" + EscapeSqlValue(branch.ConcurrentUsersCountLicense)
                        + "',InventoryBranchCountLicense=N'" + EscapeSqlValue(branch.InventoryBranchCountLicense) +"',InventoryBranchCountAboveLicense=N'" +
                        EscapeSqlValue(branch.InventoryBranchCountAboveLicense) + "'"
                        + "\r\n" + " Where  ClientCode =" + branch.ClientCode + "  and BranchCode =" + branch.BranchCode
                        + "\r\n" + "Go\r\n";
                    query += dynamicScriptForBranch;

                }
            }

            // Returns only the script text; nothing is executed against any database here.
            return query;
        }
        #endregion
    }
}
