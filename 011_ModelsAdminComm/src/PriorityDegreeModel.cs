/*
 * Holds one optional priority degree code, where null means none is set.
 */
namespace Models.AdminComm
{
    public class PriorityDegreeModel
    {
        public int? PriorityDegreeCode { get; set; }
    }
}
