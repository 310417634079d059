/*
 * Reads and writes branch records, and each branch's per-module licenses, through one Entity
 * Framework context that is created in the constructor and released by Dispose. Branch count
 * limits are kept in the database as encrypted strings. MappToBranch builds them as
 * "count-BranchCode-random" and MappToBranchModel decrypts them and reads the count back. Add and
 * Edit each save the branch and then write a BranchTransactionHistory row through
 * AddCompanyTransactionH. GetBranchLicenses and SaveBranchLicenses read and write encrypted module
 * licenses that carry an end date as ticks. Every write stores the SaveChanges row count in the
 * inherited OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using DAL.License;
using Models.License;
using Models.Base;
using BLL.Base;

namespace BLL.License
{
    /// <summary>
    /// Repository for branches of the license database, and for the module licenses attached to
    /// each branch.
    /// </summary>
    public class BranchRepository : BaseRepository, IRepository<BranchModel, int>, IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so the context is disposed at most once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The only context. Every query and save in this class goes through it, so it is used
        /// until Dispose is called.
        /// </summary>
        private readonly LicenseEntities _dbContext;

        public BranchRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            _dbContext = new LicenseEntities(connectionString);
        }

        /// <summary>
        /// Disposes the context only on the first call and only when called from Dispose(). The
        /// flag is set in either case.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The id is a CompanyCode. The matching company's CustomerCode picks the branches whose
        /// ClientCode equals it. The rows are loaded first and then mapped in memory, because
        /// MappToBranchModel calls Decrypt.
        /// </summary>
        public List<BranchModel> GetAll(int id)
        {   
            var company = _dbContext.Companies.FirstOrDefault(p => p.CompanyCode == id);
            var result = _dbContext.Branches.Where(p => p.ClientCode == company.CustomerCode).ToList();
            return result.Select(MappToBranchModel).ToList();
        }
        /// <summary>
        /// Turns a stored Branch into a BranchModel. Each encrypted count is decrypted and split on
        /// '-'. Only a value with exactly three parts gives a number, and that number is the first
        /// part.
        /// </summary>
        static BranchModel MappToBranchModel(Branch branch)
        {
            int? emplyeeNumber = null;
            if (!string.IsNullOrWhiteSpace(branch.EmployeesCountLicense))

            {
                // Example: a value built by MappToBranch as "25-B01-48213" splits into three
                // parts, so the count is 25. A BranchCode that itself contains '-' gives more than
                // three parts and leaves the count null. A non-numeric first part makes
                // Convert.ToInt32 throw.
                var str = branch.EmployeesCountLicense.Decrypt().Split('-');
                if (str.Length == 3)
                {
                    emplyeeNumber = Convert.ToInt32(str[0]);
                }
            }
            int? UserNumber = null;
            if (!string.IsNullOrWhiteSpace(branch.UsersCountLicense))

            {
                var str = branch.UsersCountLicense.Decrypt().Split('-');
                if (str.Length == 3)
                {
                    UserNumber = Convert.ToInt32(str[0]);
                }
            }
            int? ConcurrentUsersNumber = null;
            if (!string.IsNullOrWhiteSpace(branch.ConcurrentUsersCountLicense))

            {
                var str = branch.ConcurrentUsersCountLicense.Decrypt().Split('-');
                if (str.Length == 3)
                {
                    ConcurrentUsersNumber = Convert.ToInt32(str[0]);
                }
            }
            int? ibNumber = null;
            if (!string.IsNullOrWhiteSpace(branch.InventoryBranchCountLicense))

            {
                var str = branch.InventoryBranchCountLicense.Decrypt().Split('-');
                if (str.Length == 3)
                {
                    ibNumber = Convert.ToInt32(str[0]);
                }
            }
            int? ibaNumber = null;
            if (!string.IsNullOrWhiteSpace(branch.InventoryBranchCountAboveLicense))
            {
                var str = branch.InventoryBranchCountAboveLicense.Decrypt().Split('-');
                if (str.Length == 3)
                {
                    ibaNumber = Convert.ToInt32(str[0]);
                }
            }
            return new BranchModel
            {
                BranchId = branch.BranchId,
                ClientCode = branch.ClientCode,
                Name = branch.Name,
                NameAr = branch.NameAr,
                ServerName = branch.ServerName,
                DatabaseName = branch.DatabaseName,
                LogDatabaseName = branch.LogDatabaseName,
                DCenterFolderName = branch.DCenterFolderName,
                IsVisible = branch.IsVisible,
                IsDefault = branch.IsDefault,
                EmployeesCountLicense = emplyeeNumber,
                UsersCountLicense = UserNumber,
                ConcurrentUsersCountLicense = ConcurrentUsersNumber,
                InventoryBranchCountAboveLicense = ibaNumber,
                InventoryBranchCountLicense = ibNumber,
                BranchCode = branch.BranchCode,
            };
        }
        /// <summary>
        /// Single throws if no branch has this id.
        /// </summary>
        public BranchModel GetById(int id)
        {
            var branch = _dbContext.Branches.Single(p => p.BranchId == id);
            return MappToBranchModel(branch);
        }
        /// <summary>
        /// Saves the branch first so that the database-generated BranchId is on the entity before
        /// the history row copies it. OperationResult ends up holding the count from the history
        /// save.
        /// </summary>
        public int Add(BranchModel model, int userCode)
        {
            var branch = MappToBranch(model, userCode);
            _dbContext.Branches.Add(branch);
            OperationResult = _dbContext.SaveChanges();

          
            AddCompanyTransactionH(branch, userCode);
            return branch.BranchId;
        }
       

        /// <summary>
        /// Writes a snapshot of the branch as it now stands, stamped with the user and the local
        /// time. It saves at once, so it runs as a separate SaveChanges after the branch save.
        /// </summary>
        public void AddCompanyTransactionH(Branch entity, int userCode)
        {
            _dbContext.BranchTransactionHistories.Add(MappBranchTransactionHistoryEntity(entity, userCode));
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Copies every branch column as it is, with the license strings still encrypted, and adds
        /// the creating user and the current time.
        /// </summary>
        DAL.License.BranchTransactionHistory MappBranchTransactionHistoryEntity(DAL.License.Branch entity, int userCode)
        {
            return new DAL.License.BranchTransactionHistory
            {
                BranchId = entity.BranchId,
                ClientCode = entity.ClientCode,
                Name = entity.Name,
                NameAr = entity.NameAr,
                ServerName = entity.ServerName,
                DatabaseName = entity.DatabaseName,
                LogDatabaseName = entity.LogDatabaseName,
                DCenterFolderName = entity.DCenterFolderName,
                IsVisible = entity.IsVisible,
                IsDefault = entity.IsDefault,
                EmployeesCountLicense = entity.EmployeesCountLicense,
                UsersCountLicense = entity.UsersCountLicense,
                ConcurrentUsersCountLicense = entity.ConcurrentUsersCountLicense,
                InventoryBranchCountLicense = entity.InventoryBranchCountLicense,
                InventoryBranchCountAboveLicense = entity.InventoryBranchCountAboveLicense,
                BranchCode = entity.BranchCode,
                CreatedBy = userCode,
                CreatedDate = DateTime.Now,
            };
        }
        /// <summary>
        /// Builds a Branch entity from the model, encrypting each non-null count as
        /// "count-BranchCode-random". The random part is between 1000 and 999999. Because the
        /// suffix is random, the same count gives a different stored string on each call. A null
        /// count is stored as null.
        /// </summary>
        static Branch MappToBranch(BranchModel branch,int userCode)
        {
            Random random = new Random();
            string emplyeeNumber = null;
            if (branch.EmployeesCountLicense != null)
                emplyeeNumber = $"{branch.EmployeesCountLicense}-{branch.BranchCode}-{random.Next(1000, 1000000)}".Encrypt();


            string UserNumber = null;
            if (branch.UsersCountLicense != null)
                UserNumber = $"{branch.UsersCountLicense}-{branch.BranchCode}-{random.Next(1000, 1000000)}".Encrypt();
            string ConcurrentUsersNumber = null;
            if (branch.ConcurrentUsersCountLicense != null)
                ConcurrentUsersNumber = $"{branch.ConcurrentUsersCountLicense}-{branch.BranchCode}-{random.Next(1000, 1000000)}".Encrypt();
            string ibNumber = null;
            if (branch.InventoryBranchCountLicense != null)
                ibNumber = $"{branch.InventoryBranchCountLicense}-{branch.BranchCode}-{random.Next(1000, 1000000)}".Encrypt();
            string ibaNumber = null;
            if (branch.InventoryBranchCountAboveLicense != null)
                ibaNumber = $"{branch.InventoryBranchCountAboveLicense}-{branch.BranchCode}-{random.Next(1000, 1000000)}".Encrypt();

            return new Branch
            {
                BranchId = branch.BranchId.GetValueOrDefault(),
                ClientCode = branch.ClientCode,
                Name = branch.Name,
                NameAr = branch.NameAr,
                ServerName = branch.ServerName,
                DatabaseName = branch.DatabaseName,
                LogDatabaseName = branch.LogDatabaseName,
                DCenterFolderName = branch.DCenterFolderName,
                IsVisible = branch.IsVisible,
                IsDefault = branch.IsDefault,
                EmployeesCountLicense = emplyeeNumber,
                UsersCountLicense = UserNumber,
                ConcurrentUsersCountLicense = ConcurrentUsersNumber,
                InventoryBranchCountLicense = ibNumber,
                InventoryBranchCountAboveLicense = ibaNumber,
                BranchCode = branch.BranchCode,
                ModifiedBy = userCode,
                ModificationDate = DateTime.Now
            };
        }


        /// <summary>
        /// SetValues copies every mapped column onto the tracked row, BranchId included. That value
        /// matches, because the row was found by that id. Every license string is encrypted again
        /// with a new random suffix. A model without ModifiedBy records user 0.
        /// </summary>
        public void Edit(BranchModel model)
        {
            var entity = _dbContext.Branches.Single(p => p.BranchId == model.BranchId);
            _dbContext.Entry(entity).CurrentValues.SetValues(MappToBranch(model, model.ModifiedBy.GetValueOrDefault()));
            OperationResult = _dbContext.SaveChanges();
            // An edit that changes nothing saves 0 rows, so it is still reported as success with
            // 1.
            if (OperationResult == 0)
                OperationResult = 1;

            // The history row is built from the tracked entity after it has been updated, so it
            // records the new values.
            AddCompanyTransactionH(entity, model.ModifiedBy.GetValueOrDefault());
        }

        /// <summary>
        /// Single throws if the id does not exist. Nothing here removes the branch's history or
        /// module license rows.
        /// </summary>
        public void Delete(int id)
        {
            var branch = _dbContext.Branches.Single(p => p.BranchId == id);

            _dbContext.Branches.Remove(branch);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Returns -1 if another branch has the same BranchCode, -2 for the same Name and -3 for
        /// the same NameAr, checked in that order, so only the first clash is reported. It returns
        /// 1 if none clash. With a null BranchId (a new branch) every row is compared. Otherwise
        /// the branch itself is excluded.
        /// </summary>
        public int ValidateBranch(BranchModel model)
        {
            
              if(_dbContext.Branches.Where(p => p.BranchCode == model.BranchCode).Where(p =>(model.BranchId==null || p.BranchId != model.BranchId)).Any())
                return -1;
            if (_dbContext.Branches.Where(p => p.Name == model.Name).Where(p => (model.BranchId == null || p.BranchId != model.BranchId)).Any())
                return -2;
            if (_dbContext.Branches.Where(p => p.NameAr == model.NameAr).Where(p => (model.BranchId == null || p.BranchId != model.BranchId)).Any())
                return -3;
            return 1;
        }

        /// <summary>
        /// Returns one entry for every AppModule, not only for licensed ones. A module with no row
        /// for this branch gets a null AppModuleBranchCode, IsLicensed false and no end date. The
        /// module name is taken in Arabic when the repository language is Arabic.
        /// </summary>
        public List<AppModuleBranchModel> GetBranchLicenses(int id)
        {
            var licenses = _dbContext.AppModuleBranches.Where(p => p.BranchId == id).ToList();
            var appmodules = _dbContext.AppModules.ToList();
            List<AppModuleBranchModel> list= new List<AppModuleBranchModel>();
            foreach(DAL.License.AppModule appModule in appmodules)
            {
               // SingleOrDefault throws if the branch has two rows for the same module.
               var sl= licenses.SingleOrDefault(p => {return p.AppModuleCode == appModule.AppModuleCode; });
                DateTime? leasenseDate = null;
                if (!string.IsNullOrWhiteSpace(sl?.LicenseNumber))
                {
                    // A license built by SaveBranchLicenses decrypts to
                    // "module-ticks-BranchCode-random". The second part is the end date in ticks.
                    // A license saved without an end date has an empty second part and gives a
                    // null date. A BranchCode containing '-' breaks the four-part match and also
                    // gives a null date.
                    var str = sl.LicenseNumber.Decrypt().Split('-');
                    if (str.Length == 4 && !string.IsNullOrEmpty(str[1]))
                        leasenseDate = new DateTime(Convert.ToInt64(str[1]));
                }
                list.Add(new AppModuleBranchModel
                {
                    AppModuleBranchCode = sl?.AppModuleBranchCode,
                    IsLicensed = sl==null?false: sl.IsLicensed,
                    LicenseEndDate = leasenseDate,
                    BranchId = id,
                    AppModuleCode = appModule.AppModuleCode,
                    AppModuleName=LanguageId== Languages.Arabic?appModule.Arabic_Name:appModule.Name
                });
            }
            return list;
        }

        /// <summary>
        /// Every item is treated as belonging to the branch of the first item, so the list must not
        /// be empty. Modules in the list are inserted or updated. Existing rows for modules not in
        /// the list are left as they are.
        /// </summary>
        public void SaveBranchLicenses(List<AppModuleBranchModel> model)
        {
            var branchid = model[0].BranchId;
            var licenses = _dbContext.AppModuleBranches.Where(p => p.BranchId == branchid).ToList();
            var branch = _dbContext.Branches.FirstOrDefault(p => p.BranchId == branchid);
            Random random = new Random();
            foreach (var appModule in model)
            {
                string LicenseNumber = null;
                // Only licensed modules get a license number. An unlicensed module has its stored
                // number cleared to null.
                if(appModule.IsLicensed)
                    LicenseNumber = $"{appModule.AppModuleCode}-{appModule.LicenseEndDate?.Ticks}-{branch.BranchCode}-{random.Next(1000, 1000000)}".Encrypt();
              
                var ABranch = licenses.SingleOrDefault(p =>
                {
                    return p.AppModuleCode == appModule.AppModuleCode;
                });
                if(ABranch==null)
                {
                    _dbContext.AppModuleBranches.Add(new DAL.License.AppModuleBranch
                    {
                        IsLicensed = appModule.IsLicensed,
                       
                        BranchId = appModule.BranchId,
                        AppModuleCode = appModule.AppModuleCode,
                        LicenseNumber = LicenseNumber
                    });
                }
                else
                {
                    ABranch.IsLicensed = appModule.IsLicensed;
                    ABranch.LicenseNumber = LicenseNumber;
                    // Marks the row as modified so that it is written by the single SaveChanges
                    // below.
                    _dbContext.Entry(ABranch).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
            // As in Edit, a save that changes no rows is reported as 1.
            if (OperationResult== 0)
                OperationResult = 1;
        }
    }
}
