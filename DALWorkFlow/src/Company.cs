/*
 * Holds the company's name in Arabic and in English.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Company
    {
        public string CompanyArabicName { get; set; }
        public string CompanyName { get; set; }
    }
}
