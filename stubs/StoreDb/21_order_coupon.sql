-- Stand-in for the store database's checkout coupon procedures (part 008, OrderClientService and
-- WMOrderClientService): dish coupons on a bill, and coupons given for a sale.
SET NAMES utf8mb4;
DELIMITER $$

-- First of the member's usable dish coupons that fits a dish of the bill.
DROP PROCEDURE IF EXISTS pr_wct_m_check_disticket$$
CREATE PROCEDURE pr_wct_m_check_disticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_vch_branchno VARCHAR(20), p_billno VARCHAR(40),
  p_tableno VARCHAR(20))
BEGIN
  SELECT v.memberno, COALESCE((SELECT ch_payno FROM t_pay WHERE ch_billno = p_billno ORDER BY dt_operdate DESC LIMIT 1), '') AS payno,
         v.ch_dishfavno AS dishfavno, COALESCE(p_vch_branchno, '') AS branchno, v.int_id
    FROM v_dishfav v WHERE v.memberno = p_memberno AND v.canuse = '1'
     AND EXISTS (SELECT 1 FROM t_orderdish l WHERE l.ch_billno = p_billno AND l.ch_dishno = v.dishno AND l.int_dishfav_id = 0)
   ORDER BY v.dt_end, v.int_id LIMIT 1;
END$$

-- The member's usable dish coupon numbers, joined by ','.
DROP PROCEDURE IF EXISTS pr_wct_m_get_dishfav_disticket$$
CREATE PROCEDURE pr_wct_m_get_dishfav_disticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_vch_branchno VARCHAR(20))
BEGIN
  SELECT COALESCE(GROUP_CONCAT(DISTINCT ch_dishfavno ORDER BY ch_dishfavno SEPARATOR ','), '') FROM v_dishfav
   WHERE memberno = p_memberno AND canuse = '1' AND (branchno = '' OR branchno = COALESCE(p_vch_branchno, ''));
END$$

-- Writes off a dish coupon on a payment.
DROP PROCEDURE IF EXISTS pr_wct_hx_dishdisfav$$
CREATE PROCEDURE pr_wct_hx_dishdisfav(p_memberno VARCHAR(30), p_hqflag VARCHAR(1), p_payno VARCHAR(40), p_ch_dishfavno VARCHAR(20),
  p_int_id INT, p_branchno VARCHAR(20))
BEGIN
  UPDATE t_m_dishfav SET ch_state = '1', ch_payno = COALESCE(p_payno, '')
   WHERE int_id = p_int_id AND vch_memberno = p_memberno AND ch_dishfavno = p_ch_dishfavno AND ch_state = '0'
     AND CURDATE() BETWEEN dt_begin AND dt_end;
  IF ROW_COUNT() = 0 THEN SELECT 'N', 'dish coupon not usable'; ELSE SELECT 'Y', 'dish coupon used'; END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_checkout_dishfav_ticket_check$$
CREATE PROCEDURE pr_wct_m_checkout_dishfav_ticket_check(p_memberno VARCHAR(30), p_hqflag VARCHAR(1), p_ch_dishfavno VARCHAR(20),
  p_dishno VARCHAR(20), p_vch_spec VARCHAR(20), p_al_dishfavid VARCHAR(20), p_vch_branchno VARCHAR(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM v_dishfav WHERE int_id = CAST(p_al_dishfavid AS INT) AND memberno = p_memberno AND ch_dishfavno = p_ch_dishfavno
                  AND canuse = '1') THEN SELECT 'N', CONCAT('dish coupon ', COALESCE(p_ch_dishfavno, ''), ' not usable;');
  ELSEIF NOT EXISTS (SELECT 1 FROM t_m_dishfav_define WHERE ch_dishfavno = p_ch_dishfavno AND ch_dishno = p_dishno) THEN
    SELECT 'N', CONCAT('dish coupon ', p_ch_dishfavno, ' is not for dish ', COALESCE(p_dishno, ''), ';');
  ELSE SELECT 'Y', 'ok'; END IF;
END$$

-- A dish coupon put on a bill line: fav_type '1' makes the line free, else ticket_amt comes off.
DROP PROCEDURE IF EXISTS pr_wct_orderdish_dishfav$$
CREATE PROCEDURE pr_wct_orderdish_dishfav(p_memberno VARCHAR(30), p_hqflag VARCHAR(1), p_billno VARCHAR(40), p_tableno VARCHAR(20), p_int_id INT,
  p_fav_type VARCHAR(1), p_ticket_amt DECIMAL(12,2), p_ch_dishfavno VARCHAR(20), p_int_id_fav INT, p_num_buyprice DECIMAL(12,2),
  p_membername VARCHAR(40), p_vch_typeno VARCHAR(10), p_vch_typename VARCHAR(40), p_vch_tel VARCHAR(20), p_branchno VARCHAR(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM v_dishfav WHERE int_id = p_int_id_fav AND memberno = p_memberno AND canuse = '1') THEN
    SELECT 'N', 'dish coupon not usable;';
  ELSEIF NOT EXISTS (SELECT 1 FROM t_orderdish WHERE ch_billno = p_billno AND int_id = p_int_id AND int_dishfav_id = 0) THEN
    SELECT 'N', 'bill line not found or has a coupon;';
  ELSE
    UPDATE t_orderdish SET ch_dishfavno = p_ch_dishfavno, int_dishfav_id = p_int_id_fav,
           num_fav_amt = IF(p_fav_type = '1', ROUND(num_price * int_discount / 100, 2), LEAST(COALESCE(p_ticket_amt, 0), ROUND(num_num * num_price * int_discount / 100, 2)))
     WHERE ch_billno = p_billno AND int_id = p_int_id;
    UPDATE t_m_dishfav SET ch_billno = p_billno, int_orderdish_id = p_int_id WHERE int_id = p_int_id_fav;
    SELECT 'Y', 'ok';
  END IF;
END$$

-- Dish coupon used at checkout.
DROP PROCEDURE IF EXISTS pr_wct_m_checkout_dishfav_ticket$$
CREATE PROCEDURE pr_wct_m_checkout_dishfav_ticket(p_payno VARCHAR(40), p_memberno VARCHAR(30), p_hqflag VARCHAR(1), p_ch_dishfavno VARCHAR(20),
  p_ch_branchno VARCHAR(20), p_al_flowid VARCHAR(20), p_al_dishfavid VARCHAR(20))
BEGIN
  UPDATE t_m_dishfav SET ch_state = '1', ch_payno = COALESCE(p_payno, '')
   WHERE int_id = CAST(p_al_dishfavid AS INT) AND vch_memberno = p_memberno AND ch_state = '0';
  IF ROW_COUNT() = 0 THEN SELECT 'N', 'dish coupon not usable;'; ELSE SELECT 'Y', 'ok'; END IF;
END$$

-- Gives the coupons of a sale rule to a member, once per rule and payment; returns how many.
DROP PROCEDURE IF EXISTS pr_m_sale_ticket_give$$
CREATE PROCEDURE pr_m_sale_ticket_give(p_depositno VARCHAR(20), p_memberno VARCHAR(30), p_payno VARCHAR(40), p_branchno VARCHAR(20), OUT p_given INT)
BEGIN
  SET p_given = 0;
  IF NOT EXISTS (SELECT 1 FROM t_sale_ticket_log WHERE ch_depositno = p_depositno AND ch_payno = p_payno) THEN
    SELECT int_num INTO p_given FROM t_sale_ticket_rule WHERE ch_depositno = p_depositno;
    INSERT INTO t_sale_ticket_log VALUES (p_depositno, p_payno, p_memberno, p_given, NOW());
    CALL pr_m_ticket_issue(p_memberno, '1', (SELECT vch_ticketname FROM t_sale_ticket_rule WHERE ch_depositno = p_depositno), '',
      (SELECT DATE_FORMAT(DATE_ADD(CURDATE(), INTERVAL int_days DAY), '%Y-%m-%d') FROM t_sale_ticket_rule WHERE ch_depositno = p_depositno),
      p_given, (SELECT num_ticket_amt FROM t_sale_ticket_rule WHERE ch_depositno = p_depositno),
      (SELECT num_limit FROM t_sale_ticket_rule WHERE ch_depositno = p_depositno), 'given for a sale', '', '', 'sale', 0, COALESCE(p_branchno, ''), '');
  END IF;
END$$

-- Coupons for a sale of idec_gift: every open (not first-consumption) rule reached by the amount.
DROP PROCEDURE IF EXISTS pr_wct_m_sale_send_ticket$$
CREATE PROCEDURE pr_wct_m_sale_send_ticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_billno VARCHAR(40), p_tableno VARCHAR(20),
  p_payno VARCHAR(40), p_branchno VARCHAR(20), p_query_type VARCHAR(2), OUT p_out_mess VARCHAR(200), p_idec_gift DECIMAL(12,2))
BEGIN
  DECLARE v_done INT DEFAULT 0;
  DECLARE v_no VARCHAR(20);
  DECLARE v_n, v_total INT DEFAULT 0;
  DECLARE c CURSOR FOR SELECT ch_depositno FROM t_sale_ticket_rule WHERE ch_first = '0' AND ch_usetype = '1'
    AND NOW() BETWEEN dt_begin AND dt_end AND num_min_amount <= COALESCE(p_idec_gift, 0);
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN SELECT 'N', 'member not found';
  ELSE
    OPEN c;
    l: LOOP
      FETCH c INTO v_no;
      IF v_done THEN LEAVE l; END IF;
      CALL pr_m_sale_ticket_give(v_no, p_memberno, p_payno, p_branchno, v_n);
      SET v_total = v_total + v_n;
    END LOOP;
    CLOSE c;
    SET p_out_mess = CONCAT(v_total, ' coupon(s) given');
    SELECT 'Y', p_out_mess;
  END IF;
END$$

-- 'Y' when the member has no finished bill before this one and a first-consumption rule is open.
DROP PROCEDURE IF EXISTS pr_wct_m_first_sale_send_ticket_check$$
CREATE PROCEDURE pr_wct_m_first_sale_send_ticket_check(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_billno VARCHAR(40))
BEGIN
  IF EXISTS (SELECT 1 FROM t_pay p WHERE p.vch_memberno = p_memberno AND p.ch_state = '1' AND p.ch_billno <> COALESCE(p_billno, '')) THEN
    SELECT 'N', 'not the first consumption';
  ELSEIF NOT EXISTS (SELECT 1 FROM t_sale_ticket_rule WHERE ch_first = '1' AND NOW() BETWEEN dt_begin AND dt_end) THEN
    SELECT 'N', 'no first-consumption offer';
  ELSE SELECT 'Y', 'ok'; END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_first_sale_send_ticket$$
CREATE PROCEDURE pr_wct_m_first_sale_send_ticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_billno VARCHAR(40), p_tableno VARCHAR(20),
  p_payno VARCHAR(40), p_branchno VARCHAR(20), p_query_type VARCHAR(2), OUT p_out_mess VARCHAR(200))
BEGIN
  DECLARE v_no VARCHAR(20);
  DECLARE v_n INT DEFAULT 0;
  SELECT ch_depositno INTO v_no FROM t_sale_ticket_rule WHERE ch_first = '1' AND NOW() BETWEEN dt_begin AND dt_end ORDER BY ch_depositno LIMIT 1;
  IF v_no IS NULL THEN SELECT 'N', 'no first-consumption offer';
  ELSEIF EXISTS (SELECT 1 FROM t_sale_ticket_log WHERE ch_depositno = v_no AND vch_memberno = p_memberno) THEN
    SELECT 'N', 'first-consumption coupons already given';
  ELSE
    CALL pr_m_sale_ticket_give(v_no, p_memberno, p_payno, p_branchno, v_n);
    SET p_out_mess = CONCAT(v_n, ' coupon(s) given');
    SELECT 'Y', p_out_mess;
  END IF;
END$$

-- The open dish-type rule (sale coupons by dish-type amount), as a scalar.
DROP PROCEDURE IF EXISTS pr_wct_m_sale_ticket_getdepositno$$
CREATE PROCEDURE pr_wct_m_sale_ticket_getdepositno(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_branchno VARCHAR(20),
  p_query_type VARCHAR(2), OUT p_depositno VARCHAR(20))
BEGIN
  SELECT ch_depositno INTO p_depositno FROM t_sale_ticket_rule WHERE ch_usetype = '2' AND ch_first = '0'
   AND NOW() BETWEEN dt_begin AND dt_end ORDER BY ch_depositno LIMIT 1;
  SELECT COALESCE(p_depositno, '');
END$$

DROP FUNCTION IF EXISTS f_get_saleticket_usetype$$
CREATE FUNCTION f_get_saleticket_usetype(p_depositno VARCHAR(20)) RETURNS VARCHAR(1)
BEGIN
  RETURN COALESCE((SELECT ch_usetype FROM t_sale_ticket_rule WHERE ch_depositno = p_depositno), '');
END$$

-- Amounts of the bill per dish type, for a dish-type rule.
DROP PROCEDURE IF EXISTS pr_wct_m_sale_ticket_dishtype_amt$$
CREATE PROCEDURE pr_wct_m_sale_ticket_dishtype_amt(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_branchno VARCHAR(20), p_depositno VARCHAR(20),
  p_as_tableno VARCHAR(20), p_payno VARCHAR(40), p_as_billno VARCHAR(40), p_ticket_usetype VARCHAR(1))
BEGIN
  SELECT p_as_billno AS billno, COALESCE(p_branchno, '') AS branchno, p_depositno AS depositno, d.ch_typeno AS dishtypeno,
         COALESCE(p_memberno, '') AS memberno, COALESCE(p_payno, '') AS payno, COALESCE(p_as_tableno, '') AS tableno,
         COALESCE(p_ticket_usetype, '') AS ticket_usetype,
         SUM(IF(l.ch_presentflag = 'Y', 0, ROUND(l.num_num * (l.num_price + l.num_price_add) * l.int_discount / 100, 2) - l.num_fav_amt)) AS num_amout
    FROM t_orderdish l JOIN t_dish d ON d.ch_dishno = l.ch_dishno WHERE l.ch_billno = p_as_billno
   GROUP BY d.ch_typeno ORDER BY d.ch_typeno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_ticket_sale_ticket_task_detail$$
CREATE PROCEDURE pr_wct_ticket_sale_ticket_task_detail(p_ch_depositno VARCHAR(20), p_as_hqflag VARCHAR(1), p_branchno VARCHAR(20), p_payno VARCHAR(40),
  p_oper_type VARCHAR(2), p_ch_typeno VARCHAR(10), p_num_amount DECIMAL(12,2), p_ticket_usetype VARCHAR(1))
BEGIN
  INSERT INTO t_sale_ticket_task_detail (ch_depositno, ch_payno, ch_branchno, ch_typeno, num_amount, ch_usetype)
    VALUES (p_ch_depositno, p_payno, COALESCE(p_branchno, ''), COALESCE(p_ch_typeno, ''), COALESCE(p_num_amount, 0), COALESCE(p_ticket_usetype, ''));
END$$

DROP PROCEDURE IF EXISTS pr_wct_ticket_sale_ticket_task$$
CREATE PROCEDURE pr_wct_ticket_sale_ticket_task(p_ch_depositno VARCHAR(20), p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_branchno VARCHAR(20),
  p_billno VARCHAR(40), p_payno VARCHAR(40), p_oper_type VARCHAR(2))
BEGIN
  INSERT IGNORE INTO t_sale_ticket_task (ch_depositno, ch_payno, vch_memberno, ch_billno, ch_branchno)
    VALUES (p_ch_depositno, p_payno, p_memberno, COALESCE(p_billno, ''), COALESCE(p_branchno, ''));
END$$

-- Works off the waiting tasks: coupons where the rule's dish type reached its amount.
DROP PROCEDURE IF EXISTS pr_wct_m_sale_send_ticket_prod$$
CREATE PROCEDURE pr_wct_m_sale_send_ticket_prod(p_query_type VARCHAR(2), OUT p_out_mess VARCHAR(200))
BEGIN
  DECLARE v_done INT DEFAULT 0;
  DECLARE v_no, v_pay, v_member, v_branch VARCHAR(40);
  DECLARE v_n, v_total INT DEFAULT 0;
  DECLARE c CURSOR FOR SELECT t.ch_depositno, t.ch_payno, t.vch_memberno, t.ch_branchno FROM t_sale_ticket_task t
    JOIN t_sale_ticket_rule r ON r.ch_depositno = t.ch_depositno WHERE t.ch_state = '0'
     AND (SELECT COALESCE(SUM(num_amount), 0) FROM t_sale_ticket_task_detail d WHERE d.ch_depositno = t.ch_depositno
          AND d.ch_payno = t.ch_payno AND (r.ch_typeno = '' OR d.ch_typeno = r.ch_typeno)) >= r.num_min_amount;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  OPEN c;
  l: LOOP
    FETCH c INTO v_no, v_pay, v_member, v_branch;
    IF v_done THEN LEAVE l; END IF;
    CALL pr_m_sale_ticket_give(v_no, v_member, v_pay, v_branch, v_n);
    SET v_total = v_total + v_n;
  END LOOP;
  CLOSE c;
  UPDATE t_sale_ticket_task SET ch_state = '1' WHERE ch_state = '0';
  SET p_out_mess = CONCAT(v_total, ' coupon(s) given');
  SELECT 'Y', p_out_mess;
END$$
DELIMITER ;
