-- Seed rows for the entry jobs. Users (passwords stored as Global.encrypt_password stores them):
--   admin / Admin@123       policy 1 (HR/admin), active
--   employee / Employee@123 policy 2 (employee), active, supervised by admin's person
--   newuser / Welcome@123   policy 1, first login (must change the password)
--   blocked / Blocked@123   policy 2, blocked
INSERT INTO smim_uaccess_policy_st (uaccpolicyid, description, min_pswdlen, max_pswdlen, pswdexpirydays, pswrdwronglimit)
VALUES (1, 'HR / Administration', 8, 16, 90, 3), (2, 'Employee Self Service', 8, 16, 90, 3);

INSERT INTO hr_business_group (business_group_id, business_group_name) VALUES (1, 'Main Business Group');
INSERT INTO hr_locations (location_id, location_code, description, town_or_city, country)
VALUES (1, 'HO', 'Head Office', 'Capital City', 'Country'), (2, 'BO', 'Branch Office', 'Harbour City', 'Country');
INSERT INTO hr_organization_units (organization_id, name, business_group_id, location_id, date_from, type)
VALUES (1, 'Head Office', 1, 1, '2000-01-01', 'COMPANY'), (2, 'Human Resources', 1, 1, '2000-01-01', 'DEPARTMENT'),
  (3, 'Finance', 1, 2, '2000-01-01', 'DEPARTMENT');
INSERT INTO per_jobs (job_id, business_group_id, name, date_from) VALUES (1, 1, 'Manager', '2000-01-01'), (2, 1, 'Officer', '2000-01-01');
-- position ids apart from organisation ids: the organisation chart joins hierarchy details of any type
INSERT INTO per_positions (position_id, name, business_group_id, job_id, organization_id, location_id, date_effective)
VALUES (11, 'HR Manager', 1, 1, 2, 1, '2000-01-01'), (12, 'HR Officer', 1, 2, 2, 1, '2000-01-01'),
  (13, 'Accountant', 1, 2, 3, 2, '2000-01-01');
INSERT INTO hr_hierarchy_master (hierarchy_master_id, reference_type_id, type) VALUES (1, 1, 'O'), (2, 11, 'P');
INSERT INTO hr_hierarchy_detail (hierarchy_master_id, reference_type_dtl_id, effective_start_date)
VALUES (1, 2, '2000-01-01'), (1, 3, '2000-01-01'), (2, 12, '2000-01-01'), (2, 13, '2000-01-01');

INSERT INTO per_all_people (person_id, effective_start_date, business_group_id, employee_number, title, first_name,
  last_name, full_name, sex, date_of_birth, start_date, email_address, current_employee_flag)
VALUES (1, '2000-01-01', 1, 'E001', 'MR', 'Adam', 'Smith', 'Adam Smith', 'M', '1980-04-12', '2020-01-06', 'admin@hrms.example', 'Y'),
  (2, '2000-01-01', 1, 'E002', 'MS', 'Emma', 'Jones', 'Emma Jones', 'F', '1990-09-23', '2021-03-01', 'employee@hrms.example', 'Y'),
  (3, '2000-01-01', 1, 'E003', 'MR', 'Noah', 'Brown', 'Noah Brown', 'M', '1995-02-17', '2022-07-11', 'newuser@hrms.example', 'Y'),
  (4, '2000-01-01', 1, 'E004', 'MS', 'Olivia', 'Taylor', 'Olivia Taylor', 'F', '1988-11-05', date_trunc('year', current_date), 'olivia@hrms.example', 'Y');
-- attribute1: the attendance id of the person's punches
INSERT INTO per_all_assignments (assignment_id, effective_start_date, business_group_id, person_id, organization_id,
  position_id, job_id, location_id, supervisor_id, primary_flag, assignment_number, attribute1)
VALUES (1, '2000-01-01', 1, 1, 2, 11, 1, 1, NULL, 'Y', 'E001', '101'),
  (2, '2000-01-01', 1, 2, 2, 12, 2, 1, 1, 'Y', 'E002', '102'),
  (3, '2000-01-01', 1, 3, 2, 12, 2, 1, 1, 'Y', 'E003', '103'),
  (4, '2000-01-01', 1, 4, 3, 13, 2, 2, 1, 'Y', 'E004', '104');
-- a week of punches up to the day the database was loaded
INSERT INTO sys_time_building_blocks (type, start_time, resource_id, resource_type, scope)
SELECT t.type, d + t.at, r.id, 'PERSON', 'DETAIL'
FROM generate_series(current_date - 6, current_date, interval '1 day') d,
  (VALUES ('I', interval '9 hours'), ('O', interval '17 hours 30 minutes')) t(type, at), (VALUES (101), (102)) r(id);

-- a payroll run for the month of loading, and the employee's provident fund contributions this year
INSERT INTO pay_payrolls (payroll_id, effective_start_date, business_group_id, period_type, payroll_name)
VALUES (1, '2000-01-01', 1, 'Calendar Month', 'Monthly Payroll');
INSERT INTO per_time_periods (time_period_id, payroll_id, period_name, period_num, period_type, start_date, end_date)
SELECT 1, 1, to_char(current_date, 'Mon-YYYY'), extract(month FROM current_date)::integer, 'Calendar Month',
  date_trunc('month', current_date)::date, (date_trunc('month', current_date) + interval '1 month - 1 day')::date;
INSERT INTO pay_payroll_actions (payroll_action_id, payroll_id, time_period_id, effective_date)
VALUES (1, 1, 1, current_date);
INSERT INTO pay_assignment_actions (assignment_action_id, payroll_action_id, assignment_id)
VALUES (1, 1, 1), (2, 1, 2), (3, 1, 3), (4, 1, 4);
INSERT INTO pay_run_results (run_result_id, assignment_action_id, element_type_id, status)
VALUES (1, 1, 1, 'P'), (2, 2, 1, 'P'), (3, 3, 1, 'P'), (4, 4, 1, 'P');
INSERT INTO pay_run_result_values (run_result_id, input_value_id, result_value)
VALUES (1, 1, 150000), (2, 1, 90000), (3, 1, 60000), (4, 1, 80000);
INSERT INTO pf_account_opening (account_id, account_code, employee_id, basic_salary, employeer_contribution,
  employee_contribution, effective_from_date, employeer_opening_balance, employee_opening_balance)
VALUES (1, 'PF-E002', 2, 90000, 5000, 5000, '2021-03-01', 0, 0);
INSERT INTO pf_contr_transaction (datefrom, dateto, account_id, emp_contr_value, emplr_contr_value)
SELECT m::date, (m + interval '1 month - 1 day')::date, 1, 5000, 5000
FROM generate_series(date_trunc('year', current_date), current_date, interval '1 month') m;

INSERT INTO smim_userprofile_st (userid, username, userpassword, uaccpolicyid, userstatus, person_id, usr_email)
VALUES (1, 'admin', '6tn2x2v/kkWK6iCyVfxvEw==', 1, 'A', 1, 'admin@hrms.example'),
  (2, 'employee', 'yRJ6Xy8rOvULVPtQEBnYPw==', 2, 'A', 2, 'employee@hrms.example'),
  (3, 'newuser', 'X1nBbiRWdpMipiUe0H8pxQ==', 1, 'F', 3, 'newuser@hrms.example'),
  (4, 'blocked', 'd3ssyQim1PGMDbXiMblcMQ==', 2, 'B', NULL, NULL);
INSERT INTO smim_ugroupmst_st (ugrpid, ugrpname, ugrpstatus, ugrptype, createdby)
VALUES (1, 'Administrators', 'A', 'A', 1), (2, 'Employees', 'A', 'E', 1);
INSERT INTO smim_ugroupdtl_st (ugrpid, userid) VALUES (1, 1), (1, 3), (2, 2), (2, 4);

-- The top menu nodes, one per module; each module hangs its pages (menu details) on its node.
INSERT INTO smam_menumst_st (menucode, menucategory, description, appcode, appmdlcode, pmenucode, menuseq)
SELECT code, 'P', descr, 'HRMS', code, '', seq FROM (VALUES ('HR', 'HR', 1), ('PAY', 'Payroll', 2),
  ('LEAVE', 'Leave', 3), ('GL', 'GL', 4), ('AP', 'Payables', 5), ('EBTAX', 'EBTax', 6), ('PO', 'Purchasing', 7),
  ('REC', 'Recruitment', 8), ('PF', 'PF', 9), ('SYS', 'SYS', 10), ('SEC', 'Security', 11)) m(code, descr, seq);
INSERT INTO smam_objectmst_st (objectid, description, objectname, appcode, mdlcode)
VALUES (1, 'Admin Dashboard', '/HR/Dashboard/AdminDashboard.aspx', 'HRMS', 'HR'),
  (2, 'Employee Dashboard', '/HR/Dashboard/EmployeeDashboard.aspx', 'HRMS', 'HR'),
  (3, 'HR Dashboard', '/HR/Dashboard/Hr_Dashboard.aspx', 'HRMS', 'HR'),
  (4, 'Employee Hierarchy', '/EmployeeHierarcy.aspx', 'HRMS', 'HR'),
  (5, 'Supervisor Hierarchy', '/HR/DashBoard/hierarchy.aspx', 'HRMS', 'HR'),
  (6, 'Position Hierarchy', '/HR/DashBoard/Position_hierarchy.aspx', 'HRMS', 'HR'),
  (7, 'Organization Hierarchy', '/Organization_Hierarchy.aspx', 'HRMS', 'HR'),
  (8, 'Notifications', '/See_all_notification.aspx', 'HRMS', 'SYS'),
  (9, 'Change Password', '/Change_Password/change_password.aspx', 'HRMS', 'SEC');
INSERT INTO smam_menudtl_st (menucode, menudtlcode, menudtlseq, objectid)
VALUES ('HR', 'HR_ADMIN_DASHBOARD', 1, 1), ('HR', 'HR_EMP_DASHBOARD', 2, 2), ('HR', 'HR_DASHBOARD', 3, 3),
  ('HR', 'HR_EMP_HIER', 4, 4), ('HR', 'HR_SUP_HIER', 5, 5), ('HR', 'HR_POS_HIER', 6, 6), ('HR', 'HR_ORG_HIER', 7, 7),
  ('SYS', 'SYS_NOTIFICATIONS', 1, 8), ('SEC', 'SEC_CHANGE_PASS', 1, 9);
-- Administrators: every menu as a whole; Employees: their dashboard, notifications and Security
INSERT INTO smim_ugroupaccess_tr (ugrpid, menucode, menudtlcode, optionallow)
SELECT 1, menucode, '', 'Y' FROM smam_menumst_st WHERE pmenucode = '';
INSERT INTO smim_ugroupaccess_tr (ugrpid, menucode, menudtlcode, optionallow)
VALUES (2, 'SEC', '', 'Y'), (2, 'HR', 'HR_EMP_DASHBOARD', 'Y'), (2, 'SYS', 'SYS_NOTIFICATIONS', 'Y');

INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('SEC_QUESTION', 1, 'U', 'Security questions', 'Questions asked at first login'),
  ('GENDER', 1, 'S', 'Gender', 'Gender of a person'),
  ('WF_PROCESS', 1, 'S', 'Workflow processes', 'Processes that run through the workflow');
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
VALUES ('SEC_QUESTION', '1', 'What is the name of your first school?', 'Y', '2000-01-01'),
  ('SEC_QUESTION', '2', 'What is your mother''s maiden name?', 'Y', '2000-01-01'),
  ('SEC_QUESTION', '3', 'In which city were you born?', 'Y', '2000-01-01'),
  ('SEC_QUESTION', '4', 'What was the name of your first pet?', 'Y', '2000-01-01'),
  ('GENDER', 'M', 'Male', 'Y', '2000-01-01'), ('GENDER', 'F', 'Female', 'Y', '2000-01-01'),
  ('WF_PROCESS', 'lv_prc_1', 'Leave Approval', 'Y', '2000-01-01'),
  ('WF_PROCESS', 'REC_prc_1', 'Recruitment Requisition Approval', 'Y', '2000-01-01');

-- One approval step each, by the applicant's supervisor
INSERT INTO wf_setup_header (header_id, form_function_name, table_or_hierarchy, hierarchy_level, active, created_by)
VALUES (1, 'lv_prc_1', 'H', 0, 'Y', 1), (2, 'REC_prc_1', 'H', 0, 'Y', 1);
INSERT INTO wf_setup_lines (header_id, sequence_id, activity_type, user_name, url, active, process_type, created_by)
VALUES (1, 1, 'APPROVAL', '', '/ESS/Leave_ReadOnly.aspx', 'Y', 'A', 1),
  (2, 1, 'APPROVAL', '', '/Recruitment/Recruitment Requisition/Recruitment_Requisition_ReadOnly.aspx', 'Y', 'A', 1);

-- a leave request of the employee waiting for the admin (the supervisor): the first step after sequence 0
SELECT sp_insert_wf_notification(activity_by := '2', seq_id := 0, form_function_name := 'lv_prc_1',
  subject_text := 'Leave Approval Notification From Emma Jones', act_id := NULL, process_ref_id := '1', url := '');

-- identity columns continue after the seeded keys
DO $$ DECLARE r record; BEGIN
  FOR r IN SELECT c.table_name, c.column_name FROM information_schema.columns c
           WHERE c.table_schema = 'public' AND c.is_identity = 'YES' LOOP
    EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, %L), coalesce((SELECT max(%I) FROM %I), 0) + 1, false)',
      r.table_name, r.column_name, r.column_name, r.table_name);
  END LOOP;
END $$;
