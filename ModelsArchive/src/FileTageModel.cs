/*
 * Link row in dbo.Arc_FileTages that ties one Tage code to one file and is keyed on FileTageCode.
 * FileCode is nullable, while TageCode is not.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;

namespace Models.Archive
{
    [Table("Arc_FileTages", Schema = "dbo")]
    [PrimaryKey("FileTageCode")]
    public class FileTageModel
    {
        public Int32? FileTageCode { get; set; }

        public Int32 TageCode { get; set; }

        public Int32? FileCode { get; set; }
    }
}
