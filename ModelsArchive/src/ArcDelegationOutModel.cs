/*
 * Input shape for a delegation form. It repeats the validated fields of Arc_DelegationModel but
 * has none of its audit columns or display names. Labels and error messages are looked up in
 * ArcDelegationRes by key string, so a misspelled key shows up only at run time.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class ArcDelegationOutModel
    {
        /// <summary>
        /// Nullable and without validation, so a form may post it empty.
        /// </summary>
        public Int32? DelegationId { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "UserLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "UserRequired")]
        public int UserCode { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "DelegatorUserLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "DelegatorUserRequired")]
        public int DelegatorUserCode { get; set; }

        /// <summary>
        /// Nullable, so Required can reject a missing date. In edit mode the value renders as a
        /// four-digit year, month and day joined by hyphens, and ToDate below follows the same
        /// rule.
        /// </summary>
        [Display(ResourceType = typeof(ArcDelegationRes), Name = "FromDateLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "FromDateRequired")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public Nullable<DateTime> FromDate { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "ToDateLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "ToDateRequired")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public Nullable<DateTime> ToDate { get; set; }
    }
}
