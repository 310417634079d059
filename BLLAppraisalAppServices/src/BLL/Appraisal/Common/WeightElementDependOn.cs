namespace BLL.Appraisal.Common
{
    /// <summary>
    /// What the 100 weight limit of an appraisal element's categories is counted over, apart from
    /// company-wide elements: the elements of each position, or else those of each employee.
    /// </summary>
    public enum WeightElementDependOn : byte
    {
        position = 1
    }
}
