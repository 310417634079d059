namespace Models.Training
{
    public class RequiredPositionCourseItemModel
    {
    }
}
