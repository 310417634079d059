/*
 * Declares no members, so an instance carries nothing but its type.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicTrackTypeModel
    {
    }
}
