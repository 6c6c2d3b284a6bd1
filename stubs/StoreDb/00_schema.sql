-- Stand-in for the store's SQL Server database (part 008): the plainest MariaDB schema that the
-- procedures and functions of the other scripts work on. Loaded by .ci/setup.d/mariadb.sh into
-- database storedb; every load starts from empty tables and the seed data below.
SET NAMES utf8mb4;

-- Parameters read by f_wx_get_parameter_soh and written by pr_wx_set_parameter
-- (vch_branchno '' = for every branch / booth).
DROP TABLE IF EXISTS t_wx_parameter;
CREATE TABLE t_wx_parameter (
  vch_parameter VARCHAR(50) NOT NULL, vch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  vch_value VARCHAR(200) NOT NULL DEFAULT '', vch_explain VARCHAR(200) NOT NULL DEFAULT '',
  PRIMARY KEY (vch_parameter, vch_branchno));

-- Store config of the WeChat restaurant (pr_wct_getconfig / pr_wct_saveconfig), one row per booth.
DROP TABLE IF EXISTS t_wct_config;
CREATE TABLE t_wct_config (
  vch_boothid VARCHAR(20) NOT NULL DEFAULT '' PRIMARY KEY,
  paymode VARCHAR(10) NOT NULL DEFAULT '', fastmode VARCHAR(10) NOT NULL DEFAULT '',
  shopmode VARCHAR(10) NOT NULL DEFAULT '', qucantip VARCHAR(200) NOT NULL DEFAULT '',
  isempcheck INT NOT NULL DEFAULT 0);

DROP TABLE IF EXISTS t_company;
CREATE TABLE t_company (
  ch_companyno VARCHAR(10) NOT NULL PRIMARY KEY, vch_company VARCHAR(100) NOT NULL DEFAULT '',
  vch_address VARCHAR(200) NOT NULL DEFAULT '', vch_tel VARCHAR(30) NOT NULL DEFAULT '',
  vch_contact VARCHAR(30) NOT NULL DEFAULT '');

-- Member types: discount and point rules.
DROP TABLE IF EXISTS t_m_type;
CREATE TABLE t_m_type (
  ch_typeno VARCHAR(10) NOT NULL PRIMARY KEY, vch_typename VARCHAR(40) NOT NULL DEFAULT '',
  ch_favourable VARCHAR(1) NOT NULL DEFAULT '1', ch_attribute VARCHAR(1) NOT NULL DEFAULT '1',
  int_discount INT NOT NULL DEFAULT 100, ch_projectno VARCHAR(10) NOT NULL DEFAULT '',
  ch_pricekind VARCHAR(1) NOT NULL DEFAULT '1', ch_wmpricekind VARCHAR(1) NOT NULL DEFAULT '1',
  ch_area_flag VARCHAR(1) NOT NULL DEFAULT '1', ch_calc_type VARCHAR(1) NOT NULL DEFAULT '1',
  num_amount DECIMAL(12,2) NOT NULL DEFAULT 1, int_calc_time INT NOT NULL DEFAULT 1,
  int_calc INT NOT NULL DEFAULT 1, ch_spec_calc VARCHAR(1) NOT NULL DEFAULT '0',
  ch_int_calc VARCHAR(1) NOT NULL DEFAULT '1', num_point_mul DECIMAL(6,2) NOT NULL DEFAULT 1,
  vch_privilege VARCHAR(200) NOT NULL DEFAULT '', int_valid_days INT NOT NULL DEFAULT 365);

-- Point rates per dish type for the "by series" point calculation (area flags 3 and 5).
DROP TABLE IF EXISTS t_m_type_series;
CREATE TABLE t_m_type_series (
  ch_typeno VARCHAR(10) NOT NULL, ch_type VARCHAR(10) NOT NULL,
  num_amount DECIMAL(12,2) NOT NULL DEFAULT 1, num_calc DECIMAL(12,2) NOT NULL DEFAULT 1,
  PRIMARY KEY (ch_typeno, ch_type));

-- Point exchange rules per member type (pr_m_get_point_change).
DROP TABLE IF EXISTS t_m_type_point_change;
CREATE TABLE t_m_type_point_change (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_typeno VARCHAR(10) NOT NULL,
  num_point DECIMAL(12,2) NOT NULL, num_amt DECIMAL(12,2) NOT NULL, vch_memo VARCHAR(100) NOT NULL DEFAULT '');

-- Branches where a member type gets no discount (pr_wct_check_typeuse).
DROP TABLE IF EXISTS t_m_type_branch_forbid;
CREATE TABLE t_m_type_branch_forbid (
  ch_typeno VARCHAR(10) NOT NULL, ch_branchno VARCHAR(20) NOT NULL, PRIMARY KEY (ch_typeno, ch_branchno));

-- Members. money / vch_realamount hold the balances encrypted by the services (DESHelper);
-- num_balance / num_realbalance keep the same figures in plain numbers, for the histories.
DROP TABLE IF EXISTS t_m_member;
CREATE TABLE t_m_member (
  vch_memberno VARCHAR(30) NOT NULL PRIMARY KEY, vch_cardno VARCHAR(30) NOT NULL DEFAULT '',
  vch_openid VARCHAR(64) NOT NULL DEFAULT '', wx_sub_openid VARCHAR(64) NOT NULL DEFAULT '',
  vch_tel VARCHAR(20) NOT NULL DEFAULT '', vch_name VARCHAR(40) NOT NULL DEFAULT '',
  dt_birthday VARCHAR(10) NOT NULL DEFAULT '', vch_sex VARCHAR(4) NOT NULL DEFAULT '',
  vch_address VARCHAR(200) NOT NULL DEFAULT '', vch_email VARCHAR(100) NOT NULL DEFAULT '',
  vch_liking VARCHAR(100) NOT NULL DEFAULT '', vch_id VARCHAR(30) NOT NULL DEFAULT '',
  is_ws INT NOT NULL DEFAULT 0, ch_typeno VARCHAR(10) NOT NULL DEFAULT 'WX',
  money VARCHAR(128) NOT NULL DEFAULT '', vch_realamount VARCHAR(128) NOT NULL DEFAULT '',
  num_balance DECIMAL(12,2) NOT NULL DEFAULT 0, num_realbalance DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_point DECIMAL(12,2) NOT NULL DEFAULT 0, ch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  isgzmember VARCHAR(1) NOT NULL DEFAULT '0', IsTempMember VARCHAR(1) NOT NULL DEFAULT '0',
  plus_id VARCHAR(20) NOT NULL DEFAULT '', dt_plus_end DATETIME NULL,
  vch_referrer VARCHAR(30) NOT NULL DEFAULT '', vch_markid VARCHAR(20) NOT NULL DEFAULT '',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, dt_limit DATETIME NULL,
  KEY (vch_tel), KEY (vch_openid));

-- Secondary cards bound to a WeChat user.
DROP TABLE IF EXISTS t_m_seccard;
CREATE TABLE t_m_seccard (
  vch_memberno VARCHAR(30) NOT NULL, vch_openid VARCHAR(64) NOT NULL,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (vch_memberno, vch_openid));

-- Registration and recharge requests, written first and processed by flow number.
DROP TABLE IF EXISTS t_m_bind_mid;
CREATE TABLE t_m_bind_mid (
  flow_no VARCHAR(40) NOT NULL PRIMARY KEY, shopid VARCHAR(20) NOT NULL DEFAULT '',
  card_id VARCHAR(30) NOT NULL DEFAULT '', openid VARCHAR(64) NOT NULL DEFAULT '',
  vip_name VARCHAR(40) NOT NULL DEFAULT '', birthday VARCHAR(10) NOT NULL DEFAULT '',
  vip_sex VARCHAR(4) NOT NULL DEFAULT '', mobile VARCHAR(20) NOT NULL DEFAULT '',
  oper_type VARCHAR(2) NOT NULL DEFAULT '', branch_no VARCHAR(20) NOT NULL DEFAULT '',
  card_type VARCHAR(10) NOT NULL DEFAULT '', is_proc VARCHAR(1) NOT NULL DEFAULT '0',
  vch_memberno VARCHAR(30) NOT NULL DEFAULT '', dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

DROP TABLE IF EXISTS t_m_charge_mid;
CREATE TABLE t_m_charge_mid (
  flow_no VARCHAR(64) NOT NULL PRIMARY KEY, card_id VARCHAR(30) NOT NULL,
  oper_type VARCHAR(2) NOT NULL DEFAULT '', oper_date DATETIME NULL,
  amt DECIMAL(12,2) NOT NULL DEFAULT 0, receipt_amt DECIMAL(12,2) NOT NULL DEFAULT 0,
  wx_flow_no VARCHAR(64) NOT NULL DEFAULT '', branch_no VARCHAR(20) NOT NULL DEFAULT '',
  is_proc VARCHAR(1) NOT NULL DEFAULT '0', paymode VARCHAR(10) NOT NULL DEFAULT '');

-- Stored-value history: ch_type '1' recharge, '2' payment; num_balance = balance afterwards.
DROP TABLE IF EXISTS t_m_deposit;
CREATE TABLE t_m_deposit (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  ch_type VARCHAR(1) NOT NULL, num_deposit DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_realamount DECIMAL(12,2) NOT NULL DEFAULT 0, num_present DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_balance DECIMAL(12,2) NOT NULL DEFAULT 0, ch_payno VARCHAR(40) NOT NULL DEFAULT '',
  ch_branchno VARCHAR(20) NOT NULL DEFAULT '', ch_paymode VARCHAR(10) NOT NULL DEFAULT '',
  vch_memo VARCHAR(200) NOT NULL DEFAULT '', ch_hqflag VARCHAR(1) NOT NULL DEFAULT 'Y',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (vch_memberno));

-- Head-office deposit and point records.
DROP TABLE IF EXISTS t_mhq_deposit;
CREATE TABLE t_mhq_deposit (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  vch_cardno VARCHAR(30) NOT NULL DEFAULT '', ch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  num_deposit DECIMAL(12,2) NOT NULL, num_realamount DECIMAL(12,2) NOT NULL,
  ch_paymode VARCHAR(10) NOT NULL DEFAULT '', vch_memo VARCHAR(200) NOT NULL DEFAULT '',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
DROP TABLE IF EXISTS t_mhq_point;
CREATE TABLE t_mhq_point (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  ch_payno VARCHAR(40) NOT NULL DEFAULT '', num_point DECIMAL(12,2) NOT NULL,
  vch_cardno VARCHAR(30) NOT NULL DEFAULT '', dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- Point history: num_point signed, num_point_after = points afterwards.
DROP TABLE IF EXISTS t_m_point_info;
CREATE TABLE t_m_point_info (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  ch_type VARCHAR(2) NOT NULL DEFAULT '', num_point DECIMAL(12,2) NOT NULL,
  num_point_after DECIMAL(12,2) NOT NULL DEFAULT 0, num_amount DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_payno VARCHAR(40) NOT NULL DEFAULT '', ch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  vch_memo VARCHAR(200) NOT NULL DEFAULT '', ch_hqflag VARCHAR(1) NOT NULL DEFAULT 'Y',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (vch_memberno));

-- Recharge offers: recharge at least num_deposit, get num_present and the coupons listed.
DROP TABLE IF EXISTS t_m_deposit_present;
CREATE TABLE t_m_deposit_present (
  ch_depositno VARCHAR(20) NOT NULL PRIMARY KEY, vch_name VARCHAR(60) NOT NULL DEFAULT '',
  num_deposit DECIMAL(12,2) NOT NULL, num_present DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_branchno VARCHAR(20) NOT NULL DEFAULT '', ch_usescope VARCHAR(1) NOT NULL DEFAULT '1',
  int_limit_times INT NOT NULL DEFAULT 0, dt_begin DATETIME NOT NULL, dt_end DATETIME NOT NULL);
DROP TABLE IF EXISTS t_m_deposit_present_ticket;
CREATE TABLE t_m_deposit_present_ticket (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, ch_depositno VARCHAR(20) NOT NULL,
  ch_deposittype VARCHAR(1) NOT NULL DEFAULT '1', vch_ticketname VARCHAR(40) NOT NULL DEFAULT '',
  ch_dishfavno VARCHAR(20) NOT NULL DEFAULT '', num_amt DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_limit DECIMAL(12,2) NOT NULL DEFAULT 0, int_num INT NOT NULL DEFAULT 1, int_days INT NOT NULL DEFAULT 30);

-- Cash coupons: ch_state '0' unused, '1' used, '2' given away.
DROP TABLE IF EXISTS t_m_ticket;
CREATE TABLE t_m_ticket (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_ticketno VARCHAR(30) NOT NULL DEFAULT '',
  vch_memberno VARCHAR(30) NOT NULL, vch_tickettype VARCHAR(10) NOT NULL DEFAULT '1',
  vch_ticketname VARCHAR(40) NOT NULL DEFAULT '', num_amt DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_limit DECIMAL(12,2) NOT NULL DEFAULT 0, dt_begin DATE NOT NULL, dt_end DATE NOT NULL,
  vch_begin_time VARCHAR(5) NOT NULL DEFAULT '00:00', vch_end_time VARCHAR(5) NOT NULL DEFAULT '23:59',
  ch_state VARCHAR(1) NOT NULL DEFAULT '0', vch_origin VARCHAR(40) NOT NULL DEFAULT '',
  num_buyprice DECIMAL(12,2) NOT NULL DEFAULT 0, vch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  vch_mess VARCHAR(300) NOT NULL DEFAULT '', vch_membernoold VARCHAR(30) NOT NULL DEFAULT '',
  ch_payno VARCHAR(40) NOT NULL DEFAULT '', dt_usedate DATETIME NULL,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (vch_memberno));

DROP TABLE IF EXISTS t_m_tickettype;
CREATE TABLE t_m_tickettype (
  vch_tickettype VARCHAR(10) NOT NULL PRIMARY KEY, vch_typename VARCHAR(40) NOT NULL DEFAULT '',
  ch_canshare VARCHAR(1) NOT NULL DEFAULT '1');

-- Dish coupons: definitions and the members' coupons (ch_state as for t_m_ticket).
DROP TABLE IF EXISTS t_m_dishfav_define;
CREATE TABLE t_m_dishfav_define (
  ch_dishfavno VARCHAR(20) NOT NULL PRIMARY KEY, vch_dishfavname VARCHAR(60) NOT NULL DEFAULT '',
  ch_dishno VARCHAR(20) NOT NULL, vch_spec VARCHAR(20) NOT NULL DEFAULT '',
  fav_type VARCHAR(1) NOT NULL DEFAULT '1', num_price DECIMAL(12,2) NOT NULL DEFAULT 0,
  int_days INT NOT NULL DEFAULT 30);
DROP TABLE IF EXISTS t_m_dishfav;
CREATE TABLE t_m_dishfav (
  int_id INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  ch_dishfavno VARCHAR(20) NOT NULL, dt_begin DATE NOT NULL, dt_end DATE NOT NULL,
  vch_begin_time VARCHAR(5) NOT NULL DEFAULT '00:00', vch_end_time VARCHAR(5) NOT NULL DEFAULT '23:59',
  ch_state VARCHAR(1) NOT NULL DEFAULT '0', num_buyprice DECIMAL(12,2) NOT NULL DEFAULT 0,
  vch_branchno VARCHAR(20) NOT NULL DEFAULT '', vch_mess VARCHAR(300) NOT NULL DEFAULT '',
  ch_payno VARCHAR(40) NOT NULL DEFAULT '', ch_billno VARCHAR(40) NOT NULL DEFAULT '',
  int_orderdish_id INT NOT NULL DEFAULT 0, dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- Plus (paid) membership plans and purchases.
DROP TABLE IF EXISTS t_m_plus_type;
CREATE TABLE t_m_plus_type (
  plus_id VARCHAR(20) NOT NULL PRIMARY KEY, plus_name VARCHAR(40) NOT NULL DEFAULT '',
  num_price DECIMAL(12,2) NOT NULL DEFAULT 0, int_days INT NOT NULL DEFAULT 30,
  plus_fav_type VARCHAR(1) NOT NULL DEFAULT '1', plus_projectno VARCHAR(10) NOT NULL DEFAULT '',
  int_discount INT NOT NULL DEFAULT 100, ch_franchiseesno VARCHAR(20) NOT NULL DEFAULT '');
DROP TABLE IF EXISTS t_m_plus_trade;
CREATE TABLE t_m_plus_trade (
  outtradeno VARCHAR(64) NOT NULL PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  plus_id VARCHAR(20) NOT NULL, dt_trade DATETIME NOT NULL, dt_end DATETIME NOT NULL);
-- Plus discounts taken at checkout (pr_wct_m_checkout_sum).
DROP TABLE IF EXISTS t_m_plus_sum;
CREATE TABLE t_m_plus_sum (
  ch_payno VARCHAR(40) NOT NULL PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  num_cost DECIMAL(12,2) NOT NULL, num_plusdisc DECIMAL(12,2) NOT NULL, ch_branchno VARCHAR(20) NOT NULL DEFAULT '');

-- Drinks a member keeps at the store.
DROP TABLE IF EXISTS t_m_drink;
CREATE TABLE t_m_drink (
  int_id INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  ch_dishno VARCHAR(20) NOT NULL, vch_dishname VARCHAR(60) NOT NULL DEFAULT '',
  num_num DECIMAL(12,2) NOT NULL DEFAULT 0, dt_limit DATE NULL,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- Commission of a member on what the members he referred spend; withdrawals reduce it.
DROP TABLE IF EXISTS t_m_commission;
CREATE TABLE t_m_commission (
  int_id INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  vch_from_memberno VARCHAR(30) NOT NULL DEFAULT '', ch_payno VARCHAR(40) NOT NULL DEFAULT '',
  num_consume DECIMAL(12,2) NOT NULL DEFAULT 0, num_commission DECIMAL(12,2) NOT NULL,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
-- People a member invited; vch_tel without a member = not registered yet.
DROP TABLE IF EXISTS t_m_referral;
CREATE TABLE t_m_referral (
  int_id INT AUTO_INCREMENT PRIMARY KEY, vch_memberno VARCHAR(30) NOT NULL,
  vch_tel VARCHAR(20) NOT NULL, vch_name VARCHAR(40) NOT NULL DEFAULT '',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- Checkout print requests (pr_wct_checkout_print).
DROP TABLE IF EXISTS t_print_queue;
CREATE TABLE t_print_queue (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_billno VARCHAR(40) NOT NULL DEFAULT '',
  ch_payno VARCHAR(40) NOT NULL DEFAULT '', ch_tableno VARCHAR(20) NOT NULL DEFAULT '',
  vch_memberno VARCHAR(30) NOT NULL DEFAULT '', num_point DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_type VARCHAR(2) NOT NULL DEFAULT '', ch_kind VARCHAR(2) NOT NULL DEFAULT '',
  ch_hqflag VARCHAR(1) NOT NULL DEFAULT '', ch_printed VARCHAR(1) NOT NULL DEFAULT '0',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- Plainest seed: one company, the store config row, the parameters GetConfig / GetHQConfig and
-- the withdrawals read, the two member types and the two coupon types (cash, dish).
INSERT INTO t_company VALUES ('0001', 'Demo Restaurant', '1 Main Street', '000-0000000', 'Manager');
INSERT INTO t_wct_config (vch_boothid, paymode, fastmode, shopmode, qucantip, isempcheck) VALUES ('', '1', '0', '1', '', 0);
INSERT INTO t_wx_parameter (vch_parameter, vch_value, vch_explain) VALUES
  ('wct_unnece_type', '', 'bill types that need no review'),
  ('wct_wm_unnece_type', '', 'takeaway bill types that need no review'),
  ('wct3_sub_mch_id', '', 'sub merchant id'), ('wct3_sub_mch_id_hq', '', 'sub merchant id (head office)'),
  ('sisspay_wct3_id', '', 'pay merchant code'), ('sisspay_wct3_id_hq', '', 'pay merchant code (head office)'),
  ('sisspay_id', '', 'general pay merchant code'), ('sisspay_id_hq', '', 'general pay merchant code (head office)'),
  ('wct_default_type', 'WX', 'member type of a new member'),
  ('recash_open', '1', 'commission withdrawal open'), ('recash_limit', '10', 'least withdrawal'),
  ('recash_max', '200', 'most withdrawal a day'), ('commission_rate', '0.05', 'commission on a referred member''s spend');
INSERT INTO t_m_type (ch_typeno, vch_typename, int_discount, vch_privilege) VALUES
  ('WX', 'WeChat member', 100, 'member price'), ('WU', 'Staff member', 90, 'staff discount');
INSERT INTO t_m_tickettype VALUES ('1', 'cash coupon', '1'), ('2', 'dish coupon', '1');

-- Number series (members, bills, pay numbers, coupons …): next value via LAST_INSERT_ID(val + 1).
DROP TABLE IF EXISTS t_seq;
CREATE TABLE t_seq (vch_name VARCHAR(20) NOT NULL PRIMARY KEY, int_val INT NOT NULL DEFAULT 0);
INSERT INTO t_seq (vch_name) VALUES ('member'), ('ticket'), ('billno'), ('payno'), ('wmbillno'), ('wmpayno'), ('queue'), ('tradeid');

-- Cash withdrawals of commission (red-pack service): state '0' asked, '1' paid, '2' failed.
DROP TABLE IF EXISTS t_fin_sendcash;
CREATE TABLE t_fin_sendcash (
  tradeid VARCHAR(40) NOT NULL PRIMARY KEY, appid VARCHAR(64) NOT NULL DEFAULT '',
  openid VARCHAR(64) NOT NULL DEFAULT '', amount DECIMAL(12,2) NOT NULL, memberno VARCHAR(30) NOT NULL,
  membername VARCHAR(40) NOT NULL DEFAULT '', sxid VARCHAR(64) NOT NULL DEFAULT '',
  state VARCHAR(1) NOT NULL DEFAULT '0', errmsg VARCHAR(200) NOT NULL DEFAULT '',
  payno VARCHAR(64) NOT NULL DEFAULT '', paydate DATETIME NULL,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
