using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class WhatsAppNotificationLogDto
    {
        public bool Status { get; set; }
        public int AppModuleCode { get; set; } //#guess
        public string CreatedBy { get; set; } //#guess
        public string Mobile { get; set; } //#guess
        public int RequestTypeId { get; set; } //#guess
        public string ResponseMessage { get; set; } //#guess
        public int TransactionCode { get; set; } //#guess
    }
}
