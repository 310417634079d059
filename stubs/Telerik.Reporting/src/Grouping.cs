// Part of the Telerik Reporting stand-in: a grouping expression ("=Fields.Name").
namespace Telerik.Reporting
{
    public class Grouping
    {
        public Grouping(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; set; }
    }
}
