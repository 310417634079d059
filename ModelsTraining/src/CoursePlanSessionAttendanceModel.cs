/*
 * Declares an empty class with no members of its own.
 */
namespace Models.Training
{
    public class CoursePlanSessionAttendanceModel
    {
    }
}
