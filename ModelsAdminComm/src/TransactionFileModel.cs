namespace Models.AdminComm
{
    /// <summary>
    /// A file attached to a correspondence or a reply: the path it was uploaded to and, once read,
    /// its content.
    /// </summary>
    public class TransactionFileModel
    {
        public string FilePath { get; set; }
        public byte[] Content { get; set; }
        public bool FromEmpTrans { get; set; }
    }
}
