/*
 * One location for decisions: a byte code with Name and Arabic_Name.
 */
namespace Models.AdminComm
{
    public class DecisionLocationModel
    {
        public byte LocationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
