/*
 * Matches the grid model except that EmployeeCode is a non-nullable int, so an unset value reads
 * zero.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.PersonalApi
{
    public class MilitaryDataSaveApiModel
    {
        public int EmployeeCode { get; set; }
        public int? MilitaryDataCode { get; set; }
        public DateTime? MilitaryDate { get; set; }
        public DateTime? MilitaryExpireDate { get; set; }
        public DateTime? StandbyExpireDate { get; set; }
    }
}
