using System.Collections.Generic;

namespace DALTATO.Integration.Dto
{
    /// <summary>
    /// The body of a validation failure: the messages of each invalid field.
    /// </summary>
    public class FluentValidationResult
    {
        public Dictionary<string, string[]> Errors { get; set; }
    }
}
