using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TaskFileModel
    {
        public string FileName { get; set; }
    }
}
