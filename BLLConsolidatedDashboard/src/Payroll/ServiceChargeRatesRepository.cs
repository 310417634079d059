/*
 * Reads one service charge rate for a given year and period from each selected branch's payroll
 * database and returns it as a chart entry for each branch that has a matching row. The type
 * argument picks one of two rate columns, and the rate is copied from count into value so the
 * chart can use either field.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.Common;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Payroll;
using Models.ConsolidatedDashboard.Personnel;
using Models.DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;


namespace BLL.ConsolidatedDashboard.Payroll
{
    public class ServiceChargeRatesRepository : BaseRepository
    {
        private readonly string _clientCode;
        private readonly string _clientConnectionString;

        public ServiceChargeRatesRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId) : base(connectionString,
            languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// Branches with no Offset12 row for the year and period, or whose query throws, are left
        /// out. The order follows the branch list.
        /// </summary>
        public List<ChartModel> GetServiceChargeRates(List<int> branchesIdz, int pYear, int period, int type)
        {
            var list = new List<ChartModel>();
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);

            var branchList = branchRepository.GetBranchesByIds(branchesIdz);
            foreach (var item in branchList)
            {
                try
                {
                    var connection = "data source=" + item.PayrollServerName + ";initial catalog=" + item.PayrollDataBaseName +
                        ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;";

                    using (IDbConnection conn = new SqlConnection(connection))
                    {
                        var qry = new StringBuilder();
                        qry.AppendLine("SELECT");
                        // type 1 reads PerForG. Any other value reads PerForNG.
                        qry.AppendLine("case when @type = 1 then src.[PerForG] else src.[PerForNG] end as [count]");
                        qry.AppendLine("from [dbo].[Offset12] src");
                        qry.AppendLine("where src.PYear = @year and src.Period = @period");
                        // The column is aliased count so Dapper fills ChartModel.count directly.
                        // If several rows match, only the first is used.
                        var count = conn.Query<ChartModel>(qry.ToString(), new { year = pYear, period = period, type = type })
                                .FirstOrDefault();
                        if (count != null)
                        {
                            // The other fields come from the branch, with Name or NameAr chosen by
                            // language as in the other payroll charts.
                            count.category = LanguageId == Languages.Foreign ? item.Name : item.NameAr;
                            count.FieldCode = item.BranchCode;
                            count.color = item.BranchColor;
                            count.value = count.count;
                            list.Add(count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in one branch is printed to the console and the loop moves on to
                    // the next branch.
                    Console.WriteLine(ex);
                }
            }
            return list;
        }
    }
}
