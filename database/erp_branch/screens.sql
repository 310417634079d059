-- Tables, columns and rows that screens of the areas read and the rest of the schema lacks (loaded by erp_branch.sql).

-- Privilege 11021 is checked by TotalSalariesReportController (in ReportConsolidatedFileController.cs, whose other
-- classes are report services): its menu opens that screen.
UPDATE SystemMenu SET Name = 'Total Salaries Report', Arabic_Name = 'Total Salaries Report',
    ControllerName = '/ConsolidatedDashboard/TotalSalariesReport'
WHERE SystemMenuCode = 20292 AND ControllerName = '/ConsolidatedDashboard/ReportConsolidatedFile';
