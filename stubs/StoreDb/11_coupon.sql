-- Stand-in for the store database's coupon procedures (part 008, MemberClientService): cash
-- coupons (t_m_ticket) and dish coupons (t_m_dishfav) issued, listed, shared and transferred.
SET NAMES utf8mb4;
CREATE OR REPLACE VIEW v_ticket AS
SELECT t.int_id, t.ch_ticketno AS ticketno, t.vch_memberno AS memberno, t.vch_tickettype, t.vch_ticketname,
       t.num_amt AS ticket_amt, t.num_limit AS num_amt, DATE_FORMAT(t.dt_begin, '%Y-%m-%d') AS dt_begin,
       DATE_FORMAT(t.dt_end, '%Y-%m-%d') AS dt_end, t.vch_begin_time AS begin_time, t.vch_end_time AS end_time,
       t.ch_state, t.vch_origin AS origin, t.num_buyprice, t.vch_branchno AS branchno, t.vch_mess AS ls_mess,
       t.ch_payno AS payno, CASE WHEN t.ch_state = '0' AND CURDATE() BETWEEN t.dt_begin AND t.dt_end THEN '1' ELSE '0' END AS canuse
  FROM t_m_ticket t;
CREATE OR REPLACE VIEW v_dishfav AS
SELECT f.int_id, f.vch_memberno AS memberno, f.ch_dishfavno, d.vch_dishfavname, d.ch_dishno AS dishno, d.vch_spec,
       d.fav_type, d.num_price, DATE_FORMAT(f.dt_begin, '%Y-%m-%d') AS dt_begin, DATE_FORMAT(f.dt_end, '%Y-%m-%d') AS dt_end,
       f.vch_begin_time AS begin_time, f.vch_end_time AS end_time, f.ch_state, f.num_buyprice, f.vch_branchno AS branchno,
       f.ch_payno AS payno, CASE WHEN f.ch_state = '0' AND CURDATE() BETWEEN f.dt_begin AND f.dt_end THEN '1' ELSE '0' END AS canuse
  FROM t_m_dishfav f JOIN t_m_dishfav_define d ON d.ch_dishfavno = f.ch_dishfavno;
DELIMITER $$

-- Issues num cash coupons of face value ticket_amt, usable from a spend of num_amt.
DROP PROCEDURE IF EXISTS pr_m_ticket_issue$$
CREATE PROCEDURE pr_m_ticket_issue(p_memberno VARCHAR(30), p_type VARCHAR(10), p_name VARCHAR(40), p_begin VARCHAR(10), p_end VARCHAR(10),
  p_num INT, p_amt DECIMAL(12,2), p_limit DECIMAL(12,2), p_mess VARCHAR(300), p_begin_time VARCHAR(5), p_end_time VARCHAR(5),
  p_origin VARCHAR(40), p_buyprice DECIMAL(12,2), p_branchno VARCHAR(20), p_old VARCHAR(30))
BEGIN
  DECLARE i INT DEFAULT 0;
  WHILE i < COALESCE(p_num, 0) DO
    INSERT INTO t_m_ticket (ch_ticketno, vch_memberno, vch_tickettype, vch_ticketname, num_amt, num_limit, dt_begin, dt_end,
        vch_begin_time, vch_end_time, vch_origin, num_buyprice, vch_branchno, vch_mess, vch_membernoold)
      VALUES (CONCAT('T', LPAD(f_next_no('ticket'), 9, '0')), p_memberno, COALESCE(NULLIF(p_type, ''), '1'), COALESCE(p_name, ''),
        COALESCE(p_amt, 0), COALESCE(p_limit, 0), COALESCE(NULLIF(p_begin, ''), CURDATE()), COALESCE(NULLIF(p_end, ''), '2099-12-31'),
        COALESCE(NULLIF(p_begin_time, ''), '00:00'), COALESCE(NULLIF(p_end_time, ''), '23:59'), COALESCE(p_origin, ''),
        COALESCE(p_buyprice, 0), COALESCE(p_branchno, ''), COALESCE(p_mess, ''), COALESCE(p_old, ''));
    SET i = i + 1;
  END WHILE;
END$$

-- Issues a recharge offer's coupons (t_m_deposit_present_ticket): int_num of each, from today for
-- int_days; rows with a dish coupon number give dish coupons, the others cash coupons.
DROP PROCEDURE IF EXISTS pr_m_offer_coupons$$
CREATE PROCEDURE pr_m_offer_coupons(p_memberno VARCHAR(30), p_depositno VARCHAR(20))
BEGIN
  DECLARE i INT DEFAULT 1;
  WHILE i <= (SELECT COALESCE(MAX(int_num), 0) FROM t_m_deposit_present_ticket WHERE ch_depositno = p_depositno) DO
    INSERT INTO t_m_ticket (ch_ticketno, vch_memberno, vch_ticketname, num_amt, num_limit, dt_begin, dt_end, vch_origin)
      SELECT CONCAT('T', LPAD(f_next_no('ticket'), 9, '0')), p_memberno, vch_ticketname, num_amt, num_limit, CURDATE(),
             DATE_ADD(CURDATE(), INTERVAL int_days DAY), CONCAT('offer ', p_depositno)
        FROM t_m_deposit_present_ticket WHERE ch_depositno = p_depositno AND ch_dishfavno = '' AND int_num >= i;
    INSERT INTO t_m_dishfav (vch_memberno, ch_dishfavno, dt_begin, dt_end, vch_mess)
      SELECT p_memberno, ch_dishfavno, CURDATE(), DATE_ADD(CURDATE(), INTERVAL int_days DAY), CONCAT('offer ', p_depositno)
        FROM t_m_deposit_present_ticket WHERE ch_depositno = p_depositno AND ch_dishfavno <> '' AND int_num >= i;
    SET i = i + 1;
  END WHILE;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_send_ticket$$
CREATE PROCEDURE pr_wct_m_send_ticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_vch_ticketname VARCHAR(40), p_begin VARCHAR(10),
  p_end VARCHAR(10), p_num INT, p_ticket_amt DECIMAL(12,2), p_num_amt DECIMAL(12,2), p_ls_mess VARCHAR(300), p_ch_time VARCHAR(1),
  p_send_time VARCHAR(30), p_begin_time VARCHAR(5), p_end_time VARCHAR(5), p_origin VARCHAR(40), p_num_buyprice DECIMAL(12,2),
  p_vch_branchno VARCHAR(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN SELECT 'N', 'member not found';
  ELSEIF COALESCE(p_num, 0) <= 0 THEN SELECT 'N', 'no coupon to send';
  ELSE
    CALL pr_m_ticket_issue(p_memberno, '1', p_vch_ticketname, p_begin, p_end, p_num, p_ticket_amt, p_num_amt, p_ls_mess,
                           p_begin_time, p_end_time, p_origin, p_num_buyprice, p_vch_branchno, '');
    SELECT 'Y', CONCAT(p_num, ' coupon(s) sent');
  END IF;
END$$

-- A shared coupon taken by another member: the sharer's coupon (vch_shareticket) is marked given
-- away, and the receiver gets the coupons described.
DROP PROCEDURE IF EXISTS pr_wct_m_send_ticket_share$$
CREATE PROCEDURE pr_wct_m_send_ticket_share(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_vch_ticketname VARCHAR(40), p_begin VARCHAR(10),
  p_end VARCHAR(10), p_num INT, p_ticket_amt DECIMAL(12,2), p_num_amt DECIMAL(12,2), p_ls_mess VARCHAR(300), p_ch_time VARCHAR(1),
  p_send_time VARCHAR(30), p_begin_time VARCHAR(5), p_end_time VARCHAR(5), p_origin VARCHAR(40), p_vch_tickettype VARCHAR(10),
  p_vch_membernoold VARCHAR(30), p_vch_shareticket VARCHAR(30))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN SELECT 'N', 'member not found';
  ELSEIF COALESCE(p_vch_shareticket, '') <> '' AND NOT EXISTS (SELECT 1 FROM t_m_ticket WHERE ch_ticketno = p_vch_shareticket
           AND vch_memberno = p_vch_membernoold AND ch_state = '0') THEN SELECT 'N', 'shared coupon already taken';
  ELSE
    UPDATE t_m_ticket SET ch_state = '2' WHERE ch_ticketno = p_vch_shareticket AND vch_memberno = p_vch_membernoold;
    CALL pr_m_ticket_issue(p_memberno, p_vch_tickettype, p_vch_ticketname, p_begin, p_end, p_num, p_ticket_amt, p_num_amt, p_ls_mess,
                           p_begin_time, p_end_time, p_origin, 0, '', p_vch_membernoold);
    SELECT 'Y', 'coupon received';
  END IF;
END$$

-- Gives an unused coupon (type '2' = dish coupon by int_id, else cash coupon by number) to another member.
DROP PROCEDURE IF EXISTS pr_wct_m_send_ticket_present$$
CREATE PROCEDURE pr_wct_m_send_ticket_present(p_memberno_old VARCHAR(30), p_memberno_new VARCHAR(30), p_as_hqflag VARCHAR(1),
  p_vch_tickettype VARCHAR(10), p_as_ticketno VARCHAR(30), p_int_id VARCHAR(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno_new) THEN SELECT 'N', 'receiving member not found';
  ELSE
    IF p_vch_tickettype = '2' THEN
      UPDATE t_m_dishfav SET vch_memberno = p_memberno_new WHERE int_id = CAST(p_int_id AS INT) AND vch_memberno = p_memberno_old AND ch_state = '0';
    ELSE
      UPDATE t_m_ticket SET vch_memberno = p_memberno_new, vch_membernoold = p_memberno_old
       WHERE (ch_ticketno = p_as_ticketno OR int_id = CAST(NULLIF(p_int_id, '') AS INT)) AND vch_memberno = p_memberno_old AND ch_state = '0';
    END IF;
    IF ROW_COUNT() = 0 THEN SELECT 'N', 'coupon not found or already used'; ELSE SELECT 'Y', 'coupon given'; END IF;
  END IF;
END$$

-- Coupons usable on a bill of adec_amt now.
DROP PROCEDURE IF EXISTS pr_wct_m_get_ticket$$
CREATE PROCEDURE pr_wct_m_get_ticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_adec_amt DECIMAL(12,2), p_vch_branchno VARCHAR(20))
BEGIN
  SELECT * FROM v_ticket WHERE memberno = p_memberno AND canuse = '1' AND num_amt <= COALESCE(p_adec_amt, 0)
     AND (branchno = '' OR branchno = COALESCE(p_vch_branchno, '')) ORDER BY ticket_amt DESC, dt_end;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_ticket_all$$
CREATE PROCEDURE pr_wct_m_get_ticket_all(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_pageIndex INT, p_pageSize INT, p_franchiseesNo VARCHAR(20))
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT * FROM v_ticket WHERE memberno = p_memberno AND canuse = '1' ORDER BY dt_end, int_id LIMIT v_skip, v_size;
END$$

-- Used or expired coupons.
DROP PROCEDURE IF EXISTS pr_wct_m_get_ticket_all_useorlimit$$
CREATE PROCEDURE pr_wct_m_get_ticket_all_useorlimit(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_pageIndex INT, p_pageSize INT)
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT * FROM v_ticket WHERE memberno = p_memberno AND canuse = '0' ORDER BY int_id DESC LIMIT v_skip, v_size;
END$$

-- Coupons a recharge offer hands out, before the recharge.
DROP PROCEDURE IF EXISTS pr_wct_m_get_ticket_all_preview$$
CREATE PROCEDURE pr_wct_m_get_ticket_all_preview(p_ch_depositno VARCHAR(20), p_ch_deposittype VARCHAR(1))
BEGIN
  SELECT int_flowid AS int_id, '' AS ticketno, ch_depositno, vch_ticketname, num_amt AS ticket_amt, num_limit AS num_amt,
         int_num, DATE_FORMAT(CURDATE(), '%Y-%m-%d') AS dt_begin, DATE_FORMAT(DATE_ADD(CURDATE(), INTERVAL int_days DAY), '%Y-%m-%d') AS dt_end
    FROM t_m_deposit_present_ticket WHERE ch_depositno = p_ch_depositno AND ch_deposittype = COALESCE(NULLIF(p_ch_deposittype, ''), ch_deposittype)
   ORDER BY int_flowid;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_ticketinfo$$
CREATE PROCEDURE pr_wct_m_get_ticketinfo(p_memberno VARCHAR(30), p_ticketno VARCHAR(30))
BEGIN
  SELECT * FROM v_ticket WHERE memberno = p_memberno AND ticketno = p_ticketno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_ticketinfo_preview$$
CREATE PROCEDURE pr_wct_m_get_ticketinfo_preview(p_ch_depositno VARCHAR(20), p_ch_deposittype VARCHAR(1), p_int_flowid INT)
BEGIN
  SELECT int_flowid AS int_id, '' AS ticketno, ch_depositno, vch_ticketname, num_amt AS ticket_amt, num_limit AS num_amt, int_num,
         DATE_FORMAT(CURDATE(), '%Y-%m-%d') AS dt_begin, DATE_FORMAT(DATE_ADD(CURDATE(), INTERVAL int_days DAY), '%Y-%m-%d') AS dt_end
    FROM t_m_deposit_present_ticket WHERE ch_depositno = p_ch_depositno AND int_flowid = p_int_flowid;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_dishfav_info$$
CREATE PROCEDURE pr_wct_get_dishfav_info(p_pageIndex INT, p_pageSize INT)
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT ch_dishfavno, vch_dishfavname, ch_dishno AS dishno, vch_spec, fav_type, num_price, int_days
    FROM t_m_dishfav_define ORDER BY ch_dishfavno LIMIT v_skip, v_size;
END$$

-- Issues num dish coupons and returns the member.
DROP PROCEDURE IF EXISTS pr_wct_m_send_disfav$$
CREATE PROCEDURE pr_wct_m_send_disfav(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_dishfavno VARCHAR(20), p_begin VARCHAR(10),
  p_end VARCHAR(10), p_num INT, p_ls_mess VARCHAR(300), p_ch_time VARCHAR(1), p_send_time DATETIME, p_begin_time VARCHAR(5),
  p_end_time VARCHAR(5), p_num_buyprice DECIMAL(12,2), p_vch_branchno VARCHAR(20))
BEGIN
  DECLARE i INT DEFAULT 0;
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'member not found';
  END IF;
  IF NOT EXISTS (SELECT 1 FROM t_m_dishfav_define WHERE ch_dishfavno = p_dishfavno) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'dish coupon not defined';
  END IF;
  WHILE i < COALESCE(p_num, 0) DO
    INSERT INTO t_m_dishfav (vch_memberno, ch_dishfavno, dt_begin, dt_end, vch_begin_time, vch_end_time, num_buyprice, vch_branchno, vch_mess)
      SELECT p_memberno, p_dishfavno, COALESCE(NULLIF(p_begin, ''), CURDATE()),
             COALESCE(NULLIF(p_end, ''), DATE_ADD(CURDATE(), INTERVAL int_days DAY)), COALESCE(NULLIF(p_begin_time, ''), '00:00'),
             COALESCE(NULLIF(p_end_time, ''), '23:59'), COALESCE(p_num_buyprice, 0), COALESCE(p_vch_branchno, ''), COALESCE(p_ls_mess, '')
        FROM t_m_dishfav_define WHERE ch_dishfavno = p_dishfavno;
    SET i = i + 1;
  END WHILE;
  SELECT * FROM v_memberinfo WHERE memberNo = p_memberno;
END$$

-- Usable dish coupons for the dishes listed (dish numbers joined by ',' or '|'; '' = all).
DROP PROCEDURE IF EXISTS pr_wct_m_get_dishfav_ticket$$
CREATE PROCEDURE pr_wct_m_get_dishfav_ticket(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_dishnos VARCHAR(2000), p_pageIndex INT,
  p_pageSize INT, p_vch_branchno VARCHAR(20))
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT * FROM v_dishfav WHERE memberno = p_memberno AND canuse = '1'
     AND (COALESCE(p_dishnos, '') = '' OR FIND_IN_SET(dishno, REPLACE(REPLACE(p_dishnos, '|', ','), ' ', '')) > 0)
     AND (branchno = '' OR branchno = COALESCE(p_vch_branchno, ''))
   ORDER BY dt_end, int_id LIMIT v_skip, v_size;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_dishfavinfo$$
CREATE PROCEDURE pr_wct_m_get_dishfavinfo(p_memberno VARCHAR(30), p_ticketno VARCHAR(30), p_int_id INT)
BEGIN
  SELECT * FROM v_dishfav WHERE memberno = p_memberno AND (int_id = p_int_id OR ch_dishfavno = p_ticketno) ORDER BY int_id = p_int_id DESC LIMIT 1;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_dishfavinfo_preview$$
CREATE PROCEDURE pr_wct_m_get_dishfavinfo_preview(p_ch_depositno VARCHAR(20), p_ch_deposittype VARCHAR(1), p_int_flowid INT)
BEGIN
  SELECT p.int_flowid AS int_id, d.ch_dishfavno, d.vch_dishfavname, d.ch_dishno AS dishno, d.vch_spec, d.fav_type, d.num_price, p.int_num,
         DATE_FORMAT(CURDATE(), '%Y-%m-%d') AS dt_begin, DATE_FORMAT(DATE_ADD(CURDATE(), INTERVAL p.int_days DAY), '%Y-%m-%d') AS dt_end
    FROM t_m_deposit_present_ticket p JOIN t_m_dishfav_define d ON d.ch_dishfavno = p.ch_dishfavno
   WHERE p.ch_depositno = p_ch_depositno AND p.int_flowid = p_int_flowid;
END$$
DELIMITER ;
