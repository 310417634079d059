/*
 * Links one file to an air ticket offer by its code, giving the file's path and its content as
 * base64 text.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirTicketOfferFileModel
    {
        public int AirTicketOfferCode { get; set; }
        public string FilePath { get; set; }
        public string Filebase64 { get; set; }
    }
}
