/*
 * Exposes a Crystal Reports layout, stored as an embedded resource, as a typed report class. The
 * base ReportClass finds the layout through the resource name properties. Each section property
 * indexes ReportDefinition.Sections by a fixed position from 0 through 46, so callers can reach a
 * section by name without knowing its slot. No Section is stored in a field; every read goes back
 * to ReportDefinition. CachedCrystal_Report1450.CreateReport is the shown code that constructs
 * this class.
 */
#pragma warning disable 1591

namespace ERPWeb.Areas.NotificationService.Reports.MELVIVEX_Dev {
    
    
    /// <summary>
    /// Loading, data binding and export all come from ReportClass. This class adds only the
    /// resource names and positional section accessors, and keeps no state of its own.
    /// </summary>
    public class Crystal_Report1450 : global::CrystalDecisions.CrystalReports.Engine.ReportClass {
        

/// <summary>
/// Does nothing beyond the base constructor. The layout is located later through ResourceName and
/// FullResourceName.
/// </summary>
public Crystal_Report1450() : 
                base()
        {
        }
        
        /// <summary>
        /// Short name of the layout file. The getter always returns this literal and the empty
        /// setter discards assignments, so the name cannot be changed at run time.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "450.rpt";
            }
            set
            {
            }
        }

/// <summary>
/// Fixed at true whatever is assigned, like the other overridden properties here with empty
/// setters.
/// </summary>
public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

/// <summary>
/// Namespace-qualified resource name, made of this class's namespace followed by ResourceName. If
/// the .rpt file or the namespace moves, this string must be kept matching the embedded resource's
/// name.
/// </summary>
public override string FullResourceName
        {
            get
            {
                return "ERPWeb.Areas.NotificationService.Reports.MELVIVEX_Dev.450.rpt";
            }
            set
            {
            }
        }

/// <summary>
/// Index 0, the first section of the definition. The two attributes keep every accessor out of
/// property browsers and out of designer serialization. Each getter hard-codes a position, so if
/// sections are added, removed or reordered in the layout, every accessor after that point returns
/// a different section than its name says.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1 {
            get {
                // Looked up on each read rather than cached, so the result reflects the definition
                // the base class currently holds.
                return this.ReportDefinition.Sections[0];
            }
        }
        
        /// <summary>
        /// Index 1. The four page header sections fill indices 1 through 4 in name order.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection2 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection3 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }

/// <summary>
/// Index 4, the last page header. Group headers start at 5.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection4 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }

/// <summary>
/// Index 5. From here through GroupHeaderSection17, the position is the name's number plus 4; for
/// example, GroupHeaderSection1 is at 5 and GroupHeaderSection10 is at 14.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 {
            get {
                return this.ReportDefinition.Sections[5];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2 {
            get {
                return this.ReportDefinition.Sections[6];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3 {
            get {
                return this.ReportDefinition.Sections[7];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4 {
            get {
                return this.ReportDefinition.Sections[8];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection5 {
            get {
                return this.ReportDefinition.Sections[9];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection6 {
            get {
                return this.ReportDefinition.Sections[10];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection7 {
            get {
                return this.ReportDefinition.Sections[11];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection8 {
            get {
                // GroupHeaderSection8 is at 12 (8 + 4), following the same offset.
                return this.ReportDefinition.Sections[12];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection9 {
            get {
                return this.ReportDefinition.Sections[13];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection10 {
            get {
                return this.ReportDefinition.Sections[14];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection11 {
            get {
                return this.ReportDefinition.Sections[15];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection12 {
            get {
                return this.ReportDefinition.Sections[16];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection13 {
            get {
                return this.ReportDefinition.Sections[17];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection14 {
            get {
                return this.ReportDefinition.Sections[18];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection15 {
            get {
                // GroupHeaderSection15 is at 19 (15 + 4).
                return this.ReportDefinition.Sections[19];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection16 {
            get {
                return this.ReportDefinition.Sections[20];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection17 {
            get {
                // Index 21, the last header where the name's number plus 4 gives the position.
                return this.ReportDefinition.Sections[21];
            }
        }

/// <summary>
/// Index 22 holds GroupHeaderSection19. From this point the name suffixes no longer track position,
/// so read the index here rather than computing it from the name.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection19 {
            get {
                return this.ReportDefinition.Sections[22];
            }
        }

/// <summary>
/// Index 23 is GroupHeaderSection26. GroupHeaderSection25 and GroupHeaderSection24 follow at 24 and
/// 25, in descending name order.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection26 {
            get {
                return this.ReportDefinition.Sections[23];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection25 {
            get {
                return this.ReportDefinition.Sections[24];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection24 {
            get {
                return this.ReportDefinition.Sections[25];
            }
        }

/// <summary>
/// Index 26 is GroupHeaderSection27, the highest-numbered header name.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection27 {
            get {
                return this.ReportDefinition.Sections[26];
            }
        }

/// <summary>
/// GroupHeaderSection18 sits at index 27, after all the higher-numbered headers, and is the entry
/// just before DetailSection1.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection18 {
            get {
                return this.ReportDefinition.Sections[27];
            }
        }

/// <summary>
/// Index 28. The two detail sections sit between the 23 group headers (indices 5 through 27) and
/// the group footers starting at 30.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section DetailSection1 {
            get {
                return this.ReportDefinition.Sections[28];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section DetailSection2 {
            get {
                return this.ReportDefinition.Sections[29];
            }
        }

/// <summary>
/// Index 30, the first of 12 group footers. Footers run 1, 10, 11, 12, 2, 3 through 9 across
/// indices 30 to 41, the order a text sort of the names gives. For example, GroupFooterSection2 is
/// at 34, not 31.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 {
            get {
                return this.ReportDefinition.Sections[30];
            }
        }

/// <summary>
/// Index 31, despite the suffix 10.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection10 {
            get {
                return this.ReportDefinition.Sections[31];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection11 {
            get {
                return this.ReportDefinition.Sections[32];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection12 {
            // GroupFooterSection12 is at 33 and ends the run of two-digit footer names.
            get {
                return this.ReportDefinition.Sections[33];
            }
        }
        
        /// <summary>
        /// Index 34. From here through GroupFooterSection9 at 41, the position is the name's number
        /// plus 32; for example, 2 + 32 = 34.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 {
            get {
                return this.ReportDefinition.Sections[34];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3 {
            get {
                return this.ReportDefinition.Sections[35];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4 {
            get {
                return this.ReportDefinition.Sections[36];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection5 {
            get {
                return this.ReportDefinition.Sections[37];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection6 {
            get {
                // GroupFooterSection6 is at 38 (6 + 32).
                return this.ReportDefinition.Sections[38];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection7 {
            get {
                return this.ReportDefinition.Sections[39];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection8 {
            get {
                return this.ReportDefinition.Sections[40];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection9 {
            // Index 41 (9 + 32), the last group footer.
            get {
                return this.ReportDefinition.Sections[41];
            }
        }

/// <summary>
/// Index 42 is the report footer, placed between the group footers and the page footers.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1 {
            get {
                return this.ReportDefinition.Sections[42];
            }
        }

/// <summary>
/// Index 43. PageFooterSection3 and PageFooterSection4 come before 1 and 2, so the page footers run
/// 3, 4, 1, 2 across indices 43 to 46.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageFooterSection3 {
            get {
                return this.ReportDefinition.Sections[43];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageFooterSection4 {
            // Index 44 is PageFooterSection4.
            get {
                return this.ReportDefinition.Sections[44];
            }
        }

[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1 {
            // PageFooterSection1 is at 45, after the footers numbered 3 and 4.
            get {
                return this.ReportDefinition.Sections[45];
            }
        }

/// <summary>
/// Index 46 is the highest position used, so the definition must hold at least 47 sections for
/// every accessor here to resolve.
/// </summary>
[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section PageFooterSection2 {
            get {
                return this.ReportDefinition.Sections[46];
            }
        }
    }
}
#pragma warning restore 1591
