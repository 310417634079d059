namespace DAL.Base45
{
    /// <summary>
    /// The outcome of checking an uploaded Excel file: valid, or the message of the first row
    /// that failed.
    /// </summary>
    public class ValidateUploadFileResult
    {
        public ValidateUploadFileResult(bool isValid, string errorMessage)
        {
            IsValid = isValid;
            ErrorMessage = errorMessage;
        }

        public bool IsValid { get; }

        public string ErrorMessage { get; }
    }
}
