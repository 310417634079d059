/*
 * Declares an empty model class; its instances carry no properties of their own.
 */
namespace Models.PMS.PerformanceSystem
{
    public class KPICalculationMethodModel
    {
    }
}
