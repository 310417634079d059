/*
 * Holds only an optional CoExtraCurricular location code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCoExtraCurricularLocationModel
    {
        public int? CoExtraCurricularLocationCode { get; set; }
    }
}
