-- The payroll system's tables and columns the consolidated branches reports read that the tables above
-- lack: the employees' basic data (ReportEmployeesBasicData), the sections' budget and actual head counts
-- (ReportBudgetAfterTaskForce, ReportBudgetWithTaskForce). The payroll system writes them; nothing in this project does.
ALTER TABLE employees ADD COLUMN IF NOT EXISTS sectioncode varchar(128), ADD COLUMN IF NOT EXISTS birthdate timestamp, ADD COLUMN IF NOT EXISTS basicsalary numeric(18, 2),
    ADD COLUMN IF NOT EXISTS totalsalary numeric(18, 2), ADD COLUMN IF NOT EXISTS contractdate timestamp, ADD COLUMN IF NOT EXISTS contractexpiredate timestamp,
    ADD COLUMN IF NOT EXISTS insurancenumber double precision, ADD COLUMN IF NOT EXISTS guestcode integer, ADD COLUMN IF NOT EXISTS resignationcode tinyint,
    ADD COLUMN IF NOT EXISTS nationalitycode integer, ADD COLUMN IF NOT EXISTS taskforce boolean;

CREATE TABLE IF NOT EXISTS employeesextend (
    employeeextendcode integer NOT NULL,
    housingamount numeric(18, 2),
    branchtaskforcecode integer,
    PRIMARY KEY (employeeextendcode)
);

CREATE TABLE IF NOT EXISTS sections (
    sectioncode varchar(128) NOT NULL,
    name text,
    arabic_name text,
    departmentcode varchar(128),
    budget integer,
    actual integer,
    closed boolean,
    PRIMARY KEY (sectioncode)
);

CREATE TABLE IF NOT EXISTS resignationreasons (
    resignationcode tinyint NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (resignationcode)
);

CREATE TABLE IF NOT EXISTS nationality (
    nationalitycode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (nationalitycode)
);

CREATE TABLE IF NOT EXISTS qualifications (
    qualificationcode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (qualificationcode)
);

CREATE TABLE IF NOT EXISTS specializations (
    specializationcode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (specializationcode)
);

CREATE TABLE IF NOT EXISTS vacationdue (
    employeecode integer NOT NULL,
    pyear integer NOT NULL,
    endtotalbalance numeric(18, 2),
    PRIMARY KEY (employeecode, pyear)
);

CREATE TABLE IF NOT EXISTS salary_details (
    employeecode integer,
    bandcode integer,
    amount numeric(18, 2)
);
