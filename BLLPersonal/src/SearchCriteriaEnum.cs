namespace BLL.Personal
{
    /// <summary>
    /// What the value given to an employee look-up is: a user id.
    /// </summary>
    public enum SearchCriteriaEnum
    {
        UserId = 1 // value not given by the first commit
    }
}
