-- Stand-in for the store database's WeChat-side procedures (part 008): staff binding, cash
-- withdrawals and red packets (RedPackClientService), queued template messages
-- (SendMsgClientService), version, queue numbers and takeaway address QR codes (ShopServicecs),
-- and points-mall orders (IntegralMallClientService).
SET NAMES utf8mb4;
DROP TABLE IF EXISTS t_employee;
CREATE TABLE t_employee (
  vch_empno VARCHAR(20) NOT NULL PRIMARY KEY, vch_name VARCHAR(40) NOT NULL DEFAULT '',
  vch_password VARCHAR(64) NOT NULL DEFAULT '', ch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  vch_openid VARCHAR(64) NOT NULL DEFAULT '');
-- Red packets for staff: ch_state '0' waiting, '1' sent, '2' failed; int_cnt = tries.
DROP TABLE IF EXISTS t_emp_redpack;
CREATE TABLE t_emp_redpack (
  redpagno VARCHAR(40) NOT NULL PRIMARY KEY, vch_empno VARCHAR(20) NOT NULL, vch_openid VARCHAR(64) NOT NULL DEFAULT '',
  appid VARCHAR(64) NOT NULL DEFAULT '', num_amount DECIMAL(12,2) NOT NULL, vch_wishing VARCHAR(100) NOT NULL DEFAULT '',
  ch_state VARCHAR(1) NOT NULL DEFAULT '0', int_cnt INT NOT NULL DEFAULT 0, vch_reason VARCHAR(200) NOT NULL DEFAULT '',
  vch_orderno VARCHAR(64) NOT NULL DEFAULT '', dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
-- Red packets for customers after a payment: int_num packets sharing num_amount.
DROP TABLE IF EXISTS t_wx_redpack;
CREATE TABLE t_wx_redpack (
  ch_branchno VARCHAR(20) NOT NULL, ch_payno VARCHAR(40) NOT NULL, vch_openid VARCHAR(64) NOT NULL,
  appid VARCHAR(64) NOT NULL DEFAULT '', num_amount DECIMAL(12,2) NOT NULL, int_num INT NOT NULL DEFAULT 1,
  ch_franchiseesno VARCHAR(20) NOT NULL DEFAULT '', ch_flag VARCHAR(1) NOT NULL DEFAULT '0', int_cnt INT NOT NULL DEFAULT 0,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (ch_branchno, ch_payno));
DROP TABLE IF EXISTS t_wx_redpack_detail;
CREATE TABLE t_wx_redpack_detail (
  ch_branchno VARCHAR(20) NOT NULL, ch_payno VARCHAR(40) NOT NULL, vch_orderno VARCHAR(64) NOT NULL,
  int_order INT NOT NULL, num_amount DECIMAL(12,2) NOT NULL, ch_status VARCHAR(20) NOT NULL DEFAULT '',
  vch_openid VARCHAR(64) NOT NULL DEFAULT '', dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (ch_branchno, ch_payno, int_order));
-- WeChat official accounts and the template messages queued for them (ch_sendflag '1' = sent).
DROP TABLE IF EXISTS t_wx_app;
CREATE TABLE t_wx_app (appid VARCHAR(64) NOT NULL PRIMARY KEY, appsecret VARCHAR(128) NOT NULL);
DROP TABLE IF EXISTS t_wx_message_send;
CREATE TABLE t_wx_message_send (
  int_id BIGINT AUTO_INCREMENT PRIMARY KEY, int_houser INT NOT NULL DEFAULT 1, tex_openid VARCHAR(64) NOT NULL,
  tex_template_id VARCHAR(64) NOT NULL DEFAULT '', tex_title VARCHAR(64) NOT NULL DEFAULT '', tex_url VARCHAR(64) NOT NULL DEFAULT '',
  tex_color VARCHAR(64) NOT NULL DEFAULT '', tex_params VARCHAR(600) NOT NULL DEFAULT '', int_sort INT NOT NULL DEFAULT 0,
  tex_appid VARCHAR(64) NOT NULL, ch_franchiseesno VARCHAR(20) NOT NULL DEFAULT '', ch_sendflag VARCHAR(1) NOT NULL DEFAULT '0',
  dt_create DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, dt_send DATETIME NULL);
DROP TABLE IF EXISTS t_prod_ver;
CREATE TABLE t_prod_ver (
  ch_prodno VARCHAR(20) NOT NULL PRIMARY KEY, vch_prodname VARCHAR(60) NOT NULL DEFAULT '',
  vch_version VARCHAR(20) NOT NULL, vch_code VARCHAR(20) NOT NULL);
-- Queue numbers: types with their party sizes, and the numbers taken (ch_state '0' waiting,
-- '1' called, '2' seated, '3' gone).
DROP TABLE IF EXISTS t_queue_type;
CREATE TABLE t_queue_type (
  typeno VARCHAR(10) NOT NULL PRIMARY KEY, typename VARCHAR(40) NOT NULL DEFAULT '',
  int_person1 INT NOT NULL DEFAULT 1, int_person2 INT NOT NULL DEFAULT 99, is_send VARCHAR(1) NOT NULL DEFAULT '1');
DROP TABLE IF EXISTS t_queue;
CREATE TABLE t_queue (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, typeno VARCHAR(10) NOT NULL, queueno VARCHAR(20) NOT NULL,
  int_number INT NOT NULL, vch_sxid VARCHAR(64) NOT NULL DEFAULT '', vch_memberno VARCHAR(30) NOT NULL DEFAULT '',
  vch_mobile VARCHAR(20) NOT NULL DEFAULT '', vch_openid VARCHAR(64) NOT NULL DEFAULT '', int_person INT NOT NULL,
  ch_state VARCHAR(1) NOT NULL DEFAULT '0', dt_date DATE NOT NULL, dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
DROP TABLE IF EXISTS t_wm_fixed_address_qrcode;
CREATE TABLE t_wm_fixed_address_qrcode (
  code VARCHAR(40) NOT NULL PRIMARY KEY, address VARCHAR(200) NOT NULL DEFAULT '', shortname VARCHAR(60) NOT NULL DEFAULT '',
  stopflag VARCHAR(1) NOT NULL DEFAULT 'N', dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
DROP TABLE IF EXISTS t_wx_sim_order;
CREATE TABLE t_wx_sim_order (
  order_sn VARCHAR(40) NOT NULL PRIMARY KEY, member_no VARCHAR(30) NOT NULL DEFAULT '', customer_name VARCHAR(40) NOT NULL DEFAULT '',
  customer_tel VARCHAR(20) NOT NULL DEFAULT '', shipping_user VARCHAR(40) NOT NULL DEFAULT '', province VARCHAR(40) NOT NULL DEFAULT '',
  city VARCHAR(40) NOT NULL DEFAULT '', district VARCHAR(40) NOT NULL DEFAULT '', address VARCHAR(200) NOT NULL DEFAULT '',
  payment_method VARCHAR(2) NOT NULL DEFAULT '', order_money DECIMAL(12,2) NOT NULL DEFAULT 0, district_money DECIMAL(12,2) NOT NULL DEFAULT 0,
  shipping_money DECIMAL(12,2) NOT NULL DEFAULT 0, payment_money DECIMAL(12,2) NOT NULL DEFAULT 0, order_point DECIMAL(12,2) NOT NULL DEFAULT 0,
  created VARCHAR(20) NOT NULL DEFAULT '', pay_time VARCHAR(20) NOT NULL DEFAULT '', spu_id VARCHAR(40) NOT NULL DEFAULT '',
  sku_id VARCHAR(40) NOT NULL DEFAULT '', product_cnt INT NOT NULL DEFAULT 0, product_price DECIMAL(12,2) NOT NULL DEFAULT 0,
  product_point DECIMAL(12,2) NOT NULL DEFAULT 0, product_snapshot VARCHAR(1000) NOT NULL DEFAULT '', remark VARCHAR(200) NOT NULL DEFAULT '',
  out_trade_no VARCHAR(64) NOT NULL DEFAULT '', dt_push DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

INSERT INTO t_employee VALUES ('001', 'Waiter One', '123', '', '');
INSERT INTO t_wx_app VALUES ('wxapp1', 'secret1');
INSERT INTO t_wx_parameter (vch_parameter, vch_value, vch_explain) VALUES
  ('wx_appid', 'wxapp1', 'official account of the store'), ('wx_queue_template', 'TPL_QUEUE', 'template of the queue message');
INSERT INTO t_prod_ver VALUES ('WCT3', 'WeChat restaurant client service', '3.0.0', 'wct3');
INSERT INTO t_queue_type (typeno, typename, int_person1, int_person2) VALUES ('A', 'Small table', 1, 4), ('B', 'Large table', 5, 12);
DELIMITER $$

-- Binds an employee's WeChat id when number and password match: '1' = bound.
DROP PROCEDURE IF EXISTS pr_wxsf_employee_update$$
CREATE PROCEDURE pr_wxsf_employee_update(p_empno VARCHAR(20), p_password VARCHAR(64), OUT p_code INT, OUT p_message VARCHAR(64),
  p_branchno VARCHAR(20), p_openid VARCHAR(64))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_employee WHERE vch_empno = p_empno AND vch_password = COALESCE(p_password, '')) THEN
    SET p_code = 0, p_message = 'employee number or password wrong';
  ELSEIF NOT EXISTS (SELECT 1 FROM t_employee WHERE vch_empno = p_empno AND (ch_branchno = '' OR COALESCE(p_branchno, '') IN ('', ch_branchno))) THEN
    SET p_code = 0, p_message = 'employee of another branch';
  ELSEIF COALESCE(p_openid, '') = '' THEN SET p_code = 0, p_message = 'no WeChat id to bind';
  ELSE
    UPDATE t_employee SET vch_openid = '' WHERE vch_openid = p_openid AND vch_empno <> p_empno;
    UPDATE t_employee SET vch_openid = p_openid WHERE vch_empno = p_empno;
    SET p_code = 1, p_message = 'employee bound';
  END IF;
  SELECT CAST(p_code AS CHAR), p_message;
END$$

-- A withdrawal asked (state '0') or retried after a failure; refused above what is available. A
-- failed trade keeps its amount until it is retried, so only its own retry can take it.
DROP PROCEDURE IF EXISTS pr_wct_get_subcash_amount$$
CREATE PROCEDURE pr_wct_get_subcash_amount(p_tradeid VARCHAR(40), p_appid VARCHAR(64), p_openid VARCHAR(64), p_amount DECIMAL(12,2),
  p_memberno VARCHAR(30), p_membername VARCHAR(40), p_sxid VARCHAR(64), p_state VARCHAR(1), p_errmsg VARCHAR(200))
BEGIN
  DECLARE v_state VARCHAR(1);
  DECLARE v_free DECIMAL(12,2);
  SELECT state INTO v_state FROM t_fin_sendcash WHERE tradeid = p_tradeid;
  SET v_free = (SELECT COALESCE(SUM(num_commission), 0) FROM t_m_commission WHERE vch_memberno = p_memberno)
             - (SELECT COALESCE(SUM(amount), 0) FROM t_fin_sendcash WHERE memberno = p_memberno AND tradeid <> p_tradeid);
  IF v_state IN ('0', '1') THEN SELECT 'N', IF(v_state = '1', 'trade already paid', 'trade already asked');
  ELSEIF COALESCE(p_amount, 0) <= 0 THEN SELECT 'N', 'nothing to withdraw';
  ELSEIF p_amount > v_free THEN SELECT 'N', CONCAT('only ', v_free, ' can be withdrawn');
  ELSE
    REPLACE INTO t_fin_sendcash (tradeid, appid, openid, amount, memberno, membername, sxid, state, errmsg)
      VALUES (p_tradeid, COALESCE(p_appid, ''), COALESCE(p_openid, ''), p_amount, p_memberno, COALESCE(p_membername, ''),
              COALESCE(p_sxid, ''), '0', COALESCE(p_errmsg, ''));
    SELECT 'Y', 'asked';
  END IF;
END$$

-- Outcome of a withdrawal: state '1' paid (with pay number and date), '2' failed.
DROP PROCEDURE IF EXISTS pr_wct_update_sendcash$$
CREATE PROCEDURE pr_wct_update_sendcash(p_tradeid VARCHAR(40), p_state VARCHAR(1), p_paydate DATETIME, p_errmsg VARCHAR(200), p_payno VARCHAR(64))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_fin_sendcash WHERE tradeid = p_tradeid) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'trade not found';
  END IF;
  UPDATE t_fin_sendcash SET state = p_state, paydate = IF(p_state = '1', COALESCE(p_paydate, NOW()), paydate),
         errmsg = COALESCE(p_errmsg, ''), payno = COALESCE(p_payno, payno) WHERE tradeid = p_tradeid;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_fin_sendcash$$
CREATE PROCEDURE pr_wct_get_fin_sendcash(p_tradeid VARCHAR(40))
BEGIN
  SELECT tradeid, appid, openid, amount, memberno, membername, sxid, state, errmsg, payno, paydate FROM t_fin_sendcash WHERE tradeid = p_tradeid;
END$$

-- A member's withdrawals, newest first; query_type '1' = paid ones only.
DROP PROCEDURE IF EXISTS pr_wct_get_sendcash_trades$$
CREATE PROCEDURE pr_wct_get_sendcash_trades(p_memberno VARCHAR(30), p_pageIndex INT, p_pageSize INT, p_query_type VARCHAR(2))
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT tradeid, amount, state, errmsg, payno, DATE_FORMAT(paydate, '%Y-%m-%d %H:%i:%s') AS paydate,
         DATE_FORMAT(dt_operdate, '%Y-%m-%d %H:%i:%s') AS operdate
    FROM t_fin_sendcash WHERE memberno = p_memberno AND (COALESCE(p_query_type, '0') <> '1' OR state = '1')
   ORDER BY dt_operdate DESC, tradeid DESC LIMIT v_skip, v_size;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_employee_redpag$$
CREATE PROCEDURE pr_wxsf_employee_redpag(p_cnt INT)
BEGIN
  SELECT r.redpagno, r.vch_empno AS empno, COALESCE(NULLIF(r.vch_openid, ''), e.vch_openid, '') AS openid,
         COALESCE(NULLIF(r.appid, ''), f_wx_get_parameter_soh('wx_appid', '')) AS appid, r.num_amount AS amount, r.vch_wishing AS wishing, r.int_cnt
    FROM t_emp_redpack r LEFT JOIN t_employee e ON e.vch_empno = r.vch_empno
   WHERE r.ch_state = '0' ORDER BY r.dt_operdate LIMIT p_cnt;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_redpagcnt_update$$
CREATE PROCEDURE pr_wxsf_redpagcnt_update(p_redpagno VARCHAR(40))
BEGIN
  UPDATE t_emp_redpack SET int_cnt = int_cnt + 1 WHERE redpagno = p_redpagno;
END$$

-- result 'SUCCESS' / '1' / 'Y' = sent, anything else = failed with the reason.
DROP PROCEDURE IF EXISTS pr_wxsf_employee_redpag_update$$
CREATE PROCEDURE pr_wxsf_employee_redpag_update(p_result VARCHAR(20), p_reason VARCHAR(200), p_redpagno VARCHAR(40), p_orderno VARCHAR(64))
BEGIN
  UPDATE t_emp_redpack SET ch_state = IF(UPPER(p_result) IN ('SUCCESS', '1', 'Y'), '1', '2'), vch_reason = COALESCE(p_reason, ''),
         vch_orderno = COALESCE(p_orderno, '') WHERE redpagno = p_redpagno;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_get_red_packet$$
CREATE PROCEDURE pr_wxsf_get_red_packet(p_cnt INT, p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT ch_branchno AS branchno, ch_payno AS payno, vch_openid AS openid,
         COALESCE(NULLIF(appid, ''), f_wx_get_parameter_soh('wx_appid', '')) AS appid, num_amount AS amount, int_num AS num, int_cnt
    FROM t_wx_redpack WHERE ch_flag = '0' AND ch_franchiseesno IN ('', COALESCE(p_franchiseesNo, ''))
   ORDER BY dt_operdate LIMIT p_cnt;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_write_red_packet_cnt$$
CREATE PROCEDURE pr_wxsf_write_red_packet_cnt(p_branchno VARCHAR(20), p_payno VARCHAR(40))
BEGIN
  UPDATE t_wx_redpack SET int_cnt = int_cnt + 1 WHERE ch_branchno = p_branchno AND ch_payno = p_payno;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_write_red_packet_flag$$
CREATE PROCEDURE pr_wxsf_write_red_packet_flag(p_branchno VARCHAR(20), p_payno VARCHAR(40))
BEGIN
  UPDATE t_wx_redpack SET ch_flag = '1' WHERE ch_branchno = p_branchno AND ch_payno = p_payno;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_write_red_packetdetail_flag$$
CREATE PROCEDURE pr_wxsf_write_red_packetdetail_flag(p_branchno VARCHAR(20), p_payno VARCHAR(40), p_orderno VARCHAR(64), p_intorder INT,
  p_amount DECIMAL(12,2), p_status VARCHAR(20), p_openid VARCHAR(64))
BEGIN
  REPLACE INTO t_wx_redpack_detail (ch_branchno, ch_payno, vch_orderno, int_order, num_amount, ch_status, vch_openid)
    VALUES (p_branchno, p_payno, COALESCE(p_orderno, ''), p_intorder, p_amount, COALESCE(p_status, ''), COALESCE(p_openid, ''));
END$$

-- Unsent messages queued in the last int_houer hours, by sort number.
DROP PROCEDURE IF EXISTS pr_wct_get_message_send$$
CREATE PROCEDURE pr_wct_get_message_send(p_int_houer INT, p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT m.int_id, m.int_houser, m.tex_openid, m.tex_template_id, m.tex_title, m.tex_url, m.tex_color, m.tex_params, m.int_sort,
         m.tex_appid, COALESCE(a.appsecret, '') AS tex_appsecret
    FROM t_wx_message_send m LEFT JOIN t_wx_app a ON a.appid = m.tex_appid
   WHERE m.ch_sendflag = '0' AND m.dt_create >= NOW() - INTERVAL COALESCE(p_int_houer, 1) HOUR
     AND m.ch_franchiseesno IN ('', COALESCE(p_franchiseesNo, ''))
   ORDER BY m.int_sort, m.int_id;
END$$

DROP PROCEDURE IF EXISTS pr_wct_write_message_send_flag$$
CREATE PROCEDURE pr_wct_write_message_send_flag(p_int_id BIGINT)
BEGIN
  UPDATE t_wx_message_send SET ch_sendflag = '1', dt_send = NOW() WHERE int_id = p_int_id;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_get_prod_ver$$
CREATE PROCEDURE pr_wxsf_get_prod_ver()
BEGIN
  SELECT ch_prodno, vch_prodname, vch_version, vch_code FROM t_prod_ver ORDER BY ch_prodno;
END$$

-- A queue number for a party: refused for an unknown type, a party size outside the type, or a
-- WeChat user already waiting.
DROP PROCEDURE IF EXISTS pr_wct_queue_send$$
CREATE PROCEDURE pr_wct_queue_send(p_sxid VARCHAR(64), p_MemberNo VARCHAR(30), p_mobile VARCHAR(20), p_tabletype VARCHAR(10), p_person INT)
BEGIN
  DECLARE v_n INT;
  IF NOT EXISTS (SELECT 1 FROM t_queue_type WHERE typeno = p_tabletype) THEN SELECT 'N', '', 'queue type not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM t_queue_type WHERE typeno = p_tabletype AND COALESCE(p_person, 0) BETWEEN int_person1 AND int_person2) THEN
    SELECT 'N', '', 'party size does not fit this queue';
  ELSEIF COALESCE(p_sxid, '') <> '' AND EXISTS (SELECT 1 FROM t_queue WHERE vch_sxid = p_sxid AND ch_state = '0' AND dt_date = CURDATE()) THEN
    SELECT 'N', (SELECT queueno FROM t_queue WHERE vch_sxid = p_sxid AND ch_state = '0' AND dt_date = CURDATE() LIMIT 1), 'already waiting';
  ELSE
    SET v_n = COALESCE((SELECT MAX(int_number) FROM t_queue WHERE typeno = p_tabletype AND dt_date = CURDATE()), 0) + 1;
    INSERT INTO t_queue (typeno, queueno, int_number, vch_sxid, vch_memberno, vch_mobile, int_person, dt_date)
      VALUES (p_tabletype, CONCAT(p_tabletype, LPAD(v_n, 3, '0')), v_n, COALESCE(p_sxid, ''), COALESCE(p_MemberNo, ''),
              COALESCE(p_mobile, ''), p_person, CURDATE());
    SELECT 'Y', CONCAT(p_tabletype, LPAD(v_n, 3, '0')), CONCAT((SELECT COUNT(*) - 1 FROM t_queue WHERE typeno = p_tabletype AND ch_state = '0' AND dt_date = CURDATE()), ' waiting before');
  END IF;
END$$

-- Today's queue per type; with a number, sum_queue counts the parties waiting before it.
DROP PROCEDURE IF EXISTS pr_wct_queue_query$$
CREATE PROCEDURE pr_wct_queue_query(p_tabletype VARCHAR(10), p_queueno VARCHAR(20))
BEGIN
  SELECT t.typeno, t.typename, t.int_person1, t.int_person2, t.is_send,
         COALESCE((SELECT MAX(int_number) FROM t_queue q WHERE q.typeno = t.typeno AND q.dt_date = CURDATE()), 0) AS int_numerber_max,
         COALESCE((SELECT MAX(int_number) FROM t_queue q WHERE q.typeno = t.typeno AND q.dt_date = CURDATE() AND q.ch_state <> '0'), 0) AS int_numerber_call,
         (SELECT COUNT(*) FROM t_queue q WHERE q.typeno = t.typeno AND q.dt_date = CURDATE() AND q.ch_state = '0'
            AND (COALESCE(p_queueno, '') = '' OR q.int_number < COALESCE((SELECT int_number FROM t_queue x WHERE x.queueno = p_queueno AND x.dt_date = CURDATE()), 0))) AS sum_queue,
         (SELECT COALESCE(SUM(int_person), 0) FROM t_queue q WHERE q.typeno = t.typeno AND q.dt_date = CURDATE() AND q.ch_state = '0') AS sum_person,
         (SELECT COUNT(*) FROM t_queue q WHERE q.typeno = t.typeno AND q.dt_date = CURDATE() AND q.ch_state = '0') AS sum_table
    FROM t_queue_type t WHERE COALESCE(p_tabletype, '') IN ('', t.typeno) ORDER BY t.typeno;
END$$

-- Links a WeChat user to a queue number and queues the template message telling the number.
DROP PROCEDURE IF EXISTS pr_wct_queue_update_memberinfo$$
CREATE PROCEDURE pr_wct_queue_update_memberinfo(p_openid VARCHAR(64), p_number VARCHAR(20), p_flowid VARCHAR(20))
BEGIN
  DECLARE v_id INT;
  SELECT int_flowid INTO v_id FROM t_queue WHERE ch_state = '0' AND dt_date = CURDATE()
     AND (int_flowid = CAST(NULLIF(p_flowid, '') AS INT) OR queueno = p_number) ORDER BY int_flowid = CAST(NULLIF(p_flowid, '') AS INT) DESC LIMIT 1;
  IF v_id IS NULL THEN SELECT 'N', 'queue number not found';
  ELSEIF COALESCE(p_openid, '') = '' THEN SELECT 'N', 'no WeChat id';
  ELSE
    UPDATE t_queue SET vch_openid = p_openid WHERE int_flowid = v_id;
    INSERT INTO t_wx_message_send (tex_openid, tex_template_id, tex_title, tex_params, tex_appid)
      SELECT p_openid, f_wx_get_parameter_soh('wx_queue_template', ''), 'queue number',
             CONCAT('{"queueno":"', queueno, '","person":"', int_person, '"}'), f_wx_get_parameter_soh('wx_appid', '')
        FROM t_queue WHERE int_flowid = v_id;
    SELECT 'Y', 'ok';
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_add_wm_fixed_address$$
CREATE PROCEDURE pr_wct_add_wm_fixed_address(p_code VARCHAR(40), p_address VARCHAR(200), p_shortname VARCHAR(60))
BEGIN
  INSERT INTO t_wm_fixed_address_qrcode (code, address, shortname) VALUES (p_code, COALESCE(p_address, ''), COALESCE(p_shortname, ''))
    ON DUPLICATE KEY UPDATE address = VALUES(address), shortname = VALUES(shortname);
END$$

DROP PROCEDURE IF EXISTS pr_wct_stop_wm_fixed_address$$
CREATE PROCEDURE pr_wct_stop_wm_fixed_address(p_code VARCHAR(40), p_stopflag VARCHAR(1))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_wm_fixed_address_qrcode WHERE code = p_code) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'address QR code not found';
  END IF;
  UPDATE t_wm_fixed_address_qrcode SET stopflag = IF(p_stopflag = 'Y', 'Y', 'N') WHERE code = p_code;
END$$

-- A points-mall order pushed from the mall: kept once per order number; the points it costs
-- come off the member.
DROP PROCEDURE IF EXISTS pr_wct_push_wx_sim_order$$
CREATE PROCEDURE pr_wct_push_wx_sim_order(p_order_sn VARCHAR(40), p_memberNo VARCHAR(30), p_customer_name VARCHAR(40), p_customer_tel VARCHAR(20),
  p_shipping_user VARCHAR(40), p_province VARCHAR(40), p_city VARCHAR(40), p_district VARCHAR(40), p_address VARCHAR(200),
  p_payment_method VARCHAR(2), p_order_money DECIMAL(12,2), p_district_money DECIMAL(12,2), p_shipping_money DECIMAL(12,2),
  p_payment_money DECIMAL(12,2), p_order_point DECIMAL(12,2), p_created VARCHAR(20), p_pay_time VARCHAR(20), p_spu_id VARCHAR(40),
  p_sku_id VARCHAR(40), p_product_cnt INT, p_product_price DECIMAL(12,2), p_product_point DECIMAL(12,2), p_product_snapshot VARCHAR(1000),
  p_remark VARCHAR(200), p_out_tradeno VARCHAR(64))
BEGIN
  DECLARE v_point DECIMAL(12,2);
  SELECT num_point INTO v_point FROM t_m_member WHERE vch_memberno = p_memberNo;
  IF COALESCE(p_order_sn, '') = '' THEN SELECT 'N', 'no order number';
  ELSEIF EXISTS (SELECT 1 FROM t_wx_sim_order WHERE order_sn = p_order_sn) THEN SELECT 'N', 'order already pushed';
  ELSEIF v_point IS NULL THEN SELECT 'N', 'member not found';
  ELSEIF v_point < COALESCE(p_order_point, 0) THEN SELECT 'N', 'not enough points';
  ELSE
    INSERT INTO t_wx_sim_order (order_sn, member_no, customer_name, customer_tel, shipping_user, province, city, district, address,
        payment_method, order_money, district_money, shipping_money, payment_money, order_point, created, pay_time, spu_id, sku_id,
        product_cnt, product_price, product_point, product_snapshot, remark, out_trade_no)
      VALUES (p_order_sn, p_memberNo, COALESCE(p_customer_name, ''), COALESCE(p_customer_tel, ''), COALESCE(p_shipping_user, ''),
        COALESCE(p_province, ''), COALESCE(p_city, ''), COALESCE(p_district, ''), COALESCE(p_address, ''), COALESCE(p_payment_method, ''),
        COALESCE(p_order_money, 0), COALESCE(p_district_money, 0), COALESCE(p_shipping_money, 0), COALESCE(p_payment_money, 0),
        COALESCE(p_order_point, 0), COALESCE(p_created, ''), COALESCE(p_pay_time, ''), COALESCE(p_spu_id, ''), COALESCE(p_sku_id, ''),
        COALESCE(p_product_cnt, 0), COALESCE(p_product_price, 0), COALESCE(p_product_point, 0), COALESCE(p_product_snapshot, ''),
        COALESCE(p_remark, ''), COALESCE(p_out_tradeno, ''));
    IF COALESCE(p_order_point, 0) > 0 THEN
      CALL pr_m_point_add(p_memberNo, -p_order_point, '6', 0, p_order_sn, '', 'points mall order', 'Y');
    END IF;
    SELECT 'Y', 'ok';
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_query_wx_sim_order$$
CREATE PROCEDURE pr_wct_query_wx_sim_order(p_order_sn VARCHAR(40))
BEGIN
  SELECT order_sn, member_no, customer_name, customer_tel, shipping_user, province, city, district, address, payment_method, order_money,
         district_money, shipping_money, payment_money, order_point, created, pay_time, spu_id, sku_id, product_cnt, product_price,
         product_point, product_snapshot, remark, out_trade_no
    FROM t_wx_sim_order WHERE order_sn = p_order_sn;
END$$

DROP PROCEDURE IF EXISTS pr_wct_query_wx_sim_orderList$$
CREATE PROCEDURE pr_wct_query_wx_sim_orderList(p_userid VARCHAR(30), p_begindata DATETIME, p_enddata DATETIME, p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT order_sn, member_no, customer_name, customer_tel, shipping_user, province, city, district, address, payment_method, order_money,
         district_money, shipping_money, payment_money, order_point, created, pay_time, spu_id, sku_id, product_cnt, product_price,
         product_point, product_snapshot, remark, out_trade_no
    FROM t_wx_sim_order WHERE member_no = p_userid AND dt_push >= COALESCE(p_begindata, '1900-01-01')
     AND dt_push < COALESCE(p_enddata + INTERVAL 1 DAY, '2999-01-01') ORDER BY dt_push DESC, order_sn;
END$$
DELIMITER ;
