namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A salary month (the column Period, named Period1 here as the entity has the same name).
    /// </summary>
    [Table("Period")]
    public partial class Period
    {
        [Key]
        [Column("Period")]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public byte Period1 { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
