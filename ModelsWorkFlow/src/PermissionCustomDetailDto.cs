/*
 * Bundles a permission request with the employee's details, an attendance time string, an optional
 * shift type and a monthly permission count. It also holds flags saying whether a signer's comment
 * is required on refusal or on approval.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PermissionCustomDetailDto
    {
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public ApiPermissionRequestModel PermissionRequestNavigation { get; set; }
        public string TimeAttendance { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        public int? ShiftType { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from a count of zero.
        /// </summary>
        public int? PermissionCountPerMonth { get; set; }
    }
}
