using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmailNotificationLogDto
    {
        public bool Status { get; set; }
        public int AppModuleCode { get; set; } //#guess
        public string CCUsers { get; set; } //#guess
        public string CreatedBy { get; set; } //#guess
        public string ErrorMessage { get; set; } //#guess
        public int RequestTypeId { get; set; } //#guess
        public string ToUsers { get; set; } //#guess
        public int TransactionCode { get; set; } //#guess
    }
}
