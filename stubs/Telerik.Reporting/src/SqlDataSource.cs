// Part of the Telerik Reporting stand-in: a data source that reads its rows with a SQL command.
namespace Telerik.Reporting
{
    public class SqlDataSource
    {
        public string Name { get; set; }

        public string ConnectionString { get; set; }

        public string SelectCommand { get; set; }
    }
}
