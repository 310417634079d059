/*
 * Wraps a single byte location code, so its value can only range from 0 to 255.
 */
namespace Models.AdminComm
{
    public class DecisionLocationModel
    {
        public byte LocationCode { get; set; }
    }
}
