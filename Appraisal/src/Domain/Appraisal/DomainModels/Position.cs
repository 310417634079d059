/*
 * Maps a job position row by string code, with names and optional minimum and maximum salary;
 * nothing here keeps the minimum at or below the maximum.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A job position (dbo.Positions).
    /// </summary>
    public class Position
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? MaximumSalary { get; set; }
        public double? MinimumSalary { get; set; }
    }
}
