namespace Models.AdminComm
{
    public class TransFeaturePrepareSendEmailModel
    {
        public string EmailTemplate { get; set; }
    }
}
