namespace BLL.Appraisal
{
    /// <summary>
    /// How the smallest number of colleagues to evaluate is given in the evaluation type's setup
    /// (MinStaffEval...Type): 1 works it out from the percentage of the department's evaluated
    /// staff; otherwise the value is the number itself.
    /// </summary>
    public enum StaffEvalTypeEnum : byte
    {
        CountEqNominal = 1
    }
}
