using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EmployeeLookupModel
    {
        public string Arabic_Name { get; set; }
        public DateTime ChatLastMessageDate { get; set; }
        public int ChatUnreadMessagesCount { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeGuide { get; set; }
        public string ImagePath { get; set; }
        public int LocationCode { get; set; }
        public string Name { get; set; }
        public bool? Sex { get; set; }
        public bool isFinancial { get; set; }
    }
}
