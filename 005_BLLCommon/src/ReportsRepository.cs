using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The report settings of the branch database (tables Reports and ParameterReport): a report
    /// and the parameters it is searched by.
    /// </summary>
    public class ReportsRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;

        public ReportsRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The report of this code (its file name in ReportName); throws when there is none.
        /// </summary>
        public ReportsModel GetReportById(int reportCode)
        {
            return _dbContext.Set<Reports>().Where(p => p.ReportCode == reportCode).Select(p => new ReportsModel
            {
                ReportCode = p.ReportCode,
                ReportName = p.ReportName,
                ReportNameEn = p.ReportNameEn,
                AllClient = p.AllClient,
                FixedFormula = p.FixedFormula,
                ShowMonthAndYear = p.ShowMonthAndYear
            }).Single();
        }

        /// <summary>
        /// The reports of a module (ReportsAppModule), each with the users and groups allowed to see it.
        /// </summary>
        public List<ReportsModel> GetReports(int appModuleCode)
        {
            return _dbContext.Set<Reports>().Where(p => p.ReportsAppModules.Any(m => m.AppModuleCode == appModuleCode)).OrderBy(p => p.ReportCode)
                .Select(p => new ReportsModel
                {
                    ReportCode = p.ReportCode,
                    ReportName = p.ReportName,
                    ReportNameEn = p.ReportNameEn,
                    AllClient = p.AllClient,
                    FixedFormula = p.FixedFormula,
                    ShowMonthAndYear = p.ShowMonthAndYear,
                    ReportSecurityUsers = p.ReportSecurityUsers.Select(u => new ReportSecurityUserModel { SecurityUserCode = u.SecurityUserCode }).ToList(),
                    ReportSecurityGroups = p.ReportSecurityGroups.Select(g => new ReportSecurityGroupModel { SecurityGroupCode = g.SecurityGroupCode }).ToList()
                }).ToList();
        }

        /// <summary>
        /// The parameters of a report, named in the user's language.
        /// </summary>
        public List<LookupModel> GetReportParameters(int reportCode)
        {
            return _dbContext.Set<ParameterReport>().Where(p => p.ReportCode == reportCode).OrderBy(p => p.ParameterReportCode)
                .ToList()
                .Select(p => new LookupModel
                {
                    LookupCode = p.ParameterReportCode,
                    LookupName = LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name,
                    LookupNameAr = p.Arabic_Name
                }).ToList();
        }

        /// <summary>
        /// The tables of the branch database a drop-down filter can take its choices from.
        /// </summary>
        public List<string> GetAllLookupTable()
        {
            using (var securityRepository = new SecurityRepository(ConnectionString, LanguageId))
            {
                return securityRepository.GetTableNames();
            }
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
