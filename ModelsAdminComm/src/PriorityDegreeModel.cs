/*
 * One priority degree: an optional code, Name and Arabic_Name.
 */
namespace Models.AdminComm
{
    public class PriorityDegreeModel
    {
        public int? PriorityDegreeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
