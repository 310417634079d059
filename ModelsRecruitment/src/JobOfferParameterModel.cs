/*
 * A job offer parameter with a Name and an Arabic_Name, plus who created it and when; both of
 * those are nullable.
 */
using System;

namespace Models.Recruitment
{
    public class JobOfferParameterModel
    {
        public int? JobOfferParameterCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public int? CreatedBy { get; set; }

        public DateTime? CreationDate { get; set; }
    }
}
