/*
 * Filter for choosing employees to evaluate. Each of location, division, department, section,
 * position and level gets a from bound, a to bound and a single string of codes; hiring, contract
 * and probation dates each get a range; and an active-only switch completes the filter. Every
 * bound is nullable or a reference type, so any of them can be left out. The class has no table
 * mapping and no base type.
 */
using System;

namespace Models.Appraisal
{
    public class EvaluationEmployeeSrch
    {
        /// <summary>
        /// Location and level codes are bytes, so their bounds run from 0 to 255, while division,
        /// department, section and position codes are strings.
        /// </summary>
        public byte? FromLocationCode { get; set; }

        public byte? ToLocationCode { get; set; }

        public string LocationCodes { get; set; }

        public string FromDivisionCode { get; set; }

        public string ToDivisionCode { get; set; }

        public string DivisionCodes { get; set; }

        public string FromDepartmentCode { get; set; }

        public string ToDepartmentCode { get; set; }

        public string DepartmentCodes { get; set; }

        public string FromSectionCode { get; set; }

        public string ToSectionCode { get; set; }

        public string SectionCodes { get; set; }

        public string FromPositionCode { get; set; }

        public string ToPositionCode { get; set; }

        public string PositionCodes { get; set; }

        public byte? FromLevelCode { get; set; }

        public byte? ToLevelCode { get; set; }

        public string LevelCodes { get; set; }

        public DateTime? FromHiringDate { get; set; }

        public DateTime? ToHiringDate { get; set; }

        public DateTime? FromContractDate { get; set; }

        public DateTime? ToContractDate { get; set; }

        public DateTime? FromProbationDate { get; set; }

        public DateTime? ToProbationDate { get; set; }


        /// <summary>
        /// A plain bool, so a new filter starts with false.
        /// </summary>
        public Boolean IsActiveOnly { get; set; }
    }
}
