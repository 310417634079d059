using System;
using Models.Base;

namespace Models.Logging
{
    /// <summary>
    /// One row of the audit log: who changed what on which screen, when and from where, with the
    /// record before and after the change.
    /// </summary>
    public class AuditDataModel
    {
        public AuditTypes AuditType { get; set; }

        public string Remarks { get; set; }

        public string RemarksAr { get; set; }

        public IAuditModel OldEntity { get; set; }

        public IAuditModel NewEntity { get; set; }

        public DateTime LogDate { get; set; }

        public int UserCode { get; set; }

        /// <summary>
        /// The system menu of the screen; 0 for actions outside a screen, such as signing in.
        /// </summary>
        public int MenuCode { get; set; }

        public string UserDescription { get; set; }

        public string UserDescriptionAr { get; set; }

        public string MenuDescription { get; set; }

        public string MenuDescriptionAr { get; set; }

        public string IPAddress { get; set; }

        /// <summary>
        /// The machine name the request was recorded from ("Mobile" for mobile clients).
        /// </summary>
        public string UserNameWin { get; set; }
    }
}
