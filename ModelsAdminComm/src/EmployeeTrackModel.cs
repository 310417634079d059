/*
 * One track entry: optional track, transaction type code and name, and employee;
 * AcEmployeeTrackSaveModel carries a list of them.
 */
namespace Models.AdminComm
{
    public class EmployeeTrackModel
    {
        public int? TrackCode { get; set; }
        public int? TransactionTypeCode { get; set; }
        public string TransactionTypeName { get; set; }
        public int? EmployeeCode { get; set; }
    }
}
