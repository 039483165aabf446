-- Provident fund and investment: PF accounts, opening balances, contributions, PF loans,
-- investment companies, investments with their member shares and the profit distributed to the members.
-- pf_account_opening and pf_contr_transaction stand in 02_dashboard.sql.

-- Payroll results the PF pages read: the latest run value of an input value for an assignment, and the sum of
-- all its run values
CREATE OR REPLACE FUNCTION fn_get_element_value(input_value_id integer, assignment_id integer) RETURNS numeric
LANGUAGE sql STABLE AS $$
  SELECT v.result_value FROM pay_run_result_values v JOIN pay_run_results r ON r.run_result_id = v.run_result_id
    JOIN pay_assignment_actions aa ON aa.assignment_action_id = r.assignment_action_id
    JOIN pay_payroll_actions pa ON pa.payroll_action_id = aa.payroll_action_id
  WHERE v.input_value_id = $1 AND aa.assignment_id = $2 ORDER BY pa.effective_date DESC LIMIT 1 $$;
CREATE OR REPLACE FUNCTION fn_get_sum_run_result_values(input_value_id integer, assignment_id integer) RETURNS numeric
LANGUAGE sql STABLE AS $$
  SELECT sum(v.result_value) FROM pay_run_result_values v JOIN pay_run_results r ON r.run_result_id = v.run_result_id
    JOIN pay_assignment_actions aa ON aa.assignment_action_id = r.assignment_action_id
  WHERE v.input_value_id = $1 AND aa.assignment_id = $2 $$;
-- a date sent as text: dd/mm/yyyy (the portal's culture) or ISO
CREATE OR REPLACE FUNCTION pf_date(text) RETURNS date LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $1 ~ '^\d{1,2}[/-]\d{1,2}[/-]\d{4}' THEN to_date(substring($1 FROM '^[0-9/-]+'), 'DD/MM/YYYY')
    ELSE nullif($1, '')::date END $$;
CREATE OR REPLACE FUNCTION pf_person_name(integer) RETURNS text LANGUAGE sql STABLE AS $$
  SELECT trim(coalesce(p.first_name, '') || ' ' || coalesce(p.last_name, '')) FROM per_all_people p
  WHERE p.person_id = $1 ORDER BY p.effective_start_date DESC LIMIT 1 $$;

-- The payroll values the PF pages name: basic pay (input value 4) and the employee's (16) and employer's (17)
-- PF contribution of the seeded payroll run, 10% of basic each
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('GLB_VL_HRDCODE', 1, 'S', 'Hard-coded values', 'Input values the pages name') ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
VALUES ('GLB_VL_HRDCODE', 'BASIC_PAY_EL_VL_ID', '4', 'Y', '2000-01-01'),
  ('GLB_VL_HRDCODE', 'EMP_CONTR_VL_ID', '16', 'Y', '2000-01-01'),
  ('GLB_VL_HRDCODE', 'EMPL_CONTR_VL_ID', '17', 'Y', '2000-01-01') ON CONFLICT DO NOTHING;
INSERT INTO pay_run_result_values (run_result_id, input_value_id, result_value)
SELECT v.run_result_id, i.id, v.result_value * i.f FROM pay_run_result_values v, (VALUES (4, 1), (16, 0.1), (17, 0.1)) i(id, f)
WHERE v.input_value_id = 1 ON CONFLICT DO NOTHING;

-- PF accounts
CREATE OR REPLACE FUNCTION sp_getall_pf_account_opening(account_id text DEFAULT '%', date timestamp DEFAULT NULL)
RETURNS TABLE ("ACCOUNT_ID" integer, "ACCOUNT_CODE" text, "EMPLOYEE_ID" integer, "EMPLOYEE_NAME" text,
  basic_salary numeric, employeer_contribution numeric, employee_contribution numeric, "Effective_from_date" text,
  "Effective_to_date" text, employeer_opening_balance numeric, employee_opening_balance numeric,
  profit_balance numeric, loan_opening numeric) LANGUAGE sql STABLE AS $$
  SELECT a.account_id, a.account_code, a.employee_id, pf_person_name(a.employee_id), a.basic_salary,
    a.employeer_contribution, a.employee_contribution, to_char(a.effective_from_date, 'DD-MM-YYYY'),
    to_char(a.effective_to_date, 'DD-MM-YYYY'), a.employeer_opening_balance, a.employee_opening_balance,
    a.profit_balance, a.loan_opening
  FROM pf_account_opening a WHERE a.account_id::text LIKE coalesce(nullif($1, ''), '%') ORDER BY a.account_id $$;

CREATE OR REPLACE FUNCTION sp_dml_pf_account_opening(account_id integer DEFAULT NULL, account_code text DEFAULT NULL,
  employee_id integer DEFAULT NULL, basic_salary numeric DEFAULT NULL, employeer_contribution numeric DEFAULT NULL,
  employee_contribution numeric DEFAULT NULL, effective_from_date timestamp DEFAULT NULL,
  effective_to_date timestamp DEFAULT NULL, employeer_opening_balance numeric DEFAULT NULL,
  employee_opening_balance numeric DEFAULT NULL, profit_balance numeric DEFAULT NULL, loan_opening numeric DEFAULT NULL,
  INOUT p_out integer DEFAULT NULL, dml_type text DEFAULT NULL, last_updated_by integer DEFAULT NULL,
  last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_account_opening (account_code, employee_id, basic_salary, employeer_contribution,
      employee_contribution, effective_from_date, effective_to_date, employeer_opening_balance,
      employee_opening_balance, profit_balance, loan_opening, last_updated_by, last_update_login, created_by)
    VALUES (account_code, employee_id, basic_salary, employeer_contribution, employee_contribution,
      effective_from_date, effective_to_date, employeer_opening_balance, employee_opening_balance, profit_balance,
      loan_opening, last_updated_by, last_update_login, created_by)
    RETURNING pf_account_opening.account_id INTO p_out;
  ELSIF dml_type = 'U' THEN
    UPDATE pf_account_opening a SET account_code = account_code, employee_id = employee_id,
      basic_salary = basic_salary, employeer_contribution = employeer_contribution,
      employee_contribution = employee_contribution, effective_from_date = effective_from_date,
      effective_to_date = effective_to_date, employeer_opening_balance = employeer_opening_balance,
      employee_opening_balance = employee_opening_balance, profit_balance = profit_balance,
      loan_opening = loan_opening, last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE a.account_id = account_id;
    p_out := account_id;
  ELSIF dml_type = 'D' THEN
    DELETE FROM pf_account_opening a WHERE a.account_id = account_id;
    p_out := account_id;
  END IF;
END $$;

-- The PF menu: one object and one menu detail per page opened from the menu
CREATE OR REPLACE FUNCTION pf_menu(p_code text, p_seq integer, p_descr text, p_url text) RETURNS void
LANGUAGE sql AS $$
  INSERT INTO smam_objectmst_st (description, objectname, appcode, mdlcode) VALUES (p_descr, p_url, 'HRMS', 'PF');
  INSERT INTO smam_menudtl_st (menucode, menudtlcode, menudtlseq, objectid)
  SELECT 'PF', p_code, p_seq, max(objectid) FROM smam_objectmst_st WHERE objectname = p_url $$;
SELECT pf_menu('PF_ACCOUNTS', 1, 'PF Accounts', '/PF_account_opening_Index.aspx');

-- PF opening balances: a type of opening with a value per employee and period
CREATE TABLE fnd_opn_bal_mst (
  fnd_opn_bal_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, open_type text NOT NULL,
  last_updated_by integer, last_update_login integer, created_by integer
);
CREATE TABLE fnd_opn_bal_dtl (
  fnd_opn_bal_dtl_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
  fnd_opn_bal_id integer REFERENCES fnd_opn_bal_mst ON DELETE CASCADE, employee_id integer, date_from date,
  date_to date, value numeric, last_updated_by integer, last_update_login integer, created_by integer
);
CREATE OR REPLACE FUNCTION sp_getall_fnd_opn_bal_mst(id text DEFAULT '%')
RETURNS TABLE ("FND_OPN_BAL_ID" integer, "OPEN_TYPE" text) LANGUAGE sql STABLE AS $$
  SELECT m.fnd_opn_bal_id, m.open_type FROM fnd_opn_bal_mst m
  WHERE m.fnd_opn_bal_id::text LIKE coalesce(nullif($1, ''), '%') ORDER BY 1 $$;
CREATE OR REPLACE FUNCTION sp_dml_fnd_opn_bal_mst(fnd_opn_bal_id integer DEFAULT NULL, open_type text DEFAULT NULL,
  last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL,
  INOUT "out" integer DEFAULT NULL, dml_type text DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO fnd_opn_bal_mst (open_type, last_updated_by, last_update_login, created_by)
    VALUES (nullif(trim(open_type), ''), last_updated_by, last_update_login, created_by)
    RETURNING fnd_opn_bal_mst.fnd_opn_bal_id INTO "out";
  ELSIF dml_type = 'U' THEN
    UPDATE fnd_opn_bal_mst m SET open_type = nullif(trim(open_type), ''), last_updated_by = last_updated_by,
      last_update_login = last_update_login WHERE m.fnd_opn_bal_id = fnd_opn_bal_id;
    "out" := fnd_opn_bal_id;
  END IF;
END $$;
CREATE OR REPLACE FUNCTION sp_getall_fnd_opn_bal_dtl(id text DEFAULT NULL, dtl_id text DEFAULT '%')
RETURNS TABLE ("FND_OPN_BAL_DTL_ID" integer, "EMPLOYEE_ID" integer, "DATE_FROM" text, "DATE_TO" text,
  "VALUE" numeric) LANGUAGE sql STABLE AS $$
  SELECT d.fnd_opn_bal_dtl_id, d.employee_id, to_char(d.date_from, 'DD-MM-YYYY'), to_char(d.date_to, 'DD-MM-YYYY'),
    d.value
  FROM fnd_opn_bal_dtl d WHERE d.fnd_opn_bal_id::text = $1
    AND d.fnd_opn_bal_dtl_id::text LIKE coalesce(nullif($2, ''), '%') ORDER BY 1 $$;
CREATE OR REPLACE FUNCTION sp_dml_fnd_opn_bal_dtl(fnd_opn_bal_dtl_id integer DEFAULT NULL, employee_id text DEFAULT NULL,
  date_from timestamp DEFAULT NULL, date_to timestamp DEFAULT NULL, value numeric DEFAULT NULL,
  INOUT "out" integer DEFAULT NULL, dml_type text DEFAULT NULL, last_updated_by integer DEFAULT NULL,
  last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL, fnd_opn_bal_id integer DEFAULT NULL)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO fnd_opn_bal_dtl (fnd_opn_bal_id, employee_id, date_from, date_to, value, last_updated_by,
      last_update_login, created_by)
    VALUES (fnd_opn_bal_id, nullif(nullif(employee_id, ''), '0')::integer, date_from, date_to, value, last_updated_by,
      last_update_login, created_by)
    RETURNING fnd_opn_bal_dtl.fnd_opn_bal_dtl_id INTO "out";
  ELSIF dml_type = 'U' THEN
    UPDATE fnd_opn_bal_dtl d SET employee_id = nullif(nullif(employee_id, ''), '0')::integer, date_from = date_from,
      date_to = date_to, value = value, last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE d.fnd_opn_bal_dtl_id = fnd_opn_bal_dtl_id;
    "out" := fnd_opn_bal_dtl_id;
  ELSIF dml_type = 'D' THEN
    DELETE FROM fnd_opn_bal_dtl d WHERE d.fnd_opn_bal_dtl_id = fnd_opn_bal_dtl_id;
    "out" := fnd_opn_bal_dtl_id;
  END IF;
END $$;
SELECT pf_menu('PF_OPN_BAL', 2, 'PF Opening Balances', '/Provident_Fund/provident_fund_index.aspx');

-- PF contributions of a month (@value: its first day): each account open in the month and not yet posted
-- for it, with its employee's and employer's contribution
CREATE OR REPLACE FUNCTION sp_get_contr_value(month text)
RETURNS TABLE ("ACCOUNT_ID" integer, "EMPLOYEE_NAME" text, "EMP_CONTR_VALUE" numeric, "EMPLR_CONTR_VALUE" numeric)
LANGUAGE sql STABLE AS $$
  SELECT a.account_id, pf_person_name(a.employee_id), coalesce(a.employee_contribution, 0),
    coalesce(a.employeer_contribution, 0)
  FROM pf_account_opening a, (SELECT pf_date($1) AS d) m
  WHERE coalesce(a.effective_from_date, m.d) < m.d + interval '1 month' AND coalesce(a.effective_to_date, m.d) >= m.d
    AND NOT EXISTS (SELECT 1 FROM pf_contr_transaction t WHERE t.account_id = a.account_id AND t.datefrom = m.d)
  ORDER BY a.account_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_contr_transaction(trans_id integer DEFAULT NULL, datefrom text DEFAULT NULL,
  dateto text DEFAULT NULL, account_id integer DEFAULT NULL, emp_contr_value numeric DEFAULT NULL,
  emplr_contr_value numeric DEFAULT NULL, last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL,
  created_by integer DEFAULT NULL, dml_type text DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_contr_transaction (datefrom, dateto, account_id, emp_contr_value, emplr_contr_value,
      last_updated_by, last_update_login, created_by)
    VALUES (pf_date(datefrom), pf_date(dateto), account_id, emp_contr_value, emplr_contr_value, last_updated_by,
      last_update_login, created_by);
  END IF;
END $$;
SELECT pf_menu('PF_CONTR', 3, 'PF Contributions', '/PF_CONTR_TRANSACTION.aspx');

-- PF loan requests against an account (kept approved as the page sends them)
CREATE TABLE pf_loan_request (
  request_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, account_id integer NOT NULL, request_date date,
  amount numeric NOT NULL, installment numeric, reason text, approved_date date, status text,
  last_updated_by integer, last_update_login integer, created_by integer
);
CREATE OR REPLACE FUNCTION sp_getall_pf_loan_request(request_id text DEFAULT '%')
RETURNS TABLE ("REQUEST_ID" integer, "ACCOUNT_ID" integer, "Name" text, request_date text, amount numeric,
  installment numeric, reason text, status text) LANGUAGE sql STABLE AS $$
  SELECT r.request_id, r.account_id, pf_person_name(a.employee_id), to_char(r.request_date, 'DD-MM-YYYY'), r.amount,
    r.installment, r.reason, r.status
  FROM pf_loan_request r LEFT JOIN pf_account_opening a ON a.account_id = r.account_id
  WHERE r.request_id::text LIKE coalesce(nullif($1, ''), '%') ORDER BY r.request_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_loan_request(request_id integer DEFAULT NULL, account_id integer DEFAULT NULL,
  request_date timestamp DEFAULT NULL, amount numeric DEFAULT NULL, installment numeric DEFAULT NULL,
  reason text DEFAULT NULL, approved_date timestamp DEFAULT NULL, status text DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT p_out integer DEFAULT NULL, last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL,
  created_by integer DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_loan_request (account_id, request_date, amount, installment, reason, approved_date, status,
      last_updated_by, last_update_login, created_by)
    VALUES (account_id, request_date, amount, installment, reason, approved_date, status, last_updated_by,
      last_update_login, created_by)
    RETURNING pf_loan_request.request_id INTO p_out;
  ELSIF dml_type = 'U' THEN
    -- the page does not show the account of a request it edits: an empty account keeps the one it had
    UPDATE pf_loan_request r SET account_id = coalesce(account_id, r.account_id), request_date = request_date,
      amount = amount, installment = installment, reason = reason, status = status,
      last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE r.request_id = request_id;
    p_out := request_id;
  END IF;
END $$;
SELECT pf_menu('PF_LOAN_REQ', 4, 'PF Loan Requests', '/PF_Loan_Request/PF_loan_request_Index.aspx');

-- PF loan receiving against the account's approved request
CREATE TABLE pf_loan_receiving (
  receiving_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, request_id integer, account_id integer NOT NULL,
  amount numeric NOT NULL, remarks text, receiving_date date NOT NULL, last_updated_by integer,
  last_update_login integer, created_by integer
);
CREATE OR REPLACE FUNCTION sp_getall_pf_loan_receiving(receiving_id text DEFAULT '%')
RETURNS TABLE ("RECEIVING_ID" integer, "ACCOUNT_ID" integer, "REQUEST_ID" integer, "Name" text, receiving_date text,
  amount numeric, remarks text) LANGUAGE sql STABLE AS $$
  SELECT r.receiving_id, r.account_id, r.request_id, pf_person_name(a.employee_id),
    to_char(r.receiving_date, 'DD-MM-YYYY'), r.amount, r.remarks
  FROM pf_loan_receiving r LEFT JOIN pf_account_opening a ON a.account_id = r.account_id
  WHERE r.receiving_id::text LIKE coalesce(nullif($1, ''), '%') ORDER BY r.receiving_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_loan_receiving(receiving_id integer DEFAULT NULL, account_id integer DEFAULT NULL,
  amount numeric DEFAULT NULL, remarks text DEFAULT NULL, receiving_date timestamp DEFAULT NULL,
  dml_type text DEFAULT NULL, INOUT p_out integer DEFAULT NULL, last_updated_by integer DEFAULT NULL,
  last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL, request_id integer DEFAULT NULL)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_loan_receiving (request_id, account_id, amount, remarks, receiving_date, last_updated_by,
      last_update_login, created_by)
    VALUES (request_id, account_id, amount, remarks, receiving_date, last_updated_by, last_update_login, created_by)
    RETURNING pf_loan_receiving.receiving_id INTO p_out;
  ELSIF dml_type = 'U' THEN
    -- an empty account keeps the one it had
    UPDATE pf_loan_receiving r SET account_id = coalesce(account_id, r.account_id),
      request_id = coalesce(request_id, r.request_id), amount = amount, remarks = remarks,
      receiving_date = receiving_date, last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE r.receiving_id = receiving_id;
    p_out := receiving_id;
  END IF;
END $$;
SELECT pf_menu('PF_LOAN_RCV', 5, 'PF Loan Receiving', '/PF_loan_receiving/PF_loan_receiving_Index.aspx');

-- Companies the fund invests in
INSERT INTO fnd_lookup_types (lookup_type, application_id, customization_level, meaning, description)
VALUES ('STATUS_LIST', 1, 'S', 'Status', 'Active or inactive') ON CONFLICT DO NOTHING;
INSERT INTO fnd_lookup_values (lookup_type, lookup_code, meaning, enabled_flag, start_date_active)
VALUES ('STATUS_LIST', 'A', 'Active', 'Y', '2000-01-01'), ('STATUS_LIST', 'I', 'Inactive', 'Y', '2000-01-01')
ON CONFLICT DO NOTHING;
CREATE TABLE pf_companies (
  company_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, company_name text NOT NULL, description text,
  investment_type text, effective_start_date date, effective_end_date date, status text, address text, email text,
  phone_no text, last_updated_by integer, created_by integer, last_update_login integer
);
CREATE OR REPLACE FUNCTION sp_getall_pf_companies(company_id text DEFAULT '%')
RETURNS TABLE ("COMPANY_ID" integer, "COMPANY_NAME" text, "EFFECTIVE_START_DATE" text, "EFFECTIVE_END_DATE" text,
  "STATUS" text, "STATUS_DESC" text, "ADDRESS" text, "EMAIL" text, "PHONE_NO" text) LANGUAGE sql STABLE AS $$
  SELECT c.company_id, c.company_name, to_char(c.effective_start_date, 'DD-MM-YYYY'),
    to_char(c.effective_end_date, 'DD-MM-YYYY'), c.status,
    (SELECT v.meaning FROM fnd_lookup_values v WHERE v.lookup_type = 'STATUS_LIST' AND v.lookup_code = c.status),
    c.address, c.email, c.phone_no
  FROM pf_companies c WHERE c.company_id::text LIKE coalesce(nullif($1, ''), '%') ORDER BY c.company_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_companies(company_id integer DEFAULT NULL, company_name text DEFAULT NULL,
  description text DEFAULT NULL, investment_type text DEFAULT NULL, effective_start_date timestamp DEFAULT NULL,
  effective_end_date timestamp DEFAULT NULL, status text DEFAULT NULL, address text DEFAULT NULL,
  email text DEFAULT NULL, phone_no text DEFAULT NULL, last_updated_by integer DEFAULT NULL,
  created_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL, INOUT p_out integer DEFAULT NULL,
  dml_type text DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_companies (company_name, description, investment_type, effective_start_date, effective_end_date,
      status, address, email, phone_no, last_updated_by, created_by, last_update_login)
    VALUES (nullif(trim(company_name), ''), description, investment_type, effective_start_date, effective_end_date,
      nullif(status, ''), address, email, phone_no, last_updated_by, created_by, last_update_login)
    RETURNING pf_companies.company_id INTO p_out;
  ELSIF dml_type = 'U' THEN
    UPDATE pf_companies c SET company_name = nullif(trim(company_name), ''), effective_start_date = effective_start_date,
      effective_end_date = effective_end_date, status = nullif(status, ''), address = address, email = email,
      phone_no = phone_no, last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE c.company_id = company_id;
    p_out := company_id;
  END IF;
END $$;
SELECT pf_menu('PF_INV_COMPANY', 6, 'Investment Companies', '/InvCompanyIndex.aspx');

-- Investments of the fund in a company, and each member's share (employee_id: the person)
CREATE OR REPLACE FUNCTION fn_get_sum_run_result_values(input_value_id text, assignment_id integer) RETURNS numeric
LANGUAGE sql STABLE AS 'SELECT fn_get_sum_run_result_values(nullif($1, '''')::integer, $2)';
CREATE TABLE pf_investment_master (
  inv_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, name text, company_id integer NOT NULL,
  amount numeric NOT NULL, date_from date, date_to date, available_balance numeric, remaining_balance numeric,
  last_updated_by integer, last_update_login integer, created_by integer
);
CREATE TABLE pf_investment_member (
  inv_mem_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, inv_id integer REFERENCES pf_investment_master,
  company_id integer, employee_id integer, amount numeric, amt_per numeric, date_from date, date_to date,
  last_updated_by integer, last_update_login integer, created_by integer
);
-- a person's PF: opening balances and the contributions of the payroll runs
CREATE OR REPLACE FUNCTION pf_member_total(p_person integer) RETURNS numeric LANGUAGE sql STABLE AS $$
  SELECT coalesce(sum(coalesce(o.employee_opening_balance, 0) + coalesce(o.employeer_opening_balance, 0)), 0)
    + coalesce((SELECT sum(coalesce(fn_get_sum_run_result_values(16, a.assignment_id), 0)
        + coalesce(fn_get_sum_run_result_values(17, a.assignment_id), 0))
      FROM (SELECT DISTINCT x.assignment_id FROM per_all_assignments x WHERE x.person_id = $1) a), 0)
  FROM pf_account_opening o WHERE o.employee_id = $1 $$;
CREATE OR REPLACE FUNCTION sp_getall_pf_investment_master(id text DEFAULT '%')
RETURNS TABLE ("INV_ID" integer, "NAME" text, "COMPANY_ID" integer, amount numeric, date_from text, date_to text,
  "AVAILABLE_BALANCE" numeric, "REMAINING_BALANCE" numeric) LANGUAGE sql STABLE AS $$
  SELECT m.inv_id, coalesce(c.company_name, m.name), m.company_id, m.amount, to_char(m.date_from, 'DD-MM-YYYY'),
    to_char(m.date_to, 'DD-MM-YYYY'), m.available_balance, m.remaining_balance
  FROM pf_investment_master m LEFT JOIN pf_companies c ON c.company_id = m.company_id
  WHERE m.inv_id::text LIKE coalesce(nullif($1, ''), '%') ORDER BY m.inv_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_investment_master(inv_id integer DEFAULT NULL, name text DEFAULT NULL,
  amount numeric DEFAULT NULL, date_from timestamp DEFAULT NULL, date_to timestamp DEFAULT NULL,
  last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL,
  INOUT pout integer DEFAULT NULL, dml_type text DEFAULT NULL, company_id integer DEFAULT NULL,
  available_balance numeric DEFAULT NULL, remaining_balance numeric DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_investment_master (name, company_id, amount, date_from, date_to, available_balance,
      remaining_balance, last_updated_by, last_update_login, created_by)
    VALUES (name, company_id, amount, date_from, date_to, available_balance, remaining_balance, last_updated_by,
      last_update_login, created_by)
    RETURNING pf_investment_master.inv_id INTO pout;
  ELSIF dml_type = 'U' THEN
    UPDATE pf_investment_master m SET name = name, company_id = company_id, amount = amount, date_from = date_from,
      date_to = date_to, available_balance = available_balance, remaining_balance = remaining_balance,
      last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE m.inv_id = inv_id;
    pout := inv_id;
  END IF;
END $$;
-- ACCOUNT_ID: the member's PF account; Tot_OPN_PF: the member's PF now
CREATE OR REPLACE FUNCTION sp_getall_pf_investment_member(id text DEFAULT NULL, dtl_id text DEFAULT '%',
  date timestamp DEFAULT NULL)
RETURNS TABLE (inv_mem_id integer, "ACCOUNT_ID" integer, name text, "Tot_OPN_PF" text, amount numeric,
  amt_per numeric, date_from text, date_to text) LANGUAGE sql STABLE AS $$
  SELECT m.inv_mem_id, (SELECT min(o.account_id) FROM pf_account_opening o WHERE o.employee_id = m.employee_id),
    pf_person_name(m.employee_id), tsql_format(pf_member_total(m.employee_id), '#,#.00'), m.amount, m.amt_per,
    to_char(m.date_from, 'DD-MM-YYYY'), to_char(m.date_to, 'DD-MM-YYYY')
  FROM pf_investment_member m
  WHERE m.inv_id::text = $1 AND m.inv_mem_id::text LIKE coalesce(nullif($2, ''), '%') ORDER BY m.inv_mem_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_investment_member(inv_mem_id integer DEFAULT NULL, inv_id integer DEFAULT NULL,
  employee_id integer DEFAULT NULL, amount numeric DEFAULT NULL, amt_per numeric DEFAULT NULL,
  date_from timestamp DEFAULT NULL, date_to timestamp DEFAULT NULL, last_updated_by integer DEFAULT NULL,
  last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL, INOUT pout integer DEFAULT NULL,
  dml_type text DEFAULT NULL, company_id integer DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_investment_member (inv_id, company_id, employee_id, amount, amt_per, date_from, date_to,
      last_updated_by, last_update_login, created_by)
    VALUES (inv_id, company_id, employee_id, amount, amt_per, date_from, date_to, last_updated_by, last_update_login,
      created_by)
    RETURNING pf_investment_member.inv_mem_id INTO pout;
  ELSIF dml_type = 'U' THEN
    -- a member's share changes; the member stays (the pages send an account or a person as the employee)
    UPDATE pf_investment_member m SET amount = amount, amt_per = amt_per, date_from = date_from, date_to = date_to,
      last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE m.inv_mem_id = inv_mem_id;
    pout := inv_mem_id;
  END IF;
END $$;
SELECT pf_menu('PF_INVESTMENT', 7, 'PF Investments', '/Investment/investment_Index.aspx');

-- Profit of an investment and each member's part of it (a member's detail row is keyed by the member's id)
CREATE TABLE pf_investment_profit (
  inv_prof_id integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY, inv_id integer NOT NULL REFERENCES pf_investment_master,
  amount numeric NOT NULL, date_from date, date_to date, last_updated_by integer, last_update_login integer,
  created_by integer
);
CREATE TABLE pf_investment_profit_dtl (
  inv_prof_id integer REFERENCES pf_investment_profit ON DELETE CASCADE, inv_prof_dtl_id integer, inv_id integer,
  employee_id integer, percentage numeric, amount numeric, last_updated_by integer, last_update_login integer,
  created_by integer, PRIMARY KEY (inv_prof_id, inv_prof_dtl_id)
);
CREATE OR REPLACE FUNCTION sp_get_pf_investment_profit(inv_prof_id text DEFAULT '%', inv_id text DEFAULT '%')
RETURNS TABLE ("INV_PROF_ID" integer, "INV_ID" integer, "NAME" text, "AMOUNT" numeric, "DATE_FROM" text,
  "DATE_TO" text) LANGUAGE sql STABLE AS $$
  SELECT p.inv_prof_id, p.inv_id, coalesce(c.company_name, m.name), p.amount, to_char(p.date_from, 'DD-MM-YYYY'),
    to_char(p.date_to, 'DD-MM-YYYY')
  FROM pf_investment_profit p LEFT JOIN pf_investment_master m ON m.inv_id = p.inv_id
    LEFT JOIN pf_companies c ON c.company_id = m.company_id
  WHERE p.inv_prof_id::text LIKE coalesce(nullif($1, ''), '%') AND p.inv_id::text LIKE coalesce(nullif($2, ''), '%')
  ORDER BY p.inv_prof_id $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_investment_profit(inv_prof_id integer DEFAULT NULL, inv_id integer DEFAULT NULL,
  amount numeric DEFAULT NULL, date_from text DEFAULT NULL, date_to text DEFAULT NULL,
  last_updated_by integer DEFAULT NULL, last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL,
  dml_type text DEFAULT NULL, INOUT pout integer DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_investment_profit (inv_id, amount, date_from, date_to, last_updated_by, last_update_login, created_by)
    VALUES (inv_id, amount, pf_date(date_from), pf_date(date_to), last_updated_by, last_update_login, created_by)
    RETURNING pf_investment_profit.inv_prof_id INTO pout;
  ELSIF dml_type = 'U' THEN
    UPDATE pf_investment_profit p SET inv_id = inv_id, amount = amount, date_from = pf_date(date_from),
      date_to = pf_date(date_to), last_updated_by = last_updated_by, last_update_login = last_update_login
    WHERE p.inv_prof_id = inv_prof_id;
    pout := inv_prof_id;
  ELSIF dml_type = 'D' THEN
    DELETE FROM pf_investment_profit p WHERE p.inv_prof_id = inv_prof_id;
    pout := inv_prof_id;
  END IF;
END $$;
CREATE OR REPLACE FUNCTION sp_dml_pf_investment_profit_dtl(inv_prof_id integer DEFAULT NULL,
  inv_prof_dtl_id integer DEFAULT NULL, inv_id integer DEFAULT NULL, employee_id integer DEFAULT NULL,
  percentage numeric DEFAULT NULL, amount numeric DEFAULT NULL, last_updated_by integer DEFAULT NULL,
  last_update_login integer DEFAULT NULL, created_by integer DEFAULT NULL, dml_type text DEFAULT NULL,
  INOUT pout integer DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF dml_type = 'I' THEN
    INSERT INTO pf_investment_profit_dtl (inv_prof_id, inv_prof_dtl_id, inv_id, employee_id, percentage, amount,
      last_updated_by, last_update_login, created_by)
    SELECT inv_prof_id, min(m.inv_mem_id), inv_id, employee_id, percentage, amount, last_updated_by,
      last_update_login, created_by
    FROM pf_investment_member m WHERE m.inv_id = inv_id AND m.employee_id = employee_id
      AND NOT EXISTS (SELECT 1 FROM pf_investment_profit_dtl d WHERE d.inv_prof_id = inv_prof_id
        AND d.inv_prof_dtl_id = m.inv_mem_id)
    RETURNING pf_investment_profit_dtl.inv_prof_dtl_id INTO pout;
  ELSIF dml_type = 'U' THEN
    UPDATE pf_investment_profit_dtl d SET percentage = percentage, amount = amount, last_updated_by = last_updated_by,
      last_update_login = last_update_login
    WHERE d.inv_prof_id = inv_prof_id AND d.inv_prof_dtl_id = inv_prof_dtl_id;
    pout := inv_prof_dtl_id;
  END IF;
END $$;
SELECT pf_menu('PF_INV_PROFIT', 8, 'PF Investment Profit', '/PF/PF_INV_PROF_INDX.aspx');

-- Contributions posted, per account and month (also the rows of SP_GET_PF_VALUES)
CREATE TYPE pf_contribution AS ("ACCOUNT_ID" integer, "ACCOUNT_CODE" text, "EMPLOYEE_NAME" text, "MONTH" text,
  "DATEFROM" text, "DATETO" text, "EMP_CONTR_VALUE" numeric, "EMPLR_CONTR_VALUE" numeric, "TOTAL" numeric);
CREATE OR REPLACE FUNCTION pf_contributions(p_account text, p_from date, p_to date)
RETURNS SETOF pf_contribution LANGUAGE sql STABLE AS $$
  SELECT a.account_id, a.account_code, pf_person_name(a.employee_id), to_char(t.datefrom, 'Mon-YYYY'),
    to_char(t.datefrom, 'DD-MM-YYYY'), to_char(t.dateto, 'DD-MM-YYYY'), t.emp_contr_value, t.emplr_contr_value,
    coalesce(t.emp_contr_value, 0) + coalesce(t.emplr_contr_value, 0)
  FROM pf_contr_transaction t JOIN pf_account_opening a ON a.account_id = t.account_id
  WHERE a.account_id::text LIKE coalesce(nullif(p_account, ''), '%')
    AND t.datefrom >= coalesce(p_from, '-infinity') AND t.datefrom < coalesce(p_to, 'infinity')
  ORDER BY a.account_id, t.datefrom $$;
CREATE OR REPLACE FUNCTION sp_rpt_get_contr_details(account_id text DEFAULT '%')
RETURNS SETOF pf_contribution LANGUAGE sql STABLE AS 'SELECT * FROM pf_contributions($1, NULL, NULL)';
SELECT pf_menu('PF_CONTR_RPT', 9, 'PF Contribution Detail', '/PF/PF_CONTR_DETAIL_RPT.aspx');

-- Each account over a period: its opening balances, the contributions posted, the investment profit given to
-- its member (on the person's first account), the loans approved and the loan amounts received, and the balance
CREATE OR REPLACE FUNCTION sp_get_pf_detail_info(start_date timestamp DEFAULT NULL, end_date timestamp DEFAULT NULL)
RETURNS TABLE ("ACCOUNT_CODE" text, "EMPLOYEE_NAME" text, "OPENING_BALANCE" numeric, "EMP_CONTRIBUTION" numeric,
  "EMPLR_CONTRIBUTION" numeric, "PROFIT" numeric, "LOAN" numeric, "LOAN_RECEIVED" numeric, "BALANCE" numeric)
LANGUAGE sql STABLE AS $$
  SELECT x.account_code, x.name, x.opening, x.emp, x.emplr, x.profit, x.loan, x.received,
    x.opening + x.emp + x.emplr + x.profit - x.loan + x.received
  FROM (SELECT a.account_code, pf_person_name(a.employee_id) AS name, a.account_id,
      coalesce(a.employee_opening_balance, 0) + coalesce(a.employeer_opening_balance, 0) AS opening,
      coalesce((SELECT sum(t.emp_contr_value) FROM pf_contr_transaction t WHERE t.account_id = a.account_id
        AND t.datefrom BETWEEN $1::date AND $2::date), 0) AS emp,
      coalesce((SELECT sum(t.emplr_contr_value) FROM pf_contr_transaction t WHERE t.account_id = a.account_id
        AND t.datefrom BETWEEN $1::date AND $2::date), 0) AS emplr,
      CASE WHEN a.account_id = (SELECT min(o.account_id) FROM pf_account_opening o WHERE o.employee_id = a.employee_id)
        THEN coalesce((SELECT sum(d.amount) FROM pf_investment_profit_dtl d JOIN pf_investment_profit p
          ON p.inv_prof_id = d.inv_prof_id WHERE d.employee_id = a.employee_id
          AND p.date_from BETWEEN $1::date AND $2::date), 0) ELSE 0 END AS profit,
      coalesce((SELECT sum(r.amount) FROM pf_loan_request r WHERE r.account_id = a.account_id
        AND r.status = 'Approved' AND r.request_date BETWEEN $1::date AND $2::date), 0) AS loan,
      coalesce((SELECT sum(r.amount) FROM pf_loan_receiving r WHERE r.account_id = a.account_id
        AND r.receiving_date BETWEEN $1::date AND $2::date), 0) AS received
    FROM pf_account_opening a) x
  ORDER BY x.account_id $$;
SELECT pf_menu('PF_INFO_RPT', 10, 'PF Detail Information', '/RPT_PF_Info.aspx');

-- Contributions of a period (@DATE_TO: the day after it): of all accounts, and of one person's accounts with
-- the PF they add up to from the opening balances on
CREATE OR REPLACE FUNCTION sp_get_pf_values(date_from timestamp DEFAULT NULL, date_to timestamp DEFAULT NULL)
RETURNS SETOF pf_contribution LANGUAGE sql STABLE AS 'SELECT * FROM pf_contributions(''%'', $1::date, $2::date)';
CREATE OR REPLACE FUNCTION sp_get_employee_pf_values(date_from timestamp DEFAULT NULL, date_to timestamp DEFAULT NULL,
  person_id text DEFAULT NULL)
RETURNS TABLE ("ACCOUNT_CODE" text, "EMPLOYEE_NAME" text, "MONTH" text, "EMP_CONTR_VALUE" numeric,
  "EMPLR_CONTR_VALUE" numeric, "TOTAL" numeric, "PF_BALANCE" numeric) LANGUAGE sql STABLE AS $$
  SELECT c."ACCOUNT_CODE", c."EMPLOYEE_NAME", c."MONTH", c."EMP_CONTR_VALUE", c."EMPLR_CONTR_VALUE", c."TOTAL",
    coalesce(a.employee_opening_balance, 0) + coalesce(a.employeer_opening_balance, 0)
      + (SELECT sum(coalesce(t.emp_contr_value, 0) + coalesce(t.emplr_contr_value, 0)) FROM pf_contr_transaction t
         WHERE t.account_id = a.account_id AND t.datefrom <= to_date(c."DATEFROM", 'DD-MM-YYYY'))
  FROM pf_account_opening a, pf_contributions(a.account_id::text, $1::date, $2::date) c
  WHERE a.employee_id = nullif($3, '')::integer $$;
SELECT pf_menu('PF_EMP_RPT', 11, 'Employee PF', '/HR/People/RPT_EMPLOYEE_PF.aspx');
SELECT pf_menu('PF_MY_PF', 12, 'My PF', '/HR/People/RPT_EMPLOYEE_PF.aspx?chk=1&');
INSERT INTO smim_ugroupaccess_tr (ugrpid, menucode, menudtlcode, optionallow) VALUES (2, 'PF', 'PF_MY_PF', 'Y');
