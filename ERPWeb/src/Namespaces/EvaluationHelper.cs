// Gives the namespace and the type that the academic profile controller imports and aliases; no member of it is used.
namespace DALTATOArchitectureBase.Utility
{
    internal static class EvaluationHelper
    {
    }
}
