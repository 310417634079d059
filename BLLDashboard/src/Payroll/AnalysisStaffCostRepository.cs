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
    /// <summary>
    /// Reads the staff cost of a section per employee and month from the yearly payroll results (ResultNet{year}).
    /// </summary>
    public class AnalysisStaffCostRepository : BaseRepository
    {
        public AnalysisStaffCostRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        /// <summary>
        /// The years that have a payroll result table (ResultNet followed by the year), newest first.
        /// </summary>
        public List<int> GetYears()
        {
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                return conn.Query<int>("SELECT CAST(SUBSTRING([name], 10, 4) AS int) FROM sys.tables WHERE [name] LIKE 'ResultNet[0-9][0-9][0-9][0-9]' ORDER BY [name] DESC").ToList();
            }
        }

        /// <summary>
        /// The cost of each employee of the section in each month of the year; the year names the table, so it must be one GetYears gives.
        /// </summary>
        public List<AnalysisStaffCostModel> GetAnalysisStaffCostDetails(string sectionCode, int year)
        {
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder Sp = new StringBuilder();
                Sp.AppendLine("SELECT emp.[EmployeeCode], e.[Name], e.[Arabic_Name], emp.[Period], SUM(emp.[TotalSalary]) AS [TotalSalary], SUM(emp.[Net]) AS [Net]");
                Sp.AppendLine($"FROM [dbo].[ResultNet{year}] emp");
                Sp.AppendLine("INNER JOIN [dbo].[Employees] e ON e.[EmployeeCode] = emp.[EmployeeCode]");
                Sp.AppendLine("WHERE emp.[SectionCode] = @sectionCode");
                Sp.AppendLine("GROUP BY emp.[EmployeeCode], e.[Name], e.[Arabic_Name], emp.[Period]");
                Sp.AppendLine("ORDER BY emp.[EmployeeCode], emp.[Period]");

                return conn.Query<AnalysisStaffCostModel>(Sp.ToString(), new { sectionCode }).ToList();
            }
        }
    }
}
