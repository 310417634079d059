/*
 * Creates the base appraisal element table that the category and section link tables reference. It
 * holds two required names, flags, a display order and audit columns.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddAppraisalElementTable : DbMigration
    {
        public override void Up()
        {
            // The created timestamp and staff ID are required, but the update count, updated
            // timestamp and updated staff ID are nullable, so a new row needs only its creation
            // audit values. The active flag is a byte, not a boolean.
            CreateTable(
                "Appraisal.AppraisalElement",
                c => new
                    {
                        AppraisalElementCode = c.Int(nullable: false, identity: true),
                        AppraisalElementHoZName = c.String(nullable: false, maxLength: 150),
                        AppraisalElementHoCName = c.String(nullable: false, maxLength: 150),
                        AppraisalElementHoPrefixFlag = c.Boolean(nullable: false),
                        AppraisalElementActiveFlag = c.Byte(nullable: false),
                        AppraisalElementDisplayOrder = c.Int(nullable: false),
                        AppraisalElementCreatedTimestamp = c.DateTime(nullable: false),
                        AppraisalElementCreatedStaffID = c.String(nullable: false, maxLength: 10),
                        AppraisalElementUpdateCount = c.Int(),
                        AppraisalElementUpdatedTimestamp = c.DateTime(),
                        AppraisalElementUpdatedStaffID = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.AppraisalElementCode);
            
        }
        
        public override void Down()
        {
            // The link tables hold foreign keys into this table, so their migrations must be
            // rolled back before this drop can succeed.
            DropTable("Appraisal.AppraisalElement");
        }
    }
}
