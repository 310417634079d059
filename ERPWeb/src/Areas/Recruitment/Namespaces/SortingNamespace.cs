// Gives the namespace that the undeclared-positions controller imports; no member of it is used.
namespace Models.Sorting
{
    internal static class SortingNamespace
    {
    }
}
