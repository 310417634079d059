/*
 * A file attached to a task, with its content held as Base64 text.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TaskFileModel
    {
        public string FileBase64 { get; set; }
        public string FileName { get; set; }
    }
}
