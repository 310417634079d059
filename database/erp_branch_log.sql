-- A branch's log database (ERP_Branch_Log): the auditing trail.
-- The PostgreSQL form of the SQL Server database that the SQL Server stand-in (stubs/SqlServerStandIn) serves: names
-- in lower case, dbo is the public schema, other schemas keep their (lower-case) names, bit is boolean.
-- scripts/start-db.sh creates the database from this file where it is missing.

-- What the program's T-SQL takes for granted and PostgreSQL lacks (the stand-in translates the rest):
-- flags compared with 1/0 and given 1/0, the string list f_split returns compared with numbers, string + string,
-- and tinyint (a smallint that the stand-in can tell apart).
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

-- The auditing trail: one row an audited change, old and new records as JSON.
CREATE TABLE auditingdata (
    auditdataid uuid NOT NULL,
    audittype integer,
    remarks text,
    remarksar text,
    entityname text,
    oldentity text,
    newentity text,
    logdate timestamp,
    usercode integer,
    menucode integer,
    modulecode integer,
    userdescription text,
    userdescriptionar text,
    menudescription text,
    menudescriptionar text,
    ipaddress text,
    usernamewin text,
    PRIMARY KEY (auditdataid)
);

