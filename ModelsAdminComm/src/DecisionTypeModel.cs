/*
 * One decision type: an optional code, Name and Arabic_Name.
 */
namespace Models.AdminComm
{
    public class DecisionTypeModel
    {
        public int? DecisionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
