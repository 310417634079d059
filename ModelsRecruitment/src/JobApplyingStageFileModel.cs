namespace Models.Recruitment
{
    /// <summary>
    /// A file attached to an interview result, sent with its content in base64.
    /// </summary>
    public class JobApplyingStageFileModel
    {
        public string FileName { get; set; }

        public string Filebase64 { get; set; }
    }
}
