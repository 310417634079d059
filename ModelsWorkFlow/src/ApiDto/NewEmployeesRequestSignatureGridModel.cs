/*
 * Holds a grid row of one signature on a new employees request. It gives the signer, step, turn
 * and approval value, the comment and when it was signed, whether the budget is overloaded, and
 * the request type.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class NewEmployeesRequestSignatureGridModel
    {
        /// <summary>
        /// Approved is a byte? here, unlike the int? Approved of the other signature grid rows in
        /// these files.
        /// </summary>
        public byte? Approved { get; set; }
        public int? NewEmployeesRequestCode { get; set; }
        public int? NewEmployeesRequestSignatureCode { get; set; }
        public int? UserCode { get; set; }
        public string ApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? Turn { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string UserName { get; set; }
        public int? StepNumber { get; set; }
        public bool? IsOverloadBudget { get; set; }
        public int? RequestTypeCode { get; set; }
    }
}
