/*
 * Holds only an optional NURoleCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicNURoleModel
    {
        public int? NURoleCode { get; set; }
    }
}
