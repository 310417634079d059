/*
 * Wraps a single action type code, which may be null.
 */
namespace Models.AdminComm
{
    public class ActionTypeModel
    {
        public int? ActionTypeCode { get; set; }
    }
}
