using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using Dapper;
using DALTATOWebClients;
using Models.DALTATOWebClients;

namespace ERPWeb.Helper
{
    /// <summary>
    /// The licence counts of the client's branches as the licence checks use them: the counts
    /// read from the client registry (kept encrypted as "count-code-random", issued for one client
    /// or branch code) and what the branch database holds against them (active users, inventory
    /// stores).
    /// </summary>
    public class BranchLicenseSetupRepository
    {
        private readonly string _connectionString;

        public BranchLicenseSetupRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The count an encrypted licence value carries, when it was issued for this client or
        /// branch code; "0" for a value issued for another code or of another shape, and null when
        /// no value is set.
        /// </summary>
        public string GetEncryptionLicenseCount(string encryptedValue, int code)
        {
            if (string.IsNullOrWhiteSpace(encryptedValue))
            {
                return null;
            }
            string[] parts;
            try
            {
                parts = EncryptionManager.Decrypt(encryptedValue).Split('-');
            }
            catch (Exception)
            {
                return "0";
            }
            if (parts.Length != 3 || parts[1] != code.ToString() || !int.TryParse(parts[0], out var count))
            {
                return "0";
            }
            return count.ToString();
        }

        /// <summary>
        /// The licence of the branch: the client's counts when the client is licensed as a whole,
        /// else the branch's own, with the active users and (when inventory is licensed) the stores
        /// of the branch database.
        /// </summary>
        public BranchLicenseSetupModel GetBranchLicenseByClientCode(string clientCode, int branchId, bool inventoryIsLicensed)
        {
            var clientRepository = new ErpClientRepository(_connectionString);
            ClientModel client = clientRepository.GetClientByCode(clientCode);
            BranchModel branch = clientRepository.GetBranchByCode(branchId) ?? new BranchModel { BranchId = branchId };

            var model = new BranchLicenseSetupModel { BranchId = branch.BranchId, Name = branch.Name, NameAr = branch.NameAr };
            if (client.LicenseByClient)
            {
                int code = client.ClientCode.GetValueOrDefault();
                model.UsersCountLicense = GetEncryptionLicenseCount(client.UsersCountLicense, code);
                model.InventoryBranchCountLicense = GetEncryptionLicenseCount(client.InventoryBranchCountLicense, code);
                model.InventoryBranchCountAboveLicense = GetEncryptionLicenseCount(client.InventoryBranchAboveCount, code);
            }
            else
            {
                int code = branch.BranchCode.GetValueOrDefault();
                model.UsersCountLicense = GetEncryptionLicenseCount(branch.UsersCountLicense, code);
                model.InventoryBranchCountLicense = GetEncryptionLicenseCount(branch.InventoryBranchCountLicense, code);
                model.InventoryBranchCountAboveLicense = GetEncryptionLicenseCount(branch.InventoryBranchCountAboveLicense, code);
            }

            if (!string.IsNullOrEmpty(branch.DatabaseName))
            {
                using IDbConnection cnn = new SqlConnection(branch.BranchAppConnection);
                model.ActiveUserCount = cnn.ExecuteScalar<int>("SELECT COUNT(1) FROM [dbo].[SecurityUser] WHERE [IsActive] = 1");
                if (inventoryIsLicensed)
                {
                    model.InvStoreCount = cnn.ExecuteScalar<int>("SELECT COUNT(1) FROM [Inv].[Store]");
                }
            }
            return model;
        }

        /// <summary>
        /// The client's branches with their users' licence counts (decrypted for each branch's code).
        /// </summary>
        public List<BranchLicenseSetupModel> GetBranchListByClientCode(string clientCode)
        {
            return new ErpClientRepository(_connectionString).GetBranchListByClientCode(clientCode)
                .Select(branch => new BranchLicenseSetupModel
                {
                    BranchId = branch.BranchId,
                    Name = branch.Name,
                    NameAr = branch.NameAr,
                    UsersCountLicense = GetEncryptionLicenseCount(branch.UsersCountLicense, branch.BranchCode.GetValueOrDefault()),
                    InventoryBranchCountLicense = GetEncryptionLicenseCount(branch.InventoryBranchCountLicense, branch.BranchCode.GetValueOrDefault()),
                    InventoryBranchCountAboveLicense = GetEncryptionLicenseCount(branch.InventoryBranchCountAboveLicense, branch.BranchCode.GetValueOrDefault())
                }).ToList();
        }

        /// <summary>
        /// Saves the branches' names and visibility. Licence values are not written here: they come
        /// only from the licences issued for the client.
        /// </summary>
        public int UpdateBranchLst(List<BranchModel> branches)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            var count = 0;
            foreach (var branch in branches ?? new List<BranchModel>())
            {
                count += cnn.Execute(
                    "UPDATE [dbo].[Branches] SET Name = @Name, NameAr = @NameAr, IsVisible = @IsVisible WHERE BranchId = @BranchId",
                    new { branch.Name, branch.NameAr, branch.IsVisible, branch.BranchId });
            }
            return count;
        }
    }
}
