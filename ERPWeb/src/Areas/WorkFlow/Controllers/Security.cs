/*
 * Groups privilege ids as nested types of one static class, so callers write
 * Security.SecurityPrivilege, Security.Workflow or Security.Recruit.SecurityPrivilegeEnum and cast
 * the member to int for a permission check. The three groups take separate blocks of ids that do
 * not overlap.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow setup, signature and recruitment screens, grouped as the screens name them (from 41421).
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// Covers health certificate types, loan types and replacement employees, numbered without
        /// gaps from 41421 to 41431.
        /// </summary>
        public enum SecurityPrivilege
        {
            HealthCertificateTypeList = 41421,
            AddHealthCertificateType = 41422,
            EditHealthCertificateType = 41423,
            DeleteHealthCertificateType = 41424,
            LoanTypeList = 41425,
            AddLoanType = 41426,
            EditLoanType = 41427,
            SaveLoanType = 41428,
            DeleteLoanType = 41429,
            ReplacementEmployee = 41430,
            SaveReplacementEmployee = 41431,
        }
        /// <summary>
        /// Covers bonus signatures and the vacation policy screens, from 41441 to 41448.
        /// </summary>
        public enum Workflow
        {
            BonusSignature = 41441,
            BonusSignatureSave = 41442,
            BonusSignatureHistory = 41443,
            VacctionsPolicy = 41444,
            VacctionsPolicyEdit = 41445,
            VacctionsPolicyAdd = 41446,
            VacctionsPolicySave = 41447,
            VacctionsPolicyDelete = 41448,
        }
        /// <summary>
        /// Only the static class Recruit holds this enum. Written as
        /// Security.Recruit.SecurityPrivilegeEnum, it stays apart from the top-level
        /// SecurityPrivilegeEnum in this namespace, which has the same name but other ids.
        /// </summary>
        public static class Recruit
        {
            public enum SecurityPrivilegeEnum
            {
                JobOfferAcceptanceOrRejection = 41461,
                JobOfferAcceptance = 41462,
                JobOfferRejection = 41463,
                JobOfferReport = 41464,
                JobOfferReportWithSignature = 41465,
            }
        }
    }
}
