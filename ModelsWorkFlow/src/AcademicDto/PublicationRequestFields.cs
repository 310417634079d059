/*
 * Gathers the values of one publication request: the publication type and status, each as a Name
 * and NameAr pair, and the publication title. It ends with the requester, signatory and receiver
 * block. All members are strings, RequestDate included, so the filler decides every format.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class PublicationRequestFields
    {
        public string PublicationTypeName { get; set; }
        public string PublicationTypeNameAr { get; set; }
        public string PublicationStatusName { get; set; }
        public string PublicationStatusNameAr { get; set; }
        public string PublicationTitle { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string RequestDate { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string EmployeeCode { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
    }
}
