using CrystalDecisions.CrystalReports.Engine;
using DALTATOWeb.Helper;

namespace DALTATO.ExtensionMethods
{
    /// <summary>
    /// Prepares a Crystal report outside a web request (mailing threads, the notification service),
    /// where the branch comes from a CrystalReportThreadModel instead of the session.
    /// </summary>
    public static class CrystalReportHelperThread
    {
        /// <summary>
        /// Loads the report at reportPath on the branch database, or on the payroll database when
        /// attendance and salaries are read from payroll, with its record selection and the header
        /// values of formulaFields; a non-empty year and month are passed as the parameters Year and Month.
        /// The caller exports, closes and disposes it.
        /// </summary>
        public static ReportDocument ConfigureCrystalReport(string reportPath, string selectionFormula, FormulaFieldModel formulaFields, CrystalReportThreadModel threadModel, string year, string month, bool isReadFromPayRoll)
        {
            var report = new ReportDocument();
            report.Load(reportPath);

            var fromPayroll = isReadFromPayRoll && !string.IsNullOrEmpty(threadModel.PayrollDataBaseName);
            var server = fromPayroll && !string.IsNullOrEmpty(threadModel.PayrollServerName) ? threadModel.PayrollServerName : threadModel.BranchServerName;
            var database = fromPayroll ? threadModel.PayrollDataBaseName : threadModel.BranchDatabaseName;
            report.SetDatabaseLogon(string.Empty, string.Empty, server, database);

            report.RecordSelectionFormula = selectionFormula;

            if (formulaFields != null)
            {
                SetIfGiven(report, "Company", formulaFields.Company);
                SetIfGiven(report, "UserName", formulaFields.UserName);
                SetIfGiven(report, "MyMonth", formulaFields.MyMonth);
                SetIfGiven(report, "ConMonth", formulaFields.ConMonth);
                SetIfGiven(report, "MyYear", formulaFields.MyYear);
            }
            SetIfGiven(report, "Year", year);
            SetIfGiven(report, "Month", month);
            return report;
        }

        private static void SetIfGiven(ReportDocument report, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                report.SetParameterValue(name, value);
            }
        }
    }
}
