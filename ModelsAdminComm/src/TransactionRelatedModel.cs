/*
 * Identifies a related transaction by a nullable transaction code alone.
 */
namespace Models.AdminComm
{
    public class TransactionRelatedModel
    {
        public int? TransactionCode { get; set; }
    }
}
