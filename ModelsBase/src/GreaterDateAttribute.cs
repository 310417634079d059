using System;
using System.ComponentModel.DataAnnotations;

namespace Models.Base
{
    /// <summary>
    /// Checks that a date comes after the date in the property named by EarlierDateField, or on the
    /// same day or time when EnableEquality is set. Passes when either date is empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GreaterDateAttribute : ValidationAttribute
    {
        public string EarlierDateField { get; set; }

        public bool EnableEquality { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var property = validationContext.ObjectType.GetProperty(EarlierDateField);
            if (property == null)
            {
                throw new InvalidOperationException("Unknown property " + EarlierDateField + " on " + validationContext.ObjectType.Name);
            }

            var later = value as DateTime?;
            var earlier = property.GetValue(validationContext.ObjectInstance) as DateTime?;
            if (later == null || earlier == null)
            {
                return ValidationResult.Success;
            }

            bool valid = EnableEquality ? later.Value >= earlier.Value : later.Value > earlier.Value;
            return valid
                ? ValidationResult.Success
                : new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
        }
    }
}
