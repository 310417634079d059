// Part of the Crystal Reports stand-in: export settings (the generated report classes name the type only).
namespace CrystalDecisions.Shared
{
    public class ExportOptions
    {
    }
}
