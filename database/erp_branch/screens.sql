-- Tables, columns and rows that screens of the areas read and the rest of the schema lacks (loaded by erp_branch.sql).

-- Privilege 11021 is checked by TotalSalariesReportController (in ReportConsolidatedFileController.cs, whose other
-- classes are report services): its menu opens that screen.
UPDATE SystemMenu SET Name = 'Total Salaries Report', Arabic_Name = 'Total Salaries Report',
    ControllerName = '/ConsolidatedDashboard/TotalSalariesReport'
WHERE SystemMenuCode = 20292 AND ControllerName = '/ConsolidatedDashboard/ReportConsolidatedFile';

-- Screens opened from another screen with the code they show (a dashboard's drill-down, a grid's read, a job's
-- questions): their privileges stay, but the menu lists no entry of their own, as they can't open without that code.
UPDATE systemmenu SET isvisible = false WHERE systemmenucode IN
    (17, 20001, 20085, 20087, 20234, 20235, 20236, 20241, 20242, 20246, 20272, 20302, 20303, 20304, 20315, 20457, 20523, 20524);
