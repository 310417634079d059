/*
 * A news item with a date window, an active flag, and creation and modification stamps.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A news item of the branch shown on the home page while active.
    /// </summary>
    public partial class News
    {
        public int NewsCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Both ends of the window are nullable, so either date may be left empty.
        /// </summary>
        public Nullable<DateTime> FromDate { get; set; }
        public Nullable<DateTime> ToDate { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The creation pair is required, while the modification pair below is nullable.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<DateTime> ModificationDate { get; set; }
    }
}
