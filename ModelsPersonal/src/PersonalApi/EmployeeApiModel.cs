/*
 * Holds an employee record in which the contract date, hiring date and file number are
 * non-nullable, so they read DateTime.MinValue or zero when unset; each date has a Hijri string
 * beside it.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.PersonalApi
{
    public class EmployeeApiModel
    {
        public string Arabic_Name { get; set; }
        public DateTime ContractDate { get; set; }
        public string ContractDateHijri { get; set; }
        public int? EmployeeCode { get; set; }
        public int FileNumber { get; set; }
        public DateTime HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        public string Name { get; set; }
        public string ImagePath { get; set; }
        public bool? Sex { get; set; }
    }
}
