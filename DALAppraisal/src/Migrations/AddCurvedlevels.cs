/*
 * Sets up curve data in the Appraisal schema: a level table, a curve table, and a Curvedlevel link
 * table whose rows each pair one curve with one level. Up creates all three tables with identity
 * primary keys. Down reverses it, first removing the link table's foreign keys and indexes and
 * then dropping the tables.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCurvedlevels : DbMigration
    {
        public override void Up()
        {
            // EvalulateMin and EvaluateMax are nullable strings with no length limit, while the
            // three Value columns and IsRequired (an int, not a boolean) must be set on every row.
            CreateTable(
                "Appraisal.Appraisallevel",
                c => new
                    {
                        AppraisallevelCode = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 150),
                        Name = c.String(nullable: false, maxLength: 150),
                        EvalulateMin = c.String(),
                        EvaluateMax = c.String(),
                        ValueQuotaDrop = c.Double(nullable: false),
                        ValueFireDog = c.Double(nullable: false),
                        ValueAlert = c.Double(nullable: false),
                        IsRequired = c.Int(nullable: false),
                        DateCreated = c.DateTime(nullable: false),
                        EmployeeCreated = c.Int(),
                        DateModified = c.DateTime(),
                    })
                .PrimaryKey(t => t.AppraisallevelCode, clustered: true);
            
            // Both foreign key columns are non-nullable, so each link row needs an existing curve
            // and level. Each gets its own index, but nothing makes the pair unique, so the same
            // curve and level can be linked twice.
            CreateTable(
                "Appraisal.Curvedlevel",
                c => new
                    {
                        CurvedlevelCode = c.Int(nullable: false, identity: true),
                        CurveCode = c.Int(nullable: false),
                        AppraisallevelCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.CurvedlevelCode, clustered: true)
                .ForeignKey("Appraisal.Appraisallevel", t => t.AppraisallevelCode)
                .ForeignKey("Appraisal.Curve", t => t.CurveCode)
                .Index(t => t.CurveCode)
                .Index(t => t.AppraisallevelCode);
            
            // Min and Max are required integers; no check here enforces Min not exceeding Max.
            CreateTable(
                "Appraisal.Curve",
                c => new
                    {
                        CurveCode = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 150),
                        Name = c.String(nullable: false, maxLength: 150),
                        Max = c.Int(nullable: false),
                        Min = c.Int(nullable: false),
                        DateCreated = c.DateTime(nullable: false),
                        EmployeeCreated = c.Int(),
                        DateModified = c.DateTime(),
                    })
                .PrimaryKey(t => t.CurveCode, clustered: true);
            
        }
        
        public override void Down()
        {
            // The constraints referencing Curve and Appraisallevel must go first, or SQL Server
            // refuses to drop those referenced tables.
            DropForeignKey("Appraisal.Curvedlevel", "CurveCode", "Appraisal.Curve");
            DropForeignKey("Appraisal.Curvedlevel", "AppraisallevelCode", "Appraisal.Appraisallevel");
            // These match the two Index calls in Up.
            DropIndex("Appraisal.Curvedlevel", new[] { "AppraisallevelCode" });
            DropIndex("Appraisal.Curvedlevel", new[] { "CurveCode" });
            DropTable("Appraisal.Curve");
            DropTable("Appraisal.Curvedlevel");
            DropTable("Appraisal.Appraisallevel");
        }
    }
}
