/*
 * Holds one WhatsApp log entry: the mobile number, request type, transaction and module codes, the
 * Status flag and the response text.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class WhatsAppNotificationLogDto
    {
        public bool Status { get; set; }
        public int AppModuleCode { get; set; }
        public string CreatedBy { get; set; }
        public string Mobile { get; set; }
        public int RequestTypeId { get; set; }
        public string ResponseMessage { get; set; }
        public int TransactionCode { get; set; }
    }
}
