/*
 * Adds a required boolean HandleDifferenceRound column to Curvedlevel, and Down drops it again.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateCurvedlevel : DbMigration
    {
        public override void Up()
        {
            // Because the column is non-nullable, rows already in the table need a value for it.
            AddColumn("Appraisal.Curvedlevel", "HandleDifferenceRound", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.Curvedlevel", "HandleDifferenceRound");
        }
    }
}
