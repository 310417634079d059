using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.License;
using Models.Base;
using Models.DALTATOWebClients;

namespace BLL.Common
{
    /// <summary>
    /// Reads a customer's licences from the licence database so that they can be copied into the
    /// client database. The counts and licence numbers come as the licence database keeps them,
    /// encrypted; nothing here reads or changes them.
    /// </summary>
    public class CustomerLicenseRepository : BaseRepository, IDisposable
    {
        private readonly LicenseEntities _dbContext;
        private bool _disposed;

        public CustomerLicenseRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new LicenseEntities(connectionString);
        }

        /// <summary>
        /// Every customer (Company), code and names, by code.
        /// </summary>
        public List<ClientModel> GetAllClients()
        {
            return _dbContext.Companies.OrderBy(p => p.CustomerCode).ToList()
                .Select(p => new ClientModel { ClientCode = p.CustomerCode, ClientName = p.CompanyName, ClientNameAr = p.CompanyArabicName })
                .ToList();
        }

        /// <summary>
        /// The customer's licence counts and module licences; null for an unknown customer.
        /// </summary>
        public ClientModel GetCustomerLicenses(int customerCode)
        {
            var company = _dbContext.Companies.FirstOrDefault(p => p.CustomerCode == customerCode);
            if (company == null)
            {
                return null;
            }

            return new ClientModel
            {
                ClientCode = company.CustomerCode,
                ClientName = company.CompanyName,
                ClientNameAr = company.CompanyArabicName,
                EmployeesCountLicense = company.EmployeesCount,
                UsersCountLicense = company.UsersCount,
                ConcurrentUsersCountLicense = company.ConcurrentUsersCount,
                InventoryBranchCountLicense = company.InventoryBranchCount,
                InventoryBranchAboveCount = company.InventoryBranchAboveCount,
                HasWhatsAppService = company.HasWhatsAppService,
                LicenseByClient = company.LicenseByClient,
                ClientModuleLicenses = _dbContext.CustomerModuleLicenses.Where(p => p.CustomerCode == customerCode).ToList()
                    .Select(p => new AppModuleClientModel
                    {
                        AppModuleCode = p.AppModuleCode,
                        ClientCode = p.CustomerCode,
                        IsLicensed = p.IsLicensed,
                        LicenseNumber = p.LicenseNumber
                    }).ToList()
            };
        }

        /// <summary>
        /// The licence counts and module licences of this site's customer's branch (appSettings
        /// ClientCode) with this branch code; null for an unknown branch.
        /// </summary>
        public BranchModel GetBranchLicenses(int branchCode)
        {
            int clientCode = Convert.ToInt32(ConfigurationManager.AppSettings["ClientCode"]);
            var branch = _dbContext.Branches.FirstOrDefault(p => p.BranchCode == branchCode && p.ClientCode == clientCode);
            if (branch == null)
            {
                return null;
            }

            return new BranchModel
            {
                ClientCode = branch.ClientCode,
                BranchCode = branch.BranchCode,
                Name = branch.Name,
                NameAr = branch.NameAr,
                EmployeesCountLicense = branch.EmployeesCountLicense,
                UsersCountLicense = branch.UsersCountLicense,
                ConcurrentUsersCountLicense = branch.ConcurrentUsersCountLicense,
                InventoryBranchCountLicense = branch.InventoryBranchCountLicense,
                InventoryBranchCountAboveLicense = branch.InventoryBranchCountAboveLicense,
                BranchModuleLicenses = _dbContext.AppModuleBranches.Where(p => p.BranchId == branch.BranchId).ToList()
                    .Select(p => new AppModuleClientModel
                    {
                        AppModuleCode = p.AppModuleCode,
                        ClientCode = branch.ClientCode,
                        IsLicensed = p.IsLicensed,
                        LicenseNumber = p.LicenseNumber
                    }).ToList()
            };
        }

        /// <summary>
        /// The codes of the modules licensed in the branch database this repository reads
        /// (AppModules.IsLicensed), as the branch keeps them.
        /// </summary>
        public List<int> GetAppModuleLicence(int clientCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                "SELECT [AppModuleCode] FROM [dbo].[AppModules] WHERE [IsLicensed] = 1 ORDER BY [AppModuleCode]").ToList();
        }

        /// <summary>
        /// The client's address for each API key (ClientAPIs of the client database).
        /// </summary>
        public List<ClientAPIWithURLModel> GetAllAPIsWithURL(int clientCode)
        {
            return DapperDataLayer.Query<ClientAPIWithURLModel>(ConnectionString,
                    "SELECT [ApiId], [ApiUrl], [IsActive] FROM [dbo].[ClientAPIs] WHERE [ClientCode] = @ClientCode ORDER BY [ApiId]",
                    new Dictionary<string, object> { { "ClientCode", clientCode } })
                .ToList();
        }

        /// <summary>
        /// The published API packages (APIs): each one's package file and port.
        /// </summary>
        public List<ClientAPIModel> GetAllAPIs()
        {
            return DapperDataLayer.Query<ClientAPIModel>(ConnectionString,
                "SELECT [ApiId], [FileName], [PortNo] FROM [dbo].[APIs] ORDER BY [ApiId]").ToList();
        }

        public ClientAPIModel GetAPIById(int apiId)
        {
            return DapperDataLayer.Query<ClientAPIModel>(ConnectionString,
                    "SELECT [ApiId], [FileName], [PortNo] FROM [dbo].[APIs] WHERE [ApiId] = @ApiId",
                    new Dictionary<string, object> { { "ApiId", apiId } })
                .FirstOrDefault();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
