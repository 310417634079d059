using System;
using Models.Base;

namespace BLL.Base
{
    /// <summary>
    /// Base of the repositories: the connection string of the branch database they work on, the
    /// language of the names they return, and the result of their last write (rows affected, or
    /// an OperationResult code).
    /// </summary>
    public class BaseRepository
    {
        public BaseRepository(string connectionString, Languages languageId)
        {
            ConnectionString = connectionString;
            LanguageId = languageId;
        }

        public string ConnectionString { get; protected set; }

        public Languages LanguageId { get; protected set; }

        public int OperationResult { get; set; }

        #region Expiry notifications

        /// <summary>
        /// The table of an expiring employee document, by the code of its alert.
        /// </summary>
        protected string GetExpiryNotificationTableName(EmailTemplateCodes code, string countryCode)
        {
            return ExpiryDocumentOf(code).Table;
        }

        /// <summary>
        /// The alias the document table takes in the queries that join it to Employees.
        /// </summary>
        protected string GetExpiryNotificationTableAliasName(EmailTemplateCodes code, string countryCode)
        {
            return ExpiryDocumentOf(code).Alias;
        }

        /// <summary>
        /// The flag of the Positions table that says the position needs the document.
        /// </summary>
        protected string GetExpiryNotificationColumnNameInPositionTable(EmailTemplateCodes code)
        {
            return ExpiryDocumentOf(code).PositionColumn;
        }

        /// <summary>
        /// The condition that keeps only active employees, on the Employees alias given.
        /// </summary>
        protected string GetActiveConditionString(string countryCode, string employeeAlias)
        {
            return $" AND {employeeAlias}.Active = 1 ";
        }

        private static (string Table, string Alias, string PositionColumn) ExpiryDocumentOf(EmailTemplateCodes code)
        {
            // The expiry lists pass either the document's code or its alert's code.
            if (code == EmailTemplateCodes.HealthCard || code == EmailTemplateCodes.AlertD2)
                return ("[dbo].[HealthCard]", "hc", "HasHealthCard");
            if (code == EmailTemplateCodes.DrivingLicense || code == EmailTemplateCodes.AlertD3)
                return ("[dbo].[EmployeeDrivingLicence]", "dl", "HasDrivingLicense");
            if (code == EmailTemplateCodes.RescueCertificate || code == EmailTemplateCodes.AlertD4)
                return ("[dbo].[RescueCertificate]", "rc", "HasRescueCertificate");
            if (code == EmailTemplateCodes.SkillTestCertificate || code == EmailTemplateCodes.AlertD5)
                return ("[dbo].[SkillTestCertificate]", "stc", "HasSkillTestCertificate");
            if (code == EmailTemplateCodes.MarineCertificate || code == EmailTemplateCodes.AlertD6)
                return ("[dbo].[MarineCertificate]", "mc", "HasMarineCertificate");
            if (code == EmailTemplateCodes.WorkPermission || code == EmailTemplateCodes.AlertD8)
                return ("[dbo].[WorkPermissions]", "wp", "HasWorkPermission");
            throw new ArgumentOutOfRangeException(nameof(code), code, "No employee document table for this alert.");
        }

        #endregion
    }
}
