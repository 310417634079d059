/*
 * Maps the DepartmentAppraisalElementDetail table: one element line inside a department's element
 * setup, held in DepartmentAppraisalElementModel.DepartmentAppraisalElementDetails. It implements
 * IValidatableObject, so a DataAnnotations validator can call Validate to check a rule that spans
 * two properties.
 */
using Models.Base;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("DepartmentAppraisalElementDetail", Schema = "Appraisal")]
    [MasterTable("DepartmentAppraisalElement", "dbo")]
    [PrimaryKey("DepartmentAppraisalElementDetailCode")]
    [MasterTableForeignKey("DepartmentAppraisalElementCode")]
    public class DepartmentAppraisalElementDetailModel : IAuditModel, System.ComponentModel.DataAnnotations.IValidatableObject
    {
        public int DepartmentAppraisalElementDetailCode { get; set; }

        public int DepartmentAppraisalElementCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int? TargetValue { get; set; }
        public string AppraisalElementName { get; set; }
        public bool IsSelected { get; set; }
        public bool IsBasic { get; set; }
        public int ElementTypeCode { get; set; }
        public bool IsMandatoryValue { get; set; }
        /// <summary>
        /// Yields at most one error, bound to the TargetValue member so it appears beside that
        /// field. Example: ElementTypeCode 1 with TargetValue null or 0 yields the
        /// TargetValueRequired message. ElementTypeCode 1 with 5 yields nothing, and
        /// ElementTypeCode 2 with null also yields nothing.
        /// </summary>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            if (ElementTypeCode == 1)
            {
                // The explicit null test is needed because the lifted comparison null <= 0 is
                // false, so a missing value would otherwise pass.
                if (TargetValue == null || TargetValue <= 0)
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(Resources.DepartmentAppraisalElementRes.TargetValueRequired, new[] { "TargetValue" });
            }
        }
    }
}
