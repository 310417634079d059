/*
 * Returns the Offset12 rows for one year as ServiceChargeRatesModel objects carrying the year,
 * period, PerForG and PerForNG columns.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard.Payroll;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Payroll
{
    public class ServiceChargeRatesRepository : BaseRepository
    {
        public ServiceChargeRatesRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        public List<ServiceChargeRatesModel> GetServiceChargeRates(int pYear)
        {
            List<ServiceChargeRatesModel> lstServiceChargeRatesModel = new List<ServiceChargeRatesModel>();
            // The connection comes from CommonFunctions.GetConnectionStringByConfig rather than
            // the connection string passed to the constructor.
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder Sp = new StringBuilder();
                Sp.AppendLine("SELECT");
                Sp.AppendLine("src.[PYear],");
                Sp.AppendLine("src.[Period],");
                Sp.AppendLine("src.[PerForG],");
                Sp.AppendLine("src.[PerForNG]");
                Sp.AppendLine("from [dbo].[Offset12] src");
                // Only the year filters rows and there is no ORDER BY, so rows come back in
                // whatever order SQL Server returns.
                Sp.AppendLine("where src.PYear = @year");

                // Dapper maps columns to model properties by name; a year with no rows yields an
                // empty list.
                var lst = conn.Query<ServiceChargeRatesModel>(Sp.ToString(), new
                {
                    year = pYear
                }).ToList();

                lstServiceChargeRatesModel.AddRange(lst);
            }
            return lstServiceChargeRatesModel;
        }
    }
}
