using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReportNewHireRequestModel
    {
        public bool? Closed { get; set; }
        public DateTime CreationDate { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int? NewHireRequestCode { get; set; }
        public int TrackCode { get; set; }
        public string Section { get; set; }
        public string Actual { get; set; } //#guess
        public string Budjet { get; set; } //#guess
        public DateTime? ContractDate { get; set; } //#guess
        public string EmployeeImage { get; set; } //#guess
        public DateTime? HiringDate { get; set; } //#guess
        public int LocationCode { get; set; } //#guess
        public decimal MaximumSalary { get; set; } //#guess
        public decimal MinimumSalary { get; set; } //#guess
        public string PositionName { get; set; } //#guess
        public decimal TotalSalary { get; set; } //#guess
        public byte[] Sig1 { get; set; }
        public byte[] Sig2 { get; set; }
        public byte[] Sig3 { get; set; }
        public byte[] Sig4 { get; set; }
        public byte[] Sig5 { get; set; }
        public byte[] Sig6 { get; set; }
        public byte[] Sig7 { get; set; }
        public DateTime? SigDate1 { get; set; }
        public DateTime? SigDate2 { get; set; }
        public DateTime? SigDate3 { get; set; }
        public DateTime? SigDate4 { get; set; }
        public DateTime? SigDate5 { get; set; }
        public DateTime? SigDate6 { get; set; }
        public DateTime? SigDate7 { get; set; }
        public string UserTypeNameArSig1 { get; set; }
        public string UserTypeNameArSig2 { get; set; }
        public string UserTypeNameArSig3 { get; set; }
        public string UserTypeNameArSig4 { get; set; }
        public string UserTypeNameArSig5 { get; set; }
        public string UserTypeNameArSig6 { get; set; }
        public string UserTypeNameArSig7 { get; set; }
        public string UserTypeNameSig1 { get; set; }
        public string UserTypeNameSig2 { get; set; }
        public string UserTypeNameSig3 { get; set; }
        public string UserTypeNameSig4 { get; set; }
        public string UserTypeNameSig5 { get; set; }
        public string UserTypeNameSig6 { get; set; }
        public string UserTypeNameSig7 { get; set; }
        public string CompanyName { get; set; } //#guess
        public string UserNameSig1 { get; set; } //#guess
        public string UserNameSig2 { get; set; } //#guess
        public string UserNameSig3 { get; set; } //#guess
        public string UserNameSig4 { get; set; } //#guess
        public string UserNameSig5 { get; set; } //#guess
        public string UserNameSig6 { get; set; } //#guess
        public string UserNameSig7 { get; set; } //#guess
        public string Department { get; set; }
        public string Division { get; set; }
    }
}
