-- Stand-in for the store database's dine-in and takeaway order procedures (part 008,
-- OrderClientService and WMOrderClientService): tables, dishes, bills, payments.
-- Bill states (t_order.ch_state): '1' open (dishes confirmed), '2' waiting for payment,
-- '3' finished (paid). Dish lines are first written to t_orderdish_tmp (ch_kind '0' = cart
-- preview, '1' = being confirmed) and move to t_orderdish when the order is finished.
SET NAMES utf8mb4;
DROP TABLE IF EXISTS t_dishtype;
CREATE TABLE t_dishtype (ch_typeno VARCHAR(10) NOT NULL PRIMARY KEY, vch_typename VARCHAR(40) NOT NULL DEFAULT '');
DROP TABLE IF EXISTS t_dish;
CREATE TABLE t_dish (
  ch_dishno VARCHAR(20) NOT NULL PRIMARY KEY, vch_dishname VARCHAR(60) NOT NULL DEFAULT '',
  ch_typeno VARCHAR(10) NOT NULL DEFAULT '', ch_seriesno VARCHAR(10) NOT NULL DEFAULT '',
  vch_unit VARCHAR(10) NOT NULL DEFAULT '', num_price DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_m_price DECIMAL(12,2) NOT NULL DEFAULT 0, ch_discount VARCHAR(1) NOT NULL DEFAULT 'Y',
  ch_saleout VARCHAR(1) NOT NULL DEFAULT 'N', num_left DECIMAL(12,2) NULL);
DROP TABLE IF EXISTS t_table;
CREATE TABLE t_table (
  ch_tableno VARCHAR(20) NOT NULL PRIMARY KEY, vch_tablename VARCHAR(40) NOT NULL DEFAULT '',
  ch_areano VARCHAR(10) NOT NULL DEFAULT '', ch_state VARCHAR(1) NOT NULL DEFAULT '0',
  ch_billno VARCHAR(40) NOT NULL DEFAULT '', int_people INT NOT NULL DEFAULT 0, dt_open DATETIME NULL);
-- Tea fees per table area: teefeetype '' / 'N' once, 'D' per table by persons, 'P' per person.
DROP TABLE IF EXISTS t_table_teafee;
CREATE TABLE t_table_teafee (
  ch_areano VARCHAR(10) NOT NULL, ch_dishno VARCHAR(20) NOT NULL, teefeetype VARCHAR(1) NOT NULL DEFAULT 'P',
  PRIMARY KEY (ch_areano, ch_dishno));
DROP TABLE IF EXISTS t_order;
CREATE TABLE t_order (
  ch_billno VARCHAR(40) NOT NULL PRIMARY KEY, ch_tableno VARCHAR(20) NOT NULL DEFAULT '',
  ch_billtype VARCHAR(1) NOT NULL DEFAULT '0', ch_state VARCHAR(1) NOT NULL DEFAULT '1',
  int_people INT NOT NULL DEFAULT 0, vch_waiter VARCHAR(20) NOT NULL DEFAULT '',
  vch_memberno VARCHAR(30) NOT NULL DEFAULT '', num_cost DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_payno VARCHAR(40) NOT NULL DEFAULT '', ch_paymode VARCHAR(10) NOT NULL DEFAULT '',
  getfoodno VARCHAR(10) NOT NULL DEFAULT '', vch_address VARCHAR(200) NOT NULL DEFAULT '',
  vch_person VARCHAR(40) NOT NULL DEFAULT '', vch_tel VARCHAR(20) NOT NULL DEFAULT '',
  dt_deliver DATETIME NULL, ch_wxpayno VARCHAR(64) NOT NULL DEFAULT '', vch_memo VARCHAR(200) NOT NULL DEFAULT '',
  dt_open DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, dt_checkout DATETIME NULL);
DROP TABLE IF EXISTS t_orderdish_tmp;
CREATE TABLE t_orderdish_tmp (
  ch_billno VARCHAR(40) NOT NULL, ch_kind VARCHAR(1) NOT NULL, int_id INT NOT NULL,
  ch_tableno VARCHAR(20) NOT NULL DEFAULT '', ch_dishno VARCHAR(20) NOT NULL, vch_spec VARCHAR(20) NOT NULL DEFAULT '',
  num_num DECIMAL(12,2) NOT NULL, num_price DECIMAL(12,2) NOT NULL, num_price_org DECIMAL(12,2) NOT NULL,
  num_amt_change DECIMAL(12,2) NOT NULL DEFAULT 0, num_price_add DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_change_dish VARCHAR(20) NOT NULL DEFAULT '', ch_suitflag VARCHAR(1) NOT NULL DEFAULT 'N',
  ch_suitno VARCHAR(20) NOT NULL DEFAULT '', ch_presentflag VARCHAR(1) NOT NULL DEFAULT 'N',
  ch_consult VARCHAR(1) NOT NULL DEFAULT '0', int_discount INT NOT NULL DEFAULT 100,
  vch_waiter VARCHAR(20) NOT NULL DEFAULT '', vch_print_memo VARCHAR(50) NOT NULL DEFAULT '',
  ch_chektext VARCHAR(256) NOT NULL DEFAULT '', dt_operdate DATETIME NULL,
  PRIMARY KEY (ch_billno, ch_kind, int_id));
DROP TABLE IF EXISTS t_orderdish;
CREATE TABLE t_orderdish (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, ch_billno VARCHAR(40) NOT NULL, int_id INT NOT NULL,
  ch_tableno VARCHAR(20) NOT NULL DEFAULT '', ch_dishno VARCHAR(20) NOT NULL, vch_spec VARCHAR(20) NOT NULL DEFAULT '',
  num_num DECIMAL(12,2) NOT NULL, num_price DECIMAL(12,2) NOT NULL, num_price_org DECIMAL(12,2) NOT NULL,
  num_price_add DECIMAL(12,2) NOT NULL DEFAULT 0, ch_presentflag VARCHAR(1) NOT NULL DEFAULT 'N',
  ch_consult VARCHAR(1) NOT NULL DEFAULT '0', ch_suitflag VARCHAR(1) NOT NULL DEFAULT 'N',
  int_discount INT NOT NULL DEFAULT 100, num_fav_amt DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_dishfavno VARCHAR(20) NOT NULL DEFAULT '', int_dishfav_id INT NOT NULL DEFAULT 0,
  vch_waiter VARCHAR(20) NOT NULL DEFAULT '', vch_print_memo VARCHAR(50) NOT NULL DEFAULT '',
  ch_chektext VARCHAR(256) NOT NULL DEFAULT '', dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (ch_billno, int_id));
DROP TABLE IF EXISTS t_orderdish_memo;
CREATE TABLE t_orderdish_memo (
  int_flowid INT AUTO_INCREMENT PRIMARY KEY, ch_billno VARCHAR(40) NOT NULL, ch_tableno VARCHAR(20) NOT NULL DEFAULT '',
  int_id INT NOT NULL, int_pm_id INT NOT NULL DEFAULT 0, ch_type VARCHAR(2) NOT NULL DEFAULT '',
  ch_no VARCHAR(20) NOT NULL DEFAULT '', vch_print_memo VARCHAR(100) NOT NULL DEFAULT '',
  num_num DECIMAL(12,2) NOT NULL DEFAULT 0, num_price DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_qtyflag VARCHAR(1) NOT NULL DEFAULT '', ch_hand VARCHAR(1) NOT NULL DEFAULT '', ch_weigh VARCHAR(1) NOT NULL DEFAULT '',
  ch_confirmed VARCHAR(1) NOT NULL DEFAULT '0');
DROP TABLE IF EXISTS t_onlinekey;
CREATE TABLE t_onlinekey (onlinekey VARCHAR(64) NOT NULL PRIMARY KEY, ch_billno VARCHAR(40) NOT NULL,
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
DROP TABLE IF EXISTS t_pay;
CREATE TABLE t_pay (
  ch_payno VARCHAR(40) NOT NULL PRIMARY KEY, ch_billno VARCHAR(40) NOT NULL, ch_tableno VARCHAR(20) NOT NULL DEFAULT '',
  ch_kind VARCHAR(2) NOT NULL DEFAULT '', num_cost DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_present DECIMAL(12,2) NOT NULL DEFAULT 0, num_discount DECIMAL(12,2) NOT NULL DEFAULT 0,
  vch_memberno VARCHAR(30) NOT NULL DEFAULT '', vch_openid VARCHAR(64) NOT NULL DEFAULT '',
  ch_hqflag VARCHAR(1) NOT NULL DEFAULT 'Y', ch_state VARCHAR(1) NOT NULL DEFAULT '0',
  vch_memo VARCHAR(200) NOT NULL DEFAULT '', plus_id VARCHAR(20) NOT NULL DEFAULT '',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
DROP TABLE IF EXISTS t_pay_detail;
CREATE TABLE t_pay_detail (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_payno VARCHAR(40) NOT NULL, ch_paymodeno VARCHAR(4) NOT NULL DEFAULT '',
  num_payamount DECIMAL(12,2) NOT NULL, num_change DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_payrealamount DECIMAL(12,2) NOT NULL DEFAULT 0, vch_voucherno VARCHAR(40) NOT NULL DEFAULT '',
  vch_cardno VARCHAR(30) NOT NULL DEFAULT '', num_card_remain DECIMAL(12,2) NOT NULL DEFAULT 0,
  num_card_point DECIMAL(12,2) NOT NULL DEFAULT 0, vch_memberno VARCHAR(30) NOT NULL DEFAULT '',
  vch_membername VARCHAR(40) NOT NULL DEFAULT '', ch_trade_no VARCHAR(64) NOT NULL DEFAULT '',
  num_buyprice DECIMAL(12,2) NOT NULL DEFAULT 0, vch_tel VARCHAR(20) NOT NULL DEFAULT '',
  ch_billno VARCHAR(40) NOT NULL DEFAULT '', ch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  wx_sub_openid VARCHAR(64) NOT NULL DEFAULT '', num_point_change DECIMAL(12,2) NOT NULL DEFAULT 0, KEY (ch_payno));
DROP TABLE IF EXISTS t_bill_abn;
CREATE TABLE t_bill_abn (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_billno VARCHAR(40) NOT NULL DEFAULT '', ch_payno VARCHAR(40) NOT NULL DEFAULT '',
  ch_tableno VARCHAR(20) NOT NULL DEFAULT '', num_amount DECIMAL(12,2) NOT NULL DEFAULT 0,
  vch_memo VARCHAR(500) NOT NULL DEFAULT '', ch_type VARCHAR(2) NOT NULL DEFAULT '', vch_boothid VARCHAR(20) NOT NULL DEFAULT '',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
DROP TABLE IF EXISTS t_waiter_call;
CREATE TABLE t_waiter_call (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_type VARCHAR(2) NOT NULL DEFAULT '', ch_tableno VARCHAR(20) NOT NULL,
  vch_operid VARCHAR(20) NOT NULL DEFAULT '', vch_memo VARCHAR(200) NOT NULL DEFAULT '',
  dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
-- Coupons given for a sale: rules (ch_first '1' = first consumption only; ch_usetype '1' by
-- bill amount, '2' by dish-type amount), what was given, and the dish-type tasks.
DROP TABLE IF EXISTS t_sale_ticket_rule;
CREATE TABLE t_sale_ticket_rule (
  ch_depositno VARCHAR(20) NOT NULL PRIMARY KEY, num_min_amount DECIMAL(12,2) NOT NULL DEFAULT 0,
  ch_typeno VARCHAR(10) NOT NULL DEFAULT '', vch_ticketname VARCHAR(40) NOT NULL DEFAULT '',
  num_ticket_amt DECIMAL(12,2) NOT NULL DEFAULT 0, num_limit DECIMAL(12,2) NOT NULL DEFAULT 0,
  int_num INT NOT NULL DEFAULT 1, int_days INT NOT NULL DEFAULT 30, ch_first VARCHAR(1) NOT NULL DEFAULT '0',
  ch_usetype VARCHAR(1) NOT NULL DEFAULT '1', dt_begin DATETIME NOT NULL, dt_end DATETIME NOT NULL);
DROP TABLE IF EXISTS t_sale_ticket_log;
CREATE TABLE t_sale_ticket_log (
  ch_depositno VARCHAR(20) NOT NULL, ch_payno VARCHAR(40) NOT NULL, vch_memberno VARCHAR(30) NOT NULL,
  int_num INT NOT NULL, dt_operdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (ch_depositno, ch_payno));
DROP TABLE IF EXISTS t_sale_ticket_task;
CREATE TABLE t_sale_ticket_task (
  ch_depositno VARCHAR(20) NOT NULL, ch_payno VARCHAR(40) NOT NULL, vch_memberno VARCHAR(30) NOT NULL,
  ch_billno VARCHAR(40) NOT NULL DEFAULT '', ch_branchno VARCHAR(20) NOT NULL DEFAULT '',
  ch_state VARCHAR(1) NOT NULL DEFAULT '0', PRIMARY KEY (ch_depositno, ch_payno));
DROP TABLE IF EXISTS t_sale_ticket_task_detail;
CREATE TABLE t_sale_ticket_task_detail (
  int_id INT AUTO_INCREMENT PRIMARY KEY, ch_depositno VARCHAR(20) NOT NULL, ch_payno VARCHAR(40) NOT NULL,
  ch_branchno VARCHAR(20) NOT NULL DEFAULT '', ch_typeno VARCHAR(10) NOT NULL DEFAULT '',
  num_amount DECIMAL(12,2) NOT NULL DEFAULT 0, ch_usetype VARCHAR(1) NOT NULL DEFAULT '');

INSERT INTO t_dishtype VALUES ('01', 'Hot dishes'), ('02', 'Drinks'), ('09', 'Tea');
INSERT INTO t_dish (ch_dishno, vch_dishname, ch_typeno, vch_unit, num_price, num_m_price) VALUES
  ('1001', 'Fried rice', '01', 'plate', 18, 16), ('1002', 'Noodles', '01', 'bowl', 12, 0),
  ('2001', 'Lemon tea', '02', 'cup', 8, 0), ('9001', 'Tea fee', '09', 'person', 2, 0);
INSERT INTO t_table (ch_tableno, vch_tablename, ch_areano) VALUES ('A1', 'Table A1', 'A'), ('A2', 'Table A2', 'A'), ('WM', 'Takeaway', 'W');
INSERT INTO t_table_teafee VALUES ('A', '9001', 'P');

CREATE OR REPLACE VIEW v_pay_money AS
SELECT ch_payno, SUM(num_payamount - num_change) AS num_paid,
       SUM(CASE WHEN ch_paymodeno IN ('WW', 'YY', 'XX', 'Z3') THEN 0 ELSE num_payamount - num_change END) AS num_money
  FROM t_pay_detail GROUP BY ch_payno;
DELIMITER $$

DROP FUNCTION IF EXISTS f_bill_total$$
CREATE FUNCTION f_bill_total(p_billno VARCHAR(40)) RETURNS DECIMAL(12,2)
BEGIN
  RETURN COALESCE((SELECT SUM(IF(ch_presentflag = 'Y', 0, ROUND(num_num * (num_price + num_price_add) * int_discount / 100, 2) - num_fav_amt))
    FROM t_orderdish WHERE ch_billno = p_billno), 0);
END$$

DROP FUNCTION IF EXISTS f_new_no$$
CREATE FUNCTION f_new_no(p_prefix VARCHAR(4), p_seq VARCHAR(20)) RETURNS VARCHAR(40)
BEGIN
  RETURN CONCAT(p_prefix, DATE_FORMAT(NOW(), '%Y%m%d'), LPAD(f_next_no(p_seq), 6, '0'));
END$$

-- The table's bill: the open one, or the number kept for the table, or a new one kept for it.
DROP PROCEDURE IF EXISTS pr_wct_get_billno$$
CREATE PROCEDURE pr_wct_get_billno(p_tableno VARCHAR(20), p_kind VARCHAR(2), OUT p_out_billno VARCHAR(40), p_query_type VARCHAR(2))
BEGIN
  DECLARE v_billno VARCHAR(40);
  IF NOT EXISTS (SELECT 1 FROM t_table WHERE ch_tableno = p_tableno) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'table not found';
  END IF;
  SELECT NULLIF(ch_billno, '') INTO v_billno FROM t_table WHERE ch_tableno = p_tableno;
  IF v_billno IS NULL OR EXISTS (SELECT 1 FROM t_order WHERE ch_billno = v_billno AND ch_state = '3') THEN
    SET v_billno = f_new_no('B', 'billno');
    UPDATE t_table SET ch_billno = v_billno WHERE ch_tableno = p_tableno;
  END IF;
  SET p_out_billno = v_billno;
  SELECT v_billno, 'ok';
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_wm_billno$$
CREATE PROCEDURE pr_wct_get_wm_billno(p_kind VARCHAR(2), OUT p_out_billno VARCHAR(40), p_query_type VARCHAR(2), p_boothid VARCHAR(20))
BEGIN
  SET p_out_billno = f_new_no('W', 'wmbillno');
  SELECT p_out_billno, 'ok';
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_payno$$
CREATE PROCEDURE pr_wct_get_payno(p_kind VARCHAR(2), OUT p_payno_out VARCHAR(40), p_query_type VARCHAR(2))
BEGIN
  SET p_payno_out = f_new_no('P', 'payno');
  SELECT p_payno_out, 'ok';
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_wm_payno$$
CREATE PROCEDURE pr_wct_get_wm_payno(p_kind VARCHAR(2), OUT p_payno_out VARCHAR(40), p_query_type VARCHAR(2))
BEGIN
  SET p_payno_out = f_new_no('Q', 'wmpayno');
  SELECT p_payno_out, 'ok';
END$$

-- Clears what a bill holds outside the bill itself: the cart preview, the lines of a confirm that
-- did not finish, and the notes not yet confirmed.
DROP PROCEDURE IF EXISTS pr_wct_orderdish_delete$$
CREATE PROCEDURE pr_wct_orderdish_delete(p_billno VARCHAR(40), p_tableno VARCHAR(20))
BEGIN
  DECLARE v_lines INT;
  DELETE FROM t_orderdish_tmp WHERE ch_billno = p_billno;
  SET v_lines = ROW_COUNT();
  DELETE FROM t_orderdish_memo WHERE ch_billno = p_billno AND ch_confirmed = '0';
  SELECT 'Y', CONCAT(v_lines, ' line(s) cleared');
END$$

DROP PROCEDURE IF EXISTS pr_wct_orderdish_memo_delete$$
CREATE PROCEDURE pr_wct_orderdish_memo_delete(p_billno VARCHAR(40), p_tableno VARCHAR(20))
BEGIN
  DELETE FROM t_orderdish_memo WHERE ch_billno = p_billno AND ch_confirmed = '0';
END$$

-- A dish line of the cart ('0') or of the order being confirmed ('1'); the same id replaces it.
DROP PROCEDURE IF EXISTS pr_wct_orderdish$$
CREATE PROCEDURE pr_wct_orderdish(p_billno VARCHAR(40), p_tableno VARCHAR(20), p_id INT, p_dishno VARCHAR(20), p_spec VARCHAR(20),
  p_num DECIMAL(12,2), p_price DECIMAL(12,2), p_price_org DECIMAL(12,2), p_amt_change DECIMAL(12,2), p_amt_add DECIMAL(12,2),
  p_change_dish VARCHAR(20), p_suitflag VARCHAR(1), p_suitno VARCHAR(20), p_presentflag VARCHAR(1), p_consult VARCHAR(1),
  p_seatflag VARCHAR(1), p_dishflag VARCHAR(1), p_weigh VARCHAR(1), p_operdate DATETIME, p_chektext VARCHAR(256),
  p_discount VARCHAR(10), p_kind VARCHAR(1), p_vch_waiter2 VARCHAR(20), p_vch_print_memo VARCHAR(50), p_boothid VARCHAR(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_dish WHERE ch_dishno = p_dishno) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'dish not found';
  END IF;
  IF EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno AND ch_state = '3') THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'bill already finished';
  END IF;
  REPLACE INTO t_orderdish_tmp (ch_billno, ch_kind, int_id, ch_tableno, ch_dishno, vch_spec, num_num, num_price, num_price_org,
      num_amt_change, num_price_add, ch_change_dish, ch_suitflag, ch_suitno, ch_presentflag, ch_consult, int_discount, vch_waiter,
      vch_print_memo, ch_chektext, dt_operdate)
    VALUES (p_billno, COALESCE(p_kind, '0'), p_id, COALESCE(p_tableno, ''), p_dishno, COALESCE(p_spec, ''), p_num, COALESCE(p_price, 0),
      COALESCE(p_price_org, p_price, 0), COALESCE(p_amt_change, 0), COALESCE(p_amt_add, 0), COALESCE(p_change_dish, ''),
      COALESCE(p_suitflag, 'N'), COALESCE(p_suitno, ''), COALESCE(p_presentflag, 'N'), COALESCE(p_consult, '0'),
      COALESCE(CAST(NULLIF(p_discount, '') AS INT), 100), COALESCE(p_vch_waiter2, ''), COALESCE(p_vch_print_memo, ''),
      COALESCE(p_chektext, ''), COALESCE(p_operdate, NOW()));
END$$

DROP PROCEDURE IF EXISTS pr_wct_orderdish_memo$$
CREATE PROCEDURE pr_wct_orderdish_memo(p_billno VARCHAR(40), p_tableno VARCHAR(20), p_id INT, p_int_pm_id INT, p_type VARCHAR(2),
  p_no VARCHAR(20), p_print_memo VARCHAR(100), p_num DECIMAL(12,2), p_price DECIMAL(12,2), p_qtyflag VARCHAR(1), p_hand VARCHAR(1),
  p_weigh VARCHAR(1))
BEGIN
  INSERT INTO t_orderdish_memo (ch_billno, ch_tableno, int_id, int_pm_id, ch_type, ch_no, vch_print_memo, num_num, num_price, ch_qtyflag, ch_hand, ch_weigh)
    VALUES (p_billno, COALESCE(p_tableno, ''), p_id, COALESCE(p_int_pm_id, 0), COALESCE(p_type, ''), COALESCE(p_no, ''),
            COALESCE(p_print_memo, ''), COALESCE(p_num, 0), COALESCE(p_price, 0), COALESCE(p_qtyflag, ''), COALESCE(p_hand, ''), COALESCE(p_weigh, ''));
END$$

-- 'Y' when every dish of "dishno^spec^num|…" is on sale in that quantity.
DROP PROCEDURE IF EXISTS pr_wct_check_order_detail_saleout$$
CREATE PROCEDURE pr_wct_check_order_detail_saleout(p_billno VARCHAR(40), p_dishes VARCHAR(4000))
BEGIN
  DECLARE v_rest VARCHAR(4000) DEFAULT COALESCE(p_dishes, '');
  DECLARE v_item VARCHAR(200);
  DECLARE v_no VARCHAR(20);
  DECLARE v_num DECIMAL(12,2);
  DECLARE v_bad VARCHAR(200) DEFAULT NULL;
  WHILE v_rest <> '' AND v_bad IS NULL DO
    SET v_item = SUBSTRING_INDEX(v_rest, '|', 1);
    SET v_rest = IF(LOCATE('|', v_rest) > 0, SUBSTRING(v_rest, LOCATE('|', v_rest) + 1), '');
    SET v_no = SUBSTRING_INDEX(v_item, '^', 1);
    SET v_num = CAST(COALESCE(NULLIF(SUBSTRING_INDEX(v_item, '^', -1), ''), '0') AS DECIMAL(12,2));
    IF NOT EXISTS (SELECT 1 FROM t_dish WHERE ch_dishno = v_no) THEN SET v_bad = CONCAT('dish ', v_no, ' not found');
    ELSEIF EXISTS (SELECT 1 FROM t_dish WHERE ch_dishno = v_no AND (ch_saleout = 'Y' OR num_left < v_num)) THEN
      SET v_bad = CONCAT((SELECT vch_dishname FROM t_dish WHERE ch_dishno = v_no), ' is sold out');
    END IF;
  END WHILE;
  IF v_bad IS NULL THEN SELECT 'Y', 'ok'; ELSE SELECT 'N', v_bad; END IF;
END$$

-- 'Y' while the submission key has not been used.
DROP PROCEDURE IF EXISTS pr_wct_check_orderfinish$$
CREATE PROCEDURE pr_wct_check_orderfinish(p_onlinekey VARCHAR(64))
BEGIN
  IF EXISTS (SELECT 1 FROM t_onlinekey WHERE onlinekey = p_onlinekey) THEN SELECT 'N', 'order already submitted';
  ELSE SELECT 'Y', 'ok'; END IF;
END$$

-- Moves the lines being confirmed ('1') into the bill, opening bill and table.
DROP PROCEDURE IF EXISTS pr_m_order_take$$
CREATE PROCEDURE pr_m_order_take(p_billno VARCHAR(40), p_tableno VARCHAR(20), p_billtype VARCHAR(1), p_people INT, p_waiter VARCHAR(20))
BEGIN
  INSERT INTO t_order (ch_billno, ch_tableno, ch_billtype, int_people, vch_waiter)
    VALUES (p_billno, COALESCE(p_tableno, ''), p_billtype, COALESCE(p_people, 0), COALESCE(p_waiter, ''))
    ON DUPLICATE KEY UPDATE int_people = IF(VALUES(int_people) > 0, VALUES(int_people), int_people);
  UPDATE t_dish d JOIN (SELECT ch_dishno, SUM(num_num) n FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '1' GROUP BY ch_dishno) t
      ON t.ch_dishno = d.ch_dishno SET d.num_left = d.num_left - t.n WHERE d.num_left IS NOT NULL;
  INSERT INTO t_orderdish (ch_billno, int_id, ch_tableno, ch_dishno, vch_spec, num_num, num_price, num_price_org, num_price_add,
      ch_presentflag, ch_consult, ch_suitflag, int_discount, vch_waiter, vch_print_memo, ch_chektext, dt_operdate)
    SELECT ch_billno, int_id, ch_tableno, ch_dishno, vch_spec, num_num, num_price, num_price_org, num_price_add, ch_presentflag,
           ch_consult, ch_suitflag, int_discount, vch_waiter, vch_print_memo, ch_chektext, COALESCE(dt_operdate, NOW())
      FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '1'
    ON DUPLICATE KEY UPDATE num_num = VALUES(num_num), num_price = VALUES(num_price);
  DELETE FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '1';
  -- A note written by both the cart preview and the confirm counts once: the confirm's copy stays.
  DELETE m FROM t_orderdish_memo m JOIN t_orderdish_memo k ON k.ch_billno = m.ch_billno AND k.int_id = m.int_id
      AND k.int_pm_id = m.int_pm_id AND k.ch_type = m.ch_type AND k.ch_no = m.ch_no AND k.vch_print_memo = m.vch_print_memo
      AND k.ch_confirmed = '0' AND k.int_flowid > m.int_flowid
   WHERE m.ch_billno = p_billno AND m.ch_confirmed = '0';
  UPDATE t_orderdish_memo SET ch_confirmed = '1' WHERE ch_billno = p_billno;
  UPDATE t_table SET ch_state = IF(ch_state = '0', '1', ch_state), ch_billno = p_billno,
         int_people = IF(COALESCE(p_people, 0) > 0, p_people, int_people), dt_open = COALESCE(dt_open, NOW())
   WHERE ch_tableno = p_tableno AND p_billtype = '0';
END$$

DROP PROCEDURE IF EXISTS pr_wct_finish$$
CREATE PROCEDURE pr_wct_finish(p_billno VARCHAR(40), p_int_people INT, p_tableno VARCHAR(20), p_vch_waiter VARCHAR(20), p_onlinekey VARCHAR(64))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '1') THEN SELECT 'N', 'no dish to submit';
  ELSEIF EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno AND ch_state = '3') THEN SELECT 'N', 'bill already finished';
  ELSEIF COALESCE(p_onlinekey, '') <> '' AND EXISTS (SELECT 1 FROM t_onlinekey WHERE onlinekey = p_onlinekey) THEN
    SELECT 'N', 'order already submitted';
  ELSE
    CALL pr_m_order_take(p_billno, p_tableno, '0', p_int_people, p_vch_waiter);
    IF COALESCE(p_onlinekey, '') <> '' THEN INSERT INTO t_onlinekey (onlinekey, ch_billno) VALUES (p_onlinekey, p_billno); END IF;
    SELECT 'Y', 'ok';
  END IF;
END$$

-- Takeaway order confirmed with its delivery details.
DROP PROCEDURE IF EXISTS pr_wct_wm_finish$$
CREATE PROCEDURE pr_wct_wm_finish(p_billno VARCHAR(40), p_vch_address VARCHAR(200), p_vch_person VARCHAR(40), p_vch_tel VARCHAR(20),
  p_dt_deliver DATETIME, p_payno VARCHAR(40), p_ch_wxpayno VARCHAR(64), p_vch_wbillno VARCHAR(40), p_dayseq VARCHAR(10),
  p_vch_memo VARCHAR(200), p_boothid VARCHAR(20))
BEGIN
  DECLARE v_table VARCHAR(20);
  IF NOT EXISTS (SELECT 1 FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '1') THEN SELECT 'N', 'no dish to submit';
  ELSEIF EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno) THEN SELECT 'N', 'takeaway order already confirmed';
  ELSE
    SELECT ch_tableno INTO v_table FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '1' LIMIT 1;
    CALL pr_m_order_take(p_billno, v_table, '1', 0, '');
    UPDATE t_order SET vch_address = COALESCE(p_vch_address, ''), vch_person = COALESCE(p_vch_person, ''), vch_tel = COALESCE(p_vch_tel, ''),
           dt_deliver = p_dt_deliver, ch_payno = COALESCE(p_payno, ''), ch_wxpayno = COALESCE(p_ch_wxpayno, ''),
           vch_memo = COALESCE(p_vch_memo, ''), getfoodno = COALESCE(NULLIF(p_dayseq, ''), LPAD(f_next_no('queue') % 1000, 3, '0'))
     WHERE ch_billno = p_billno;
    SELECT 'Y', 'ok';
  END IF;
END$$

-- code 'Y' while the order is open; 'N' when finished (state '3') or unknown; then the state,
-- pay mode, bill type and pick-up number.
DROP PROCEDURE IF EXISTS pr_wct_get_wm_state$$
CREATE PROCEDURE pr_wct_get_wm_state(p_billno VARCHAR(40))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno) THEN SELECT 'N', 'bill not found', '', '', '', '';
  ELSE SELECT IF(ch_state = '3', 'N', 'Y'), IF(ch_state = '3', 'finished', 'open'), ch_state, ch_paymode, ch_billtype, getfoodno
         FROM t_order WHERE ch_billno = p_billno;
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_orderintid$$
CREATE PROCEDURE pr_wct_get_orderintid(p_billno VARCHAR(40), p_tableno VARCHAR(20))
BEGIN
  SELECT GREATEST(COALESCE((SELECT MAX(int_id) FROM t_orderdish WHERE ch_billno = p_billno), 0),
                  COALESCE((SELECT MAX(int_id) FROM t_orderdish_tmp WHERE ch_billno = p_billno), 0)) + 1;
END$$

-- Member discount on the cart and on the unpaid bill: member price where the dish has one,
-- the type's discount on discountable dishes; without a member the list prices come back.
DROP PROCEDURE IF EXISTS pr_wct_orderdish_dis$$
CREATE PROCEDURE pr_wct_orderdish_dis(p_billno VARCHAR(40), p_as_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_ch_typeno VARCHAR(10),
  p_ch_attribute VARCHAR(1), p_ch_favourable VARCHAR(1), p_ch_pricekind VARCHAR(1), p_int_discount INT, p_ch_projectno VARCHAR(10),
  p_dt_birthday VARCHAR(10), p_bth_flag VARCHAR(1), p_plus_id VARCHAR(20), p_plus_fav_type VARCHAR(1), p_plus_projectno VARCHAR(10),
  p_plus_fav_type2 VARCHAR(1), p_plus_projectno2 VARCHAR(10), p_plus_projectno3 VARCHAR(10), p_type VARCHAR(2),
  p_ch_wmpricekind VARCHAR(1), p_disfav_memo VARCHAR(200))
BEGIN
  DECLARE v_member INT DEFAULT COALESCE(p_as_memberno, '') <> '';
  DECLARE v_disc INT DEFAULT IF(v_member, LEAST(GREATEST(COALESCE(p_int_discount, 100), 0), 100), 100);
  IF EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno AND ch_state = '3') THEN SELECT 'N', 'bill already finished';
  ELSE
    UPDATE t_orderdish_tmp t JOIN t_dish d ON d.ch_dishno = t.ch_dishno
       SET t.num_price = IF(t.ch_presentflag = 'Y' OR t.ch_consult <> '0', t.num_price, IF(v_member AND d.num_m_price > 0, d.num_m_price, t.num_price_org)),
           t.int_discount = IF(d.ch_discount = 'Y', v_disc, 100)
     WHERE t.ch_billno = p_billno;
    UPDATE t_orderdish t JOIN t_dish d ON d.ch_dishno = t.ch_dishno
       SET t.num_price = IF(t.ch_presentflag = 'Y' OR t.ch_consult <> '0', t.num_price, IF(v_member AND d.num_m_price > 0, d.num_m_price, t.num_price_org)),
           t.int_discount = IF(d.ch_discount = 'Y', v_disc, 100)
     WHERE t.ch_billno = p_billno;
    UPDATE t_order SET vch_memberno = COALESCE(p_as_memberno, '') WHERE ch_billno = p_billno;
    SELECT 'Y', 'ok';
  END IF;
END$$

-- The bill's lines: kind '0' the cart preview, else the confirmed dishes.
DROP PROCEDURE IF EXISTS pr_wct_returnorder$$
CREATE PROCEDURE pr_wct_returnorder(p_billno VARCHAR(40), p_kind VARCHAR(2), p_as_memberno VARCHAR(30), p_as_hqflag VARCHAR(1),
  p_ch_typeno VARCHAR(10), p_dt_birthday VARCHAR(10), p_bth_flag VARCHAR(1), p_tableno VARCHAR(20))
BEGIN
  SELECT 'Y' AS issuccess, COALESCE(CASE o.ch_state WHEN '1' THEN 'open' WHEN '2' THEN 'waiting for payment' WHEN '3' THEN 'finished' END, 'new') AS ret_message,
         l.ch_billno, COALESCE(NULLIF(l.ch_tableno, ''), p_tableno, '') AS ch_tableno, l.ch_dishno, d.vch_dishname AS ch_dishname,
         d.ch_seriesno, '' AS vch_seriesname, l.vch_spec, d.ch_typeno, COALESCE(y.vch_typename, '') AS vch_typename,
         COALESCE((SELECT GROUP_CONCAT(m.vch_print_memo SEPARATOR ',') FROM t_orderdish_memo m WHERE m.ch_billno = l.ch_billno AND m.int_id = l.int_id), '') AS dishmemo,
         COALESCE(o.vch_memo, '') AS vch_billmemo, l.ch_suitflag AS ch_type, DATE_FORMAT(l.dt_operdate, '%Y-%m-%d %H:%i:%s') AS kd_date,
         l.ch_consult, l.ch_dishfavno AS disfav, COALESCE(o.ch_payno, '') AS payno, CAST(l.num_fav_amt AS CHAR) AS ticket_amt,
         l.num_num, l.num_price, l.num_price_add, CAST(l.int_discount AS DECIMAL(12,2)) AS int_discount,
         IF(l.ch_presentflag = 'Y', 0, ROUND(l.num_num * (l.num_price + l.num_price_add) * l.int_discount / 100, 2) - l.num_fav_amt) AS num_amt,
         ROUND(l.num_num * (l.num_price_org + l.num_price_add), 2) AS num_amt_org,
         IF(l.ch_presentflag = 'Y', ROUND(l.num_num * l.num_price_org, 2), 0) AS present_amt,
         COALESCE(o.int_people, 0) AS int_person, l.int_id, l.int_id AS int_flowid_tmp
    FROM (SELECT ch_billno, ch_tableno, int_id, ch_dishno, vch_spec, num_num, num_price, num_price_org, num_price_add, ch_presentflag,
                 ch_consult, ch_suitflag, int_discount, 0.00 AS num_fav_amt, '' AS ch_dishfavno, dt_operdate
            FROM t_orderdish_tmp WHERE ch_billno = p_billno AND ch_kind = '0' AND p_kind = '0'
          UNION ALL
          SELECT ch_billno, ch_tableno, int_id, ch_dishno, vch_spec, num_num, num_price, num_price_org, num_price_add, ch_presentflag,
                 ch_consult, ch_suitflag, int_discount, num_fav_amt, ch_dishfavno, dt_operdate
            FROM t_orderdish WHERE ch_billno = p_billno AND p_kind <> '0') l
    JOIN t_dish d ON d.ch_dishno = l.ch_dishno LEFT JOIN t_dishtype y ON y.ch_typeno = d.ch_typeno
    LEFT JOIN t_order o ON o.ch_billno = l.ch_billno
   ORDER BY l.int_id;
END$$

-- 'N' unless the bill is open and unpaid.
DROP PROCEDURE IF EXISTS pr_wct_check$$
CREATE PROCEDURE pr_wct_check(p_billno VARCHAR(40), p_tableno VARCHAR(20), p_kind VARCHAR(2))
BEGIN
  DECLARE v_state VARCHAR(1);
  SELECT ch_state INTO v_state FROM t_order WHERE ch_billno = p_billno;
  IF v_state IS NULL THEN SELECT 'N', 'bill not found';
  ELSEIF v_state = '3' THEN SELECT 'N', 'bill already finished';
  ELSE SELECT 'Y', 'ok'; END IF;
END$$

DROP PROCEDURE IF EXISTS pr_table_waitbalance_wct$$
CREATE PROCEDURE pr_table_waitbalance_wct(p_billno VARCHAR(40), p_tableno VARCHAR(20), p_opertype VARCHAR(2))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno AND ch_state IN ('1', '2')) THEN SELECT 'N', 'bill not open';
  ELSE
    UPDATE t_order SET ch_state = IF(p_opertype = '1', '2', '1') WHERE ch_billno = p_billno;
    UPDATE t_table SET ch_state = IF(p_opertype = '1', '2', '1') WHERE ch_tableno = p_tableno AND ch_billno = p_billno;
    SELECT 'Y', 'ok';
  END IF;
END$$

-- Checkout, step 1: the payment of a bill (cost = the bill's gross amount settled). The payment
-- that finished the bill passes unchanged, for step 3 to answer a retry of it.
DROP PROCEDURE IF EXISTS pr_wct_checkout$$
CREATE PROCEDURE pr_wct_checkout(p_billno VARCHAR(40), p_payno VARCHAR(40), p_tableno VARCHAR(20), p_kind VARCHAR(2), p_cost DECIMAL(12,2),
  p_present DECIMAL(12,2), p_discount DECIMAL(12,2), p_hqflag VARCHAR(1), p_memberno VARCHAR(30), p_vch_openid VARCHAR(64),
  p_cancelmemdis VARCHAR(2), p_vch_cardno_m VARCHAR(30), p_vch_cardnumber_m VARCHAR(30), p_vch_member_m VARCHAR(40),
  p_ch_cardtypeno_m VARCHAR(10), p_vch_cardtype_m VARCHAR(40), p_num_card_point_m DECIMAL(12,2), p_boothid VARCHAR(20),
  p_vch_memo VARCHAR(200), p_plus_id VARCHAR(20))
BEGIN
  DECLARE v_state VARCHAR(1);
  SELECT ch_state INTO v_state FROM t_order WHERE ch_billno = p_billno;
  IF v_state IS NULL THEN SELECT 'N', 'bill not found';
  ELSEIF v_state = '3' AND EXISTS (SELECT 1 FROM t_order WHERE ch_billno = p_billno AND ch_payno = p_payno) THEN SELECT 'Y', 'paid by this payment';
  ELSEIF v_state = '3' THEN SELECT 'N', 'bill already finished';
  ELSEIF NOT EXISTS (SELECT 1 FROM t_orderdish WHERE ch_billno = p_billno) THEN SELECT 'N', 'bill has no dish';
  ELSEIF EXISTS (SELECT 1 FROM t_pay WHERE ch_payno = p_payno AND ch_state = '1') THEN SELECT 'N', 'pay number already used';
  ELSE
    REPLACE INTO t_pay (ch_payno, ch_billno, ch_tableno, ch_kind, num_cost, num_present, num_discount, vch_memberno, vch_openid, ch_hqflag, vch_memo, plus_id)
      VALUES (p_payno, p_billno, COALESCE(p_tableno, ''), COALESCE(p_kind, ''), COALESCE(p_cost, 0), ABS(COALESCE(p_present, 0)),
              ABS(COALESCE(p_discount, 0)), COALESCE(p_memberno, ''), COALESCE(p_vch_openid, ''), COALESCE(p_hqflag, 'Y'),
              COALESCE(p_vch_memo, ''), COALESCE(p_plus_id, ''));
    DELETE FROM t_pay_detail WHERE ch_payno = p_payno;
    SELECT 'Y', 'ok';
  END IF;
END$$

-- Checkout, step 2: one line per way of paying; on a finished payment, a line it already holds.
DROP PROCEDURE IF EXISTS pr_wct_checkout_detail$$
CREATE PROCEDURE pr_wct_checkout_detail(p_payno VARCHAR(40), p_paymodeno VARCHAR(4), p_payamount DECIMAL(12,2), p_change DECIMAL(12,2),
  p_voucherno VARCHAR(40), p_cardno VARCHAR(30), p_card_remain DECIMAL(12,2), p_card_point DECIMAL(12,2), p_hqflag VARCHAR(1),
  p_kind VARCHAR(2), p_num_payrealamount DECIMAL(12,2), p_memberno VARCHAR(30), p_membername VARCHAR(40), p_ch_trade_no VARCHAR(64),
  p_num_buyprice DECIMAL(12,2), p_vch_tel VARCHAR(20), p_billno VARCHAR(40), p_branchno VARCHAR(20), p_wx_sub_openid VARCHAR(64),
  p_num_point_change DECIMAL(12,2))
BEGIN
  IF EXISTS (SELECT 1 FROM t_pay WHERE ch_payno = p_payno AND ch_state = '1') THEN
    IF EXISTS (SELECT 1 FROM t_pay_detail WHERE ch_payno = p_payno AND ch_paymodeno = COALESCE(p_paymodeno, '')
                 AND num_payamount = COALESCE(p_payamount, 0)) THEN SELECT 'Y', 'already recorded';
    ELSE SELECT 'N', 'payment already finished'; END IF;
  ELSEIF NOT EXISTS (SELECT 1 FROM t_pay WHERE ch_payno = p_payno AND ch_state = '0') THEN SELECT 'N', 'payment not started';
  ELSEIF COALESCE(p_payamount, 0) < 0 THEN SELECT 'N', 'negative amount';
  ELSE
    INSERT INTO t_pay_detail (ch_payno, ch_paymodeno, num_payamount, num_change, num_payrealamount, vch_voucherno, vch_cardno, num_card_remain,
        num_card_point, vch_memberno, vch_membername, ch_trade_no, num_buyprice, vch_tel, ch_billno, ch_branchno, wx_sub_openid, num_point_change)
      VALUES (p_payno, COALESCE(p_paymodeno, ''), COALESCE(p_payamount, 0), COALESCE(p_change, 0), COALESCE(p_num_payrealamount, 0),
        COALESCE(p_voucherno, ''), COALESCE(p_cardno, ''), COALESCE(p_card_remain, 0), COALESCE(p_card_point, 0), COALESCE(p_memberno, ''),
        COALESCE(p_membername, ''), COALESCE(p_ch_trade_no, ''), COALESCE(p_num_buyprice, 0), COALESCE(p_vch_tel, ''), COALESCE(p_billno, ''),
        COALESCE(p_branchno, ''), COALESCE(p_wx_sub_openid, ''), COALESCE(p_num_point_change, 0));
    SELECT 'Y', 'ok';
  END IF;
END$$

-- Checkout, step 3: settles the bill when what was paid (with present and discount) covers it;
-- the bill is finished, the table freed, and a pick-up number given.
DROP PROCEDURE IF EXISTS pr_wct_checkout_balance$$
CREATE PROCEDURE pr_wct_checkout_balance(p_payno VARCHAR(40), p_kind VARCHAR(2), p_int_people INT, p_type VARCHAR(2), p_balance_type VARCHAR(2))
BEGIN
  DECLARE v_billno, v_table VARCHAR(40);
  DECLARE v_total, v_paid, v_plus DECIMAL(12,2);
  DECLARE v_food VARCHAR(10);
  SELECT ch_billno, ch_tableno INTO v_billno, v_table FROM t_pay WHERE ch_payno = p_payno;
  IF v_billno IS NULL THEN SELECT 'N', 'payment not found', '', '', COALESCE(p_payno, ''), '', '0', '0';
  ELSEIF EXISTS (SELECT 1 FROM t_order WHERE ch_billno = v_billno AND ch_state = '3') THEN
    -- a retry (balance_type '1') of a payment that went through reads the same answer again
    SELECT IF(COALESCE(p_balance_type, '0') = '1' AND ch_payno = p_payno, 'Y', 'N'),
           IF(COALESCE(p_balance_type, '0') = '1' AND ch_payno = p_payno, 'ok', 'bill already finished'),
           v_billno, v_table, p_payno, getfoodno, CAST(num_cost AS CHAR), '0' FROM t_order WHERE ch_billno = v_billno;
  ELSE
    SET v_total = f_bill_total(v_billno);
    SET v_plus = COALESCE((SELECT num_plusdisc FROM t_m_plus_sum WHERE ch_payno = p_payno), 0);
    SELECT COALESCE((SELECT num_paid FROM v_pay_money WHERE ch_payno = p_payno), 0) + num_present + num_discount INTO v_paid
      FROM t_pay WHERE ch_payno = p_payno;
    IF v_paid + v_plus + 0.005 < v_total THEN
      SELECT 'N', CONCAT('paid ', v_paid, ' of ', v_total), v_billno, v_table, p_payno, '', CAST(v_total AS CHAR), CAST(v_plus AS CHAR);
    ELSE
      SELECT COALESCE(NULLIF(getfoodno, ''), LPAD(f_next_no('queue') % 1000, 3, '0')) INTO v_food FROM t_order WHERE ch_billno = v_billno;
      UPDATE t_pay SET ch_state = '1' WHERE ch_payno = p_payno;
      UPDATE t_order SET ch_state = '3', num_cost = v_total, ch_payno = p_payno, getfoodno = v_food, dt_checkout = NOW(),
             int_people = IF(COALESCE(p_int_people, 0) > 0, p_int_people, int_people),
             ch_paymode = COALESCE((SELECT ch_paymodeno FROM t_pay_detail WHERE ch_payno = p_payno ORDER BY num_payamount DESC LIMIT 1), '')
       WHERE ch_billno = v_billno;
      UPDATE t_table SET ch_state = '0', ch_billno = '', int_people = 0, dt_open = NULL WHERE ch_billno = v_billno;
      -- Commission for the member who referred this bill's member (t_m_referral by phone).
      INSERT INTO t_m_commission (vch_memberno, vch_from_memberno, ch_payno, num_consume, num_commission)
        SELECT r.vch_memberno, m.vch_memberno, p_payno, v.num_money,
               ROUND(v.num_money * CAST(COALESCE(NULLIF(f_wx_get_parameter_soh('commission_rate', ''), ''), '0') AS DECIMAL(6,4)), 2)
          FROM t_pay p JOIN v_pay_money v ON v.ch_payno = p.ch_payno JOIN t_m_member m ON m.vch_memberno = p.vch_memberno
          JOIN t_m_referral r ON r.vch_tel = m.vch_tel AND r.vch_memberno <> m.vch_memberno
         WHERE p.ch_payno = p_payno AND v.num_money > 0 LIMIT 1;
      SELECT 'Y', 'ok', v_billno, v_table, p_payno, v_food, CAST(v_total AS CHAR), CAST(v_plus AS CHAR);
    END IF;
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_bill_abn_write_wct$$
CREATE PROCEDURE pr_wxsf_bill_abn_write_wct(p_ch_billno VARCHAR(40), p_ch_payno VARCHAR(40), p_ch_tableno VARCHAR(20), p_num_amount DECIMAL(12,2),
  p_memo VARCHAR(500), p_type VARCHAR(2), p_boothid VARCHAR(20))
BEGIN
  INSERT INTO t_bill_abn (ch_billno, ch_payno, ch_tableno, num_amount, vch_memo, ch_type, vch_boothid)
    VALUES (COALESCE(p_ch_billno, ''), COALESCE(p_ch_payno, ''), COALESCE(p_ch_tableno, ''), COALESCE(p_num_amount, 0),
            COALESCE(p_memo, ''), COALESCE(p_type, ''), COALESCE(p_boothid, ''));
END$$

-- Real money part of a stored-value payment of amt: in proportion to the real part of the balance.
DROP FUNCTION IF EXISTS f_m_get_price$$
CREATE FUNCTION f_m_get_price(p_memberno VARCHAR(30), p_amt DECIMAL(12,2), p_amount DECIMAL(12,2), p_realamount DECIMAL(12,2)) RETURNS DECIMAL(12,2)
BEGIN
  DECLARE v_amount DECIMAL(12,2) DEFAULT COALESCE(p_amount, (SELECT num_balance FROM t_m_member WHERE vch_memberno = p_memberno), 0);
  DECLARE v_real DECIMAL(12,2) DEFAULT COALESCE(p_realamount, (SELECT num_realbalance FROM t_m_member WHERE vch_memberno = p_memberno), 0);
  IF v_amount <= 0 THEN RETURN 0; END IF;
  RETURN LEAST(ROUND(p_amt * v_real / v_amount, 2), v_real);
END$$

-- Stored-value payment: new balances come encrypted from the caller; refused when the balance
-- is short or changed since the caller read it.
DROP PROCEDURE IF EXISTS pr_wct_m_checkout_pay$$
CREATE PROCEDURE pr_wct_m_checkout_pay(p_payno VARCHAR(40), p_memberno VARCHAR(30), p_amt DECIMAL(12,2), p_realamt DECIMAL(12,2),
  p_as_hqflag VARCHAR(1), p_card_amount VARCHAR(128), p_card_realamount VARCHAR(128), p_branchno VARCHAR(20), p_pre_amount VARCHAR(128),
  p_boothid VARCHAR(20))
BEGIN
  DECLARE v_balance DECIMAL(12,2);
  DECLARE v_money VARCHAR(128);
  SELECT num_balance, money INTO v_balance, v_money FROM t_m_member WHERE vch_memberno = p_memberno;
  IF v_balance IS NULL THEN SELECT 'N', 'member not found';
  ELSEIF COALESCE(p_amt, 0) <= 0 THEN SELECT 'N', 'nothing to pay';
  ELSEIF p_pre_amount IS NOT NULL AND v_money <> p_pre_amount THEN SELECT 'N', 'balance changed meanwhile';
  ELSEIF v_balance < p_amt THEN SELECT 'N', CONCAT('balance ', v_balance, ' is short of ', p_amt);
  ELSE
    UPDATE t_m_member SET money = p_card_amount, vch_realamount = p_card_realamount, num_balance = num_balance - p_amt,
           num_realbalance = num_realbalance - COALESCE(p_realamt, 0) WHERE vch_memberno = p_memberno;
    INSERT INTO t_m_deposit (vch_memberno, ch_type, num_deposit, num_realamount, num_balance, ch_payno, ch_branchno, ch_hqflag, vch_memo)
      SELECT p_memberno, '2', p_amt, COALESCE(p_realamt, 0), num_balance, COALESCE(p_payno, ''), COALESCE(p_branchno, ''),
             COALESCE(p_as_hqflag, 'Y'), 'stored-value payment' FROM t_m_member WHERE vch_memberno = p_memberno;
    SELECT 'Y', 'paid';
  END IF;
END$$

-- Cash coupon used on a payment.
DROP PROCEDURE IF EXISTS pr_wct_m_checkout_ticket$$
CREATE PROCEDURE pr_wct_m_checkout_ticket(p_payno VARCHAR(40), p_memberno VARCHAR(30), p_hqflag VARCHAR(1), p_ticketno VARCHAR(30),
  p_amt DECIMAL(12,2), p_ch_branchno VARCHAR(20))
BEGIN
  UPDATE t_m_ticket SET ch_state = '1', ch_payno = COALESCE(p_payno, ''), dt_usedate = NOW()
   WHERE ch_ticketno = p_ticketno AND vch_memberno = p_memberno AND ch_state = '0' AND CURDATE() BETWEEN dt_begin AND dt_end;
  IF ROW_COUNT() = 0 THEN SELECT 'N', 'coupon not usable'; ELSE SELECT 'Y', 'coupon used'; END IF;
END$$

-- Points of a payment: spend (payamount, else the money paid) by the type's rule.
DROP FUNCTION IF EXISTS f_wct_clear_point_calc$$
CREATE FUNCTION f_wct_clear_point_calc(p_flag VARCHAR(2), p_tableno VARCHAR(20), p_billno VARCHAR(40), p_payno VARCHAR(40), p_memberno VARCHAR(30),
  p_typeno VARCHAR(10), p_area_flag VARCHAR(1), p_calc_type VARCHAR(1), p_num_amount VARCHAR(20), p_calc_time VARCHAR(20), p_calc VARCHAR(20),
  p_spec_calc VARCHAR(1), p_int_calc VARCHAR(1), p_payamount VARCHAR(20)) RETURNS DECIMAL(12,2)
BEGIN
  DECLARE v_spent DECIMAL(12,2) DEFAULT COALESCE(CAST(NULLIF(p_payamount, '') AS DECIMAL(12,2)),
    (SELECT num_money FROM v_pay_money WHERE ch_payno = p_payno), 0);
  RETURN f_point_of(v_spent, p_num_amount, p_calc, p_calc_time, p_int_calc);
END$$

-- Points of one dish type of a payment's bill.
DROP FUNCTION IF EXISTS f_wct_clear_point_calc_type$$
CREATE FUNCTION f_wct_clear_point_calc_type(p_payno VARCHAR(40), p_ch_type VARCHAR(10), p_num_amount VARCHAR(20), p_num_calc VARCHAR(20),
  p_spec_calc VARCHAR(1), p_calc_type VARCHAR(1), p_area_flag VARCHAR(1), p_int_calc VARCHAR(1)) RETURNS DECIMAL(12,2)
BEGIN
  DECLARE v_spent DECIMAL(12,2) DEFAULT COALESCE((SELECT SUM(IF(l.ch_presentflag = 'Y', 0, ROUND(l.num_num * (l.num_price + l.num_price_add) * l.int_discount / 100, 2) - l.num_fav_amt))
    FROM t_pay p JOIN t_orderdish l ON l.ch_billno = p.ch_billno JOIN t_dish d ON d.ch_dishno = l.ch_dishno
   WHERE p.ch_payno = p_payno AND d.ch_typeno = p_ch_type), 0);
  RETURN f_point_of(v_spent, p_num_amount, p_num_calc, '1', p_int_calc);
END$$

-- Gift base of a payment: the money paid, coupons and discounts left out.
DROP FUNCTION IF EXISTS f_ub_giftamount$$
CREATE FUNCTION f_ub_giftamount(p_billno VARCHAR(40), p_tableno VARCHAR(20), p_payno VARCHAR(40), p_type VARCHAR(2)) RETURNS DECIMAL(12,2)
BEGIN
  RETURN COALESCE((SELECT num_money FROM v_pay_money WHERE ch_payno = p_payno), 0);
END$$

-- Table state: 'A' unknown table, 'Y' open, 'N' free.
DROP PROCEDURE IF EXISTS pr_wct_m_get_table_state$$
CREATE PROCEDURE pr_wct_m_get_table_state(p_tableno VARCHAR(20))
BEGIN
  DECLARE v_state VARCHAR(1);
  SELECT ch_state INTO v_state FROM t_table WHERE ch_tableno = p_tableno;
  IF v_state IS NULL THEN SELECT 'A', 'table not found';
  ELSEIF v_state = '0' THEN SELECT 'N', 'table free';
  ELSE SELECT 'Y', 'table open'; END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_teafee_list$$
CREATE PROCEDURE pr_wct_m_get_teafee_list(p_tableno VARCHAR(20))
BEGIN
  SELECT d.ch_dishno, d.vch_dishname AS dishname, f.teefeetype, '' AS dish_spec, d.vch_unit AS dish_unit, d.vch_unit AS dish_unitname,
         d.ch_typeno AS dishtypeno, COALESCE(y.vch_typename, '') AS dishtypename, d.num_price
    FROM t_table t JOIN t_table_teafee f ON f.ch_areano = t.ch_areano JOIN t_dish d ON d.ch_dishno = f.ch_dishno
    LEFT JOIN t_dishtype y ON y.ch_typeno = d.ch_typeno WHERE t.ch_tableno = p_tableno ORDER BY d.ch_dishno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_waiter_confirm$$
CREATE PROCEDURE pr_wct_waiter_confirm(p_type VARCHAR(2), p_tableno VARCHAR(20), p_operid VARCHAR(20), p_memo VARCHAR(200))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_table WHERE ch_tableno = p_tableno) THEN SELECT 'N', '', 'table not found';
  ELSE
    INSERT INTO t_waiter_call (ch_type, ch_tableno, vch_operid, vch_memo) VALUES (COALESCE(p_type, ''), p_tableno, COALESCE(p_operid, ''), COALESCE(p_memo, ''));
    SELECT 'Y', '', 'recorded';
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_max_checkdate$$
CREATE PROCEDURE pr_wct_get_max_checkdate(p_tableno VARCHAR(20))
BEGIN
  SELECT MAX(dt_checkout) FROM t_order WHERE ch_tableno = p_tableno;
END$$
DELIMITER ;
