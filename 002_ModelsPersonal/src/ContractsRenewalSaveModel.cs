/*
 * Data holder with two nullable codes, so either may be left unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class ContractsRenewalSaveModel
    {
        public int? ContractsRenewalCode { get; set; }
        public int? EmployeeCode { get; set; }
    }
}
