using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CustomSaveOtherEmployeeTrackModel
    {
        public int? employeeCode { get; set; }
        public string isAdd { get; set; }
        public string sectionCodes { get; set; }
        public int? statusId { get; set; }
        public string OtherEmployeeTrackList { get; set; }
    }
}
