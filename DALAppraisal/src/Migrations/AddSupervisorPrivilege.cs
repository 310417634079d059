/*
 * Adds two tables that record supervisor privileges. A SupervisorPrivilegeSection row links a
 * supervisor code to a section code and an AllEmployee flag. Each SupervisorPrivilegeEmployee row
 * names one employee under such a section row through a required foreign key. Down undoes this by
 * dropping the key and index first, then both tables.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class AddSupervisorPrivilege : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "Appraisal.SupervisorPrivilegeEmployee",
                c => new
                    {
                        SupervisorPrivilegeEmployeeCode = c.Int(nullable: false, identity: true),
                        SupervisorPrivilegeSectionCode = c.Int(nullable: false),
                        EmployeeCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.SupervisorPrivilegeEmployeeCode)
                .ForeignKey("Appraisal.SupervisorPrivilegeSection", t => t.SupervisorPrivilegeSectionCode)
                .Index(t => t.SupervisorPrivilegeSectionCode);
            
            // SectionCode has no maxLength here, unlike the six-character section codes in
            // SectionRelationship, and this table gets no foreign key of its own.
            CreateTable(
                "Appraisal.SupervisorPrivilegeSection",
                c => new
                    {
                        SupervisorPrivilegeSectionCode = c.Int(nullable: false, identity: true),
                        SupervisorCode = c.Int(nullable: false),
                        SectionCode = c.String(nullable: false),
                        AllEmployee = c.Boolean(nullable: false,
                            annotations: new Dictionary<string, AnnotationValues>
                            {
                                { 
                                    "Default",
                                    new AnnotationValues(oldValue: null, newValue: "0")
                                },
                            }),
                    })
                .PrimaryKey(t => t.SupervisorPrivilegeSectionCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.SupervisorPrivilegeEmployee", "SupervisorPrivilegeSectionCode", "Appraisal.SupervisorPrivilegeSection");
            DropIndex("Appraisal.SupervisorPrivilegeEmployee", new[] { "SupervisorPrivilegeSectionCode" });
            // SupervisorPrivilegeSection can only be dropped once the foreign key from
            // SupervisorPrivilegeEmployee is gone, which is why DropForeignKey runs first. The
            // removed annotation lists the same Default value of "0" that Up attached to
            // AllEmployee.
            DropTable("Appraisal.SupervisorPrivilegeSection",
                removedColumnAnnotations: new Dictionary<string, IDictionary<string, object>>
                {
                    {
                        "AllEmployee",
                        new Dictionary<string, object>
                        {
                            { "Default", "0" },
                        }
                    },
                });
            DropTable("Appraisal.SupervisorPrivilegeEmployee");
        }
    }
}
