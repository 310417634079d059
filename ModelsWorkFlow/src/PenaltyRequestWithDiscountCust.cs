/*
 * Bundles a penalty request with its penalty amount and the employee's details. It also holds two
 * flags saying whether a signer's comment is required on approval or on refusal.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PenaltyRequestWithDiscountCust
    {
        public bool SignatureApprovedCommentMandatory { get; set; }
        /// <summary>
        /// Spelled Coment, the same as the matching property in PermissionCustomDetailDto.
        /// </summary>
        public bool SignatureRefusedComentMandatory { get; set; }
        public ApiPenaltyRequestModel PenaltyRequestNavigation { get; set; }
        public Models.WorkFlow.ApiDto.PenaltyAmount PenaltyAmountNavigation { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
    }
}
