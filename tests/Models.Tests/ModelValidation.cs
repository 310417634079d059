using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.Tests
{
    /// <summary>
    /// Runs the same data-annotation validation that MVC model binding runs on a posted model.
    /// </summary>
    internal static class ModelValidation
    {
        public static List<ValidationResult> Validate(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, validateAllProperties: true);
            return results;
        }
    }
}
