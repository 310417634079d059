using System;
using BLL.Common;
using Models.Base;
using Models.Common;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The reports setting screen's check before a save, over the SQL Server stand-in: a report file name
    /// that another report already has is refused, the report's own name is not.
    /// </summary>
    public class ReportsSettingTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public void A_report_file_name_another_report_has_is_refused()
        {
            var repository = new ReportsRepository(BranchDatabase, Languages.English);
            string fileName = "Report" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".rpt";
            int reportCode = repository.Add(new ReportsModel { ReportName = fileName, AllClient = true });
            try
            {
                Assert.Equal(-1, repository.CheckValidate(new ReportsModel { ReportName = fileName }));
                Assert.Equal(1, repository.CheckValidate(new ReportsModel { ReportCode = reportCode, ReportName = fileName }));
            }
            finally
            {
                repository.Delete(reportCode);
            }
        }
    }
}
