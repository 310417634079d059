namespace Models.PMS
{
    public class EmployeeTargetModel
    {
    }
}
