/*
 * An attachment as raw file bytes, with the file name sent by the front end.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class AttachmentRowDto
    {
        public byte[] FileContent { get; set; }
        public string FrontFileName { get; set; }
    }
}
