/*
 * Holds one optional decision type code, where null means no code is set.
 */
namespace Models.AdminComm
{
    public class DecisionTypeModel
    {
        public int? DecisionTypeCode { get; set; }
    }
}
