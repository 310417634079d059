/*
 * A file of a circular or decision: its path and its content as bytes.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CircularsDecisionFileModel
    {
        public byte[] FileContent { get; set; }
        public string FilePath { get; set; }
    }
}
