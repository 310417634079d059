/*
 * Declares a class with no members of its own for document types.
 */
namespace Models.Recruitment
{
    public class JobDocumentsTypesModel
    {
    }
}
