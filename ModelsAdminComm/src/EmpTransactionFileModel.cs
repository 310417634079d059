/*
 * One employee transaction attachment: a file path and raw byte content.
 */
namespace Models.AdminComm
{
    public class EmpTransactionFileModel
    {
        public string FilePath { get; set; }
        public byte[] Content { get; set; }
    }
}
