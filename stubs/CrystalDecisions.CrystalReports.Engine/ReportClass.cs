// Part of the Crystal Reports stand-in: the base of the strongly typed report classes generated for an
// embedded .rpt layout.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }

        public virtual bool NewGenerator { get; set; }

        public virtual string FullResourceName { get; set; }
    }
}
