/*
 * Holds only an optional agency nature code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicAgencyNatureModel
    {
        public int? AgencyNatureCode { get; set; }
    }
}
