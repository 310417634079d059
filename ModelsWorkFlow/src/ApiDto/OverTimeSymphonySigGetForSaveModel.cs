/*
 * Bundles an overtime request with its employee, employee id and file name for saving a signature,
 * along with the two comment-mandatory settings.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class OverTimeSymphonySigGetForSaveModel
    {
        public OverTimeSymphonyRequestModel OverTimeRequest { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        /// <summary>
        /// The approved setting is a string, while the refused one is a bool.
        /// </summary>
        public string SignatureApprovedComentMandatory { get; set; }
        public string RequestFileName { get; set; }
        public Models.Personal.EmployeeModel Employee { get; set; }
        public int? EmployeeId { get; set; }
    }
}
