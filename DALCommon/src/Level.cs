/*
 * A job level look-up that [Table] maps to the plural Levels table. Its byte key allows codes 0
 * through 255.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A job level.
    /// </summary>
    [Table("Levels")]
    public partial class Level
    {
        public byte LevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
