/*
 * Declares CompetencyElementPositionModel with no members, so instances carry no data.
 */
namespace Models.PMS
{
    public class CompetencyElementPositionModel
    {
    }
}
