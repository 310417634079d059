using CrystalDecisions.CrystalReports.Engine;
using DALTATO.ExtensionMethods;
using DALTATOWeb.Helper;

namespace ERPWeb.Helper
{
    /// <summary>
    /// Prepares a Crystal report inside a web request, on the database of the branch the user works in.
    /// </summary>
    public static class CrystalReportHelper
    {
        /// <summary>
        /// Loads the report at reportPath on the selected branch's database, with its record selection
        /// and the header values of formulaFields. The caller exports, closes and disposes it.
        /// </summary>
        public static ReportDocument ConfigureCrystalReport(string reportPath, string selectionFormula, FormulaFieldModel formulaFields)
        {
            var threadModel = new CrystalReportThreadModel
            {
                BranchNameAr = CommonHelper.BranchNameAr,
                UserName = CommonHelper.CurrentUser.UserName,
                BranchServerName = CommonHelper.BranchServerName,
                BranchDatabaseName = CommonHelper.BranchDatabaseName,
                PayrollServerName = CommonHelper.PayrollServerName,
                PayrollDataBaseName = CommonHelper.PayrollDataBaseName
            };
            return CrystalReportHelperThread.ConfigureCrystalReport(reportPath, selectionFormula, formulaFields, threadModel, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Loads the report as below, with year as its parameter and no month.
        /// </summary>
        public static ReportDocument ConfigureCrystalReport(string reportPath, string selectionFormula, FormulaFieldModel formulaFields, string year)
        {
            return ConfigureCrystalReport(reportPath, selectionFormula, formulaFields, year, string.Empty, false, false, false);
        }

        /// <summary>
        /// Loads the report as above, with year and month as parameters, on the payroll database when
        /// isReadFromPayRoll; keepSavedData leaves the data saved in the report file (no database logon);
        /// withSecurityUserLogin passes formulaFields.SecurityUserLogin as the parameter SecurityUserLogin.
        /// </summary>
        public static ReportDocument ConfigureCrystalReport(string reportPath, string selectionFormula, FormulaFieldModel formulaFields, string year, string month, bool isReadFromPayRoll, bool keepSavedData, bool withSecurityUserLogin)
        {
            ReportDocument report;
            if (keepSavedData)
            {
                report = new ReportDocument();
                report.Load(reportPath);
                report.RecordSelectionFormula = selectionFormula;
            }
            else
            {
                var threadModel = new CrystalReportThreadModel
                {
                    BranchNameAr = CommonHelper.BranchNameAr,
                    UserName = CommonHelper.CurrentUser.UserName,
                    BranchServerName = CommonHelper.BranchServerName,
                    BranchDatabaseName = CommonHelper.BranchDatabaseName,
                    PayrollServerName = CommonHelper.PayrollServerName,
                    PayrollDataBaseName = CommonHelper.PayrollDataBaseName
                };
                report = CrystalReportHelperThread.ConfigureCrystalReport(reportPath, selectionFormula, formulaFields, threadModel, year, month, isReadFromPayRoll);
            }
            if (withSecurityUserLogin && formulaFields?.SecurityUserLogin != null)
            {
                report.SetParameterValue("SecurityUserLogin", formulaFields.SecurityUserLogin.Value);
            }
            return report;
        }
    }
}
