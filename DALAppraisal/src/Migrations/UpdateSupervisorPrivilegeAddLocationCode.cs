/*
 * Adds a required LocationCode column to Appraisal.SupervisorPrivilegeSection as a byte, so its
 * values range from 0 to 255. Down removes it.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    public sealed partial class UpdateSupervisorPrivilegeAddLocationCode : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.SupervisorPrivilegeSection", "LocationCode", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            // Any stored location codes are lost on rollback.
            DropColumn("Appraisal.SupervisorPrivilegeSection", "LocationCode");
        }
    }
}
