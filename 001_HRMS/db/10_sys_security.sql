-- SYS set-up and security administration: procedures of the security pages (objects, menus,
-- user groups and their menu access, access policies, users) and of the SYS set-up pages, their tables and menu rows.
-- '%' as the key of a GetAll procedure lists every row.

-- Objects: the pages the menu links to
CREATE OR REPLACE FUNCTION sp_getall_smam_objectmst_st(objectid text DEFAULT NULL)
RETURNS TABLE ("ObjectId" integer, "Description" text, "ObjectName" text, "AppCode" text, "MdlCode" text)
LANGUAGE sql STABLE AS $$
  SELECT o.objectid, o.description, o.objectname, o.appcode, o.mdlcode FROM smam_objectmst_st o
  WHERE $1 = '%' OR o.objectid::text = $1 ORDER BY o.objectid $$;

-- I returns the new id, U and D the id given
CREATE OR REPLACE FUNCTION sp_dml_smam_objectmst_st(objectid text DEFAULT NULL, description text DEFAULT NULL,
  objectname text DEFAULT NULL, appcode text DEFAULT NULL, mdlcode text DEFAULT NULL, dmltype text DEFAULT NULL,
  INOUT poutput text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $6 = 'I' THEN
    INSERT INTO smam_objectmst_st (description, objectname, appcode, mdlcode) VALUES ($2, $3, $4, $5)
      RETURNING smam_objectmst_st.objectid::text INTO poutput;
  ELSIF $6 = 'U' THEN
    UPDATE smam_objectmst_st o SET description = $2, objectname = $3, appcode = $4, mdlcode = $5
      WHERE o.objectid = $1::integer;
    poutput := $1;
  ELSIF $6 = 'D' THEN
    DELETE FROM smam_menudtl_st d WHERE d.objectid = $1::integer;
    DELETE FROM smam_objectmst_st o WHERE o.objectid = $1::integer;
    poutput := $1;
  END IF;
END $$;

-- Menus (nodes of the tree) and their items (objects)
CREATE OR REPLACE FUNCTION sp_getall_smam_menumst_st(menucode text DEFAULT NULL)
RETURNS TABLE ("MenuCode" text, "MenuCategory" text, "Description" text, "AppCode" text, "AppMdlCode" text,
  "PMenuCode" text, "MenuSeq" integer) LANGUAGE sql STABLE AS $$
  SELECT m.menucode, m.menucategory, m.description, m.appcode, m.appmdlcode, coalesce(m.pmenucode, ''), m.menuseq
  FROM smam_menumst_st m WHERE $1 = '%' OR m.menucode = $1 ORDER BY m.menuseq, m.menucode $$;

-- The menu page saves with I both a new and an existing menu
CREATE OR REPLACE FUNCTION sp_dml_smam_menumst_st(menucode text DEFAULT NULL, menucategory text DEFAULT NULL,
  description text DEFAULT NULL, appcode text DEFAULT NULL, appmdlcode text DEFAULT NULL, pmenucode text DEFAULT NULL,
  menuseq text DEFAULT NULL, dml_type text DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF $8 IN ('I', 'U') THEN
    INSERT INTO smam_menumst_st AS m (menucode, menucategory, description, appcode, appmdlcode, pmenucode, menuseq)
      VALUES ($1, $2, $3, $4, $5, coalesce($6, ''), nullif($7, '')::integer)
      ON CONFLICT ON CONSTRAINT smam_menumst_st_pkey DO UPDATE SET menucategory = $2, description = $3,
        appcode = $4, appmdlcode = $5, pmenucode = coalesce($6, ''), menuseq = nullif($7, '')::integer;
  ELSIF $8 = 'D' THEN
    DELETE FROM smim_ugroupaccess_tr a WHERE a.menucode = $1;
    DELETE FROM smam_menudtl_st d WHERE d.menucode = $1;
    DELETE FROM smam_menumst_st m WHERE m.menucode = $1;
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sp_getall_smam_menudtl_st(menucode text DEFAULT NULL)
RETURNS TABLE ("MenuCode" text, "MenuDtlCode" text, "MenuDtlSeq" integer, "ObjectId" integer, "Description" text)
LANGUAGE sql STABLE AS $$
  SELECT d.menucode, d.menudtlcode, d.menudtlseq, d.objectid, o.description
  FROM smam_menudtl_st d LEFT JOIN smam_objectmst_st o ON o.objectid = d.objectid
  WHERE d.menucode = $1 ORDER BY d.menudtlseq, d.menudtlcode $$;

-- @pOutput: the message the page shows
CREATE OR REPLACE FUNCTION sp_dml_smam_menudtl_st(menucode text DEFAULT NULL, menudtlcode text DEFAULT NULL,
  menudtlseq text DEFAULT NULL, objectid text DEFAULT NULL, INOUT poutput text DEFAULT NULL,
  dmltype text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF coalesce($1, '') = '' OR coalesce($2, '') = '' THEN
    poutput := 'Save the menu and give the item a code first.';
  ELSIF $6 = 'I' AND coalesce(nullif($4, '')::integer, 0) = 0 THEN
    poutput := 'Choose the object of the menu item.';
  ELSIF $6 = 'I' THEN
    INSERT INTO smam_menudtl_st AS d (menucode, menudtlcode, menudtlseq, objectid)
      VALUES ($1, $2, nullif($3, '')::integer, $4::integer)
      ON CONFLICT ON CONSTRAINT smam_menudtl_st_pkey DO UPDATE SET menudtlseq = nullif($3, '')::integer, objectid = $4::integer;
    poutput := 'Menu item ' || $2 || ' saved.';
  ELSIF $6 = 'D' THEN
    DELETE FROM smim_ugroupaccess_tr a WHERE a.menucode = $1 AND a.menudtlcode = $2;
    DELETE FROM smam_menudtl_st d WHERE d.menucode = $1 AND d.menudtlcode = $2;
    poutput := 'Menu item ' || $2 || ' deleted.';
  END IF;
END $$;

-- User groups. A group's type is the access policy of its members: saving a group or a user keeps the
-- members (smim_ugroupdtl_st) of the groups so typed to the users holding that policy.
CREATE OR REPLACE FUNCTION smim_sync_group_members() RETURNS void LANGUAGE sql AS $$
  DELETE FROM smim_ugroupdtl_st d USING smim_ugroupmst_st g
    WHERE g.ugrpid = d.ugrpid AND g.ugrptype ~ '^[0-9]+$'
      AND NOT EXISTS (SELECT 1 FROM smim_userprofile_st u WHERE u.userid = d.userid AND u.uaccpolicyid = g.ugrptype::integer);
  INSERT INTO smim_ugroupdtl_st (ugrpid, userid)
    SELECT g.ugrpid, u.userid FROM smim_ugroupmst_st g JOIN smim_userprofile_st u ON g.ugrptype ~ '^[0-9]+$'
      AND u.uaccpolicyid = g.ugrptype::integer
  ON CONFLICT DO NOTHING $$;

CREATE OR REPLACE FUNCTION sp_getall_smim_ugroupmst_st(ugrpid text DEFAULT NULL)
RETURNS TABLE ("UGrpId" integer, "UGrpName" text, "UGrpStatus" text, "UGrpType" text, "Policy" text)
LANGUAGE sql STABLE AS $$
  SELECT g.ugrpid, g.ugrpname, g.ugrpstatus, g.ugrptype, p.description FROM smim_ugroupmst_st g
    LEFT JOIN smim_uaccess_policy_st p ON p.uaccpolicyid::text = g.ugrptype
  WHERE $1 = '%' OR g.ugrpid::text = $1 ORDER BY g.ugrpid $$;

CREATE OR REPLACE FUNCTION sp_dml_smim_ugroupmst_st(ugrpid text DEFAULT NULL, ugrpname text DEFAULT NULL,
  ugrpstatus text DEFAULT NULL, ugrptype text DEFAULT NULL, createdon text DEFAULT NULL, createdby text DEFAULT NULL,
  dmltype text DEFAULT NULL, INOUT poutput text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $7 = 'I' THEN
    INSERT INTO smim_ugroupmst_st (ugrpname, ugrpstatus, ugrptype, createdby) VALUES ($2, $3, $4, nullif($6, '')::integer)
      RETURNING smim_ugroupmst_st.ugrpid::text INTO poutput;
  ELSIF $7 = 'U' THEN
    UPDATE smim_ugroupmst_st g SET ugrpname = $2, ugrpstatus = $3, ugrptype = $4 WHERE g.ugrpid = $1::integer;
    poutput := $1;
  ELSIF $7 = 'D' THEN
    DELETE FROM smim_ugroupaccess_tr a WHERE a.ugrpid = $1::integer;
    DELETE FROM smim_ugroupdtl_st d WHERE d.ugrpid = $1::integer;
    DELETE FROM smim_ugroupmst_st g WHERE g.ugrpid = $1::integer;
    poutput := $1;
  END IF;
  PERFORM smim_sync_group_members();
END $$;

-- Table0: the menu; Table1: its items and whether the group may open them (its own row for the item,
-- else a grant of the whole menu)
CREATE OR REPLACE FUNCTION sp_getmenu_access(ugrpid text DEFAULT NULL, menucode text DEFAULT NULL,
  optionallow text DEFAULT NULL) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE menu refcursor; items refcursor;
BEGIN
  OPEN menu FOR SELECT m.menucode AS "MenuCode", m.description AS "Description" FROM smam_menumst_st m
    WHERE m.menucode = $2;
  RETURN NEXT menu;
  OPEN items FOR
    SELECT d.menudtlcode AS "MenuDtlCode", o.description AS "Description", coalesce(
      (SELECT a.optionallow FROM smim_ugroupaccess_tr a WHERE a.ugrpid::text = $1 AND a.menucode = d.menucode
         AND a.menudtlcode = d.menudtlcode ORDER BY a.ugrpaccess_id DESC LIMIT 1),
      (SELECT max(a.optionallow) FROM smim_ugroupaccess_tr a WHERE a.ugrpid::text = $1 AND a.menucode = d.menucode
         AND coalesce(a.menudtlcode, '') = ''), 'N') AS "Allow"
    FROM smam_menudtl_st d JOIN smam_objectmst_st o ON o.objectid = d.objectid
    WHERE d.menucode = $2 AND (coalesce($3, '%') = '%' OR $3 = 'Y') ORDER BY d.menudtlseq, d.menudtlcode;
  RETURN NEXT items;
END $$;

-- One row per group, menu and item (an empty item: the whole menu); saving again replaces the Allow
CREATE OR REPLACE FUNCTION sp_dml_smim_ugroupaccess_tr("ugrpaccess#" text DEFAULT NULL, ugrpid text DEFAULT NULL,
  menucode text DEFAULT NULL, menudtlcode text DEFAULT NULL, optionallow text DEFAULT NULL, dmltype text DEFAULT NULL,
  INOUT poutput text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM smim_ugroupaccess_tr a WHERE a.ugrpid = $2::integer AND a.menucode = $3
    AND coalesce(a.menudtlcode, '') = coalesce($4, '');
  IF $6 IN ('I', 'U') THEN
    INSERT INTO smim_ugroupaccess_tr (ugrpid, menucode, menudtlcode, optionallow)
      VALUES ($2::integer, $3, coalesce($4, ''), $5) RETURNING ugrpaccess_id::text INTO poutput;
  END IF;
END $$;

-- Access (password) policies
CREATE OR REPLACE FUNCTION sp_getall_smim_uaccess_policy_st(uaccpolicy text DEFAULT NULL, description text DEFAULT NULL)
RETURNS TABLE ("PolicyId" integer, "Description" text, "Min_PswdLen" integer, "Max_PswdLen" integer,
  "PswdExpiryDays" integer, "PswrdWrongLimit" integer) LANGUAGE sql STABLE AS $$
  SELECT p.uaccpolicyid, p.description, p.min_pswdlen, p.max_pswdlen, p.pswdexpirydays, p.pswrdwronglimit
  FROM smim_uaccess_policy_st p
  WHERE ($1 = '%' OR p.uaccpolicyid::text = $1) AND p.description ILIKE coalesce($2, '%') ORDER BY p.uaccpolicyid $$;

CREATE OR REPLACE FUNCTION sp_dml_smim_uaccess_policy_st(uaccpolicyid text DEFAULT NULL, description text DEFAULT NULL,
  minpass text DEFAULT NULL, maxpass text DEFAULT NULL, expireon text DEFAULT NULL, wronglimit text DEFAULT NULL,
  dmltype text DEFAULT NULL, INOUT poutput text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $7 = 'I' THEN
    INSERT INTO smim_uaccess_policy_st (description, min_pswdlen, max_pswdlen, pswdexpirydays, pswrdwronglimit)
      VALUES ($2, $3::integer, $4::integer, $5::integer, $6::integer)
      RETURNING smim_uaccess_policy_st.uaccpolicyid::text INTO poutput;
  ELSIF $7 = 'U' THEN
    UPDATE smim_uaccess_policy_st p SET description = $2, min_pswdlen = $3::integer, max_pswdlen = $4::integer,
      pswdexpirydays = $5::integer, pswrdwronglimit = $6::integer WHERE p.uaccpolicyid = $1::integer;
    poutput := $1;
  ELSIF $7 = 'D' THEN
    DELETE FROM smim_uaccess_policy_st p WHERE p.uaccpolicyid = $1::integer;
    poutput := $1;
  END IF;
END $$;

-- Users (status A active, F first login, B blocked); an update leaves the password when none is given
CREATE OR REPLACE FUNCTION sp_getall_smim_userprofile_st(usercode text DEFAULT NULL)
RETURNS TABLE ("UserId" integer, "UserName" text, "UserFaq1" text, "UserFaq2" text, "UserAns1" text, "UserAns2" text,
  "UserStatus" text, "UAccPolicyId" integer, "Policy" text) LANGUAGE sql STABLE AS $$
  SELECT u.userid, u.username, u.userfaq1, u.userfaq2, u.userans1, u.userans2, u.userstatus, u.uaccpolicyid,
    p.description
  FROM smim_userprofile_st u LEFT JOIN smim_uaccess_policy_st p ON p.uaccpolicyid = u.uaccpolicyid
  WHERE $1 = '%' OR u.userid::text = $1 ORDER BY u.userid $$;

CREATE OR REPLACE FUNCTION sp_dml_smim_userprofile_st(userid text DEFAULT NULL, username text DEFAULT NULL,
  userpassword text DEFAULT NULL, userfaq1 text DEFAULT NULL, userans1 text DEFAULT NULL, userfaq2 text DEFAULT NULL,
  userans2 text DEFAULT NULL, uaccpolicyid text DEFAULT NULL, userstatus text DEFAULT NULL, createdby text DEFAULT NULL,
  createdon text DEFAULT NULL, dmltype text DEFAULT NULL, INOUT poutput text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $12 = 'I' THEN
    INSERT INTO smim_userprofile_st (username, userpassword, userfaq1, userans1, userfaq2, userans2, uaccpolicyid,
        userstatus, createdby)
      VALUES ($2, $3, $4, $5, $6, $7, nullif($8, '0')::integer, $9, nullif($10, '0')::integer)
      RETURNING smim_userprofile_st.userid::text INTO poutput;
  ELSIF $12 = 'U' THEN
    UPDATE smim_userprofile_st u SET username = $2, userpassword = coalesce(nullif($3, ''), u.userpassword),
      userfaq1 = $4, userans1 = $5, userfaq2 = $6, userans2 = $7, uaccpolicyid = nullif($8, '0')::integer,
      userstatus = $9 WHERE u.userid = $1::integer;
    poutput := $1;
  ELSIF $12 = 'D' THEN
    DELETE FROM smim_ugroupdtl_st d WHERE d.userid = $1::integer;
    DELETE FROM smim_userprofile_st u WHERE u.userid = $1::integer;
    poutput := $1;
  END IF;
  PERFORM smim_sync_group_members();
END $$;

-- the seeded groups hold the users of policy 1 (Administrators) and 2 (Employees)
UPDATE smim_ugroupmst_st SET ugrptype = ugrpid::text WHERE ugrpid IN (1, 2);

-- Menu: the security pages under SEC; employees keep only Change Password there
UPDATE smim_ugroupaccess_tr SET menudtlcode = 'SEC_CHANGE_PASS' WHERE ugrpid = 2 AND menucode = 'SEC' AND menudtlcode = '';
CREATE FUNCTION pg_temp.menu_item(p_menu text, p_code text, p_seq integer, p_desc text, p_url text) RETURNS void
LANGUAGE sql AS $$
  INSERT INTO smam_objectmst_st (description, objectname, appcode, mdlcode) VALUES (p_desc, p_url, 'HRMS', p_menu);
  INSERT INTO smam_menudtl_st (menucode, menudtlcode, menudtlseq, objectid)
    SELECT p_menu, p_code, p_seq, max(objectid) FROM smam_objectmst_st $$;
SELECT pg_temp.menu_item('SEC', 'SEC_OBJECTS', 2, 'Objects', '/SMAM/Objects/Index.aspx'),
  pg_temp.menu_item('SEC', 'SEC_MENUS', 3, 'Menus', '/SMAM/Menu/Index.aspx'),
  pg_temp.menu_item('SEC', 'SEC_GROUPS', 4, 'User Groups', '/SMIM/User Group/Index.aspx'),
  pg_temp.menu_item('SEC', 'SEC_GROUP_ACCESS', 5, 'Group Menu Access', '/SMIM/Group Menu Access/GroupAccess.aspx'),
  pg_temp.menu_item('SEC', 'SEC_POLICIES', 6, 'User Access Policies', '/SMIM/User Access Policy/Index.aspx'),
  pg_temp.menu_item('SEC', 'SEC_USERS', 7, 'Users', '/SMIM/User Profile/Index.aspx'),
  pg_temp.menu_item('SEC', 'SEC_CONSOLE', 8, 'Security Console', '/Security_Administration/Login/Login.aspx');

-- Countries and states (dates shown dd-mm-yyyy, as the pages read them back from the grid)
CREATE TABLE slc_country (
  country_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, country_code text, title text, country_name text,
  date_from date, date_to date, last_updated_by integer, last_update_login integer, created_by integer
);
CREATE TABLE slc_state (
  state_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, country_id integer, title text, state_name text,
  date_from date, date_to date, last_updated_by integer, last_update_login integer, created_by integer
);

CREATE OR REPLACE FUNCTION sp_get_slc_country(country_id text DEFAULT NULL)
RETURNS TABLE ("COUNTRY_ID" integer, "TITLE" text, "COUNTRY_NAME" text, "DATE_FROM" text, "DATE_TO" text,
  "COUNTRY_CODE" text) LANGUAGE sql STABLE AS $$
  SELECT c.country_id, c.title, c.country_name, to_char(c.date_from, 'DD-MM-YYYY'), to_char(c.date_to, 'DD-MM-YYYY'),
    c.country_code FROM slc_country c WHERE $1 = '%' OR c.country_id::text = $1 ORDER BY c.country_name $$;

CREATE OR REPLACE FUNCTION sp_dml_slc_country(country_id text DEFAULT NULL, country_name text DEFAULT NULL,
  date_from date DEFAULT NULL, date_to date DEFAULT NULL, title text DEFAULT NULL, last_updated_by text DEFAULT NULL,
  last_update_login text DEFAULT NULL, created_by text DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT pout text DEFAULT NULL, country_code text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $9 = 'I' THEN
    INSERT INTO slc_country (country_code, title, country_name, date_from, date_to, last_updated_by, last_update_login, created_by)
      VALUES ($11, $5, $2, $3, $4, $6::integer, $7::integer, $8::integer) RETURNING slc_country.country_id::text INTO pout;
  ELSIF $9 = 'U' THEN
    UPDATE slc_country c SET country_code = $11, title = $5, country_name = $2, date_from = $3, date_to = $4,
      last_updated_by = $6::integer, last_update_login = $7::integer WHERE c.country_id = $1::integer;
    pout := $1;
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sp_get_slc_state(state_id text DEFAULT NULL)
RETURNS TABLE ("STATE_ID" integer, "STATE_NAME" text, "COUNTRY_ID" integer, "COUNTRY_NAME" text, "DATE_FROM" text,
  "DATE_TO" text, "TITLE" text) LANGUAGE sql STABLE AS $$
  SELECT s.state_id, s.state_name, s.country_id, c.country_name, to_char(s.date_from, 'DD-MM-YYYY'),
    to_char(s.date_to, 'DD-MM-YYYY'), s.title
  FROM slc_state s LEFT JOIN slc_country c ON c.country_id = s.country_id
  WHERE $1 = '%' OR s.state_id::text = $1 ORDER BY c.country_name, s.state_name $$;

CREATE OR REPLACE FUNCTION sp_dml_slc_state(state_id text DEFAULT NULL, state_name text DEFAULT NULL,
  date_from date DEFAULT NULL, date_to date DEFAULT NULL, title text DEFAULT NULL, last_updated_by text DEFAULT NULL,
  last_update_login text DEFAULT NULL, created_by text DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT pout text DEFAULT NULL, country_id text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $9 = 'I' THEN
    INSERT INTO slc_state (country_id, title, state_name, date_from, date_to, last_updated_by, last_update_login, created_by)
      VALUES ($11::integer, $5, $2, $3, $4, $6::integer, $7::integer, $8::integer) RETURNING slc_state.state_id::text INTO pout;
  ELSIF $9 = 'U' THEN
    UPDATE slc_state s SET country_id = $11::integer, title = $5, state_name = $2, date_from = $3, date_to = $4,
      last_updated_by = $6::integer, last_update_login = $7::integer WHERE s.state_id = $1::integer;
    pout := $1;
  END IF;
END $$;

INSERT INTO slc_country (country_code, title, country_name, date_from) VALUES ('PK', 'Pakistan', 'Pakistan', '2000-01-01');
SELECT pg_temp.menu_item('SYS', 'SYS_COUNTRY', 8, 'Countries', '/SYS/Country.aspx'),
  pg_temp.menu_item('SYS', 'SYS_STATE', 9, 'States', '/SYS/State.aspx');

-- Lookups (types are kept in capitals, as the type page sends them)
CREATE OR REPLACE FUNCTION sp_get_fnd_lookup_types(lookup_type text DEFAULT NULL)
RETURNS TABLE ("LOOKUP_TYPE" text, "APPLICATION_ID" integer, "MEANING" text, "DESCRIPTION" text,
  "CUSTOMIZATION_LEVEL" text) LANGUAGE sql STABLE AS $$
  SELECT t.lookup_type, t.application_id, t.meaning, t.description, t.customization_level FROM fnd_lookup_types t
  WHERE $1 = '%' OR t.lookup_type = upper($1) ORDER BY t.lookup_type $$;

CREATE OR REPLACE FUNCTION sp_dml_fnd_lookup_types(application_id text DEFAULT NULL, lookup_type text DEFAULT NULL,
  customization_level text DEFAULT NULL, meaning text DEFAULT NULL, description text DEFAULT NULL,
  created_by text DEFAULT NULL, last_updated_by text DEFAULT NULL, last_update_login text DEFAULT NULL,
  dml_type text DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF $9 = 'I' THEN
    INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description, created_by,
        last_updated_by, last_update_login)
      VALUES (upper($2), $1::integer, $3, $4, $5, $6::integer, $7::integer, $8::integer);
  ELSIF $9 = 'U' THEN
    UPDATE fnd_lookup_types t SET application_id = $1::integer, customization_level = $3, meaning = $4,
      description = $5, last_updated_by = $7::integer, last_update_login = $8::integer WHERE t.lookup_type = upper($2);
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sp_get_fnd_lookup_values(lookup_type text DEFAULT NULL, lookup_code text DEFAULT NULL)
RETURNS TABLE ("LOOKUP_CODE" text, "MEANING" text, "DESCRIPTION" text, "TAG" text, "START_DATE_ACTIVE" text,
  "END_DATE_ACTIVE" text, "ENABLED_FLAG" text) LANGUAGE sql STABLE AS $$
  SELECT v.lookup_code, v.meaning, v.description, v.tag, to_char(v.start_date_active, 'DD-MM-YYYY'),
    to_char(v.end_date_active, 'DD-MM-YYYY'), v.enabled_flag FROM fnd_lookup_values v
  WHERE v.lookup_type = upper($1) AND ($2 = '%' OR v.lookup_code = $2) ORDER BY v.lookup_code $$;

CREATE OR REPLACE FUNCTION sp_dml_fnd_lookup_values(lookup_type text DEFAULT NULL, lookup_code text DEFAULT NULL,
  meaning text DEFAULT NULL, description text DEFAULT NULL, enabled_flag text DEFAULT NULL,
  security_group_id text DEFAULT NULL, tag text DEFAULT NULL, start_date_active date DEFAULT NULL,
  end_date_active date DEFAULT NULL, attribute1 text DEFAULT NULL, attribute2 text DEFAULT NULL,
  attribute3 text DEFAULT NULL, attribute4 text DEFAULT NULL, attribute5 text DEFAULT NULL, created_by text DEFAULT NULL,
  last_updated_by text DEFAULT NULL, last_update_login text DEFAULT NULL, dml_type text DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF $18 = 'I' THEN
    INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, description, enabled_flag, security_group_id, tag,
        start_date_active, end_date_active, attribute1, attribute2, attribute3, attribute4, attribute5, created_by,
        last_updated_by, last_update_login)
      VALUES (upper($1), $2, $3, $4, $5, $6::integer, $7, $8, $9, $10, $11, $12, $13, $14, $15::integer, $16::integer,
        $17::integer);
  ELSIF $18 = 'U' THEN
    UPDATE fnd_lookup_values v SET meaning = $3, description = $4, enabled_flag = $5, tag = $7,
      start_date_active = $8, end_date_active = $9, attribute1 = $10, attribute2 = $11, attribute3 = $12,
      attribute4 = $13, attribute5 = $14, last_updated_by = $16::integer, last_update_login = $17::integer
    WHERE v.lookup_type = upper($1) AND v.lookup_code = $2;
  ELSIF $18 = 'D' THEN
    DELETE FROM fnd_lookup_values v WHERE v.lookup_type = upper($1) AND v.lookup_code = $2;
  END IF;
END $$;

-- Additional (flex) fields: the ATTRIBUTE columns of a table that its pages show, with their prompts
CREATE TABLE sys_atr_tables (
  sat_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, table_name text, description text, date_from date,
  date_to date
);
CREATE TABLE sys_atr_tables_col (
  satc_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, sat_id integer, col_name text, prompt text,
  length integer, seq_no integer, description text, date_from date, date_to date
);

CREATE OR REPLACE FUNCTION sp_get_sys_atr_tables(sat_id text DEFAULT NULL)
RETURNS TABLE ("SAT_ID" integer, "TABLE_NAME" text, "DESCRIPTION" text, "DATE_FROM" text, "DATE_TO" text)
LANGUAGE sql STABLE AS $$
  SELECT t.sat_id, t.table_name, t.description, to_char(t.date_from, 'DD-MM-YYYY'), to_char(t.date_to, 'DD-MM-YYYY')
  FROM sys_atr_tables t WHERE $1 = '%' OR t.sat_id::text = $1 ORDER BY t.table_name $$;

CREATE OR REPLACE FUNCTION sp_dml_sys_atr_tables(sat_id text DEFAULT NULL, table_name text DEFAULT NULL,
  description text DEFAULT NULL, date_from date DEFAULT NULL, dml_type text DEFAULT NULL, date_to date DEFAULT NULL,
  INOUT pout text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $5 = 'I' THEN
    INSERT INTO sys_atr_tables (table_name, description, date_from, date_to) VALUES ($2, $3, $4, $6)
      RETURNING sys_atr_tables.sat_id::text INTO pout;
  ELSIF $5 = 'U' THEN
    UPDATE sys_atr_tables t SET table_name = $2, description = $3, date_from = $4, date_to = $6
      WHERE t.sat_id = $1::integer;
    pout := $1;
  ELSIF $5 = 'D' THEN
    DELETE FROM sys_atr_tables_col c WHERE c.sat_id = $1::integer;
    DELETE FROM sys_atr_tables t WHERE t.sat_id = $1::integer;
    pout := $1;
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sp_get_sys_atr_tables_col(sat_id text DEFAULT NULL, satc_id text DEFAULT NULL)
RETURNS TABLE ("SATC_ID" integer, "COL_NAME" text, "PROMPT" text, "LENGTH" integer, "DESCRIPTION" text,
  "SEQ_NO" integer, "DATE_FROM" text, "DATE_TO" text) LANGUAGE sql STABLE AS $$
  SELECT c.satc_id, c.col_name, c.prompt, c.length, c.description, c.seq_no, to_char(c.date_from, 'DD-MM-YYYY'),
    to_char(c.date_to, 'DD-MM-YYYY')
  FROM sys_atr_tables_col c WHERE c.sat_id::text = $1 AND ($2 = '%' OR c.satc_id::text = $2) ORDER BY c.seq_no $$;

CREATE OR REPLACE FUNCTION sp_dml_sys_atr_tables_col(sat_id text DEFAULT NULL, satc_id text DEFAULT NULL,
  col_name text DEFAULT NULL, prompt text DEFAULT NULL, length text DEFAULT NULL, seq_no text DEFAULT NULL,
  description text DEFAULT NULL, date_from date DEFAULT NULL, dml_type text DEFAULT NULL, date_to date DEFAULT NULL,
  INOUT pout text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $9 = 'I' THEN
    INSERT INTO sys_atr_tables_col (sat_id, col_name, prompt, length, seq_no, description, date_from, date_to)
      VALUES ($1::integer, $3, $4, nullif($5, '')::integer, nullif($6, '')::integer, $7, $8, $10)
      RETURNING sys_atr_tables_col.satc_id::text INTO pout;
  ELSIF $9 = 'U' THEN
    UPDATE sys_atr_tables_col c SET col_name = $3, prompt = $4, length = nullif($5, '')::integer,
      seq_no = nullif($6, '')::integer, description = $7, date_from = $8, date_to = $10 WHERE c.satc_id = $2::integer;
    pout := $2;
  ELSIF $9 = 'D' THEN
    DELETE FROM sys_atr_tables_col c WHERE c.satc_id = $2::integer;
    pout := $2;
  END IF;
END $$;

-- The additional fields a page of @TABLE shows (active on @DATE, else today); the page fills in value
CREATE OR REPLACE FUNCTION sp_bind_add_field("table" text DEFAULT NULL, date text DEFAULT NULL)
RETURNS TABLE ("COL_NAME" text, "PROMPT" text, "LENGTH" integer, value text) LANGUAGE sql STABLE AS $$
  SELECT c.col_name, c.prompt, c.length, NULL::text FROM sys_atr_tables t JOIN sys_atr_tables_col c ON c.sat_id = t.sat_id
  WHERE upper(t.table_name) = upper($1)
    AND coalesce(nullif($2, '')::date, current_date) BETWEEN coalesce(t.date_from, '-infinity') AND coalesce(t.date_to, 'infinity')
    AND coalesce(nullif($2, '')::date, current_date) BETWEEN coalesce(c.date_from, '-infinity') AND coalesce(c.date_to, 'infinity')
  ORDER BY c.seq_no, c.satc_id $$;

SELECT pg_temp.menu_item('SYS', 'SYS_LOOKUP', 2, 'Lookups', '/SYS/Lookup/Index.aspx'),
  pg_temp.menu_item('SYS', 'SYS_FLEX', 6, 'Additional Fields', '/SYS/Flex Field Setup/Index.aspx');

-- Data groups (data-access scopes): a group of business group / location scopes
CREATE TABLE sys_datagroup_mst (
  dg_code text PRIMARY KEY, dg_name text, description text, date_from date, date_to date, last_updated_by integer,
  last_update_login integer, created_by integer
);
CREATE SEQUENCE sys_datagroup_seq;
CREATE TABLE sys_datagroup_dtl (
  dgd_code text PRIMARY KEY, dg_code text, business_group_id integer, location_id integer, eff_start_date date,
  eff_end_date date, date_from date, date_to date, last_updated_by integer, last_update_login integer, created_by integer
);

CREATE OR REPLACE FUNCTION sp_get_sys_datagroup_mst(dg_code text DEFAULT NULL)
RETURNS TABLE ("DG_CODE" text, "DG_NAME" text, "DESCRIPTION" text) LANGUAGE sql STABLE AS $$
  SELECT g.dg_code, g.dg_name, g.description FROM sys_datagroup_mst g WHERE $1 = '%' OR g.dg_code = $1
  ORDER BY g.dg_name $$;

-- I returns the new code, U and D the code given
CREATE OR REPLACE FUNCTION sp_dml_sys_datagroup_mst(dg_code text DEFAULT NULL, dg_name text DEFAULT NULL,
  description text DEFAULT NULL, date_from date DEFAULT NULL, date_to date DEFAULT NULL, last_updated_by text DEFAULT NULL,
  last_update_login text DEFAULT NULL, created_by text DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT pout text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $9 = 'I' THEN
    INSERT INTO sys_datagroup_mst (dg_code, dg_name, description, date_from, date_to, last_updated_by, last_update_login, created_by)
      VALUES ('DG' || nextval('sys_datagroup_seq'), $2, $3, $4, $5, $6::integer, $7::integer, $8::integer)
      RETURNING sys_datagroup_mst.dg_code INTO pout;
  ELSIF $9 = 'U' THEN
    UPDATE sys_datagroup_mst g SET dg_name = $2, description = $3, last_updated_by = $6::integer,
      last_update_login = $7::integer WHERE g.dg_code = $1;
    pout := $1;
  ELSIF $9 = 'D' THEN
    DELETE FROM sys_datagroup_dtl d WHERE d.dg_code = $1;
    DELETE FROM sys_datagroup_mst g WHERE g.dg_code = $1;
    pout := $1;
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sp_get_sys_datagroup_dtl(dgd_code text DEFAULT NULL, dg_code text DEFAULT NULL)
RETURNS TABLE ("DGD_CODE" text, "BUSINESS_GROUP_ID" integer, "BUSINESS_GROUP_NAME" text, "LOCATION_ID" integer,
  "LOCATION" text, "EFF_START_DATE" text, "EFF_END_DATE" text) LANGUAGE sql STABLE AS $$
  SELECT d.dgd_code, d.business_group_id, b.business_group_name, d.location_id, l.description,
    to_char(d.eff_start_date, 'DD-MM-YYYY'), to_char(d.eff_end_date, 'DD-MM-YYYY')
  FROM sys_datagroup_dtl d LEFT JOIN hr_business_group b ON b.business_group_id = d.business_group_id
    LEFT JOIN hr_locations l ON l.location_id = d.location_id
  WHERE d.dg_code = $2 AND ($1 = '%' OR d.dgd_code = $1) ORDER BY d.dgd_code $$;

CREATE OR REPLACE FUNCTION sp_dml_sys_datagroup_dtl(dgd_code text DEFAULT NULL, business_group_id text DEFAULT NULL,
  location_id text DEFAULT NULL, eff_start_date date DEFAULT NULL, eff_end_date date DEFAULT NULL,
  date_from date DEFAULT NULL, date_to date DEFAULT NULL, last_updated_by text DEFAULT NULL,
  last_update_login text DEFAULT NULL, created_by text DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT pout text DEFAULT NULL, dg_code text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $11 = 'I' THEN
    INSERT INTO sys_datagroup_dtl (dgd_code, dg_code, business_group_id, location_id, eff_start_date, eff_end_date,
        date_from, date_to, last_updated_by, last_update_login, created_by)
      VALUES ($13 || '-' || nextval('sys_datagroup_seq'), $13, $2::integer, $3::integer, $4, $5, $6, $7, $8::integer,
        $9::integer, $10::integer) RETURNING sys_datagroup_dtl.dgd_code INTO pout;
  ELSIF $11 = 'U' THEN
    UPDATE sys_datagroup_dtl d SET business_group_id = $2::integer, location_id = $3::integer, eff_start_date = $4,
      eff_end_date = $5, last_updated_by = $8::integer, last_update_login = $9::integer WHERE d.dgd_code = $1;
    pout := $1;
  ELSIF $11 = 'D' THEN
    DELETE FROM sys_datagroup_dtl d WHERE d.dgd_code = $1;
    pout := $1;
  END IF;
END $$;

-- Responsibilities (a menu with a data group) and the users given them
CREATE TABLE sys_responsibility (
  resp_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, resp_name text, description text, menucode text,
  dg_code text, date_from date, date_to date, last_updated_by integer, last_update_login integer, created_by integer
);
CREATE TABLE sys_user_responsibility (
  resp_id integer, userid integer, date_from date, date_to date, last_updated_by integer, last_update_login integer,
  created_by integer, PRIMARY KEY (resp_id, userid)
);
-- admin and employee: a responsibility whose data group covers the seeded business group (their data-access scope)
INSERT INTO sys_datagroup_mst (dg_code, dg_name, description) VALUES ('DG0', 'Main Business Group', 'All of the seeded business group');
INSERT INTO sys_datagroup_dtl (dgd_code, dg_code, business_group_id) VALUES ('DG0-0', 'DG0', 1);
WITH r AS (INSERT INTO sys_responsibility (resp_name, description, dg_code) VALUES ('Main Business Group', 'Main Business Group data', 'DG0')
  RETURNING resp_id)
INSERT INTO sys_user_responsibility (resp_id, userid, created_by) SELECT r.resp_id, u.userid, 1 FROM r, (VALUES (1), (2)) u(userid);

CREATE OR REPLACE FUNCTION sp_get_sys_responsibility(resp_id text DEFAULT NULL)
RETURNS TABLE ("RESP_ID" integer, "RESP_NAME" text, "DESCRIPTION" text, "MENUCODE" text, "MENU" text, "DG_CODE" text,
  "DG_NAME" text) LANGUAGE sql STABLE AS $$
  SELECT r.resp_id, r.resp_name, r.description, r.menucode, m.description, r.dg_code, g.dg_name
  FROM sys_responsibility r LEFT JOIN smam_menumst_st m ON m.menucode = r.menucode
    LEFT JOIN sys_datagroup_mst g ON g.dg_code = r.dg_code
  WHERE $1 = '%' OR r.resp_id::text = $1 ORDER BY r.resp_name $$;

CREATE OR REPLACE FUNCTION sp_dml_sys_responsibility(resp_id text DEFAULT NULL, resp_name text DEFAULT NULL,
  description text DEFAULT NULL, date_from date DEFAULT NULL, date_to date DEFAULT NULL, last_updated_by text DEFAULT NULL,
  last_update_login text DEFAULT NULL, created_by text DEFAULT NULL, menucode text DEFAULT NULL, dg_code text DEFAULT NULL,
  dml_type text DEFAULT NULL, INOUT pout text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $11 = 'I' THEN
    INSERT INTO sys_responsibility (resp_name, description, menucode, dg_code, date_from, date_to, last_updated_by,
        last_update_login, created_by)
      VALUES ($2, $3, nullif($9, ''), nullif($10, ''), $4, $5, $6::integer, $7::integer, $8::integer)
      RETURNING sys_responsibility.resp_id::text INTO pout;
  ELSIF $11 = 'U' THEN
    UPDATE sys_responsibility r SET resp_name = $2, description = $3, menucode = nullif($9, ''), dg_code = nullif($10, ''),
      last_updated_by = $6::integer, last_update_login = $7::integer WHERE r.resp_id = $1::integer;
    pout := $1;
  ELSIF $11 = 'D' THEN
    DELETE FROM sys_user_responsibility u WHERE u.resp_id = $1::integer;
    DELETE FROM sys_responsibility r WHERE r.resp_id = $1::integer;
    pout := $1;
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sp_get_sys_user_responsibility(userid text DEFAULT NULL, resp_id text DEFAULT NULL)
RETURNS TABLE ("RESP_ID" integer, "RESP_NAME" text, "DATE_FROM" text, "DATE_TO" text) LANGUAGE sql STABLE AS $$
  SELECT u.resp_id, r.resp_name, to_char(u.date_from, 'DD-MM-YYYY'), to_char(u.date_to, 'DD-MM-YYYY')
  FROM sys_user_responsibility u JOIN sys_responsibility r ON r.resp_id = u.resp_id
  WHERE u.userid::text = $1 AND ($2 = '%' OR u.resp_id::text = $2) ORDER BY r.resp_name $$;

CREATE OR REPLACE FUNCTION sp_dml_sys_user_responsibility(resp_id text DEFAULT NULL, userid text DEFAULT NULL,
  date_from date DEFAULT NULL, date_to date DEFAULT NULL, last_updated_by text DEFAULT NULL,
  last_update_login text DEFAULT NULL, created_by text DEFAULT NULL, dml_type text DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF $8 = 'I' THEN
    INSERT INTO sys_user_responsibility (resp_id, userid, date_from, date_to, last_updated_by, last_update_login, created_by)
      VALUES ($1::integer, $2::integer, $3, $4, $5::integer, $6::integer, $7::integer);
  ELSIF $8 = 'U' THEN
    UPDATE sys_user_responsibility u SET date_from = $3, date_to = $4, last_updated_by = $5::integer,
      last_update_login = $6::integer WHERE u.resp_id = $1::integer AND u.userid = $2::integer;
  ELSIF $8 = 'D' THEN
    DELETE FROM sys_user_responsibility u WHERE u.resp_id = $1::integer AND u.userid = $2::integer;
  END IF;
END $$;

-- Key flex segments (a segment column of the costing flex field) and the screens that show them
CREATE TABLE sys_flex_segments (
  seg_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, seg_code integer, seg_name text, seg_prompt text,
  seg_column text, seg_value_set text, is_enable text, is_visible text, qualifier_lookup_type text,
  last_updated_by integer, created_by integer, last_update_login integer
);
CREATE TABLE sys_flex_segments_qlf (
  seg_id integer, screen_name text, creation_date timestamp, created_by integer
);

CREATE OR REPLACE FUNCTION sp_get_sys_flex_segments(seg_id text DEFAULT NULL, lookup_type text DEFAULT NULL)
RETURNS TABLE ("SEG_ID" integer, "SEG_CODE" integer, "SEG_NAME" text, "SEG_PROMPT" text, "SEG_COLUMN" text,
  "SEG_VALUE_SET" text, "IS_ENABLE" text, "IS_VISIBLE" text) LANGUAGE sql STABLE AS $$
  SELECT s.seg_id, s.seg_code, s.seg_name, s.seg_prompt, s.seg_column, s.seg_value_set, s.is_enable, s.is_visible
  FROM sys_flex_segments s WHERE ($1 = '%' OR s.seg_id::text = $1) AND s.qualifier_lookup_type = $2
  ORDER BY s.seg_code $$;

CREATE OR REPLACE FUNCTION sp_dml_sys_flex_segments(seg_id text DEFAULT NULL, seg_code text DEFAULT NULL,
  seg_name text DEFAULT NULL, seg_prompt text DEFAULT NULL, seg_column text DEFAULT NULL, seg_value_set text DEFAULT NULL,
  is_enable text DEFAULT NULL, is_visible text DEFAULT NULL, last_updated_by text DEFAULT NULL,
  created_by text DEFAULT NULL, last_update_login text DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT pout text DEFAULT NULL, qualifier_lookup_type text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF $12 = 'I' THEN
    INSERT INTO sys_flex_segments (seg_code, seg_name, seg_prompt, seg_column, seg_value_set, is_enable, is_visible,
        qualifier_lookup_type, last_updated_by, created_by, last_update_login)
      VALUES ($2::integer, $3, $4, $5, nullif($6, ''), $7, $8, $14, $9::integer, $10::integer, $11::integer)
      RETURNING sys_flex_segments.seg_id::text INTO pout;
  ELSIF $12 = 'U' THEN
    UPDATE sys_flex_segments s SET seg_code = $2::integer, seg_name = $3, seg_prompt = $4, seg_column = $5,
      seg_value_set = nullif($6, ''), is_enable = $7, is_visible = $8, last_updated_by = $9::integer,
      last_update_login = $11::integer WHERE s.seg_id = $1::integer;
    pout := $1;
  ELSIF $12 = 'D' THEN
    DELETE FROM sys_flex_segments_qlf q WHERE q.seg_id = $1::integer;
    DELETE FROM sys_flex_segments s WHERE s.seg_id = $1::integer;
    pout := $1;
  END IF;
END $$;

-- The screens of @lookup_type, checked where segment @seg_id shows
CREATE OR REPLACE FUNCTION sp_bind_segment_qualifier(seg_id text DEFAULT NULL, lookup_type text DEFAULT NULL)
RETURNS TABLE ("SCREEN_NAME" text, "DESCRIPTION" text, "CHECKED" text) LANGUAGE sql STABLE AS $$
  SELECT v.lookup_code, v.meaning, CASE WHEN EXISTS (SELECT 1 FROM sys_flex_segments_qlf q
      WHERE q.seg_id::text = $1 AND q.screen_name = v.lookup_code) THEN 'Y' ELSE 'N' END
  FROM fnd_lookup_values v WHERE v.lookup_type = $2 ORDER BY v.lookup_code $$;

INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('SEGMENT_LST', 1, 'S', 'Segment columns', 'Columns that hold the segments of a key flex field'),
  ('COS_SCRN_LST', 1, 'S', 'Costing screens', 'Screens that show the costing segments');
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
SELECT 'SEGMENT_LST', 'SEGMENT' || n, 'Segment ' || n, 'Y', date '2000-01-01' FROM generate_series(1, 10) n;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
VALUES ('COS_SCRN_LST', 'HR_ORGANIZATION_UNITS', 'Organizations', 'Y', '2000-01-01'),
  ('COS_SCRN_LST', 'PAY_PAYROLLS', 'Payrolls', 'Y', '2000-01-01'),
  ('COS_SCRN_LST', 'PAY_ELEMENT_LINKS', 'Element links', 'Y', '2000-01-01'),
  ('COS_SCRN_LST', 'PAY_ELEMENT_ENTRIES', 'Element entries', 'Y', '2000-01-01'),
  ('COS_SCRN_LST', 'PER_ALL_ASSIGNMENTS', 'Assignments', 'Y', '2000-01-01');

SELECT pg_temp.menu_item('SYS', 'SYS_DATAGROUP', 3, 'Data Groups', '/SYS/Data Group/Index.aspx'),
  pg_temp.menu_item('SYS', 'SYS_RESP', 4, 'Responsibilities', '/SYS/RESPONSIBILITY/Index.aspx'),
  pg_temp.menu_item('SYS', 'SYS_SEGMENT', 7, 'Key Flex Segments', '/SYS/Segment/Index.aspx');
