-- HR people, reports and attendance: the employee master and what hangs on a person
-- (assignment, addresses, contacts, attachments, qualifications, previous employers, bank accounts, projects,
-- end of employment), the employee reports, and attendance entered by hand. Written as 01_core.sql is:
-- procedures are functions with the callers' parameter names, result columns in the spelling the pages read.

SELECT setval(pg_get_serial_sequence('per_all_people', 'person_id'), (SELECT max(person_id) FROM per_all_people));
SELECT setval(pg_get_serial_sequence('per_all_assignments', 'assignment_id'), (SELECT max(assignment_id) FROM per_all_assignments));

-- Lookups the people pages bind
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('SL_PER_TYPE', 1, 'S', 'Person types', 'Kinds of person (3 and 4 are applicants)'),
  ('PER_TITLE', 1, 'U', 'Titles', 'Title of a person'), ('NATION_LS', 1, 'U', 'Nationalities', 'Nationality'),
  ('BLOOD_TYPE', 1, 'S', 'Blood types', 'Blood type'), ('TOBACCO', 1, 'S', 'Tobacco use', 'Uses tobacco'),
  ('BENEFIT_GRP', 1, 'U', 'Benefit groups', 'Benefit group'), ('MARITAL_STATUS', 1, 'S', 'Marital status', 'Marital status')
ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
SELECT t, c, m, 'Y', '2000-01-01' FROM (VALUES ('SL_PER_TYPE', '1', 'Employee'), ('SL_PER_TYPE', '2', 'Ex-employee'),
  ('SL_PER_TYPE', '3', 'Applicant'), ('SL_PER_TYPE', '4', 'Ex-applicant'), ('PER_TITLE', 'MR', 'Mr.'),
  ('PER_TITLE', 'MS', 'Ms.'), ('PER_TITLE', 'MRS', 'Mrs.'), ('PER_TITLE', 'DR', 'Dr.'), ('NATION_LS', 'PK', 'Pakistani'),
  ('NATION_LS', 'GB', 'British'), ('NATION_LS', 'US', 'American'), ('BLOOD_TYPE', 'A+', 'A+'), ('BLOOD_TYPE', 'B+', 'B+'),
  ('BLOOD_TYPE', 'O+', 'O+'), ('BLOOD_TYPE', 'AB+', 'AB+'), ('TOBACCO', 'N', 'No'), ('TOBACCO', 'Y', 'Yes'),
  ('BENEFIT_GRP', '1', 'Staff'), ('BENEFIT_GRP', '2', 'Management'), ('MARITAL_STATUS', 'S', 'Single'),
  ('MARITAL_STATUS', 'M', 'Married'), ('MARITAL_STATUS', 'W', 'Widowed')) v(t, c, m)
ON CONFLICT DO NOTHING;
UPDATE per_all_people SET person_type_id = 1 WHERE person_type_id IS NULL;

-- People valid at @DATE ('%' lists them all), with their primary assignment then. An ended row's end date
-- comes as yyyy-mm-dd: the page makes it the working date, which is kept in that form
CREATE OR REPLACE FUNCTION sp_get_per_all_people(person_id text DEFAULT NULL, userid text DEFAULT NULL,
  date timestamp DEFAULT NULL)
RETURNS TABLE ("PERSON_ID" integer, "BUSINESS_GROUP_ID" integer, "PERSON_TYPE_ID" integer, "PERSON_TYPE" text,
  "EMPLOYEE_NUMBER" text, "TITLE" text, "FIRST_NAME" text, "MIDDLE_NAMES" text, "LAST_NAME" text, "FULL_NAME" text,
  "DATE_OF_BIRTH" text, "Age" integer, "START_DATE" text, "APPLICANT_NUMBER" text, "SEX" text,
  "BACKGROUND_DATE_CHECK" text, "BLOOD_TYPE" text, "EMAIL_ADDRESS" text, "HOLD_APPLICANT_DATE_UNTIL" text,
  "HONORS" text, "INTERNAL_LOCATION" text, "KNOWN_AS" text, "LAST_MEDICAL_TEST_BY" integer,
  "LAST_MEDICAL_TEST_DATE" text, "MAILSTOP" text, "MARITAL_STATUS" text, "NATIONALITY" text,
  "NATIONAL_IDENTIFIER" text, "OFFICE_NUMBER" text, "PREVIOUS_LAST_NAME" text, "REHIRE_REASON" text,
  "REHIRE_RECOMMENDATION" text, "RESUME_EXISTS" text, "RESUME_LAST_UPDATED" text, "REGISTERED_DISABLED_FLAG" text,
  "COORD_BEN_MED_PLN_NO" text, "DPDNT_ADOPTION_DATE" text, "RECEIPT_OF_DEATH_CERT_DATE" text,
  "USES_TOBACCO_FLAG" text, "ORIGINAL_DATE_OF_HIRE" text, "TOWN_OF_BIRTH" text, "REGION_OF_BIRTH" text,
  "COUNTRY_OF_BIRTH" text, "EFFECTIVE_START_DATE" text, "EFFECTIVE_END_DATE" text, "BENEFIT_GROUP_ID" integer,
  "ASSIGNMENT_ID" integer) LANGUAGE sql STABLE AS $$
  SELECT p.person_id, p.business_group_id, p.person_type_id, t.meaning, p.employee_number, p.title, p.first_name,
    p.middle_names, p.last_name, p.full_name, to_char(p.date_of_birth, 'DD-MM-YYYY'),
    extract(year FROM age(d.d, p.date_of_birth))::integer, to_char(p.start_date, 'DD-MM-YYYY'), p.applicant_number,
    p.sex, to_char(p.background_date_check, 'DD-MM-YYYY'), p.blood_type, p.email_address,
    to_char(p.hold_applicant_date_until, 'DD-MM-YYYY'), p.honors, p.internal_location, p.known_as,
    p.last_medical_test_by, to_char(p.last_medical_test_date, 'DD-MM-YYYY'), p.mailstop, p.marital_status,
    p.nationality, p.national_identifier, p.office_number, p.previous_last_name, p.rehire_reason,
    p.rehire_recommendation, p.resume_exists, to_char(p.resume_last_updated, 'DD-MM-YYYY'),
    p.registered_disabled_flag, p.coord_ben_med_pln_no, to_char(p.dpdnt_adoption_date, 'DD-MM-YYYY'),
    to_char(p.receipt_of_death_cert_date, 'DD-MM-YYYY'), p.uses_tobacco_flag,
    to_char(p.original_date_of_hire, 'DD-MM-YYYY'), p.town_of_birth, p.region_of_birth, p.country_of_birth,
    to_char(p.effective_start_date, 'DD-MM-YYYY'), to_char(p.effective_end_date, 'YYYY-MM-DD'), p.benefit_group_id,
    (SELECT a.assignment_id FROM per_all_assignments a WHERE a.person_id = p.person_id
       AND d.d BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity')
     ORDER BY a.primary_flag = 'Y' DESC, a.effective_start_date DESC LIMIT 1)
  FROM per_all_people p CROSS JOIN (SELECT coalesce($3, current_date)::date) d(d)
    LEFT JOIN fnd_lookup_values t ON t.lookup_type = 'SL_PER_TYPE' AND t.lookup_code = p.person_type_id::text
  WHERE p.person_id::text LIKE $1 AND d.d BETWEEN p.effective_start_date AND coalesce(p.effective_end_date, 'infinity')
  ORDER BY p.employee_number, p.person_id $$;

-- Saves a person: I new, U corrects the row valid at @DATE, H ends that row the day before @DATE and starts a
-- new one there (a row that starts on @DATE is corrected)
-- (117 parameters: more than PostgreSQL takes, so the stand-in passes them as one object, @params)
CREATE OR REPLACE FUNCTION sp_dml_per_all_people(params jsonb DEFAULT NULL, INOUT pout text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
  r per_all_people := jsonb_populate_record(NULL::per_all_people,
    (SELECT jsonb_object_agg(k, nullif(v, '')) FROM jsonb_each_text(params) e(k, v)));
  d date := coalesce(nullif(params->>'date', '')::date, current_date);
  cur per_all_people;
BEGIN
  SELECT * INTO cur FROM per_all_people p WHERE p.person_id = r.person_id
    AND d BETWEEN p.effective_start_date AND coalesce(p.effective_end_date, 'infinity')
  ORDER BY p.effective_start_date DESC LIMIT 1;
  IF params->>'dml_type' = 'H' AND cur.effective_start_date < d THEN
    UPDATE per_all_people p SET effective_end_date = d - 1
    WHERE p.person_id = r.person_id AND p.effective_start_date = cur.effective_start_date;
    r.effective_start_date := d; r.effective_end_date := NULL;
  ELSIF params->>'dml_type' IN ('U', 'H') THEN
    DELETE FROM per_all_people p WHERE p.person_id = r.person_id AND p.effective_start_date = cur.effective_start_date;
    r.effective_end_date := cur.effective_end_date;
  ELSE
    r.person_id := nextval(pg_get_serial_sequence('per_all_people', 'person_id'));
  END IF;
  r.created_by := coalesce(cur.created_by, r.created_by);
  INSERT INTO per_all_people SELECT (r).*;
  pout := r.person_id::text;
END $$;

-- Attachments of a person (profile pictures, documents): I, U, D by @att_id
CREATE OR REPLACE FUNCTION sp_dml_hr_attachments(att_id integer DEFAULT NULL, att_type text DEFAULT NULL,
  att_name text DEFAULT NULL, att_physical_file_path text DEFAULT NULL, person_id integer DEFAULT NULL,
  tag_name text DEFAULT NULL, ref_id text DEFAULT NULL, is_current_profile text DEFAULT NULL,
  last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL,
  dml_type text DEFAULT NULL, INOUT pout text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO hr_attachments AS h (att_type, att_name, att_physical_file_path, person_id, tag_name, ref_id,
      is_current_profile, last_updated_by, last_update_login, created_by)
    VALUES ($2, $3, $4, $5, $6, $7, $8, $9, $10, $11) RETURNING h.att_id INTO att_id;
  ELSIF dml_type = 'U' THEN
    UPDATE hr_attachments h SET (att_type, att_name, att_physical_file_path, person_id, tag_name, ref_id,
      is_current_profile, last_updated_by, last_update_login) = ($2, $3, coalesce(nullif($4, ''), h.att_physical_file_path),
      $5, $6, $7, $8, $9, $10)
    WHERE h.att_id = $1;
  ELSIF dml_type = 'D' THEN
    DELETE FROM hr_attachments h WHERE h.att_id = $1;
  END IF;
  pout := $1::text;
END $$;

-- Assignments. Lookups the assignment page binds
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('ASSIGN_STATUS', 1, 'S', 'Assignment statuses', 'Status of an assignment'),
  ('EMP_CATEGORY', 1, 'U', 'Employee categories', 'Category of an employee'),
  ('ASSGN_CATEGORY', 1, 'U', 'Assignment categories', 'Full or part time'), ('PER_GROUP', 1, 'U', 'People groups', 'People group')
ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
SELECT t, c, m, 'Y', '2000-01-01' FROM (VALUES ('ASSIGN_STATUS', '1', 'Active Assignment'),
  ('ASSIGN_STATUS', '2', 'Suspended Assignment'), ('ASSIGN_STATUS', '3', 'Terminated Assignment'),
  ('EMP_CATEGORY', 'P', 'Permanent'), ('EMP_CATEGORY', 'C', 'Contract'), ('ASSGN_CATEGORY', 'FT', 'Full time'),
  ('ASSGN_CATEGORY', 'PT', 'Part time'), ('PER_GROUP', '1', 'Head office staff'), ('PER_GROUP', '2', 'Field staff')) v(t, c, m)
ON CONFLICT DO NOTHING;

-- The assignment valid at @DATE, with its supervisor's name and number
CREATE OR REPLACE FUNCTION sp_get_per_all_assignments(assignment_id text DEFAULT NULL, date timestamp DEFAULT NULL)
RETURNS TABLE ("ASSIGNMENT_ID" integer, "PERSON_ID" integer, "EFFECTIVE_START_DATE" text, "EFFECTIVE_END_DATE" text,
  "GRADE_ID" integer, "POSITION_ID" integer, "JOB_ID" integer, "ASSIGNMENT_STATUS_TYPE_ID" integer, "PAYROLL_ID" integer,
  "LOCATION_ID" integer, "SUPERVISOR_ID" integer, "Supervisor_Emp_Number" text, "Supervisor_Name" text,
  "ORGANIZATION_ID" integer, "PEOPLE_GROUP_ID" integer, "PAY_BASIS_ID" integer, "ATTRIBUTE1" text,
  "ASSIGNMENT_NUMBER" text, "CHANGE_REASON" text, "DATE_PROBATION_END" text, "EMPLOYMENT_CATEGORY" text,
  "FREQUENCY" text, "INTERNAL_ADDRESS_LINE" text, "NORMAL_HOURS" numeric, "PERF_REVIEW_PERIOD" numeric,
  "PERF_REVIEW_PERIOD_FREQUENCY" text, "PROBATION_PERIOD" numeric, "PROBATION_UNIT" text, "SAL_REVIEW_PERIOD" numeric,
  "SAL_REVIEW_PERIOD_FREQUENCY" text, "TIME_NORMAL_FINISH" text, "TIME_NORMAL_START" text, "NOTICE_PERIOD" numeric,
  balance_account text, "NOTICE_PERIOD_UOM" text, "EMPLOYEE_CATEGORY" text, "WORK_AT_HOME" text, "MANAGER_FLAG" text,
  "PRIMARY_FLAG" text, "SUPERVISOR_ASSIGNMENT_ID" integer, "PROJECTED_ASSIGNMENT_END" text)
LANGUAGE sql STABLE AS $$
  SELECT a.assignment_id, a.person_id, to_char(a.effective_start_date, 'DD-MM-YYYY'), to_char(a.effective_end_date, 'DD-MM-YYYY'),
    a.grade_id, a.position_id, a.job_id, a.assignment_status_type_id, a.payroll_id, a.location_id, a.supervisor_id,
    s.employee_number, s.full_name, a.organization_id, a.people_group_id, a.pay_basis_id, a.attribute1,
    a.assignment_number, a.change_reason, to_char(a.date_probation_end, 'DD-MM-YYYY'), a.employment_category,
    a.frequency, a.internal_address_line, a.normal_hours, a.perf_review_period, a.perf_review_period_frequency,
    a.probation_period, a.probation_unit, a.sal_review_period, a.sal_review_period_frequency, a.time_normal_finish,
    a.time_normal_start, a.notice_period, a.balance_account, a.notice_period_uom, a.employee_category, a.work_at_home,
    a.manager_flag, a.primary_flag, a.supervisor_assignment_id, to_char(a.projected_assignment_end, 'DD-MM-YYYY')
  FROM per_all_assignments a CROSS JOIN (SELECT coalesce($2, current_date)::date) d(d)
    LEFT JOIN per_all_people s ON s.person_id = a.supervisor_id
      AND d.d BETWEEN s.effective_start_date AND coalesce(s.effective_end_date, 'infinity')
  WHERE a.assignment_id::text LIKE $1 AND d.d BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity') $$;

-- Saves an assignment as Sp_DML_PER_ALL_PEOPLE saves a person (I, U, H at @DATE); parameters as one object
CREATE OR REPLACE FUNCTION sp_dml_per_all_assignments(params jsonb DEFAULT NULL, INOUT pout text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
  r per_all_assignments := jsonb_populate_record(NULL::per_all_assignments,
    (SELECT jsonb_object_agg(k, nullif(v, '')) FROM jsonb_each_text(params) e(k, v)));
  d date := coalesce(nullif(params->>'date', '')::date, current_date);
  cur per_all_assignments;
BEGIN
  SELECT * INTO cur FROM per_all_assignments a WHERE a.assignment_id = r.assignment_id
    AND d BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity')
  ORDER BY a.effective_start_date DESC LIMIT 1;
  IF params->>'dml_type' = 'H' AND cur.effective_start_date < d THEN
    UPDATE per_all_assignments a SET effective_end_date = d - 1
    WHERE a.assignment_id = r.assignment_id AND a.effective_start_date = cur.effective_start_date;
    r.effective_start_date := d; r.effective_end_date := NULL;
  ELSIF params->>'dml_type' IN ('U', 'H') THEN
    DELETE FROM per_all_assignments a WHERE a.assignment_id = r.assignment_id AND a.effective_start_date = cur.effective_start_date;
    r.effective_end_date := cur.effective_end_date;
  ELSE
    r.assignment_id := nextval(pg_get_serial_sequence('per_all_assignments', 'assignment_id'));
  END IF;
  r.created_by := coalesce(cur.created_by, r.created_by);
  INSERT INTO per_all_assignments SELECT (r).*;
  pout := r.assignment_id::text;
END $$;

-- Positions an assignment may take: those in force, and the one it holds
CREATE OR REPLACE FUNCTION sp_bind_assignment_positions(position_id text DEFAULT NULL, userid text DEFAULT NULL)
RETURNS TABLE (id integer, "desc" text) LANGUAGE sql STABLE AS $$
  SELECT p.position_id, p.name FROM per_positions p
  WHERE coalesce(p.date_end, 'infinity') >= current_date OR p.position_id::text = $1 ORDER BY p.name $$;

-- Supervisors a person may have: the other current employees (name, number, assignment, person)
CREATE OR REPLACE FUNCTION sp_bind_supervisors(person_id text DEFAULT NULL)
RETURNS TABLE ("NAME" text, "EMPLOYEE_NUMBER" text, "ASSIGNMENT_ID" integer, "PERSON_ID" integer) LANGUAGE sql STABLE AS $$
  SELECT p.full_name, p.employee_number,
    (SELECT a.assignment_id FROM per_all_assignments a WHERE a.person_id = p.person_id
       AND current_date BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity')
     ORDER BY a.primary_flag = 'Y' DESC LIMIT 1), p.person_id
  FROM per_all_people p
  WHERE p.person_id::text <> coalesce($1, '') AND coalesce(p.person_type_id, 1) = 1
    AND current_date BETWEEN p.effective_start_date AND coalesce(p.effective_end_date, 'infinity')
  ORDER BY p.employee_number $$;

-- Addresses of people
CREATE TABLE per_addresses (
  address_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, business_group_id integer, person_id integer,
  date_from date, date_to date, primary_flag text, style text, d_style text, address_line1 text, address_line2 text,
  address_line3 text, address_type text, d_address_type text, comments text, country text, d_country text,
  postal_code text, region_1 text, region_2 text, region_3 text, telephone_number_1 text, telephone_number_2 text,
  telephone_number_3 text, town_or_city text, last_updated_by integer, last_update_login integer, created_by integer,
  attribute1 text, attribute2 text, attribute3 text, attribute4 text, attribute5 text
);
CREATE OR REPLACE FUNCTION sp_get_per_address(address_id text DEFAULT NULL, person_id text DEFAULT NULL)
RETURNS TABLE ("ADDRESS_ID" integer, "PERSON_ID" integer, "FULL_NAME" text, "D_ADDRESS_TYPE" text, "ADDRESS_LINE1" text,
  "ADDRESS_LINE2" text, "ADDRESS_LINE3" text, "DATE_FROM" text, "DATE_TO" text, "COUNTRY" text, "COUNTRY_NAME" text,
  "TOWN_OR_CITY" text, "CITY_NAME" text, "POSTAL_CODE" text, "TELEPHONE_NUMBER_1" text, "TELEPHONE_NUMBER_2" text,
  "PRIMARY_FLAG" text) LANGUAGE sql STABLE AS $$
  SELECT a.address_id, a.person_id, (SELECT p.full_name FROM per_all_people p WHERE p.person_id = a.person_id
      ORDER BY p.effective_start_date DESC LIMIT 1), a.d_address_type, a.address_line1, a.address_line2,
    a.address_line3, to_char(a.date_from, 'DD-MM-YYYY'), to_char(a.date_to, 'DD-MM-YYYY'), a.country, c.country_name,
    a.town_or_city, t.city_name, a.postal_code, a.telephone_number_1, a.telephone_number_2, a.primary_flag
  FROM per_addresses a LEFT JOIN slc_country c ON c.country_id::text = a.country
    LEFT JOIN slc_city t ON t.city_id::text = a.town_or_city
  WHERE a.address_id::text LIKE $1 AND ($2 IS NULL OR a.person_id::text = $2) ORDER BY a.address_id $$;
CREATE OR REPLACE FUNCTION sp_dml_per_address(address_id integer DEFAULT NULL, business_group_id integer DEFAULT NULL,
  person_id integer DEFAULT NULL, date_from date DEFAULT NULL, date_to date DEFAULT NULL, primary_flag text DEFAULT NULL,
  style text DEFAULT NULL, d_style text DEFAULT NULL, address_line1 text DEFAULT NULL, address_line2 text DEFAULT NULL,
  address_line3 text DEFAULT NULL, address_type text DEFAULT NULL, d_address_type text DEFAULT NULL,
  comments text DEFAULT NULL, country text DEFAULT NULL, d_country text DEFAULT NULL, postal_code text DEFAULT NULL,
  region_1 text DEFAULT NULL, region_2 text DEFAULT NULL, region_3 text DEFAULT NULL,
  telephone_number_1 text DEFAULT NULL, telephone_number_2 text DEFAULT NULL, telephone_number_3 text DEFAULT NULL,
  town_or_city text DEFAULT NULL, last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL,
  created_by integer DEFAULT NULL, attribute1 text DEFAULT NULL, attribute2 text DEFAULT NULL,
  attribute3 text DEFAULT NULL, attribute4 text DEFAULT NULL, attribute5 text DEFAULT NULL,
  INOUT pout text DEFAULT NULL, dml text DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF dml = 'I' THEN
    INSERT INTO per_addresses AS a (business_group_id, person_id, date_from, date_to, primary_flag, style, d_style,
      address_line1, address_line2, address_line3, address_type, d_address_type, comments, country, d_country,
      postal_code, region_1, region_2, region_3, telephone_number_1, telephone_number_2, telephone_number_3,
      town_or_city, last_updated_by, last_update_login, created_by, attribute1, attribute2, attribute3, attribute4,
      attribute5)
    VALUES ($2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24,
      $25, $26, $27, $28, $29, $30, $31, $32) RETURNING a.address_id INTO address_id;
  ELSIF dml = 'U' THEN
    UPDATE per_addresses a SET (business_group_id, person_id, date_from, date_to, primary_flag, address_line1,
      address_line2, address_line3, d_address_type, country, postal_code, telephone_number_1, telephone_number_2,
      town_or_city, last_updated_by, last_update_login) = ($2, $3, $4, $5, $6, $9, $10, $11, $13, $15, $17, $21, $22,
      $24, $25, $26)
    WHERE a.address_id = $1;
  ELSIF dml = 'D' THEN
    DELETE FROM per_addresses a WHERE a.address_id = $1;
  END IF;
  pout := $1::text;
END $$;

-- Contacts and relatives of people (the age shown is the one from the date of birth when it is known)
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('RELATIONSHIP', 1, 'U', 'Relationships', 'How a contact is related'), ('CONTACT_TYPE', 1, 'U', 'Contact types', 'Kind of contact')
ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
SELECT t, c, m, 'Y', '2000-01-01' FROM (VALUES ('RELATIONSHIP', '1', 'Father'), ('RELATIONSHIP', '2', 'Mother'),
  ('RELATIONSHIP', '3', 'Spouse'), ('RELATIONSHIP', '4', 'Child'), ('CONTACT_TYPE', 'E', 'Emergency'),
  ('CONTACT_TYPE', 'D', 'Dependant'), ('CONTACT_TYPE', 'B', 'Beneficiary')) v(t, c, m)
ON CONFLICT DO NOTHING;
CREATE TABLE per_contact_relationships (
  contact_relationship_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, business_group_id integer,
  person_id integer, contact_person_id integer, mirror_person_id integer, mirror_contact_person_id integer, title text,
  first_name text, middle_names text, last_name text, contact_type text, contact_type_desc text, comments text,
  dependent_flag text, beneficiary_flag text, third_party_pay_flag text, bondholder_flag text,
  primary_contact_flag text, date_start date, date_end date, rltd_per_rsds_w_dsgntr_flag text, personal_flag text,
  sequence_number integer, cont_attribute1 text, cont_attribute2 text, cont_attribute3 text, cont_attribute4 text,
  cont_attribute5 text, last_updated_by integer, last_update_login integer, created_by integer, mobile_no text,
  phone_no text, gender text, date_of_birth date, age integer
);
CREATE OR REPLACE FUNCTION sp_get_per_contact_relationships(contact_relationship_id text DEFAULT NULL,
  person_id text DEFAULT NULL)
RETURNS TABLE ("CONTACT_RELATIONSHIP_ID" integer, "PERSON_ID" integer, "EMPLOYEE_NAME" text, "CONTACT_NAME" text,
  "RELATIONSHIP" text, "CONTACT_TYPE_NAME" text, "TITLE" text, "FIRST_NAME" text, "MIDDLE_NAMES" text, "LAST_NAME" text,
  "DATE_OF_BIRTH" text, "MOBILE_NO" text, "AGE" integer, "GENDER" text, "CONTACT_TYPE" text, "CONTACT_PERSON_ID" integer,
  "PRIMARY_CONTACT_FLAG" text, "PERSONAL_FLAG" text, "BENEFICIARY_FLAG" text, "DEPENDENT_FLAG" text, "DATE_START" text,
  "DATE_END" text) LANGUAGE sql STABLE AS $$
  SELECT c.contact_relationship_id, c.person_id, (SELECT p.full_name FROM per_all_people p WHERE p.person_id = c.person_id
      ORDER BY p.effective_start_date DESC LIMIT 1), concat_ws(' ', c.first_name, nullif(c.middle_names, ''), c.last_name),
    r.meaning, t.meaning, c.title, c.first_name, c.middle_names, c.last_name, to_char(c.date_of_birth, 'DD-MM-YYYY'),
    c.mobile_no, coalesce(extract(year FROM age(current_date, c.date_of_birth))::integer, c.age), c.gender,
    c.contact_type, c.contact_person_id, c.primary_contact_flag, c.personal_flag, c.beneficiary_flag, c.dependent_flag,
    to_char(c.date_start, 'DD-MM-YYYY'), to_char(c.date_end, 'DD-MM-YYYY')
  FROM per_contact_relationships c
    LEFT JOIN fnd_lookup_values r ON r.lookup_type = 'RELATIONSHIP' AND r.lookup_code = c.contact_person_id::text
    LEFT JOIN fnd_lookup_values t ON t.lookup_type = 'CONTACT_TYPE' AND t.lookup_code = c.contact_type
  WHERE c.contact_relationship_id::text LIKE $1 AND ($2 IS NULL OR c.person_id::text = $2)
  ORDER BY c.contact_relationship_id $$;
CREATE OR REPLACE FUNCTION sp_dml_per_contact_relationships(params jsonb DEFAULT NULL, INOUT pout text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
  r per_contact_relationships := jsonb_populate_record(NULL::per_contact_relationships,
    (SELECT jsonb_object_agg(k, nullif(v, '')) FROM jsonb_each_text(params) e(k, v)));
BEGIN
  IF params->>'dml_type' = 'I' THEN
    r.contact_relationship_id := nextval(pg_get_serial_sequence('per_contact_relationships', 'contact_relationship_id'));
  ELSE
    SELECT c.created_by INTO r.created_by FROM per_contact_relationships c WHERE c.contact_relationship_id = r.contact_relationship_id;
    DELETE FROM per_contact_relationships c WHERE c.contact_relationship_id = r.contact_relationship_id;
  END IF;
  IF params->>'dml_type' IN ('I', 'U') THEN INSERT INTO per_contact_relationships SELECT (r).*; END IF;
  pout := r.contact_relationship_id::text;
END $$;

-- A person's attachments ('%' lists them all)
CREATE OR REPLACE FUNCTION sp_get_attachments(att_id text DEFAULT NULL, person_id text DEFAULT NULL)
RETURNS TABLE (att_id integer, att_type text, att_name text, tag_name text, att_physical_file_path text)
LANGUAGE sql STABLE AS $$
  SELECT h.att_id, h.att_type, h.att_name, h.tag_name, h.att_physical_file_path FROM hr_attachments h
  WHERE h.att_id::text LIKE $1 AND h.person_id::text = $2 ORDER BY h.att_id $$;

-- Qualifications of people, and the documents uploaded for them (attachments tagged QUALIFICATION)
CREATE TABLE per_qualifications (
  qualification_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, business_group_id integer,
  object_version_number integer, person_id integer, title text, grade_attained text, status text, awarded_date date,
  fee numeric, fee_currency text, training_completed_amount numeric, reimbursement_arrangements text,
  training_completed_units text, total_training_amount numeric, start_date date, end_date date, license_number text,
  expiry_date date, license_restrictions text, projected_completion_date date, awarding_body text,
  tuition_method text, group_ranking text, party_id integer, qualification_type_id integer, attendance_id integer,
  professional_body_name text, membership_number text, membership_category text, comments text, attribute1 text,
  attribute2 text, attribute3 text, attribute4 text, attribute5 text, last_updated_by integer,
  last_update_login integer, created_by integer
);
CREATE OR REPLACE FUNCTION sp_get_per_qualifications(p_qualification_id text DEFAULT NULL, person_id text DEFAULT NULL)
RETURNS TABLE ("QUALIFICATION_ID" integer, "QUALIFICATION_TYPE_ID" integer, "TITLE" text, "GRADE_ATTAINED" text,
  "STATUS" text, "AWARDED_DATE" text, "FEE" numeric, "FEE_CURRENCY" text, "TRAINING_COMPLETED_AMOUNT" numeric,
  "REIMBURSEMENT_ARRANGEMENTS" text, "TRAINING_COMPLETED_UNITS" text, "TOTAL_TRAINING_AMOUNT" numeric,
  "START_DATE" text, "END_DATE" text, "LICENSE_NUMBER" text, "EXPIRY_DATE" text, "LICENSE_RESTRICTIONS" text,
  "PROJECTED_COMPLETION_DATE" text, "AWARDING_BODY" text, "TUITION_METHOD" text, "GROUP_RANKING" text,
  "PROFESSIONAL_BODY_NAME" text, "MEMBERSHIP_NUMBER" text, "MEMBERSHIP_CATEGORY" text, "COMMENTS" text)
LANGUAGE sql STABLE AS $$
  SELECT q.qualification_id, q.qualification_type_id, q.title, q.grade_attained, q.status,
    to_char(q.awarded_date, 'DD-MM-YYYY'), q.fee, q.fee_currency, q.training_completed_amount,
    q.reimbursement_arrangements, q.training_completed_units, q.total_training_amount, to_char(q.start_date, 'DD-MM-YYYY'),
    to_char(q.end_date, 'DD-MM-YYYY'), q.license_number, to_char(q.expiry_date, 'DD-MM-YYYY'), q.license_restrictions,
    to_char(q.projected_completion_date, 'DD-MM-YYYY'), q.awarding_body, q.tuition_method, q.group_ranking,
    q.professional_body_name, q.membership_number, q.membership_category, q.comments
  FROM per_qualifications q WHERE q.qualification_id::text LIKE $1 AND q.person_id::text = $2 ORDER BY q.qualification_id $$;
CREATE OR REPLACE FUNCTION sp_dml_per_qualifications(params jsonb DEFAULT NULL, INOUT pout text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
  r per_qualifications := jsonb_populate_record(NULL::per_qualifications,
    (SELECT jsonb_object_agg(k, nullif(v, '')) FROM jsonb_each_text(params) e(k, v)));
BEGIN
  IF params->>'dml_type' = 'I' THEN
    r.qualification_id := nextval(pg_get_serial_sequence('per_qualifications', 'qualification_id'));
  ELSE
    SELECT q.created_by INTO r.created_by FROM per_qualifications q WHERE q.qualification_id = r.qualification_id;
    DELETE FROM per_qualifications q WHERE q.qualification_id = r.qualification_id;
  END IF;
  IF params->>'dml_type' IN ('I', 'U') THEN INSERT INTO per_qualifications SELECT (r).*; END IF;
  pout := r.qualification_id::text;
END $$;
CREATE OR REPLACE FUNCTION sp_get_hr_attachments(att_id text DEFAULT NULL, person_id text DEFAULT NULL)
RETURNS TABLE (att_id integer, att_name text, att_physical_file_path text, ref_id text) LANGUAGE sql STABLE AS $$
  SELECT h.att_id, h.att_name, h.att_physical_file_path, h.ref_id FROM hr_attachments h
  WHERE h.att_id::text LIKE $1 AND h.person_id::text = $2 AND h.tag_name = 'QUALIFICATION'
    AND coalesce(h.att_physical_file_path, '') <> '' ORDER BY h.att_id $$;

-- Previous employers of a person and the jobs held there; their periods are computed by SP_GET_AGE.
-- The pages name the same parameters with and without a P_ prefix: the procedures take them as one object.
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('PRE_EMPR_TYPE', 1, 'U', 'Employer types', 'Kind of previous employer'),
  ('PRE_EMPR_STYPE', 1, 'U', 'Employer sub-types', 'Sector of a previous employer')
ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
SELECT t, c, m, 'Y', '2000-01-01' FROM (VALUES ('PRE_EMPR_TYPE', 'PRV', 'Private'), ('PRE_EMPR_TYPE', 'GOV', 'Government'),
  ('PRE_EMPR_STYPE', 'IT', 'Information technology'), ('PRE_EMPR_STYPE', 'BNK', 'Banking')) v(t, c, m)
ON CONFLICT DO NOTHING;
CREATE TABLE per_previous_employers (
  previous_employer_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, business_group_id integer,
  person_id integer, party_id integer, start_date date, end_date date, period_years integer, period_days integer,
  employer_name text, employer_country text, employer_address text, employer_type text, employer_subtype text,
  description text, pem_attribute_category text, object_version_number integer, last_updated_by integer,
  last_update_login integer, created_by integer, all_assignments text, period_months integer
);
CREATE TABLE per_previous_jobs (
  previous_job_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, previous_employer_id integer, start_date date,
  end_date date, period_years integer, period_days integer, period_months integer, job_name text,
  employment_category text, description text, all_assignments text, object_version_number integer,
  last_updated_by integer, last_update_login integer, created_by integer, attribute1 text, attribute2 text,
  attribute3 text, attribute4 text, attribute5 text
);
-- Years, months and days from @startDate to @end_date (today when open)
CREATE OR REPLACE FUNCTION sp_get_age(startdate timestamp DEFAULT NULL, end_date timestamp DEFAULT NULL)
RETURNS TABLE (years integer, months integer, days integer) LANGUAGE sql STABLE AS $$
  SELECT extract(year FROM a)::integer, extract(month FROM a)::integer, extract(day FROM a)::integer
  FROM age(coalesce($2, current_date)::date, $1::date) a $$;
-- A page's parameters as a row of a table: P_ prefixes dropped, empty values null
CREATE OR REPLACE FUNCTION hr_params(params jsonb) RETURNS jsonb LANGUAGE sql IMMUTABLE AS $$
  SELECT jsonb_object_agg(regexp_replace(k, '^p_', ''), nullif(v, '')) FROM jsonb_each_text(params) e(k, v) $$;
CREATE OR REPLACE FUNCTION hr_period(y integer, m integer, d integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT concat_ws(' ', y || 'y', m || 'm', d || 'd') $$;
CREATE OR REPLACE FUNCTION sp_get_per_previous_employeer(p_previous_employer_id text DEFAULT NULL, person_id text DEFAULT NULL)
RETURNS TABLE ("PREVIOUS_EMPLOYER_ID" integer, "EMPLOYER_NAME" text, "EMPLOYER_ADDRESS" text, "EMPLOYER_COUNTRY" text,
  "COUNTRY" text, "EMPLOYER_TYPE" text, "EMPLOYER_TYPE_NAME" text, "EMPLOYER_SUBTYPE" text, "DESCRIPTION" text,
  "START_DATE" text, "END_DATE" text, "PERIOD_YEARS" integer, "PERIOD_MONTHS" integer, "PERIOD_DAYS" integer,
  "PERIOD" text, "ALL_ASSIGNMENTS" text) LANGUAGE sql STABLE AS $$
  SELECT e.previous_employer_id, e.employer_name, e.employer_address, e.employer_country, e.employer_country,
    e.employer_type, t.meaning, e.employer_subtype, e.description, to_char(e.start_date, 'DD-MM-YYYY'),
    to_char(e.end_date, 'DD-MM-YYYY'), e.period_years, e.period_months, e.period_days,
    hr_period(e.period_years, e.period_months, e.period_days), e.all_assignments
  FROM per_previous_employers e
    LEFT JOIN fnd_lookup_values t ON t.lookup_type = 'PRE_EMPR_TYPE' AND t.lookup_code = e.employer_type
  WHERE e.previous_employer_id::text LIKE $1 AND e.person_id::text = $2 ORDER BY e.start_date, e.previous_employer_id $$;
CREATE OR REPLACE FUNCTION sp_dml_per_previous_employers(params jsonb DEFAULT NULL, INOUT p_newid text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE r per_previous_employers := jsonb_populate_record(NULL::per_previous_employers, hr_params(params));
BEGIN
  IF params->>'p_dml' = 'I' THEN
    r.previous_employer_id := nextval(pg_get_serial_sequence('per_previous_employers', 'previous_employer_id'));
  ELSE
    SELECT e.created_by INTO r.created_by FROM per_previous_employers e WHERE e.previous_employer_id = r.previous_employer_id;
    DELETE FROM per_previous_jobs j WHERE j.previous_employer_id = r.previous_employer_id AND params->>'p_dml' = 'D';
    DELETE FROM per_previous_employers e WHERE e.previous_employer_id = r.previous_employer_id;
  END IF;
  IF params->>'p_dml' IN ('I', 'U') THEN INSERT INTO per_previous_employers SELECT (r).*; END IF;
  p_newid := r.previous_employer_id::text;
END $$;
CREATE OR REPLACE FUNCTION sp_get_per_privious_job(p_previous_job_id text DEFAULT NULL, p_previous_employer text DEFAULT NULL)
RETURNS TABLE ("PREVIOUS_JOB_ID" integer, "JOB_NAME" text, "EMPLOYMENT_CATEGORY" text, "OBJECT_VERSION_NUMBER" integer,
  "DESCRIPTION" text, "START_DATE" text, "END_DATE" text, "PERIOD_YEARS" integer, "PERIOD_MONTHS" integer,
  "PERIOD_DAYS" integer, "PERIOD" text, "ALL_ASSIGNMENTS" text) LANGUAGE sql STABLE AS $$
  SELECT j.previous_job_id, j.job_name, j.employment_category, j.object_version_number, j.description,
    to_char(j.start_date, 'DD-MM-YYYY'), to_char(j.end_date, 'DD-MM-YYYY'), j.period_years, j.period_months,
    j.period_days, hr_period(j.period_years, j.period_months, j.period_days), j.all_assignments
  FROM per_previous_jobs j WHERE j.previous_job_id::text LIKE $1 AND j.previous_employer_id::text = $2
  ORDER BY j.start_date, j.previous_job_id $$;
CREATE OR REPLACE FUNCTION sp_dml_per_previous_jobs(params jsonb DEFAULT NULL, INOUT pout text DEFAULT NULL,
  INOUT p_newid text DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE
  r per_previous_jobs := jsonb_populate_record(NULL::per_previous_jobs, hr_params(params));
  dml text := coalesce(params->>'dml_type', params->>'p_dml');
BEGIN
  IF dml = 'I' THEN
    r.previous_job_id := nextval(pg_get_serial_sequence('per_previous_jobs', 'previous_job_id'));
  ELSE
    SELECT j.created_by INTO r.created_by FROM per_previous_jobs j WHERE j.previous_job_id = r.previous_job_id;
    DELETE FROM per_previous_jobs j WHERE j.previous_job_id = r.previous_job_id;
  END IF;
  IF dml IN ('I', 'U') THEN INSERT INTO per_previous_jobs SELECT (r).*; END IF;
  pout := r.previous_job_id::text; p_newid := pout;
END $$;

-- Personal payment methods: how (and into which bank account) a person is paid
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('PAYMENT_TYPE', 1, 'S', 'Payment types', 'How pay is paid'), ('CURRENCY_LIST', 1, 'S', 'Currencies', 'Currencies'),
  ('BNK_ACC_TYPE', 1, 'S', 'Bank account types', 'Kind of bank account')
ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
SELECT t, c, m, 'Y', '2000-01-01' FROM (VALUES ('PAYMENT_TYPE', 'BT', 'Bank transfer'), ('PAYMENT_TYPE', 'CHQ', 'Cheque'),
  ('PAYMENT_TYPE', 'CSH', 'Cash'), ('CURRENCY_LIST', 'PKR', 'Pakistani rupee'), ('CURRENCY_LIST', 'USD', 'US dollar'),
  ('BNK_ACC_TYPE', '1', 'Current'), ('BNK_ACC_TYPE', '2', 'Savings')) v(t, c, m)
ON CONFLICT DO NOTHING;
CREATE TABLE pay_paersonal_payment_method (
  personal_payment_method_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, effective_start_date date,
  effective_end_date date, business_group_id integer, external_account_id integer, assignment_id integer,
  org_payment_method_id integer, amount numeric, comment_id integer, percentage numeric, priority integer,
  payee_type text, payee_id integer, payee_name text, attribute_category text, attribute1 text, attribute2 text,
  attribute3 text, attribute4 text, attribute5 text, last_updated_by integer, last_update_login integer,
  created_by integer, org_payment_method_name text, payment_type_id integer, currency_code text,
  defined_balance_id integer, payment_type_name text, territory_code text, category text,
  pre_validation_required text, comment_text text, prenote_date date, id_flex_num integer, balance_type_id integer,
  person_id integer, run_type_id integer, c_bank_structure text, payroll_id integer, effective_date date,
  object_version_number integer, bank_name integer, bank_branch integer, account_number text, account_name text,
  account_type integer
);
CREATE OR REPLACE FUNCTION sp_get_personal_payment_method(personal_payment_method_id text DEFAULT NULL,
  person_id text DEFAULT NULL)
RETURNS TABLE ("PERSONAL_PAYMENT_METHOD_ID" integer, org_payment_method_name text, payment_type_name text,
  payment_type text, priority integer, amount numeric, percentage numeric, payee_type text, payee_name text,
  currency_code text, effective_start_date text, effective_end_date text, account_number text, account_name text,
  account_type integer, bank_name integer, bank text, bank_branch integer, branch text) LANGUAGE plpgsql STABLE AS $$
BEGIN   -- plpgsql: the banks' tables come with the payroll module's file, loaded after this one
  RETURN QUERY SELECT m.personal_payment_method_id, m.org_payment_method_name, m.payment_type_name, t.meaning, m.priority, m.amount,
    m.percentage, m.payee_type, m.payee_name, m.currency_code, to_char(m.effective_start_date, 'DD-MM-YYYY'),
    to_char(m.effective_end_date, 'DD-MM-YYYY'), m.account_number, m.account_name, m.account_type, m.bank_name,
    b.bank_name, m.bank_branch, r.branch_name
  FROM pay_paersonal_payment_method m
    LEFT JOIN fnd_lookup_values t ON t.lookup_type = 'PAYMENT_TYPE' AND t.lookup_code = m.payment_type_name
    LEFT JOIN per_banks b ON b.bank_id = m.bank_name LEFT JOIN per_banks_branch r ON r.branch_id = m.bank_branch
  WHERE m.personal_payment_method_id::text LIKE $1 AND m.person_id::text = $2
  ORDER BY m.priority, m.personal_payment_method_id;
END $$;
CREATE OR REPLACE FUNCTION sp_dml_pay_paersonal_payment_method(params jsonb DEFAULT NULL, INOUT p_out text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
  r pay_paersonal_payment_method := jsonb_populate_record(NULL::pay_paersonal_payment_method,
    (SELECT jsonb_object_agg(k, nullif(v, '')) FROM jsonb_each_text(params) e(k, v)));
BEGIN
  IF params->>'dml_type' = 'I' THEN
    r.personal_payment_method_id := nextval(pg_get_serial_sequence('pay_paersonal_payment_method', 'personal_payment_method_id'));
  ELSE
    SELECT m.created_by INTO r.created_by FROM pay_paersonal_payment_method m
    WHERE m.personal_payment_method_id = r.personal_payment_method_id;
    DELETE FROM pay_paersonal_payment_method m WHERE m.personal_payment_method_id = r.personal_payment_method_id;
  END IF;
  IF params->>'dml_type' IN ('I', 'U') THEN INSERT INTO pay_paersonal_payment_method SELECT (r).*; END IF;
  p_out := r.personal_payment_method_id::text;
END $$;

-- The projects (accounts) a person works on, with the share of time; all columns text, as the page's grid
-- keeps its new rows in the same table
CREATE TABLE emp_project_assign_information (
  emp_project_assign_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, project_id text, person_id integer,
  date_from date, date_to date, persentage numeric, last_updated_by integer, last_update_login integer, created_by integer
);
CREATE OR REPLACE FUNCTION sp_getall_emp_project_assign_information(emp_project_assign_id text DEFAULT NULL,
  person_id text DEFAULT NULL)
RETURNS TABLE ("EMP_PROJECT_ASSIGN_ID" text, "PROJECT_ID" text, "DATE_FROM" text, "DATE_TO" text, "PERSENTAGE" text)
LANGUAGE sql STABLE AS $$
  SELECT p.emp_project_assign_id::text, p.project_id, to_char(p.date_from, 'DD-MM-YYYY'), to_char(p.date_to, 'DD-MM-YYYY'),
    p.persentage::text
  FROM emp_project_assign_information p WHERE p.emp_project_assign_id::text LIKE $1 AND p.person_id::text = $2
  ORDER BY p.emp_project_assign_id $$;
CREATE OR REPLACE FUNCTION sp_dml_emp_project_assign_information(emp_project_assign_id integer DEFAULT NULL,
  project_id text DEFAULT NULL, person_id integer DEFAULT NULL, date_from date DEFAULT NULL, date_to date DEFAULT NULL,
  last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL,
  INOUT pout text DEFAULT NULL, dml_type text DEFAULT NULL, persentage numeric DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO emp_project_assign_information AS p (project_id, person_id, date_from, date_to, persentage,
      last_updated_by, last_update_login, created_by)
    VALUES ($2, $3, $4, $5, $11, $6, $7, $8) RETURNING p.emp_project_assign_id INTO emp_project_assign_id;
  ELSIF dml_type = 'U' THEN
    UPDATE emp_project_assign_information p SET (project_id, person_id, date_from, date_to, persentage, last_updated_by,
      last_update_login) = ($2, $3, $4, $5, $11, $6, $7) WHERE p.emp_project_assign_id = $1;
  ELSIF dml_type = 'D' THEN
    DELETE FROM emp_project_assign_information p WHERE p.emp_project_assign_id = $1;
  END IF;
  pout := $1::text;
END $$;

-- Ended employments (and the termination report): a period of service ends the person's open assignments on the actual
-- termination date; reversing it (D) deletes the period and opens them again
CREATE TABLE per_periods_of_service (
  period_of_service_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, business_group_id integer,
  termination_accepted_person_id integer, person_id integer, date_start date, accepted_termination_date date,
  actual_termination_date date, final_process_date date, last_standard_process_date date, leaving_reason text,
  notified_termination_date date, projected_termination_date date, adjusted_svc_date date, attribute1 text,
  attribute2 text, attribute3 text, attribute4 text, attribute5 text, last_updated_by integer, last_update_login integer,
  created_by integer, object_version_number integer, prior_employment_ssp_paid_to date,
  prior_employment_ssp_weeks integer, comments text
);
CREATE OR REPLACE FUNCTION sp_getall_per_periods_of_service(period_of_service_id text DEFAULT NULL, date timestamp DEFAULT NULL)
RETURNS TABLE ("PERIOD_OF_SERVICE_ID" integer, "BUSINESS_GROUP_ID" integer, "PERSON_ID" integer, "EMPLOYEE_NUMBER" text,
  "FULL_NAME" text, "DATE_START" text, "LEAVING_REASON" text, "NOTIFIED_TERMINATION_DATE" text,
  "PROJECTED_TERMINATION_DATE" text, "ACTUAL_TERMINATION_DATE" text, "LAST_STANDARD_PROCESS_DATE" text,
  "FINAL_PROCESS_DATE" text, "ACCEPTED_TERMINATION_DATE" text, "TERMINATION_ACCEPTED_PERSON_ID" integer,
  "ACCEPTED_BY" text) LANGUAGE sql STABLE AS $$
  SELECT s.period_of_service_id, s.business_group_id, s.person_id, p.employee_number, p.full_name,
    to_char(s.date_start, 'DD-MM-YYYY'), s.leaving_reason, to_char(s.notified_termination_date, 'DD-MM-YYYY'),
    to_char(s.projected_termination_date, 'DD-MM-YYYY'), to_char(s.actual_termination_date, 'DD-MM-YYYY'),
    to_char(s.last_standard_process_date, 'DD-MM-YYYY'), to_char(s.final_process_date, 'DD-MM-YYYY'),
    to_char(s.accepted_termination_date, 'DD-MM-YYYY'), s.termination_accepted_person_id, a.full_name
  FROM per_periods_of_service s
    LEFT JOIN LATERAL (SELECT x.employee_number, x.full_name FROM per_all_people x WHERE x.person_id = s.person_id
      ORDER BY x.effective_start_date DESC LIMIT 1) p ON true
    LEFT JOIN LATERAL (SELECT x.full_name FROM per_all_people x WHERE x.person_id = s.termination_accepted_person_id
      ORDER BY x.effective_start_date DESC LIMIT 1) a ON true
  WHERE s.period_of_service_id::text LIKE $1 ORDER BY s.actual_termination_date, s.period_of_service_id $$;
CREATE OR REPLACE FUNCTION sp_dml_per_periods_of_service(params jsonb DEFAULT NULL, INOUT pout text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
  r per_periods_of_service := jsonb_populate_record(NULL::per_periods_of_service,
    (SELECT jsonb_object_agg(k, nullif(v, '')) FROM jsonb_each_text(params) e(k, v)));
  old per_periods_of_service;
BEGIN
  IF params->>'dml_type' = 'I' THEN
    r.period_of_service_id := nextval(pg_get_serial_sequence('per_periods_of_service', 'period_of_service_id'));
    INSERT INTO per_periods_of_service SELECT (r).*;
    UPDATE per_all_assignments a SET effective_end_date = r.actual_termination_date
    WHERE a.person_id = r.person_id AND a.effective_end_date IS NULL AND a.effective_start_date <= r.actual_termination_date;
  ELSIF params->>'dml_type' = 'D' THEN
    DELETE FROM per_periods_of_service s WHERE s.period_of_service_id = r.period_of_service_id RETURNING * INTO old;
    UPDATE per_all_assignments a SET effective_end_date = NULL
    WHERE a.person_id = old.person_id AND a.effective_end_date = old.actual_termination_date;
  END IF;
  pout := r.period_of_service_id::text;
END $$;

-- Current employees with where they work (primary assignment today)
CREATE OR REPLACE FUNCTION sp_get_employee_information()
RETURNS TABLE ("PERSON_ID" integer, "EMPLOYEE_NUMBER" text, "FULL_NAME" text, "ORGANIZATION" text, "JOB" text,
  "POSITION" text, "GRADE" text, "LOCATION" text, "SUPERVISOR" text, "HIRE_DATE" text, "EMAIL_ADDRESS" text)
LANGUAGE sql STABLE AS $$
  SELECT p.person_id, p.employee_number, p.full_name, o.name, j.name, ps.name, g.name, l.location_code, s.full_name,
    to_char(p.start_date, 'DD-MM-YYYY'), p.email_address
  FROM per_all_people p
    JOIN LATERAL (SELECT a.* FROM per_all_assignments a WHERE a.person_id = p.person_id
      AND current_date BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity')
      ORDER BY a.primary_flag = 'Y' DESC, a.effective_start_date DESC LIMIT 1) a ON true
    LEFT JOIN hr_organization_units o ON o.organization_id = a.organization_id
    LEFT JOIN per_jobs j ON j.job_id = a.job_id LEFT JOIN per_positions ps ON ps.position_id = a.position_id
    LEFT JOIN hr_grades g ON g.grade_id = a.grade_id LEFT JOIN hr_locations l ON l.location_id = a.location_id
    LEFT JOIN LATERAL (SELECT x.full_name FROM per_all_people x WHERE x.person_id = a.supervisor_id
      ORDER BY x.effective_start_date DESC LIMIT 1) s ON true
  WHERE current_date BETWEEN p.effective_start_date AND coalesce(p.effective_end_date, 'infinity')
  ORDER BY p.employee_number $$;

-- Employee list report (two pages, one report): current employees and where they work. People valid today
-- are also the view PER_ALL_PEOPLE_VW that pick lists read.
CREATE OR REPLACE VIEW per_all_people_vw AS
  SELECT p.* FROM per_all_people p WHERE current_date BETWEEN p.effective_start_date AND coalesce(p.effective_end_date, 'infinity');
CREATE OR REPLACE VIEW hr_employee_list AS
  SELECT e."EMPLOYEE_NUMBER", e."FULL_NAME", p.sex AS "SEX", to_char(p.date_of_birth, 'DD-MM-YYYY') AS "DATE_OF_BIRTH",
    e."HIRE_DATE", b.business_group_name AS "BUSINESS_GROUP", e."ORGANIZATION", e."JOB", e."POSITION", e."GRADE",
    e."LOCATION", e."EMAIL_ADDRESS"
  FROM sp_get_employee_information() e JOIN per_all_people_vw p ON p.person_id = e."PERSON_ID"
    LEFT JOIN hr_business_group b ON b.business_group_id = p.business_group_id;
CREATE OR REPLACE FUNCTION sp_rpt_employee_basic() RETURNS SETOF hr_employee_list LANGUAGE sql STABLE AS $$
  SELECT * FROM hr_employee_list $$;
-- Employee_report: those of them in the business group, position, job and department chosen (sp_get_employee below)
CREATE OR REPLACE FUNCTION sp_get_employee_rpt(business_group text DEFAULT NULL, "position" text DEFAULT NULL,
  job text DEFAULT NULL, organization text DEFAULT NULL) RETURNS SETOF hr_employee_list LANGUAGE plpgsql STABLE AS $$
BEGIN
  RETURN QUERY SELECT * FROM hr_employee_list l
    WHERE l."EMPLOYEE_NUMBER" IN (SELECT e."EMPLOYEE_NUMBER" FROM sp_get_employee($1, $2, $3, $4) e);
END $$;

-- Employee detail report: current employees in the business group, department, job and position chosen
CREATE OR REPLACE FUNCTION sp_get_employee(business_group text DEFAULT NULL, "position" text DEFAULT NULL,
  job text DEFAULT NULL, organization text DEFAULT NULL)
RETURNS TABLE ("EMPLOYEE_NUMBER" text, "FULL_NAME" text, "SEX" text, "DATE_OF_BIRTH" text, "MARITAL_STATUS" text,
  "NATIONALITY" text, "NATIONAL_IDENTIFIER" text, "EMAIL_ADDRESS" text, "HIRE_DATE" text, "BUSINESS_GROUP" text,
  "ORGANIZATION" text, "JOB" text, "POSITION" text, "GRADE" text, "LOCATION" text, "SUPERVISOR" text)
LANGUAGE sql STABLE AS $$
  SELECT p.employee_number, p.full_name, p.sex, to_char(p.date_of_birth, 'DD-MM-YYYY'), m.meaning, n.meaning,
    p.national_identifier, p.email_address, to_char(p.start_date, 'DD-MM-YYYY'), b.business_group_name, e."ORGANIZATION",
    e."JOB", e."POSITION", e."GRADE", e."LOCATION", e."SUPERVISOR"
  FROM sp_get_employee_information() e JOIN per_all_people_vw p ON p.person_id = e."PERSON_ID"
    JOIN LATERAL (SELECT a.* FROM per_all_assignments a WHERE a.person_id = p.person_id
      AND current_date BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity')
      ORDER BY a.primary_flag = 'Y' DESC, a.effective_start_date DESC LIMIT 1) a ON true
    LEFT JOIN hr_business_group b ON b.business_group_id = p.business_group_id
    LEFT JOIN fnd_lookup_values m ON m.lookup_type = 'MARITAL_STATUS' AND m.lookup_code = p.marital_status
    LEFT JOIN fnd_lookup_values n ON n.lookup_type = 'NATION_LS' AND n.lookup_code = p.nationality
  WHERE coalesce(p.business_group_id::text, '') LIKE $1 AND coalesce(a.position_id::text, '') LIKE $2
    AND coalesce(a.job_id::text, '') LIKE $3 AND coalesce(a.organization_id::text, '') LIKE $4
  ORDER BY p.employee_number $$;

-- An attendance punch entered by hand: a punch without a resource is the entering user's own, under the
-- attendance id of the person's current primary assignment (attribute1), where the dashboards and reports read it
CREATE OR REPLACE FUNCTION sp_dml_sys_time_building_blocks(time_building_block_id integer DEFAULT NULL,
  type text DEFAULT NULL, measure text DEFAULT NULL, unit_of_measure text DEFAULT NULL, start_time timestamp DEFAULT NULL,
  stop_time timestamp DEFAULT NULL, parent_building_block_id text DEFAULT NULL, parent_building_block_ovn text DEFAULT NULL,
  scope text DEFAULT NULL, object_version_number integer DEFAULT NULL, created_by integer DEFAULT NULL,
  approval_status text DEFAULT NULL, resource_id integer DEFAULT NULL, resource_type text DEFAULT NULL,
  approval_style_id integer DEFAULT NULL, date_from date DEFAULT NULL, date_to date DEFAULT NULL,
  comment_text text DEFAULT NULL, application_set_id integer DEFAULT NULL, data_set_id integer DEFAULT NULL,
  translation_display_key text DEFAULT NULL, dml text DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF coalesce(resource_id, 0) = 0 THEN
    SELECT nullif(a.attribute1, '')::integer INTO resource_id
    FROM smim_userprofile_st u JOIN per_all_assignments a ON a.person_id = u.person_id
    WHERE u.userid = $11 AND current_date BETWEEN a.effective_start_date AND coalesce(a.effective_end_date, 'infinity')
    ORDER BY a.primary_flag = 'Y' DESC LIMIT 1;
  END IF;
  IF dml = 'I' THEN
    INSERT INTO sys_time_building_blocks (type, measure, unit_of_measure, start_time, stop_time, parent_building_block_id,
      parent_building_block_ovn, scope, object_version_number, created_by, approval_status, resource_id, resource_type,
      approval_style_id, date_from, date_to, comment_text, application_set_id, data_set_id, translation_display_key)
    VALUES ($2, nullif($3, '')::numeric, $4, $5, $6, nullif($7, '')::integer, $8, coalesce(nullif($9, ''), 'DETAIL'), $10,
      $11, $12, resource_id, coalesce(nullif($14, ''), 'PERSON'), $15, $16, $17, $18, $19, $20, $21);
  ELSIF dml = 'D' THEN
    DELETE FROM sys_time_building_blocks b WHERE b.time_building_block_id = $1;
  END IF;
END $$;

-- Late comers: days whose first punch in came after the assignment's normal start (09:00 where none is set);
-- APPROVAL_STYLE_ID 1 and COMMENT_TEXT on that punch mark the lateness verified, with its reason
CREATE OR REPLACE FUNCTION sp_get_late_employee(start_date timestamp DEFAULT NULL, end_date timestamp DEFAULT NULL)
RETURNS TABLE ("RESOURCE_ID" integer, "EMPLOYEE_NAME" text, "ATTENDANCE_DATE" text, "TIME_IN" text, "START_TIME" text,
  "APPROVAL_STYLE_ID" integer, "COMMENT_TEXT" text) LANGUAGE sql STABLE AS $$
  SELECT b.resource_id, e.name, to_char(b.start_time, 'YYYY-MM-DD'), to_char(b.start_time, 'HH24:MI'),
    to_char(s.due, 'HH24:MI'), b.approval_style_id, b.comment_text
  FROM (SELECT DISTINCT ON (x.resource_id, x.start_time::date) x.* FROM sys_time_building_blocks x
        WHERE x.type = 'I' AND x.start_time::date BETWEEN $1::date AND coalesce($2, $1)::date
        ORDER BY x.resource_id, x.start_time::date, x.start_time) b
    JOIN hr_employees_at(b.start_time::date) e ON e.attendance_id = b.resource_id::text
    CROSS JOIN LATERAL (SELECT coalesce((SELECT nullif(a.time_normal_start, '')::time FROM per_all_assignments a
        WHERE a.assignment_id = e.assignment_id AND b.start_time::date BETWEEN a.effective_start_date
          AND coalesce(a.effective_end_date, 'infinity') LIMIT 1), '09:00') AS due) s
  WHERE b.start_time::time > s.due
  ORDER BY b.start_time::date, e.employee_number $$;
-- a late morning of E003 (attendance id 103) on the day of loading, so the list shows something
INSERT INTO sys_time_building_blocks (type, start_time, resource_id, resource_type, scope)
VALUES ('I', current_date + interval '9 hours 25 minutes', 103, 'PERSON', 'DETAIL'),
  ('O', current_date + interval '17 hours 30 minutes', 103, 'PERSON', 'DETAIL');

-- Menu: the index pages and reports under HR
SELECT hr_menu_page('HR_PEOPLE', 40, 'People', '/HR/People/Index.aspx');
SELECT hr_menu_page('HR_EMP_INFO', 42, 'Employee Information', '/HR/People/employee_information.aspx');
SELECT hr_menu_page('HR_RPT_EMP_LIST', 43, 'Employee List', '/HR/People/Rpt_Employee_list.aspx');
SELECT hr_menu_page('HR_RPT_EMPLOYEES', 44, 'Employee Report', '/HR/People/Employee_report.aspx');
SELECT hr_menu_page('HR_RPT_EMP_DETAIL', 45, 'Employee Detail', '/HR/People/RPT_employee_detail.aspx');
SELECT hr_menu_page('HR_RPT_TERMINATION', 46, 'Termination Report', '/HR/People/RPT_Termination.aspx');
SELECT hr_menu_page('HR_END_EMPLOYMENT', 41, 'Ended Employments', '/HR/People/End_Employeement_Index.aspx');
SELECT hr_menu_page('HR_ATTENDANCE', 47, 'Attendance Entry', '/HR/Attendance/Attendance_Setup.aspx');
SELECT hr_menu_page('HR_LATE_EMPLOYEES', 48, 'Late Employees', '/HR/Attendance/ATTENDANCE_LATE_EMPLOYEE.aspx');
SELECT hr_menu_page('HR_RPT_ATTENDANCE', 49, 'Attendance Report', '/Report/Attendance/attendance_all_employees.aspx');
-- employees enter their own punches
INSERT INTO smim_ugroupaccess_tr (ugrpid, menucode, menudtlcode, optionallow) VALUES (2, 'HR', 'HR_ATTENDANCE', 'Y');
