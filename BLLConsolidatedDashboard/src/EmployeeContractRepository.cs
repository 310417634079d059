/*
 * Builds a per-contract headcount report across up to five branches, each with its own payroll
 * database. The public method takes the central contract list from the first branch's payroll
 * database only, making one report row per contract. It then runs a per-branch count query against
 * a payroll table named after the year and period. It merges each branch's counts into that row by
 * contract code and sums them. Branch connection details come from a branch repository built on
 * the client connection string; the payroll login comes from application settings.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using BLL.Base;
using Models.Base;
using DAL.Common;
using Models.ConsolidatedDashboard;
using Dapper;
using System.Data.SqlClient;
using System.Data;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using Models.Common;

namespace BLL.ConsolidatedDashboard
{
    /// <summary>
    /// Repository for contract headcount statistics; the shared base receives the general
    /// connection string and language.
    /// </summary>
    public class EmployeeContractRepository : BaseRepository
    {
        /// <summary>
        /// Passed to every BranchRepository created here, alongside the client connection string.
        /// </summary>
        private readonly string _clientCode;
        private readonly string _clientConnectionString;

        /// <summary>
        /// The client connection string reaches the branch lookups, while connectionString and
        /// languageId go to the base repository.
        /// </summary>
        public EmployeeContractRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId) :
            base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;

        }



        /// <summary>
        /// Looks up the branch to find its payroll server and database, then reads central
        /// contracts there; a null pCentralContractCode returns all contracts, otherwise only the
        /// matching one.
        /// </summary>
        private List<EmployeeContractModel> GetCentralContracts(int branchCode, int? pCentralContractCode)
        {
            var branchRepo = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branchModel = branchRepo.GetById(branchCode);

            using (IDbConnection db = new SqlConnection(@"data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                StringBuilder sqlQuery = new StringBuilder();

                // The language id is sent as langCode, and only value 1 selects Arabic_Name; any
                // other value falls back to Name.
                sqlQuery.AppendLine("select case when @langCode = 1 then cent.Arabic_Name else cent.Name end  as ContractName , cent.ContractCode  ");
                sqlQuery.AppendLine("from  [dbo].[CentralContract] as cent");
                sqlQuery.AppendLine("where @CentralContractCode is null or cent.ContractCode=@CentralContractCode ");
                sqlQuery.AppendLine("order by cent.ContractCode ");

                // On any exception during the query, an empty list is returned, so the caller
                // builds a report with no rows.
                try
                {
                    var result = db.Query<EmployeeContractModel>(sqlQuery.ToString(), new { langCode = LanguageId, CentralContractCode = pCentralContractCode }).ToList();

                    return result;
                }
                catch (Exception)
                {

                    return new List<EmployeeContractModel>();
                }
            }
        }


        /// <summary>
        /// Counts active employees per central contract in one branch's payroll table for the given
        /// year and period, optionally restricted to one contract code.
        /// </summary>
        private List<EmployeeContractModel> GetContractEmployeeStatisticsReport(int? pYear, int? period, int? contractCode, BranchModel branchModel)
        {
            string connectionStr = @"data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;";
            // Builds the period table name from pYear followed by period padded to two digits; for
            // example, period 7 gives a suffix ending in "07", and a null pYear contributes
            // nothing. A null period throws here, outside the try, so that exception reaches the
            // caller.
            string payrollTableName = $"dbo.X_Employees{pYear}{period.Value.ToString("00")}";

            try
            {
                using (IDbConnection db = new SqlConnection(connectionStr))
                {
                    StringBuilder sqlQuery = new StringBuilder();

                    sqlQuery.AppendLine("select  count(Emp.EmployeeCode) EmpCount  ,case when @langCode = 1 then cent.Arabic_Name else cent.Name end  as ContractName , cent.ContractCode  ");
                    sqlQuery.AppendLine("from  [dbo].[CentralContract] as cent");
                    // Central contracts map to branch contracts through CentralCode, and employees
                    // hang off the branch contract code.
                    sqlQuery.AppendLine("left outer join Contract on cent.ContractCode=Contract.CentralCode");
                    sqlQuery.AppendLine("left outer join " + payrollTableName + " as Emp on Emp.ContractCode = Contract.ContractCode");
                    // Because the filter requires Emp.Active=1, contracts with no active employee
                    // rows produce no result row at all, rather than a zero count.
                    sqlQuery.AppendLine("where  Emp.Active=1  and (@ContractCode is null or cent.ContractCode=@ContractCode)  ");
                    // Grouping on both name columns plus the code yields one row per central
                    // contract, with count of non-null employee codes.
                    sqlQuery.AppendLine("group by cent.Arabic_Name,cent.Name ,cent.ContractCode  ");
                    sqlQuery.AppendLine("order by cent.ContractCode ");


                    var result = db.Query<EmployeeContractModel>(sqlQuery.ToString(), new { langCode = LanguageId, ContractCode = contractCode }).ToList();

                    return result;
                }

            }
            catch (Exception)
            {

                return new List<EmployeeContractModel>();
            }

        }



        /// <summary>
        /// Returns one row per central contract, with branch names and counts in slots 1 to 5
        /// following the order of branchCodesLst; codes beyond the fifth are ignored, and an empty
        /// list returns an empty report.
        /// </summary>
        public List<ContractEmployeeStatisticsModel> GetAllContractEmployeeStatisticsReport(int? pYear, int? period, int? pCentralContractCode, List<int> branchCodesLst)
        {
            var reportLst = new List<ContractEmployeeStatisticsModel>();
            // The contract list comes from the first branch only, so contracts existing only in
            // later branches never get a row.
            var centralContractList = branchCodesLst.Any() ? GetCentralContracts(branchCodesLst[0], pCentralContractCode) : new List<EmployeeContractModel>();

            var branchRepo = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);

            for (int i = 0; i < centralContractList.Count; i++)
            {
                var item = new ContractEmployeeStatisticsModel();

                // A null period is shown as "00" here, but the per-branch queries below still need
                // a value.
                item.DateValue = " Master Manpower For Manth (" + period.GetValueOrDefault().ToString("00") + ")";
                item.ContractCode = centralContractList[i].ContractCode;
                item.ContractName = centralContractList[i].ContractName;

                reportLst.Add(item);
            }

            // Placeholders for unused slots; each is only filled when the list has enough branch
            // codes, and the guarded blocks below never read an unfilled one.
            var branchModel1 = new BranchModel();
            var contractEmployeeStatisticsLst1 = new List<EmployeeContractModel>();

            var branchModel2 = new BranchModel();
            var contractEmployeeStatisticsLst2 = new List<EmployeeContractModel>();

            var branchModel3 = new BranchModel();
            var contractEmployeeStatisticsLst3 = new List<EmployeeContractModel>();

            var branchModel4 = new BranchModel();
            var contractEmployeeStatisticsLst4 = new List<EmployeeContractModel>();

            var branchModel5 = new BranchModel();
            var contractEmployeeStatisticsLst5 = new List<EmployeeContractModel>();

            // Each slot is filled only when the list has at least that many codes; for example,
            // three codes fill slots 1 to 3 and leave 4 and 5 untouched.
            if (branchCodesLst.Any())
            {
                branchModel1 = branchRepo.GetById(branchCodesLst[0]);
                contractEmployeeStatisticsLst1 = GetContractEmployeeStatisticsReport(pYear, period, pCentralContractCode, branchModel1);
            }
            if (branchCodesLst.Count > 1)
            {
                branchModel2 = branchRepo.GetById(branchCodesLst[1]);
                contractEmployeeStatisticsLst2 = GetContractEmployeeStatisticsReport(pYear, period, pCentralContractCode, branchModel2);
            }
            if (branchCodesLst.Count > 2)
            {
                branchModel3 = branchRepo.GetById(branchCodesLst[2]);
                contractEmployeeStatisticsLst3 = GetContractEmployeeStatisticsReport(pYear, period, pCentralContractCode, branchModel3);
            }
            if (branchCodesLst.Count > 3)
            {
                branchModel4 = branchRepo.GetById(branchCodesLst[3]);
                contractEmployeeStatisticsLst4 = GetContractEmployeeStatisticsReport(pYear, period, pCentralContractCode, branchModel4);
            }
            if (branchCodesLst.Count > 4)
            {
                branchModel5 = branchRepo.GetById(branchCodesLst[4]);
                contractEmployeeStatisticsLst5 = GetContractEmployeeStatisticsReport(pYear, period, pCentralContractCode, branchModel5);
            }

            // Despite the name, each iteration handles one contract row and fills every branch
            // slot for it.
            foreach (var branch in reportLst)
            {
                if (branchCodesLst.Any())
                {
                    // Any language other than English uses the branch's NameAr.
                    branch.BranchName1 = LanguageId == Languages.English ? branchModel1.Name : branchModel1.NameAr;

                    // Matches by contract code; if the branch returned no row for this contract,
                    // the count keeps the model's default.
                    var item1 = contractEmployeeStatisticsLst1.FirstOrDefault(w => w.ContractCode == branch.ContractCode);

                    if (item1 != null)
                    {
                        branch.EmpCountB1 = item1.EmpCount;
                    }
                }

                if (branchCodesLst.Count > 1)
                {
                    branch.BranchName2 = LanguageId == Languages.English ? branchModel2.Name : branchModel2.NameAr;

                    var item2 = contractEmployeeStatisticsLst2.FirstOrDefault(w => w.ContractCode == branch.ContractCode);

                    if (item2 != null)
                    {
                        branch.EmpCountB2 = item2.EmpCount;
                    }
                }

                if (branchCodesLst.Count > 2)
                {
                    branch.BranchName3 = LanguageId == Languages.English ? branchModel3.Name : branchModel3.NameAr;


                    var item3 = contractEmployeeStatisticsLst3.FirstOrDefault(w => w.ContractCode == branch.ContractCode);

                    if (item3 != null)
                    {
                        branch.EmpCountB3 = item3.EmpCount;
                    }
                }
                if (branchCodesLst.Count > 3)
                {
                    branch.BranchName4 = LanguageId == Languages.English ? branchModel4.Name : branchModel4.NameAr;

                    var item4 = contractEmployeeStatisticsLst4.FirstOrDefault(w => w.ContractCode == branch.ContractCode);

                    if (item4 != null)
                    {
                        branch.EmpCountB4 = item4.EmpCount;
                    }
                }

                if (branchCodesLst.Count > 4)
                {
                    branch.BranchName5 = LanguageId == Languages.English ? branchModel5.Name : branchModel5.NameAr;

                    var item5 = contractEmployeeStatisticsLst5.FirstOrDefault(w => w.ContractCode == branch.ContractCode);

                    if (item5 != null)
                    {
                        branch.EmpCountB5 = item5.EmpCount;
                    }
                }

                // The total adds all five slots, so slots that were never filled contribute their
                // default value.
                branch.EmpCountContracts = branch.EmpCountB1 + branch.EmpCountB2 + branch.EmpCountB3 + branch.EmpCountB4 + branch.EmpCountB5;

            }

            return reportLst;
        }
    }
}
