/*
 * Migration whose Up and Down issue no operations, so applying or reverting it changes no table.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddEmployeeTableToApprisal : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
