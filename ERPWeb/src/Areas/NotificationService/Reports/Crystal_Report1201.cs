/*
 * Binds a report class to an embedded report definition and gives each of its sections a name.
 * ResourceName and FullResourceName return fixed strings that name the embedded 201.RPT resource.
 * Their setters ignore any assigned value, so the binding cannot be changed at run time. Each
 * section property reads ReportDefinition.Sections at a hard-coded position from 0 to 36. In
 * order, these are one report header, four page headers, eighteen group headers, two detail
 * sections, nine group footers, one report footer and two page footers. The positions stay correct
 * only while the embedded definition keeps its sections in that order.
 */
using System.ComponentModel;

namespace ERPWeb.Areas.NotificationService.Reports
{
    /// <summary>
    /// CachedCrystal_Report1201.CreateReport creates instances of this class and assigns each one
    /// the creating component's Site.
    /// </summary>
    public class Crystal_Report1201 : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public Crystal_Report1201()
        {
        }

        /// <summary>
        /// This is the short form of the name that FullResourceName qualifies with the namespace.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "201.RPT";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Like the resource name properties, this always returns true and ignores assignments.
        /// </summary>
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
			{ }
        }

        /// <summary>
        /// This is the namespace-qualified name of the embedded 201.RPT file. If the namespace or
        /// the file is renamed without updating this string, the two no longer match.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "ERPWeb.Areas.NotificationService.Reports.201.RPT";
            }
            set
			{ }
        }

        /// <summary>
        /// This property and every section property below are hidden from the property grid and
        /// from designer serialization. Each one has only a getter that reads from the loaded
        /// definition.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
        {
            get
            {
                // Position 0 is the report header, the first section in the definition.
                return this.ReportDefinition.Sections[0];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
        {
            get
            {
                // Positions 1 to 4 hold the four page headers, so each page header's index equals
                // its number.
                return this.ReportDefinition.Sections[1];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection2
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection3
        {
            get
            {
                // Page header 3 is at index 3, following the rule that the index equals the header
                // number.
                return this.ReportDefinition.Sections[3];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection4
        {
            get
            {
                // The last page header is at 4, and the group headers start at the next index.
                return this.ReportDefinition.Sections[4];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
        {
            get
            {
                // Group header n is at index n + 4. Header 1 is therefore at 5 and header 18 at
                // 22.
                return this.ReportDefinition.Sections[5];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
        {
            get
            {
                // Group header 3 is at 3 + 4 = 7.
                return this.ReportDefinition.Sections[7];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4
        {
            get
            {
                // Group header 4 is at 4 + 4 = 8.
                return this.ReportDefinition.Sections[8];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection5
        {
            get
            {
                return this.ReportDefinition.Sections[9];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection6
        {
            get
            {
                // Group header 6 follows the same rule: 6 + 4 = 10.
                return this.ReportDefinition.Sections[10];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection7
        {
            get
            {
                return this.ReportDefinition.Sections[11];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection8
        {
            get
            {
                // Group header 8 is at 8 + 4 = 12.
                return this.ReportDefinition.Sections[12];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection9
        {
            get
            {
                return this.ReportDefinition.Sections[13];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection10
        {
            get
            {
                return this.ReportDefinition.Sections[14];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection11
        {
            get
            {
                // Group header 11 is at 11 + 4 = 15.
                return this.ReportDefinition.Sections[15];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection12
        {
            get
            {
                // Group header 12 is at 12 + 4 = 16.
                return this.ReportDefinition.Sections[16];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection13
        {
            get
            {
                return this.ReportDefinition.Sections[17];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection14
        {
            get
            {
                // Group header 14 is at 14 + 4 = 18.
                return this.ReportDefinition.Sections[18];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection15
        {
            get
            {
                return this.ReportDefinition.Sections[19];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection16
        {
            get
            {
                // Group header 16 is at 16 + 4 = 20.
                return this.ReportDefinition.Sections[20];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection17
        {
            get
            {
                return this.ReportDefinition.Sections[21];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection18
        {
            get
            {
                // Group header 18 is at 22, which closes the range of eighteen group headers from
                // 5 to 22.
                return this.ReportDefinition.Sections[22];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
        {
            get
            {
                // The two detail sections sit at 23 and 24, between the last group header and the
                // first group footer.
                return this.ReportDefinition.Sections[23];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection2
        {
            get
            {
                // The second detail section is at 24. If a section before it is added or removed
                // in the definition, this index and every later one shifts.
                return this.ReportDefinition.Sections[24];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
                // Group footer n is at index n + 24. Footer 1 is therefore at 25 and footer 9 at
                // 33, giving nine group footers in the range 25 to 33.
                return this.ReportDefinition.Sections[25];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
        {
            get
            {
                // Group footer 2 is at 2 + 24 = 26.
                return this.ReportDefinition.Sections[26];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
        {
            get
            {
                // Group footer 3 is at 3 + 24 = 27.
                return this.ReportDefinition.Sections[27];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4
        {
            get
            {
                // Group footer 4 is at 4 + 24 = 28.
                return this.ReportDefinition.Sections[28];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection5
        {
            get
            {
                // Group footer 5 is at 5 + 24 = 29.
                return this.ReportDefinition.Sections[29];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection6
        {
            get
            {
                // Group footer 6 is at 6 + 24 = 30.
                return this.ReportDefinition.Sections[30];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection7
        {
            get
            {
                // Group footer 7 is at 7 + 24 = 31.
                return this.ReportDefinition.Sections[31];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection8
        {
            get
            {
                // Group footer 8 is at 8 + 24 = 32.
                return this.ReportDefinition.Sections[32];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection9
        {
            get
            {
                // Group footer 9 is at 9 + 24 = 33, the last of the group sections.
                return this.ReportDefinition.Sections[33];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
        {
            get
            {
                // In this definition's order, the report footer at 34 comes before the two page
                // footers.
                return this.ReportDefinition.Sections[34];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
        {
            get
            {
                // The page footers are at 35 and 36 and close the section list.
                return this.ReportDefinition.Sections[35];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection2
        {
            get
            {
                // Index 36 is the highest position read here, so the definition needs at least 37
                // sections for every property to resolve.
                return this.ReportDefinition.Sections[36];
            }
        }
    }
}
