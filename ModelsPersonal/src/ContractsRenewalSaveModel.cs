/*
 * The contract renewal fields posted to be saved, the same set as the grid row, with each date
 * both as DateTime and as Hijri text.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class ContractsRenewalSaveModel
    {
        public int? ContractsRenewalCode { get; set; }
        public int? EmployeeCode { get; set; }
        public byte? ContractCode { get; set; }
        public DateTime? ContractDate { get; set; }
        public string ContractDateHijri { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public string ContractExpireDateHijri { get; set; }
    }
}
