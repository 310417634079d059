/*
 * One decision attachment: its file path and raw byte content.
 */
namespace Models.AdminComm
{
    public class DecisionFileModel
    {
        public string FilePath { get; set; }
        public byte[] Content { get; set; }
    }
}
