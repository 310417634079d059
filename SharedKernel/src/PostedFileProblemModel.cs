namespace SharedKernel
{
    /// <summary>
    /// A problem a back end found in one row of a posted spreadsheet.
    /// </summary>
    public class PostedFileProblemModel
    {
        public int RowNumber { get; set; }

        public string Problem { get; set; }
    }
}
