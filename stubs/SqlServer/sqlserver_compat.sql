-- Stands in for Microsoft SQL Server's built-in functions: teaches PostgreSQL the T-SQL functions and
-- operators that the portal's SQL text uses, so that the stand-in (stubs/SqlServer) rewrites only syntax.
-- Loaded by scripts/start-db.sh before 001_HRMS/db/*.sql; every statement can be run again.

-- ISNULL(a, b): the first non-NULL of the two
CREATE OR REPLACE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE OR REPLACE FUNCTION isnull(text, text) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE OR REPLACE FUNCTION isnull(text, timestamp) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2::text)';
CREATE OR REPLACE FUNCTION isnull(text, integer) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2::text)';

CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
  LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)';

-- LEN ignores trailing blanks
CREATE OR REPLACE FUNCTION len(text) RETURNS integer
  LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';

CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS integer
  LANGUAGE sql IMMUTABLE AS 'SELECT strpos($2, $1)';
CREATE OR REPLACE FUNCTION charindex(text, text, integer) RETURNS integer
  LANGUAGE sql IMMUTABLE AS
  'SELECT CASE WHEN strpos(substr($2, greatest($3, 1)), $1) = 0 THEN 0 ELSE strpos(substr($2, greatest($3, 1)), $1) + greatest($3, 1) - 1 END';

-- RIGHT/LEFT of a number work on its digits (RIGHT(10001 + n, 4))
CREATE OR REPLACE FUNCTION "right"(numeric, integer) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT "right"($1::text, $2)';
CREATE OR REPLACE FUNCTION "left"(numeric, integer) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT "left"($1::text, $2)';

CREATE OR REPLACE FUNCTION year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM $1)::int';
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM $1)::int';
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM $1)::int';
CREATE OR REPLACE FUNCTION year(text) RETURNS integer LANGUAGE sql STABLE AS 'SELECT year($1::timestamp)';
CREATE OR REPLACE FUNCTION month(text) RETURNS integer LANGUAGE sql STABLE AS 'SELECT month($1::timestamp)';
CREATE OR REPLACE FUNCTION day(text) RETURNS integer LANGUAGE sql STABLE AS 'SELECT day($1::timestamp)';

CREATE OR REPLACE FUNCTION datefromparts(integer, integer, integer) RETURNS date
  LANGUAGE sql IMMUTABLE AS 'SELECT make_date($1, $2, $3)';

-- DATEADD/DATEDIFF/DATEPART/DATENAME: the stand-in passes the unit word as a string ('year', 'yy', 'm', ...)
CREATE OR REPLACE FUNCTION tsql_unit(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower($1)
    WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
    WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day'
    WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
    WHEN 'dw' THEN 'weekday' WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute'
    WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'ms' THEN 'millisecond'
    ELSE lower($1) END $$;

CREATE OR REPLACE FUNCTION dateadd(text, numeric, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql_unit($1)
    WHEN 'quarter' THEN $3 + make_interval(months => 3 * trunc($2)::int)
    WHEN 'dayofyear' THEN $3 + make_interval(days => trunc($2)::int)
    WHEN 'weekday' THEN $3 + make_interval(days => trunc($2)::int)
    WHEN 'millisecond' THEN $3 + $2 * interval '1 millisecond'
    ELSE $3 + trunc($2) * ('1 ' || tsql_unit($1))::interval END $$;
CREATE OR REPLACE FUNCTION dateadd(text, numeric, text) RETURNS timestamp
  LANGUAGE sql STABLE AS 'SELECT dateadd($1, $2, $3::timestamp)';

CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql_unit($1)
    WHEN 'year' THEN extract(year FROM $3)::int - extract(year FROM $2)::int
    WHEN 'quarter' THEN (extract(year FROM $3)::int * 4 + extract(quarter FROM $3)::int)
                      - (extract(year FROM $2)::int * 4 + extract(quarter FROM $2)::int)
    WHEN 'month' THEN (extract(year FROM $3)::int * 12 + extract(month FROM $3)::int)
                    - (extract(year FROM $2)::int * 12 + extract(month FROM $2)::int)
    WHEN 'week' THEN ((date_trunc('day', $3)::date - extract(dow FROM $3)::int) - (date_trunc('day', $2)::date - extract(dow FROM $2)::int)) / 7
    WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::int
    WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::int
    WHEN 'second' THEN floor(extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2)))::int
    ELSE $3::date - $2::date END $$;
CREATE OR REPLACE FUNCTION datediff(text, text, text) RETURNS integer
  LANGUAGE sql STABLE AS 'SELECT datediff($1, $2::timestamp, $3::timestamp)';

CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql_unit($1)
    WHEN 'dayofyear' THEN extract(doy FROM $2)::int
    WHEN 'weekday' THEN extract(dow FROM $2)::int + 1
    ELSE date_part(tsql_unit($1), $2)::int END $$;
CREATE OR REPLACE FUNCTION datepart(text, text) RETURNS integer
  LANGUAGE sql STABLE AS 'SELECT datepart($1, $2::timestamp)';

CREATE OR REPLACE FUNCTION datename(text, timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql_unit($1)
    WHEN 'month' THEN to_char($2, 'FMMonth')
    WHEN 'weekday' THEN to_char($2, 'FMDay')
    ELSE datepart($1, $2)::text END $$;
CREATE OR REPLACE FUNCTION datename(text, text) RETURNS text
  LANGUAGE sql STABLE AS 'SELECT datename($1, $2::timestamp)';

-- CONVERT(VARCHAR[(n)], x[, style]) and CONVERT(DATE, x[, style]); the stand-in rewrites CONVERT to these
CREATE OR REPLACE FUNCTION tsql_cvt_text(timestamp, integer, integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT left(to_char($1, CASE $2
    WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 23 THEN 'YYYY-MM-DD'
    WHEN 105 THEN 'DD-MM-YYYY' WHEN 103 THEN 'DD/MM/YYYY' WHEN 101 THEN 'MM/DD/YYYY' WHEN 104 THEN 'DD.MM.YYYY'
    WHEN 106 THEN 'DD Mon YYYY' WHEN 112 THEN 'YYYYMMDD' WHEN 108 THEN 'HH24:MI:SS'
    ELSE 'Mon DD YYYY FMHH12:MIAM' END), coalesce($3, 30)) $$;
CREATE OR REPLACE FUNCTION tsql_cvt_text(text, integer, integer) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT left($1, coalesce($3, 30))';
CREATE OR REPLACE FUNCTION tsql_cvt_text(numeric, integer, integer) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT left($1::text, coalesce($3, 30))';
CREATE OR REPLACE FUNCTION tsql_cvt_date(text, integer) RETURNS date LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN $2 IN (103, 104, 105) THEN to_date($1, 'DD-MM-YYYY')
              WHEN $2 = 101 THEN to_date($1, 'MM-DD-YYYY') ELSE $1::date END $$;
CREATE OR REPLACE FUNCTION tsql_cvt_date(timestamp, integer) RETURNS date
  LANGUAGE sql IMMUTABLE AS 'SELECT $1::date';

-- FORMAT(value, .NET format string): the number patterns and date patterns the portal uses
CREATE OR REPLACE FUNCTION tsql_format(numeric, text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $2 LIKE '#,#%.00' THEN
    CASE WHEN $2 = '#,#.00' THEN regexp_replace(to_char($1, 'FM999G999G999G999G990D00'), '^(-?)0\.', '\1.')
         ELSE to_char($1, 'FM999G999G999G999G990D00') END
  ELSE $1::text END $$;
CREATE OR REPLACE FUNCTION tsql_format(double precision, text) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT tsql_format($1::numeric, $2)';
CREATE OR REPLACE FUNCTION tsql_format(timestamp, text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT to_char($1, replace(replace(replace(replace(replace(replace(replace(
    $2, 'yyyy', 'YYYY'), 'dd', 'DD'), 'HH', 'HH24'), 'hh', 'HH12'), 'mm', 'MI'), 'ss', 'SS'), 'tt', 'AM')) $$;

-- '+' on strings concatenates; a number and a string add as numbers, as SQL Server converts the string
CREATE OR REPLACE FUNCTION tsql_int_plus_text(integer, text) RETURNS integer
  LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2::integer';
CREATE OR REPLACE FUNCTION tsql_text_plus_int(text, integer) RETURNS integer
  LANGUAGE sql IMMUTABLE AS 'SELECT $1::integer + $2';
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    CREATE OPERATOR + (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_int_plus_text);
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_text_plus_int);
  END IF;
END $$;

-- a string compared with a number is read as a number (HR_ORGANIZATION_UNITS ... where type=2)
-- (an empty string reads as 0, as SQL Server converts it: where city_id = '')
CREATE OR REPLACE FUNCTION tsql_text_eq_int(text, integer) RETURNS boolean
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(nullif(trim($1), ''''), ''0'')::integer = $2';
CREATE OR REPLACE FUNCTION tsql_int_eq_text(integer, text) RETURNS boolean
  LANGUAGE sql IMMUTABLE AS 'SELECT $1 = coalesce(nullif(trim($2), ''''), ''0'')::integer';
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'text'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_text_eq_int);
    CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_int_eq_text);
  END IF;
END $$;

-- SQL Server converts implicitly where PostgreSQL does not: a number LIKE a pattern, a date string
-- compared with a date (the string is read with the database's DateStyle, ISO or DMY)
CREATE OR REPLACE FUNCTION tsql_like(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::text LIKE $2';
CREATE OR REPLACE FUNCTION tsql_not_like(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::text NOT LIKE $2';
DO $$
DECLARE op text;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~' AND oprleft = 'numeric'::regtype) THEN
    CREATE OPERATOR ~~ (LEFTARG = numeric, RIGHTARG = text, FUNCTION = tsql_like);
    CREATE OPERATOR !~~ (LEFTARG = numeric, RIGHTARG = text, FUNCTION = tsql_not_like);
  END IF;
  FOREACH op IN ARRAY ARRAY['=', '<>', '<', '<=', '>', '>='] LOOP
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = op AND oprleft = 'text'::regtype AND oprright = 'timestamp'::regtype) THEN
      EXECUTE format('CREATE FUNCTION tsql_cmp_%s(text, timestamp) RETURNS boolean LANGUAGE sql STABLE AS %L',
        md5(op), format('SELECT $1::timestamp %s $2', op));
      EXECUTE format('CREATE FUNCTION tsql_cmp_%s(timestamp, text) RETURNS boolean LANGUAGE sql STABLE AS %L',
        md5(op), format('SELECT $1 %s $2::timestamp', op));
      EXECUTE format('CREATE OPERATOR %s (LEFTARG = text, RIGHTARG = timestamp, FUNCTION = tsql_cmp_%s)', op, md5(op));
      EXECUTE format('CREATE OPERATOR %s (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = tsql_cmp_%s)', op, md5(op));
    END IF;
  END LOOP;
END $$;

-- An integer compared with a string (a lookup meaning that holds an id) compares as numbers, as SQL Server
-- converts the string
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'integer'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_int_eq_text);
    CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_text_eq_int);
  END IF;
END $$;

-- Catalog views the flex-field pages read: sys.tables, sys.columns and OBJECT_ID (names in capitals,
-- as the portal's tables are named)
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.tables AS
  SELECT upper(c.relname)::text AS name, c.oid::int AS object_id
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
  WHERE c.relkind IN ('r', 'p') AND n.nspname = 'public';
CREATE OR REPLACE VIEW sys.columns AS
  SELECT upper(a.attname)::text AS name, a.attrelid::int AS object_id, a.attnum::int AS column_id
  FROM pg_attribute a JOIN sys.tables t ON t.object_id = a.attrelid::int
  WHERE a.attnum > 0 AND NOT a.attisdropped;
CREATE OR REPLACE FUNCTION object_id(text) RETURNS integer
  LANGUAGE sql STABLE AS 'SELECT to_regclass(lower($1))::oid::int';
-- sys.procedures, sys.parameters and sys.types: the database's functions and their parameters (pages that list a
-- procedure's parameters to write code from them)
CREATE OR REPLACE VIEW sys.procedures AS
  SELECT upper(p.proname)::text AS name, p.oid::int AS object_id FROM pg_proc p WHERE p.pronamespace = 'public'::regnamespace;
CREATE OR REPLACE VIEW sys.types AS
  SELECT t.typname::text AS name, t.oid::int AS system_type_id, t.oid::int AS user_type_id FROM pg_type t;
CREATE OR REPLACE VIEW sys.parameters AS
  SELECT '@' || a.name AS name, p.oid::int AS object_id, a.type::int AS system_type_id, a.type::int AS user_type_id
  FROM pg_proc p, unnest(coalesce(p.proallargtypes, p.proargtypes::oid[]), p.proargnames) a(type, name)
  WHERE p.pronamespace = 'public'::regnamespace;
