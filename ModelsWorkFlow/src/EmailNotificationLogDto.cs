/*
 * Records one email notification attempt: a Status flag, recipient lists as text, an error
 * message, and the module, request type and transaction it concerns.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmailNotificationLogDto
    {
        public bool Status { get; set; }
        public int AppModuleCode { get; set; }
        public string CCUsers { get; set; }
        public int CreatedBy { get; set; }
        public string ErrorMessage { get; set; }
        public int RequestTypeId { get; set; }
        public string ToUsers { get; set; }
        public long TransactionCode { get; set; }
    }
}
