using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// What a mail sent on a background thread needs from the request that started it: the user,
    /// the branch's connections and folders and the mail settings, taken while the session is at hand.
    /// </summary>
    public class SendEmailDataThread
    {
        public int UserCode { get; set; }
        public int CurrEmployeeCode { get; set; }
        public string ConnectionString { get; set; }
        public string LoggingConnectionString { get; set; }
        public string AppConnectionString { get; set; }
        public int BranchId { get; set; }
        public Languages CurrentLanguage { get; set; }
        public byte? LocationCode { get; set; }
        public bool IsGeneralPassword { get; set; }
        public bool IsSendMail { get; set; }
        public int? ClientCode { get; set; }
        public string EmailFilesFolder { get; set; }
        public string ApplicationPath { get; set; }
        public bool CanWorkBy465 { get; set; }
        public string AternateReceiveEmail { get; set; }
        public bool HasWhatsAppService { get; set; }
        public bool VacationRequestAttachment { get; set; }
    }
}
