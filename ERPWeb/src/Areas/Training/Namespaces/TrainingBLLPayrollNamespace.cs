// Gives the namespace that the training controllers import; no member of it is used.
namespace BLL.Payroll
{
    internal static class TrainingBLLPayrollNamespace
    {
    }
}
