/*
 * One employee transaction: its attached files, body and date, its status and routing (track,
 * routing type, user type and whether it is the last step in the track), a comment, an optional
 * employee, a location and audit fields.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class EmpTransactionModel
    {
        public List<EmpTransactionFileModel> TransactionFiles { get; set; }
        /// <summary>
        /// NotificationUrl travels with the transaction, as the same field does on DecisionModel
        /// and AcceptTransactionModel.
        /// </summary>
        public string NotificationUrl { get; set; }
        public int? EmpTransactionCode { get; set; }
        public int EmpTransactionStatusCode { get; set; }
        public bool IsLastStepInTrack { get; set; }
        public int RoutingType { get; set; }
        public int TrackCode { get; set; }
        public int UserTypeCode { get; set; }
        public string Comment { get; set; }
        public int? EmployeeCode { get; set; }
        public string Body { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string TransactionDateHijri { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int LocationCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
    }
}
