/*
 * An outcome type choice for an activity, with an IsSelected flag that is false by default and an
 * attached file name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicOutcomeTypeModel
    {
        public int? OutcomeTypeCode { get; set; }
        public bool IsSelected { get; set; }
        public string FileName { get; set; }
        public int? CoExtraCurricularActivityCode { get; set; }
    }
}
