/*
 * Declares a class with no members of its own for parameter types.
 */
namespace Models.Recruitment
{
    public class ParameterTypeModel
    {
    }
}
