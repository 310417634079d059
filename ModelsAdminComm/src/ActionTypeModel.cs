/*
 * One action type: an optional code plus Name and Arabic_Name.
 */
namespace Models.AdminComm
{
    public class ActionTypeModel
    {
        public int? ActionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
