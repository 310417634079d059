namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// Codes of Appraisal.CategoryType that the app services filter categories on. Code 1 is the
    /// managers' (presidents') type; the president categories of an evaluation type are read
    /// through the name Competency, which stands for the same code. Internal, so that it does not
    /// clash with the CategoryType lookup entity where both namespaces are imported.
    /// </summary>
    internal enum CategoryType
    {
        Presidents = 1,
        Competency = 1
    }
}
