/*
 * Data for referring an employee transaction: its body, subject, priority degree, code and serial,
 * how many attachments it already has, and three lists: the user's authorities, the location's
 * authorities and the action types.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class PrepareEmpTransactionReferralModel
    {
        public string EmpTransactionBody { get; set; }
        public string EmpTransactionSubject { get; set; }
        public int PriorityDegreeCode { get; set; }
        public int EmpTransactionCode { get; set; }
        public int TransactionSerial { get; set; }
        public int OldAttachmentCount { get; set; }
        public List<AuthorityModel> UserAuthoritiesList { get; set; }
        public List<AuthorityModel> LocationAuthoritiesList { get; set; }
        public List<ActionTypeModel> ActionTypesList { get; set; }
    }
}
