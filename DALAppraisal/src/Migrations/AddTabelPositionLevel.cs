/*
 * Entity Framework migration whose Up and Down both leave the database schema unchanged.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddTabelPositionLevel : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
