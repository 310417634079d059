/*
 * Holds privilege ids as int constants, so callers pass them to permission checks without a cast.
 * Because they are const, each value is copied into the code that uses it at compile time.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check SecurityPrivilegeCode (from 41251).
    /// </summary>
    public static class SecurityPrivilegeCode
    {
        /// <summary>
        /// The health certificate request privileges use ids 41251 to 41257.
        /// </summary>
        public const int HealthCertificateRequest_View = 41251;
        public const int HealthCertificateRequest_Add = 41252;
        public const int HealthCertificateRequest_AddOtherPeople = 41253;
        public const int HealthCertificateRequest_AddMultiEmployee = 41254;
        public const int HealthCertificateRequest_Delete = 41255;
        public const int HealthCertificateRequest_Cancel = 41256;
        public const int HealthCertificateRequest_Edit = 41257;
        /// <summary>
        /// The overtime request privileges continue the sequence from 41258 to 41262.
        /// </summary>
        public const int WFOverTimeApiRequestIndex = 41258;
        public const int WFOverTimeRequestAdd = 41259;
        public const int WFOverTimeRequestEdit = 41260;
        public const int WFOverTimeRequestDelete = 41261;
        public const int WFOverTimeRequestCancel = 41262;
    }
}
