/*
 * Pairs a security user code with a transaction type code.
 */
namespace Models.AdminComm
{
    public class SecurityUserTransTypeModel
    {
        public int SecurityUserCode { get; set; }
        public int TransTypeCode { get; set; }
    }
}
