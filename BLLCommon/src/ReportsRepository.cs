using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The report settings of the branch database (tables Reports and ParameterReport): a report
    /// and the parameters it is searched by, with the lookups its settings screen offers.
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
        public List<LookupTableModel> GetAllLookupTable()
        {
            using (var securityRepository = new SecurityRepository(ConnectionString, LanguageId))
            {
                return securityRepository.GetTableNames().Select(p => new LookupTableModel { TableName = p }).ToList();
            }
        }

        /// <summary>
        /// The tables the report filters (Parameter) of this category type take their choices from.
        /// </summary>
        public List<LookupTableModel> GetLookupTableByCategory(int categoryCode)
        {
            return DapperDataLayer.Query<LookupTableModel>(ConnectionString,
                    "SELECT DISTINCT [LookupTable] AS [TableName] FROM [dbo].[Parameter] WHERE [CategoryType] = @CategoryType AND [LookupTable] IS NOT NULL ORDER BY [LookupTable]",
                    new Dictionary<string, object> { { "CategoryType", categoryCode } })
                .ToList();
        }

        /// <summary>
        /// Every report, with the users and groups allowed to see it.
        /// </summary>
        public List<ReportsModel> GetAll()
        {
            return _dbContext.Set<Reports>().OrderBy(p => p.ReportCode).Select(ToModel).ToList();
        }

        private static readonly System.Linq.Expressions.Expression<Func<Reports, ReportsModel>> ToModel = p => new ReportsModel
        {
            ReportCode = p.ReportCode,
            ReportName = p.ReportName,
            ReportNameEn = p.ReportNameEn,
            AllClient = p.AllClient,
            FixedFormula = p.FixedFormula,
            ShowMonthAndYear = p.ShowMonthAndYear,
            ReportSecurityUsers = p.ReportSecurityUsers.Select(u => new ReportSecurityUserModel { SecurityUserCode = u.SecurityUserCode }).ToList(),
            ReportSecurityGroups = p.ReportSecurityGroups.Select(g => new ReportSecurityGroupModel { SecurityGroupCode = g.SecurityGroupCode }).ToList()
        };

        /// <summary>
        /// The parameters of a report (GetReportParameters).
        /// </summary>
        public List<LookupModel> GetAllReportParameters(int reportCode)
        {
            return GetReportParameters(reportCode);
        }

        /// <summary>
        /// The report of this code with the users and groups allowed to see it; null when there is none.
        /// </summary>
        public ReportsModel GetById(int reportCode)
        {
            return _dbContext.Set<Reports>().Where(p => p.ReportCode == reportCode).Select(ToModel).FirstOrDefault();
        }

        /// <summary>
        /// The report whose filters the report screen shows (GetById).
        /// </summary>
        public ReportsModel GetReportFilters(int reportCode)
        {
            return GetById(reportCode);
        }

        /// <summary>
        /// -1 when another report already has the report's Arabic or English file name, else 1.
        /// </summary>
        public int CheckValidate(ReportsModel model)
        {
            bool exists = _dbContext.Set<Reports>().Any(p => p.ReportCode != model.ReportCode
                && ((model.ReportName != null && p.ReportName == model.ReportName) || (model.ReportNameEn != null && p.ReportNameEn == model.ReportNameEn)));
            return exists ? -1 : 1;
        }

        /// <summary>
        /// Adds the report with its users and groups and returns its code; OperationResult holds the rows written.
        /// </summary>
        public int Add(ReportsModel model)
        {
            var report = new Reports();
            CopyTo(model, report);
            _dbContext.Set<Reports>().Add(report);
            OperationResult = _dbContext.SaveChanges();
            return report.ReportCode;
        }

        /// <summary>
        /// Writes the report's names, formula, flags, users and groups; OperationResult holds the rows written.
        /// </summary>
        public void Edit(ReportsModel model)
        {
            var report = _dbContext.Set<Reports>().Include(p => p.ReportSecurityUsers).Include(p => p.ReportSecurityGroups)
                .Single(p => p.ReportCode == model.ReportCode);
            _dbContext.Set<ReportSecurityUser>().RemoveRange(report.ReportSecurityUsers.ToList());
            _dbContext.Set<ReportSecurityGroup>().RemoveRange(report.ReportSecurityGroups.ToList());
            CopyTo(model, report);
            OperationResult = _dbContext.SaveChanges();
        }

        private static void CopyTo(ReportsModel model, Reports report)
        {
            report.ReportName = model.ReportName;
            report.ReportNameEn = model.ReportNameEn;
            report.AllClient = model.AllClient;
            report.FixedFormula = model.FixedFormula;
            report.ShowMonthAndYear = model.ShowMonthAndYear;
            foreach (var user in model.ReportSecurityUsers ?? new List<ReportSecurityUserModel>())
            {
                report.ReportSecurityUsers.Add(new ReportSecurityUser { SecurityUserCode = user.SecurityUserCode });
            }
            foreach (var group in model.ReportSecurityGroups ?? new List<ReportSecurityGroupModel>())
            {
                report.ReportSecurityGroups.Add(new ReportSecurityGroup { SecurityGroupCode = group.SecurityGroupCode });
            }
        }

        /// <summary>
        /// Removes the report with its parameters, modules, clients, countries, formulas, users and
        /// groups; OperationResult holds the rows removed.
        /// </summary>
        public void Delete(int reportCode)
        {
            var report = _dbContext.Set<Reports>().Include(p => p.ParameterReports).Include(p => p.ReportsAppModules).Include(p => p.ReportsClients)
                .Include(p => p.ReportsExceptCountries).Include(p => p.ReportsFormulas).Include(p => p.ReportSecurityUsers).Include(p => p.ReportSecurityGroups)
                .SingleOrDefault(p => p.ReportCode == reportCode);
            if (report == null)
            {
                OperationResult = 0;
                return;
            }
            _dbContext.Set<ParameterReport>().RemoveRange(report.ParameterReports.ToList());
            _dbContext.Set<ReportsAppModule>().RemoveRange(report.ReportsAppModules.ToList());
            _dbContext.Set<ReportsClient>().RemoveRange(report.ReportsClients.ToList());
            _dbContext.Set<ReportsExceptCountry>().RemoveRange(report.ReportsExceptCountries.ToList());
            _dbContext.Set<ReportsFormula>().RemoveRange(report.ReportsFormulas.ToList());
            _dbContext.Set<ReportSecurityUser>().RemoveRange(report.ReportSecurityUsers.ToList());
            _dbContext.Set<ReportSecurityGroup>().RemoveRange(report.ReportSecurityGroups.ToList());
            _dbContext.Set<Reports>().Remove(report);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// The countries a report can be hidden in (ReportCountry), by code.
        /// </summary>
        public List<ReportCountryModel> GetReportCountry()
        {
            return DapperDataLayer.Query<ReportCountryModel>(ConnectionString,
                "SELECT [ReportCountryCode], [Name], [Arabic_Name] FROM [dbo].[ReportCountry] ORDER BY [ReportCountryCode]").ToList();
        }

        /// <summary>
        /// The formulas a report can take (ReportVariableFormula), by code.
        /// </summary>
        public List<ReportVariableFormulaModel> GetReportVariableFormula()
        {
            return DapperDataLayer.Query<ReportVariableFormulaModel>(ConnectionString,
                "SELECT [ReportVariableFormulaCode], [FormulaName], [FormulaKey] FROM [dbo].[ReportVariableFormula] ORDER BY [ReportVariableFormulaCode]").ToList();
        }

        /// <summary>
        /// The columns a report can be sorted by (ReportSortTable), by code.
        /// </summary>
        public List<ReportSortTableModel> GetReportSortTable()
        {
            return DapperDataLayer.Query<ReportSortTableModel>(ConnectionString,
                "SELECT [ReportSortTableCode], [Name], [Arabic_Name], [TableName], [ColumnNameEn], [ColumnNameAr] FROM [dbo].[ReportSortTable] ORDER BY [ReportSortTableCode]").ToList();
        }

        /// <summary>
        /// The tables a report can be grouped by (ReportGroupTable), by code.
        /// </summary>
        public List<ReportGroupTableModel> GetLookupGroupTable()
        {
            return DapperDataLayer.Query<ReportGroupTableModel>(ConnectionString,
                "SELECT [ReportGroupTableCode], [Name] FROM [dbo].[ReportGroupTable] ORDER BY [ReportGroupTableCode]").ToList();
        }

        /// <summary>
        /// The columns a report can be grouped by (ReportGroupColumn), by code.
        /// </summary>
        public List<ReportGroupColumnModel> GetLookupGroupColumn()
        {
            return DapperDataLayer.Query<ReportGroupColumnModel>(ConnectionString,
                "SELECT [ReportGroupColumnCode], [Name], [Arabic_Name], [ColumnName], [TableName] FROM [dbo].[ReportGroupColumn] ORDER BY [ReportGroupColumnCode]").ToList();
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
