/*
 * Loads company and branch transaction-history rows from the license database and turns them into
 * model objects, decrypting the encrypted count and flag columns along the way. Each public getter
 * filters one entity set by a company code and materializes the rows with ToList. It then maps
 * each loaded row in memory through a private mapper that calls EncryptionManager.Decrypt. An
 * encrypted count yields a number only when its decrypted text splits on hyphens into exactly
 * three parts, and only the first part is parsed. The repository creates and owns its own context,
 * which is released through the Dispose pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.Base;
using Models.License;
using DAL.License;

namespace BLL.License
{
    /// <summary>
    /// Passes the connection string and language to BaseRepository and keeps a separate
    /// LicenseEntities context built from the same connection string for its queries.
    /// </summary>
    public class TransactionHistoryRepository : BaseRepository
    {
        /// <summary>
        /// Set after the first Dispose call, so later calls do not dispose the context again.
        /// </summary>
        private bool _disposed;
        private readonly LicenseEntities _dbContext;

        public TransactionHistoryRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // The context lives as long as the repository, so callers must dispose the repository
            // to release it.
            _dbContext = new LicenseEntities(connectionString);
        }

        /// <summary>
        /// The context is released only when disposing is true; once _disposed is set, any later
        /// call does nothing.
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
            // Tells the runtime that cleanup is complete, so no finalizer needs to run for this
            // instance.
            GC.SuppressFinalize(this);
        }

        public List<CompanyTransactionHistoryModel> GetCompanyTransHistories(int companyCode)
        {
            // The inner ToList runs the filtered query against the database, and the mapping then
            // runs on the loaded entities. A company with no rows gives an empty list, not null.
            return
                (_dbContext.CompanyTransactionHistories.Where(p => p.CompanyCode == companyCode).ToList()).Select(
                    MappToCompanyModel).ToList();
        }

        /// <summary>
        /// Each encrypted count column goes through the same steps. A null or whitespace value
        /// stays null. Otherwise the value is decrypted, split on '-' and, only when there are
        /// exactly three parts, the first part becomes the count.
        /// </summary>
        private CompanyTransactionHistoryModel MappToCompanyModel(CompanyTransactionHistory companyTransHistory)
        {
            int? empCount = null;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.EmployeesCount))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(companyTransHistory.EmployeesCount).Split(new[] { '-' });
                // For example, decrypted text "25-a-b" splits into three parts and gives 25, while
                // "25-a" or "-5-a-b" (four parts, with an empty first one) leave the count null.
                if (decryptedValue.Length == 3)
                {
                    // Convert.ToInt32 throws a FormatException if the first part is not an
                    // integer, so one malformed row fails the whole GetCompanyTransHistories call.
                    empCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? usersCount = null;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.UsersCount))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(companyTransHistory.UsersCount).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    usersCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? conCurrentUsersCount = null;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.ConcurrentUsersCount))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(companyTransHistory.ConcurrentUsersCount).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    conCurrentUsersCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? permissionUsersCount = null;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.PermissionUsersCount))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(companyTransHistory.PermissionUsersCount).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    permissionUsersCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? inventoryBranchCount = null;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.InventoryBranchCount))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(companyTransHistory.InventoryBranchCount).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    inventoryBranchCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? inventoryBranchAboveCount = null;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.InventoryBranchAboveCount))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(companyTransHistory.InventoryBranchAboveCount).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    inventoryBranchAboveCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            // The flag defaults to false when the column is empty or whitespace.
            bool hasWhatsAppService = false;
            if (!string.IsNullOrWhiteSpace(companyTransHistory.HasWhatsAppService))
            {
                // The whole decrypted text is parsed by Convert.ToBoolean, which accepts "True" or
                // "False" in any letter case and throws for any other text.
                hasWhatsAppService = Convert.ToBoolean(EncryptionManager.Decrypt(companyTransHistory.HasWhatsAppService));
            }
            // Every column that is not encrypted is copied unchanged, and the counts that could
            // not be read stay null in the model.
            return new CompanyTransactionHistoryModel
                {
                  CompanyCode = companyTransHistory.CompanyCode,
                  CompanyName = companyTransHistory.CompanyName,
                  CompanyArabicName = companyTransHistory.CompanyArabicName,
                  CustomerCode = companyTransHistory.CustomerCode,
                  GMName = companyTransHistory.GMName,
                  HRName = companyTransHistory.HRName,
                  MobileSkin = companyTransHistory.MobileSkin,
                  EmployeesCount = empCount,
                  UsersCount = usersCount,
                  ConcurrentUsersCount = conCurrentUsersCount,
                  PermissionUsersCount = permissionUsersCount,
                  InventoryBranchCount = inventoryBranchCount,
                  InventoryBranchAboveCount = inventoryBranchAboveCount,
                  HasWhatsAppService = hasWhatsAppService,
                  LicenseByClient = companyTransHistory.LicenseByClient,
                  CreatedBy = companyTransHistory.CreatedBy,
                  CreatedDate = companyTransHistory.CreatedDate
                };
        }

        /// <summary>
        /// The companyCode argument is matched against the branch rows' ClientCode column. The
        /// inner ToList loads all matching rows before they are mapped in memory.
        /// </summary>
        public List<BranchTransactionHistoryModel> GetBranchTransHistories(int companyCode)
        {
            return
                (_dbContext.BranchTransactionHistories.Where(p => p.ClientCode== companyCode).ToList()).Select(
                    MappToBranchModel).ToList();
        }

        /// <summary>
        /// This mapper applies the same null-or-three-parts rule as the company mapper to each
        /// license count column. It is static because it reads no instance state, and branch rows
        /// carry no WhatsApp or permission-users fields.
        /// </summary>
        private static BranchTransactionHistoryModel MappToBranchModel(BranchTransactionHistory branchTransHistory)
        {
            int? empCount = null;
            if (!string.IsNullOrWhiteSpace(branchTransHistory.EmployeesCountLicense))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(branchTransHistory.EmployeesCountLicense).Split(new[] { '-' });
                // With anything other than exactly three hyphen-separated parts, the count stays
                // null. A first part that is not numeric makes Convert.ToInt32 throw and aborts
                // the whole list.
                if (decryptedValue.Length == 3)
                {
                    empCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? usersCount = null;
            if (!string.IsNullOrWhiteSpace(branchTransHistory.UsersCountLicense))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(branchTransHistory.UsersCountLicense).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    usersCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? conCurrentUsersCount = null;
            if (!string.IsNullOrWhiteSpace(branchTransHistory.ConcurrentUsersCountLicense))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(branchTransHistory.ConcurrentUsersCountLicense).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    conCurrentUsersCount = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? inventoryBranchCountLicense = null;
            if (!string.IsNullOrWhiteSpace(branchTransHistory.InventoryBranchCountLicense))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(branchTransHistory.InventoryBranchCountLicense).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    inventoryBranchCountLicense = Convert.ToInt32(decryptedValue[0]);
                }
            }
            int? inventoryBranchCountAboveLicense = null;
            if (!string.IsNullOrWhiteSpace(branchTransHistory.InventoryBranchCountAboveLicense))
            {
                var decryptedValue =
                    EncryptionManager.Decrypt(branchTransHistory.InventoryBranchCountAboveLicense).Split(new[] { '-' });
                if (decryptedValue.Length == 3)
                {
                    inventoryBranchCountAboveLicense = Convert.ToInt32(decryptedValue[0]);
                }
            }
            // Plain columns are copied directly, and the decrypted counts are assigned to the
            // matching license properties, which stay null when a count was missing or badly
            // shaped.
            return new BranchTransactionHistoryModel
            {
                BranchId = branchTransHistory.BranchId,
                ClientCode = branchTransHistory.ClientCode,
                Name = branchTransHistory.Name,
                NameAr= branchTransHistory.NameAr,
                ServerName = branchTransHistory.ServerName,
                DatabaseName = branchTransHistory.DatabaseName,
                LogDatabaseName = branchTransHistory.LogDatabaseName,
                DCenterFolderName = branchTransHistory.DCenterFolderName,
                IsVisible = branchTransHistory.IsVisible,
                IsDefault = branchTransHistory.IsDefault,
                EmployeesCountLicense = empCount,
                UsersCountLicense = usersCount,
                ConcurrentUsersCountLicense = conCurrentUsersCount,
                InventoryBranchCountAboveLicense = inventoryBranchCountAboveLicense,
                InventoryBranchCountLicense = inventoryBranchCountLicense,
                BranchCode = branchTransHistory.BranchCode,
                CreatedBy = branchTransHistory.CreatedBy,
                CreatedDate = branchTransHistory.CreatedDate
            };
        }
    }
}
