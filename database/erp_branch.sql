-- A branch database (ERP_Branch): common, security and configuration, archive, notifications, workflow and appraisal.
-- The PostgreSQL form of the SQL Server database that the SQL Server stand-in (stubs/SqlServerStandIn) serves: names
-- in lower case, dbo is the public schema, other schemas keep their (lower-case) names, bit is boolean.
-- scripts/start-db.sh creates the database from this file where it is missing.

-- What the program's T-SQL takes for granted and PostgreSQL lacks (the stand-in translates the rest):
-- flags compared with 1/0 and given 1/0, the string list f_split returns compared with numbers, string + string,
-- tinyint (a smallint that the stand-in can tell apart) and SUM of whole numbers as T-SQL types it.
SET client_min_messages = warning;

CREATE DOMAIN tinyint AS smallint;

-- bit columns are boolean: "Flag = 1" compares, "SET Flag = 1" and "VALUES (1)" assign.
CREATE FUNCTION bool_eq_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE FUNCTION bool_ne_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE FUNCTION int_eq_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) = $2';
CREATE FUNCTION int_ne_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) <> $2';
CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bool_eq_int, COMMUTATOR = =, NEGATOR = <>);
CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bool_ne_int, COMMUTATOR = <>, NEGATOR = =);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = int_eq_bool, COMMUTATOR = =, NEGATOR = <>);
CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = int_ne_bool, COMMUTATOR = <>, NEGATOR = =);
UPDATE pg_catalog.pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;

-- "Code IN (SELECT val FROM dbo.f_split(@codes, ','))": the text values compare with whole numbers as numbers.
CREATE FUNCTION int_eq_text(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = CAST(NULLIF(btrim($2), '''') AS integer)';
CREATE FUNCTION text_eq_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT CAST(NULLIF(btrim($1), '''') AS integer) = $2';
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = text, FUNCTION = int_eq_text, COMMUTATOR = =);
CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = text_eq_int, COMMUTATOR = =);

-- String + string (the stand-in turns + next to a literal into ||; this covers column + column).
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- T-SQL's SUM of an int, smallint or tinyint is an int, of a bigint a bigint (PostgreSQL's are bigint and numeric, which
-- EF reads as the wrong type): these come first, as the database's search path puts public before pg_catalog.
CREATE FUNCTION sum_int_step(integer, integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE COALESCE($1, 0) + $2 END';
CREATE FUNCTION sum_smallint_step(integer, smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE COALESCE($1, 0) + $2 END';
CREATE AGGREGATE sum(integer) (SFUNC = sum_int_step, STYPE = integer);
CREATE AGGREGATE sum(smallint) (SFUNC = sum_smallint_step, STYPE = integer);
CREATE AGGREGATE sum(bigint) (SFUNC = int8pl, STYPE = bigint);
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = public, pg_catalog', current_database()); END $$;

-- T-SQL's STR(number[, length[, decimals]]) of any number or numeric text: the number rounded to its decimals (at most
-- 16, fewer where the length leaves no room), right-aligned in its length (10), or '*'s where its whole part doesn't fit.
CREATE FUNCTION str(anyelement, integer DEFAULT 10, integer DEFAULT 0) RETURNS varchar LANGUAGE sql IMMUTABLE AS
'SELECT CASE WHEN length(round(n)::text) > $2 THEN repeat(''*'', $2)
 ELSE lpad(round(n, least($3, 16, greatest($2 - length(round(n)::text) - 1, 0)))::text, $2) END FROM (SELECT CAST(CAST($1 AS text) AS numeric) AS n) v';

-- dbo.f_split(@list, @delimiter): one row a piece (val) with its place (seq).
CREATE FUNCTION f_split(param text, delimiter text) RETURNS TABLE (val text, seq integer) LANGUAGE sql IMMUTABLE AS
$$ SELECT piece, CAST(place AS integer) FROM unnest(string_to_array(param, delimiter)) WITH ORDINALITY AS p(piece, place) $$;

-- dbo.GetYearMonthsRanges(year, day): the twelve periods of a year, each from the given day of the month before
-- (the 1st: the calendar month itself) to the day before that day in the period's month.
CREATE FUNCTION getyearmonthsranges(pyear integer, startday integer)
RETURNS TABLE (pyear integer, period integer, monthstartdate timestamp, monthenddate timestamp) LANGUAGE sql IMMUTABLE AS
$$ SELECT $1, p, s, s + interval '1 month' - interval '1 second'
   FROM generate_series(1, 12) AS p,
        LATERAL (SELECT CAST(make_date($1, p, 1) - CASE WHEN $2 > 1 THEN interval '1 month' ELSE interval '0' END
                              + ($2 - 1) * interval '1 day' AS timestamp) AS s) AS d $$;

CREATE SCHEMA appraisal;

-- Common, security and configuration (DAL.Common's CommonEntities)

CREATE TABLE sections (
    sectioncode varchar(128) NOT NULL,
    name text,
    arabic_name text,
    departmentcode varchar(128),
    costcenter text,
    budget integer,
    actual integer,
    cagual_actual integer,
    closed boolean,
    actualmanager integer,
    actualnormal integer,
    tempsort text,
    mandatorylocation integer,
    budgetmanager integer,
    budgetnormal integer,
    managercode integer,
    lasttimecheckdate timestamp,
    allowedcredithours boolean,
    occupancytypecode integer,
    budgetlocal double precision,
    budgetforeigner double precision,
    actuallocal double precision,
    actualforeigner double precision,
    fpcode integer,
    wdname text,
    programmappingcode integer,
    collegemappingcode integer,
    departmentmappingcode integer,
    managercode2 integer,
    sectiongroupcode integer,
    centralcode text,
    PRIMARY KEY (sectioncode)
);

CREATE TABLE departments (
    departmentcode varchar(128) NOT NULL,
    name text,
    arabic_name text,
    divisioncode text,
    managercode integer,
    centralcode integer,
    PRIMARY KEY (departmentcode)
);

CREATE TABLE employeecandidacy (
    employeecandidacycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    sectioncode varchar(128),
    candidacysetupcode integer,
    PRIMARY KEY (employeecandidacycode)
);

CREATE TABLE employees (
    employeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    email text,
    sex boolean,
    sectioncode varchar(128),
    locationcode tinyint,
    active tinyint,
    birthdate timestamp,
    birthdatehijri text,
    birthcitycode integer,
    birthdestination text,
    birthdestinationarabic text,
    divisioncode text,
    departmentcode text,
    positioncode text,
    levelcode tinyint,
    lokernumber double precision,
    idtypecode tinyint,
    idissuefrom text,
    idissuefromarabic text,
    idnumber text,
    idpolice_station text,
    idcitycode integer,
    idissuedate timestamp,
    idexpiredate timestamp,
    blood text,
    children_number tinyint,
    contractcode tinyint,
    hiringdate timestamp,
    hiringdatehijri text,
    contractdate timestamp,
    contractdatehijri text,
    contractexpiredate timestamp,
    contractexpiredatehijri text,
    probationdate timestamp,
    probationdatehijri text,
    experiencedate timestamp,
    experiencedatehijri text,
    nextwagereviewdate timestamp,
    lastwage timestamp,
    lastwagehijri text,
    chaindate timestamp,
    insurancecode tinyint,
    insurancenumber double precision,
    insuredatehijri text,
    religioncode tinyint,
    nationalitycode tinyint,
    totalsalary double precision,
    standardnet double precision,
    maritalcode tinyint,
    restaurantcode tinyint,
    generaltypecode tinyint,
    currencycode tinyint,
    tempvalue double precision,
    new boolean,
    resignationcode tinyint,
    resignationdate timestamp,
    resignationdatehijri text,
    hirable boolean,
    resignationcomment text,
    bankcode tinyint,
    bankaccountnumber text,
    medicalid text,
    guestcode tinyint,
    citycode integer,
    engfulladdress text,
    arabicfulladdress text,
    oldfulladdress text,
    area text,
    police_station text,
    engarea text,
    engpolice_station text,
    minimum12 double precision,
    fixedservecharge double precision,
    mothername text,
    telephone text,
    mobile text,
    currpercent double precision,
    hidden boolean,
    transfer boolean,
    vacationcalccode tinyint,
    dayrate double precision,
    accountcode text,
    costcenter text,
    accounthours text,
    oldsalary double precision,
    roomnumber text,
    retestmedical boolean,
    liveinsurance double precision,
    basicsalary double precision,
    autogrossupto double precision,
    servicefixedfactor double precision,
    cola double precision,
    otherallowance double precision,
    stoppayment boolean,
    notapplicabletoholidayallowance boolean,
    taskforce boolean,
    exsalary double precision,
    security tinyint,
    colleaguebox boolean,
    stopsalaryreason text,
    notapplicabletotransportationallowance boolean,
    stopsalary boolean,
    resignationpostingdate timestamp,
    resignationpostingdatehijri text,
    notaxabsolution boolean,
    notaxes boolean,
    outofattendancemachine boolean,
    nogrossfortaxes boolean,
    stopservicecharge boolean,
    nogrossforinsurance boolean,
    taxsfornotresident boolean,
    pensioncode integer,
    grossupcode tinyint,
    stoppaymentthismonthonly boolean,
    specialid text,
    timerulecode integer,
    employeetype tinyint,
    workhoures double precision,
    sickold double precision,
    taxtypecode integer,
    hrstatuscode integer,
    paystatuscode integer,
    keephimactiveforonemonth boolean,
    postingrecorddate timestamp,
    lastmyoffsetboll double precision,
    employeegradecode integer,
    projectcode integer,
    organizationstructurecode integer,
    org4code text,
    org5code text,
    org6code text,
    org7code text,
    org8code text,
    org9code text,
    mdt timestamp,
    attendworkinghours double precision,
    shortname text,
    shortnamear text,
    employeeguide text,
    PRIMARY KEY (employeecode)
);

CREATE TABLE mappingresource (
    mappingresourcecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    tablecode integer,
    name text,
    arabic_name text,
    PRIMARY KEY (mappingresourcecode)
);

CREATE TABLE mappingdata (
    tablecode integer NOT NULL,
    code varchar(128) NOT NULL,
    mappingresourcecode integer,
    PRIMARY KEY (tablecode, code)
);

CREATE TABLE nationality (
    nationalitycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    nationalitytype tinyint,
    PRIMARY KEY (nationalitycode)
);

CREATE TABLE securityusersection (
    securityusersectioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    sectioncode varchar(128),
    locationcode tinyint,
    fulloption boolean NOT NULL DEFAULT false,
    PRIMARY KEY (securityusersectioncode)
);

CREATE TABLE securityprivilegeactions (
    id integer NOT NULL,
    areaname text,
    controllername text,
    actionname text,
    actiontype integer NOT NULL DEFAULT 0,
    httpmethod text,
    securityprivilegeid integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE securityprivilegeendpoints (
    id integer NOT NULL,
    apiname text,
    areaname text,
    controllername text,
    actionname text,
    httpmethod text,
    PRIMARY KEY (id)
);

CREATE TABLE securityprivilegeendpointsdetails (
    id integer NOT NULL,
    securityprivilegeendpointid integer NOT NULL,
    securityprivilegeid integer NOT NULL,
    requesttypeid integer,
    PRIMARY KEY (id)
);

CREATE TABLE securityprivilege (
    id integer NOT NULL,
    descriptionar text,
    descriptionen text,
    systemmenucode integer,
    privilegetype tinyint,
    PRIMARY KEY (id)
);

CREATE TABLE securitygroupdetail (
    id integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securitygroupid integer NOT NULL DEFAULT 0,
    privilegeid integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer,
    PRIMARY KEY (id)
);

CREATE TABLE securitygroup (
    securitygroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    iseditable boolean NOT NULL DEFAULT false,
    isdefault boolean NOT NULL DEFAULT false,
    passwordpolicycode integer,
    employeerulefilterid integer,
    showdaltatonews boolean NOT NULL DEFAULT false,
    PRIMARY KEY (securitygroupcode)
);

CREATE TABLE ac_securitygroupexportauthority (
    securitygroupexportauthoritycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securitygroupcode integer NOT NULL DEFAULT 0,
    authoritycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securitygroupexportauthoritycode)
);

CREATE TABLE ac_securitygrouplevel (
    securitygrouplevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securitygroupcode integer NOT NULL DEFAULT 0,
    levelcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securitygrouplevelcode)
);

CREATE TABLE ac_securitygrouptranstype (
    securitygrouptranstypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securitygroupcode integer NOT NULL DEFAULT 0,
    transtypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securitygrouptranstypecode)
);

CREATE TABLE passwordpolicy (
    passwordpolicycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    securitypasswordcount integer NOT NULL DEFAULT 0,
    securitypasswordcharacters boolean NOT NULL DEFAULT false,
    securitypasswordsymbols boolean NOT NULL DEFAULT false,
    securitypasswordnumber boolean NOT NULL DEFAULT false,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (passwordpolicycode)
);

CREATE TABLE reportsecuritygroup (
    reportsecuritygroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    securitygroupcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (reportsecuritygroupcode)
);

CREATE TABLE reports (
    reportcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    reportname text,
    allclient boolean NOT NULL DEFAULT false,
    needpublish boolean NOT NULL DEFAULT false,
    availabletocustomer boolean NOT NULL DEFAULT false,
    fixedformula text,
    description text,
    passfixedformulatosupreport boolean NOT NULL DEFAULT false,
    showgroup boolean NOT NULL DEFAULT false,
    showseparatedpage boolean NOT NULL DEFAULT false,
    defaulttablegroupprefix integer,
    defaultgroupcode integer,
    sortable boolean NOT NULL DEFAULT false,
    showmonthandyear boolean NOT NULL DEFAULT false,
    canreadpayroll boolean NOT NULL DEFAULT false,
    reportnameen text,
    descriptionen text,
    reportno text,
    filename text,
    showmonthandyear2 boolean NOT NULL DEFAULT false,
    dependonfinancialprivilege boolean NOT NULL DEFAULT false,
    showcalcno boolean NOT NULL DEFAULT false,
    systemmenucode integer,
    securityprivilegecode integer,
    ispredefined boolean NOT NULL DEFAULT false,
    PRIMARY KEY (reportcode)
);

CREATE TABLE parameterreport (
    parameterreportcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    name text,
    arabic_name text,
    PRIMARY KEY (parameterreportcode)
);

CREATE TABLE reportsappmodule (
    reportsappmodulecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    appmodulecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (reportsappmodulecode)
);

CREATE TABLE reportsclient (
    reportsclientcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    clientcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (reportsclientcode)
);

CREATE TABLE reportsecurityuser (
    reportsecurityusercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    securityusercode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (reportsecurityusercode)
);

CREATE TABLE securityuser (
    securityusercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    username text,
    password text,
    isactive boolean NOT NULL DEFAULT false,
    isadmin boolean NOT NULL DEFAULT false,
    lang text,
    skin text,
    name text,
    arabic_name text,
    securitygroupcode integer NOT NULL DEFAULT 0,
    iseditable boolean NOT NULL DEFAULT false,
    email text,
    recieveemailnotifications boolean NOT NULL DEFAULT false,
    userimage text,
    employeecode integer,
    usertypecode integer,
    defaultmenucode integer,
    maxstoragesize integer,
    securitylevel integer NOT NULL DEFAULT 0,
    signaturephoto text,
    isfirstlogin boolean NOT NULL DEFAULT false,
    ishr boolean NOT NULL DEFAULT false,
    mobilelang text,
    recievewhatsappnotifications boolean NOT NULL DEFAULT false,
    mobile text,
    recruitresponsibleinterview boolean NOT NULL DEFAULT false,
    clientusercode integer,
    isgeneral boolean NOT NULL DEFAULT false,
    attendancebyproject boolean NOT NULL DEFAULT false,
    attendbymobile boolean NOT NULL DEFAULT false,
    mobileskin text,
    randompasswordstatus tinyint NOT NULL DEFAULT 0,
    alllocations boolean NOT NULL DEFAULT false,
    PRIMARY KEY (securityusercode)
);

CREATE TABLE ac_authoritydelegation (
    authoritydelegationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    fromsecurityusercode integer NOT NULL DEFAULT 0,
    tosecurityusercode integer NOT NULL DEFAULT 0,
    authoritycode integer NOT NULL DEFAULT 0,
    startdate timestamp,
    enddate timestamp,
    PRIMARY KEY (authoritydelegationcode)
);

CREATE TABLE ac_securityuserexportauthority (
    securityuserexportauthoritycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    authoritycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securityuserexportauthoritycode)
);

CREATE TABLE ac_securityuserlevel (
    securityuserlevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    levelcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securityuserlevelcode)
);

CREATE TABLE ac_securityusertemplate (
    securityusertemplatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    templatecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securityusertemplatecode)
);

CREATE TABLE ac_securityusertranstype (
    securityusertranstypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    transtypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securityusertranstypecode)
);

CREATE TABLE auditaction (
    auditactioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    actiondate timestamp,
    PRIMARY KEY (auditactioncode)
);

CREATE TABLE auditdata (
    auditdatacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    logdate timestamp,
    PRIMARY KEY (auditdatacode)
);

CREATE TABLE companyregulation (
    companyregulationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    name text,
    arabic_name text,
    creationdate timestamp,
    PRIMARY KEY (companyregulationcode)
);

CREATE TABLE configparameter (
    configkey varchar(128) NOT NULL,
    configvalue text,
    name text,
    arabic_name text,
    configdescription text,
    configcategorycode integer NOT NULL DEFAULT 0,
    configtype integer NOT NULL DEFAULT 0,
    isvisible boolean NOT NULL DEFAULT false,
    orderno integer NOT NULL DEFAULT 0,
    requesttypeid integer,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (configkey)
);

-- The calendar's events and the employees invited to them (BLL.Common's EventRepository)

CREATE TABLE event (
    eventcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    title text,
    description text,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL,
    isallday boolean NOT NULL DEFAULT false,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    PRIMARY KEY (eventcode)
);

CREATE TABLE eventemployee (
    eventemployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    eventcode integer NOT NULL,
    employeecode integer NOT NULL,
    PRIMARY KEY (eventemployeecode)
);

CREATE TABLE notification (
    notificationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    title text,
    notificationtypecode integer NOT NULL DEFAULT 0,
    entitycode integer,
    subject text,
    body text,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    notificationurl text,
    PRIMARY KEY (notificationcode)
);

CREATE TABLE notificationuser (
    notificationusercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    notificationcode integer NOT NULL DEFAULT 0,
    isread boolean NOT NULL DEFAULT false,
    usercode integer,
    isreaded boolean NOT NULL DEFAULT false,
    readdate timestamp,
    PRIMARY KEY (notificationusercode)
);

CREATE TABLE payslipprivilege (
    payslipprivilegecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    payrollgroupcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (payslipprivilegecode)
);

CREATE TABLE payslipprivilegeuser (
    payslipprivilegeid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    salarytypecode integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    modifydate timestamp,
    modifyby integer,
    PRIMARY KEY (payslipprivilegeid)
);

CREATE TABLE payslipprivilegelevel (
    payslipprivilegelevelid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    payslipprivilegeid integer NOT NULL DEFAULT 0,
    levelcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (payslipprivilegelevelid)
);

CREATE TABLE securityloginlog (
    securityloginlogcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer,
    logindate timestamp,
    logintype text,
    status tinyint,
    ipaddress text,
    username text,
    winusername text,
    PRIMARY KEY (securityloginlogcode)
);

CREATE TABLE securityuserauthority (
    securityuserauthoritycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    authoritycode integer NOT NULL DEFAULT 0,
    isdefault boolean NOT NULL DEFAULT false,
    startdate timestamp,
    enddate timestamp,
    notificationsent boolean NOT NULL DEFAULT false,
    createdby integer,
    creationdate timestamp,
    isdeleted boolean NOT NULL DEFAULT false,
    deletedby integer,
    deleteddate timestamp,
    PRIMARY KEY (securityuserauthoritycode)
);

CREATE TABLE ac_authority (
    authoritycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    locationcode tinyint,
    authoritykind integer,
    PRIMARY KEY (authoritycode)
);

CREATE TABLE securityuserbranch (
    securityuserbranchcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    branchcode integer NOT NULL DEFAULT 0,
    isconsolidated boolean NOT NULL DEFAULT false,
    PRIMARY KEY (securityuserbranchcode)
);

CREATE TABLE securityuserdetail (
    id integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityuserid integer NOT NULL DEFAULT 0,
    privilegeid integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer,
    PRIMARY KEY (id)
);

CREATE TABLE securityuseremailnotification (
    securityuseremailnotificationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    emailtemplatetypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (securityuseremailnotificationcode)
);

CREATE TABLE emailtemplatetype (
    emailtemplatetypecode integer NOT NULL,
    name text,
    arabic_name text,
    appmodulecode integer NOT NULL DEFAULT 0,
    iseditable boolean NOT NULL DEFAULT false,
    requesttypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (emailtemplatetypecode)
);

CREATE TABLE employeefiltering (
    employeefilteringcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    typecode integer NOT NULL DEFAULT 0,
    referenceid integer NOT NULL DEFAULT 0,
    locationcodes text,
    divisioncodes text,
    departmentcodes text,
    sectioncodes text,
    positioncodes text,
    levelcodes text,
    positiongroupcodes text,
    sectiongroupcodes text,
    isactive boolean NOT NULL DEFAULT false,
    employeeconditions text,
    PRIMARY KEY (employeefilteringcode)
);

CREATE TABLE securityuseremployeeorganization (
    useremployeeorgcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    isexcluded boolean NOT NULL DEFAULT false,
    PRIMARY KEY (useremployeeorgcode)
);

CREATE TABLE securityuseremployee (
    securityuseremployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    locationcode tinyint NOT NULL DEFAULT 0,
    fulloption boolean NOT NULL DEFAULT false,
    PRIMARY KEY (securityuseremployeecode)
);

CREATE TABLE location (
    locationcode tinyint NOT NULL,
    name text,
    arabic_name text,
    ismainlocation boolean NOT NULL DEFAULT false,
    managercode integer,
    closed boolean NOT NULL DEFAULT false,
    locationlogo text,
    PRIMARY KEY (locationcode)
);

CREATE TABLE securityuserfavoritemenu (
    securityuserfavoritemenucode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    systemmenucode integer NOT NULL DEFAULT 0,
    orderno integer NOT NULL DEFAULT 0,
    ismobile boolean NOT NULL DEFAULT false,
    PRIMARY KEY (securityuserfavoritemenucode)
);

CREATE TABLE systemmenu (
    systemmenucode integer NOT NULL,
    name text,
    arabic_name text,
    parentid integer,
    areaname text,
    controllername text,
    actionname text,
    imageurl text,
    httpmethod text,
    sequence integer NOT NULL DEFAULT 0,
    isvisible boolean NOT NULL DEFAULT false,
    showinprivilegepage boolean NOT NULL DEFAULT false,
    PRIMARY KEY (systemmenucode)
);

CREATE TABLE securityuserlocation (
    securityuserlocationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    locationcode tinyint NOT NULL DEFAULT 0,
    PRIMARY KEY (securityuserlocationcode)
);

CREATE TABLE secusergeneraltype (
    secusergeneraltypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    generaltypecode tinyint NOT NULL DEFAULT 0,
    PRIMARY KEY (secusergeneraltypecode)
);

CREATE TABLE userstermsandcondition (
    userstermsandconditioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    termsandconditionid integer NOT NULL DEFAULT 0,
    usercode integer NOT NULL DEFAULT 0,
    fromemeil text,
    toemeil text,
    senddate timestamp,
    PRIMARY KEY (userstermsandconditioncode)
);

CREATE TABLE usertype (
    usertypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (usertypecode)
);

CREATE TABLE votingcandidate (
    votingcandidatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    name text,
    arabic_name text,
    votesettingid integer NOT NULL DEFAULT 0,
    employeecandidacycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (votingcandidatecode)
);

CREATE TABLE reportsexceptcountry (
    reportsexceptcountrycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    reportcountrycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (reportsexceptcountrycode)
);

CREATE TABLE reportcountry (
    reportcountrycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (reportcountrycode)
);

CREATE TABLE reportsformula (
    reportformulacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    reportcode integer NOT NULL DEFAULT 0,
    reportvariableformulacode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (reportformulacode)
);

CREATE TABLE reportvariableformula (
    reportvariableformulacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    formulaname text,
    formulakey text,
    PRIMARY KEY (reportvariableformulacode)
);

CREATE TABLE reportsorttable (
    reportsorttablecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    tablename text,
    columnnameen text,
    columnnamear text,
    PRIMARY KEY (reportsorttablecode)
);

CREATE TABLE reportgrouptable (
    reportgrouptablecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    PRIMARY KEY (reportgrouptablecode)
);

CREATE TABLE reportgroupcolumn (
    reportgroupcolumncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    columnname text,
    tablename text,
    PRIMARY KEY (reportgroupcolumncode)
);

CREATE TABLE securitygroupgeneraltype (
    securitygroupgeneraltypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securitygroupcode integer NOT NULL DEFAULT 0,
    generaltypecode tinyint NOT NULL DEFAULT 0,
    PRIMARY KEY (securitygroupgeneraltypecode)
);

CREATE TABLE generaltype (
    generaltypecode tinyint NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (generaltypecode)
);

CREATE TABLE securitygrouplevel (
    securitygrouplevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securitygroupcode integer NOT NULL DEFAULT 0,
    levelcode tinyint NOT NULL DEFAULT 0,
    PRIMARY KEY (securitygrouplevelcode)
);

CREATE TABLE levels (
    levelcode tinyint NOT NULL,
    name text,
    arabic_name text,
    acc text,
    followgm tinyint,
    nosick tinyint,
    manager boolean,
    hideinattendant boolean,
    notapplicabletoholidayallowanceinlevel boolean,
    outofattendancemachine boolean,
    notapplicabletocalculateextrahours boolean,
    jvclass text,
    outofjvhours boolean,
    levelnotapplicabletotransportationallowance boolean,
    closed boolean,
    mdt timestamp,
    centralcode integer,
    PRIMARY KEY (levelcode)
);

CREATE TABLE reportsgroup (
    reportgroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (reportgroupcode)
);

CREATE TABLE sectionsgroup (
    sectiongroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    closed boolean,
    mdt timestamp,
    PRIMARY KEY (sectiongroupcode)
);

CREATE TABLE divisionsgroup (
    divisiongroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    closed boolean,
    PRIMARY KEY (divisiongroupcode)
);

CREATE TABLE positiongroup (
    positiongroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (positiongroupcode)
);

CREATE TABLE departmentsgroup (
    departmentgroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    closed boolean,
    PRIMARY KEY (departmentgroupcode)
);

CREATE TABLE resignationreasons (
    resignationcode tinyint NOT NULL,
    name text,
    arabic_name text,
    generalterminatedcode integer,
    notcalculatedwithturnover boolean,
    havedifferenttrack boolean NOT NULL DEFAULT false,
    hidefromrequest boolean NOT NULL DEFAULT false,
    PRIMARY KEY (resignationcode)
);

CREATE TABLE rec_ratinganswer (
    ratinganswercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    questiontemplatecode integer NOT NULL DEFAULT 0,
    ratingnumber integer NOT NULL DEFAULT 0,
    ratingsymbolicon text,
    PRIMARY KEY (ratinganswercode)
);

CREATE TABLE rec_questiontemplate (
    questiontemplatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (questiontemplatecode)
);

CREATE TABLE securityuserforgotpassword (
    forgotpasswordid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    securityusercode integer NOT NULL DEFAULT 0,
    vercationcode integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    changevaliduntildate timestamp,
    isvalidvercation boolean NOT NULL DEFAULT false,
    PRIMARY KEY (forgotpasswordid)
);

CREATE TABLE appmodules (
    appmodulecode integer NOT NULL,
    name text,
    arabic_name text,
    islicensed boolean NOT NULL DEFAULT false,
    licensenumber text,
    integratewithledger boolean NOT NULL DEFAULT false,
    PRIMARY KEY (appmodulecode)
);

CREATE TABLE centralcosttype (
    costtypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (costtypecode)
);

CREATE TABLE cities (
    citycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    countrycode integer,
    PRIMARY KEY (citycode)
);

CREATE TABLE country (
    countrycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (countrycode)
);

CREATE TABLE configcategory (
    configcategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (configcategorycode)
);

CREATE TABLE configcategorymodule (
    configcategorymodulecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    configcategorycode integer NOT NULL DEFAULT 0,
    appmodulecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (configcategorymodulecode)
);

CREATE TABLE configlookup (
    configlookupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    configkey text,
    name text,
    arabic_name text,
    PRIMARY KEY (configlookupcode)
);

CREATE TABLE news (
    newscode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    fromdate timestamp,
    todate timestamp,
    isactive boolean NOT NULL DEFAULT false,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    allusers boolean NOT NULL DEFAULT false,
    allcustomers boolean NOT NULL DEFAULT false,
    PRIMARY KEY (newscode)
);

-- Archive (DAL.Archive's model)

CREATE TABLE arc_delegation (
    delegationid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    usercode integer NOT NULL DEFAULT 0,
    delegatorusercode integer NOT NULL DEFAULT 0,
    fromdate timestamp,
    todate timestamp,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (delegationid)
);

CREATE TABLE arc_file (
    filecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    filename text,
    foldercode integer NOT NULL DEFAULT 0,
    filedescription text,
    filesize integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri text,
    modificationdate timestamp,
    modificationdatehijri text,
    fileserial integer NOT NULL DEFAULT 0,
    filedate timestamp,
    PRIMARY KEY (filecode)
);

CREATE TABLE arc_filetages (
    filetagecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    tagecode integer NOT NULL DEFAULT 0,
    filecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (filetagecode)
);

CREATE TABLE arc_folder (
    foldercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    foldername text,
    parentid integer,
    usercode integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri text,
    modificationdate timestamp,
    modificationdatehijri text,
    createdby integer NOT NULL DEFAULT 0,
    PRIMARY KEY (foldercode)
);

CREATE TABLE arc_folderprivilege (
    folderprivilegecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    foldercode integer NOT NULL DEFAULT 0,
    usergroupcode integer NOT NULL DEFAULT 0,
    viewfolder boolean NOT NULL DEFAULT false,
    editfolder boolean NOT NULL DEFAULT false,
    allusers boolean NOT NULL DEFAULT false,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (folderprivilegecode)
);

CREATE TABLE arc_folderprivilegedetail (
    folderprivilegedetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    folderprivilegecode integer NOT NULL DEFAULT 0,
    usercode integer NOT NULL DEFAULT 0,
    viewfolder boolean NOT NULL DEFAULT false,
    editfolder boolean NOT NULL DEFAULT false,
    PRIMARY KEY (folderprivilegedetailcode)
);

CREATE TABLE arc_tages (
    tagecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    description text,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modificationdate timestamp,
    modifiedby integer,
    PRIMARY KEY (tagecode)
);

-- Notifications (DAL.NotificationService's NotificationEntities)

CREATE TABLE notificationtemplatetype (
    notificationtemplatetypecode integer NOT NULL,
    name text,
    arabic_name text,
    notificationtiming integer,
    duration integer NOT NULL DEFAULT 0,
    durationtype integer,
    reminderduration integer,
    minvacationbalance numeric(18,2),
    notificationtypecondition text,
    enableattachment boolean NOT NULL DEFAULT false,
    issendemailnotifications boolean NOT NULL DEFAULT false,
    issendwhatsappnotifications boolean NOT NULL DEFAULT false,
    issendrealtimemobilenotifications boolean NOT NULL DEFAULT false,
    issendtooldmanager boolean,
    haveuseraccount boolean NOT NULL DEFAULT false,
    senderhostname text,
    senderport integer,
    sendername text,
    senderfrom text,
    senderusername text,
    senderpassword text,
    enablessl boolean NOT NULL DEFAULT false,
    PRIMARY KEY (notificationtemplatetypecode)
);

CREATE TABLE notificationflag (
    notificationflagcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    notificationtypecode integer NOT NULL DEFAULT 0,
    notificationdate timestamp,
    notificationkind tinyint NOT NULL DEFAULT 0,
    sendbyemail boolean NOT NULL DEFAULT false,
    sendbywhatsapp boolean NOT NULL DEFAULT false,
    sendbyfirebasenotif boolean NOT NULL DEFAULT false,
    issent boolean NOT NULL DEFAULT false,
    errorreason text,
    PRIMARY KEY (notificationflagcode)
);

CREATE TABLE notificationrecieverdetail (
    notificationrecieverdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    notificationtemplatetypecode integer NOT NULL DEFAULT 0,
    notificationusertypecode integer NOT NULL DEFAULT 0,
    recievertype tinyint NOT NULL DEFAULT 0,
    specifiedemails text,
    PRIMARY KEY (notificationrecieverdetailcode)
);

CREATE TABLE notificationusertype (
    notificationusertypecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (notificationusertypecode)
);

CREATE TABLE notificationtemplate (
    notificationtemplatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    notificationtemplatetypecode integer NOT NULL DEFAULT 0,
    subject text,
    body text,
    notificationbody text,
    notificationbody_arabic text,
    isdefault boolean NOT NULL DEFAULT false,
    PRIMARY KEY (notificationtemplatecode)
);

-- Mobile (push) notification texts, one a notification type and request type (BLL.Common's MobileNotificationTemplateRepository)

CREATE TABLE mobilenotificationtype (
    mobilenotificationtypecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (mobilenotificationtypecode)
);

CREATE TABLE mobilenotificationtemplate (
    mobilenotificationtemplatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    mobilenotificationtypecode integer NOT NULL DEFAULT 0,
    requesttypecode integer,
    body text,
    arabic_body text,
    PRIMARY KEY (mobilenotificationtemplatecode)
);

CREATE TABLE notificationlookup (
    lookupcode integer NOT NULL,
    lookupdetailcode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (lookupcode, lookupdetailcode)
);

CREATE TABLE notificationservicelog (
    notificationservicelogcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    sendby tinyint,
    message text,
    creationdate timestamp,
    notificationtemplatetypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (notificationservicelogcode)
);

CREATE TABLE notifpayslip (
    notifpayslipcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    pyear smallint NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    calculatenumber tinyint NOT NULL DEFAULT 0,
    createdby integer,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    sectioncode text,
    status tinyint,
    PRIMARY KEY (notifpayslipcode)
);

CREATE TABLE period (
    period tinyint NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (period)
);

CREATE TABLE notifpayslipdetail (
    notifpayslipdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    notifpayslipcode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    email text,
    issent boolean NOT NULL DEFAULT false,
    sentdate timestamp,
    reason text,
    PRIMARY KEY (notifpayslipdetailcode)
);

CREATE TABLE notifvactionduedetail (
    notifvactionduedetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    notifvactionduecode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    email text,
    issent boolean NOT NULL DEFAULT false,
    sentdate timestamp,
    reason text,
    PRIMARY KEY (notifvactionduedetailcode)
);

CREATE TABLE notifvactiondue (
    notifvactionduecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    pyear smallint NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    conperiod tinyint NOT NULL DEFAULT 0,
    createdby integer,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    sectioncode text,
    status tinyint,
    PRIMARY KEY (notifvactionduecode)
);

CREATE TABLE notifemployeesgroup (
    notifemployeesgroupid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    groupname text,
    grouparabic_name text,
    email text,
    employeetype tinyint,
    PRIMARY KEY (notifemployeesgroupid)
);

CREATE TABLE notifemployeesgroupdetail (
    notifemployeesgroupdetailid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    notifemployeegroupid integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (notifemployeesgroupdetailid)
);

-- Workflow (DAL.WorkFlow's WorkFlowEntities entities)

CREATE TABLE wf_requesttype (
    candelegation boolean NOT NULL DEFAULT false,
    categorycode integer NOT NULL DEFAULT 0,
    isused boolean NOT NULL DEFAULT false,
    requesttypeid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    isenablessl boolean NOT NULL DEFAULT false,
    requesttypegroupcode integer NOT NULL DEFAULT 0,
    requesttypename text,
    senderfrom text,
    senderhostname text,
    sendername text,
    senderpassword text,
    senderport integer NOT NULL DEFAULT 0,
    senderusername text,
    requesttypenameen text,
    asyncwhatsappmessage boolean NOT NULL DEFAULT false,
    displayusername tinyint NOT NULL DEFAULT 0,
    iseditable boolean NOT NULL DEFAULT false,
    workedbydefaultcontract boolean NOT NULL DEFAULT false,
    workedbyassignmentcontract boolean NOT NULL DEFAULT false,
    ismasterrequest boolean NOT NULL DEFAULT false,
    ismobile boolean NOT NULL DEFAULT false,
    notifsigncountaction text,
    notifsigncountarea text,
    notifsigncountcontroller text,
    requsetprint integer NOT NULL DEFAULT 0,
    signatureapprovedcommentmandatory boolean NOT NULL DEFAULT false,
    signaturerefusedcomentmandatory boolean NOT NULL DEFAULT false,
    submitafterrequestdate integer,
    submitbeforrequestdate integer,
    sendemailnotification boolean NOT NULL DEFAULT false,
    PRIMARY KEY (requesttypeid)
);

CREATE TABLE wf_track (
    allowskipmaintrack boolean NOT NULL DEFAULT false,
    isbridge boolean NOT NULL DEFAULT false,
    isclosed boolean NOT NULL DEFAULT false,
    isdefault boolean NOT NULL DEFAULT false,
    isoverloadbudget boolean NOT NULL DEFAULT false,
    relatedbonusappraisal boolean NOT NULL DEFAULT false,
    relatedpromotionincrease boolean NOT NULL DEFAULT false,
    requesttypeid integer NOT NULL DEFAULT 0,
    trackid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    ignoreduplicateuser boolean NOT NULL DEFAULT false,
    isordered boolean NOT NULL DEFAULT false,
    maxdayscount integer,
    monthlyeffecttypecode integer,
    timepermissioncode tinyint,
    trackname text,
    tracknameen text,
    generalrequesttypecode integer,
    ismaxdays boolean NOT NULL DEFAULT false,
    vacationcode integer,
    PRIMARY KEY (trackid)
);

CREATE TABLE wf_disclaimerrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    disclaimerrequestsignaturecode bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    requestcode integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    usercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    turn integer,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    requesttypeid integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    amountremaining text,
    PRIMARY KEY (disclaimerrequestsignaturecode)
);

CREATE TABLE wf_overtimerequestfinalsignature (
    approved integer NOT NULL DEFAULT 0,
    overtimerequestfinalsignatureid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    overtimerequestid bigint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    userid integer NOT NULL DEFAULT 0,
    signaturecomment text,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    actualminutes double precision,
    actualminutesevening double precision,
    actualminutesmorning double precision,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    PRIMARY KEY (overtimerequestfinalsignatureid)
);

CREATE TABLE wf_vacationrequest (
    departmentapproval integer NOT NULL DEFAULT 0,
    disclaimertrackcode integer NOT NULL DEFAULT 0,
    fromdate timestamp,
    todate timestamp,
    trackcode integer NOT NULL DEFAULT 0,
    vacationrequestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    maintype tinyint NOT NULL DEFAULT 0,
    adddate timestamp,
    canceled boolean NOT NULL DEFAULT false,
    unitnumber integer NOT NULL DEFAULT 0,
    employeeid integer NOT NULL DEFAULT 0,
    comment text,
    dayscount integer NOT NULL DEFAULT 0,
    disclaimerdepartmentapproval integer NOT NULL DEFAULT 0,
    disclaimersignaturedate timestamp,
    filename text,
    fromdatehijri text,
    hrapproval integer NOT NULL DEFAULT 0,
    hrapprovalcomment text,
    todatehijri text,
    isbridge boolean NOT NULL DEFAULT false,
    vacationtypeid tinyint NOT NULL DEFAULT 0,
    addby integer NOT NULL DEFAULT 0,
    adddatehijri text,
    replacementemployeecode integer,
    ishavedisclaimer boolean NOT NULL DEFAULT false,
    salaryadvancerequired boolean NOT NULL DEFAULT false,
    airticketrequired boolean NOT NULL DEFAULT false,
    missionplacecode integer,
    period tinyint,
    pyear integer,
    effectdayscount integer,
    cancelrequestnumber bigint,
    PRIMARY KEY (vacationrequestid),
    timefrom time,
    timeto time
);

CREATE TABLE wf_penaltyrequest (
    cancelrequestnumber integer,
    closed boolean,
    departmentapproval integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    hrapproval tinyint NOT NULL DEFAULT 0,
    maintype tinyint NOT NULL DEFAULT 0,
    penaltydate timestamp,
    penaltyrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    trackcode integer NOT NULL DEFAULT 0,
    discountbyday numeric,
    discountbydaynextmonth numeric NOT NULL DEFAULT 0,
    discountbyvalue numeric,
    movepenaltytonextmonth boolean NOT NULL DEFAULT false,
    creationdate timestamp,
    penaltycode integer,
    comment text,
    createdby integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    discountbyvaluenextmonth integer NOT NULL DEFAULT 0,
    hrapprovalcomment text,
    hrapprovaldate timestamp,
    hrapprovaldatehijri text,
    investigationrequired text,
    penaltydatehijri text,
    penaltyrepeat integer,
    hrapprovalstatuscode integer,
    hrapprovalusercode integer,
    PRIMARY KEY (penaltyrequestcode)
);

CREATE TABLE wf_changedayoffrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    changedayoffrequestid bigint NOT NULL DEFAULT 0,
    changedayoffrequestsignatureid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    userid integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    PRIMARY KEY (changedayoffrequestsignatureid)
);

CREATE TABLE wf_loanrequestsignature (
    approved tinyint NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    loanrequestid bigint NOT NULL DEFAULT 0,
    loanrequestsignatureid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    stepnumber integer NOT NULL DEFAULT 0,
    turn tinyint,
    userid integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    wf_requeststatuscode integer,
    usertypecode integer,
    PRIMARY KEY (loanrequestsignatureid)
);

CREATE TABLE wf_penaltyrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    penaltyrequestcode integer NOT NULL DEFAULT 0,
    penaltyrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    usercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    usertypecode integer,
    PRIMARY KEY (penaltyrequestsignaturecode)
);

CREATE TABLE wf_newemployeesrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    newemployeesrequestcode integer NOT NULL DEFAULT 0,
    newemployeesrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    usercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    PRIMARY KEY (newemployeesrequestsignaturecode)
);

CREATE TABLE wf_overtimetype (
    balancefactor double precision,
    factor double precision NOT NULL DEFAULT 0,
    fromtime time,
    overtimetypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    totime time,
    arabic_name text,
    name text,
    isclose boolean,
    caneditcostcenter boolean NOT NULL DEFAULT false,
    PRIMARY KEY (overtimetypecode)
);

CREATE TABLE wf_airticketrequestsignature (
    airticketrequestcode integer NOT NULL DEFAULT 0,
    airticketrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    approved integer NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    usercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    PRIMARY KEY (airticketrequestsignaturecode)
);

CREATE TABLE wf_resignationrequestsignature (
    approved tinyint NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    resignationrequestcode integer NOT NULL DEFAULT 0,
    resignationrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    stepnumber integer NOT NULL DEFAULT 0,
    turn tinyint,
    usercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    wf_requeststatuscode integer,
    PRIMARY KEY (resignationrequestsignaturecode)
);

CREATE TABLE wf_newhirerequestsignature (
    approved tinyint NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    newhirerequestcode integer NOT NULL DEFAULT 0,
    newhirerequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    signaturecomment text,
    signaturecommentinverse text,
    signaturetime text,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    usercode integer NOT NULL DEFAULT 0,
    signaturedate timestamp,
    signaturedatehijri text,
    oldusercode integer NOT NULL DEFAULT 0,
    usertypecode integer,
    wf_requeststatuscode integer,
    PRIMARY KEY (newhirerequestsignaturecode)
);

CREATE TABLE wf_newhirerequest (
    arabic_name text,
    closed boolean,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    departmentapproval tinyint NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    foreignerusercode integer,
    maintype tinyint NOT NULL DEFAULT 0,
    name text,
    newhirerequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    trackcode integer NOT NULL DEFAULT 0,
    cancelrequestnumber integer,
    comment text,
    departmentcode text,
    divisioncode text,
    contractdate timestamp,
    employeeimage text,
    filename text,
    hrapproval integer NOT NULL DEFAULT 0,
    locationcode integer NOT NULL DEFAULT 0,
    positioncode text,
    totalsalary numeric NOT NULL DEFAULT 0,
    generaltypecode integer,
    departmentapprovalstatuscode integer,
    PRIMARY KEY (newhirerequestcode)
);

CREATE TABLE wf_promotionrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    promotionrequestcode integer NOT NULL DEFAULT 0,
    promotionrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    usercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecommentinverse text,
    usertypecode integer,
    PRIMARY KEY (promotionrequestsignaturecode)
);

CREATE TABLE wf_masterrequests (
    canceled boolean,
    cancelrequestnumber integer,
    departmentapproval tinyint NOT NULL DEFAULT 0,
    masterrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    masterrequestno integer,
    requestdate timestamp,
    requesttypecode integer NOT NULL DEFAULT 0,
    trackcode integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    filename text,
    maintype tinyint NOT NULL DEFAULT 0,
    notes text,
    employeecode integer,
    creationdatehijri text,
    requestdatehijri text,
    parentrequest integer,
    modifiedby integer,
    wf_requeststatuscode integer,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_changedayoffrequest (
    changedayoffrequestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    closed boolean,
    departmentapproval tinyint NOT NULL DEFAULT 0,
    employeeid integer NOT NULL DEFAULT 0,
    maintype tinyint NOT NULL DEFAULT 0,
    requestdate timestamp,
    trackcode integer NOT NULL DEFAULT 0,
    cancelrequestnumber integer,
    recordadddate timestamp,
    notes text,
    newrestdate timestamp,
    recordaddby text,
    requestdatehijri text,
    wf_requeststatuscode integer,
    PRIMARY KEY (changedayoffrequestid)
);

CREATE TABLE wf_newemployeesrequest (
    maintype tinyint NOT NULL DEFAULT 0,
    newemployeesrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    trackcode integer NOT NULL DEFAULT 0,
    cancelrequestnumber integer,
    createdby integer NOT NULL DEFAULT 0,
    departmentapproval tinyint NOT NULL DEFAULT 0,
    canceled boolean NOT NULL DEFAULT false,
    creationdate timestamp,
    requestdate timestamp,
    additionalstaffcount integer NOT NULL DEFAULT 0,
    hrapproval integer NOT NULL DEFAULT 0,
    replacementcount integer NOT NULL DEFAULT 0,
    requirednumber integer NOT NULL DEFAULT 0,
    sectioncode text,
    positioncode text,
    departmentapprovalstatuscode integer,
    PRIMARY KEY (newemployeesrequestcode)
);

CREATE TABLE vacationtype (
    effectinappraisal boolean NOT NULL DEFAULT false,
    insidevacationplan boolean NOT NULL DEFAULT false,
    requestsystem boolean NOT NULL DEFAULT false,
    vacationcode tinyint NOT NULL,
    vacationcollectcode tinyint,
    wf_ismultiselect boolean NOT NULL DEFAULT false,
    closed boolean NOT NULL DEFAULT false,
    displayinmovementvacations boolean NOT NULL DEFAULT false,
    showvacationtime boolean NOT NULL DEFAULT false,
    abbreviation text,
    arabic_name text,
    attachedfilemandatory boolean,
    calcvacationyearlyfromtypecode integer NOT NULL DEFAULT 0,
    cansplitvacation boolean NOT NULL DEFAULT false,
    cantaddrequestforemphavefingerprint boolean NOT NULL DEFAULT false,
    fixednumberofdays integer,
    forshowonlyinattendancesystem text,
    gendertypecode integer NOT NULL DEFAULT 0,
    havedifferenttrack text,
    hiringfrommonths text,
    includeworkinghour text,
    ismissionplace boolean NOT NULL DEFAULT false,
    mandatorycomment text,
    maxdayspermonth integer,
    mustrequestbeforedays boolean NOT NULL DEFAULT false,
    mycolor text,
    name text,
    repeatvacationtypecode integer NOT NULL DEFAULT 0,
    repeatvacationyearlycount integer NOT NULL DEFAULT 0,
    replacementemployeerequired boolean NOT NULL DEFAULT false,
    showairticketrequired boolean NOT NULL DEFAULT false,
    showsalaryadvancerequired boolean NOT NULL DEFAULT false,
    showvisarequired boolean NOT NULL DEFAULT false,
    submitafterrequestdate integer,
    submitbeforrequestdate integer,
    centralcode integer,
    PRIMARY KEY (vacationcode)
);

CREATE TABLE wf_vacationrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    userid integer NOT NULL DEFAULT 0,
    vacationrequestid bigint NOT NULL DEFAULT 0,
    vacationrequestsignatureid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturedate timestamp,
    signaturecomment text,
    signaturecommentinverse text,
    signaturedatehijri text,
    signaturetime text,
    turn integer NOT NULL DEFAULT 0,
    addtrackdisclaimer boolean NOT NULL DEFAULT false,
    PRIMARY KEY (vacationrequestsignatureid)
);

CREATE TABLE wf_employeetrack (
    employeeid integer,
    employeetrackid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    requesttypeid integer NOT NULL DEFAULT 0,
    userid integer,
    trackid integer,
    PRIMARY KEY (employeetrackid)
);

CREATE TABLE wf_resignationrequest (
    closed boolean NOT NULL DEFAULT false,
    disclaimerdate timestamp,
    disclaimertrackcode integer NOT NULL DEFAULT 0,
    maintype tinyint NOT NULL DEFAULT 0,
    resignationrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    cancelrequestnumber integer,
    comment text,
    departmentapproval tinyint NOT NULL DEFAULT 0,
    disclaimerdepartmentapproval smallint NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    trackcode integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    resignationdate timestamp,
    hrapproval integer NOT NULL DEFAULT 0,
    postingdate timestamp,
    resignationcode tinyint NOT NULL DEFAULT 0,
    disclaimerdepartmentapprovalstatuscode integer,
    departmentapprovalstatuscode integer,
    PRIMARY KEY (resignationrequestcode)
);

CREATE TABLE fingerareaemployee (
    employeecode integer NOT NULL DEFAULT 0,
    fingerareacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (fingerareacode, employeecode)
);

CREATE TABLE fingerarea (
    arabic_name text,
    fingerareacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    fingerarearegioncode integer NOT NULL DEFAULT 0,
    isvisible boolean NOT NULL DEFAULT false,
    areacode text,
    areaconditions text,
    name text,
    createdby text,
    creationdate timestamp,
    serialno integer NOT NULL DEFAULT 0,
    shortname text,
    PRIMARY KEY (fingerareacode)
);

CREATE TABLE wf_casualrequest (
    casualrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    closed boolean,
    departmentapproval integer NOT NULL DEFAULT 0,
    eventlocation text,
    trackcode integer NOT NULL DEFAULT 0,
    cancelrequestnumber integer NOT NULL DEFAULT 0,
    comment text,
    maintype tinyint NOT NULL DEFAULT 0,
    creationdate timestamp,
    eventdatefrom timestamp,
    attendeescount integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    eventdateto timestamp,
    hrapproval integer NOT NULL DEFAULT 0,
    PRIMARY KEY (casualrequestcode)
);

CREATE TABLE wf_trackmaxdays (
    trackid integer NOT NULL DEFAULT 0,
    trackmaxdaysid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    maxdayscount integer,
    PRIMARY KEY (trackmaxdaysid)
);

CREATE TABLE wf_airticketoffer (
    airticketoffercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    airticketrequestcode integer NOT NULL DEFAULT 0,
    isrecommended boolean NOT NULL DEFAULT false,
    isselected boolean NOT NULL DEFAULT false,
    adultprice numeric NOT NULL DEFAULT 0,
    backfromdate timestamp,
    backfromdatehijri text,
    backtodate timestamp,
    backtodatehijri text,
    childprice numeric NOT NULL DEFAULT 0,
    goingfromdate timestamp,
    goingfromdatehijri text,
    goingtodate timestamp,
    goingtodatehijri text,
    infantprice numeric NOT NULL DEFAULT 0,
    remarks text,
    airlinescompanycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (airticketoffercode)
);

CREATE TABLE wf_overtimerequest (
    finalapproval integer NOT NULL DEFAULT 0,
    finalapprovaltrackcode integer NOT NULL DEFAULT 0,
    overtimerequestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    closed boolean,
    departmentapproval integer NOT NULL DEFAULT 0,
    employeeid integer NOT NULL DEFAULT 0,
    requestdate timestamp,
    maintype tinyint NOT NULL DEFAULT 0,
    recordadddate timestamp,
    requestreason text,
    cost double precision,
    hourscount double precision NOT NULL DEFAULT 0,
    hourscountafterfactor double precision,
    minutescount double precision NOT NULL DEFAULT 0,
    minutescountafterfactor double precision,
    overtimeeffectcode integer,
    overtimetypecode integer,
    requestdateto timestamp,
    timefrom time,
    timeto time,
    updatedfromfinal boolean NOT NULL DEFAULT false,
    costcenter text,
    dependon integer NOT NULL DEFAULT 0,
    finalapprovaldate timestamp,
    finalapprovaldatehijri text,
    finalminutes double precision,
    finalminutesafterfactor double precision,
    isnextday boolean NOT NULL DEFAULT false,
    finalcost double precision,
    trackcode integer NOT NULL DEFAULT 0,
    hrapproval integer NOT NULL DEFAULT 0,
    requestdatehijri text,
    requestdatetohijri text,
    adddatehijri text,
    cancelrequestnumber bigint,
    pyear smallint,
    period tinyint,
    vacationcode tinyint,
    recordaddby integer NOT NULL DEFAULT 0,
    PRIMARY KEY (overtimerequestid),
    permissionrequestid bigint
);

CREATE TABLE fingerareaproject (
    arabicname text,
    fingerareaprojectscode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    costcentercode text,
    name text,
    projectcode text,
    isactive boolean NOT NULL DEFAULT false,
    createdby text,
    creationdate timestamp,
    PRIMARY KEY (fingerareaprojectscode)
);

CREATE TABLE emp_delegation (
    employeeid integer,
    rowstatuscode integer NOT NULL DEFAULT 0,
    fromdate timestamp,
    todate timestamp,
    delegatorid integer,
    delegationid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    isaddrequest boolean NOT NULL DEFAULT false,
    creationdate timestamp,
    creationdatehijri text,
    PRIMARY KEY (delegationid)
);

CREATE TABLE emp_delegationsection (
    delegationsectionid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    delegationid integer NOT NULL DEFAULT 0,
    sectioncode varchar(128),
    PRIMARY KEY (delegationsectionid)
);

CREATE TABLE wf_monthlyeffecttype (
    havedifferenttrack boolean NOT NULL DEFAULT false,
    isclosed boolean NOT NULL DEFAULT false,
    monthlyeffecttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    relatedrequestid integer NOT NULL DEFAULT 0,
    currencycode tinyint,
    PRIMARY KEY (monthlyeffecttypecode)
);

-- The branch's currencies (BLL.Common's CurrencyRepository; a monthly effect type's currency)
CREATE TABLE currency (
    currencycode tinyint NOT NULL,
    serial text,
    name text,
    arabic_name text,
    PRIMARY KEY (currencycode)
);

-- The rates of the currencies by date (BLL.Common's LookupRepository.GetCurriencyRate).
CREATE TABLE exchangerate (
    currencycode integer NOT NULL,
    ratedate timestamp NOT NULL,
    rate double precision,
    PRIMARY KEY (currencycode, ratedate)
);

-- The change history of the monthly effects requests (BLL.WorkFlow's MonthlyEffectsRequestRepository)
CREATE TABLE wf_monthlyeffectsrequestchange (
    monthlyeffectsrequestchangecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    masterrequestcode integer NOT NULL DEFAULT 0,
    amount double precision NOT NULL DEFAULT 0,
    pyear smallint NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    PRIMARY KEY (monthlyeffectsrequestchangecode)
);

CREATE TABLE wf_airticketrequest (
    airticketrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    cancelrequestnumber integer,
    departmentapproval integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    isvoucher boolean NOT NULL DEFAULT false,
    ticketfromdate timestamp,
    ticketfromdatehijri text,
    closed boolean NOT NULL DEFAULT false,
    creationdate timestamp,
    comment text,
    maintype tinyint NOT NULL DEFAULT 0,
    airticketconditioncode integer NOT NULL DEFAULT 0,
    tickettodate timestamp,
    trackcode integer NOT NULL DEFAULT 0,
    backairlinecode integer,
    goingairlinecode integer,
    PRIMARY KEY (airticketrequestcode)
);

CREATE TABLE wf_masterrequestssignature (
    approved integer NOT NULL DEFAULT 0,
    masterrequestcode integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    usercode integer NOT NULL DEFAULT 0,
    usertypecode integer NOT NULL DEFAULT 0,
    turn integer,
    masterrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturecommentinverse text,
    signaturedatehijri text,
    signaturetime text,
    PRIMARY KEY (masterrequestsignaturecode)
);

CREATE TABLE timepermissionstype (
    closed boolean NOT NULL DEFAULT false,
    departmentinterfaceavailable boolean NOT NULL DEFAULT false,
    effectinappraisal boolean NOT NULL DEFAULT false,
    timepermissioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    havedifferenttrack boolean NOT NULL DEFAULT false,
    showinvacationsrequest boolean NOT NULL DEFAULT false,
    arabic_name text,
    haveovertime timestamp,
    hiringfrommonths text,
    includeworkinghour text,
    isattachmentrequired boolean NOT NULL DEFAULT false,
    name text,
    reasonrequired text,
    vacationaffectioncode integer NOT NULL DEFAULT 0,
    maxpermissionsperday integer NOT NULL DEFAULT 0,
    maxpermissionspermonth integer NOT NULL DEFAULT 0,
    maxminutes integer NOT NULL DEFAULT 0,
    minminutes integer NOT NULL DEFAULT 0,
    PRIMARY KEY (timepermissioncode)
);

CREATE TABLE wf_compensationallowancetypes (
    compensationallowancetypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    dayofweek integer,
    isvisable boolean NOT NULL DEFAULT false,
    vacationtype integer NOT NULL DEFAULT 0,
    allowancetype integer NOT NULL DEFAULT 0,
    arabic_name text,
    balancefactor double precision,
    balancefactortypecode integer NOT NULL DEFAULT 0,
    calculationnumber integer NOT NULL DEFAULT 0,
    deserveovertime boolean NOT NULL DEFAULT false,
    factor text,
    factortypecode integer NOT NULL DEFAULT 0,
    itemnumber integer NOT NULL DEFAULT 0,
    name text,
    overtimebandcode integer NOT NULL DEFAULT 0,
    shiftcode integer NOT NULL DEFAULT 0,
    workinghourexchangecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (compensationallowancetypecode)
);

CREATE TABLE fingerareaunit (
    fingerareaprojectcode integer NOT NULL DEFAULT 0,
    fingerareaunitcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    createdby text,
    creationdate timestamp,
    unitcode integer NOT NULL DEFAULT 0,
    unitnumber integer NOT NULL DEFAULT 0,
    PRIMARY KEY (fingerareaunitcode)
);

CREATE TABLE wf_sendemailsetup (
    autoapprovalrequest boolean NOT NULL DEFAULT false,
    requesttypeid integer NOT NULL DEFAULT 0,
    sendemailsetupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    flevelhoursrepeatreminder text,
    autoapprovaldayscount integer,
    flevelbcc text,
    flevelcc text,
    flevelfromhourcount integer NOT NULL DEFAULT 0,
    fleveltohourcount integer NOT NULL DEFAULT 0,
    toupleveluserafterhourcount integer NOT NULL DEFAULT 0,
    touplevelusertypecode integer NOT NULL DEFAULT 0,
    uplevelbcc text,
    uplevelcc text,
    PRIMARY KEY (sendemailsetupcode)
);

CREATE TABLE wf_loantype (
    isvisible boolean NOT NULL DEFAULT false,
    loantypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    issplitloan boolean NOT NULL DEFAULT false,
    loanbandcode integer NOT NULL DEFAULT 0,
    loancategorycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (loantypecode)
);

CREATE TABLE wf_overtimeeventtype (
    eventtypecode integer NOT NULL DEFAULT 0,
    arabic_name text,
    name text,
    PRIMARY KEY (eventtypecode)
);

CREATE TABLE penaltieslist (
    amount1 double precision,
    amount2 double precision,
    amount3 double precision,
    amount4 double precision,
    arabic_name text,
    name text,
    penaltycategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    penaltycode integer,
    showinrequest boolean NOT NULL DEFAULT false,
    isattachmentmandatory boolean NOT NULL DEFAULT false,
    amountvalue double precision,
    PRIMARY KEY (penaltycode)
);

CREATE TABLE wf_bonustype (
    arabic_name text,
    bonustypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    relatedtoappraisal boolean NOT NULL DEFAULT false,
    PRIMARY KEY (bonustypecode)
);

CREATE TABLE wf_casualrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    casualrequestcode integer NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    usercode integer NOT NULL DEFAULT 0,
    casualrequestsignaturecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturecommentinverse text,
    signaturedatehijri text,
    signaturetime text,
    PRIMARY KEY (casualrequestsignaturecode)
);

CREATE TABLE wf_compensationrequestforadayofrestsignature (
    approved integer NOT NULL DEFAULT 0,
    compensationrequestforadayofrestid bigint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    userid integer NOT NULL DEFAULT 0,
    compensationrequestforadayofrestsignatureid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturecommentinverse text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    usertypecode integer,
    PRIMARY KEY (compensationrequestforadayofrestsignatureid)
);

CREATE TABLE wf_costcenter (
    costcentercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    financailpaymentrealated integer NOT NULL DEFAULT 0,
    arabic_name text,
    name text,
    PRIMARY KEY (costcentercode)
);

CREATE TABLE wf_emailnotification (
    emailnotificationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    notificationdate timestamp NOT NULL,
    requesttypecode integer NOT NULL,
    requestcodes text,
    pendingcount integer NOT NULL DEFAULT 0,
    pendingforsent boolean NOT NULL DEFAULT false,
    sendemaildate timestamp,
    sendtousercode integer NOT NULL,
    ccusers text,
    bccusers text,
    sendtolevel integer NOT NULL DEFAULT 0,
    pendingonemployeecode integer,
    PRIMARY KEY (emailnotificationcode)
);

CREATE TABLE wf_financialpaymenttype (
    financialpaymenttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    havedifferenttrack boolean NOT NULL DEFAULT false,
    relatedto integer NOT NULL DEFAULT 0,
    arabic_name text,
    name text,
    PRIMARY KEY (financialpaymenttypecode)
);

CREATE TABLE fingerareaprojectdetail (
    fingerareacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    fingerareaprojectscode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (fingerareacode, fingerareaprojectscode)
);

CREATE TABLE fingerarearegion (
    arabic_name text,
    fingerarearegioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    createdby text,
    creationdate timestamp,
    PRIMARY KEY (fingerarearegioncode)
);

CREATE TABLE wf_generalrequesttype (
    generalrequesttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    havedifferenttrack boolean NOT NULL DEFAULT false,
    arabic_name text,
    name text,
    maxgeneralrequesttypeperday integer NOT NULL DEFAULT 0,
    maxgeneralrequesttypepermonth integer NOT NULL DEFAULT 0,
    PRIMARY KEY (generalrequesttypecode)
);

CREATE TABLE wf_keepingtypes (
    keepingtypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (keepingtypecode)
);

CREATE TABLE wf_missionplace (
    missionplacecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (missionplacecode)
);

CREATE TABLE wf_requestsfile (
    requestid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    requesttypecode integer NOT NULL DEFAULT 0,
    filename text,
    requestfilecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (requestid)
);

CREATE TABLE wf_residencetypes (
    havedifferenttrack boolean NOT NULL DEFAULT false,
    iseditable boolean,
    residencetypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (residencetypecode)
);

CREATE TABLE closeattendance (
    period integer NOT NULL DEFAULT 0,
    pyear integer NOT NULL DEFAULT 0,
    sectioncode text,
    closeattendancecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    PRIMARY KEY (closeattendancecode)
);

CREATE TABLE wf_fingerprintrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    fingerprintrequestid bigint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    userid integer NOT NULL DEFAULT 0,
    fingerprintrequestsignatureid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturecommentinverse text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    PRIMARY KEY (fingerprintrequestsignatureid)
);

CREATE TABLE wf_overtimerequestsignature (
    approved integer NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    overtimerequestid bigint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    userid integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    overtimerequestsignatureid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    signaturecommentinverse text,
    turn integer NOT NULL DEFAULT 0,
    signaturedate timestamp,
    signaturecomment text,
    signaturedatehijri text,
    signaturetime text,
    usertypecode integer,
    PRIMARY KEY (overtimerequestsignatureid)
);

CREATE TABLE wf_permissionrequestsignature (
    approved integer NOT NULL DEFAULT 0,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    permissionrequestid bigint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    userid integer NOT NULL DEFAULT 0,
    permissionrequestsignatureid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturecommentinverse text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    usertypecode integer,
    PRIMARY KEY (permissionrequestsignatureid)
);

CREATE TABLE wf_promotionrequest (
    closed boolean NOT NULL DEFAULT false,
    maintype tinyint NOT NULL DEFAULT 0,
    promotionrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    trackcode integer NOT NULL DEFAULT 0,
    cancelrequestnumber integer,
    departmentapproval integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    employeecode integer,
    comment text,
    divisioncode text,
    effectdate timestamp,
    departmentcode text,
    hrapproval integer NOT NULL DEFAULT 0,
    isfromappraisal boolean NOT NULL DEFAULT false,
    costcenter text,
    promotionreasoncode integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    effectdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    hrapprovalusercode integer,
    hrapprovaldate timestamp,
    hrapprovaldatehijri text,
    sectioncode text,
    locationcode tinyint,
    positioncode text,
    levelcode tinyint,
    currentpositioncode text,
    oldsectioncode text,
    olddepartmentcode text,
    olddivisioncode text,
    oldlocationcode tinyint NOT NULL DEFAULT 0,
    oldlevelcode tinyint NOT NULL DEFAULT 0,
    PRIMARY KEY (promotionrequestcode)
);

-- One salary band of a promotion request: its amount before and after the promotion
CREATE TABLE wf_promotionrequestdetail (
    promotionrequestdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    promotionrequestcode integer NOT NULL DEFAULT 0,
    bandcode tinyint NOT NULL DEFAULT 0,
    oldamount numeric(18,2) NOT NULL DEFAULT 0,
    newamount numeric(18,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (promotionrequestdetailcode)
);

CREATE TABLE wf_compensationrequestfinaldayrestsignature (
    approved integer NOT NULL DEFAULT 0,
    compensationrequestforadayofrestid bigint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    turn integer,
    userid integer NOT NULL DEFAULT 0,
    compensationrequestfinaldayrestsignatureid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    signaturecomment text,
    signaturedate timestamp,
    signaturedatehijri text,
    signaturetime text,
    compensationdayafterfactor double precision,
    compensationbalanceafterfactor double precision,
    compensationmoneyafterfactor double precision,
    compensationovertimeafterfactor double precision,
    PRIMARY KEY (compensationrequestfinaldayrestsignatureid)
);

CREATE TABLE wf_direction (
    directioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (directioncode)
);

CREATE TABLE wf_fingerprinttype (
    fingerprinttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    requestmaxnumberinmonth integer NOT NULL DEFAULT 0,
    requestmaxnumberpeday integer,
    PRIMARY KEY (fingerprinttypecode)
);

CREATE TABLE wf_letterauthority (
    letterauthoritycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (letterauthoritycode)
);

CREATE TABLE wf_maintenancetype (
    maintenancetypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (maintenancetypecode)
);

CREATE TABLE projectcontract (
    contractcode integer NOT NULL DEFAULT 0,
    projectcontractcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (projectcontractcode)
);

CREATE TABLE replacementemployee (
    employeecode integer,
    replacementemployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    replacementsectioncode text,
    PRIMARY KEY (replacementemployeecode)
);

CREATE TABLE wf_taskforcedirection (
    taskforcedirectioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (taskforcedirectioncode)
);

CREATE TABLE wf_usertracknotification (
    userid integer NOT NULL DEFAULT 0,
    usertracknotificationid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    requesttypeid integer,
    recieveemailnotifications boolean NOT NULL DEFAULT false,
    trackid integer,
    recievemobilenotifications boolean NOT NULL DEFAULT false,
    PRIMARY KEY (usertracknotificationid)
);

CREATE TABLE wf_vehicletype (
    vehicletypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (vehicletypecode)
);

CREATE TABLE wf_lettertypes (
    lettertypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (lettertypecode)
);

CREATE TABLE generaltypes (
    generaltypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (generaltypecode)
);

CREATE TABLE closing (
    pyear integer NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    closedate timestamp,
    notifissent boolean NOT NULL DEFAULT false,
    PRIMARY KEY (pyear, period)
);

CREATE TABLE wf_masterrequestscondition (
    masterrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    positionconditioncode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode, positionconditioncode)
);

CREATE TABLE wf_typeresidencyfees (
    typeresidencyfeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (typeresidencyfeecode)
);

CREATE TABLE closeattendancedetail (
    closeattendancecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (closeattendancecode, employeecode)
);

CREATE TABLE wf_loanrequest (
    loanrequestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    maintype tinyint NOT NULL DEFAULT 0,
    cancelrequestnumber bigint,
    departmentapproval tinyint NOT NULL DEFAULT 0,
    trackcode integer NOT NULL DEFAULT 0,
    closed boolean NOT NULL DEFAULT false,
    employeeid integer,
    recordadddate timestamp,
    requestdate timestamp,
    loantypecode integer NOT NULL DEFAULT 0,
    requestreason text,
    hrapproval integer NOT NULL DEFAULT 0,
    loanamount numeric NOT NULL DEFAULT 0,
    numberofinstallments integer,
    departmentapprovalstatuscode integer,
    recordaddby integer NOT NULL DEFAULT 0,
    requestdatehijri text,
    guarantorcode integer,
    pyear integer,
    period tinyint,
    loanbandcode integer NOT NULL DEFAULT 0,
    requesstatus tinyint NOT NULL DEFAULT 0,
    loanarabicamount text,
    loanenglishamount text,
    adddatehijri text,
    PRIMARY KEY (loanrequestid)
);

CREATE TABLE fingerareapoint (
    fingerareacode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    fingerareapointid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (fingerareapointid)
);

CREATE TABLE costcenter (
    costcenter1 text,
    arabic_name text,
    managercode integer,
    name text,
    PRIMARY KEY (costcenter1)
);

CREATE TABLE wf_missionplacelevel (
    missionplacecode integer NOT NULL DEFAULT 0,
    levelcode tinyint NOT NULL DEFAULT 0,
    amount numeric NOT NULL DEFAULT 0,
    missionplacelevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (missionplacelevelcode)
);

CREATE TABLE wf_trackmaxdaysdetail (
    skippable boolean NOT NULL DEFAULT false,
    stepnumber integer NOT NULL DEFAULT 0,
    trackmaxdaysid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    userid integer,
    usertypeid integer NOT NULL DEFAULT 0,
    PRIMARY KEY (trackmaxdaysid, usertypeid)
);

CREATE TABLE usermodifyattendance (
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    securityusercode integer NOT NULL DEFAULT 0,
    usermodifyattendancecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (usermodifyattendancecode)
);

CREATE TABLE wf_bonustypepenalty (
    bonustypecode integer NOT NULL DEFAULT 0,
    bonusaftermonthscount integer,
    bonustypepenaltycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    penaltycategorycode integer NOT NULL DEFAULT 0,
    preventfrombonus boolean NOT NULL DEFAULT false,
    PRIMARY KEY (bonustypepenaltycode)
);

CREATE TABLE fingerarearegionpoint (
    fingerarearegioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    fingerarearegionpointid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (fingerarearegionpointid)
);

CREATE TABLE wf_keeping (
    keepingtypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    newhirerequestcode integer NOT NULL DEFAULT 0,
    fromdate timestamp,
    keepingcount integer NOT NULL DEFAULT 0,
    keepingdeception text,
    keepingvalue text,
    PRIMARY KEY (newhirerequestcode, keepingtypecode)
);

CREATE TABLE wf_loantypedetials (
    loantypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    isattachmentrequired boolean NOT NULL DEFAULT false,
    loantypedetialsid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    salaryitems text,
    caneditloandate boolean NOT NULL DEFAULT false,
    displaymonthtostartloandeduct boolean NOT NULL DEFAULT false,
    hasguarantor boolean NOT NULL DEFAULT false,
    guarantorapprovalrequired boolean NOT NULL DEFAULT false,
    noloanduringguaranteeemployee boolean NOT NULL DEFAULT false,
    loaninstallmentsexceedemployeecontractend boolean NOT NULL DEFAULT false,
    hiringfrommonthcount integer,
    hiringguarantorfrommonthcount integer,
    loandependoncode integer,
    loanmonthlystartingfrom integer,
    loanmonthlynumberpermonth integer,
    maxloanmonthlynumberperyear integer,
    maxnumberforinstallmentscount integer,
    loanmonthlypercentagefromsalary integer,
    loanannualnumberperyear integer,
    loanannuanumberinstallments integer,
    loansannuamaximumexceedsalary integer,
    loansannuamaximumexceedamount numeric,
    loanpercentfromsalarytypecode integer,
    maximumloanpercent integer,
    guaranteeemployeecountyear integer,
    repeatloan integer,
    repeatnumber integer,
    PRIMARY KEY (loantypedetialsid)
);

CREATE TABLE wf_masterrequestsfiles (
    masterrequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    filename text,
    filetype integer NOT NULL DEFAULT 0,
    masterrequestfilecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestfilecode)
);

CREATE TABLE wf_newhirerequestcondition (
    newhirerequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    positionconditioncode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (newhirerequestcode, positionconditioncode)
);

CREATE TABLE wf_tracklevels (
    levelcode integer NOT NULL DEFAULT 0,
    trackid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (trackid, levelcode)
);

CREATE TABLE wf_fingerprintrequest (
    fingerprintrequestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    fingerprinttypecode integer NOT NULL DEFAULT 0,
    departmentapproval integer NOT NULL DEFAULT 0,
    employeeid integer,
    maintype tinyint NOT NULL DEFAULT 0,
    notes text,
    recordadddate timestamp,
    requestdate timestamp,
    direction text,
    requesttime timestamp,
    trackcode integer NOT NULL DEFAULT 0,
    cancelrequestnumber bigint,
    closed boolean,
    recordaddby integer,
    adddatehijri text,
    requestdatehijri text,
    PRIMARY KEY (fingerprintrequestid)
);

CREATE TABLE wf_compensationrequestforadayofrest (
    compensationrequestforadayofrestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentapproval integer NOT NULL DEFAULT 0,
    finalapproval integer NOT NULL DEFAULT 0,
    employeecode integer,
    maintype tinyint NOT NULL DEFAULT 0,
    recordadddate timestamp,
    requestdate timestamp,
    requestreason text,
    allowancetype integer NOT NULL DEFAULT 0,
    factor double precision NOT NULL DEFAULT 0,
    factortypecode integer NOT NULL DEFAULT 0,
    finalapprovaltrackcode integer NOT NULL DEFAULT 0,
    trackcode integer NOT NULL DEFAULT 0,
    recordaddby integer NOT NULL DEFAULT 0,
    requestdatehijri text,
    adddatehijri text,
    hrapproval integer NOT NULL DEFAULT 0,
    costcenter text,
    dependon tinyint NOT NULL DEFAULT 0,
    requesstatus tinyint NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    pyear smallint NOT NULL DEFAULT 0,
    cancelrequestnumber bigint,
    closed boolean,
    PRIMARY KEY (compensationrequestforadayofrestid)
);

CREATE TABLE inv_items (
    categorycode integer,
    itemcode integer NOT NULL DEFAULT 0,
    unitcode integer NOT NULL DEFAULT 0,
    name text,
    arabic_name text,
    itemnumber text,
    PRIMARY KEY (itemcode)
);

CREATE TABLE wf_compensationallowancelevels (
    levelcode integer NOT NULL DEFAULT 0,
    compensationallowancelevelsid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    compensationallowancetypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (compensationallowancelevelsid)
);

CREATE TABLE wf_requestsignaturesfile (
    requestid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    signatureid bigint NOT NULL DEFAULT 0,
    requesttypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (requestid)
);

CREATE TABLE wf_loanrequestsplitdetail (
    loanrequestsplitdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    loanrequestid bigint NOT NULL DEFAULT 0,
    pyear integer NOT NULL DEFAULT 0,
    period integer NOT NULL DEFAULT 0,
    loanpercentage double precision NOT NULL DEFAULT 0,
    calculatenumber integer NOT NULL DEFAULT 0,
    isinstallment boolean NOT NULL DEFAULT false,
    maxinstallmentscount integer NOT NULL DEFAULT 0,
    installmentscount integer,
    PRIMARY KEY (loanrequestsplitdetailcode)
);

CREATE TABLE wf_loantypesplit (
    loantypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    loantypesplitid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    loanpercentage double precision NOT NULL DEFAULT 0,
    calculatenumber integer NOT NULL DEFAULT 0,
    isinstallment boolean NOT NULL DEFAULT false,
    maxinstallmentscount integer NOT NULL DEFAULT 0,
    PRIMARY KEY (loantypesplitid)
);

CREATE TABLE shiftstype (
    shiftcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    shiftcolor text,
    shifttimefrom text,
    shifttimeto text,
    shifttimetypecode integer NOT NULL DEFAULT 0,
    workinghours numeric NOT NULL DEFAULT 0,
    shifflexible boolean NOT NULL DEFAULT false,
    ignoreminutesbeforetimein boolean NOT NULL DEFAULT false,
    PRIMARY KEY (shiftcode)
);

CREATE TABLE documentstype (
    mandatoryinnewhirerequest boolean NOT NULL DEFAULT false,
    showinnewhirerequest boolean NOT NULL DEFAULT false,
    arabic_name text,
    documenttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    PRIMARY KEY (documenttypecode)
);

CREATE TABLE wf_newhirerequestfiles (
    newhirerequestcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    documentstypecode integer NOT NULL DEFAULT 0,
    filename text,
    newhirerequestfilecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (newhirerequestfilecode)
);

CREATE TABLE wf_requesttypesubcontractgroups (
    requesttypesubcontractgroupsid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    requesttypeid integer NOT NULL DEFAULT 0,
    PRIMARY KEY (requesttypesubcontractgroupsid)
);

CREATE TABLE wf_trackdetail (
    skippable boolean NOT NULL DEFAULT false,
    stepnumber integer NOT NULL DEFAULT 0,
    trackdetailid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    trackid integer NOT NULL DEFAULT 0,
    userid integer,
    usertypeid integer NOT NULL DEFAULT 0,
    isrecommandonly boolean NOT NULL DEFAULT false,
    PRIMARY KEY (trackdetailid)
);

CREATE TABLE wf_tracknationalities (
    nationalitycode integer NOT NULL DEFAULT 0,
    trackid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (trackid, nationalitycode)
);

CREATE TABLE wf_airticketofferfile (
    airticketoffercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    filepath text,
    airticketofferfileid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (airticketofferfileid)
);

CREATE TABLE saveairticket (
    employeecode integer NOT NULL DEFAULT 0,
    period integer NOT NULL DEFAULT 0,
    pyear integer NOT NULL DEFAULT 0,
    adultcloseamount numeric NOT NULL DEFAULT 0,
    adultclosecount integer NOT NULL DEFAULT 0,
    adulttakencount integer NOT NULL DEFAULT 0,
    childcloseamount numeric NOT NULL DEFAULT 0,
    childclosecount integer NOT NULL DEFAULT 0,
    childtakencount integer NOT NULL DEFAULT 0,
    infantcloseamount numeric NOT NULL DEFAULT 0,
    infantclosecount integer NOT NULL DEFAULT 0,
    infanttakencount integer NOT NULL DEFAULT 0,
    PRIMARY KEY (employeecode, pyear, period)
);

CREATE TABLE timesheet (
    employeecode integer NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    pyear smallint NOT NULL DEFAULT 0,
    timesheetdate timestamp,
    isdayoff boolean NOT NULL DEFAULT false,
    PRIMARY KEY (employeecode, pyear, period)
);

CREATE TABLE wf_casualrequestsection (
    casualrequestsectionid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    casualrequestcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (casualrequestsectionid)
);

CREATE TABLE wf_overtimesymphonyrequestsignature (
    changedate timestamp,
    changedby integer NOT NULL DEFAULT 0,
    userid integer NOT NULL DEFAULT 0,
    oldusercode integer NOT NULL DEFAULT 0,
    overtimerequestsignatureid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    approved integer NOT NULL DEFAULT 0,
    overtimerequestid integer NOT NULL DEFAULT 0,
    turn integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    usertypecode integer NOT NULL DEFAULT 0,
    signaturedate timestamp,
    signaturetime text,
    signaturedatehijri text,
    signaturecomment text,
    PRIMARY KEY (overtimerequestsignatureid)
);

CREATE TABLE wf_permissionrequest (
    permissionrequestid bigint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentapproval integer NOT NULL DEFAULT 0,
    employeeid integer,
    adddate timestamp,
    maintype tinyint NOT NULL DEFAULT 0,
    permissionsdate timestamp,
    reason text,
    timefrom text,
    timeto text,
    isnextday boolean NOT NULL DEFAULT false,
    trackcode integer NOT NULL DEFAULT 0,
    timepermissioncode integer NOT NULL DEFAULT 0,
    timepermissionskindcode integer NOT NULL DEFAULT 0,
    missionplacecode integer,
    hrapproval integer NOT NULL DEFAULT 0,
    addby integer NOT NULL DEFAULT 0,
    adddatehijri text,
    permissionsdatehijri text,
    lastchangeby integer,
    changedate timestamp,
    period tinyint NOT NULL DEFAULT 0,
    pyear smallint NOT NULL DEFAULT 0,
    cancelrequestnumber bigint,
    closed boolean,
    attachementfilepath text,
    totalminutes integer,
    PRIMARY KEY (permissionrequestid)
);

CREATE TABLE inv_stores (
    storecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (storecode)
);

CREATE TABLE wf_vendor (
    vendorcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (vendorcode)
);

CREATE TABLE inv_storeitemsdata (
    storecode integer,
    itemcode integer NOT NULL DEFAULT 0,
    actualbalance numeric,
    PRIMARY KEY (itemcode)
);

CREATE TABLE inv_itemunits (
    unitcode integer NOT NULL DEFAULT 0,
    name text,
    arabic_name text,
    PRIMARY KEY (unitcode)
);

CREATE TABLE wf_factortype (
    factortypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (factortypecode)
);

CREATE TABLE faculty (
    facultycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (facultycode)
);

CREATE TABLE org4 (
    closed boolean NOT NULL DEFAULT false,
    org4code text NOT NULL,
    arabic_name text,
    fathercode integer NOT NULL DEFAULT 0,
    name text,
    PRIMARY KEY (org4code)
);

CREATE TABLE relativetype (
    relativetypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (relativetypecode)
);

CREATE TABLE positioncondition (
    positioncode text,
    positionconditioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    ismandatory boolean NOT NULL DEFAULT false,
    conditioncode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (positionconditioncode)
);

CREATE TABLE wf_staffreplacement (
    staffreplacementid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    newemployeesrequestcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (staffreplacementid)
);

CREATE TABLE company (
    companyarabicname text,
    companyname text,
    PRIMARY KEY (companyname)
);

CREATE TABLE wf_salarydetail (
    salarydetailid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    newhirerequestcode integer NOT NULL DEFAULT 0,
    localamount numeric,
    localamountnumberingar text,
    localamountnumberingen text,
    PRIMARY KEY (salarydetailid)
);

CREATE TABLE wf_employeesexperiences (
    employeesexperiencesid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    newhirerequestcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (employeesexperiencesid)
);

CREATE TABLE wf_requesttypegroup (
    requesttypegroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (requesttypegroupcode)
);

CREATE TABLE wf_vacationplan (
    employeecode integer NOT NULL DEFAULT 0,
    "month" integer NOT NULL DEFAULT 0,
    "year" integer NOT NULL DEFAULT 0,
    PRIMARY KEY (employeecode, year, month)
);

CREATE TABLE wf_bonusesrequest (
    bonustypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    bonusamount numeric NOT NULL DEFAULT 0,
    bonusmonth integer NOT NULL DEFAULT 0,
    bonusyear integer NOT NULL DEFAULT 0,
    masterrequestcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE penaltycategory (
    penaltycategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (penaltycategorycode)
);

CREATE TABLE budget (
    sectioncode text NOT NULL,
    budget integer,
    actual integer,
    PRIMARY KEY (sectioncode)
);
CREATE TABLE wf_overtimesymphonyrequest (
    departmentapproval integer NOT NULL DEFAULT 0,
    overtimerequestid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeid integer NOT NULL DEFAULT 0,
    requestdate timestamp,
    overtimetypecode integer NOT NULL DEFAULT 0,
    trackcode integer NOT NULL DEFAULT 0,
    requestdatehijri text,
    cancelrequestnumber integer,
    gendercode integer,
    pyear smallint NOT NULL DEFAULT 0,
    period tinyint NOT NULL DEFAULT 0,
    recordadddate timestamp,
    eventlocation text,
    comment text,
    filename text,
    recordlastchangeby integer,
    recordchangedate timestamp,
    requesttypecode integer NOT NULL DEFAULT 0,
    requesstatus tinyint NOT NULL DEFAULT 0,
    recordaddby integer NOT NULL DEFAULT 0,
    closed boolean NOT NULL DEFAULT false,
    hrapproval integer NOT NULL DEFAULT 0,
    maintype tinyint NOT NULL DEFAULT 0,
    adddatehijri text,
    eventname text,
    sectioncoderequest text,
    requestreason text,
    eventtypecode integer,
    expectedrevenue text,
    guestcount integer,
    requiredhours numeric(18,2),
    requiredstaffcount integer,
    sectioncode text,
    timefrom text,
    timeto text,
    cost double precision,
    isnextday boolean NOT NULL DEFAULT false,
    hourscount integer NOT NULL DEFAULT 0,
    hourscountafterfactor double precision,
    minutescount integer NOT NULL DEFAULT 0,
    minutescountafterfactor double precision,
    positioncode text,
    unitnumber double precision NOT NULL DEFAULT 0,
    PRIMARY KEY (overtimerequestid)
);

CREATE TABLE wf_customer (
    arabic_name text,
    name text,
    customercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (customercode)
);

CREATE TABLE healthinsurancetype (
    arabic_name text,
    healthinsurancetypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    PRIMARY KEY (healthinsurancetypecode)
);

CREATE TABLE establishment (
    establishmentcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (establishmentcode)
);

CREATE TABLE timepermissionskind (
    arabic_name text,
    comelateoroutearly text,
    name text,
    timepermissionskindcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (timepermissionskindcode)
);

CREATE TABLE airlinescompany (
    airlinescompanycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (airlinescompanycode)
);

CREATE TABLE airline (
    arabic_name text,
    name text,
    airlinecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (airlinecode)
);

CREATE TABLE airticketcondition (
    arabic_name text,
    name text,
    airticketconditioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (airticketconditioncode)
);

CREATE TABLE shiftsection (
    sectioncode text,
    shiftcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (shiftcode)
);

CREATE TABLE rec_jobtype (
    arabic_name text,
    jobtypecode integer NOT NULL DEFAULT 0,
    name text,
    PRIMARY KEY (jobtypecode)
);

CREATE TABLE wf_tickettype (
    tickettypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (tickettypecode)
);

CREATE TABLE requireddocumentstype (
    requireddocumenttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (requireddocumenttypecode)
);

CREATE TABLE wf_classtype (
    classtypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (classtypecode)
);

CREATE TABLE employmentstatus (
    employmentstatuscode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (employmentstatuscode)
);

CREATE TABLE wf_airticketforeveryyear (
    airticketforeveryyearcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (airticketforeveryyearcode)
);

CREATE TABLE wf_ticketreservationtype (
    ticketreservationtypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (ticketreservationtypecode)
);

CREATE TABLE wf_insteadoftimesign (
    insteadtimesigncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (insteadtimesigncode)
);

CREATE TABLE wf_partshift (
    partshiftcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name text,
    name text,
    PRIMARY KEY (partshiftcode)
);

CREATE TABLE employeegrade (
    closed boolean NOT NULL DEFAULT false,
    arabic_name text,
    employeegradecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    PRIMARY KEY (employeegradecode)
);

CREATE TABLE org5 (
    closed boolean NOT NULL DEFAULT false,
    arabic_name text,
    fathercode integer NOT NULL DEFAULT 0,
    name text,
    org5code integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (org5code)
);

CREATE TABLE org6 (
    closed boolean NOT NULL DEFAULT false,
    arabic_name text,
    name text,
    org6code integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (org6code)
);

CREATE TABLE wf_monthlyeffectsrequest (
    monthlyeffecttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    amount double precision NOT NULL DEFAULT 0,
    bandcode integer NOT NULL DEFAULT 0,
    calculatedbycode integer NOT NULL DEFAULT 0,
    isfixed boolean NOT NULL DEFAULT false,
    period tinyint NOT NULL DEFAULT 0,
    pyear smallint NOT NULL DEFAULT 0,
    masterrequestcode integer NOT NULL DEFAULT 0,
    factortypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE divisions (
    divisioncode text NOT NULL,
    arabic_name text,
    name text,
    managercode integer,
    centralcode integer,
    mandatorylocation integer,
    PRIMARY KEY (divisioncode)
);

CREATE TABLE projects (
    projectcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (projectcode)
);

CREATE TABLE subcontractgroup (
    subcontractgroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (subcontractgroupcode)
);

CREATE TABLE wf_trackgeneraltypes (
    generaltypecode integer NOT NULL DEFAULT 0,
    trackid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (trackid, generaltypecode)
);

CREATE TABLE vacationcalculationway (
    months1 integer,
    months2 integer,
    vacationcalccode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (vacationcalccode)
);

CREATE TABLE leavetransaction (
    fromdate timestamp,
    todate timestamp,
    employeecode integer NOT NULL DEFAULT 0,
    vacationcode integer,
    leavetransactioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (leavetransactioncode)
);

CREATE TABLE conditioncategory (
    conditioncategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (conditioncategorycode)
);

CREATE TABLE condition (
    arabic_name text,
    conditioncategorycode integer NOT NULL DEFAULT 0,
    conditioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    PRIMARY KEY (conditioncode)
);

CREATE TABLE wf_generalsrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    generalrequesttypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_hirecandidaterequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    positioncode text,
    applyforjobcode integer NOT NULL DEFAULT 0,
    foreignerusercode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_newjobrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    arabic_name text,
    name text,
    sectioncode text,
    employeegradecode integer,
    generaltypecode integer,
    levelcode integer,
    responsibilitie text,
    levelscode tinyint,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_newjobrequestcondition (
    masterrequestcode integer NOT NULL DEFAULT 0,
    conditioncode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode, conditioncode)
);

CREATE TABLE wf_reimbursementdocument (
    masterrequestcode integer,
    reimbursementdocumentid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    PRIMARY KEY (reimbursementdocumentid)
);

CREATE TABLE wf_reimbursementrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    beneficiaryname text,
    membernumber text,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_storetransactionrequests (
    masterrequestcode integer NOT NULL DEFAULT 0,
    fromstorecode integer NOT NULL DEFAULT 0,
    storecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    customercode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_storetransactionrequestsdetails (
    storetransactionrequestdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    quantitysupplied numeric,
    masterrequestcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (storetransactionrequestdetailcode)
);

-- Entities the workflow model reaches only through navigation properties.

CREATE TABLE wf_requeststatus (
    requeststatuscode integer NOT NULL DEFAULT 0,
    requeststatusname text,
    requeststatusnameen text,
    PRIMARY KEY (requeststatuscode)
);

-- The request and signature states the workflow compares with (BLL.WorkFlow.RequestStatus).
INSERT INTO wf_requeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES
    (0, 'Pending', 'Pending'), (1, 'Approved', 'Approved'), (2, 'Refused', 'Refused'), (3, 'Returned', 'Returned');

CREATE TABLE wf_financialpaymentrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    costcentercode integer NOT NULL DEFAULT 0,
    financialpaymenttypecode integer NOT NULL DEFAULT 0,
    invoiceamount numeric NOT NULL DEFAULT 0,
    invoicenumber integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_maintenancesrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    maintenancetypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_financialpaymenthrrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    hirarchycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_residencerequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    residencetypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE wf_vehiclesrequest (
    masterrequestcode integer NOT NULL DEFAULT 0,
    isfullday boolean NOT NULL DEFAULT false,
    requestfromtime timestamp,
    requesttotime timestamp,
    directioncode integer NOT NULL DEFAULT 0,
    vehicletypecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (masterrequestcode)
);

CREATE TABLE emp_delegationdetail (
    delegationdetailid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    delegationtypeid integer NOT NULL DEFAULT 0,
    delegationid integer NOT NULL DEFAULT 0,
    PRIMARY KEY (delegationdetailid)
);

CREATE TABLE wf_financialpaymenthrrequestdetails (
    financialpaymenthrrequestdetailsid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    masterrequestcode integer NOT NULL DEFAULT 0,
    costcentercode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (financialpaymenthrrequestdetailsid)
);

-- Requests whose status (or level) column has another type than the key it refers to: a column of the key's type,
-- kept equal to it, carries the workflow model's association.
CREATE FUNCTION wf_penaltyrequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.hrapprovalstatuscode := NEW.hrapproval; RETURN NEW; END';
CREATE TRIGGER wf_penaltyrequest_keys BEFORE INSERT OR UPDATE ON wf_penaltyrequest FOR EACH ROW EXECUTE FUNCTION wf_penaltyrequest_keys();

CREATE FUNCTION wf_loanrequestsignature_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.wf_requeststatuscode := NEW.approved; RETURN NEW; END';
CREATE TRIGGER wf_loanrequestsignature_keys BEFORE INSERT OR UPDATE ON wf_loanrequestsignature FOR EACH ROW EXECUTE FUNCTION wf_loanrequestsignature_keys();

CREATE FUNCTION wf_resignationrequestsignature_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.wf_requeststatuscode := NEW.approved; RETURN NEW; END';
CREATE TRIGGER wf_resignationrequestsignature_keys BEFORE INSERT OR UPDATE ON wf_resignationrequestsignature FOR EACH ROW EXECUTE FUNCTION wf_resignationrequestsignature_keys();

CREATE FUNCTION wf_newhirerequestsignature_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.wf_requeststatuscode := NEW.approved; RETURN NEW; END';
CREATE TRIGGER wf_newhirerequestsignature_keys BEFORE INSERT OR UPDATE ON wf_newhirerequestsignature FOR EACH ROW EXECUTE FUNCTION wf_newhirerequestsignature_keys();

CREATE FUNCTION wf_newhirerequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.departmentapprovalstatuscode := NEW.departmentapproval; RETURN NEW; END';
CREATE TRIGGER wf_newhirerequest_keys BEFORE INSERT OR UPDATE ON wf_newhirerequest FOR EACH ROW EXECUTE FUNCTION wf_newhirerequest_keys();

CREATE FUNCTION wf_masterrequests_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.wf_requeststatuscode := NEW.departmentapproval; RETURN NEW; END';
CREATE TRIGGER wf_masterrequests_keys BEFORE INSERT OR UPDATE ON wf_masterrequests FOR EACH ROW EXECUTE FUNCTION wf_masterrequests_keys();

CREATE FUNCTION wf_changedayoffrequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.wf_requeststatuscode := NEW.departmentapproval; RETURN NEW; END';
CREATE TRIGGER wf_changedayoffrequest_keys BEFORE INSERT OR UPDATE ON wf_changedayoffrequest FOR EACH ROW EXECUTE FUNCTION wf_changedayoffrequest_keys();

CREATE FUNCTION wf_newemployeesrequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.departmentapprovalstatuscode := NEW.departmentapproval; RETURN NEW; END';
CREATE TRIGGER wf_newemployeesrequest_keys BEFORE INSERT OR UPDATE ON wf_newemployeesrequest FOR EACH ROW EXECUTE FUNCTION wf_newemployeesrequest_keys();

CREATE FUNCTION wf_resignationrequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.disclaimerdepartmentapprovalstatuscode := NEW.disclaimerdepartmentapproval; NEW.departmentapprovalstatuscode := NEW.departmentapproval; RETURN NEW; END';
CREATE TRIGGER wf_resignationrequest_keys BEFORE INSERT OR UPDATE ON wf_resignationrequest FOR EACH ROW EXECUTE FUNCTION wf_resignationrequest_keys();

CREATE FUNCTION wf_loanrequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.departmentapprovalstatuscode := NEW.departmentapproval; RETURN NEW; END';
CREATE TRIGGER wf_loanrequest_keys BEFORE INSERT OR UPDATE ON wf_loanrequest FOR EACH ROW EXECUTE FUNCTION wf_loanrequest_keys();

CREATE FUNCTION wf_newjobrequest_keys() RETURNS trigger LANGUAGE plpgsql AS 'BEGIN NEW.levelscode := NEW.levelcode; RETURN NEW; END';
CREATE TRIGGER wf_newjobrequest_keys BEFORE INSERT OR UPDATE ON wf_newjobrequest FOR EACH ROW EXECUTE FUNCTION wf_newjobrequest_keys();

-- Appraisal (DAL.Appraisal's AppraisalContext, as its migrations leave it)

CREATE TABLE appraisal.calculationmethod (
    calculationmethodcode smallint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    PRIMARY KEY (calculationmethodcode)
);

CREATE TABLE appraisal.appraisalcategory (
    appraisalcategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    iscalculated boolean NOT NULL DEFAULT false,
    calculationmethodcode smallint,
    appraisalgrade integer NOT NULL DEFAULT 0,
    minperformanceindicatorelements double precision NOT NULL DEFAULT 0,
    mincompetencyelements double precision NOT NULL DEFAULT 0,
    categorynature tinyint NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri varchar(10),
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri varchar(10),
    formanagers boolean NOT NULL DEFAULT false,
    minelementscount integer,
    maxelementscount integer,
    maxtargetvalueelement double precision,
    mintargetvalueelement double precision,
    PRIMARY KEY (appraisalcategorycode)
);

CREATE TABLE appraisal.appraisalcategorydepartment (
    appraisalcategorydepartmentcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentcode varchar(20),
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (appraisalcategorydepartmentcode)
);

CREATE TABLE appraisal.appraisalelementcategory (
    appraisalelementcategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    sortnumber integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    elementweight double precision,
    PRIMARY KEY (appraisalelementcategorycode)
);

CREATE TABLE appraisal.appraisalelement (
    appraisalelementcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(500),
    name varchar(500),
    creationdatehijri varchar(10),
    modificationdatehijri varchar(10),
    appraisalelementgroupcode integer,
    descriptionar varchar(500),
    descriptionen varchar(500),
    dependonemployee boolean NOT NULL DEFAULT false,
    elementdescriptionbylevel boolean NOT NULL DEFAULT false,
    forallcompany boolean NOT NULL DEFAULT false,
    isclosed boolean NOT NULL DEFAULT false,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    isbasic boolean NOT NULL DEFAULT false,
    ismandatoryvalue boolean NOT NULL DEFAULT false,
    elementtypecode tinyint NOT NULL DEFAULT 0,
    targetvalue integer,
    PRIMARY KEY (appraisalelementcode)
);

CREATE TABLE appraisal.appraisalelementemployee (
    appraisalelementemployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (appraisalelementemployeecode)
);

CREATE TABLE appraisal.appraisalelementgroup (
    appraisalelementgroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    PRIMARY KEY (appraisalelementgroupcode)
);

CREATE TABLE appraisal.appraisalelementlevel (
    appraisalelementlevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    levelcode tinyint NOT NULL DEFAULT 0,
    descriptionar varchar(500),
    descriptionen varchar(500),
    appraisalelementcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (appraisalelementlevelcode)
);

CREATE TABLE appraisal.appraisalelementposition (
    appraisalelementpositioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    positioncode varchar(30),
    appraisalelementcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (appraisalelementpositioncode)
);

CREATE TABLE appraisal.appraisalelementsection (
    appraisalelementsectioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    sectioncode varchar(20),
    forallposition boolean NOT NULL DEFAULT false,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (appraisalelementsectioncode)
);

CREATE TABLE appraisal.departmentappraisalelementdetail (
    departmentappraisalelementdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentappraisalelementcode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    targetvalue integer,
    PRIMARY KEY (departmentappraisalelementdetailcode)
);

CREATE TABLE appraisal.departmentappraisalelement (
    departmentappraisalelementcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentcode varchar(20),
    sectioncode varchar(20),
    positioncode varchar(30),
    creationdatehijri varchar(10),
    modificationdatehijri varchar(10),
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (departmentappraisalelementcode)
);

CREATE TABLE appraisal.employeeevaluationitem (
    employeeevaluationitemcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeevaluationcategorycode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    targetvalue double precision NOT NULL DEFAULT 0,
    actualvalue double precision NOT NULL DEFAULT 0,
    evaluatedbyempcode integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri varchar(10),
    elementweight double precision,
    PRIMARY KEY (employeeevaluationitemcode)
);

CREATE TABLE appraisal.employeeevaluationcategory (
    employeeevaluationcategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeevaluationcode integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    targetpercentage double precision NOT NULL DEFAULT 0,
    actualpercentage double precision,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri varchar(10),
    categoryweightcompetency double precision,
    categoryweightkpi double precision,
    PRIMARY KEY (employeeevaluationcategorycode)
);

CREATE TABLE appraisal.employeeevaluation (
    employeeevaluationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    departmentcode varchar(20),
    sectioncode varchar(20),
    divisioncode varchar(20),
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri varchar(10),
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri varchar(10),
    status integer,
    percentage double precision,
    notevaluated boolean NOT NULL DEFAULT false,
    blockevaluate boolean NOT NULL DEFAULT false,
    PRIMARY KEY (employeeevaluationcode)
);

CREATE TABLE appraisal.evaluationperiod (
    evaluationperiodcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    periodfromdate timestamp,
    periodtodate timestamp,
    periodfromdatehijri varchar(10),
    periodtodatehijri varchar(10),
    status tinyint NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    startnotificationdate timestamp,
    repetitionrate double precision,
    PRIMARY KEY (evaluationperiodcode)
);

CREATE TABLE appraisal.evaluationperiodmonth (
    evaluationperiodmonthcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    "month" integer NOT NULL DEFAULT 0,
    "year" integer NOT NULL DEFAULT 0,
    PRIMARY KEY (evaluationperiodmonthcode)
);

CREATE TABLE appraisal.evaluationtype (
    evaluationtypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    evaluationyear integer NOT NULL DEFAULT 0,
    isrepeated boolean NOT NULL DEFAULT false,
    repeatedeachmonth integer,
    minoptionalcategoriesdepartment integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri varchar(10),
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri varchar(10),
    isspecificemployees boolean NOT NULL DEFAULT false,
    fromlocationcode tinyint,
    tolocationcode tinyint,
    fromdivisioncode varchar(20),
    todivisioncode varchar(20),
    fromdepartmentcode varchar(20),
    todepartmentcode varchar(20),
    fromsectioncode varchar(20),
    tosectioncode varchar(20),
    frompositioncode varchar(30),
    topositioncode varchar(30),
    fromlevelcode tinyint,
    tolevelcode tinyint,
    fromhiringdate timestamp,
    tohiringdate timestamp,
    fromcontractdate timestamp,
    tocontractdate timestamp,
    fromprobationdate timestamp,
    toprobationdate timestamp,
    isactiveonly boolean NOT NULL DEFAULT false,
    untilendmonthiring boolean NOT NULL DEFAULT false,
    untilendmontcontract boolean NOT NULL DEFAULT false,
    untilendmontprobation boolean NOT NULL DEFAULT false,
    displayelementsingroups boolean NOT NULL DEFAULT false,
    sendemail boolean NOT NULL DEFAULT false,
    locationcodes varchar(500),
    divisioncodes varchar(500),
    departmentcodes varchar(500),
    sectioncodes varchar(500),
    positioncodes varchar(500),
    levelcodes varchar(500),
    reportcode integer,
    curvecode integer,
    iscurvecode boolean NOT NULL DEFAULT false,
    isallemployees boolean NOT NULL DEFAULT false,
    PRIMARY KEY (evaluationtypecode)
);

CREATE TABLE appraisal.departmentevaluation (
    departmentevaluationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentcode varchar(20),
    creationdatehijri varchar(10),
    modificationdatehijri varchar(10),
    evaluationtypecode integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    sectioncode text,
    positioncode text,
    PRIMARY KEY (departmentevaluationcode)
);

CREATE TABLE appraisal.departmentevaluationcategory (
    departmentevaluationcategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentevaluationcode integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    ismandatory boolean NOT NULL DEFAULT false,
    percentage double precision NOT NULL DEFAULT 0,
    PRIMARY KEY (departmentevaluationcategorycode)
);

CREATE TABLE appraisal.evaluationrepeatdates (
    evaluationrepeatdatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    fromdate timestamp,
    todate timestamp,
    datetype integer NOT NULL DEFAULT 0,
    stepnumber integer NOT NULL DEFAULT 0,
    PRIMARY KEY (evaluationrepeatdatecode)
);

CREATE TABLE appraisal.evaluationtypeallowedevaluate (
    evaluationtypeallowedevaluatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    issupervisor boolean NOT NULL DEFAULT false,
    PRIMARY KEY (evaluationtypeallowedevaluatecode)
);

CREATE TABLE appraisal.evaluationtypecategory (
    evaluationtypecategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    ismandatory boolean NOT NULL DEFAULT false,
    percentage double precision NOT NULL DEFAULT 0,
    weightcompetency double precision NOT NULL DEFAULT 0,
    weightkpi double precision NOT NULL DEFAULT 0,
    attendancepointsetupcode integer,
    ignorehierarchyevaluation boolean NOT NULL DEFAULT false,
    PRIMARY KEY (evaluationtypecategorycode)
);

CREATE TABLE appraisal.attendancepointsetup (
    attendancepointsetupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    isactive boolean NOT NULL DEFAULT false,
    creationdatehijri varchar(10),
    modificationdatehijri varchar(10),
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    pointvacationpercentage double precision NOT NULL DEFAULT 0,
    pointpenaltypercentage double precision NOT NULL DEFAULT 0,
    pointtimepermissionpercentage double precision NOT NULL DEFAULT 0,
    pointshortpercentage double precision NOT NULL DEFAULT 0,
    pointlatepercentage double precision NOT NULL DEFAULT 0,
    pointmissingfingerprintpercentage double precision NOT NULL DEFAULT 0,
    exemptionmissingfingerentry integer NOT NULL DEFAULT 0,
    pointmissingfingerentry double precision NOT NULL DEFAULT 0,
    exemptionmissingfingerexit integer NOT NULL DEFAULT 0,
    pointmissingfingerexit double precision NOT NULL DEFAULT 0,
    PRIMARY KEY (attendancepointsetupcode)
);

CREATE TABLE appraisal.attendancepointmissingfingerprint (
    attendancepointmissingfingerprintcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    missingfingerprintcode integer NOT NULL DEFAULT 0,
    attendancepointsetupcode integer NOT NULL DEFAULT 0,
    points double precision NOT NULL DEFAULT 0,
    exemption integer NOT NULL DEFAULT 0,
    PRIMARY KEY (attendancepointmissingfingerprintcode)
);

CREATE TABLE appraisal.attendancepointpenalty (
    attendancepointpenaltycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    attendancepointsetupcode integer NOT NULL DEFAULT 0,
    penaltycode integer NOT NULL DEFAULT 0,
    points double precision NOT NULL DEFAULT 0,
    exemption integer NOT NULL DEFAULT 0,
    PRIMARY KEY (attendancepointpenaltycode)
);

CREATE TABLE appraisal.attendancepointshortandlate (
    attendancepointshortandlatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    minutefrom integer NOT NULL DEFAULT 0,
    minuteto integer NOT NULL DEFAULT 0,
    attendancepointsetupcode integer NOT NULL DEFAULT 0,
    typecode integer NOT NULL DEFAULT 0,
    points double precision NOT NULL DEFAULT 0,
    PRIMARY KEY (attendancepointshortandlatecode)
);

CREATE TABLE appraisal.attendancepointtimepermission (
    attendancepointtimepermissioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    timepermissioncode integer NOT NULL DEFAULT 0,
    attendancepointsetupcode integer NOT NULL DEFAULT 0,
    points double precision NOT NULL DEFAULT 0,
    exemption integer NOT NULL DEFAULT 0,
    PRIMARY KEY (attendancepointtimepermissioncode)
);

CREATE TABLE appraisal.attendancepointvacation (
    attendancepointvacationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    attendancepointsetupcode integer NOT NULL DEFAULT 0,
    vacationtypeid integer NOT NULL DEFAULT 0,
    points double precision NOT NULL DEFAULT 0,
    exemption integer NOT NULL DEFAULT 0,
    PRIMARY KEY (attendancepointvacationcode)
);

CREATE TABLE appraisal.evaluationtypecategoryelements (
    evaluationtypecategoryelementcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (evaluationtypecategoryelementcode)
);

CREATE TABLE appraisal.evaluationtypeelementcategory (
    evaluationtypeelementcategorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    sendtoemployeedate timestamp,
    issenttoemployees boolean NOT NULL DEFAULT false,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (evaluationtypeelementcategorycode)
);

CREATE TABLE appraisal.evaluationtypeelementcategorydetail (
    evaluationtypeelementcategorydetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypeelementcategorycode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (evaluationtypeelementcategorydetailcode)
);

CREATE TABLE appraisal.evaluationtypeemployeeelement (
    evaluationtypeemployeeelementcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    approvedbytypecode integer NOT NULL DEFAULT 0,
    isfinalsenttoemployee boolean NOT NULL DEFAULT false,
    isevaluated boolean NOT NULL DEFAULT false,
    isfinalevaluated boolean NOT NULL DEFAULT false,
    issenttomanger boolean NOT NULL DEFAULT false,
    sendtomangerdate timestamp,
    approvedbyusercode integer,
    finalsenttoemployeedate timestamp,
    evaluateddate timestamp,
    evaluatedbyusercode integer,
    evaluateapprovedbytypecode integer,
    evaluateapprovedbyusercode integer,
    finalevaluatedate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (evaluationtypeemployeeelementcode)
);

CREATE TABLE appraisal.evaluationtypeemployeeelementdetail (
    evaluationtypeemployeeelementdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypeemployeeelementcode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    isapproved boolean NOT NULL DEFAULT false,
    comment text,
    PRIMARY KEY (evaluationtypeemployeeelementdetailcode)
);

CREATE TABLE appraisal.evaluationtypeemployeeelementfinaldetails (
    finaldetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypeemployeeelementcode integer NOT NULL DEFAULT 0,
    appraisalelementcode integer NOT NULL DEFAULT 0,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    isapproved boolean NOT NULL DEFAULT false,
    comment text,
    actualvalue double precision,
    newactualvalue double precision,
    evaluatecomment text,
    targetvalue integer,
    PRIMARY KEY (finaldetailcode)
);

CREATE TABLE appraisal.evaluationtypeemployee (
    evaluationtypeemployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    departmentcode varchar(20),
    sectioncode varchar(20),
    divisioncode varchar(20),
    PRIMARY KEY (evaluationtypeemployeecode)
);

CREATE TABLE appraisal.evaluationtypesetup (
    evaluationtypecode integer NOT NULL,
    subordinatespercentage double precision NOT NULL DEFAULT 0,
    colleaguesofsamedepartmentpercentage double precision NOT NULL DEFAULT 0,
    colleaguesofotherdepartmentpercentage double precision NOT NULL DEFAULT 0,
    minpercentagestaffevalbyotherdepartment integer NOT NULL DEFAULT 0,
    minpercentagestaffevalbysamedepartment integer NOT NULL DEFAULT 0,
    placementgradesminstaffevalbyotherdepartment boolean NOT NULL DEFAULT false,
    placementgradesminstaffevalinsamedepartment boolean NOT NULL DEFAULT false,
    notallowedevaluatesameemployeespreviouslyevaluated boolean NOT NULL DEFAULT false,
    notallowedevaluatesameemployeewhoevaluatedyou boolean NOT NULL DEFAULT false,
    minstaffevalbysamedepartmenttype tinyint NOT NULL DEFAULT 0,
    minstaffevalbyotherdepartmenttype tinyint NOT NULL DEFAULT 0,
    maxevalfromotherdepartmenttype tinyint NOT NULL DEFAULT 0,
    maxevalfromotherdepartment double precision NOT NULL DEFAULT 0,
    numdaysallowedforempopinionevaluationelements integer,
    numdaysallowedforempopinionevaluation integer,
    hidepromotionstatus boolean NOT NULL DEFAULT false,
    hidecourses boolean NOT NULL DEFAULT false,
    PRIMARY KEY (evaluationtypecode)
);

CREATE TABLE appraisal.evaluationitempromotionstatus (
    evaluationitempromotionstatuscode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeevaluationcategorycode integer NOT NULL DEFAULT 0,
    evaluatedbyempcode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    promotionstatuscode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (evaluationitempromotionstatuscode)
);

CREATE TABLE appraisal.promotionstatus (
    promotionstatuscode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(250),
    name varchar(250),
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (promotionstatuscode)
);

CREATE TABLE appraisal.appraisalcategorytype (
    appraisalcategorytypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalcategorycode integer NOT NULL DEFAULT 0,
    categorytypecode smallint NOT NULL DEFAULT 0,
    PRIMARY KEY (appraisalcategorytypecode)
);

CREATE TABLE appraisal.categorytype (
    categorytypecode smallint GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    PRIMARY KEY (categorytypecode)
);

CREATE TABLE appraisal.departmentrelationship (
    departmentrelationshipcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    departmentcode varchar(20),
    relateddepartmentcode varchar(20),
    creationdatehijri varchar(10),
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    PRIMARY KEY (departmentrelationshipcode)
);

CREATE TABLE appraisal.sectionrelationship (
    sectionrelationshipcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    sectioncode varchar(20),
    relatedsectioncode varchar(20),
    departmentrelationshipcode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sectionrelationshipcode)
);

CREATE TABLE appraisal.evaluationitemcomment (
    evaluationitemcommentcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeevaluationcategorycode integer NOT NULL DEFAULT 0,
    evaluatedbyempcode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    comment text,
    trainingnote text,
    isshowforemployee boolean NOT NULL DEFAULT false,
    PRIMARY KEY (evaluationitemcommentcode)
);

CREATE TABLE appraisal.evaluationitemcourse (
    evaluationitemcoursecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeevaluationcategorycode integer NOT NULL DEFAULT 0,
    evaluatedbyempcode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    coursecode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (evaluationitemcoursecode)
);

CREATE TABLE appraisal.supervisorprivilegesection (
    supervisorprivilegesectioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    supervisoremployeecode integer NOT NULL DEFAULT 0,
    sectioncode text,
    allemployee boolean NOT NULL DEFAULT false,
    locationcode tinyint,
    PRIMARY KEY (supervisorprivilegesectioncode)
);

CREATE TABLE appraisal.supervisorprivilegeemployee (
    supervisorprivilegeemployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    supervisorprivilegesectioncode integer NOT NULL DEFAULT 0,
    PRIMARY KEY (supervisorprivilegeemployeecode)
);

CREATE TABLE appraisal.timeattendanceevaluation (
    timeattendanceevaluationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    "year" integer NOT NULL DEFAULT 0,
    "month" integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    points double precision NOT NULL DEFAULT 0,
    exemption boolean NOT NULL DEFAULT false,
    notes text,
    categoryid integer NOT NULL DEFAULT 0,
    countinmonth integer NOT NULL DEFAULT 0,
    exemptioncount integer NOT NULL DEFAULT 0,
    defaultpoints double precision NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    PRIMARY KEY (timeattendanceevaluationcode)
);

CREATE TABLE appraisal.appraisallevel (
    appraisallevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    symbol text,
    color text,
    minvaluepercentage double precision NOT NULL DEFAULT 0,
    maxvaluepercentage double precision NOT NULL DEFAULT 0,
    maxemployeepercentage double precision NOT NULL DEFAULT 0,
    incentivepercentageforsalary double precision,
    annualbonuspercentage double precision,
    PRIMARY KEY (appraisallevelcode)
);

CREATE TABLE appraisal.curvedlevel (
    curvedlevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    curvecode integer NOT NULL DEFAULT 0,
    appraisallevelcode integer NOT NULL DEFAULT 0,
    handledifferenceround boolean NOT NULL DEFAULT false,
    PRIMARY KEY (curvedlevelcode)
);

CREATE TABLE appraisal.curve (
    curvecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    employeedepartmentcount integer NOT NULL DEFAULT 0,
    PRIMARY KEY (curvecode)
);

CREATE TABLE appraisal.employeeevaluationcurve (
    employeeevaluationcurvecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    curvecode integer NOT NULL DEFAULT 0,
    curvestatus integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    PRIMARY KEY (employeeevaluationcurvecode)
);

CREATE TABLE appraisal.employeeevaluationcurvedetails (
    employeeevaluationcurvedetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeevaluationcurvecode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    sectioncode varchar(20),
    departmentcode varchar(20),
    divisioncode varchar(20),
    evaluationpercentage double precision NOT NULL DEFAULT 0,
    appraisallevelcode integer NOT NULL DEFAULT 0,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    status integer NOT NULL DEFAULT 0,
    PRIMARY KEY (employeeevaluationcurvedetailcode)
);

CREATE TABLE appraisal.calcannualworkincentive (
    calcannualworkincentiveid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    curvecode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    appraisallevelcode integer NOT NULL DEFAULT 0,
    incentivepercentageforsalary double precision NOT NULL DEFAULT 0,
    durationworkduringyear real NOT NULL DEFAULT 0,
    salary double precision NOT NULL DEFAULT 0,
    calculatedincentivevalue double precision NOT NULL DEFAULT 0,
    newincentivevalue double precision NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    addrequest boolean NOT NULL DEFAULT false,
    PRIMARY KEY (calcannualworkincentiveid)
);

CREATE TABLE appraisal.calculatingannualincrease (
    calculatingannualincreaseid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationtypecode integer NOT NULL DEFAULT 0,
    evaluationperiodcode integer NOT NULL DEFAULT 0,
    curvecode integer NOT NULL DEFAULT 0,
    employeecode integer NOT NULL DEFAULT 0,
    appraisallevelcode integer NOT NULL DEFAULT 0,
    annualbonuspercentage double precision NOT NULL DEFAULT 0,
    durationworkduringyear real NOT NULL DEFAULT 0,
    salary double precision NOT NULL DEFAULT 0,
    calculatedbonusvalue double precision NOT NULL DEFAULT 0,
    creationdate timestamp,
    createdby integer NOT NULL DEFAULT 0,
    creationdatehijri text,
    modifiedby integer,
    modificationdate timestamp,
    modificationdatehijri text,
    newbonusvalue double precision NOT NULL DEFAULT 0,
    addrequest boolean NOT NULL DEFAULT false,
    PRIMARY KEY (calculatingannualincreaseid)
);

CREATE TABLE positions (
    positioncode varchar(128) NOT NULL,
    positiongroupcode integer,
    name text,
    arabic_name text,
    maximumsalary double precision,
    minimumsalary double precision,
    actual text,
    budget text,
    PRIMARY KEY (positioncode)
);

CREATE TABLE appraisal.notifevaluationstage (
    notifevaluationstagecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    arabic_name varchar(150),
    name varchar(150),
    issendtohr boolean NOT NULL DEFAULT false,
    PRIMARY KEY (notifevaluationstagecode)
);

-- The names the entities give tables the given SQL names otherwise.
CREATE VIEW city AS SELECT * FROM cities;

-- Tables the given SQL reads and writes beside the contexts' entities.

CREATE TABLE systemmenumodule (
    systemmenucode integer NOT NULL,
    appmodulecode integer NOT NULL,
    PRIMARY KEY (systemmenucode, appmodulecode)
);

CREATE TABLE securityuserdefaultpage (
    securityusercode integer NOT NULL,
    parentmenucode integer NOT NULL,
    systemmenucode integer,
    PRIMARY KEY (securityusercode, parentmenucode)
);

CREATE TABLE labelsname (
    labelkey varchar(200) NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (labelkey)
);

CREATE TABLE systemlanguage (
    languagecode integer NOT NULL,
    name text,
    symbol varchar(10),
    direction varchar(10),
    seconddirection varchar(10),
    PRIMARY KEY (languagecode)
);

CREATE TABLE termsandconditions (
    termsandconditionsid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    termsandconditions text,
    arabic_termsandconditions text,
    attachment text,
    PRIMARY KEY (termsandconditionsid)
);

CREATE TABLE emailtemplate (
    emailtemplatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    emailtemplatetypecode integer NOT NULL,
    subject text,
    body text,
    isdefault boolean NOT NULL DEFAULT false,
    subjectappendcode smallint,
    jobtypecode integer,
    generaltypecode integer,
    PRIMARY KEY (emailtemplatecode)
);

CREATE TABLE emailtemplatelevel (
    emailtemplatelevelcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    emailtemplatecode integer NOT NULL,
    levelcode integer,
    levelgroupcode integer,
    PRIMARY KEY (emailtemplatelevelcode)
);

CREATE TABLE emailnotificationlog (
    emailnotificationlogcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    transactioncode integer,
    tousers text,
    ccusers text,
    status boolean,
    errormessage text,
    appmodulecode integer,
    requesttypeid integer,
    creationdate timestamp,
    createdby integer,
    PRIMARY KEY (emailnotificationlogcode)
);

-- Tables only the given SQL names (no context maps them): the columns its statements read and write. Types
-- follow the names (codes and counts whole numbers, dates timestamps, flags boolean, amounts numeric, the rest text).

CREATE TABLE ac_emptransaction (
    emptransactionstatuscode integer,
    emptransactioncode integer,
    subject text,
    transactiondate timestamp,
    lastreminderdate timestamp,
    employeecode integer,
    transactiontypecode integer,
    prioritydegreecode integer
);

CREATE TABLE ac_transaction (
    transactioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    transactionserial integer,
    transactionencode text,
    subject text,
    transactiondate timestamp,
    referraldate timestamp,
    transactionstatuscode integer,
    authoritycode integer,
    locationcode integer,
    isexternal boolean,
    PRIMARY KEY (transactioncode)
);

CREATE TABLE ac_transactionauthority (
    transactionauthoritycode integer,
    transactioncode integer,
    authoritycode integer,
    lastreminderdate timestamp,
    needreply text,
    sentreply text
);

CREATE TABLE ac_transactionstatus (
    transactionstatuscode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (transactionstatuscode)
);

CREATE SCHEMA budget;

CREATE TABLE budget.predashboardbudget (
    budgetheadcode integer,
    budgetitemcode integer,
    year integer,
    month integer,
    newamount numeric,
    name text,
    arabic_name text,
    categorynameen text,
    categorynamear text
);

CREATE TABLE budget.predashboardactualcost (
    budgetheadcode integer,
    budgetitemcode integer,
    costyear integer,
    costmonth integer,
    amount numeric
);

CREATE TABLE accountschart (
    response text,
    accountschartcode integer,
    parentid integer,
    name text,
    arabic_name text,
    categorycode integer,
    isclassified boolean NOT NULL DEFAULT false,
    isrelatedtotaxes boolean NOT NULL DEFAULT false,
    isvisible boolean NOT NULL DEFAULT false
);

CREATE TABLE arcemp_documents (
    documenttypecode integer,
    employeecode integer,
    filedescription text,
    filename text,
    fileextension text,
    audit_createdby text,
    audit_creationdate timestamp
);

CREATE TABLE banks (
    bankcode integer,
    name text,
    arabic_name text
);

CREATE TABLE basis (
    bandcode integer,
    outoftotal numeric,
    isdeduction boolean NOT NULL DEFAULT false,
    effectonnet text,
    hide text,
    bonussystemonly text,
    centralcode integer,
    isadd boolean NOT NULL DEFAULT false,
    name text,
    arabic_name text,
    systemeffect integer,
    showinassignmentrequest boolean NOT NULL DEFAULT false
);

CREATE TABLE blockedpassword (
    password text
);

CREATE TABLE centralcontract (
    contractcode integer,
    timepermissioncode integer,
    medicaltypecode integer,
    relativetypecode integer,
    vacationcode integer,
    arabic_name text,
    name text
);

CREATE TABLE centraldepartments (
    departmentcode integer,
    arabic_name text,
    name text,
    count integer
);

CREATE TABLE comprehensivehealthinsurance (
    employeecode integer
);

CREATE TABLE consolidatedreport (
    reportcode integer,
    name text,
    arabic_name text,
    forallbranchs boolean NOT NULL DEFAULT false
);

CREATE TABLE contract (
    employeecode integer,
    contractcode integer,
    startdate timestamp,
    enddate timestamp,
    issubcontract boolean NOT NULL DEFAULT false,
    name text,
    arabic_name text,
    centralcode integer,
    period integer
);

CREATE TABLE courses (
    coursecode integer,
    name text,
    arabic_name text
);

CREATE TABLE coursesplanning (
    coursecode integer,
    groupnumber integer,
    trainingplace text,
    datafrom timestamp,
    datato timestamp,
    totalhours numeric,
    dayscount integer,
    employeescount integer
);

CREATE TABLE dashboardcategories (
    dashboardcategorycode integer,
    name text,
    arabic_name text,
    isvisable boolean NOT NULL DEFAULT false
);

CREATE TABLE dashboardcategorieslabels (
    dashboardcategorylabelcode integer,
    dashboardcategorycode integer,
    labelen text,
    labelar text,
    sequence integer,
    areaname text,
    controllername text,
    actionname text,
    securityprivilegeid integer,
    isvisable boolean NOT NULL DEFAULT false,
    isshowyearmonth boolean NOT NULL DEFAULT false,
    ismain boolean NOT NULL DEFAULT false
);

CREATE TABLE dashboardcharts (
    dashboardchartcode integer,
    packagename text,
    charttype integer,
    dashboardcategorycode integer,
    charttitleen text,
    charttitlear text,
    sequence integer,
    ismain boolean NOT NULL DEFAULT false,
    areaname text,
    controllername text,
    actionname text,
    options text,
    resourcekeys text,
    securityprivilegeid integer,
    isvisable boolean NOT NULL DEFAULT false,
    bootstrapcolumnscount integer
);

CREATE TABLE employeecriminalinvestigation (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

CREATE TABLE employeedrivinglicence (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

CREATE TABLE employeeeducation (
    employeecode integer,
    specialization text,
    university text,
    graduationyear integer,
    grade text,
    qualificationcode integer,
    gradeyear integer,
    universitycode integer,
    facultycode integer,
    specializationcode integer,
    gradecode integer
);

CREATE TABLE employeesextend (
    employeeextendcode integer,
    managercode integer,
    hehasnorighttoreceivethesalaryreceipt text,
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer,
    housingamount numeric,
    branchtaskforcecode integer,
    tostring text
);

CREATE TABLE employeesflags (
    employeecode integer,
    hehasnorighttoreceivevacationsbalancesreport text
);

CREATE TABLE employeeskill (
    employeeskillcode integer,
    employeecode integer,
    createdby text,
    creationdate timestamp,
    modifiedby text,
    modificationdate timestamp,
    skilltypecode integer
);

CREATE TABLE fieldsdatasource (
    datasourceid integer
);

CREATE TABLE fingerareacheckpointlogs (
    fingerareacode integer
);

CREATE TABLE foreigneruser (
    password text,
    foreignerusercode integer,
    arabic_name text,
    name text,
    username text,
    email text,
    isactive boolean NOT NULL DEFAULT false,
    personalphoto text,
    isapprovetermsandconditions boolean NOT NULL DEFAULT false,
    ishired boolean NOT NULL DEFAULT false
);

CREATE TABLE healthcard (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

CREATE TABLE healthinsurancecard (
    employeecode integer
);

CREATE TABLE holidays (
    "day" integer,
    "any" text
);

CREATE TABLE holidaysmap (
    issucceded boolean NOT NULL DEFAULT false,
    response text,
    message text,
    statuscode integer,
    daydate timestamp
);

CREATE TABLE hrstatus (
    hrstatuscode integer,
    hractive text,
    name text,
    arabic_name text
);

CREATE TABLE idtype (
    idtypecode integer,
    name text,
    arabic_name text
);

CREATE TABLE installment (
    serial integer,
    employeecode integer,
    loandate timestamp,
    amount numeric,
    installmentscount integer,
    total numeric
);

CREATE TABLE installmentdetails (
    name text,
    arabic_name text,
    departmentcode integer,
    notifpayslipcode integer,
    issent boolean NOT NULL DEFAULT false,
    amount numeric,
    linkserial integer,
    paid integer,
    period integer,
    myyear integer,
    manualpayment text,
    closed boolean NOT NULL DEFAULT false,
    remnant text
);

CREATE TABLE insurancetype (
    insurancetypecode integer,
    name text,
    arabic_name text
);

CREATE TABLE insurer (
    insurercode integer,
    name text,
    arabic_name text
);

CREATE TABLE issuerelatives (
    bandcode integer,
    amount numeric,
    employeecode integer,
    period integer,
    calculatenumber integer,
    relativename text,
    birthdate timestamp,
    idnumber integer,
    idexpiredate timestamp,
    relativetypecode integer
);

CREATE TABLE mainparameters (
    parametervalue numeric,
    parametername text
);

CREATE TABLE marinecertificate (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

CREATE TABLE medicalcare (
    name text,
    arabic_name text,
    employeecode integer,
    medicaltypecode integer,
    medicaldate timestamp,
    hospital text,
    amount numeric,
    notes text
);

CREATE TABLE medicaltypes (
    contractcode integer,
    timepermissioncode integer,
    medicaltypecode integer,
    relativetypecode integer,
    vacationcode integer,
    name text,
    arabic_name text
);

CREATE TABLE militarydata (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

CREATE TABLE mobiletoken (
    securityusercode integer,
    token text,
    mobilelang text
);

CREATE TABLE organization (
    tostring text
);

CREATE TABLE overtimeeventtype (
    eventtypecode integer
);

CREATE TABLE penalties (
    employeecode integer,
    penaltycode integer,
    date timestamp,
    amount numeric,
    pyear integer,
    period integer,
    todatasourceresult text
);

CREATE TABLE promotionreasons (
    promotionreasoncode integer,
    arabic_name text,
    name text,
    isfromappraisal boolean NOT NULL DEFAULT false
);

CREATE TABLE promotions (
    name text,
    arabic_name text,
    positioncode integer,
    employeecode integer,
    promotiondate timestamp,
    oldsalary numeric,
    newsalary numeric,
    oldpositioncode integer,
    newpositioncode integer,
    oldlevelcode integer,
    newlevelcode integer,
    timepermissioncode integer,
    permissiondate timestamp,
    fromtime timestamp,
    totime timestamp,
    pyear integer,
    period integer,
    approved2 boolean NOT NULL DEFAULT false,
    amount numeric,
    status integer,
    comelateminutes text,
    outearlyminutes text,
    vacationcode integer,
    foreach text,
    newsection text,
    oldsection text,
    newposition text,
    oldposition text,
    newlevel integer,
    oldlevel integer,
    newlocation text,
    oldlocation text,
    increasesamount numeric,
    promotionreasoncode integer
);

CREATE TABLE qualification (
    arabic_name text,
    name text,
    qualificationcode integer,
    securityprivilegeids text
);

CREATE TABLE qualifications (
    qualificationcode integer,
    arabic_name text,
    name text
);

CREATE TABLE rescuecertificate (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

CREATE TABLE residencetypes (
    todatasourceresult text,
    residencetypecode integer,
    name text,
    arabic_name text
);

CREATE TABLE resultdetails (
    response text
);

CREATE TABLE results (
    employeecode integer,
    totalsalary numeric,
    basiccompanyshare text,
    departmentcode integer,
    period integer,
    bandcode integer,
    linevalue numeric,
    add text,
    todatasourceresult text,
    "any" text
);

CREATE TABLE salary_details (
    bandcode integer,
    amount numeric,
    employeecode integer
);

CREATE TABLE sectionsclose (
    sectioncode integer,
    close text,
    overtime timestamp,
    temporary text,
    pyear integer,
    period integer
);

CREATE TABLE setuptype (
    setuptypecode integer,
    name text,
    arabic_name text
);

CREATE TABLE shiftstypes (
    shiftcode integer,
    shifttimefrom text,
    shifttimeto text,
    ignorelatetimeiflessthan text
);

CREATE TABLE skilltestcertificate (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

-- The orientations the notification service reminds new employees of (CommonNotificationRepository), and each
-- employee's closing of one.
CREATE TABLE orientation (
    orientationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    displayfromhiringdate timestamp NOT NULL,
    isclosed boolean NOT NULL DEFAULT false,
    PRIMARY KEY (orientationcode)
);

CREATE TABLE employeeorientation (
    orientationcode integer NOT NULL,
    employeecode integer NOT NULL,
    closingdate timestamp,
    PRIMARY KEY (orientationcode, employeecode)
);

CREATE TABLE skilltype (
    arabic_name text,
    name text,
    skilltypecode integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    createdby text,
    creationdate timestamp,
    modifiedby text,
    modificationdate timestamp
);

CREATE TABLE specialization (
    arabic_name text,
    name text,
    specializationcode integer
);

CREATE TABLE timecheckinout (
    employeecode integer,
    addby text,
    mdt timestamp,
    mydate timestamp,
    adddate timestamp
);

CREATE TABLE timepermissions (
    name text,
    arabic_name text,
    positioncode integer,
    employeecode integer,
    promotiondate timestamp,
    oldsalary numeric,
    newsalary numeric,
    oldpositioncode integer,
    newpositioncode integer,
    oldlevelcode integer,
    newlevelcode integer,
    timepermissioncode integer,
    permissiondate timestamp,
    fromtime timestamp,
    totime timestamp,
    pyear integer,
    period integer,
    approved2 boolean NOT NULL DEFAULT false,
    amount numeric,
    status integer,
    comelateminutes text,
    outearlyminutes text,
    vacationcode integer,
    permissionsdate timestamp
);

CREATE TABLE timepermissionstypes (
    contractcode integer,
    timepermissioncode integer,
    medicaltypecode integer,
    relativetypecode integer,
    vacationcode integer,
    arabic_name text,
    name text,
    maximumcountperday integer,
    maximumcountpermonth integer,
    response text,
    firstordefault text,
    single text
);

CREATE TABLE vacationdue (
    employeecode integer,
    pyear integer,
    annualbalance12 double precision,
    endtotalbalance numeric,
    open_balanc double precision,
    annual01 double precision,
    discountannual01 double precision,
    annual02 double precision,
    discountannual02 double precision,
    annual03 double precision,
    discountannual03 double precision,
    annual04 double precision,
    discountannual04 double precision,
    annual05 double precision,
    discountannual05 double precision,
    annual06 double precision,
    discountannual06 double precision,
    annual07 double precision,
    discountannual07 double precision,
    annual08 double precision,
    discountannual08 double precision,
    annual09 double precision,
    discountannual09 double precision,
    annual10 double precision,
    discountannual10 double precision,
    annual11 double precision,
    discountannual11 double precision,
    annual12 double precision,
    discountannual12 double precision,
    consumeannual01 double precision,
    consumeannual02 double precision,
    consumeannual03 double precision,
    consumeannual04 double precision,
    consumeannual05 double precision,
    consumeannual06 double precision,
    consumeannual07 double precision,
    consumeannual08 double precision,
    consumeannual09 double precision,
    consumeannual10 double precision,
    consumeannual11 double precision,
    consumeannual12 double precision,
    annualbalance01 double precision,
    annualbalance02 double precision,
    annualbalance03 double precision,
    annualbalance04 double precision,
    annualbalance05 double precision,
    annualbalance06 double precision,
    annualbalance07 double precision,
    annualbalance08 double precision,
    annualbalance09 double precision,
    annualbalance10 double precision,
    annualbalance11 double precision,
    dayoff01 double precision,
    dayoff02 double precision,
    dayoff03 double precision,
    dayoff04 double precision,
    dayoff05 double precision,
    dayoff06 double precision,
    dayoff07 double precision,
    dayoff08 double precision,
    dayoff09 double precision,
    dayoff10 double precision,
    dayoff11 double precision,
    dayoff12 double precision,
    consumedayoff01 double precision,
    consumedayoff02 double precision,
    consumedayoff03 double precision,
    consumedayoff04 double precision,
    consumedayoff05 double precision,
    consumedayoff06 double precision,
    consumedayoff07 double precision,
    consumedayoff08 double precision,
    consumedayoff09 double precision,
    consumedayoff10 double precision,
    consumedayoff11 double precision,
    consumedayoff12 double precision,
    discountdayoff01 double precision,
    discountdayoff02 double precision,
    discountdayoff03 double precision,
    discountdayoff04 double precision,
    discountdayoff05 double precision,
    discountdayoff06 double precision,
    discountdayoff07 double precision,
    discountdayoff08 double precision,
    discountdayoff09 double precision,
    discountdayoff10 double precision,
    discountdayoff11 double precision,
    discountdayoff12 double precision,
    consumeholiday01 double precision,
    consumeholiday02 double precision,
    consumeholiday03 double precision,
    consumeholiday04 double precision,
    consumeholiday05 double precision,
    consumeholiday06 double precision,
    consumeholiday07 double precision,
    consumeholiday08 double precision,
    consumeholiday09 double precision,
    consumeholiday10 double precision,
    consumeholiday11 double precision,
    consumeholiday12 double precision,
    discountholiday01 double precision,
    discountholiday02 double precision,
    discountholiday03 double precision,
    discountholiday04 double precision,
    discountholiday05 double precision,
    discountholiday06 double precision,
    discountholiday07 double precision,
    discountholiday08 double precision,
    discountholiday09 double precision,
    discountholiday10 double precision,
    discountholiday11 double precision,
    discountholiday12 double precision,
    consumefourth01 double precision,
    consumefourth02 double precision,
    consumefourth03 double precision,
    consumefourth04 double precision,
    consumefourth05 double precision,
    consumefourth06 double precision,
    consumefourth07 double precision,
    consumefourth08 double precision,
    consumefourth09 double precision,
    consumefourth10 double precision,
    consumefourth11 double precision,
    consumefourth12 double precision,
    discountfourth01 double precision,
    discountfourth02 double precision,
    discountfourth03 double precision,
    discountfourth04 double precision,
    discountfourth05 double precision,
    discountfourth06 double precision,
    discountfourth07 double precision,
    discountfourth08 double precision,
    discountfourth09 double precision,
    discountfourth10 double precision,
    discountfourth11 double precision,
    discountfourth12 double precision,
    dayoffbalance01 double precision,
    dayoffbalance02 double precision,
    dayoffbalance03 double precision,
    dayoffbalance04 double precision,
    dayoffbalance05 double precision,
    dayoffbalance06 double precision,
    dayoffbalance07 double precision,
    dayoffbalance08 double precision,
    dayoffbalance09 double precision,
    dayoffbalance10 double precision,
    dayoffbalance11 double precision,
    dayoffbalance12 double precision,
    holidaybalance01 double precision,
    holidaybalance02 double precision,
    holidaybalance03 double precision,
    holidaybalance04 double precision,
    holidaybalance05 double precision,
    holidaybalance06 double precision,
    holidaybalance07 double precision,
    holidaybalance08 double precision,
    holidaybalance09 double precision,
    holidaybalance10 double precision,
    holidaybalance11 double precision,
    holidaybalance12 double precision,
    fourthbalance01 double precision,
    fourthbalance02 double precision,
    fourthbalance03 double precision,
    fourthbalance04 double precision,
    fourthbalance05 double precision,
    fourthbalance06 double precision,
    fourthbalance07 double precision,
    fourthbalance08 double precision,
    fourthbalance09 double precision,
    fourthbalance10 double precision,
    fourthbalance11 double precision,
    fourthbalance12 double precision
);

CREATE TABLE vacationsbalances (
    employeecode integer NOT NULL,
    pyear integer NOT NULL,
    period integer NOT NULL,
    dueannual integer,
    duedayoff integer,
    dueholidays integer,
    dueother integer,
    pannual integer,
    pdayoff integer,
    pholidays integer,
    pother integer,
    tannual double precision,
    tdayoff integer,
    tholidays integer,
    tother integer,
    PRIMARY KEY (employeecode, pyear, period)
);

CREATE TABLE vacationtransaction (
    employeecode integer,
    vacationcode integer,
    fromdate timestamp,
    todate timestamp,
    dayscount integer,
    pyear integer
);

CREATE TABLE wf_otheremployeetrack (
    otheremployeetrackid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeeid integer NOT NULL,
    requesttypeid integer NOT NULL,
    othercode integer,
    trackid integer,
    PRIMARY KEY (otheremployeetrackid)
);

CREATE TABLE wf_targetrequest (
    masterrequestcode integer,
    measuresettingassignationcode integer
);

CREATE TABLE workpermissions (
    employeecode integer,
    militaryexpiredate timestamp,
    expiredate timestamp,
    drivinglicenceexpiredate timestamp,
    employeeextendcode integer,
    residenceexpiredate timestamp,
    name text,
    arabic_name text,
    probationdate timestamp,
    sectioncode integer,
    active boolean NOT NULL DEFAULT false,
    contractexpiredate timestamp,
    idexpiredate timestamp,
    birthdate timestamp,
    positioncode integer
);

-- EF6 migration history: the Appraisal context's migrations are applied (the tables above are what they leave).
CREATE TABLE "__migrationhistory" (
    migrationid varchar(150) NOT NULL,
    contextkey varchar(300) NOT NULL,
    model bytea NOT NULL,
    productversion varchar(32) NOT NULL,
    PRIMARY KEY (migrationid, contextkey)
);
INSERT INTO "__migrationhistory" (migrationid, contextkey, model, productversion) VALUES
    ('201901100844168_AddCalculationMethodTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901100918228_AddAppraisalCategoryTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901140958286_AddCategoryTypeTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901141047434_AddAppraisalCategoryDepartmentTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901141107554_AddAppraisalCategoryTypeTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901151012299_AddNewColumnsToAppraisalCategoryTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901151155423_AddAppraisalElementTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901151211293_AddAppraisalElementCategoryTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901151236587_AddAppraisalElementSectionTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901151241004_AddAppraisalElementPositionTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901170651596_AddDepartmentAppraisalElementTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901170701178_AddDepartmentAppraisalElementDetailTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901170716548_UpdateDepartmentAppraisalElementTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201901201428254_AddDepartmentRelationshipTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903031236216_AddEvaluationTypeTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903040916352_UpdateEvaluationTypeCategoryTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903051357019_AddEvaluationPeriodTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903051534357_UpdateEvaluationPeriodTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903061434528_UpdateEvaluationTypeEmployeeTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903071310530_AddDepartmentEvaluationTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903071332148_AddDepartmentEvaluationCategoryTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903101247487_UpdateDepartmentEvaluationTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903120816552_AddEmployeeEvaluationTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903120858103_AddEmployeeEvaluationCategoryTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903121034533_AddEmployeeEvaluationItemTable', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903140727495_UpdateEmployeeEvaluationTables', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903181238204_AddEmployeeTableToApprisal', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903240948499_UpdateEvaluationPeriod', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903271536388_DropIsStartedEvaluationPeriod', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201903271539099_AddStatusEvaluationPeriod', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201904150847051_UpdateAppraisalElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201904161048169_DeleteColoumAppraisalCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201904250819015_updateAppraisalCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201905191327100_AddEvaluationPeriodMonth', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201906240858032_AddTableEvaluationItemComment', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201907241325589_AddEvaluationTypeSetup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201908050948349_AddTypeToEvaluationTypeSeup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201908060908314_AddTrainingNotes', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201908061025572_AddEvaluationItemCourse', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201910091027436_ModifyEvaluationTypeCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201910091238188_AddEvaluationTypeAllowedEvaluate', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201910100918366_UpdateEvaluationTypeAllowedEvaluate', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201910141035193_DeleteSpecifiedEvaluate', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201910231109468_EvaluationTypeCategoryElements', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201911191203375_UpdateLengthAppraisalElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201911191254117_UpdateEvaluationType', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201911201352272_UpdateEvaluationTypeCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201911211101041_UpdateEmployeeEvaluationCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201912050929562_AddAppraisalElementGroup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201912121338302_updateAppraisalElementWithGroup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201912171222421_UpdateAppraisalElementCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('201912171437459_UpdateAppraisalElement1', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002111353358_AddSupervisorPrivilege', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002111553377_AddSectionRelationship', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002121506530_UpdateEvaluationTypeEndMonth', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002130931026_UpdateEvaluationDisplayElementsInGroups', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002131346227_UpdateEvaluationSetup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002161259030_EditEvaluationPeriodAddStepNumbe', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002161337466_UpdateEvaluationTypeAllowed', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002171312420_AddEvaluationRepeatDates', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002200653454_UpdateEvaluationComment', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202002241221103_UpdatePeriodMonth', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003031547435_AddAttendancePointSetup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003040842501_AddAttendancePointPenalty', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003040902232_AddAttendancePointTimePermission', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003040933373_AddAttendancePointMissingFingerprint', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003041017546_AddAttendancePointShortAndLate', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003041058553_AddPointSetupPercentage', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003050824167_UpdateEvaluationTypeCategory1', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003051338377_AddTimeAttendanceEvaluation', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003081441376_UpdateAttendancePointSetup', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202003100857321_UpdateTimeAttendanceEvaluation', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202004081004017_UpdateEvaluationType1', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202011031340009_IncreaseSectionCodeDepartmentCodeDivisionCodeLengthTo20', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202102160906518_UpdateAppraisalCategoryAddCategoryNature', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202102160952411_UpdateAppraisalCategoryCategoryNatureDefult', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202102161014390_AddAppraisalElementEmployee', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202102210756567_UpdateAppraisalCategoryForManger', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103011258546_EvaluationTypeAllEmployee', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103011351483_EmployeeNotEvaluated', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103031011266_AppraisalElementValueMandatory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103031346435_UpdateDepartmentEvaluation', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103071359257_updateDepAppraisalElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103080808234_updateDepAppraisalElementPosition', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202103141350427_AddCurvedlevels', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202107070834542_UpdateEvaluationType2', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202107130833349_UpdateCurvedlevel', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202107131140284_AddEmployeeEvaluationCurve', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202107131344440_UpdateEmployeeEvaluationCurve', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202108100632286_updateEvaluationCurveDetails', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110030813100_UpdateEvaluationType3', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110260744105_UpadteAppraisallevel', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110261005460_updateElementWeightCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110270803049_AddCalcAnnualWorkIncentive', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110270956339_updateEmployeeEvaluationElementWeight', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110271056019_AddCalculatingAnnualIncrease-Verbose', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110271434368_UpdateCalculatingAnnualIncrease-Verbose', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202110311230073_updateCalcAnnualIncreaseAndIncentive', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202204040851136_addappraisalElementLevel', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202204050901390_UpdateAppraisalElementSection', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202204141145337_AddTabel-Position-Level', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202204181554338_updatePosition', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209140705011_UpdateEvaluationPeriodNotificationD', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209140919223_UpdateEvaluationTypeSetupNDaysAllowEmpOpinion', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209150746181_AddEvaluationTypeElementCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209200636273_UpdateEvaluationTypeElementCategory', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209201045294_AddEvaluationTypeEmployeeElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209210937050_UpdateEvaluationTypeEmployeeElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209251234455_AddEvaluationTypeEmpElementFinalDetail', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202209271112175_UpdateEvaluationTypeEmpElementFinalDetails', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202210020728017_UpdateEvaluationTypeEmpElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202210030921066_UpdateEmployeeElementFinal', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202210031327044_UpdateEvaluationEmployeeElement', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202303280936363_addNotifEvaluationStage', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202305311116510_updateEvalIgnoreHierarchy', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202310110917523_UpdateSupervisorPrivilegeAddLocationCode', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202310240952035_AddBlockEvaluateToEmployeeEvaluation', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202401091121352_AddPromotionStatus', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202401101011140_AddEvaluationItemPromotion', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202401311016308_RemovePromotionStatusCodeEmployeeEvaluation-Verbose', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202408291226531_updateEvaluationTypeSetupHideData', 'AppraisalContext', ''::bytea, '6.4.4'),
    ('202507161322135_ModifyAppraisalElementAddIsClosedColumn', 'AppraisalContext', decode('1F8B0800000000000003EDBD6B6F1E39922E989FF75734E6D3EEC19CAAAEEAE9C19C46EF1EC8B2CBF694650B96AB6AFB9321CBB2FDB6751BBD922F38D8BFBEBBC960A6F2C64C06C90832984914BA6D4B49C6C360306E0C92FFDFFFFBF7EA7F56DFAACBEAA2FA53F5A53AAF6EAB7DB5ABAEABABEAFFACFEA5FAA9FAA1FA73FDE79FEADF5C5567F5CFDFD7BFBDAA3EC26FEFABBBEA43F5DFEBAFFEBDFED7FFACFEAFEA7FABFE5E3DA9BFB9ACFBFC53F5FBA4BFBF3CF4A7695ED5BF553FFF54F77457DD547FAB7EACFFDBD7943ED56D2FABD3FAEF3FD47FEEEA9FDCD6BDECEBFF7DA8BFFC01B05CD6DF9ED6D4AEEB3F7FAEFBFD73F53FEABFFD54FFF763DD5AA3F81740F5A7FABFBF57AF6BC45775EB5DFD9BF3879FEBDF1D02C6B3FAE737F517F775BF17D5118CF7BCFEDB7EF0B56E71D243F9A7EA65FDFFAAD77DDDFE14FA51E33A6C7AF8A5A6A9387167F84E71E3A0A6B183D1AA562740F303FCE6B4467555F77257FFEDAEE1E4DFAADFEA2FCFEBEFEE802B6A3E4EA0BF3BE8E5A27A537DAFFF7DDEF4F7017EB66F68759CFF9BB177EAF9F873FDF7763E7E34521CA33AABF9AF78750D143911FE544BE450627EB4528F27BDFF32913A2D794F1A29BEAB67B99DE94E02B5DCA9195723B9E8213FAA7F7B57635332A946611BE9DFEA7E2E6AE42D0DD5F3E3E66BA5057EA8E5F6A6FEEF16FEBD079A3F0CBEE8AFA01F10A8FE15D6C2B8CF7F35E8923F832669FFA7BE38847ED5DABD05AC57F5FFDFC30A69FB38AEFFFD0E56DA59F56BFD5BC5BDEBEA33E836F5BD6A7F31C375CD79DD6AEEF7FA9B6398EB1BC0AB66E875FDB70FCEF3D36A0E354F3F2E20FAD182698A2704495F129E83146ADDAFFAD4DC3B050E9F1BF48E59C24E40FED48C3D85793887F9BA8315700C7FBB839F5D3534DFC357ADF4DBB8B33CF603A0F50EE4E1EDC36FC6E3D45A565B3DF5BBA3FABB6FD50BC0F111B8A42DE55F1BCBA674FD37C03FFE66C88FDFEADFED1A9BAA29293AF7CD6FEDFCF41FF79A46AAC6F2A5EEFD634FAA6CB33ED62F878DC47D0449DC81DD54745F83E6EAFADDD7A3DBD56DFB36DAA40387FD7DAF650BA78F7F01DC9735DDEB074ED0F4FEB69EE7D3FAEB8FF0333DEFD72C744EEA3F95063E5B9C3BA5B74C56CCD7DED9D1A7B07776545BB177764EC4B2776E48A6F6EE2FB5AF56EC9D342BB01D7BB73CD2E7751F632D7DDE5897FEC81FD57D68DD7FDA44349CA8A87CCC10C91FAFFAA7F02F8A75EE8FEA0864EF187EFB01B482B64BCA762A14EF418A4E1B8DF104E85F36FA603FC1FD182CAF461907F92158BE1B98479D1FFA2E0AE558B3BF847F6B7B395D11DFE15B7E4CB7B0EAF4BA7CD4E8F434F2D761D12BF271836B3A67FAE76F9ACC592A5CCFEA7FFF1334B6AF26CF458F1F3599D60F108D60E48486D699A734F0519735E7FEE3FC0574D011E8F75388C36E0DDA31AE5DD65A7CACB10F41435F3DC4891C12A7662A15DD7E24FC3B7052CDEE108DCD6A85F29C1B037D56E47B4DFF1CF61854EBA17DA7CA939828BC45C6F67EB9135F8A14F9147FDAB81C0B9F24987C3C5F1918F6351D2BE5EC87D3F299770AAAA967BCDB4FA45CEF6DAFBC6BDC850AC5BA76A3C73BB3B8BCF39AF2DC637E72E5B9C772423B6F26DB60D32C2E6BD3A7FF9055CA45CFBE5EF928F3AE5C13EE27751FDA57EC7A09DBBBF2A31266973969FAC9031D755E997802D9B68BFA8BEFF54FCE19E4C19D0286331D0A933C70D2B4CB032F756E79B063F5F1DC4CFDB6FD506A026A3A98D9A6A6187F86E7F0FA7B03FE5462CD3E8767C04D3F9D642C479C8F81230AF9059994E02972490C2D8230E9A1C6925292C6D6B13F321E49C252E493244A04A192448B45AA24A9DD992B681B5FA6CCB4D348973F164E390B4125B51ED014072A7CF26A044D484BDDE01277E4D412DAD0ADABBED065B4B8DDFB9FB3A9D88857571A7BEF67AB3BBCE13B0974BBCBA9ACE6722423C35E2E63DCAEA55CE64B3A1B89C7B52EEB780294EF00FB658D5B7DC5690B72B057A1B2931AE110CF1FF59FCAF67EAAE4556F8558F1DC6A74DC2D37476510F70C4FAB05E3CDEF9436D7EC8E33EF31E6764C53A63726D1FB2ADE56EA0C048F8594E74D519E65FC2BDCBE91479E613B232DA780B67236C6A6C59E42EBFBFA1B9C3E0BCB60EEE1B61EE537B5FC3E30446A69D61BF5C89417B28691DD00E5F7D52B18D3702F6B3CBEB867ACA63BB6D35950A7FB14EFBE809F9516AF3EA77600FDB7E77B15DDE9F9C3B8B8F4C97635ABFB4AC289F6728AB79C61EDCBE6A3EA14A29B3301EB449F327D0F63D4516E77C6509236ECAAEDCC563DD6997CF3694C7F59A5CFEE50DF509553C627C6893B5B9629EE6C8F3D18CAB91EF7CD37D7EE94C2E7DA8766DAB9EE621BBA39B68F7A48D567765D6884676DDDA8A5CDC4779E3CE5BAED7AE55BB12E34C2D7AA1BB5B4ABF418E28E5D6F0EE96676DC37DFFCBA530A9F651F9A69E75ACDDC19CB4C0F7BE69B67573AE1B3EC4E31FEE9591B26DFCAF3505AFE72C04F99E77CB52B86F4A76A9F430471E924172EFDFACB002D159AF3B22EF4CAF949DF79E7A319FBECA41C99C09FDC937172325C5628E9A73C35294986F23A3349214374F4539E97CC4586F2382DC92D57BE48649C94F493B5D83586A6BD74693587638CA506D1CC172935894BB8D655A3C835D2BC4F5448AE7D97BD3B16BA8B42B12327C32E0DF7AFA459A40E5DB1454B159C29AD906B4D698EF6A7BCF793FF48E9AD25E58E96BC4A83D09DACB0BA0619D6B1DB5997681D3B74C53A8E3922C53A9A11ADCB3ADAC718ABFEB49C3AC96F642592CEAD5E2D347A76A326336E1E576349F40FC6188B9760E68B145F6109D7BA3C06EC4871B6EC2F82A2CC62EBD65BC11B6AF728AA866558BF6195AA44DB3744582C9F892B52ECDE3CAA75593DDC38D7769F6BFF1CBCC96B4E7786B658E35C4F59845AE2F0731D71EC70E8998014963914F3566C75289F62596F4A9CEBB2E73E9C29954B6BB845026F63D77DA6CD6687539CAB4B7FFE31A674F8E2E391189F1E6248911FAE7C7CBE5CFCBCE2DBE1ECAE347F6E5B3EDC56323372F351EBDC592A37F8961B7CD7F09AC8F2997589E88EE1DB1D604B8FB0DC79BAAD3B4FD3BE42E317FBE01050459134AFD1F0519697634877C7D21A320EFC7731D16442E2641CA627F1E76F224A916970C1B7950C830B4F6265167C31AD2BA380E1823C9F7E2DBB42E3D70179797606DA42F52603D150D65ABF594B64FA192C714FBA4C8FFEA9840CC79A22BB92B3D25AA76F2924BDDDEABB2FEBE2C9C8B971D4161F53D3E38D8A7DFC28AE19F6C5123EEB3E94A925C10F439ADD73DF999218D38E7196D8161741A58E71B9A2BB5C63DDD471470E7B6A7D6DA977ABCE9A793A859F4A89737DB09558A1C40A5D7C3B5C79FD68A17D25F31CBEB8AAA94F679B4EB69690FC5AB79A723A76F412F6569D9FD78647E1EBDBFAD2A4F16AFDA9A78F76F8DFCEC82DCEA17D638326D68A2F17FC5A018F824E2BE0687269052C756EAD302FAFC70DA7AF1F7E73D24406F78E12E14B835A5FC4C5E1777B3D2F22B9FBFF5273242527628EB4D3E740B692F3489F3B905D8F5B4E58483C61C13BE33BF073F61B1B77A93CF7C3B28D0A8C3CCFDA94ACAB9C390FB143C3C8906326E3EE0CBC049F705AEF36A618F746A947E0179ED511C2181937AE18F5157132D092734D14F946BA4C177FAEA9EFBDD0CEFB5B143DDF19B6F74E9337C4D0899F216CF54C8C19EBD3A29DADB667CE99EA68A4AA56B2AF81F859B7654CDBC9B8E1A339DE6C5B9CA85262A64D725EAB3F07ADE69312C3F6B1A9F52311D79867B262AD14B3B31D0E2CC5A3B1DE0A3A012A3740E3B2EE5F7D954E9B688EA8DFE8C8365546E435F0E4BCD1E09AF2EB59CA9CF550292A1FD247251411A64FF41337963C829F28AD145AA960EE35641EE968F85518F8538B3FA73E91A66D147E516648AF980833ACFF743980F129EE61EE2974F5E1A8D0AE462A9A7EAB938E7ABAD53AB521FDB1D0C9C412152E9908A3192A13A1D453D57F61AD90C47C5487AE64A6C61C9192A332235A7FB64A56F5C7701DA7C1F08FEA1C342C2782B47B5FB9C528A1BE6F584494CEC2F5630A0936ADED7BCB56CC94DD8F6DB7A87718E459AA03A0F50E64E0EDC36F7C73CE7FCD26EBBC9D919AE43A86E55D46F5BCEEA3CD2FB7B29EB65E6B8CE649FDB7B37A2EB19E52882FA6E4ED55FDFB767ED4884CF556A6FAF97473582A884B0571A920DE5E05B1D2DD27F0DBB387D18EF35DA6BDDC98DABC8D955E54D783B998F3E4FA3BCD2137B75C47A6D8554EC83D6713C6CF758EAC9B37D927E242E76EADA36BE74FEEA9BEB0995BE3B8DA395BE7BB506AD6D639B2CE969FD796E0BC9A7F4798D28AC7A1D58E4DF986ED8CC4F156D528E3536DC77BD844D5B71065DF451C731ACA9DEE517FBE8B1E9B68ED9086B68A170E1A6BA2D6D4AB9AF285210A8C1B21FCD6E4502F60CFA0DBBBE8AF099908C7122C13E554DAD2E27C0C31C40DF4FE7D52E7A232104FA1FD7DFD4DEAE8F50470BD87A85ABF229416CF5C4C3BE513CEB350D97319BEC55C74B98691CDC75EF98FCE1C9FE43FAE390F3EFF914D3DEAFCC7A4F78CAEE177B83DE2909D04B593AF38C84D49F96B766A712D90F6212FC0CB889D6976AF2132E9DEBD712756D1F67FAD91EE6C364DEF7EAF29529C035FEB7923DBBC719C77E738539FF68C11E5C9A234A752424F0FC99B9F7EBD459B6F089D27739F7433E6D3BFDFDCF9514A778E44DBE6EBEA6BA56B67A6371E859F2259A64137CB14F4C24E8F84514E2705A17744617B9E3B551532DB6E14C2E6D7959694199DE6CD786617735A8A72AE5DE8D1CEBC1BE594E704A59E1D0D9183107AF1CF8CCA9003A9E745C3E4C09F5EFC73A212E5806BE6F9E73AE6ECCA9DCF13189FDAFBA299C7AE3FFA19C4F61D3677782A694E6A6333690A51EC336D586C5B39DF86E547ACB36E3E78E6771A723CF726BD32B59C4989752665CD2735629C692DE7C7CAE9298A2A41F9776650D6C4EB9F4AD011B435E331C745B32F6FF67B42F2D87E5454D6C7C5A70FD9C5F7A74CB7C31F822187DB0DF3A8D7B0DDF8C25517222B4636BD4B2A35661E632D31F4327FE4C5D4F3F8D61F63736619426EC1597EF79D6E96C22A208F6096DF03B64E53A5ABCAD4FEB9DB3B5FB16B31ED731BC3B3C3A1A0F5E9EC34E9ECBF1F75DEBB905DBCE9E2D973CA827F7491EE4EC0F9FA440937049AD16DC517C47224E5DD81363CEBF2F564679AA5BDC924E91DA68E5E977148955F8DFB0A8FA4772F6456AEFBDC074C53239FFE2EE083CA56D12EC10FC0A1DDB25F80E390845B86F1088BEF10CF2A8D6BF8D223CA255B7502D573EAF7FA86856B833D4F7F5697CFA6E3D6B5B4734B3E369F86B23C1F40C2BE900BBE62E7A73C9160D9B7B3E793836D92ED6F947D1E3B9E3FEA3F958DFF54E9AADD4BF8F20EF09D19B8950ADBAFF5B7CF93A2396856BB96A62B984355F1B58399ECCE38F0DF29F3113495D24AAABA56EBA45B7861E1FBEC4E882C4F917227D1ED74B0FFEE21359D30FF50E22E217685F0CD2D9E3EC50CE3A8D1CF33966EBAF771B96638F54D05B433293186735943B1E3372CB6ADC46E3E1E0967DC46EB21E519B39537E0D63DD2F10DDC69A3C972FE702BE70FCB09BF72C26F78D24C5BD5DFABD3017D69F9A50EE931603A05EFEABB609CED0C698497E03FEEC573F7A4D646FAF664B9185F346B402EC2A387D9561AFE97E64FD5EAA6B115F2F8FB04EC92CADBB63A607E143AFE3365C1E3590F0CB7E771CAE5EC378820A4F3D58C32FDC992A5C811B32A5D4E1587530BCF35C6C4603F691C170DEF99E3651C7D2FC4F5343ABE678A6C340FB55059F0A79B72D63BEFE800BE683D11AAB99FEB9F5B0AC2E986CA0305829492B1E4EDD3E986252ADC3242433B544EA850A4949571AC4D271FE39EB965C29F5EA81C845096727737EF6DEC5277B1696F69A79EF5B8FBA0188F586195B5438A415DF64EB19C92B1ABEA8A745DFBAD31472FA572304E0E69FA165CDACC1B274F2454BA6D2F2765ABA54A9B2193E0650C732DF2FC8921BEE2394C7922C34798C7B42E6F20273BCB3123C5EEAFCDEEE7B2A71066CBE9F6322458EDA5BD0659F67B0E69B1E44BDC9161D331E8D665DD8F60E4F740A1D56DE92C661F8D92DF925DC0DCD525E564703C7F47BE8F91F3DE7598DFC1B17B2EC10359DA6B95E7852CA12D9E888D4332BC112CC27579243146BD05BFA0641F647A066BA85A0AF310B86AA7247809E34A1C799EC11861F1064C5C91E1012CA15A97D5CFC7AE8EE7A445A1F851AC7DB1F6F9D6A0865975CAEA5779376B3E012EB46F83A4B0EAFE68B762E1FD3924F10ECE79846BB3FCE5464E6A0EF2C8CE3A6E2B1CF226D6DD85EE5469EF45F3A1CF7DAFE1B2D4A69AFD290AFEB91F7F1177E6C75FACED86C3F1F8B8EF3B74A1C73BD712EF425CC234B65B533D2CC9EB5E465BBC6E1B872478DD7884EBF2BA4D3CD1F9F81D8C39BD572BDBE73EA9745E43ADBAF10B3C716E2BD32FD8688930A198E60153DDA258EED69BAF775BCFDD7A349E605F07D17883CB1ADEEC238D51B87A84A134C3BCC270EAB947003E1C08890042E8C59F6BD70880639E97713F0644CA6BBEA8A8EE84C0535CE69A3D46A1951E2A6461774DC4C298E65E0A9A91E7159FF6919758D5855BF2E3D639B4EB8F61E3C6F579EFD9E4B02F27775FC9C522F2EC31D122E0F443DDB1AC61EF298C27E1FB5094F4534A879CFD29BBEF5FE214FA1840629C2271EF6C98FF955DB1B68CB6C423360EC98841B008D71F7794BD33177443B9498FA8D535D7F0FA98DE8791C32FB5D3A7EF6253FD2DEDF9A5DDF153388792776E3813111F53C73B89E8FAF3A9DF55D737EEA545D6DFDFEEA38AB3B76D5A8FBFC1A86E91EBD19F366EA5C5E1C3545E53D18D390363EAE1DA99174B7CC91CA38A2315A5A2A35474C8A8E8588A3BB82A3AC26886663542A9E75FD1E1CE81B08A0E7F7AF1E75A4645C7126E9E8A0E2C455BAECF9639A3951E2A64A1151D7130A67B5F661959E74DC5974D336D59524A8F91535E39D04AAC45C2AED9BCF2FDA516C9975BF2F7014A2D529C7D92528B943E4B3FCE0EA5CDE11E82A6EE7B087D2C27A017F50B2FEA772ACBFBAD7A015F7FAC7FF7A9C931A89F6AEF620777FBBC9F7C33C4FB5BFD3BA55DF57CA8DF2B3AF788D148AEF5C2FBCA5CB55E94083823D4ADD67A85F0246EC4C95DEB4589446A3EA3643078622C89198CDC6ABDCCB1705E11A1790C5B890DCDA38F15EBD9A997D84D6E64241F6189DDD617BBD964E00C34AFA2F57BB3D64CFBD3C37B6AFDE9BDACFFFC1A9DEAB82A635D73D8F782E6B989AF6DC835DA9FDB694811F7FB63E1F4BC4350AD3F1780E74EAA1DBE94F9017F4C5BCE146C753F39BE1CAE3B8F203D47B095F8DF8527127780D79C2B90767649F6592FA53D6F40EFDD597312B888E8E77A3DD3C543DC6768CE1EE6642BA37E5CD3FD02BA796DE3CEA12E9ABF123A66ED737E37580FDFEF91E44B75C88A1725C36B4A6F9D4F60AE942FF5BE897794E7B46FCE8E9C35F6FA1456982D6FCA9D0DBFA874EEFD2368F37DF5AAEEFDA4F9C6E465E432865760C9F4D95AF9A338023931A13A81BF7DA8FF6B655E9D7D5B1E5D3AC9771DC792A4A51BC531F4ABF0B7589E82267E0FD2A5C748312F71F7BEFC46F51C7E8A9FA5B8637A0996FF00FABFAEBE56CA931DEF17B5E8C75ED01EFA3E07DFF31A3C8A8BEAFBA475EA1DCB9011FE51CBE2B56144FF80F1A61DD7D22A5A92B7BECF3D44FFBD6A4FE7A6C2BDBCFAD3235791608BB78D57D68739A51D577D5FC289F0EF50FBD05FB5BF8047A8D7E8ABFA7F3B88A995E76AF2668759EEE9AB1354A7DDE91073217C56F7AF6CD47133FBD70F144F9AA8EFDEC09FB8DAACC578D844E9FB2AC64B21123327FDF767A97326D8BEC3B225782A72F224CF411B5F22D68884DC090EED96F329380EA5CCB6B8235CF78E958947F22A32CD3750E9B14840276D17308E7453DB7877C90CB3FD385DF0D61B19D64FE0C4E1E753F022E2ADCDB2FB12FC1263C7402D1BB6DF734A81EDF769FC4D793E65F11BDD6C13A76FB855FFEF0068BD033978FBF01BDF6A8CBF0AAAC7B0E58BB632D2722F67B997932B2EDEAAF7E473531997E716C77BB29FCEE96744637B5278745BF1AAF01C89E561F9215A9BB725FFB4B3DFACFC54FD7B922C11E5A94FBC84869CE7A4A5628FE4A9E9F1666B96AC0AFD2C2E510B9DBBF9DF50CED8FC6FD264592479055BF701525B7C6E4B22D1BED365537ECA28C7B0A69172F8202D4F5C2266F976CC1605F358CB3876CC549137376F296C9B0BBEADD83B179EC4B281BE98D615F76EF99C6F37DBFA85B6ED72622EFBAFAA4EFF0923F5F51FF2E340D98BD9C25E4C18F5D07521FB76F6E1FD077336D1C563C6F5F8D6D9B73379D01CB4EC1E350FD5341E366E2C297C6B1CB2AD78D5386EC4F2A7DDD1ACCB93DEE6AD31431F7A9B3C481149D25A7C57BBBB15AB6FDB0F8AE36BC43AF525E14EC1ADDE1B98EA6E40B9F7FFBD845669F73FD4EE07A51592B17F2567544A7F7E9B8C627A8AD99FC2A31AF72D8C2A4EE6604A4F560E8D6264878D1DC1690B1A5E9E831D6AEFBAD21AC58F9F7F11C74FF3E8FA2B3EEF91BEA87FD7CFA2CDC94DFFCE0F39F7584AE020FDDEC4BF89181765BCF8EF2246745CFF6E0FFA91624C7F1131264555BDAD33FF9614CDCA7DD178DFB7CD9D31EFE0EF537B4DF5EECBF3BA2F5BE513CDC854A649BD55B487D968E3D7BCB5BA794CEBB15A6A7C4B7298228B1526EB37E055EF209BF1163C8E505F8AB63A2C6CAE6279A543B98F13553C873BF9BE5537E033C6A2FA083203D7861B0A73F29D0E21AF7651F77A0BF4DF2EAE6A1A7D7F086B4AE79ACE167C351A6ACF402AF46CC4910C13C5B5C4B9E3B98BC3D139AA6BE56A7C6D8641B0166EEBDFBEEBD9F7383C9EA7BB16CE6AA93907C48AFE5934F95DA2BC16EEAAF73FBFD53FFFA3D2777AABBD922F30DEAF91B8FCA2FEFBBE87202EB5B5CCA3F2B9F4FE5E2CFFF80AFCF15BD831502B833B9E1FD38B95B168E9AE6FEDEBFD7055B510234BFCB267A34E81EE52EC4843F34DB3237A01F78F5F403E775A414B272D474061D7D0E41D9B9A3D9D5168570577D4D3DF43BE8894C73B84D1DD36F6975F5ECE617F3EDECBDBD371D0EDC46A0951EBBBBFCB15432AC734E3D8A465DA6BD1DA3A1370DA93C1F8F213FA56BBBA33ECAF22B8F908F8F4997955B4540EEA119C810651BC0BCF75FF9B10993C02DAFAE4C605E44E7DD7980CA93868F648BF30DAD2FBC67E73DBCF3839FA27304BBF34756A07352D9DFDDD57D33713F0FB3832A4BBBFC3B6CE11BE826C3DEDD8A468F8834A9FEDF31B8794FDB6E3C14E627B0BDE1A7612B5E658C72CE9B1AC77AEF44B59CA57579ECB4F8DD5E0898FBAB19EC017CA16EB2CD7ED4C9E902E8ABFAEDAD7A8C2EB7E25CC9B8A6B155F6EAA4F5557E39D6FA5C811EC79EC8C11505E33F304F0EDE0D4836F542A63246DA6E6187EDFBE14CAB74AF5FB5CFA3C216714FCA6C9AEED6B3E9AEB17E868A9BCD3B06E57CDDC197BFDAE7A29EEF56C8E866AC686D16F589DA69448518D4247715ADEFD637929BA75384BCFAAF6F5BBBCE74947387176015E8346B824C8EF48B1522A13A8645B49FA30D7C3A90D5F341998DD64EF8F6FEE54A66E0FA38B232B077042F21ADE6DBE8678FBB7FA5BB56FC547B3F5A77584D2C9D62F95AED3B936C82B1D75FDBAFB34D2A3A3D0BD257B5AB56F9FF24B8E3E6B7903E72ABFCFE6C729D747FB8EB43AAD7BD1AC483D12253FCF9A28F43DE039B07282D66752ABE873F3DA2C373555A71367B5EAD333F7D56DD5DD5FC191B3BD86D952BCF908DA5B718BF7D4662BBD7D3EBE869EF701790B293ECDF24AE93CFC1B90D77EBE26EEBA31CD02273DF30EDF71E3D3C6AC6F7641B2969DDC97207B0AE1412D8D7B98D5FBD94C21B5E5D094716F5A87D862EDDF7CA8DADB06AEC022E9B574041EC7279831DE95F572E06369BB148703DD9AEE7B5D4B994CEE71DBFD696A5FE0DB036DAD89DBD5DEDE06C549FF1868D8CE2653ED830EFD78DEBC8DD9E37C03EB690F39D22BD068AFEA3F2F982DC909FCE6ACA6AC2B001E7BEA6639FB86AD5D7B0DBBA2D89B5A42BCD8E1CD302D0D1ED9F90356E3E787FC8E490B52FACD6A863E3759183E3A5AD7B47D73CFD8B35A36DC5FC60CD1646A9DC7A4F82B48E20D785C9755BF2A466BF35760B73B4DC3ABC7FBBEE06BD0360AC3FBC8E7148EEADF287FE60368A03B18E38521134627D563CDF0142CF7FB0812AE7FFBCFEA7CF14C25861AFDDD69F3AF0A4E2B14E3DFAA8645B79DFBD6B01C8977139B0FA279B9CFF106559F37EAD3BFCA3744D9DE8BAEC722011DCF0D7F61F9C4D08A6DEAFBD339C7FBA6D1A557CDA874CCE9BBD31CF3E678DB59B47D8D5955F07C6DFC2FD30DA2CBFE972FDF63DB6FBDE77C2ED27AB7D88AED1EF2438AE536E129763BBD1D2A76DBDD6E53CB721CED7E52E3D0A3D2F7422A093C065BFBA5A9DA5479EFE15D842934BD0FCEAD687D1FDEC47BF9220CDBBAAC81891BF2B419E5CDA3394523BA82209EA78EC1447D3FB0EADBF5C52BCC0A1E73CDED052C1F0A6FBD6D97F98D8C7818302F66C54493EA252D9F31CAF53DB6FA3E871F7764F91F92DFFAE08D4725781BE93CC41496726A8F8A95C4D9A5B45632CDCB53ED8EF84135ADC933E59252D847578C5BB18CAE7C8965134370ADCB1AFEA33A87559DCEFACD57E46C399F6A9242B75AB1D8E88EE1DB1D604B8F505560ED809ABD569097532AE3A3A40B5F2BCF89A7DD5FF63D232B678779BC6764BAC92BF6FE87A2F6BCF10ED2EBB4B1E47518D3A17A0C5EC269E3C34859A58795BED1A7DBE94B29492D16F7FB2853E00A3DE12447A3689F7E5753DB21E58086D699E76CF351CF634EA923CD6944A6D6907EDB2C4554B984672B11E4120F62458B580CEB8A0C29DF14FE89F876105E0F792B2395EF69C8F5C6F2B090C5EB599FD78319E949A5CED8BE83BC42EE63D1378C98EEF9C96D24FA46D2EEBD069D316B6F1F9C7B51285E14AC39251DDF38572B0DE5F3661F41FB615F6610EA3311B1EEEDBA029F5DD17A041A4FC5313E7CA3DD2DD6B7707E8115D979D42E7553E61EDE5A2339D3CEAE4F5FF63A26BF5ED3D42399B1A6887CCD48B612F39A471F2BDAB5535F579CDB8D37FDAE558C4C43C81D126AF6B4543C063F5ADF327CDE58BCD7CDFEC2741F867A8FCBDDD6D82C422EF6C656114463C5B8EC7C38A7877DB9F0B5FBB93F17FB7DA4A9861A8E3F9D5DDE9E2D8E6F7FD76B734B6E79ED232DB9E5925B2EB9E535CEE938FFA62A7A6EC017BAABFAB710F1571A49CA38D1F8A5BED9A425DF36D61D29985B1E52FAAE6E08B7E2DFBA7125DEAD29BEA8D6E527CBAFB3965DA72E29B7D761E9DF8A2ACFFB2C1E7AF1D08B872E7B4EDD3D5F378BFA183C50FDD6A38B771C42E5AD870F69F2B36362B07BEC71D1E4E0FB4F654B762430C45BE2021B8F64C6087308D7162FA4889BD674EE96F2E6AF9F85BCDD3497A15BC3C876CD0D166B9AAFF9A85F4E95A3EC4A951C62C8D471F67622BF58F916EEA8ACC461F8C8276D1C96AA3648613AABFAF5DEEDDB59D3AAF41491971BC2ADC45A6E5C69EFB9E0AD41F241B4B6584AF2CE86FC9DA11267E6EB3F739D61E2BD59E6BED10E7A35B4FA4AFF5CC77E73B79D9D34BF8F81530ABF5A1D7FDFF8934AA74EE7BD3B0D9812EBCBFACFAF62D1498DF072888273DA752BF1F4FA76526D56FA7DFD9FF2D9FF0B7ADB5798F7BFA5BC6C33D6F09AEF7D9F5E6B54BD3253BD60E68E726B71219E333163437754253E2CF161890FB19647727C4877A3448908654784DDEC9658ABC45A52FCF2126BAD6F4E758E479ABEC93B0254F76BEFE18B746FA38C316C257A1B8F3B565DE4125D77FDF053AD3FFF83503FC83D5D2F471352DE8E2067541A89B289F7F5FFE2DC7CA76F5CA4A349AD9FD54CA4BB65ADA3BE159DDC8D38963636531C7A0FDDBBB5453B6E553B1ED47D9E653F8A5FC00F5679B4AFD5D3FAA74BB21EF686D109E0FFCC44E108F4AFCE604D7343537F3FE44EBD1DCC819AE3836AF81A1D26D208E3E25DA3F52F9AE8526B1DA59D9F019D1D20F95E7FD5CE6AFB4A9E8AAE87D68B0BE72BB026D720C1D3D7FAD44C9D410DEC9551B7C6E2D73477A6DE5FD256F059A56B53A7D5C794F8FEB39E8B43A0BE3750CA4D93E8597F555353E38AC3C14E9E97E7FA0DCCAAAABDBE818C72DF479BAE144EC487406B0FF3C449E7A8F622DF187C66CA4CD761A5F70DB4DF88DBE388E3A56B69503938D3AE9A3E5DD0EE75C4F6E1B1D8B6E2E163F911CBFFF7C1B3AE7DF272D7E3DA47FABCEEE3A4F1CBB4EF88F199E3E4C80FC01BBAAEF9B2EBAD08DB5EFBF86D51D3095AD39DCAE3764B1AEF09F0EB4F83534A7C484C27A4FA32D99E1CF343A0E5585B89DD83CFA4E747F5FFDFAC12169B1BD37B3BFCB8611BF94FD6916B2B765EDD3EE8DCD6FFB9024FE2B6B1FB7708EBB8039F73073CB948C6CD259C784B6EA78BB3E1ADCE98F267B985E686D66A9A17A9D6AA4C7E4EF9B3E4458549B9EAC1ACC929B5FE1398DBEE8684F1ACC4D0F7E118FC35FD32ED583A9E820345BB73F051A61EE2D7EBF46B522627D7AED1C755BEA6991BB6A0D6E7EE08A8B4F998721A6DEE337E5F5D3E9EC9B568F2701E72699FB19E94ACC5C357A2442EAE5D83DB67E929F0FCBEFE865A77BBD0A6D2DA69B4B4DB4869F4737FDE96C7ACF6257EC8485F8770338E8EE9E8CBD6D9212B503627D7AEB7BB9DF5F83EB70B6D2ABD3DAC8C89AFC1DDC65C3C6C3AEE49F40A63EBE9901527917F6BD7CEE31323F175B43B022A4D6D3A21155F5FFB8CBF686D6A1E4AD43DB17577F84A94C8C5B56BF0E1ADF5F1F5B72B7D2AED3DA49B4677BB8FBD686E5A0E4AD438B1F576E80A94C8C3DCB5B6A9FEC7C6A1FECDE3F47A9C1F1156B38722E1D1F531F8B335ED1F9FA7127519B53D88BF922572758B1682A30E910B07A7359063014A4D229DE62F7589941ABFD426E6ACE987F6DA4F47C6F67FFDA474DB31831FCF70F684C3B2E66D61E8794FA3317D90E46791E8B5452EDCCFDD8261DEC07B0E16FE922173454B1D6B715CA8F25817EA716F2DFBC4CB3F8939116A2DCFBBF22472700B9ADAFD149BBA697BCFA2B77DB1506AF138A75D79B9B1BD0C534C7ECACC8BA4D0F654EB552647F3D7FECB2FFF1CC14FD41D426FADDFBA6B7B3ADA78ED8EA5C9A5D329C78CD3E1F679CB4783F3718F46BFB8BCA495425FF3AD3889FCCB5D3B9BF24C34369666D7970A4B484E3F9D7FCECB91EDF9E731F929D39B8C9173E75AB33239BA5D0B806D19CF0E605B6ECD1AE0F9E2BF8B6B9EF9F55B065FDEF2ED139A71E769257C57B464EE6EC5629823BC56A370598565AAD49A3FADA6B78DD53F7BD3CDD2DA34B81BCFF8720E2DC53C34B3DBAA92C6B5DC35AE8913AF9B31A99FB42F9FEC89752E15DD90DCB9995EBCDCB9DF78B7A479B9B8264D8BC4C89553AC2E697C5BA3F66D397150B5EF6BA91751865F9E47D0C6143842B4338E7E3C6D4DC38FAD6B6F0E2E4AD34A31B439C7EA94C6C7356BF718BB9ED4F429B479ACEA43EA916F6F47939B8732F7DC62EAEEB2732955731F54D3F797D57D711AC51170695FE9970D7F69FE54F86F1AE9D1E79197FA388155E0777B7B3C6CF8DBCB4231F1D881B8BCC2DA08AC5CE462295272994AFFE1A8A7BE192DDDCA97CCE7755B9B63F8CD29E881EFC9EC8A2F0A1A0B32A49EC256F88FBF58054E7E4AD64B71F53FD50A95CCD1756BFA93EA13445BEA3E06F5C58B872C5E1A9D1F8E8746FBCFE14861072878522C421CCE4AD664716D03FD4A96CCDB755B8937F59F97F01385F9F221EAD3B554692C050D261A6BB1842585C5A0E24DB11AF1B82B59BBC5B51C3C2B5B327FD76D3D7EAF7F76D66B9BCA62F8E3A0B11263FA292C43080F8A35E0E5A8640D15D702D0AD54C93CCD5DEBBBD619F0E87C1E14EBAD3B92A9EDA5BD3B1E87AB92B553EAAAA4A2EFF3D6F7B1CE0AB8515EAB5E2F2700F8F926AD563DAD862E55FE796862FEF7AD78D17068EC186F5D7173A59C0EE0E5A8CC2AF7943ABFBC7EB5056B10FA92081F9662094C3CD9DE9B23F1B8C9A5AF64BD40126FC54AE4E796B57FAA1C8D0B8E2D6AFD92CD89CD4569190A495ABE647A646AF7B1D5C364E8744DD5AEA27A7F840A0B85965FC6105FCB87F3A4BC57C2C74D3E4DD5A72A57EB53AF5889FC2CDA9FDFB70FC151B47EF1EDF9B928CD2795AEE58B6F2F5DBB3FAEFAEFBCC7DDD1A545C66F01FA88A45903776E955DDF78DC95B95B29C77A84AE7599FC2D56656E3EF976862971158BE2C2ABB27B1C87B312773EF3B124655739572B1292B949A33343A2E9627928B8189E030BCB09AECF5AD1CD067F0E6819CF3A2C1C9D8EC96B3ED66D152F41975CD7FF3E9FF02DF66E7C18161A4BB6842185F50AE549D98DE7E3A6C4DDE3B8D68376C54AE467D1FE3176E3FD7114AD5F76E3F9B9286D1759BA962FBBF1D2B57BDADD784A64FC162075068B965B65373E1E7765EE16CBB11E65377E5B568573379E0E57B12865373E853529BBF1A956B844DE162B82D9775ACEDCA4D19921D174B13C145CA4D88D0FC909AECF5AD1CD468CDDDF253CEBB070743A26AFF9D8AE55D42FD5AAB6727377FE18F92D9F199B341B18C2C192D94BC16799392839768B4E27C8E474B148F6994D1597F9222CD628947F252B189BC7127358395AA19229CCDF02E59033A4C75EAC161F674B46318779C92B9725DF3A962CE3FA2D6ABA3AEFF895DDE92D55A9DE8EC1376975C629357DA9D096AA89FB2F42C6D2C1589A323411DFE8C26D4B8EAF82734886348D1153D7FACA9B349EAD51CB1E57FD93A6DCFA154F2D44F7F4A9C4F3655DC626C16AA4D4A6FEBC92A61362E851FF55238D5BF96BD071F664CA198EFB4028A8E235AA9D1A9756A519E7F66EF3E0E01B9FEEE8534DAD6D39569644CE6D57F3FAFBAFA114D7AC71B7EACB52F34B9A872647C3169F568E6635BD2E626FB567D1B9BE5828B571ACB78838B981D5DBE1B6292FFD4DC5512A3D85412C5DC353AD59A93CCDDF064C39F01C66ECB2E1E865FDBFF63727D51D7C770F33E4A72FC3F3AD9CF842B2CF385CF1F2D2BC7CA2B322EB3A5F1593EB31B5E210496ACB93562BE4C2F72D5B279B168EA75F6DBFDF9EC5B1FD1E675BC246BD0E2BE2C6491ABDB54C335FCBE0B64EE5F1327F6D6FB787ED5CC68A3EB81151E6A65A24E97252A1BC2831450A3EE7E2CDA6C85FD1AEEE5C389DBB25B19F1F1ECF13F59D0CF408B096C295328FB5E018FFD6EE4CE0E7218D3E927D2702FF4A94C8C5F569F0F13C755502F437BCD152F7D7DC735463E9ECB0516FEFBE355E0E72E919595E39EFDA93C9C32D69EB799DC6A7ADE67FB33ECD3CFF1B9C3EF61D599E5A18CB2D1ABD31472D1F8D8B5D4992F8B57EEDAAE7E5A2EE45ADCFAE9F2390DE4F95CFD9231AAA741A369566C58D12AF5B6DB3B43CCA3FD7BDFC9095AEF5E11F9DF658A62B5DEFFAAC3099BCCB5D07AB357CF6F0BBD7B0A2BB6FF7354F944CBC6DC6790A9C6D3337735FBB6A640E0C58FD8CA3CDA3A379C68DD3D86EF3998B871C83A3347AC805415A6D1E63754AE769FE5AFEBEE1DD17B0C9CA0A6B3951FFBE00CB6CBA410CD76E2821EEDA3F1E36BC55F0C1C4652562F207673DFCE4221F2B928EE3349AD007496A2B934E0BE4C2F3DCADD021F0FC4BFDAFF7C08F2FA04F4CBB1DDD6F5DAD890F0DAC5530F7CDA3F5FDC6E1BB33891F8D1C2D4DC121AE5DB38E625AAD4AB11AA4F168AD5AB0FB3995CEEB7E9E9386EBA3C6669F3BCEE5AEBDE6474F95FF6CFB97A999E66536EDF873D73AB8DAEA9637FDD720F0674B7DF5574C6CB477A69831F1E8CBB85CA23CB1929F764EC9EB98672964D88294EB5F3EB7255B9E270D8DBBA632F0AA99992B4030B6BC7AD4EACDA15BC0326DA13872062744EF2A757AF4B4FEF955755DDDF590FCADFAADFEBDE2E245DDA2D54B7BA0A1C6778FB0402D667D8FBBEB0EB1D6F0FD7E42AA226C766009AB6DA77D079CC1A1C555AA70A2FD6EDCC1A1C36FEA9D7E4C4BA730C2E6C37EDE89732454B8B9718E7531156ED36E0FE7389E82DD513965AA11743D72637F51B5111D15F6AE476EECC7358FF6D0BEDD31A619C1B85FEE710C771AA84631DDD30B19834923DB104C632DFBA842E9A41827E7D842C7E372C21C3B0ED79B20B8F1FB5B6EDF7B1CB84744893F1CEFF25DF078ACF6370F38711E3531CC2732C45D8F1CD8BB78C91F6DFFE40CB5560C915B6C7FB170FB6B103F0A145A644AE375A5F30FA7601335BD10E999EF8F4BD60FAA0BD0665F2BB5DB30FC9266252C53E01C5B8895C2F64A115BDE417F2A87750A99C373F087770F3EE59D63A483EB8F17F71178577BF8D7C7E62DED8FA0C96F9A0CA94BD41C4A8977ACC7F01B252F778E590C6CAFFC52F609A45979C7EA8B178EEBDFAF77DE31BDA9FFBC849F2859B87C9012B788CF9702EFD87EAF7F76E6E105B8F51A4F377FF78CEFFC29708E8D2ACBE94B83C7D7C151F6C940D050E31DF338EAA396D6650AE9C6463F9F586AE9C6AC7D08D536EEE8CD7463F281638C9CF8DDBD635C6F1C98F1F776FB8D02DF7FC8C828D0F322C4DF6C41B77B4A95F50945CA85CBE5F460481E67E9946D087EDC394D2C72FCB968CAACB56F869A53971DC23AA6F083CC3D7263BF876A9B30BB67EA2F5C5EDDCF4BE1A5D7EF7C22FF787C25DEFF446AC898DAE8DF14538764EA5DFBA5B7975DCDB9BF851C9E9008B389A66A78BC459C3BB54183C91D479CFD59577CEED5CAF1C6E01785855108F5E2546DA3CA765E01C58BEA0FD04A9F6B6BA157B2EEC14D825C7AA51A43579FA9B2EA7DDA9AA6AAA53D75B2A1EE3D87C72C7E554BD45549EE955F74955D2F9B68EB837125E8F8EBA3C32C62FBB3E1365754D355C8E26E8AFED30C0E8A2ADAB0BBAABBD975BFC5CE17CDF41CD054BA426B966DB5FDB1473C3ED3E337E22EBBBF24F373E708341D9EB5B29C47E75D2514B429A4251C87FFCAC0ED09D1AC0A8A716E6B3D4CEF4EC1548952AC061FCAF432E28E826A2598637E8E75E03346DF5560DA1F94BD02ECDC189E90A0907D379AF412E1429F4ADEF9E4DB6D3434923D3E87235BC6BB682A9E7E77A3492F152EF4A9647C1CE77248BBDBB8B6A3C7C7398B7892EE43995E2EDC515049BD39CBC421FB3E63DCCE0A18EE5CC5937F77BAF492E18A814AF64D3B911C92EF3EBEF5C87DE8394DBA95100389BBECF0A3C2AE169A93BB3EEB27060FB6BDA22833A57CF4E3480E65C6D4FF1478AC75B2C5BC69B83EF13D811FC70EF9A14BA197FD2476FDF6CA8F2FB855CAA19362AC5A97DB22E8BC426AAAEED2448B00BB7A5CA8FAAF14EAB1ADC78BC3557AB9EE817616984AF6FD31F0488B2F1ECA7541B90FCE3BE675F975F87B56DE5ABFC5AF114A9A3EF241471FBF06DC6EC8F1937BCA71E1E41C774391BCD88546278445F8741868FC6D2A3C21D106B76DE01DF7BA6C833FAF5CEE98E25D3D7824316509DB729D2B093F7AFFE87CFEDC551E6BCA6CA1FBA77829D78D8D1A9F742C53A6967F7E69B78DC7DFAB1A9E00971735986FACA391633A7A345EB50FED9048C1E736C018235AAF34B7F80EAAA53B0BF9A49B863E8D6C506009917E1C7DDAF54033E6F5AF0FCE98999E2EAD6C70C6C63EB79952CB7E898129EE367D6BE94353753B4D1113934FED5E3C7CF8BA459A3B6AFD6A1963F203BBFE5CEE1A96BC0687B7E3C65E6DFED4A9E5C81709CD0A32DF7C4CBF5AFC47B9B5753177D772EC154281835A8AC231D1AC9AE5DBB6E9570FC5B8B7B68EDE54F3777BC75E4B5458A8E58A0617CD9A5AC2C2B5AEA8C6BFB5B535BE673EF67A0AA14F2D43FE5868D68DF92501FAB51232CEF5AD0FD7FC0BEDEAE0A2CE9F87A25D1952B36D655DE038C5BD0BE34A915B32B8775AD2C97CD94F197284EFCC21370A5E49E13B7FE88F22CE1A29671169B9E57BC68913436A09F23DFF94FBCA59F3D9287F3EC5F6AEDCE8C79599B89E978C75B2759F6CC80F9CCF4A752E8A0E03ADCC84E2A1582B4B18F86296F091AFE76415359F28AD4A18FDF432436955F25929C5AE985E348D15F753238A294FAEE8B8D795E905DCB82BCC9D23DBC91384718E3E67408B479294D1E712F25E75DBCC31B8F0CCBF9FD82B3104693A990CF1D9B6B57A433815EEBF867AEDE9D7FCD21BE7B1F226A118A8A52F0C0FCD0A5CC2C0B5EA42C7BD95AC893B9F68B32621F4D3CB0C6DD6248F75B2AD9CC9127FD2E44C6811C594A73439132CA2142BACE44CB838C79133A1C42349CA38722639AFBAADE64CF03CF3EF27F64A0C419A4E26437CB66DADDE104E51E44C427C76D92B5EDF0DA0DACAF37343B0C594557F9CFCEBD88C2DC58A0EE152F1875D7918DB1EFB23932983B1ED6D8EEBB478D078EE49F6A539304B9058C9FEB5FCF55E7C6E3A1D117F8F25EDAE4AFC7D94382BA7EC95F44F8873CB349E16EDAC63E9C6986FEE1184AF44F967FC877BFE5C52EB4285FE1D1EBE7976A974E0C3BF16CD6A7F458CB28689869ACF6C5350A67C0B8EF7E5B7ADD51AF972C45DCF86538A39E3EEFA56A6E46E51EF9ACE92616787EF154F2C061EE9F0C5B3AE573CB163C6AE95F0359FCA936EDF003EAEC7795DFF79DDEBE10EBEBBAFF6488E51EE27F2E2A2F176393186F8F7385C947E3F2F27E856613EBB87588EDAE7987B05DA10C49530DBEFD7B8AA6CBFC7AD9F907149F1F8BA17ED79ED153F121E4F280C15A50FD822E1F5FC42C7BB76CB63DBB9C7BCEDE4B7B7CD41D9E70E6A6A14F85BB65D2887BE95423FCAF55486D8ABD5BADC095D0D2535550AA90841E02FF7735429E53D6C64EBAA5574E1CEDC6F38A47C9E16AF04CCFF264F899EFF0D4E8E7DD1CB905D3DFE8BBAAFFBFAFFBBDE8EA037F5AE117EB78D8A1AC77C6328534930B5F7E13716BCF42EF724418ED5CFCE1EBE780D12D7CF157FAAFFA62A3D4CEFC9CF7D8D956A1EDAEE72C181032BF138DAFE32CF3336DC0A70E953C65AB807FB725B47CD3B68730BB9A81DFCFB02F484A96E0FD76E3813F8351213938F7CC5C3875F533E9842D6584C1EE0D69E4FDF12D6E021CCEF974ABD5EAF507E8195608A8EBADF62D7925FDFEEF2E043072BDBE6BEFD65D70FAB6F1C8A479C52D6BA9F874A56BF27BAB9E97E2E4D6AFAC8B05E72DB428244E0F2E72DE2E1E91A6C66DF55B6E262E2AA7BA1C1475BFB63C6C4B90B44C707CAFD20CE15A8DAF4B11DC2F77AE457E09F8C5BA9162775FF9F2A959D3F1DFC5EFD4EF7A0E6FFA6BA83915CD451B58AA7B54E1B7E7F54FF5E592145EDE3E8B7A62FFE54D35631CBD983A6FBEFF54F145FBED5682EC04B523FFF54A9B7096FAABFD5887EAC7FD6E1DDD76B56BDA87B56A95D6CC5AB0FF5973FD4FF567BDA3FD65FBCAFFFF663F573F5E7FABFFF51FFEDA7FABF1FA16D87E3C7FAFBB99A85BF5B383A1DD11DF87FA78D1FBAD4568F5973539DDEBBAD51A81B334EE1AB77303EBDF20EEB6F2EBD7A9B7E37AF77FE6E90ECF1F886361D9375B1AFEE96629B731CD36C7F3EA43D1E69FBDBFD834CFD109CA73349ED2FCDECB6517637E7E7B376371C8546A2D6EA29F472DB546EE8B843D1739D9B96835ABEAE41535DD6DFF8F7B2ACC97D467100BC7E072BFCEDC36F9610CFB7A04787C1E38640E9DC65695B5E4D3F22D6D392C5B1AD7F2ACD81CD3DA7D41DA1FBAF34BA830285FBAAB3D1C4E80EB75E8AEE08D51DAE089ED7B332D6EFE7CD3ED91CA2A536F408D762C3C6EBE029FCCB7DFD0CDBD1233D022DA54FA97D8035AAFC64EDFF3F87286C077D698D65AAE9991B4B78CF5CA33D8448E106A4E11C1099DF555C1E19B6179E35D2D7A92F2B5DBB7B8B58154BED3890AABE5B8DF1A8A99A9AC767FA9A1395D60B8F1B9A386CD336F1103EABFFFD4FF0957CB00E5B73ACAE6B58D51FC097B3CFF7DCF7BCC8CE1C671ED3363E629C24B8F5423F8A5F40D31C81DED7D9915B8B6E9D6FC1650DC63AFB1032A06D85F3B20D586ECB81F8B4FAE68DD8DE960B713F9BFA7BA533A4A6BBD296B1637BE19294F051B8F4523207F8A8D25409233F9760422D23BFE087CC7555F9E1A0C943D87AA6D721BE63898F54662E68BBDA0E735E4896A65B3E759446C785620A5F45CB08FCD614BE4F7A3D710254944C28A4EF2ABDD3388F7EEEFBAD68307A09A29018CE110C69FD51FFB9AB79F7C9E2272FB72A96023BB7D2ED82043B9042EF4B5FB565176DEDD9D97C338AB695F1145AABDA7C8A7566EE8D2736DC43459B3AABD3F2F4C0E24F2DB78A8552E95D77946D2BAE385BCDDFFBEA15501AD668DA63EDE5B6DC5E92995F6A6FE445D53F9181F39EB0BD71E5FE0FAA0BF09BF55EA9CAEA2FEF092DB7E2AA885033ACEA2E319510C36FCB9EA9943DD3B2FB48BB2A1E55AA165951B5AD89E1973C68F48EE0FBAAAD17F9DEDB3BB1E1B3B5E5D6E86D0485F148EC2DE9D19A77A49650CEB728D139D6B7349D8F951CAD4F7DA1F4D1BB3B26D7B5E18A8022EA58EA934357B98F202E42791995A2C3C6F1B174EDD52195A0B75CD050AF963C33245BCB49160DA347D96529A46B987E3E25BD86714143AD613ADA141AC6DC1BFD1A76431D0B55C90CC793DBE247A6D2F2C79053DD3DC880745D3FC62B41E3BB63A25E3F630414EB69A94F7A0DE13382B8088B0E93AAC3A677BD49D6602E3713C6D15FAE88A857CE903EC53A9AEF91A316D3157D4C74FD5DDDA99DC2ED069BDA15FDBA1EFD6A3AE760E3E4F866B1941A37147F0C1DCC8FD175BD8522F23D41E34B23CEB9200A2D14DAEF1674ABEB08CA4EB914CD9FA3B697AAE16568F53C755A3EA73A654708F2332FA5EA5F52D57F8EE7F94CB703BBD506E2DAC741AE6FF6DA55D83BD95CFA2855D5A5AA5A7E55F556FC73D7577E53FAE52E5863F8E3B4785CD7880B759FBA4F6C7FFC55AB98579EA946586E01909C3571E7AF8A71F43B073874F32DB83DAFD6A26A2975F7BAE6DB178F4B8AC7957F9C59FC445EC479C4ECE5EE97D43EB9BC9BC27CBC2B295E3AFF8D61DBF1697188A846B6BDBB125D47D1F7B7754EEEAC593BFA0E66ACAF3ED796D76B77458C695B3CA4E221717B48E335DEF77614E6F1EB12CB7EBF7B5F7147F42BD867DF3174AD8B0FE862FD72F0F8A47878A93CBA1CFC1CF9B704E4BBBB5A6A48A8F8B8ABE770073521587C4B6DCA3E7AC9EA72232C59DD70642566892711271025ABE879F91DA7F1771C15836E517FBC48FF65FDBB3BC3CEDB12BAA536F4081F815776567D9E505CC2B8DCAAC465580B9D3E265BC617271E0BC5E02AF3F9FB5EF946387D1EFD025F5EA22CB5AD1D2FD237F5FFBBA21CB789CB4B9C0F81EF211E7FDD91CFB75EB3D77302E3BDA9F06FEE98BFE7E2917EDFE71AF48B8F6FEED60BFD285E57E74DA6BC3B57F21A81DBD6AE7847581B7A043F51EFB44BF7933AA4123C261734AEAB024F9BC28B32F756B271E69C423BE7CB3983EE2B7A14FFA8CEE1AB250CFD6F8A2EC478E412B55FDB5B2A7D87A74FA10BF288ADB676332EC5CC623496AD1DCF3B17AD1F89C919CE7DCFE715B7549E8096F884B43FB8D65CAFB6BFAABABB45A79575BA2AD6B493BA6C51437B2E3B7365672E4CB6CBCE5C2CC479ECCC296B7002BF3D7B40617A6366D99EE07AE0B82150E7215F54D703EE617C2F4C5B8E9AE96B2FB4B6767CBCF5A98FC1B4E5E1AD0F5A5B3B4EDEFAD57061DB73F1D80F35A62D1FAFDDABD0EC2D79F8EB8E74B9151F4F7DEE5FC2B4E5E1AB0F5A5B3B4E9BE6F2B2C4722B2E3BE68270BE051F0F9F41AE4AE792309EA4AD1D0F1F5D512EB5E1E3E561A5E3EE5B88C3EF9CF8B9D49687A73E686DED38F5A8FAF39D63DC836BCDA54B7D10DB5BF24438078D6554BAE7554DF1C212F72EB5A147F85B93C9BE809C76B793D55FE34B68B1EDE3211FAF221FF4A63EE28D602AA53E6330F7C27386610F11F769F57D72E7EDF3FACFE19B8BCB271BDC7AE2392F720519DFCBAABD417CF9ACC8F46B8E97BECCD1F7323F975BC53BCD629FF5F95671CF2ED990DA5AC63ABF64ABE99A6F13EF1EDC658CCBAD62BC95675B3BE6EFB976AAAEE177985866EE7B8E7D86FBFAE78A0B185CE6AF797C2A3764F32DB83CBE0BB0C6AE99ECA576A50265490B4B3C478EC599EA8EFD38E7C9B19431EBD8A7AF2D9F7DCE7F9F38DFBDCD7CABB34A5546B8DC96FA06FAD593579DB3EC7B27E2BF5D52BCD3B18F32ADBCCBC35F1DDF7925C97F75C7E6BA727C91D0FAB7F37DC7F177F3F6E0D77103A6CA18A875A5F2CFA7CDFAB1EF2C995BE47CD7C5562C8B699DF4EBD45B8F2CB51DA1C2A9B1729CC9F145E3BA06B0B47DBD595B5F25AA35552DE26B1BF82B19B0750BBC48DADEBBB36A4B167CFA6DCE77066CD97AB468F5BEC375F5B5D2679D86372549B42738E4A9CF7C86A2735D35FE58427537BEF76293FA94A5DF50BB9E48E904AA86D4EF75ADC9B5C5A22CB5295605B776A465B8F06863BDE1428987566FBAAF72DFFE8AD65A9B5D2B99293F6421AF69A4793D63F8DEC5713D8F588CDDD71CEBFFAE19F97B902935776AF76A0733A8F5AFB2EC382DE0DE17C78AFA58D3D3B6E419D8D25B68A5EEA4F83E53C9B3B4DA7C7A2B5E8FAB4CA4F677B03863F83A74588A3628F727B99DBAB2D7DD0EBF2D95786BAAC42BF56CE1B35FEAD9C2107736E277B0CEE38A349768C4B527CED11C0335D54A7DE53F165C3F9C237953FF7909D65C7D790931FF3E788E7C7AE51CE549EDE1EB9343FE63B2F7C1398217CD3AF5C76FEB8113FDD18304682F5AFFA95ADD54B7BDB5E037B290DE39F257DFAA73C843B41A6A1E9F8E196C5922FF1ED3CC296E54EE3DA59EAB6F10DDD1CD54D75FAA79B28FC8B59F922DC1C5CC189D253B8F821941FA0C0B0D4AD7D5178E293C2BE34A85E7565F8A71A61FC9FA72691D45FB7D05FDEF62D860370B5BAC0E5EBAFAF1A684CA043CDA389509B47868B5CC907AB8A699EFAFE84FDC6EBADB6CC4E477D1EE5BD4EE5D86EA00BE68333EB2B5FC1CEAF4FADE1F19B57E34E3A0D096F69EB95EFBB8074AED99139BFF6FFA9E17993A7F8245D57E5B2C27E6FC0FBE962F4EDD1E9FB52C76C9B61B24DB362D214F6F9FC2D0D16AA2252CE1BA09DB3B87B60A1B573AE4EBB31C25AAD9A2F518D77BC8B61863B4E9AD843B225A4D33A61FAE6F967A2C7AD43EA231FFDAB5F0BC5A7EC5D2D6AE68FCA2F1711ADFE5CCDCF83EFC7CCE520E914B3B59E98ACE7DC5F862A13E7539DF7B3983B9B6339853CEB9CB964B1F45A763E67CCCBF9C4EC82F614F7F5E3E141DA56658C612AA37F0BD977B79D7A4D1DBB786D41ECBF81618CCC9176C7BAEFB57B4BC9AA863DE78B6B52EE7C6CAB931F9E7C68A0F64B35F8FA16FFD965ABEDE507F14B23D2337A4AE2B8E0617AFC7344729AEEFB15E9F515E241A3E0209B98C624BCE27BE603E39D265E4E96D46183A5ACDB884255C33627B2FD1F49AA2E97CEE5EBD867B69745CE4C25B6C7B9E785F9F4E53DF2FC5EEB6B81FDF0BCF28C637192FEF0BCFB7E0E6B13B4E5B5BFE2C90BEEF519F5F74C9FF8CDBF166DAFAD45CB36C736DE3E88ADF6ABEA9AF7D7585A93DC7BB0C98158E7BB5C1B5276E7BA8388941BEDC2A064A5779C1F7C08F3ED44EFAF697666421B32461958F31B9ADECA5D66507A0EC00941D80FCB336F9EC006047213B9B937207008B8B37CB23650760AD79AEB20320A39A51DF753CF4016D91B7E97B0E9F469D65EEF2CB4B9ECCF8CB6273C3D77FE761AFC3FA9AC723DB0EFB62765D6B663A18FD656F592C26CDA88BC52C1633A5C5749F6DF582C23D7CFD7BB3A26C333BD782E3458AF3EAAB07465B3BFE0C207E96ED2D39EE0450DF7C045B80E3E87C8BE2C5F9D8A49C3C3469DE57DA5C07B577B2F56A897C2B51942F7D03DFDD39F977B6763CFBE2670FDCC1609C6FC1C1C75DF34E2F1EDF529B6291306B43CE6B773894A9AD10E74B77F9EA40F5D2F63BE0E9FB26C7A0EFEBD4958CF8B7505CFBE189CB2E20CE5654EE81FAABEA43DD83FEC6A4B55D474949231E075ED5DF7EAA742D141F0FFCA870DDA069A277027FFB50FFD7AE37B5DFBD8C7B795F9A9A527A6E2C4932252F6C74386EF2B9682C564BE729D897F720C11A3FB58470D294C2A1E7F0533FA9E1A3C891CBBAAED42DC51710597DAD5486719CFB69514DB305C7E0B57C01DB7E5FFFFBA21ABFF76CCB70C6A22F8B737FC0FDD053A4FF807170F1CB4E954B53BB6BCBD64FB46BE7B0BEE38E7859FF858E19DF3BC7A84FAB6F0F68DADBC429C61BD6AF8C91528F904BA32974AAFEF03BEC3BF575CC2F1005698DF2AA89657544678AF2A6E72697341A2755C95C8AC3151E2EA857B6953F73DCC8EBF5033DAD9BEEC01E2F8D10DF031FFA43B07CB750B38E433B6D51F27A4BF99EE7E0635C5A67595AA68F02B7C6CE91FDA342E7BA6EFCB1F8E60BDD7BE7DFAD32E1F4BB6123ACDF5827B9344EFF735CD3F65BDC510C5F1F946B602B3649B2DD496F5B62DB0F596BC015FD01F0F75DA5CE6BBD7DF8CD7255DA5C0B8EB8C48E87174139DFE887B09C6F5C42BB0D3B65AF4C6EB1A7B65A78A471DE68A143E3BA3AF0B4696AD3E3D44EACA3D23E642668F8BE15CD25554FA5D44AF174507A3977D72FDBF2A2B7A2074CFB54AFEB3F2F7ABEDFBEFA54FF2D7D6DA70BD618FA82168FABCCBB50F7AD24C7F4B7E55AF88E3FFABE2E3FDC6EBDC48BB5D5EED93F2B7587A84FD43D6C5DF216256F213F6F418D18B782DC7A29BE4BCBB7E1B922A95E0B0E650C7F850A89EB2AC1D1753F4996C63B917DFE6DE84BB863C5B68FE3F5C9F467B7A25FE59D334F71969CFFBCB8F41A88F47B94B2B34F4A5ABE592DC03726EA8F60CDA8BA638C9F6CFE3A062A9C2F6C6BC789F4B059FD9815B8DC8A979FE7A021DB93ADF6AA644CDBF888FB2B3404FDB81FFA91BCA87FD78FCB30F2B1D4660DB71EB823CC25A727DBBF3FAE7FB7078D83C7B7D48663B59CC39D67B8DB04CD5FF3ACE1CFF03B7D46E31DFCDDB682CD2D386E987BECB40738F73D07B2F7709FDD1E4ED7B7E79C96B1CDB588850E6B5970AD795063A5D0F42D8FFCDD00821DC45A6FC1CEE2BC0B4C5B1E1EBAF86B73DF73CB24C6279F6FC183EE491D8BDC805785C737D786C36F5471EDB5E504FAF02B8E7D1C9519BAA8FBBF05AFE32D7AC5DA5BF2DCB6A23C23A5B9CE909ED5521B9EB37BB74D1606237373DFC741868B55ED2DF9671AB7BF38DF261E42EC6E32A6353F6A571D896D9F06B91FEFED3D719DB77AD7F31F30DC5F6E1513258ED3D8F61C27EEBE35BFDB81753A43CAB7AD5D5CA4382EE37BE0B96DFA5BFDF33F2A7DF394DA79FA0238BEA2F88D6DCF11299F8207DF525E8E91A7DFF223C2CDFE722B1E8FF114BC019CBD307DCDE1EF5F415CA174BA5E01B86869A9550C94F8F8D8D69213ADAB46B2B7E4AA08D8D56BC0B50AC0DC86677FB1B583A740171BD5DB5B72DC777F0DF90DF5C26CDB62B9826EBE05CF3D47B7C08753640676BE058F2CEAEC50BB62F115B24BEDE8913E058FE11CA85D38E566ED2D396C8FE2CB6DE3E5E0D6CE521B8E55A3EE03B941BF1061FA9AEB4D109B1FF6957535282DDBDFCFC4AF87A596B1D0627C1D7BCBD86871D6DAA50FAEBC94DA89B8B0F077FA654C59C5BD4C836DCF914F56F6E233B2AA63FA2D1F22F5A6D059A56E2653A3C77ABCB8D61C9EC53954A9EBEF9F5BF2F3E6AFB9DE9CDAC11EF2723DD8F03B0E8FE1BEF152705E82E96B0ECF00EF4DC7D91F7B52E94ACCFB4ADD8E785053D23B257BCB5D7EB676BC5587EE7871ADE951BF82BD2777BCB6763CFC55E79E6C5C6CBFE1A9A6E9F6ADDB3B89EC7BDEB6765CAB06C3B1E9975C687CB9876BCD75C7F3AEFEB7C2F453F5B3C58299BEA647A56ADEBF55ED698B5BB0503A3B786BCDBF62DAF29C7A6BEF396E7FBECC49F3F73C51A6F2816FE0CEF42B0B2EF3D73CFC7A073501763EF5BFE358B72ADBA35F145E5A9FFDAFF8B215C7F0FBF6850E4CAE62DA82EB96E1F740C31675F5BFE390669DEBDA571FAC5181E95B7A442A1F33AC6A56EDCE50DE25A62D47DDB1BA8BFB7565CF524CBFE48956BA980DC3B5F9163C95043A22D1EBCB5EE964FE9E9B6FCFAAF6366F3CE7866DB8BC6EEC8E80F96B8EACCD356458B0B985B9EF79F249FA55B6BB51AEC096459A6FC5B1F3AC3306BBC92EE3F2CEF3522B9E7CD21E388195BFF9161C6BF7BE52672C9FC2572A9AFCADFE56ED892DAFDEA5563CA73E6EA1C242CD53E757FF52E95AA86BCBCAC1B6E7D1DA17D5724CD8FF8643F7B5DEFD69D5BE78815927B6761CB37C07BF3D065B8FC95BCFB7E0D88DD2AF44DDC0D95EADD9744E5FC9FDB3265E7E0F480E9C381DDE338777AB74D0E7E65D14DB08CC5FF3549D61B5A8E95BAEF368CA8AE8ECAC4D0B8DBFE5D238FD57371FD53F593E01BDD4866F9DF767E735D0DE5BB35398B6B1D77E17DDDD80FCF77365949AC09D4E9CB9739DAF987BA0C74D14843FDBE0DA4FDA9184EC95637AE4594BCA5E7CAB65F61DACDA0BF02631EF77D95A72A2B5BD6635FD92C397D37EF70798AB3BF077DE3FACF823F0663FC17CDA7C3BB77E78F8DA450FDA6FC0F379B925A7D6EBC711D87D005CEB383C768B95F13DF078A0DF1EA86ACBD8EAB1F788D800DB9E63DFF21C78E47207C05C0B8E4A887ECC8EAB86986B112B067C03DA680F7B30571097BEAAFFBC40FA1E2E7D718CE806FCFE5DA56B6D1E5B309BBEE6585D3BF8FB6BA828C0D5CE2EB5E188F586B768B5B5BACB31DF7C1B7A847F8066F9FC90BDB659AEB9EF39644ED998CF4D267B59DEC65F726972972AEDF9161C3B8AAF1FEA1BB02F662DB5E1B0274A7FB9BFEAB5D48A1EE5AFB0E26E207EB8ACFA157DDA02BF026FB2D3BA4BD87DFAE2BACDA78D8F5E835E56D4DF234FBD625AF39DC73BAA7F730DEF99AB7775EF20A37361D9C1C1B4E5D7F44FC1B76C5F0676BD6DD1DC9AEB94F13F2B7DBB146E45CEB528B79A76B339FF5EEDB01E3DFD7DA758A4A95F347645E3BE7EB1B471EBD9A7377EAD545E28C6CD5879A178AC4B706770A65F72D5ACE9CA59A5677456C4E68BCFB7E138BDBDAFBF56159F5F1B5F6F7AC7F3D2096E4CEB626DB1BA56D76449B85B1C875382A5C56371D77638CA1456D6D457B1B15473576C2C254257D9F797EFADD885939A3F9ADBFA0EEAEB660EF49DD417B06ACEABE1CDCAA96D840FE638EFFA70E0725D233E28306B29B45F8EDCF714918F0E73ED87ABB64CEA5DE7BAE2C8C53B9F6FC191058DFD2A40B10DFD152FED75223FD472EC03FF4B477E38E86C445CDD2ADFABCDD7626F4513B6F51007D5B486CE1471A6D681AE7863683F7A4CAEEBCC15814BA58C4F9FF49AE41FD5397CB584B8FF0DCF197BFBAE3FF77EBE7C9D6F920D97BA196CFB38C8F57D003BA0EB8B7EAE0F9E6A8F5DD5EE2C2FD775F4BFE339E5A46F58C4DDD762FA9AEB0C0CA63ABBFB8A23D737CCDADA6E3A9BFB9E2B0BA9E442DD238CD3784B6D62C85547DF4DC286ED38EE853887B309AACEF40EBD32975B71CCB8BEC5A9CBC72FCFB5E96B4E54F83B4097DAC443887D0703D39AC78751371A7CA876A8F99EFB9E17D999E3CC63DAC6478C9304B75E4ADCDAE561D56F7455C7BED2A7FBDB771E53C7A84BD862C4A361F45DD7C112358CC78C6DCF7BFBA6BC37BF31787811E4648573F05E8A6F108EACF806F124E2A452270EDF01BAE56CFCF03BAEFB406C37240DBFE2BADDB57B3142E775DABB22ED6F5961DB73205767D14290E3DA73211F6730FDF0637BE1A808BE7AA0A3CF809968EB6A5FECAD24217D72F85257F57FF7F0F523D052EAB49EEB3CB9F552A2A14EF3A95AC02F6087E5C44166543122205FCAAE526FA683ABDFB4B5E4BA1559DFE0ED82903B0ACB357E7C569DC2AEA8A2F718FC347D3372FB12E8EB26C3BC9CDD77EBA5E8BCA97CCAD17371751BA73E93A5214A9EA6E4694A9EA6E4694A9E065313A4F6906FA0DDDD835DC1EE92BBF654FC9139DE996BE4A4F82C6E68E39C49A54514BA8A96E9D39DE08CE343E55FDB966F5DA14CAFBAA3D3BF5F0B876CDCA2F8B4C5A70D415D7CDA78884B5D921C2FF031F4A75FC2CBCB237441AED1C7F50F5DF1B9AE327F34F49EE35CEFA9EE3AC9D747967EB646F669FAB96C810DA3AD1D07D25D737214CFC9A53631E335FC6EBA4B1F655F2F57CF5E4E4454BC783AC4D898DC3D12DF8A277E089C3E1BD414B5B7D74F6BA7527BDF6E68E3EC33D32272D7772EF4316728DD7B2B59CC35659065E661E5471DF97A72EBAFBB7D5CE957ACDAD5D4EA34FD73ADFB317767B8F6C3E1F1E0F8CFCFD3D656DCC3D7DAAF9FCE7A570D8FB13B2E7D71D4289D575FBDC7806BBDC58827AF48B1EC018523CB237A94B907E43A8A839AFA7B7875E8BF40CBA8D869D9CF307F5F62E2396BA4BFE9C7445ACB6B0D20E1D67C77C43163634A54AEABC31D03364676EFB1C4C9254E2E7172BE71B2CCD39BAEA328B1709C58B89B5BFF1878AE8F124596283204758922E321CE238AD4D92B579DB5DCAAC4BAF2635DFD76F1EE41DE5247B2633C31E254779AAE723BA680F17397DAACF17CAEECF3CBFA6E1C75D7BBC281F53C975B71DDBDE48E72A955D1952D9F5E3CC499A9B5648724867E74A1E62AB15DDF189D68FEBA68C3D8DAF0A0FEF2CC82A6FD829EFA2F4053E5ABBE564FEB9F2EE1307DCB7363FE0970FEB3456686DFF1D8A9AB4AE78F96F337D32F39EEFED9C12A559AE7A01ABE90B2ECB9DB5B72BD7BA0F38B174D1CF60EB28B6FEADF3C03A43BC0F0BDFEAA95AAF6B51795F5EF6B4ADBCB097474E839F1AA46AD6CC207883EC7EFDA1C811DFA0473B3AC935CFB893DA7D39C9B7A01E10E34A99A07FD76ACFF5CE2FBA71FF97FD61272085FEE2D63987EC92551AF6A4950D470BC5D6A438FB05B53CB73FA0666EF0AFCB16BE8A9CBD64C572BCE9BA1A6C891E7BC8078F4DCBA3B3AFC8EC3C23DAE39B26CD9DA2F38F8A0BDE65BF81EB7F337D7A24456432DAAB29FA63D5D7D7AE36395BECE028B3346544687C5750D60296356874F5F5B8BB6D247A3CFEB5570D2786FDA475D8E2DE6BE5FA7C61BB73BACF4EB5EA78D677B6BE9633AE6FE17D3DFEE47BF6F35855E2947CD4AB9187DD7CDF9A74ABDF175DA9BE34EC79975A1DE8552F2AE2B9AFABDA879D5D2F3A589D96E9B5DF7EFD0567DF5C3430FEA7DE6FF023B78017B896D3437EE4147A73BB8E555F5A2A4E8337CAFFAFEB9FA73FDDF7F40CB03E849E1D254D5C83FC06FBED5942FC06FFA1BF8E07BE0D325F47C057AA7D334AAED2788516EEAAF7FACFFDBF7C6B8AF715FC25ABF05EF46453477F5CFCEA0BF1FEB2FDED77FFB1170FD54FDA5FEDB4FF57F3F8217A47E6FA33E444B87E5CFD5FF9860513EFEFBD95C9ED982DA6AEAD4188E60B57C02D951E3B18DF96F10C9AAD9FE06BDFEAFBACDFFB360ADFE5EFD5A7FFBDDB2FEC77A4CEDFD7D70C68FB3366A652E639AE20941D2CE866AB907AE5E80ECB76BA8F3189EC24A39AF6EABB602E2B86A23F0DB46DA9F43BFDD5CFF0B60BB873EDBE8437DF701E8EC11DCF0B5B1FD715D8117700BF2DE560EE95D941780F62370467DF953F5D75ABEB9514BC03967D57CD7EFB482EEB09193F6ED4CD9EBD78E3FD6FA7543D2979FB26AD7BE6A3138959F6CAAFB1BE37E07B3CD8D86D61AF9E88F16CDDFEABF3FAFFEEF5AE2F098FEB56EF3AA1E97F61F550F7F6E3492996B2A2363AF5472D7004FE15FCB6B9E7316F56EBEAE27FE009A45F3BFDD3B785FB51566EA774F807E1B5BED27983F403EEF341AEE4390971B985FFDB6C3774118C7DAFD65A56F15B935CCB63E19F2DD69450CDF3556BDF0EB2073A56C7CB95DAA26EEA379DFFCFC0E2A56CE93E11A5664FA5A19FEF99DABDDC5CF308DA6C454E7FACC731C74DCB34D330A7D9FC270677FAA2F3B6F42A646D29660ACF59565E86ED48F2FBDFA6D3C7998DE80D47D8495D2D55F0F91BA5B4C2A848A0FA910C68F9B4D7734E61E4BFBDF3B1923BEB6A1CB31E6761913DEFAFC1C417353E44368E2463C12D7B85146C66EA83D73CFDF2D8F269DB6C1E3CA51CF9C54BA9AE825ECE0BEABDA3A50DF7599C2572C1A8752BE5371CA8C23159F8668FEA85415F247D891CDD34B9D7ADA39DB0629B6206FDD4FBDAFF357A83690BFAF1307E79A7286F966C36C6BF829B4BEAFBF9162F9A688D2EC6A294F6E0F1546BBFA9BAED67CEA1F52AD3C4EDCCA66CAC77D53E97AC95780787823536E19DCA1549B6745ED430CCF31E534429D69D7A72FDA3DCB53D8EFCB6D24BA0661786A2327FC65FFB2ECFF85A353ABE051750A376E9C2DAC01EE95A8F7EEF4D875D66078A74E7C54435DDED29FF398A6550F9CD8CC3B4BD4D21D3B423759FF7C2376BFDB25F923F8255C3946F4EEE329B946DE5C636CBDD1458F796B0C735C9E5257B8640A646B8952CF9DCB6A1EC6C6F9AE66D73B9BF857B319518EABD93E92B8FE78C91BC6C55DBCACF87A797A5B68CEDAD9EF96517E1DBD842B474D8D1D0F5EBFFC2549754DD12FDCFA65F8167DDEDA65381629BA651E558E9A05371A5975C2FDDD33933DCD69FFA9E8487A1D69AA80B78D4FB5D177EE488F984347174B8F52E2CC51B3FA8C3FD66A0FC156EA8F65F329CF5D4D1F895C9F9E96AC9BD7A88FF3F07763FAE83499C5B8F90A1ACCA5EA5A66D5753991355FB3817B7F377EFD86CBDBBA296B2D4BCD67A9F98CE1DD8EABAB4CEBE379A56FBB95EDD5BA8C249637EB8B29472F1633D6541633045BC92AAC21AB10EF2EBD038888F43BE812F00C65BDB59A7A45146F47B2B7131EF7FDEFB0F2BF55FF47447F689B7E1905BA3CE2E0BC6F91F0F104F2F77B53DD3CC4E313AEC10F96E4F74AF3734B5E0DE3EBEAACD55923DBED9B5812BC5E7764B41530C5A7293E8DDB28C6EBBCEFD5986E6ECF4F9A9746F86B7563989FB4634AE1F7ADC1CF93E4D7ADCB8F93B76F85DF51A3F226ED18527946A5862226E6C735DA2FE025E7843A7CEF976F1D9970A45A4B252FBB9D7A9C12D9AC3BB23969F493D25B217A2D7EC4B28E2C827E077CBA07371E499C3BAF1E01BFCEAACF1344F478E823B865AB293D7AC3FB1EBC915BA80F243D6A2B71925DABEAB9FE05BEBC14E357F5B1A977D125E21AF32C179F6F8EB7B9E05FF263A677C1C83C517B021CBFA9727E9744CF83FA8DF66CA47AEFAFABF32667DF9DF5783D834C669DC2B29D3E829FA81598B7DFD38D438A076446B4165FA8E4BBCC917EB796E2E7B9FE519D3F585829B620863E6BBFCC4F8399228AD83A0B1FD5C8D652E5E6CED836C0AE6FB86F836FBDB3B4D9B0318A27F5DFD4BCF9DA03CAB7855F55DD7D8DD34A3495B7DFCFBECA9B72A7A6EC18951DA3B26394F38E91D2CF27F0DBB387B18C6B61A63998381ABBCDBEBD805D0C7BADD13433C4C73795559388ABCB58C6ACD9A0E3698EB83B9EC7AE4AA2E47B9ED85BDEE777378DE27A7EA85B7EE778B38EE2788EB83B3B48734F3EA5059484A8E593F2BC6E81E24721BEA2E2953C542DBF0E9B08F81622E23B21E814CF6422EB74A0FAF39DB8C844EB3999D854BC71D0D83CA5395ED5C82E0CF1659C08E3B726F3790139ED6E37A8BF56E791C9DCB39D1BD3782DAD655C5349CF6D648F21DEB981DEBF8F4EDCEF6127A47BB96B29169739BA1318C97BC82A74F75AC75FEB73D1FA94A3B25EC7998B88E5E39E8F28A56337C765D251CFC536D2714FA308E988F55ED235FCCEEFA420D539DFFBFAE78A772951E8B7D76D48E2BD3EAD5FE48891C58E71FB787E6797B1A34879CBF81ACF30E77B2A764D3BA6F9EE0596D314A5EEA1D40D7067C064DF49EEB72315EBE649DFDD1B0A7CA97CBDBCEE27F41D953C5F701EDF5A7CC3947715BAE229F715CABFAF50C5DE4730426D513B7D153F0FA02D6A8CFB12639C9DE8D72EB75ECC5EB825C08E23E5A90A1B9E1C357D89E2B0D57A32A2264967DF5B1C2D86543188CBC969C97ABBFD5267A4AFABAF953E7932BD8D252F3D8E1B9784F372788445D7AF4FD7CBBAD5932296E0F6DF4FA0CA44FD5ED71C5C1B746FCA8A93985A3BAFCC8BCB482468E6B565584AA6A0D8AD9249E1461376577F2C64BFD6DF3E4F88E5A0D1855A7EAE60F6D4DE895E4327C03165E7E36924373CAEEB8EAA8EE9238C4F599867B087A974A8DE45FA3E5B8723BBA208CB79D9BE8D8F3C73FA3574EB4BBA4F536E6BE1AE55ECCEC2A4B1EFA5F64A42ED55A92D2AB54534F5319A0BEA2DE23E3E595E7C87F318109D4276E8BB58946F9AD9D3F82E21AEDE0BE7EC49ADBBF40905A9085F346B432ABEA3877956B6E097E64FD5EAA6BAEDC9AF1CEC4F6ADB750E3171BBEEE7C7A06307535E218EA5C1F0791EA3549E7E7BF0D9A472D48C50662DCC729C85599F39C7B598F1C988785D91E6180BD38CB164FDE8B27EF47A737A4630A59DA197A2B8FA79E8DBE7AC89872391A173E731E5A85D8BEEF2DF9D739182A247F3D3A35D247F005FB47173CE1A756E4C32742B065D8E5A56DF367E0F18DA3AE834BAA28F445540178F3927AB83AFD5C9DBDEC4D5F34B59E69C75FDD2B864E87B2CC21C757ED8D88AF695A77D8B9FCDA37FC77BA639EBDCF15864E8D9255439EAD6A2C1FCF836968396276AFED6EA4BAE55A7BA9CF118DE6D2B5BBFFA8F4BE2E99A798479EADD72D686464ACA599BE90CBAAE152E4932E3E0E0534C9B301ED55ACE582E8F4B824DC023CCD12694F7AF8B3DA07CAF40ED4A8CEF0F9051E5ADCFE99F3799CB29CA54EF3596330CE50C43DC3B34FDADDD63184FF71EC91A7D8EFE18E5FB1F7368D7E28B507961FC161887B0C46BE9E2353F3E6D334712D7E60C3DB1B5E43B97C725C3B66011AEC59E94D8B6C4B6EEFC91781FDE35DC7EA0E3211995652AC2D6277C547F4BB1F67CA42DF3354635B2F12D98D33DD71C46D1CDCF3AC6D397327DF7973E5D962697D3CF82F5D1C8C8809934C76F30EADBA42FE1E174860C1E4E578D545C5266778C8CDE7EC5C329819FF31A5C8624967C76C9674BCA672F45B86BC96763C7283FE7B09D7C7658E625463E1B83504E9EB6E4B34B3E3B3C9E1C7B7D69E2487D47733F03DEC790C33B8DFE9AA5F36FF3B1CE66CCB1ACAD9D7AB19EC57A16EB59ACA71CEB2933A31CDFEEE2A450DD767D0F63FCBDD1385389B39FB7A241F3B2FEF3AB304CA617CAE4CDE31BA0F6116CF43CCF42733F293D39D95E9ACB4824664AF2F7E824EDA397AA8765FE28FB3B7E6B7C8E2FF837017E8E60C5D52EE2D9033FF3C0FCB8DA356F074A411DD38EE4F2A20E5667A43BBF5CF4967A8BF31D58C1F74D5E44D9BC7D537127E5CE79C5A50BE85521B90784AFEADE4F9A6F4CDA378F11BC020DA4AB5EA48F41DFA767C274027FFB50FFD7CABADAA75D1E5B1A3FC6750C4B12966604C7D0AFC2DEE2780A7EEB7B90293D3E8AF988F5F2A3CF689EC34FF13313672C2FC13A1C40FF73AF81B7A8A7E7298F2112F902F641599D8B6AFC1E60BA1D969091FD01F79C4E47F20F18679AF12CAD9225B96A918E51DF417FDFA3EA309F352E05BFF2C05BD4ED1DB16B459ECE5EABBE2FA142E93B649BFBABF717F0F9F45A7D55FF4FF14F7BA6266F75B8CF303DFB1DA3028B6E3429D0AB1702954D3B6E64E6FA01CD491351DC2F9EA997B903D08EEA1074F92DF4286B1431E2F2E760D12E11739B57AC8E1B57CA48DE1DE11A32C1264EA43BE3ED8F4DC609BEB6AA588F2475965D52CE3F7455D148180E450EA7BA73B60F326CC0BAF53CF54BE83F67F2127A1C9CE5A44D396913B716C45E85D6CF6AC8D5FDF871C4BB01DE07519E36A1D454E235AB9B0CEC811F0A0D35AF6C4872F056F3D455A93513850C4AD748B45EEA4F9978A9E138A957A869B741AD898BDE4ADCD7E87795F44A219791C45AC9BE9872F432F2AD5EEC6644DF2E92EB38E6A242B5C3F2CF4ADD7D16A2B94A745DA2EBD4D135053AFC6A9078CA7758699DA7A5C68D21968D764793A375CEB1427F6897731C01ADFF479357F0C19443AE21B79371A94EBF49DA1D0E8FA8553C3DBF8EA94E03D3662B62603E01991E635CAE8CA5A1FCA8A6710B6395E10F4EF170C743D4B80F1BBD97F20EC43E17CF41A7B6277DCCF590784EFE252227CDD8FBEB5BF2385ED4BFC3BC4A8CAB67A6C1C4718A921B31477EE7DF22E8734AEFF7DF99F1AA778AF7A0B7A810FF857D759DC31D2AF3F738C55C576AAD7F86DFE99AF577F0F731A258B77D3CAF578D6D172A267754F4AC6EBFD9435FED190AC9BADB8C3817CBA3D02FC9214DD44D27AB37953A29BB8333816FC1E253782A4B7B77747C96E0ED0DA555861FFF1CCE0B7EAB6EC09B9382EA1168E06BC3A94A391ECF2164732E6A8CB740F9EDE25A8EA9C70F6145DE81163C5BF0C362627A06F2B58319922163264479C4B0E3F995C1CF395479F2549E4EC420CC83D7FAB7EF7ADE830C0ECFE3CA83AF5A22CE01A7A27D2646769790E5C15B755BE4B7FAE77F54FA4E12B5FBF00546F355088F5FD47FDFF710CA4293C72C1F02869D188DF41C760DEF41E7EB5523C1979BA292914D6951E5A65BF43EF1AEA6292703FDB267054F01DD52F41C13D99B66B7F902EE83B980D99B566CC592BA23A0BF6B1049E08F92269D9B6957A88C08B05FBF73212AEF79089CBA6D3C1329527E0E3505E9EFA4D6F7648FA9C7D8F3D692ACF4627F5F51C2EC9891C9F01996B1E56111756EA6ED5796ECE1EF635FCA4DFEB5FE8F3B87AA74FF6711EBA5C5A26EDB3FABD48D448A26CDDEC7BFB14BE351750EB5CF6795BEE130242BFD13FBBC1F343BDA5F92DBFBFBC61391208112F67F9E8024FCD2F47F50E3D07B077BC3CD5C6E7B7F316BF572C4FFAABA80BBE8A891F36BF1834A9F9AF147C9BFBF7A3CD8176EEF7D91BF2FACD7630E1CD64873E5B3BE1555F9BECADEFFD4ECCCA68865D40B73DFAAF6DCC32DD8C8C386437E3778D39DAE6A6F2AA5A984E68F4E558F377083F055105AFE3A9B23D8D5D9196309495C7D0294DB5722FD6333FE2CB9CE971CC3EFDBBBDA53AD1D7DD3A93EF79522527C53E92CDBBE1EB1299289814165898635CC2A523913E179EB7B815FCFE4466249C930F20CAF9BE58FE314461D3DE9F5151625F36BD921879F55EDBDC39279ACE30209FB08AFA1DEED922827C26FAB547E4CBF477337CA8FA4D07F2F9A7CC76EB233996A3E55C66B0F3C91205D07751FEABCE653F84A45BDBFD5DFAA9DB454885AFF5B47339D5FFE4BA5AB9BAE0DF21F0B9B7E11681A11C6A2DFBD5AA0EF9F5277E9A796677D0EFF06CEDC7F9FCD80C758EBED8B27EACEBB8B46EB681A4A9E9F3531F27BC07960E55F1C0F51E982CFCD5B08A950A81A2C09BA489FB9523ABABBA3215D5678FCF6D7A3FA27694EF8B62BAC3F47AF01D93E30C3C3EFFB2DAFC92E42BA8115D0CF5BC958A126DEA7C061DE753C6E220149D5F32E48F3D8737E0992AA681FD47DEF4133DC5773F9D558964E235A7EBB85D313D17EE387AABD69E70AE44CAFD423F0D53EC16CA759B72F073EADB6AF6939D66992BE7FBB94634EC5277BAC14CB37FAF68049DB9156B7B47739A5C0750CB46DE7EFE3ECA3F7633609193D732CF00634C11EB2ED57A0B75FD57F5E24B2A427F09BB39A92AED9781C607B62ECF3BE69ACF66BA0E07B831055A430BCCDA8A59F52E6FE00FDF0F921AF68D2EFF12218A5D53F37D9C35428B4E66C29A7949767B5D4BABDF6C2A9B7954E9282E657583F37E001AB7B09BACA2C6DEF5E81E7D469CC3496AEEFB3BF06ADA95F1D971169B427898EEADF5CC3ABAA7BA0FDA889DD53ADBFB196EC5E474E2BFFEAB7FFACCE174F7E872289F976E3B4E656F2FD83D87148789B711E91595664DFC5CAF316232FE2F2DA21068D5BD5BDFD7E692A5C3AAFA96BDB94EDD4D1ABBDAA80E2066C0C3E75D7CC0954687D1DBCC33CBCCDD5EC6FACFB3DE0FEABC8795B94761452EC89094FB126C59AC8B226782995A2CD4E6A1C7A44FA5E502571C790C5FDD254B6AADCF2F03E4BD99ACD6744F15E2F08C396A3C6338D59D6CAF5BBAD359E3FA8F7B225FB589851C4BE0F398DA6CCEB5D03BF31C9D296EEBA44B6BE94A61B392C16CDDB2821D8727823A5DDBB3BA8A63512A6B841B6AE711D4D2C2D13822B47FDF28FEABC6AF7A5E3EB93F93DA92DC68C26F90ADB79E544760CDFEE00575A746A6F5153F2D9ADA7E391AA0753F2E457CD47F72E93CE0FDBCF44C5CA108F3358A6BB4D626665142565F7D26B9FB1C474F8D2201A468232D6557959D60F57DCB752B1D6BEBC811B8A2EEF3770F5E90DBDA3B9AFF4C9B3F6ED1ED911CB12F258D10916438E9108F54B8D3F2D9E4F96F30A661C9CF2AD974CEB5EAC68B1A271E6F5A452A71CDE55D795FD669E7891DB35F8F9F65B22E249BF92EDEEBE629D85686F0732BF49102F56D11A5E36BA71CE4B16C6E74DAE55FB1D5F66F0E93A3309E7CC0FC047BD07248F40C328FF9586A7F1BD737DE7D617B02BB9F8E566CCB13C723BF51C7DF16E54B176EFA61439F6E4702B3A24C6A2E10606432AFE3C837169697F0C1E96BE91AE7D71E97593C39CE678C3F3DF7CFA2E171D175FAFE5AECB4A5EA1E4154A5EA1E415B69A5718C77B6A8FEF0610DC55FD53795CFB8EF4276E306726F2B0EB6E638977FAC617558EFE81ECDA16B935412E12100747FF3E8690082D453D7CF1A38A1F55FCA8B55439B859D0C7C075FD26C37E551E4B7F6432BD973984797A32B47E1B4D2ED30F55AAECA6AC8A70BFB388F339A19FD9EF379D8B2EE5E3DE35E786F2E1F57CE4226537376C2F65CB7E6D6ABFBF78B138FD8C8938A564CEDAF79AFA350BED8D97D3BA0BD97EA8DB58DA1327BC3B663E88F2F433A5E6A464E7F2A464CC64F9B8727D8478B56874E7B7EE1B4DA165BFD53FFAE7FAFEB8B913BFDA0FB98810D348E054ABADEFA17FAD59A7F3DD5572A643FAB2FEF3AB506C52BD57E9DE7DC95AE7E9EFCBCA5AE3ACAB7AB55679D0FF05BDED2BD7972E52462AAD76D696ABEF596B7DA85797FCFB35DDC7133362714755A29612B594A84566D4C27922A5C42912E2946E564B0C5062801203941800934190A535F28C4BF42B46BB8739971D758CD1C6AAC059A2EBB797FE53F573F51FEC32893D73132F76F739B914CF5A282A4AE3DED7FF9370165BDF0D100B11B56E51329FC379EB0E672C7D62A6D89F4F9DBBB0DD125EF4441A7467F57F52D0A8DDBA8B4ABF05FFB4FEA99F24D1BD97DCBEF29912C71168189D1398C6DB315E87543EB35AD76AB407D5F0E6E5342F33EB5B547596E7A2F1F4358D37F56F9E8114ED00E1F7FAAB56A2DA9BA2956E1EEAF3D8F87378537D9EBFD3AC87BA2BF50EF45CFB366F9A97D7FFB39ED343E8792FE8865D3DDBAFEAD956F8D272A893FBE539D6EFDAA9D7CF6F20FBD7F76EA62B2AC5480E0183F2175CEFB2A0D2CB8F6B9A69B31D8795CE18DFC28ACCE5A5572D792A4763DA5BD1559B6D065CAEA78D1D452C3FDC074F8E3B85E5C610DEAABA3D9C6B516B4AFB524B3EA7F417420FC00F506F59ED7AA86C7B85E31BF14DA7664CB7408DDB2D69A127C0E13FC17D4C176824E39938014BFEA1FA01D9F6A89987DD83CDD75CD4F265931C3FCC26EE858C63AEBFA5B1FD37EBD8B4866F6FCABA0379D116F50A24BC7DE5F70E613976E015ED00E585C71C2F51C0DB273B259C656A57DD7464CB2DF43C9D37D659718E46726472673ADA254B1F266DAA07B366A3D4824F60A6BA538243EE14FDE7C7379711D87B2A3A2F779D679B63997C59BBB61B57B399B4DDB045B8AE1BF7E7AB27D2E839DB8BB778FCA69E72D5735819095DCD632D2259C74DE7572257D6AEE1EC1AED29F05CBDDA4AADDBFA3DFB6A89611F4BFAE1CF756F3F30693D3E2D9D8F56C3C809ED4AEE28CAD674D2F9B1761DD7ED7515FF0DCF2B7FE4C33ED6A1DD647A27B135597F6625F263ED9A6C5CB35BF4992BC7FCF19B7A2ABA6D3DBA6D3ABF12B9B2760D37BC4BB1E837377EF9A39FF65374DB7A74DB787625F22477CD66DAA5B671A87FAF71D175A11C9C1F0F45CF451FE6A30FC3E75B2297B6A8214B7D893FEF68F561CE3A30977A0A097A502A6FB6A8FD86FE21ED6CE6AA678A6F994AAFA6D4263EB4F3D3BD1C3E283FE772D7CC98B76F9E83E5BA2C51BA13B7E6B1BBF69287862CD1B7BB8448E4C816349AFB490E75DFDC7E13D1B60FFFC2745D39D5917FB4ED37CF327993BF065CBEADF9087EA2CE54BFB57EEBAAF1ECFDCD6B0A7B4B0E6D87E5953FF2611F7968367FB9705BBB2E378BA7D06AF89995C88FDC3599297EA7F1E7B6BB7312E6CF85F49887E62B3E5DB8F4C8E4CF76B521B625C58E89B9DF507D52F4A314FD182E4B6E5A00CFD12DEB4A1E2E6D45639AE3E0768553C4C05D5F2E5164BF553AEDC7AFBDE568373F39705BABD877BEE46A31799CC85D539938F1BA1993FA49FB76CB7EA3BA0ACF1F37D4F37D147D255F5FB9CCA8345EAC5163B59C38A8DADBB1D57DB9C32FCF8B0673E497DF28EC7D160D97A786C3CEB034DEAC59E3951D0877ADE75245E2D64B1E9AADEC34F849894C9EE4AEDD0EAAE92B3CEA5E088DE208B8B4AFF4CBC7BF347F2AFC378D2CE8F36A4B7DA8F57CE7799B1EB6DF79FD87EF81E3268350DEFA8E0CDB772E1A3354BE5C75048E5EEA1B10C2254032BFD6AD598FE137A7B0FABE171DEA897FC845DF314C7B297A71AD7A713CD79239B36E0D78527DAAF4FB7A07F0C58B873C61D1857EF8CDFCF41FCD7C7F453FAE553FCECFBA641EAD5B53BEA9F48B9ABA22FCF2C1B3D7352C455BFAE05FE2A9EF886C7D16ADB956ADB93CF392F9B46ECDF97BA5DE13EF57FC156DE9837FCC47DF5198FA295A71AD5A713ADB927993BB2674DDA75EBB1E0C79FDA8EC5F174DE8A609D3EC65173D18AA074B4D62D16EA5EE30A5162B95863E9AABDC191DAAD9B0770E86F59987D62B35891412249343452B6EF9E6D2A20F69F4E1366F3595A70BB77DC7A9BF262C716ED17E58ED5762E0B45AAF44C4184E8C2D0126B3A7F7E7F59D8A5BBCE314C73B3FED67EF335FED87939BF055DEA723570BDA665A227F8A262CBE5FD17EC5F7CB51EB15DFCF6D2ED4C897DE182E3B23BEDCE4D08DE3FEF3D09365C7845AB26472AB68D1F2527BD19F6587659BBAB3ECB6846B4E8E98620D316FD1C312F4B0EC88771941D1DDF1B9B86EAD3E7ECDD0BE875E769430BCF3D5B7B63EF3D5B16547C965A625F2A768C2B2A354B45FD951CA51EB951D25B7B9283B4A94FA90221277E93F0F3D597694A8254B26B78A162D3B4A457F961DA56DEACEB2A314AE3939628A35C4BC450F4BD0C3B223DE65044577C7E7E276B5BA7E9543B52DF9054ABD6CE62B87869EA79487AE2E39073E6993C9B7A26DEDDAB6E4218A9E2DB9892DEBD8E2CF526AD892AF28FA3A2F7D5D72186BD3F1259B41AFFD4B1D988D4334BA751D7A535E3D534ADD278F1B6BD65CDD5DF84567CDF3C60F31FD8B1C455BA5D656F4AF78143D853D85503494892B7C67A18AF724571F0DE7511A07F2D744E3B877CA9972EA11C3A525CCB8D6F96AA8586BB44F27B5A6C2CCA9444E6C5763ADDF7F2A5AAAF85112B453F1A5E6B86EBA99D7DE6AEFA1B352EB023E1DE67273915F6FB9E8B898AB1CC349E93A8FEFFE226AEEE4AF0BA71C780EBCBF6C387A59FFAFFDCD497507DFDDD7FDE23462F83D69D2F50C5D0E0DC777374F16DFE77A74695AED21BD521A2B11B9F06CCB1AD8770ECD3AC957EF84E996A23F63EACF38AB7E99CAD675222577F2D77E76FBD0CE4EF138B923F696D361E3E9F79287562C5EA59B067591815CB894BB26B59F8C196734B77E9ACE9563FEF8F3CD5D96D3707E9222912BEBD37063BEB7ABB3DCCBE0CAB110ECD8DD72C95A6DAB7729B8CCAE4C8E6C49ABB9CF8D592FB86B01DF355FF416A5DEE25E9B73FD6F4D47D1F061FD9A496BA48BBA17B57ABA7E8E2A7526E553E553738CE971494BD9DB529C7B92E721CAD252BE32E1BE4E972949D75C523991BBEE522BEBECE177AF619DF5EBF43EC10CBF6DC6790A9C6DA3EAB9AF5D35995BDF739AC1B5177A6F0CC7CBF911E0DBE7A1DF6864C66D7DBBD04CABF3B0B32D9D2FF96BC0FB86775FC0FA287BA3E75AFDFB026C90E99E105CBBE12CBB6A463F1AF3FAC5AF370E4DE9C3F3D091E57B0709ADACB9690E1FDAA935AB9F34E4C2AFDC35EE61CD21C59DF31ABFE2C71758C7A6BD88EEB7E1BB10FDBEF0D1E5B015BD2634F36229729FFB3E0F4DE637C76E2B7089465ACD34377BD2C6BD560DD3FDDC3DDBD6B5B4AFCDA22B68F263F6D9725B215D8F6BD603BEA3CC7DD5E36ADF5ADEF46FE4C49FD2F2D51FAEBD87D5C9F2EAA1103E538D6CDA6B1E3A8D4ACADC34821B55F955B3F372209F5F92B5EC9386C65D535D72D5F0F60A108CAD8C1EB5BAE3F816B03C86FE4FAB77F5FFF6081DD952D237F3B9EED3286EF77B09D9E93CA9BFF854A97AC1D3194F5AEB2D3536B7FD579B6E5DE2016EAFD3CE035C3F3E3CC0F5CCCB0353669B8A2F737DF3F06A8E1A2DFFEC15D73E9CB3F74AC3333B1D4E6ED170878B1BDCA337E5CFC3B961EA95833B263A9CDC7A0A7E467B8770389F86FD717068488193372FAA7E36229C37C3FE387833A4C0C99BE37A0EF6D0BEDB810BE790A9570E3E99E870726BBA5B19CEAB699F1C9C9A5209E193C977B02118BE4982E11C05151F5E52D08DCD5D3E8EC6E46228E75CCF41DB39E6DAA30FA75C697073C8CF4BF7ED998B63D4DE3AF6563F1A4E7172269C13F65BA4315CB0F7E2C7017BBF9CA33F6A32599F88F830EC8F8323430AD4BCE99FE7F1E346BF07AAF1F7FBA4B6D5FE9AC1A5372A9BCCA121B074FC2C4D48EF9C5CA3B738531AAF2B9DCF3FADDA0CF879B323E5B7B6E6FBA35A69F314B834CD41750116F06BA576BC875F52E8217BFFD45ACA4E918B97BEBEA05B8FD4FCA2CFD4DE417F6A17EDB452BB8FE7907BD83DC4D6DDFB5D988C00BE37BF5C00BE7F3EAE1C01C23DFCEB63F336E947F03A6E9A3D5C7C869B820E3D27B194F9787C0CBF51D8EF1C7653DC7AA4E7DB9406E7DAFC043A40E51ED4172F9CAC807FDF1CEB769E1A1FFFDED47F5EC24F945C5F3E48BC4BFE33A47F7A3EDA28F2F1F2F7FA6767CE31817B9FF43C335189E571F8E439C3FAE7F6468614797D618AFDF7B0FEA9B9C9BB27EF4FD97D7F838E565C1E53EE752CA3587A559E82C7B6FEE9F96AA3988697D4B2EB422B2E8F65C8AE8E1554DB989C9FA71A770ECC38B8EDA04F35916B8FDC7CE4E4906B1603DF173557E83218616F0BF8F108DF3F15DFF014437849C12F1E9EF08EDBED463B9F7AA1A5FE786A83A976C7C238413D6EAE51BADE05E4B7C3B5D423D5AED6128D100EE1EF1AB2F306DF970F57F0BD53D69260AD89DDE3785F8FE5DA6817866D79BCADD6D21C82BE0D8FD4E6FBA3B68D530A9CBC5167B9F6415EE85C6F1C7CE9F71FA605FC6E04C2E804BF9EFD34841F2D7ECEF96915FFBEF9B8471DF7B4397F5396DBBF5AC7A7571F9EF9D0A1F56887F739F8F8B0C31E68BCD6619F617EEADCDD15182F75AEAD9F8F3AD71BCDF85CC7143E0E6A5FC97E0781BB2765EF93AF4A390D9FA699376AAE4D29F0F390369FD89EB956FBED5740F1A2FA032CD6E7DA3FD2FA57F7E0B2B25CFB0C392D8EA742C1A7EE6CBAAA83E9D3D634D5AD02A70E7EAF5FBF34A7EB3194C2B2653EE7EE30E7EAE622C071DBF0F5E17AAE72F9DCE41CEEAE5538E2974D0EF083518FE8ACE047B47CBAF4E623952EFD2F71C57C27875F2ED39435C2BDEBF4A7191CAED94F7F04CB77A53CA97CDF0E984A1DBEADED06173F54985B2A5C90FADC153177178CA6CB23ADCB750BBC724A417BBD12EA5687B48431ACFE27BD548E3D5ACC8B9F3432E943997EEEFDE79A4B1A6D79333C42D7BC557A69B4CBC0F09E0E0A3974A3493FDFF377A5E0671A7B7B89BC752241EA3A9F3E9EF673A399CF7CFA239A8FDFF0D8867DC896BA71041C4FF67C286F41026D59103C42D79B80D24BE37087309E2CBAD3DD82242EEF3AE3F1B9EDFBF24B61E85D4674721903C91A2495FA6EAD0E31F7BD5632A59932EBC3477F2D991F8ABBCBC224364F291D6A3ADF71C7D1C37EE8D6274B4587FBAC0ECC8E7E5B7D48E77D50535D83A7E1C2937974AEBDC8973EF7BD9B5DD5565453C9A23F86B578123E5C0A9352797B49F89BFBDE5ABFC54B27254D9F7977BB5DB23FC721373FFA239ABFF1118F0D7F07631AFF95464785455A7418D6A223A9EE595CF62FF3D095FE12E3722B26AFECE291F0C94AB86C14698E27CD661BDC3FD94A29B1366A34B675EE94F0B235C59DE695BF3E52F995E67B5A69E48B8E5ECE12E67F9FEF322EBF1B76D34859CBC3836AE9465B3EA9A3A1BF3629C471C50FA7BD4FB952CA19E1D0D35D4B5413721F354E26E5F97B0755E84DC36F2D7D68AA6E759C3131F948AFDFADDC7D19A6B829DB17A1CF0DD958EC147753A796FAE13DD1B1E5DB9FFAF62479F91E722C4AB77BC1534BE7DC7DDCB1E59402C7F624167B2F3C1EAFDFEDECA9A5F84D357F1B7A6C49A6C2B23D695EE29C2F665B9F92A57A7C5F7D6C490EA1BF3DE9B5BD8B80C5E9FA4A81BCDC02AD8C72515FA3846E31E7E0261FDC1959578A6BCDC116691BBF90922AEBBAE53A7E7F3ED1C8ABB49A7E5AB9F1AD61E6C4B08E8AE622B554521BDBDEBBD1DF8AF5DFBA94DA6E55E2AC7AA6C3B0D62A681C87FCA456FA3D4FD41243A95BC3E8AF55B7162975C16E3B7BCF11815123DA423486E71987844B3B5BCA255BF4111B2D9EB5476F45CAE9A53CCCAEC594FF10A4EBF621CA6AE25D4D4BEF98C68A3E4331AC3FFA7479271A2BC1212F35E727B5B4D16708FDF5469F454AF1D8D3449FB488B6117DFABE2B4F21E16BF12452449F9478D61F7D1629A796F230BB1653FE4390AEDB8728AB29DD6AD267BA545B79BE5208B6E23599B9C7B116E629AD7F55C4B629FEC8B6ED5D95D5402F73927D2F0ECCC50B2BAB8E73D5C5CFA9962CAAEDAD36D75EE44A5B77BA895FCEF0B4D62A6198D368F8F6F2A4AABF1BC7274F2E54D6264931764AA5DC954EB9074E432D9F395C4264E7C5122A5CEB5CA5CB5D3F8553CA5B47156952ED4C75F0F656DCEF3A6031E437EF61C8B6F8B643FB4ECA71A55E17BEACFFD7F57007DFDD577BA4CC5066FD7971AD4F7EDCAC028EBB6E3603DF67BEABC03E366E79B72170970F5F190899E722AD3C6F97F16A697E24DBD2CBDB7B0BCDB6D787B985DA6F778883F21A76495DF9E28F509E3F6CAFC468E360CA1A176AAA6BA95EC1F325041D2EB3214DFA9646412D73F3B4DCE7D47D06FDE6AB48155EAAF40C5FD47DDDD7FFDFF57604BDA93B85F119742A6A7E92651FC3BC8CD9DBF2481B9F668D215DEA67670F5FBC0639E8E70C3FD57FBB9979556EEE6BACACF1D0769F63D7B19967DBB5171F69C4716C1E23BE7D6AA9BC07ED7B5BC73E3B68730B71FD0EFE7D012BC854CF826B37E4025E5A6362F2910DBFB1CF498A5F6F7E52EDC3D950ECF2EA770E6BDC0AB37AE34AA1FC02B2678A19BADF62A5D7AF6F0A7B39C48AB594C3563E52651EF1920F31F7BD4CA9E87E1E2A03FD9E42F88CE1EDD66713978F6CB1F7AB59F17B63AE721117135746D82E85EEFDF0ED4B9BB949857DDA2BADD4AB367D9C87F0BDA678059677DC4AB538A9FBFF54A9FCE1E9E0F7FA777760A74FC1361F41CC760EE8DB2FD557AFEB116AAA6A3D75BF51E355EF8A7C3450FF7B83EE6AE0AB4CF18DFB785EFFF9A1FE56EF27697FA29B133357C67D8CDB0E75C151334BEF81E7A7F52CDC02BE0FD52920D5ADCFA0CFF615363597BF3733DFC9DB3BD0730AF1ABFAE7773545F5FF7A56CFE1F717B3D1A6E2ABFFD8556B1B7FFF5EA3BAE945191278AF79B86B787F5E23BCAA1ED55C532BE6BD81CBBFC0BFF68B7AC115C36123E54FABF3E6FBFEDABB6BFEADBCD5EF06442FE13B4A3C4379D3F1EC3968381DCDBE0159BA696246F5D52B407AFAA02FF979F61BF4F702B8A256C9F7E6FB2F3097AA8D3B8EF015302FDF6A7C3BD06AB7308AFD008189B2FA9DD6AFEFEBEFBFD5FFFEFF01B1DFE61B12350C00', 'hex'), '6.4.4');

-- Tables and views the branch screens read: voting and candidacy, quality standards, report filter parameters, required documents, employee groups, fingerprint machines,
-- housing, and the inventory's chart of accounts.
CREATE TABLE candidacytype (
    candidacytypecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (candidacytypecode)
);

CREATE TABLE candidacysetup (
    candidacysetupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    candidacytypecode integer NOT NULL DEFAULT 0,
    year integer NOT NULL DEFAULT 0,
    annualmonthly integer NOT NULL DEFAULT 0,
    frommonth integer,
    tomonth integer,
    fromdate timestamp,
    todate timestamp NOT NULL,
    PRIMARY KEY (candidacysetupcode)
);

CREATE TABLE votesetting (
    votesettingid integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    candidacysetupcode integer,
    year integer NOT NULL DEFAULT 0,
    month integer NOT NULL DEFAULT 0,
    fromdate timestamp NOT NULL,
    todate timestamp NOT NULL,
    PRIMARY KEY (votesettingid)
);

CREATE TABLE qualitystandard (
    qualitystandardcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (qualitystandardcode)
);

CREATE TABLE parameter (
    parametercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    categorytype integer NOT NULL DEFAULT 0,
    lookuptable text,
    PRIMARY KEY (parametercode)
);

-- The dashboard reads the document types as RequiredDocumentsTypes, the workflow model as RequiredDocumentsType.
CREATE VIEW requireddocumentstypes AS SELECT * FROM requireddocumentstype;

CREATE TABLE requireddocuments (
    employeecode integer NOT NULL DEFAULT 0,
    requireddocumenttypecode integer NOT NULL DEFAULT 0,
    documentstate integer
);

CREATE TABLE employeegroup (
    employeegroupcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (employeegroupcode)
);

CREATE TABLE employee_employeegroup (
    employeegroupcode integer NOT NULL,
    employeecode integer NOT NULL,
    PRIMARY KEY (employeegroupcode, employeecode)
);

CREATE TABLE machine (
    machinecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    createdby integer NOT NULL DEFAULT 0,
    creationdate timestamp NOT NULL,
    modifiedby integer,
    modificationdate timestamp,
    PRIMARY KEY (machinecode)
);

CREATE TABLE housingbuilding (
    buildingcode varchar(128) NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (buildingcode)
);

CREATE TABLE staffroomtype (
    roomtypecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (roomtypecode)
);

CREATE TABLE staffroom (
    roomnumber varchar(128) NOT NULL,
    buildingcode varchar(128) NOT NULL,
    roomtypecode integer,
    capacity integer NOT NULL DEFAULT 0,
    PRIMARY KEY (roomnumber)
);

CREATE TABLE housingtype (
    housingtypecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (housingtypecode)
);

CREATE TABLE housingtransaction (
    serial integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer NOT NULL DEFAULT 0,
    roomnumber varchar(128) NOT NULL,
    housingtypecode integer,
    position text,
    housingdate timestamp,
    PRIMARY KEY (serial)
);

CREATE TABLE chartofaccount (
    intaccountcode integer NOT NULL,
    intmyfather integer,
    level integer NOT NULL DEFAULT 0,
    name text,
    arabic_name text,
    PRIMARY KEY (intaccountcode)
);

-- First data a new installation needs to log in: the main location, the administrators' group and one
-- administrator (user "admin"; the password is stored as EncryptionManager.Encrypt stores it), the languages, the
-- configuration parameters the start and the log-in read, and the modules as the licence leaves them: listed,
-- none licensed, no licence number.

INSERT INTO location (locationcode, name, arabic_name, ismainlocation) VALUES (1, 'Main', 'Main', true);

INSERT INTO securitygroup (securitygroupcode, name, arabic_name, iseditable, isdefault, showdaltatonews) VALUES (1, 'Administrators', 'Administrators', false, true, false);
SELECT setval(pg_get_serial_sequence('securitygroup', 'securitygroupcode'), 1);

INSERT INTO securityuser (securityusercode, username, password, isactive, isadmin, lang, skin, name, arabic_name, securitygroupcode, iseditable,
                          email, securitylevel, isfirstlogin, mobilelang, randompasswordstatus, alllocations)
VALUES (1, 'admin', 'Qo9MVgM9TLOfA8Kb95ILEg==', true, true, 'en', 'default', 'Administrator', 'Administrator', 1, false,
        '', 0, false, 'en', 0, true);
SELECT setval(pg_get_serial_sequence('securityuser', 'securityusercode'), 1);

INSERT INTO securityuserlocation (securityusercode, locationcode) VALUES (1, 1);

INSERT INTO systemlanguage (languagecode, name, symbol, direction, seconddirection) VALUES
    (1, 'English', 'en', 'ltr', 'rtl'),
    (2, 'Arabic', 'ar', 'rtl', 'ltr');

INSERT INTO appmodules (appmodulecode, name, arabic_name, islicensed, licensenumber) VALUES
    (1, 'WorkFlow', 'WorkFlow', false, NULL),
    (2, 'Attendance', 'Attendance', false, NULL),
    (3, 'Payroll', 'Payroll', false, NULL),
    (4, 'NotificationService', 'NotificationService', false, NULL),
    (5, 'SelfService', 'SelfService', false, NULL),
    (6, 'RECRUIT', 'RECRUIT', false, NULL),
    (7, 'Recruitment', 'Recruitment', false, NULL),
    (8, 'RecruitCv', 'RecruitCv', false, NULL),
    (9, 'RecruitmentClient', 'RecruitmentClient', false, NULL),
    (10, 'OnlineRec', 'OnlineRec', false, NULL),
    (11, 'AbpPortal', 'AbpPortal', false, NULL),
    (12, 'Appraisal', 'Appraisal', false, NULL);  -- the security users screen reads module 12's licence too

-- DefualtPassword is the password new users are given ("Welcome@1", encrypted); a user still on it is asked to
-- change it at log-in.
INSERT INTO configparameter (configkey, configvalue, name, arabic_name, configcategorycode, configtype, isvisible, orderno) VALUES
    ('ACMode', '0', 'Administrative communication mode', 'ACMode', 1, 1, true, 1),
    ('ACC_NumberOfDecimals', '2', 'Number of decimals', 'ACC_NumberOfDecimals', 1, 1, true, 2),
    ('AlternateReceiveEmail', '', 'Alternate receiving e-mail', 'AlternateReceiveEmail', 1, 1, true, 3),
    ('AzureWorked', 'false', 'Archive files on Azure', 'AzureWorked', 1, 2, true, 4),
    ('ClosingTransactionNumber', '0', 'Closing transaction number', 'ClosingTransactionNumber', 1, 1, true, 5),
    ('DefualtPassword', 'G44N/rGAI0m0DCyJlCafPA==', 'Default password', 'DefualtPassword', 1, 1, false, 6),
    ('FromAddress', '', 'Sender address', 'FromAddress', 1, 1, true, 7),
    ('MailHost', '127.0.0.1', 'Mail host', 'MailHost', 1, 1, true, 8),
    ('MailIsEnableSSL', 'false', 'Mail uses SSL', 'MailIsEnableSSL', 1, 2, true, 9),
    ('MailPassword', '', 'Mail password', 'MailPassword', 1, 1, true, 10),
    ('MailPort', '25', 'Mail port', 'MailPort', 1, 1, true, 11),
    ('MailSenderName', 'ERP', 'Mail sender name', 'MailSenderName', 1, 1, true, 12),
    ('MailUserName', '', 'Mail user name', 'MailUserName', 1, 1, true, 13),
    ('NewEncryptionManager', 'false', 'New encryption of applicant passwords', 'NewEncryptionManager', 1, 2, false, 14),
    ('ReadTimeAttandancePayRoll', 'false', 'Read time attendance from payroll', 'ReadTimeAttandancePayRoll', 1, 2, true, 15),
    ('RoundSalaryDetailsToInteger', 'false', 'Round salary details', 'RoundSalaryDetailsToInteger', 1, 2, true, 16),
    ('SecurityPasswordCharacters', 'false', 'Password needs letters', 'SecurityPasswordCharacters', 1, 2, true, 17),
    ('SecurityPasswordCount', '6', 'Password length', 'SecurityPasswordCount', 1, 1, true, 18),
    ('SecurityPasswordNumber', 'false', 'Password needs digits', 'SecurityPasswordNumber', 1, 2, true, 19),
    ('SecurityPasswordSymbols', 'false', 'Password needs symbols', 'SecurityPasswordSymbols', 1, 2, true, 20),
    ('SecurityUserDescription', '', 'User description', 'SecurityUserDescription', 1, 1, true, 21),
    ('ShowEmployeesSubContracts', 'false', 'Show sub-contract employees', 'ShowEmployeesSubContracts', 1, 2, true, 22),
    ('ShowTermsAndConditions', 'false', 'Show terms and conditions', 'ShowTermsAndConditions', 1, 2, true, 23),
    ('SyncYear', '2024', 'First year', 'SyncYear', 1, 1, true, 24),
    ('UpdateNumber', '', 'Update number', 'UpdateNumber', 1, 1, false, 25),
    ('VerificationLevelAtLogin', '0', 'Verification at log-in', 'VerificationLevelAtLogin', 1, 1, true, 26),
    ('WFActivateSmartRequest', 'false', 'Smart requests', 'WFActivateSmartRequest', 1, 2, true, 27),
    ('WFMonthOfEndYear', '12', 'Month of the end of the year', 'WFMonthOfEndYear', 1, 1, true, 28),
    ('WFStartPeriodTransaction', '1', 'First period of transactions', 'WFStartPeriodTransaction', 1, 1, true, 29),
    ('WFWorkedAzure', 'false', 'Workflow files on Azure', 'WFWorkedAzure', 1, 2, true, 30),
    ('WorkByPort465', 'false', 'Mail through port 465', 'WorkByPort465', 1, 2, true, 31),
    ('WorkedByRandomPassword', 'false', 'Random passwords', 'WorkedByRandomPassword', 1, 2, true, 32),
    ('PrivilegeDependonOrganizationStructure', 'false', 'Privileges follow the organization structure', 'PrivilegeDependonOrganizationStructure', 1, 2, true, 33),
    ('WfAddRequestToWorkWithEmployeeDelegation', 'false', 'Employee delegations go through a delegation request', 'WfAddRequestToWorkWithEmployeeDelegation', 1, 2, true, 34);
-- The parameters of the new hire and compensation final signature screens; keys other screens may seed too are kept.
INSERT INTO configparameter (configkey, configvalue, name, arabic_name, configcategorycode, configtype, isvisible, orderno) VALUES
    ('AddOrganizationStructureFrom', '1', 'Requests take their organization place from (1 department)', 'AddOrganizationStructureFrom', 1, 1, true, 35),
    ('IntegrateWFWithRecruitment', 'false', 'Workflow works with recruitment', 'IntegrateWFWithRecruitment', 1, 2, true, 36),
    ('WFDailyWorkingHours', '8', 'Daily working hours', 'WFDailyWorkingHours', 1, 1, true, 37),
    ('WFDeleteSignatureAndAddInRequestModified', 'false', 'A modified request gets its signatures again', 'WFDeleteSignatureAndAddInRequestModified', 1, 2, true, 38),
    ('WFGetNextEmployeeCodeFromEmployee', 'false', 'Next employee code from the employees', 'WFGetNextEmployeeCodeFromEmployee', 1, 2, true, 39),
    ('WFTrackAdministrativeStructureRequest', 'false', 'Track signers follow the requests organization place', 'WFTrackAdministrativeStructureRequest', 1, 2, true, 40),
    ('WFNewHireAdministrativeDataRequired', 'false', 'New hire: administrative data required', 'WFNewHireAdministrativeDataRequired', 1, 2, true, 41),
    ('WFNewHireArmyDataRequired', 'false', 'New hire: military data required', 'WFNewHireArmyDataRequired', 1, 2, true, 42),
    ('WFNewHireContractDataRequired', 'false', 'New hire: contract data required', 'WFNewHireContractDataRequired', 1, 2, true, 43),
    ('WFNewHireIDDataRequired', 'false', 'New hire: ID data required', 'WFNewHireIDDataRequired', 1, 2, true, 44),
    ('WFNewHireInsuranceDataRequired', 'false', 'New hire: insurance data required', 'WFNewHireInsuranceDataRequired', 1, 2, true, 45),
    ('WFNewHirePassportDataRequired', 'false', 'New hire: passport data required', 'WFNewHirePassportDataRequired', 1, 2, true, 46),
    ('WFNewHireWorkHeelDataRequired', 'false', 'New hire: work health data required', 'WFNewHireWorkHeelDataRequired', 1, 2, true, 47),
    ('WFNewHireDisplayDocumentsTab', 'true', 'New hire: documents tab', 'WFNewHireDisplayDocumentsTab', 1, 2, true, 48),
    ('WFNewHireDisplayIDDetailsTab', 'true', 'New hire: ID details tab', 'WFNewHireDisplayIDDetailsTab', 1, 2, true, 49),
    ('WFNewHireDisplayMilitaryInfoTab', 'true', 'New hire: military information tab', 'WFNewHireDisplayMilitaryInfoTab', 1, 2, true, 50),
    ('WFNewHireDisplayPassportDetailsTab', 'true', 'New hire: passport details tab', 'WFNewHireDisplayPassportDetailsTab', 1, 2, true, 51),
    ('WFNewHireDisplayWorkHeelInfoTab', 'true', 'New hire: work health tab', 'WFNewHireDisplayWorkHeelInfoTab', 1, 2, true, 52),
    ('WF_NewHireDisplayInsuranceInfo', 'true', 'New hire: insurance information', 'WF_NewHireDisplayInsuranceInfo', 1, 2, true, 53),
    ('WfNewHireCanViewLocalAmount', 'true', 'New hire: local amounts shown', 'WfNewHireCanViewLocalAmount', 1, 2, true, 54),
    ('WFNewHirePrintReportForm', '1', 'New hire: print form', 'WFNewHirePrintReportForm', 1, 1, true, 55)
ON CONFLICT (configkey) DO NOTHING;
-- Keys the code reads; the first commit gives no values: neutral defaults.
INSERT INTO configparameter (configkey, configvalue, name, arabic_name, configcategorycode, configtype, isvisible, orderno) VALUES
    ('ACDefaultPenaltyDepartment', '', 'Default penalty department', 'ACDefaultPenaltyDepartment', 1, 1, true, 56),
    ('ACPendingOnOneAuthority', 'false', 'Pending transactions on one authority', 'ACPendingOnOneAuthority', 1, 2, true, 57),
    ('ACViewRepliesOfOtherAuthorities', 'false', 'View replies of other authorities', 'ACViewRepliesOfOtherAuthorities', 1, 2, true, 58),
    ('APPCalcAnnualWorkIncentive', '0', 'Annual work incentive by the old degree (1)', 'APPCalcAnnualWorkIncentive', 1, 1, true, 59),
    ('APPColleaguesOfOtherDepartmentPercentage', '0', 'Colleagues of other departments percentage', 'APPColleaguesOfOtherDepartmentPercentage', 1, 1, true, 60),
    ('APPColleaguesOfSameDepartmentPercentage', '0', 'Colleagues of the same department percentage', 'APPColleaguesOfSameDepartmentPercentage', 1, 1, true, 61),
    ('APPKPIItemsOnlyForManagerCategories', 'false', 'KPI items only for manager categories', 'APPKPIItemsOnlyForManagerCategories', 1, 2, true, 62),
    ('APPrCalcEvaluationByWeightElements', 'false', 'Evaluation by element weights', 'APPrCalcEvaluationByWeightElements', 1, 2, true, 63),
    ('APPrDisplayEmployeesDependOnMangers', 'false', 'Employees shown by their managers', 'APPrDisplayEmployeesDependOnMangers', 1, 2, true, 64),
    ('APPrMinStaffEvalByOtherDepartment', '0', 'Minimum staff evaluating from other departments', 'APPrMinStaffEvalByOtherDepartment', 1, 1, true, 65),
    ('APPrMinStaffEvalBySameDepartment', '0', 'Minimum staff evaluating from the same department', 'APPrMinStaffEvalBySameDepartment', 1, 1, true, 66),
    ('APPrNotAllowedEvaluateSameEmployeeWhoEvaluatedYou', 'false', 'No evaluating the employee who evaluated you', 'APPrNotAllowedEvaluateSameEmployeeWhoEvaluatedYou', 1, 2, true, 67),
    ('APPrNotAllowedEvaluateSameEmployeesPreviouslyEvaluated', 'false', 'No evaluating employees evaluated before', 'APPrNotAllowedEvaluateSameEmployeesPreviouslyEvaluated', 1, 2, true, 68),
    ('APPrPlacementGradesMinStaffEvalByOtherDepartment', 'false', 'Grades: minimum staff from other departments', 'APPrPlacementGradesMinStaffEvalByOtherDepartment', 1, 2, true, 69),
    ('APPrPlacementGradesMinStaffEvalInSameDepartment', 'false', 'Grades: minimum staff from the same department', 'APPrPlacementGradesMinStaffEvalInSameDepartment', 1, 2, true, 70),
    ('APPrSubordinatesPercentage', '0', 'Subordinates percentage', 'APPrSubordinatesPercentage', 1, 1, true, 71),
    ('AcCanExportTransaction', 'false', 'Transactions can be exported', 'AcCanExportTransaction', 1, 2, true, 72),
    ('AppWorkingWithNotifEvaluationElements', 'false', 'Opinion evaluation elements', 'AppWorkingWithNotifEvaluationElements', 1, 2, true, 73),
    ('AttendDisplayResignationEmployee', 'false', 'Attendance shows resigned employees', 'AttendDisplayResignationEmployee', 1, 2, true, 74),
    ('CanAddEmployeesForFingerArea', 'false', 'Employees can be added to finger areas', 'CanAddEmployeesForFingerArea', 1, 2, true, 75),
    ('DelegationOfAdministrativeCommunications', 'false', 'Delegation of administrative communications', 'DelegationOfAdministrativeCommunications', 1, 2, true, 76),
    ('DisplayAllUserInChangeSign', 'false', 'All users shown in signature change', 'DisplayAllUserInChangeSign', 1, 2, true, 77),
    ('DisplayDayOffAutomaticInAttendance', 'false', 'Days off shown in the attendance sheet', 'DisplayDayOffAutomaticInAttendance', 1, 2, true, 78),
    ('DisplayHolidaysAutomaticInAttendance', 'false', 'Holidays shown in the attendance sheet', 'DisplayHolidaysAutomaticInAttendance', 1, 2, true, 79),
    ('EnableVacationAirTicketLink', 'false', 'Air tickets linked to vacations', 'EnableVacationAirTicketLink', 1, 2, true, 80),
    ('InvSubAccountLevelNo', '1', 'Sub-account level of the chart of accounts', 'InvSubAccountLevelNo', 1, 1, true, 81),
    ('LocationManadatory', 'false', 'Location mandatory', 'LocationManadatory', 1, 2, true, 82),
    ('MailSendAfterPrivilage', '', 'Mail address for privilege changes', 'MailSendAfterPrivilage', 1, 1, true, 83),
    ('RecIgnoreTheKillerQuestionInTheEvaluationStage', 'false', 'Killer question ignored at evaluation', 'RecIgnoreTheKillerQuestionInTheEvaluationStage', 1, 2, true, 84),
    ('Rec_ManagerScheduleInterviews', 'false', 'Managers schedule interviews', 'Rec_ManagerScheduleInterviews', 1, 2, true, 85),
    ('Rec_WorkByCentralRecruitment', 'false', 'Central recruitment', 'Rec_WorkByCentralRecruitment', 1, 2, true, 86),
    ('RedirectLinkText', '', 'Text of the link in request mails', 'RedirectLinkText', 1, 1, true, 87),
    ('RemoveDecimalPointVacation', 'false', 'Vacation balances without decimals', 'RemoveDecimalPointVacation', 1, 2, true, 88),
    ('SendEmailAfterChangePrivilage', 'false', 'Mail after a privilege change', 'SendEmailAfterChangePrivilage', 1, 2, true, 89),
    ('SendEmailToNewOrUpdatedUser', 'false', 'Mail to new or updated users', 'SendEmailToNewOrUpdatedUser', 1, 2, true, 90),
    ('SendWhatsAppMessageSetting', '0', 'WhatsApp messages (0 none)', 'SendWhatsAppMessageSetting', 1, 1, true, 91),
    ('StoreRequestTrackByUser', 'false', 'Store request track by user', 'StoreRequestTrackByUser', 1, 2, true, 92),
    ('TRNGMaximumCourseLevel', '1', 'Maximum course level', 'TRNGMaximumCourseLevel', 1, 1, true, 93),
    ('Trgt_MaxContributionRateForEachElement', '100', 'Maximum contribution rate of an element', 'Trgt_MaxContributionRateForEachElement', 1, 1, true, 94),
    ('VacBalanceCalcPeriod', '9', 'Annual balance month (9 current month)', 'VacBalanceCalcPeriod', 6, 1, true, 95),
    ('VacCheckCalculationWays', 'false', 'Check the vacation calculation ways', 'VacCheckCalculationWays', 1, 2, true, 96),
    ('VacCompensationDateRequired', 'false', 'Compensation date required', 'VacCompensationDateRequired', 1, 2, true, 97),
    ('VacOverlappingVacation', 'false', 'Check overlapping vacations', 'VacOverlappingVacation', 1, 2, true, 98),
    ('WFAddDisclaimerRequestAfterResignationApproval', 'false', 'Disclaimer request after resignation approval', 'WFAddDisclaimerRequestAfterResignationApproval', 1, 2, true, 99),
    ('WFAddSplitDayOffAndHoliday', 'false', 'Split days off and holidays out of vacations', 'WFAddSplitDayOffAndHoliday', 1, 2, true, 100),
    ('WFAllowMultipleVacationRequest', 'false', 'Several open vacation requests', 'WFAllowMultipleVacationRequest', 1, 2, true, 101),
    ('WFCanShowCost', 'false', 'Overtime cost shown', 'WFCanShowCost', 1, 2, true, 102),
    ('WFChangeOvertimeTrack', 'false', 'Overtime track changes over budget', 'WFChangeOvertimeTrack', 1, 2, true, 103),
    ('WFCheckEligibilityBeforeOverTimeRequest', 'false', 'Check eligibility before overtime requests', 'WFCheckEligibilityBeforeOverTimeRequest', 1, 2, true, 104),
    ('WFCompensationCommentMandatory', 'false', 'Compensation comment mandatory', 'WFCompensationCommentMandatory', 1, 2, true, 105),
    ('WFDayoffVacationCode', '0', 'Day-off vacation type', 'WFDayoffVacationCode', 1, 1, true, 106),
    ('WFDaysNumDisclaimerBeforResignationDate', '0', 'Disclaimer days before the resignation date', 'WFDaysNumDisclaimerBeforResignationDate', 1, 1, true, 107),
    ('WFDependsOnTheMonthOfClosure', 'false', 'Overtime depends on the closing month', 'WFDependsOnTheMonthOfClosure', 1, 2, true, 108),
    ('WFDiscountDayOffAndHolidayFromAnuual', 'false', 'Days off and holidays taken from the annual balance', 'WFDiscountDayOffAndHolidayFromAnuual', 1, 2, true, 109),
    ('WFDisplayOverTimeRequestToDate', 'false', 'Overtime requests over several days', 'WFDisplayOverTimeRequestToDate', 1, 2, true, 110),
    ('WFDisplayReportByFilter', 'false', 'Permission report by filter', 'WFDisplayReportByFilter', 1, 2, true, 111),
    ('WFGuarantor', '0', 'Guarantors from (0 all)', 'WFGuarantor', 1, 1, true, 112),
    ('WFHideCostCenterCompensationRequest', 'false', 'Cost center hidden in compensation requests', 'WFHideCostCenterCompensationRequest', 1, 2, true, 113),
    ('WFHolidayVacationCode', '0', 'Holiday vacation type', 'WFHolidayVacationCode', 1, 1, true, 114),
    ('WFIsOvertimeRequestNeedSectionApproval', 'false', 'Overtime for others needs section approval', 'WFIsOvertimeRequestNeedSectionApproval', 1, 2, true, 115),
    ('WFLoanRequestDay', '1', 'First day of the month for loan requests', 'WFLoanRequestDay', 1, 1, true, 116),
    ('WFLoanTemplate', '0', 'Loan report template', 'WFLoanTemplate', 1, 1, true, 117),
    ('WFMaxOverTimeHoursCount', '24', 'Maximum overtime hours', 'WFMaxOverTimeHoursCount', 1, 1, true, 118),
    ('WFMaximumPenaltiesPerMonth', '30', 'Maximum penalty days a month', 'WFMaximumPenaltiesPerMonth', 1, 1, true, 119),
    ('WFMethodOFCalculateOvertime', '0', 'Overtime calculation method', 'WFMethodOFCalculateOvertime', 1, 1, true, 120),
    ('WFMinOverTimeHoursCount', '0', 'Minimum overtime hours', 'WFMinOverTimeHoursCount', 1, 1, true, 121),
    ('WFMonthelyWorkingDays', '30', 'Monthly working days', 'WFMonthelyWorkingDays', 1, 1, true, 122),
    ('WFMustRequestBeforeDays', '0', 'Resignation notice days (0 none)', 'WFMustRequestBeforeDays', 1, 1, true, 123),
    ('WFMustRequestBeforeDaysforeignUser', '0', 'Resignation notice days of foreigners (0 none)', 'WFMustRequestBeforeDaysforeignUser', 1, 1, true, 124),
    ('WFNewEmployeesRequestStaffReplacementsIsActiveOnly', 'false', 'Only active staff as replacements', 'WFNewEmployeesRequestStaffReplacementsIsActiveOnly', 1, 2, true, 125),
    ('WFNotAcceptOverTimeInDayOff', 'false', 'No overtime on days off', 'WFNotAcceptOverTimeInDayOff', 1, 2, true, 126),
    ('WFNotAcceptOverTimeInHoliday', 'false', 'No overtime on holidays', 'WFNotAcceptOverTimeInHoliday', 1, 2, true, 127),
    ('WFNumberMonthsAppointment', '0', 'Months after hiring before introduction letters (0 none)', 'WFNumberMonthsAppointment', 1, 1, true, 128),
    ('WFOverTimeCountPerDay', '1', 'Overtime requests a day', 'WFOverTimeCountPerDay', 1, 1, true, 129),
    ('WFOverTimeFinalRequired', 'false', 'Overtime final signature required', 'WFOverTimeFinalRequired', 1, 2, true, 130),
    ('WFOverTimeHoursCountForChangeTrack', '0', 'Overtime hours for the over-budget track', 'WFOverTimeHoursCountForChangeTrack', 1, 1, true, 131),
    ('WFOverTimeNumberShiftHours', '0', 'Overtime shift hours', 'WFOverTimeNumberShiftHours', 1, 1, true, 132),
    ('WFOvertimeDependOnVacation', 'false', 'Overtime depends on vacations', 'WFOvertimeDependOnVacation', 1, 2, true, 133),
    ('WFOvertimeFinalFromTimeAttandanceOnly', 'false', 'Final overtime from time attendance only', 'WFOvertimeFinalFromTimeAttandanceOnly', 1, 2, true, 134),
    ('WFOvertimeRelatedIsToVacation', 'false', 'Overtime related to a vacation', 'WFOvertimeRelatedIsToVacation', 1, 2, true, 135),
    ('WFOvertimeRelatedToVacationCode', '0', 'Vacation type of overtime', 'WFOvertimeRelatedToVacationCode', 1, 1, true, 136),
    ('WFPermissionCalcMinute', '0', 'Permission minutes calculation', 'WFPermissionCalcMinute', 1, 1, true, 137),
    ('WFPermissionFlexibleMaxMinMinute', 'false', 'Flexible permission minimum and maximum minutes', 'WFPermissionFlexibleMaxMinMinute', 1, 2, true, 138),
    ('WFPermissionMissionNo', '0', 'Mission permission type', 'WFPermissionMissionNo', 1, 1, true, 139),
    ('WFPlacementOvertimeFinalHoursToShifthours', 'false', 'Final overtime hours set to shift hours', 'WFPlacementOvertimeFinalHoursToShifthours', 1, 2, true, 140),
    ('WFPromotionReportDisplaySalaryDetials', 'false', 'Promotion report shows salary details', 'WFPromotionReportDisplaySalaryDetials', 1, 2, true, 141),
    ('WFReplacementApprove', 'false', 'Replacement employee approves', 'WFReplacementApprove', 1, 2, true, 142),
    ('WFResignationAddDisclaimerRequest', '101', 'Disclaimer request with resignations (101 hidden)', 'WFResignationAddDisclaimerRequest', 1, 1, true, 143),
    ('WFSelectLoanRequestDay', 'false', 'Loan requests from a day of the month', 'WFSelectLoanRequestDay', 1, 2, true, 144),
    ('WFShowAnnualBalance', 'false', 'Annual balance shown', 'WFShowAnnualBalance', 1, 2, true, 145),
    ('WFShowDayoffBalance', 'false', 'Day-off balance shown', 'WFShowDayoffBalance', 1, 2, true, 146),
    ('WFShowHolidayBalance', 'false', 'Holiday balance shown', 'WFShowHolidayBalance', 1, 2, true, 147),
    ('WFStartPeriodCasual', '1', 'First period day of casual workers', 'WFStartPeriodCasual', 1, 1, true, 148),
    ('WFUsersChangeRefusedRequests', '0', 'User who changes refused requests', 'WFUsersChangeRefusedRequests', 1, 1, true, 149),
    ('WFVacShowOtherBalance', 'false', 'Other vacation balance shown', 'WFVacShowOtherBalance', 1, 2, true, 150),
    ('WFVacationBalanceSource', '77', 'Vacation balance source (77 vacation dues)', 'WFVacationBalanceSource', 1, 1, true, 151),
    ('WFVacationRequestAttachment', 'false', 'Vacation requests need an attachment', 'WFVacationRequestAttachment', 1, 2, true, 152),
    ('WFViewReportInCrystal', 'false', 'Reports in Crystal', 'WFViewReportInCrystal', 1, 2, true, 153),
    ('WFWorkByVacationTracks', 'false', 'Vacation tracks', 'WFWorkByVacationTracks', 1, 2, true, 154),
    ('WF_MissionPlaceBandWithLevel', 'false', 'Mission places by band and level', 'WF_MissionPlaceBandWithLevel', 1, 2, true, 155),
    ('WF_MonthlyEffectsEmployeesWithDiffAmount', 'false', 'Monthly effects with different amounts', 'WF_MonthlyEffectsEmployeesWithDiffAmount', 1, 2, true, 156),
    ('WF_SaveChangeMonthlyEffectsRequest', 'false', 'Monthly effects changes kept', 'WF_SaveChangeMonthlyEffectsRequest', 1, 2, true, 157),
    ('WF_WorkingByAllowanceTypeMoneyAndBalance', 'false', 'Overtime allowance as money and balance', 'WF_WorkingByAllowanceTypeMoneyAndBalance', 1, 2, true, 158),
    ('WfCalculateOvertimeBeforeShift', 'false', 'Overtime before the shift', 'WfCalculateOvertimeBeforeShift', 1, 2, true, 159),
    ('Wf_DisplayVacationsBalanceDependsOnStartEndPeriod', 'false', 'Vacation balances by period start and end', 'Wf_DisplayVacationsBalanceDependsOnStartEndPeriod', 1, 2, true, 160),
    ('Wf_RequestDateDependsOnBeginningAndEndMonth', 'false', 'Request date within the month', 'Wf_RequestDateDependsOnBeginningAndEndMonth', 1, 2, true, 161),
    ('WhatsAppInstanceID', '', 'WhatsApp instance', 'WhatsAppInstanceID', 1, 1, true, 162),
    ('WhatsAppToken', '', 'WhatsApp token', 'WhatsAppToken', 1, 1, true, 163),
    ('WorkBySeason', 'false', 'Work by season', 'WorkBySeason', 1, 2, true, 164),
    ('WFCheckEligibilityBeforeCompensationRequest', 'false', 'Check eligibility before compensation requests', 'WFCheckEligibilityBeforeCompensationRequest', 1, 2, true, 165),
    ('WFCheckDayOffDependOn', '63', 'Day off checked by (63 no check)', 'WFCheckDayOffDependOn', 1, 1, true, 166),
    ('ResMaximumNumberOfJobsAllowedToApplyFor', '100', 'Maximum jobs an applicant applies for', 'ResMaximumNumberOfJobsAllowedToApplyFor', 1, 1, true, 167),
    ('DashAgeEndOfService', '60', 'End of service age', 'DashAgeEndOfService', 1, 1, true, 168),
    ('Rec_ShowTermsAndConditions', 'false', 'Applicants accept terms and conditions', 'Rec_ShowTermsAndConditions', 1, 2, true, 169),
    ('SyncEmployeeNow', 'false', 'Synchronise employees now', 'SyncEmployeeNow', 1, 2, true, 170),
    ('BalanceCalcPeriod', '55', 'Profile balance month (55 end of year)', 'BalanceCalcPeriod', 5, 1, true, 171),
    ('VacBalanceSource', '2', 'Balance source (2 annual balance)', 'VacBalanceSource', 6, 1, true, 172),
    ('VacDayoffBalanceCalcPeriod', '9', 'Day-off balance month (9 current month)', 'VacDayoffBalanceCalcPeriod', 1, 1, true, 173),
    ('VacHolidayBalanceCalcPeriod', '9', 'Holiday balance month (9 current month)', 'VacHolidayBalanceCalcPeriod', 1, 1, true, 174),
    ('VacOtherBalanceCalcPeriod', '9', 'Other balance month (9 current month)', 'VacOtherBalanceCalcPeriod', 1, 1, true, 175),
    ('VacIgnorePlacementVacationBalance', 'false', 'Whole month accrual', 'VacIgnorePlacementVacationBalance', 1, 2, true, 176),
    ('VacVacationAboveBalance', 'false', 'Vacations above the balance', 'VacVacationAboveBalance', 2, 2, true, 177),
    ('VacAboveBalanceDaysCount', '0', 'Days above the balance', 'VacAboveBalanceDaysCount', 2, 1, true, 178),
    ('WFOvertimeTable', '0', 'Overtime signatures follow delegations (1)', 'WFOvertimeTable', 1, 1, true, 179),
    ('WFPenaltyRepeatDuration', '0', 'Penalty repeat months', 'WFPenaltyRepeatDuration', 1, 1, true, 180)
ON CONFLICT (configkey) DO NOTHING;

-- The balance-month modes the vacation balance settings take (VacationDueRepository's VacBalanceCalcPeriod switch);
-- the vacation request form shows the name of the mode each Vac*BalanceCalcPeriod setting holds.
INSERT INTO configlookup (configlookupcode, configkey, name, arabic_name) VALUES
    (8, 'VacBalanceCalcPeriod', 'Last closed period', 'تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)'),
    (9, 'VacBalanceCalcPeriod', 'Current month', 'تلقائيا بناء على الشهر الحالي'),
    (10, 'VacBalanceCalcPeriod', 'Raise month', 'تلقائيا بناء على شهر العلاوة'),
    (28, 'VacBalanceCalcPeriod', 'Vacation start', 'بداية الإجازة');


-- The administrator's menu: screens of no module (so no licence is needed for them, as SecurityRepository filters
-- menus), with the privileges of the password-policy screen given to the Administrators group.
INSERT INTO systemmenu (systemmenucode, name, arabic_name, parentid, areaname, controllername, actionname, sequence, isvisible, showinprivilegepage) VALUES
    (1000, 'Administration', 'Administration', NULL, NULL, NULL, NULL, 1, true, true),
    (39, 'Password policy', 'Password policy', 1000, '', 'PasswordPolicy', 'Index', 1, true, true);
INSERT INTO securityprivilege (id, descriptionar, descriptionen, systemmenucode, privilegetype) VALUES
    (6007, 'View', 'View', 39, 1), (6008, 'Add', 'Add', 39, 1), (6009, 'Edit', 'Edit', 39, 1),
    (6033, 'Save', 'Save', 39, 1), (6034, 'Delete', 'Delete', 39, 1);
INSERT INTO securitygroupdetail (securitygroupid, privilegeid) VALUES (1, 6007), (1, 6008), (1, 6009), (1, 6033), (1, 6034);
-- The administrator's own profile page (the home page's first screen): a menu of no module, with its view and
-- save privileges (1004, 1005, as HomeController checks them) given to the Administrators group.
INSERT INTO systemmenu (systemmenucode, name, arabic_name, parentid, areaname, controllername, actionname, sequence, isvisible, showinprivilegepage) VALUES
    (88, 'My profile', 'My profile', 1000, '', 'Home', 'MyProfile', 2, true, true);
INSERT INTO securityprivilege (id, descriptionar, descriptionen, systemmenucode, privilegetype) VALUES
    (1004, 'View', 'View', 88, 1), (1005, 'Save', 'Save', 88, 1);
INSERT INTO securitygroupdetail (securitygroupid, privilegeid) VALUES (1, 1004), (1, 1005);
-- The banks screen of Payroll (an API screen): its menu belongs to the Payroll module, so the menu filter hides it
-- while that module is unlicensed; its privileges are given to the Administrators group.
INSERT INTO systemmenu (systemmenucode, name, arabic_name, parentid, areaname, controllername, actionname, sequence, isvisible, showinprivilegepage) VALUES
    (2001, 'Banks', 'Banks', NULL, 'Payroll', 'Bank', 'Index', 3, true, true);
INSERT INTO systemmenumodule (systemmenucode, appmodulecode) VALUES (2001, 3);
INSERT INTO securityprivilege (id, descriptionar, descriptionen, systemmenucode, privilegetype) VALUES
    (8301, 'View', 'View', 2001, 1), (8302, 'Add', 'Add', 2001, 1), (8303, 'Edit', 'Edit', 2001, 1), (8304, 'Delete', 'Delete', 2001, 1);
INSERT INTO securitygroupdetail (securitygroupid, privilegeid) VALUES (1, 8301), (1, 8302), (1, 8303), (1, 8304);

-- Tables and columns the code reads that the sections above lacked (listed by scripts/schema-gaps.py): the columns
-- their readers name, typed as above. The inventory tables (Inventory dashboard), the correspondence reminders'
-- lookups and history, the performance-management schema the notification service reads every 2 s, the Run SQL
-- screen's history, and one attendance table a month (TimeAttend<yyyymm>, filled by the attendance machines' import,
-- which is not part of this code: the seed's month is made here).
CREATE SCHEMA IF NOT EXISTS inv;
CREATE SCHEMA IF NOT EXISTS pms;

-- SQL Server's catalog views the code reads (sys.schemas, sys.tables: the Run SQL screen's lists, the month tables
-- a report looks up), over PostgreSQL's catalog; dbo is the public schema (schema_id 1).
CREATE SCHEMA sys;
CREATE VIEW sys.schemas AS
SELECT CASE WHEN n.nspname = 'public' THEN 1 ELSE CAST(CAST(n.oid AS bigint) AS integer) END AS schema_id,
       CAST(CASE WHEN n.nspname = 'public' THEN 'dbo' ELSE n.nspname END AS text) AS name
FROM pg_namespace n WHERE n.nspname NOT LIKE 'pg\_%' AND n.nspname NOT IN ('information_schema', 'sys');
CREATE VIEW sys.tables AS
SELECT CAST(CAST(c.oid AS bigint) AS integer) AS object_id, CAST(c.relname AS text) AS name, s.schema_id, CAST('U' AS text) AS type
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
JOIN sys.schemas s ON s.name = CASE WHEN n.nspname = 'public' THEN 'dbo' ELSE n.nspname END
WHERE c.relkind IN ('r', 'p');

CREATE TABLE inv.transactiontype (
    transactiontypecode integer NOT NULL,
    name text,
    arabic_name text,
    color text,
    PRIMARY KEY (transactiontypecode)
);

CREATE TABLE inv.store (
    storecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (storecode)
);

CREATE TABLE inv.supplier (
    suppliercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (suppliercode)
);

CREATE TABLE inv.storetransactionmaster (
    storetransactionmastercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    storetransactionmasterserial integer,
    transactiondate timestamp,
    accountcode text,
    documentno text,
    transactiontypecode integer,
    transactionstorecode integer,
    transactiontostorecode integer,
    suppliercode integer,
    PRIMARY KEY (storetransactionmastercode)
);

CREATE TABLE inv.storetransactiondetail (
    storetransactiondetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    storetransactionmastercode integer,
    quantity numeric(18,2),
    unitprice numeric(18,2),
    indicator integer,
    PRIMARY KEY (storetransactiondetailcode)
);

CREATE TABLE ac_transactiontype (
    transactiontypecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (transactiontypecode)
);

CREATE TABLE ac_prioritydegree (
    prioritydegreecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (prioritydegreecode)
);

CREATE TABLE ac_emptransactionhistory (
    emptransactionhistorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    emptransactioncode integer,
    tousercode integer,
    changedate timestamp,
    PRIMARY KEY (emptransactionhistorycode)
);

CREATE TABLE ac_transactionreply (
    transactionreplycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    transactioncode integer,
    authoritycode integer,
    creationdate timestamp,
    PRIMARY KEY (transactionreplycode)
);

CREATE TABLE pms.evaluations (
    evaluationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (evaluationcode)
);

CREATE TABLE pms.appraisalsettings (
    appraisalsettingcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    evaluationcode integer,
    pyear integer,
    responsiblekpiuserid integer,
    PRIMARY KEY (appraisalsettingcode)
);

CREATE TABLE pms.appraisalsettingperiods (
    appraisalsettingperiodcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalsettingcode integer,
    name text,
    arabic_name text,
    PRIMARY KEY (appraisalsettingperiodcode)
);

CREATE TABLE pms.appraisalsettingperioddetails (
    appraisalsettingperioddetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalsettingperiodcode integer,
    kpifromdate timestamp,
    kpitodate timestamp,
    PRIMARY KEY (appraisalsettingperioddetailcode)
);

CREATE TABLE pms.appraisalemployeeperiods (
    appraisalemployeeperiodcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalperiodcode integer,
    appraisalsettingcode integer,
    issenttoemployee boolean NOT NULL DEFAULT false,
    status integer,
    PRIMARY KEY (appraisalemployeeperiodcode)
);

CREATE TABLE pms.appraisalemployeesubevaluations (
    appraisalemployeesubevaluationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalemployeeperiodcode integer,
    employeecode integer,
    PRIMARY KEY (appraisalemployeesubevaluationcode)
);

CREATE TABLE pms.appraisalemployeekpis (
    appraisalemployeekpicode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    appraisalemployeesubevaluationcode integer,
    kpielementcode integer,
    PRIMARY KEY (appraisalemployeekpicode)
);

CREATE TABLE pms.kpielementusertype (
    kpielementcode integer NOT NULL,
    usertypecode integer NOT NULL,
    PRIMARY KEY (kpielementcode, usertypecode)
);

CREATE TABLE sqlinterfacehistory (
    sqlinterfacehistorycode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    quary text,
    rundate timestamp,
    runby integer,
    PRIMARY KEY (sqlinterfacehistorycode)
);

CREATE TABLE inv.itemcard (
    itemcardcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    itemcardserial integer,
    name text,
    arabic_name text,
    itemgroupcode integer,
    PRIMARY KEY (itemcardcode)
);

CREATE TABLE rec_jobapplyingstages (
    jobapplyingstagecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitjobcode integer,
    foreignerusercode integer,
    PRIMARY KEY (jobapplyingstagecode)
);

CREATE TABLE timeattend202612 (
    timeattendcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    employeecode integer,
    date timestamp,
    mydate timestamp,
    vacationcode integer,
    shiftcode integer,
    actimein text,
    actimeout text,
    comelateminutes integer,
    outearlyminutes integer,
    shortminutes double precision,
    timepermissioncode tinyint,
    dayoff boolean,
    holiday boolean,
    outoftimepenaltiesactions boolean,
    PRIMARY KEY (timeattendcode)
);

CREATE TABLE arcemp_documenttypes (
    arabic_name text,
    audit_createdby integer,
    audit_creationdate timestamp,
    documenttypecode integer,
    isavailabletoemployee boolean,
    name text,
    shortname text
);

CREATE TABLE budget.budgetheads (
    budgetheadcode integer
);

CREATE TABLE budget.budgetitems (
    arabic_name text,
    budgetheadcode integer,
    budgetitemcode integer,
    comparetype integer,
    comparevalue numeric(18,2),
    name text
);

CREATE TABLE candidacytypepenalty (
    candidacytypecode integer,
    penaltycategorycode integer
);

CREATE TABLE costcenterchart (
    arabic_name text,
    costcenterchartcode integer,
    name text
);

CREATE TABLE educationstatus (
    arabic_name text,
    educationstatuscode integer,
    name text
);

CREATE TABLE employeecandidacyquality (
    employeecandidacycode integer,
    qualitystandardcode integer,
    degree numeric(18,2)
);

CREATE TABLE employeeeducationdata (
    employeecode integer,
    qualificationcode integer,
    specializationcode integer,
    universitycode integer,
    facultycode integer,
    gradecode integer,
    gradeyear integer
);

CREATE TABLE employeeeducationfulldata (
    employeecode integer,
    facultycode integer,
    gradecode integer,
    gradeyear integer,
    qualificationcode integer,
    specializationcode integer,
    universitycode integer
);

CREATE TABLE faculties (
    arabic_name text,
    facultycode integer,
    name text
);

CREATE TABLE grade (
    arabic_name text,
    gradecode integer,
    name text
);

CREATE TABLE grades (
    arabic_name text,
    gradecode integer,
    name text
);

CREATE TABLE maritalstatus (
    arabic_name text,
    maritalcode integer,
    name text
);

CREATE TABLE military (
    arabic_name text,
    militarycode integer,
    name text
);

CREATE TABLE offset12 (
    perforg numeric(18,2),
    perforng numeric(18,2),
    period integer,
    pyear integer
);

CREATE TABLE penaltycategories (
    arabic_name text,
    name text,
    penaltycategorycode integer
);

CREATE TABLE rec_applyforjob (
    applyforjobcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    foreignerusercode integer NOT NULL,
    recruitjobcode integer NOT NULL,
    applydate timestamp,
    issubmitted boolean NOT NULL,
    submissiondate timestamp,
    submissiondatehijri text,
    totalgrade numeric(18,2),
    havequestion boolean NOT NULL,
    killerquestion integer,
    ishired boolean NOT NULL,
    PRIMARY KEY (applyforjobcode)
);

CREATE TABLE rec_companydomain (
    companydomaincode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (companydomaincode)
);

CREATE TABLE rec_companysize (
    companysizecode integer NOT NULL,
    name text,
    arabic_name text,
    fromemployeesnumber integer,
    toemployeesnumber integer,
    PRIMARY KEY (companysizecode)
);

CREATE TABLE rec_contacttype (
    contacttypecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (contacttypecode)
);

CREATE TABLE rec_endorsement (
    endorsementcode integer NOT NULL,
    name text,
    arabic_name text,
    description text,
    arabic_description text,
    PRIMARY KEY (endorsementcode)
);

CREATE TABLE rec_jobcategory (
    jobcategorycode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (jobcategorycode)
);

CREATE TABLE rec_joboffer (
    joboffercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    foreignerusercode integer NOT NULL,
    recruitjobcode integer NOT NULL,
    serialnumber integer NOT NULL,
    offerstatus tinyint NOT NULL,
    emailsubject text,
    emailcontent text,
    createdby integer,
    creationdate timestamp,
    creationdatehijri text,
    PRIMARY KEY (joboffercode)
);

CREATE TABLE rec_jobofferdetail (
    jobofferdetailcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    joboffercode integer NOT NULL,
    jobofferparametercode integer NOT NULL,
    parametervalue text,
    parametervalue2 text,
    parametervalueen text,
    PRIMARY KEY (jobofferdetailcode)
);

CREATE TABLE rec_jobofferparameter (
    jobofferparametercode integer NOT NULL,
    name text,
    arabic_name text,
    parametertype tinyint,
    PRIMARY KEY (jobofferparametercode)
);

CREATE TABLE rec_jobofferparametergroup (
    jobofferparametergroupcode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (jobofferparametergroupcode)
);

CREATE TABLE rec_jobquestionanswer (
    jobquestionanswercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    foreignerusercode integer NOT NULL,
    recruitjobcode integer NOT NULL,
    questiontemplatecode integer NOT NULL,
    questiontypecode integer NOT NULL,
    questionanswer text,
    istrue boolean,
    answergrade numeric(18,2),
    PRIMARY KEY (jobquestionanswercode)
);

CREATE TABLE rec_jobrole (
    jobrolecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (jobrolecode)
);

CREATE TABLE rec_questiontemplateanswer (
    questiontemplateanswercode integer NOT NULL,
    questiontemplatecode integer NOT NULL,
    name text,
    arabic_name text,
    iscorrect boolean NOT NULL,
    orderno integer,
    PRIMARY KEY (questiontemplateanswercode)
);

CREATE TABLE rec_recruitemployee (
    recruitemployeecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    foreignerusercode integer NOT NULL,
    name text,
    arabic_name text,
    email text,
    phonenumber text,
    countrycode integer,
    citycode integer,
    nationalitycode integer,
    maritalstatuscode integer,
    militarystatuscode integer,
    visastatuscode integer,
    cvfilepath text,
    personalphoto text,
    PRIMARY KEY (recruitemployeecode)
);

CREATE TABLE rec_recruitemployeecertificate (
    recruitemployeecertificatecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    certificatename text,
    certificatedate timestamp,
    certificatefilepath text,
    PRIMARY KEY (recruitemployeecertificatecode)
);

CREATE TABLE rec_recruitemployeecontact (
    recruitemployeecontactcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    contacttypecode integer NOT NULL,
    contactvalue text,
    isdefault boolean NOT NULL,
    PRIMARY KEY (recruitemployeecontactcode)
);

CREATE TABLE rec_recruitemployeeeducation (
    recruitemployeeeducationcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    countrycode integer,
    educationstatuscode integer,
    gradecode integer,
    major text,
    tillnow boolean NOT NULL,
    graduationdate timestamp,
    certificatefilepath text,
    PRIMARY KEY (recruitemployeeeducationcode)
);

CREATE TABLE rec_recruitemployeeexperiance (
    recruitemployeeexperiancecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    recruitjobcode integer,
    jobcode text,
    companyname text,
    companydomaincode integer,
    companysizecode integer,
    fromdate timestamp,
    todate timestamp,
    PRIMARY KEY (recruitemployeeexperiancecode)
);

CREATE TABLE rec_recruitemployeereference (
    recruitemployeereferencecode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    name text,
    phonenumber text,
    email text,
    PRIMARY KEY (recruitemployeereferencecode)
);

CREATE TABLE rec_recruitemployeeskill (
    recruitemployeeskillcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    skillname text,
    skilllevelcode integer,
    PRIMARY KEY (recruitemployeeskillcode)
);

CREATE TABLE rec_recruitemployeetraining (
    recruitemployeetrainingcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    coursename text,
    fromdate timestamp,
    todate timestamp,
    certificatefilepath text,
    PRIMARY KEY (recruitemployeetrainingcode)
);

CREATE TABLE rec_recruitemployeeundeclaredposition (
    recruitemployeeundeclaredpositioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitemployeecode integer NOT NULL,
    positioncode text,
    PRIMARY KEY (recruitemployeeundeclaredpositioncode)
);

CREATE TABLE rec_recruitjob (
    recruitjobcode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    positioncode text,
    name text,
    arabic_name text,
    isonline boolean NOT NULL,
    usercoderesponsibleevaluation text,
    PRIMARY KEY (recruitjobcode)
);

CREATE TABLE rec_recruitjobofferparameter (
    recruitjobofferparametercode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitjobcode integer NOT NULL,
    jobofferparametercode integer NOT NULL,
    stepnumber integer,
    PRIMARY KEY (recruitjobofferparametercode)
);

CREATE TABLE rec_recruitjobquestion (
    recruitjobquestioncode integer GENERATED BY DEFAULT AS IDENTITY NOT NULL,
    recruitjobcode integer NOT NULL,
    questiontemplatecode integer NOT NULL,
    ismandatoryquestion boolean NOT NULL,
    iskillerquestion boolean NOT NULL,
    grade numeric(18,2),
    orderno integer,
    PRIMARY KEY (recruitjobquestioncode)
);

CREATE TABLE rec_recruitrequiredfile (
    recruitrequiredfilecode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (recruitrequiredfilecode)
);

CREATE TABLE rec_rejecthiring (
    rejecthiringcode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (rejecthiringcode)
);

CREATE TABLE rec_skilllevel (
    skilllevelcode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (skilllevelcode)
);

CREATE TABLE rec_visastatus (
    visastatuscode integer NOT NULL,
    name text,
    arabic_name text,
    PRIMARY KEY (visastatuscode)
);

CREATE TABLE religion (
    arabic_name text,
    name text,
    religioncode integer
);

CREATE TABLE specializations (
    arabic_name text,
    name text,
    specializationcode integer
);

CREATE TABLE universities (
    arabic_name text,
    name text,
    universitycode integer
);

CREATE TABLE wf_followrequest (
    airticketrequired text,
    createdby integer,
    creationdate timestamp,
    employeecode integer,
    requestcode integer,
    requesttypecode integer,
    salaryadvancerequired text,
    visarequired text
);

CREATE TABLE whatsappnotificationlog (
    appmodulecode integer,
    createdby integer,
    creationdate timestamp,
    mobile text,
    requesttypeid integer,
    responsemessage text,
    status integer,
    transactioncode integer
);


ALTER TABLE ac_transaction ADD COLUMN prioritydegreecode integer;
ALTER TABLE appraisal.appraisalcategory ADD COLUMN competencyratio tinyint NOT NULL DEFAULT 50, ADD COLUMN kpiratio tinyint NOT NULL DEFAULT 50;
ALTER TABLE centralcontract ADD COLUMN period integer, ADD COLUMN serial integer;
ALTER TABLE comprehensivehealthinsurance ADD COLUMN coveredrelativescount integer, ADD COLUMN enddate timestamp, ADD COLUMN insuranceclass text, ADD COLUMN insurancecompany text, ADD COLUMN maximumcover numeric(18,2), ADD COLUMN policynumber text, ADD COLUMN startdate timestamp;
ALTER TABLE departments ADD COLUMN closed boolean;
ALTER TABLE divisions ADD COLUMN closed boolean, ADD COLUMN departmentcode integer, ADD COLUMN positioncode integer, ADD COLUMN sectioncode integer;
ALTER TABLE employees ADD COLUMN drivinglicenceexpiredate timestamp, ADD COLUMN employeeextendcode integer, ADD COLUMN expiredate timestamp, ADD COLUMN militaryexpiredate timestamp, ADD COLUMN qualificationcode integer, ADD COLUMN residenceexpiredate timestamp, ADD COLUMN specializationcode integer, ADD COLUMN workquittypecode integer;
ALTER TABLE exchangerate ADD COLUMN createdby integer, ADD COLUMN creationdate timestamp, ADD COLUMN exchangerateid integer, ADD COLUMN modificationdate timestamp, ADD COLUMN modifiedby integer;
ALTER TABLE fieldsdatasource ADD COLUMN arabic_name text, ADD COLUMN name text;
ALTER TABLE healthinsurancecard ADD COLUMN cardnumber text, ADD COLUMN expiredate timestamp, ADD COLUMN insuranceclass text, ADD COLUMN insurancecompany text, ADD COLUMN startdate timestamp;
ALTER TABLE holidays ADD COLUMN fromdate timestamp, ADD COLUMN todate timestamp;
ALTER TABLE leavetransaction ADD COLUMN adddate timestamp, ADD COLUMN dayscount integer, ADD COLUMN serial integer;
ALTER TABLE notificationuser ADD COLUMN isopened boolean;
ALTER TABLE parameterreport ADD COLUMN parametercode integer;
ALTER TABLE positions ADD COLUMN hrteam boolean;
ALTER TABLE projectcontract ADD COLUMN projectcode integer;
ALTER TABLE rec_questiontemplate ADD COLUMN fromdate timestamp, ADD COLUMN fromnumber numeric(18,2), ADD COLUMN questiontypecode integer, ADD COLUMN todate timestamp, ADD COLUMN tonumber numeric(18,2);

-- Data made for the screens that read these tables: the inventory dashboard's transaction types, stores, a supplier
-- and four transactions of December 2026; the correspondence lookups; a run of the Run SQL screen; the attendance of
-- the seed's payroll months, November and December 2026 (present, absent and a vacation), with the codes' names in
-- VacationType.
INSERT INTO inv.transactiontype (transactiontypecode, name, arabic_name, color) VALUES
    (1, 'Opening balance', 'Opening balance', '#4e79a7'), (2, 'Receipt', 'Receipt', '#59a14f'), (3, 'Issue', 'Issue', '#e15759'),
    (4, 'Transfer', 'Transfer', '#f28e2b'), (5, 'Return', 'Return', '#76b7b2');
INSERT INTO inv.store (storecode, name, arabic_name) VALUES (1, 'Main store', 'Main store'), (2, 'Branch store', 'Branch store');
INSERT INTO inv.supplier (suppliercode, name, arabic_name) VALUES (1, 'Office supplies', 'Office supplies');
INSERT INTO inv.storetransactionmaster (storetransactionmastercode, storetransactionmasterserial, transactiondate, accountcode, documentno, transactiontypecode, transactionstorecode, transactiontostorecode, suppliercode) VALUES
    (1, 1, '2026-12-01', '1101', 'OB-1', 1, 1, NULL, NULL),
    (2, 2, '2026-12-03', '1101', 'RC-1', 2, 1, NULL, 1),
    (3, 3, '2026-12-05', '1101', 'RC-2', 2, 2, NULL, 1),
    (4, 4, '2026-12-07', '1101', 'TR-1', 4, 1, 2, NULL);
INSERT INTO inv.storetransactiondetail (storetransactionmastercode, quantity, unitprice, indicator) VALUES
    (1, 10, 5, 1), (2, 3, 10, 1), (2, 2, 5, 1), (3, 4, 2.5, 1), (4, 2, 5, 1), (4, 2, 5, 2);
SELECT setval(pg_get_serial_sequence('inv.store', 'storecode'), 2), setval(pg_get_serial_sequence('inv.supplier', 'suppliercode'), 1),
       setval(pg_get_serial_sequence('inv.storetransactionmaster', 'storetransactionmastercode'), 4);

INSERT INTO ac_transactiontype (transactiontypecode, name, arabic_name) VALUES (1, 'Letter', 'Letter'), (2, 'Memo', 'Memo');
INSERT INTO ac_prioritydegree (prioritydegreecode, name, arabic_name) VALUES (1, 'Normal', 'Normal'), (2, 'Urgent', 'Urgent');

INSERT INTO sqlinterfacehistory (quary, rundate, runby) VALUES ('SELECT COUNT(*) FROM Employees', '2026-12-01 09:00', 1);

INSERT INTO timeattend202612 (employeecode, date, vacationcode)
SELECT e.employeecode, d, CASE WHEN e.employeecode = 2 AND extract(day FROM d) = 2 THEN 1 WHEN e.employeecode = 2 AND extract(day FROM d) = 3 THEN 2 ELSE 0 END
FROM (VALUES (1), (2)) AS e(employeecode), generate_series(timestamp '2026-12-01', timestamp '2026-12-18', interval '1 day') AS d;
CREATE TABLE timeattend202611 (LIKE timeattend202612 INCLUDING ALL);
INSERT INTO timeattend202611 (employeecode, date, vacationcode)
SELECT e.employeecode, d, CASE WHEN e.employeecode = 1 AND extract(day FROM d) = 10 THEN 1 ELSE 0 END
FROM (VALUES (1), (2)) AS e(employeecode), generate_series(timestamp '2026-11-01', timestamp '2026-11-30', interval '1 day') AS d;
-- The days present (VacationCode 0) punched in at 08:00 and out at 16:00; MyDate is the day.
UPDATE timeattend202612 SET mydate = date, actimein = CASE WHEN vacationcode = 0 THEN '08:00' END, actimeout = CASE WHEN vacationcode = 0 THEN '16:00' END;
UPDATE timeattend202611 SET mydate = date, actimein = CASE WHEN vacationcode = 0 THEN '08:00' END, actimeout = CASE WHEN vacationcode = 0 THEN '16:00' END;
-- The payroll system's year of net salaries by period (ResultNet<yyyy>), as the branch's dashboards and the pay-slip
-- mail read it: the seed's payroll months, November and December 2026, of employees 1 and 2.
CREATE TABLE resultnet2026 (
    employeecode integer NOT NULL,
    period integer NOT NULL,
    locationcode tinyint,
    locationname text,
    locationarabicname text,
    divisioncode text,
    divisionname text,
    divisionarabicname text,
    departmentcode text,
    sectioncode varchar(128),
    positioncode text,
    totalsalary numeric(18,2),
    net numeric(18,2),
    taxes numeric(18,2),
    basicemployeeshare numeric(18,2),
    basiccompanyshare numeric(18,2),
    PRIMARY KEY (employeecode, period)
);
INSERT INTO resultnet2026 (employeecode, period, locationcode, locationname, locationarabicname, divisioncode, divisionname, divisionarabicname,
                           departmentcode, sectioncode, positioncode, totalsalary, net, taxes, basicemployeeshare, basiccompanyshare)
SELECT e, p, 1, 'Main', 'Main', '1', 'Administration', 'Administration', '1', '1', CAST(e AS text), t, n, x, s, c
FROM (VALUES (1, 12000, 10500, -900, 600, 800), (2, 18000, 15400, -1700, 900, 1200)) AS v(e, t, n, x, s, c), (VALUES (11), (12)) AS m(p);
-- MYColor is the colour as one number, blue * 65536 + green * 256 + red, as the dashboards read it.
INSERT INTO vacationtype (vacationcode, name, arabic_name, abbreviation, mycolor) VALUES
    (0, 'Present', 'Present', 'P', '5218649'), (1, 'Absent', 'Absent', 'A', '5855201'), (2, 'Annual vacation', 'Annual vacation', 'V', '10975566')
ON CONFLICT DO NOTHING;

-- First data of the screens and of the notification service, one file a subject.
\ir erp_branch/first-data.sql
\ir erp_branch/notification-data.sql
\ir erp_branch/root-data.sql
\ir erp_branch/screens.sql
\ir erp_branch/report-schema.sql
