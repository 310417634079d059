using System;
using Models.Base;

namespace Models.Logging
{
    /// <summary>
    /// A background image of the sign-in page shown between two dates. The file is kept under
    /// BackgroundEventFils/{Code}/{FileName}.
    /// </summary>
    public class BackgroundEventModel : IAuditModel
    {
        /// <summary>
        /// Null until the event is saved.
        /// </summary>
        public int? Code { get; set; }

        public int ClientCode { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The address of the image, filled when the sign-in page looks the event up.
        /// </summary>
        public string PathFile { get; set; }

        public DateTime DateFtom { get; set; }

        public DateTime DateTo { get; set; }
    }
}
