-- Stand-in for the store database's member procedures and functions (part 008,
-- MemberClientService and the config jobs of OrderClientService), on the tables of 00_schema.sql.
-- Parameters are named p_<name>: the SqlServerDialect stand-in binds the services' @<name> to them.
-- Code/message rows: 'N' = refused, 'Y' = done.
SET NAMES utf8mb4;
DELIMITER $$

DROP FUNCTION IF EXISTS f_next_no$$
CREATE FUNCTION f_next_no(p_name VARCHAR(20)) RETURNS INT
BEGIN
  UPDATE t_seq SET int_val = LAST_INSERT_ID(int_val + 1) WHERE vch_name = p_name;
  RETURN LAST_INSERT_ID();
END$$

-- Parameter value for a branch/booth, else the general one ('' when unset).
DROP FUNCTION IF EXISTS f_wx_get_parameter_soh$$
CREATE FUNCTION f_wx_get_parameter_soh(p_parm VARCHAR(50), p_branchno VARCHAR(20)) RETURNS VARCHAR(200)
BEGIN
  RETURN COALESCE((SELECT vch_value FROM t_wx_parameter WHERE vch_parameter = p_parm
    AND vch_branchno IN (COALESCE(p_branchno, ''), '') ORDER BY vch_branchno = '' LIMIT 1), '');
END$$

DROP PROCEDURE IF EXISTS pr_wx_set_parameter$$
CREATE PROCEDURE pr_wx_set_parameter(p_parm VARCHAR(50), p_value VARCHAR(200), p_explain VARCHAR(200))
BEGIN
  INSERT INTO t_wx_parameter (vch_parameter, vch_branchno, vch_value, vch_explain)
    VALUES (p_parm, '', COALESCE(p_value, ''), COALESCE(p_explain, ''))
    ON DUPLICATE KEY UPDATE vch_value = VALUES(vch_value),
      vch_explain = IF(VALUES(vch_explain) = '', vch_explain, VALUES(vch_explain));
  SELECT vch_parameter, vch_value, vch_explain FROM t_wx_parameter WHERE vch_parameter = p_parm AND vch_branchno = '';
END$$

DROP PROCEDURE IF EXISTS pr_wct_getconfig$$
CREATE PROCEDURE pr_wct_getconfig(p_boothid VARCHAR(20))
BEGIN
  SELECT paymode, fastmode, shopmode, qucantip, CAST(isempcheck AS CHAR) AS isempcheck FROM t_wct_config
   WHERE vch_boothid IN (COALESCE(p_boothid, ''), '') ORDER BY vch_boothid = '' LIMIT 1;
END$$

DROP PROCEDURE IF EXISTS pr_wct_saveconfig$$
CREATE PROCEDURE pr_wct_saveconfig(p_paymode VARCHAR(10), p_fastmode VARCHAR(10), p_shopmode VARCHAR(10),
  p_qucantip VARCHAR(200), p_isempcheck INT)
BEGIN
  INSERT INTO t_wct_config (vch_boothid, paymode, fastmode, shopmode, qucantip, isempcheck)
    VALUES ('', COALESCE(p_paymode, ''), COALESCE(p_fastmode, ''), COALESCE(p_shopmode, ''), COALESCE(p_qucantip, ''), COALESCE(p_isempcheck, 0))
    ON DUPLICATE KEY UPDATE paymode = VALUES(paymode), fastmode = VALUES(fastmode), shopmode = VALUES(shopmode),
      qucantip = VALUES(qucantip), isempcheck = VALUES(isempcheck);
END$$

DROP PROCEDURE IF EXISTS pr_wct_companyinfo_get$$
CREATE PROCEDURE pr_wct_companyinfo_get()
BEGIN
  SELECT ch_companyno, vch_company, vch_address, vch_tel, vch_contact,
         f_wx_get_parameter_soh('sisspay_wct3_id_hq', '') AS EvmetorPayMerchantCode,
         f_wx_get_parameter_soh('wct3_sub_mch_id_hq', '') AS sub_mch_id
    FROM t_company ORDER BY ch_companyno LIMIT 1;
END$$

DELIMITER ;
-- The member row as the services read it (MemberInfo).
CREATE OR REPLACE VIEW v_memberinfo AS
SELECT m.vch_memberno AS memberNo, m.vch_cardno AS memberCard, m.vch_name AS vip_name, m.vch_tel AS mobile,
       m.ch_typeno AS typeno, t.vch_typename AS typename, m.money, m.vch_realamount,
       m.num_balance AS amount, m.num_realbalance AS realamount, m.num_point AS point,
       m.vch_openid, m.wx_sub_openid, m.isgzmember, m.IsTempMember, m.dt_birthday, m.vch_sex, m.vch_address,
       CASE WHEN m.dt_birthday <> '' AND RIGHT(m.dt_birthday, 5) = DATE_FORMAT(NOW(), '%m-%d') THEN '1' ELSE '0' END AS bth_flag,
       t.ch_area_flag, t.ch_attribute, t.ch_calc_type, t.ch_favourable, t.ch_int_calc, t.ch_projectno,
       t.ch_spec_calc, CAST(t.int_calc AS CHAR) AS int_calc, CAST(t.int_calc_time AS CHAR) AS int_calc_time,
       CAST(t.num_amount AS CHAR) AS num_amount, t.ch_pricekind AS mprice_type, t.ch_wmpricekind AS mwmprice_type,
       CAST(t.int_discount AS DECIMAL(6,2)) AS vip_discount, m.plus_id,
       CASE WHEN m.plus_id <> '' AND m.dt_plus_end > NOW() THEN '1' ELSE '0' END AS plus_state,
       COALESCE(p.plus_fav_type, '') AS plus_fav_type, COALESCE(p.plus_projectno, '') AS plus_projectno,
       '' AS plus_fav_type2, '' AS plus_projectno2, '' AS plus_projectno3, m.ch_typeno AS pointRule,
       m.ch_branchno AS branchno
  FROM t_m_member m LEFT JOIN t_m_type t ON t.ch_typeno = m.ch_typeno
  LEFT JOIN t_m_plus_type p ON p.plus_id = m.plus_id;
DELIMITER $$

-- Finds a member by number, WeChat id (either column), or phone; the number wins.
DROP FUNCTION IF EXISTS f_find_member$$
CREATE FUNCTION f_find_member(p_openid VARCHAR(64), p_mobile VARCHAR(20), p_memberno VARCHAR(30), p_sxid VARCHAR(64)) RETURNS VARCHAR(30)
BEGIN
  RETURN (SELECT vch_memberno FROM t_m_member
   WHERE (COALESCE(p_memberno, '') <> '' AND vch_memberno = p_memberno)
      OR (COALESCE(p_openid, '') <> '' AND p_openid IN (vch_openid, wx_sub_openid))
      OR (COALESCE(p_sxid, '') <> '' AND p_sxid IN (vch_openid, wx_sub_openid))
      OR (COALESCE(p_mobile, '') <> '' AND vch_tel = p_mobile)
   ORDER BY vch_memberno = COALESCE(p_memberno, '') DESC,
            vch_openid = COALESCE(p_openid, '') DESC, vch_tel = COALESCE(p_mobile, '') DESC, dt_operdate
   LIMIT 1);
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_memberinfo$$
CREATE PROCEDURE pr_wct_get_memberinfo(p_openid VARCHAR(64), p_mobile VARCHAR(20), p_memberno VARCHAR(30), p_sxid VARCHAR(64))
BEGIN
  SELECT * FROM v_memberinfo WHERE memberNo = f_find_member(p_openid, p_mobile, p_memberno, p_sxid);
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_memberinfo_change$$
CREATE PROCEDURE pr_wct_get_memberinfo_change(p_openid VARCHAR(64), p_mobile VARCHAR(20), p_memberno VARCHAR(30),
  p_sxid VARCHAR(64), p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT vch_memberno AS memberno, money, vch_realamount, num_balance AS amount, num_realbalance AS realamount
    FROM t_m_member WHERE vch_memberno = f_find_member(p_openid, p_mobile, p_memberno, p_sxid);
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_memberinfo_forbind$$
CREATE PROCEDURE pr_wct_get_memberinfo_forbind(p_mobile VARCHAR(20), p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT * FROM v_memberinfo WHERE mobile = p_mobile ORDER BY memberNo;
END$$

-- Registration, step 1: keep the request under its flow number.
DROP PROCEDURE IF EXISTS pr_wxsf_member_bind_write_mid_wct$$
CREATE PROCEDURE pr_wxsf_member_bind_write_mid_wct(p_flow_no VARCHAR(40), p_shopid VARCHAR(20), p_card_id VARCHAR(30),
  p_openid VARCHAR(64), p_vip_name VARCHAR(40), p_birthday VARCHAR(10), p_vip_sex VARCHAR(4), p_mobile VARCHAR(20),
  p_oper_type VARCHAR(2), p_ch_ver INT, p_branch_no VARCHAR(20), p_card_type VARCHAR(10), p_vip_pass VARCHAR(64))
BEGIN
  REPLACE INTO t_m_bind_mid (flow_no, shopid, card_id, openid, vip_name, birthday, vip_sex, mobile, oper_type, branch_no, card_type)
    VALUES (p_flow_no, COALESCE(p_shopid, ''), COALESCE(p_card_id, ''), COALESCE(p_openid, ''), COALESCE(p_vip_name, ''),
      COALESCE(p_birthday, ''), COALESCE(p_vip_sex, ''), COALESCE(p_mobile, ''), COALESCE(p_oper_type, ''),
      COALESCE(p_branch_no, ''), COALESCE(p_card_type, ''));
END$$

-- Registration, step 2: binds the WeChat id to the member with that phone (or the old member
-- number given), or opens a new member with the opening balance given (encrypted).
DROP PROCEDURE IF EXISTS pr_wxsf_member_bind_proc_mid_wct$$
CREATE PROCEDURE pr_wxsf_member_bind_proc_mid_wct(p_flow_no VARCHAR(40), p_card_id VARCHAR(30), p_oper_type VARCHAR(2),
  p_card_amount VARCHAR(128), p_vch_markid VARCHAR(20), p_oldmemberno VARCHAR(30), p_wx_sub_openid VARCHAR(64),
  p_franchiseesNo VARCHAR(20))
BEGIN
  DECLARE v_no VARCHAR(30);
  DECLARE v_openid, v_mobile VARCHAR(64);
  IF NOT EXISTS (SELECT 1 FROM t_m_bind_mid WHERE flow_no = p_flow_no AND is_proc = '0') THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'registration request not found or already done';
  END IF;
  SELECT openid, mobile INTO v_openid, v_mobile FROM t_m_bind_mid WHERE flow_no = p_flow_no;
  IF v_openid = '' AND v_mobile = '' THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'phone and WeChat id are both empty';
  END IF;
  SET v_no = COALESCE(NULLIF(p_oldmemberno, ''), (SELECT vch_memberno FROM t_m_member WHERE v_mobile <> '' AND vch_tel = v_mobile ORDER BY dt_operdate LIMIT 1));
  IF v_no IS NOT NULL AND NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = v_no) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'old member not found';
  END IF;
  IF v_no IS NULL THEN
    SET v_no = CONCAT('W', LPAD(f_next_no('member'), 8, '0'));
    INSERT INTO t_m_member (vch_memberno, vch_cardno, vch_tel, vch_name, dt_birthday, vch_sex, ch_typeno, money, vch_realamount,
        ch_branchno, isgzmember, vch_markid)
      SELECT v_no, v_no, mobile, vip_name, birthday, vip_sex,
             COALESCE(NULLIF(f_wx_get_parameter_soh('wct_default_type', ''), ''), 'WX'),
             COALESCE(p_card_amount, ''), COALESCE(p_card_amount, ''), branch_no, IF(oper_type = '9', '1', '0'),
             COALESCE(p_vch_markid, '')
        FROM t_m_bind_mid WHERE flow_no = p_flow_no;
  END IF;
  IF v_openid <> '' THEN
    UPDATE t_m_member SET vch_openid = '' WHERE vch_openid = v_openid AND vch_memberno <> v_no;
  END IF;
  UPDATE t_m_member SET vch_openid = IF(v_openid = '', vch_openid, v_openid),
         wx_sub_openid = COALESCE(NULLIF(p_wx_sub_openid, ''), wx_sub_openid),
         vch_tel = IF(vch_tel = '', v_mobile, vch_tel)
   WHERE vch_memberno = v_no;
  UPDATE t_m_bind_mid SET is_proc = '1', vch_memberno = v_no WHERE flow_no = p_flow_no;
END$$

-- Moves the WeChat binding to memberno_new (from memberno_old when they differ) and updates the
-- phone / birthday given; oper type '8' turns the member into a follower of the account.
DROP PROCEDURE IF EXISTS pr_wxsf_member_changebind_wct$$
CREATE PROCEDURE pr_wxsf_member_changebind_wct(p_openid VARCHAR(64), p_memberno_new VARCHAR(30), p_memberno_old VARCHAR(30),
  p_oper_type VARCHAR(2), p_shopid VARCHAR(20), p_mobile VARCHAR(20), p_var_birth VARCHAR(10), p_wx_sub_openid VARCHAR(64))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno_new) THEN
    SELECT 'N', CONCAT('member ', COALESCE(p_memberno_new, ''), ' not found');
  ELSE
    IF COALESCE(p_openid, '') <> '' THEN
      UPDATE t_m_member SET vch_openid = '' WHERE vch_openid = p_openid AND vch_memberno <> p_memberno_new;
    END IF;
    UPDATE t_m_member SET vch_openid = COALESCE(NULLIF(p_openid, ''), vch_openid),
           wx_sub_openid = COALESCE(NULLIF(p_wx_sub_openid, ''), wx_sub_openid),
           vch_tel = COALESCE(NULLIF(p_mobile, ''), vch_tel),
           dt_birthday = COALESCE(NULLIF(p_var_birth, ''), dt_birthday),
           isgzmember = IF(p_oper_type = '8', '0', isgzmember)
     WHERE vch_memberno = p_memberno_new;
    SELECT 'Y', 'bound';
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_member_infoperfect_wct$$
CREATE PROCEDURE pr_wxsf_member_infoperfect_wct(p_memberno VARCHAR(30), p_vipname VARCHAR(40), p_var_birth VARCHAR(10),
  p_vch_sex VARCHAR(4), p_vch_address VARCHAR(200), p_vch_email VARCHAR(100), p_vch_liking VARCHAR(100),
  p_vch_id VARCHAR(30), p_is_ws INT)
BEGIN
  UPDATE t_m_member SET vch_name = COALESCE(p_vipname, vch_name), dt_birthday = COALESCE(p_var_birth, dt_birthday),
         vch_sex = COALESCE(p_vch_sex, vch_sex), vch_address = COALESCE(p_vch_address, vch_address),
         vch_email = COALESCE(p_vch_email, vch_email), vch_liking = COALESCE(p_vch_liking, vch_liking),
         vch_id = COALESCE(p_vch_id, vch_id), is_ws = COALESCE(p_is_ws, is_ws), dt_operdate = dt_operdate
   WHERE vch_memberno = p_memberno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_get_plus_types$$
CREATE PROCEDURE pr_wct_m_get_plus_types(p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT plus_id, plus_name, num_price, int_days, plus_fav_type, plus_projectno, int_discount FROM t_m_plus_type
   WHERE ch_franchiseesno IN ('', COALESCE(p_franchiseesNo, '')) ORDER BY plus_id;
END$$

-- Plus membership bought: extends the member's plus period by the plan's days; a trade number
-- counts once.
DROP PROCEDURE IF EXISTS pr_wct_m_buy_plus$$
CREATE PROCEDURE pr_wct_m_buy_plus(p_memberno VARCHAR(30), p_sxid VARCHAR(64), p_plus_id VARCHAR(20),
  p_outtradeno VARCHAR(64), p_tradedate VARCHAR(20))
BEGIN
  DECLARE v_no VARCHAR(30) DEFAULT f_find_member('', '', p_memberno, p_sxid);
  DECLARE v_days INT;
  DECLARE v_end DATETIME;
  SELECT int_days INTO v_days FROM t_m_plus_type WHERE plus_id = p_plus_id;
  IF v_no IS NULL THEN SELECT 'N', 'member not found';
  ELSEIF v_days IS NULL THEN SELECT 'N', 'plus type not found';
  ELSEIF EXISTS (SELECT 1 FROM t_m_plus_trade WHERE outtradeno = p_outtradeno) THEN SELECT 'N', 'trade already recorded';
  ELSE
    SELECT DATE_ADD(GREATEST(COALESCE(dt_plus_end, CAST(p_tradedate AS DATETIME)), CAST(p_tradedate AS DATETIME)), INTERVAL v_days DAY)
      INTO v_end FROM t_m_member WHERE vch_memberno = v_no;
    INSERT INTO t_m_plus_trade VALUES (p_outtradeno, v_no, p_plus_id, CAST(p_tradedate AS DATETIME), v_end);
    UPDATE t_m_member SET plus_id = p_plus_id, dt_plus_end = v_end WHERE vch_memberno = v_no;
    SELECT 'Y', CONCAT('plus until ', DATE_FORMAT(v_end, '%Y-%m-%d'));
  END IF;
END$$

-- Plus discount taken on a payment; refused when the member's plus period is over.
DROP PROCEDURE IF EXISTS pr_wct_m_checkout_sum$$
CREATE PROCEDURE pr_wct_m_checkout_sum(p_payno VARCHAR(40), p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1),
  p_cost DECIMAL(12,2), p_plusdisc DECIMAL(12,2), p_branchno VARCHAR(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM v_memberinfo WHERE memberNo = p_memberno AND plus_state = '1') THEN
    SELECT 'plus membership not active';
  ELSE
    REPLACE INTO t_m_plus_sum VALUES (p_payno, p_memberno, p_cost, p_plusdisc, COALESCE(p_branchno, ''));
    SELECT 'Y';
  END IF;
END$$

-- Recharge offers open for a recharge of the amount given (0 = all open offers).
DROP PROCEDURE IF EXISTS pr_wxsf_member_deposit_present$$
CREATE PROCEDURE pr_wxsf_member_deposit_present(p_memberno VARCHAR(30), p_branchNo VARCHAR(20), p_UseScopeInverse INT,
  p_floatRecharge_amount DECIMAL(12,2))
BEGIN
  SELECT d.ch_depositno, d.vch_name, d.num_deposit, d.num_present,
         (SELECT COALESCE(SUM(int_num), 0) FROM t_m_deposit_present_ticket t WHERE t.ch_depositno = d.ch_depositno) AS int_ticket_num,
         DATE_FORMAT(d.dt_end, '%Y-%m-%d') AS dt_end
    FROM t_m_deposit_present d
   WHERE NOW() BETWEEN d.dt_begin AND d.dt_end
     AND (d.ch_branchno = '' OR d.ch_branchno = COALESCE(p_branchNo, '') OR COALESCE(p_UseScopeInverse, 0) = 1)
     AND (COALESCE(p_floatRecharge_amount, 0) = 0 OR d.num_deposit <= p_floatRecharge_amount)
   ORDER BY d.num_deposit DESC;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_member_deposit_present_preview$$
CREATE PROCEDURE pr_wxsf_member_deposit_present_preview(p_ch_depositno VARCHAR(20))
BEGIN
  SELECT d.ch_depositno, d.vch_name, d.num_deposit, d.num_present,
         (SELECT COALESCE(SUM(int_num), 0) FROM t_m_deposit_present_ticket t WHERE t.ch_depositno = d.ch_depositno) AS int_ticket_num,
         DATE_FORMAT(d.dt_end, '%Y-%m-%d') AS dt_end
    FROM t_m_deposit_present d WHERE d.ch_depositno = p_ch_depositno;
END$$

-- "bonus|offer" of the best open offer for the amount, '' when none.
DROP FUNCTION IF EXISTS f_get_deposit_present$$
CREATE FUNCTION f_get_deposit_present(p_memberno VARCHAR(30), p_amount DECIMAL(12,2), p_depositno VARCHAR(20)) RETURNS VARCHAR(100)
BEGIN
  RETURN COALESCE((SELECT CONCAT(num_present, '|', ch_depositno) FROM t_m_deposit_present
    WHERE NOW() BETWEEN dt_begin AND dt_end AND num_deposit <= p_amount
      AND (p_depositno IS NULL OR ch_depositno = p_depositno)
    ORDER BY num_deposit DESC LIMIT 1), '');
END$$

-- 'Y' when the member may still take the offer, else the reason.
DROP PROCEDURE IF EXISTS pr_wct_check_member_deposituse$$
CREATE PROCEDURE pr_wct_check_member_deposituse(p_vch_memberno VARCHAR(30), p_vch_depositno VARCHAR(20), p_oper_type VARCHAR(2))
BEGIN
  DECLARE v_limit INT;
  SELECT int_limit_times INTO v_limit FROM t_m_deposit_present
   WHERE ch_depositno = p_vch_depositno AND NOW() BETWEEN dt_begin AND dt_end;
  IF v_limit IS NULL THEN SELECT 'recharge offer not open';
  ELSEIF v_limit > 0 AND (SELECT COUNT(*) FROM t_m_deposit WHERE vch_memberno = p_vch_memberno AND ch_type = '1'
                          AND vch_memo = CONCAT('offer ', p_vch_depositno)) >= v_limit THEN
    SELECT 'recharge offer used up';
  ELSE SELECT 'Y';
  END IF;
END$$

-- Recharge, step 1: the request (amt = credited incl. bonus, receipt_amt = paid).
DROP PROCEDURE IF EXISTS pr_wxsf_member_charge_write_mid_wct$$
CREATE PROCEDURE pr_wxsf_member_charge_write_mid_wct(p_flow_no VARCHAR(64), p_card_id VARCHAR(30), p_oper_type VARCHAR(2),
  p_oper_date DATETIME, p_amt DECIMAL(12,2), p_receipt_amt DECIMAL(12,2), p_wx_flow_no VARCHAR(64), p_branch_no VARCHAR(20),
  p_is_proc VARCHAR(1), p_ch_ver VARCHAR(2), p_paymode VARCHAR(10))
BEGIN
  INSERT INTO t_m_charge_mid (flow_no, card_id, oper_type, oper_date, amt, receipt_amt, wx_flow_no, branch_no, is_proc, paymode)
    VALUES (p_flow_no, p_card_id, COALESCE(p_oper_type, ''), COALESCE(p_oper_date, NOW()), p_amt, p_receipt_amt,
      COALESCE(p_wx_flow_no, ''), COALESCE(p_branch_no, ''), COALESCE(p_is_proc, '0'), COALESCE(p_paymode, ''))
    ON DUPLICATE KEY UPDATE card_id = IF(is_proc = '0', VALUES(card_id), card_id), amt = IF(is_proc = '0', VALUES(amt), amt),
      receipt_amt = IF(is_proc = '0', VALUES(receipt_amt), receipt_amt), paymode = IF(is_proc = '0', VALUES(paymode), paymode);
END$$

-- Recharge, step 2: stores the new balances (encrypted by the caller), once per flow number,
-- and only while the balance is still the one the caller read (pre_amount); a recharge offer
-- (MarketingPlanNo) issues its coupons.
DROP PROCEDURE IF EXISTS pr_wxsf_member_charge_proc_mid_wct$$
CREATE PROCEDURE pr_wxsf_member_charge_proc_mid_wct(p_flow_no VARCHAR(64), p_card_id VARCHAR(30), p_oper_type VARCHAR(2),
  p_card_amount VARCHAR(128), p_card_receiptamount VARCHAR(128), p_num_amount DECIMAL(12,2), p_num_receiptamount DECIMAL(12,2),
  p_vch_salebranchno VARCHAR(20), p_tableno VARCHAR(40), p_MarketingPlanNo VARCHAR(20), p_OtherPresentID INT, p_pre_amount VARCHAR(128))
BEGIN
  DECLARE v_amt, v_receipt DECIMAL(12,2);
  DECLARE v_proc, v_paymode VARCHAR(10);
  SELECT amt, receipt_amt, is_proc, paymode INTO v_amt, v_receipt, v_proc, v_paymode
    FROM t_m_charge_mid WHERE flow_no = p_flow_no AND card_id = p_card_id;
  IF v_amt IS NULL THEN SELECT 'N', 'recharge request not found';
  ELSEIF v_proc = '1' THEN SELECT 'N', 'recharge already done';
  ELSEIF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_card_id) THEN SELECT 'N', 'member not found';
  ELSEIF p_pre_amount IS NOT NULL AND NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_card_id AND money = p_pre_amount) THEN
    SELECT 'N', 'balance changed meanwhile';
  ELSE
    UPDATE t_m_member SET money = p_card_amount, vch_realamount = p_card_receiptamount,
           num_balance = COALESCE(p_num_amount, num_balance) + v_amt,
           num_realbalance = COALESCE(p_num_receiptamount, num_realbalance) + v_receipt
     WHERE vch_memberno = p_card_id;
    INSERT INTO t_m_deposit (vch_memberno, ch_type, num_deposit, num_realamount, num_present, num_balance, ch_payno, ch_branchno, ch_paymode, vch_memo)
      SELECT p_card_id, '1', v_amt, v_receipt, v_amt - v_receipt, num_balance, p_flow_no, COALESCE(p_vch_salebranchno, ''), v_paymode,
             IF(COALESCE(p_MarketingPlanNo, '') = '', TRIM(CONCAT('recharge ', COALESCE(p_tableno, ''))), CONCAT('offer ', p_MarketingPlanNo))
        FROM t_m_member WHERE vch_memberno = p_card_id;
    IF COALESCE(p_MarketingPlanNo, '') <> '' THEN CALL pr_m_offer_coupons(p_card_id, p_MarketingPlanNo); END IF;
    UPDATE t_m_charge_mid SET is_proc = '1' WHERE flow_no = p_flow_no;
    SELECT 'Y', 'recharged';
  END IF;
END$$

-- Head-office deposit record.
DROP PROCEDURE IF EXISTS pr_wct_t_mhq_deposit$$
CREATE PROCEDURE pr_wct_t_mhq_deposit(p_branchno VARCHAR(20), p_hqflag VARCHAR(1), p_memberno VARCHAR(30), p_vch_cardno VARCHAR(30),
  p_adec_deposit DECIMAL(12,2), p_adec_realamount DECIMAL(12,2), p_pay_mode VARCHAR(10), p_vch_memo VARCHAR(200))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN SELECT 'N', 'member not found';
  ELSE
    INSERT INTO t_mhq_deposit (vch_memberno, vch_cardno, ch_branchno, num_deposit, num_realamount, ch_paymode, vch_memo)
      VALUES (p_memberno, COALESCE(p_vch_cardno, ''), COALESCE(p_branchno, ''), p_adec_deposit, p_adec_realamount,
              COALESCE(p_pay_mode, ''), COALESCE(p_vch_memo, ''));
    SELECT 'Y', 'recorded';
  END IF;
END$$

-- Histories of the last period (from operdate), newest first, page by page (1-based).
DROP PROCEDURE IF EXISTS pr_m_deposit_list$$
CREATE PROCEDURE pr_m_deposit_list(p_memberno VARCHAR(30), p_type VARCHAR(1), p_operdate DATETIME, p_pageIndex INT, p_pageSize INT)
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT int_flowid, vch_memberno AS memberno, num_deposit AS amount, num_realamount AS realamount, num_present AS present,
         num_balance AS balance, ch_payno AS payno, ch_branchno AS branchno, ch_paymode AS paymode, vch_memo AS memo,
         DATE_FORMAT(dt_operdate, '%Y-%m-%d %H:%i:%s') AS operdate
    FROM t_m_deposit WHERE vch_memberno = p_memberno AND ch_type = p_type AND dt_operdate >= COALESCE(p_operdate, '1900-01-01')
   ORDER BY int_flowid DESC LIMIT v_skip, v_size;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_member_depositlist$$
CREATE PROCEDURE pr_wct_get_member_depositlist(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_operdate DATETIME, p_pageIndex INT, p_pageSize INT)
BEGIN
  CALL pr_m_deposit_list(p_memberno, '1', p_operdate, p_pageIndex, p_pageSize);
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_member_deposit_pay_list$$
CREATE PROCEDURE pr_wct_get_member_deposit_pay_list(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_operdate DATETIME, p_pageIndex INT, p_pageSize INT)
BEGIN
  CALL pr_m_deposit_list(p_memberno, '2', p_operdate, p_pageIndex, p_pageSize);
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_member_pointlist$$
CREATE PROCEDURE pr_wct_get_member_pointlist(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1), p_operdate DATETIME, p_pageIndex INT, p_pageSize INT)
BEGIN
  DECLARE v_size INT DEFAULT IF(COALESCE(p_pageSize, 0) <= 0, 100000, p_pageSize);
  DECLARE v_skip INT DEFAULT GREATEST(COALESCE(p_pageIndex, 1) - 1, 0) * v_size;
  SELECT int_flowid, vch_memberno AS memberno, ch_type AS type, num_point AS point, num_point_after AS point_after,
         num_amount AS amount, ch_payno AS payno, ch_branchno AS branchno, vch_memo AS memo,
         DATE_FORMAT(dt_operdate, '%Y-%m-%d %H:%i:%s') AS operdate
    FROM t_m_point_info WHERE vch_memberno = p_memberno AND dt_operdate >= COALESCE(p_operdate, '1900-01-01')
   ORDER BY int_flowid DESC LIMIT v_skip, v_size;
END$$

-- Points: p_point signed; refused (error) when the member lacks the points taken.
DROP PROCEDURE IF EXISTS pr_m_point_add$$
CREATE PROCEDURE pr_m_point_add(p_memberno VARCHAR(30), p_point DECIMAL(12,2), p_type VARCHAR(2), p_amt DECIMAL(12,2),
  p_payno VARCHAR(40), p_branchno VARCHAR(20), p_memo VARCHAR(200), p_hqflag VARCHAR(1))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'member not found';
  END IF;
  IF (SELECT num_point FROM t_m_member WHERE vch_memberno = p_memberno) + p_point < 0 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'not enough points';
  END IF;
  UPDATE t_m_member SET num_point = num_point + p_point WHERE vch_memberno = p_memberno;
  INSERT INTO t_m_point_info (vch_memberno, ch_type, num_point, num_point_after, num_amount, ch_payno, ch_branchno, vch_memo, ch_hqflag)
    SELECT p_memberno, COALESCE(p_type, ''), p_point, num_point, COALESCE(p_amt, 0), COALESCE(p_payno, ''), COALESCE(p_branchno, ''),
           COALESCE(p_memo, ''), COALESCE(p_hqflag, 'Y') FROM t_m_member WHERE vch_memberno = p_memberno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_point$$
CREATE PROCEDURE pr_wct_m_point(p_memberno VARCHAR(30), p_point DECIMAL(12,2), p_as_hqflag VARCHAR(1), p_as_type VARCHAR(2))
BEGIN
  CALL pr_m_point_add(p_memberno, p_point, p_as_type, 0, '', '', 'lottery / sign-in', p_as_hqflag);
END$$

-- Points spent on a payment.
DROP PROCEDURE IF EXISTS pr_wct_m_point_pay$$
CREATE PROCEDURE pr_wct_m_point_pay(p_memberno VARCHAR(30), p_point DECIMAL(12,2), p_as_hqflag VARCHAR(1), p_as_type VARCHAR(2),
  p_as_memo_ag VARCHAR(200), p_payno VARCHAR(40), p_branchno VARCHAR(20))
BEGIN
  CALL pr_m_point_add(p_memberno, -ABS(p_point), p_as_type, 0, p_payno, p_branchno, p_as_memo_ag, p_as_hqflag);
END$$

-- Points earned at checkout.
DROP PROCEDURE IF EXISTS pr_wct_m_checkout_point$$
CREATE PROCEDURE pr_wct_m_checkout_point(p_payno VARCHAR(40), p_memberno VARCHAR(30), p_point DECIMAL(12,2), p_as_hqflag VARCHAR(1),
  p_as_type VARCHAR(2), p_as_branchno VARCHAR(20), p_ldec_amt DECIMAL(12,2))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberno) THEN SELECT 'N', 'member not found';
  ELSEIF EXISTS (SELECT 1 FROM t_m_point_info WHERE vch_memberno = p_memberno AND ch_payno = p_payno AND ch_type = p_as_type) THEN
    SELECT 'N', 'points of this payment already given';
  ELSE
    CALL pr_m_point_add(p_memberno, p_point, p_as_type, p_ldec_amt, p_payno, p_as_branchno, 'checkout', p_as_hqflag);
    SELECT 'Y', CONCAT('points ', p_point);
  END IF;
END$$

-- Points spent on a deal (e.g. a lottery draw); result 'N…' when refused.
DROP PROCEDURE IF EXISTS pr_wxsf_order_dish_point_deal$$
CREATE PROCEDURE pr_wxsf_order_dish_point_deal(p_as_parm VARCHAR(2), p_as_memberno VARCHAR(30), p_ch_payno VARCHAR(40),
  p_ldec_point DECIMAL(12,2), p_ldec_amt DECIMAL(12,2), p_as_memo VARCHAR(200), p_as_type VARCHAR(2), p_as_branchno VARCHAR(20),
  OUT p_result VARCHAR(200))
BEGIN
  DECLARE v_point DECIMAL(12,2);
  SELECT num_point INTO v_point FROM t_m_member WHERE vch_memberno = p_as_memberno;
  IF v_point IS NULL THEN SET p_result = 'N:member not found';
  ELSEIF v_point < p_ldec_point THEN SET p_result = 'N:not enough points';
  ELSE
    CALL pr_m_point_add(p_as_memberno, -p_ldec_point, p_as_type, p_ldec_amt, p_ch_payno, p_as_branchno, p_as_memo,
                        IF(p_as_parm = '0', 'N', 'Y'));
    SET p_result = 'Y';
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_add_t_mhq_point$$
CREATE PROCEDURE pr_wct_add_t_mhq_point(p_vch_memberno VARCHAR(30), p_ch_payno VARCHAR(40), p_num_point DECIMAL(12,2), p_vch_cardno VARCHAR(30))
BEGIN
  INSERT INTO t_mhq_point (vch_memberno, ch_payno, num_point, vch_cardno)
    VALUES (p_vch_memberno, COALESCE(p_ch_payno, ''), p_num_point, COALESCE(p_vch_cardno, ''));
END$$

DROP PROCEDURE IF EXISTS pr_m_get_point_change$$
CREATE PROCEDURE pr_m_get_point_change(p_memberno VARCHAR(30), p_ach_typeno VARCHAR(10), p_adec_point DECIMAL(12,2), p_adec_amt DECIMAL(12,2))
BEGIN
  SELECT c.int_id, c.ch_typeno, c.num_point, c.num_amt, c.vch_memo, m.num_point AS member_point
    FROM t_m_member m JOIN t_m_type_point_change c ON c.ch_typeno = COALESCE(NULLIF(p_ach_typeno, ''), m.ch_typeno)
   WHERE m.vch_memberno = p_memberno AND (COALESCE(p_adec_point, 0) = 0 OR c.num_point <= p_adec_point)
   ORDER BY c.num_point;
END$$

DROP PROCEDURE IF EXISTS pr_wct_point_series_type$$
CREATE PROCEDURE pr_wct_point_series_type(p_typeno VARCHAR(10), p_hqflag VARCHAR(1))
BEGIN
  SELECT ch_type, num_amount, num_calc FROM t_m_type_series WHERE ch_typeno = p_typeno ORDER BY ch_type;
END$$

-- Points multiplier of the member's type.
DROP FUNCTION IF EXISTS f_save_clear_point_calc_mul$$
CREATE FUNCTION f_save_clear_point_calc_mul(p_memberno VARCHAR(30), p_point VARCHAR(30)) RETURNS DECIMAL(12,2)
BEGIN
  RETURN CAST(p_point AS DECIMAL(12,2)) * COALESCE((SELECT t.num_point_mul FROM t_m_member m JOIN t_m_type t ON t.ch_typeno = m.ch_typeno
    WHERE m.vch_memberno = p_memberno), 1);
END$$

-- Points rule: every num_amount spent gives int_calc points (x int_calc_time), whole points when
-- ch_int_calc is '1'.
DROP FUNCTION IF EXISTS f_point_of$$
CREATE FUNCTION f_point_of(p_spent DECIMAL(12,2), p_num_amount VARCHAR(20), p_calc VARCHAR(20), p_times VARCHAR(20), p_int VARCHAR(1)) RETURNS DECIMAL(12,2)
BEGIN
  DECLARE v_per DECIMAL(12,2) DEFAULT CAST(COALESCE(NULLIF(p_num_amount, ''), '0') AS DECIMAL(12,2));
  IF v_per <= 0 OR p_spent IS NULL THEN RETURN 0; END IF;
  RETURN IF(p_int = '1', FLOOR(p_spent / v_per), p_spent / v_per) * CAST(COALESCE(NULLIF(p_calc, ''), '0') AS DECIMAL(12,2))
         * GREATEST(CAST(COALESCE(NULLIF(p_times, ''), '1') AS DECIMAL(12,2)), 1);
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_member_tequan$$
CREATE PROCEDURE pr_wct_get_member_tequan(p_memberno VARCHAR(30), p_as_hqflag VARCHAR(1))
BEGIN
  SELECT m.vch_memberno AS memberno, t.ch_typeno, t.vch_typename, t.int_discount, t.vch_privilege,
         DATE_FORMAT(COALESCE(m.dt_limit, DATE_ADD(m.dt_operdate, INTERVAL t.int_valid_days DAY)), '%Y-%m-%d %H:%i:%s') AS dt_limit
    FROM t_m_member m JOIN t_m_type t ON t.ch_typeno = m.ch_typeno WHERE m.vch_memberno = p_memberno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_typeinfo$$
CREATE PROCEDURE pr_wct_get_typeinfo()
BEGIN
  SELECT ch_typeno, vch_typename, int_discount, vch_privilege FROM t_m_type ORDER BY ch_typeno;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_tickettype_info$$
CREATE PROCEDURE pr_wct_get_tickettype_info()
BEGIN
  SELECT vch_tickettype, vch_typename, ch_canshare FROM t_m_tickettype ORDER BY vch_tickettype;
END$$

-- 'N' = the member's type gets no discount at this branch.
DROP PROCEDURE IF EXISTS pr_wct_check_typeuse$$
CREATE PROCEDURE pr_wct_check_typeuse(p_memberno VARCHAR(30), p_branchno VARCHAR(20))
BEGIN
  IF EXISTS (SELECT 1 FROM t_m_member m JOIN t_m_type_branch_forbid f ON f.ch_typeno = m.ch_typeno
              WHERE m.vch_memberno = p_memberno AND f.ch_branchno = p_branchno) THEN
    SELECT 'N', 'member type gets no discount at this branch';
  ELSE SELECT 'Y', ''; END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_checkout_print$$
CREATE PROCEDURE pr_wct_checkout_print(p_billno VARCHAR(40), p_payno VARCHAR(40), p_tableno VARCHAR(20), p_hqflag VARCHAR(1),
  p_memberno VARCHAR(30), p_num_point DECIMAL(12,2), p_type VARCHAR(2), p_kind VARCHAR(2))
BEGIN
  INSERT INTO t_print_queue (ch_billno, ch_payno, ch_tableno, vch_memberno, num_point, ch_type, ch_kind, ch_hqflag)
    VALUES (COALESCE(p_billno, ''), COALESCE(p_payno, ''), COALESCE(p_tableno, ''), COALESCE(p_memberno, ''),
            COALESCE(p_num_point, 0), COALESCE(p_type, ''), COALESCE(p_kind, ''), COALESCE(p_hqflag, ''));
  SELECT 'Y', 'queued';
END$$

DROP PROCEDURE IF EXISTS pr_wct_m_drink_query$$
CREATE PROCEDURE pr_wct_m_drink_query(p_memberno VARCHAR(30), p_vch_tel VARCHAR(20), p_as_hqflag VARCHAR(1))
BEGIN
  SELECT d.int_id, d.vch_memberno AS memberno, d.ch_dishno, d.vch_dishname, d.num_num,
         DATE_FORMAT(d.dt_limit, '%Y-%m-%d') AS dt_limit, DATE_FORMAT(d.dt_operdate, '%Y-%m-%d %H:%i:%s') AS dt_operdate
    FROM t_m_drink d JOIN t_m_member m ON m.vch_memberno = d.vch_memberno
   WHERE d.num_num > 0 AND (m.vch_memberno = p_memberno OR (COALESCE(p_vch_tel, '') <> '' AND m.vch_tel = p_vch_tel))
   ORDER BY d.int_id;
END$$

-- Commission: earned on referred members' spending, less withdrawals (t_fin_sendcash: asked, paid,
-- or failed and kept for its retry).
DROP PROCEDURE IF EXISTS pr_wxsf_member_Commission_situation$$
CREATE PROCEDURE pr_wxsf_member_Commission_situation(p_memberno VARCHAR(30))
BEGIN
  SELECT f_wx_get_parameter_soh('recash_open', '') AS ReCashOpen,
         (SELECT COALESCE(SUM(num_commission), 0) FROM t_m_commission WHERE vch_memberno = p_memberno)
         - (SELECT COALESCE(SUM(amount), 0) FROM t_fin_sendcash WHERE memberno = p_memberno) AS ReCashAmt,
         CAST(COALESCE(NULLIF(f_wx_get_parameter_soh('recash_limit', ''), ''), '0') AS DECIMAL(12,2)) AS ReCashLimit,
         CAST(COALESCE(NULLIF(f_wx_get_parameter_soh('recash_max', ''), ''), '0') AS DECIMAL(12,2)) AS ReCashMax;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_member_Consumption_etc$$
CREATE PROCEDURE pr_wxsf_member_Consumption_etc(p_memberno VARCHAR(30))
BEGIN
  SELECT m.vch_memberno AS memberno, m.vch_name AS vip_name, m.vch_tel AS mobile,
         DATE_FORMAT(r.dt_operdate, '%Y-%m-%d') AS dt_operdate,
         (SELECT COALESCE(SUM(num_consume), 0) FROM t_m_commission c WHERE c.vch_memberno = p_memberno AND c.vch_from_memberno = m.vch_memberno) AS num_consume,
         (SELECT COALESCE(SUM(num_commission), 0) FROM t_m_commission c WHERE c.vch_memberno = p_memberno AND c.vch_from_memberno = m.vch_memberno) AS num_commission
    FROM t_m_referral r JOIN t_m_member m ON m.vch_tel = r.vch_tel
   WHERE r.vch_memberno = p_memberno ORDER BY r.int_id;
END$$

DROP PROCEDURE IF EXISTS pr_wxsf_member_Consumption_unregistered$$
CREATE PROCEDURE pr_wxsf_member_Consumption_unregistered(p_memberno VARCHAR(30))
BEGIN
  SELECT '' AS memberno, r.vch_name AS vip_name, r.vch_tel AS mobile, DATE_FORMAT(r.dt_operdate, '%Y-%m-%d') AS dt_operdate,
         0.00 AS num_consume, 0.00 AS num_commission
    FROM t_m_referral r WHERE r.vch_memberno = p_memberno
     AND NOT EXISTS (SELECT 1 FROM t_m_member m WHERE m.vch_tel = r.vch_tel) ORDER BY r.int_id;
END$$

-- Secondary cards: other cards with the same phone that a WeChat user can bind.
DROP PROCEDURE IF EXISTS pr_wct_get_canbind_seccards$$
CREATE PROCEDURE pr_wct_get_canbind_seccards(p_mobile VARCHAR(20), p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT v.* FROM v_memberinfo v WHERE v.mobile = p_mobile
     AND NOT EXISTS (SELECT 1 FROM t_m_seccard s WHERE s.vch_memberno = v.memberNo) ORDER BY v.memberNo;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_canbind_seccards_other$$
CREATE PROCEDURE pr_wct_get_canbind_seccards_other(p_mobile VARCHAR(20), p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT v.* FROM v_memberinfo v WHERE v.mobile = p_mobile
     AND EXISTS (SELECT 1 FROM t_m_seccard s WHERE s.vch_memberno = v.memberNo) ORDER BY v.memberNo;
END$$

DROP PROCEDURE IF EXISTS pr_wct_get_seccards$$
CREATE PROCEDURE pr_wct_get_seccards(p_openid VARCHAR(64), p_franchiseesNo VARCHAR(20))
BEGIN
  SELECT v.* FROM v_memberinfo v JOIN t_m_seccard s ON s.vch_memberno = v.memberNo WHERE s.vch_openid = p_openid ORDER BY s.dt_operdate;
END$$

DROP PROCEDURE IF EXISTS pr_wct_bind_seccards$$
CREATE PROCEDURE pr_wct_bind_seccards(p_memberNo VARCHAR(30), p_openid VARCHAR(64))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM t_m_member WHERE vch_memberno = p_memberNo) THEN SELECT 'N', 'member not found';
  ELSEIF EXISTS (SELECT 1 FROM t_m_seccard WHERE vch_memberno = p_memberNo) THEN SELECT 'N', 'card already bound';
  ELSE INSERT INTO t_m_seccard (vch_memberno, vch_openid) VALUES (p_memberNo, p_openid); SELECT 'Y', 'bound';
  END IF;
END$$

DROP PROCEDURE IF EXISTS pr_wct_unbind_seccards$$
CREATE PROCEDURE pr_wct_unbind_seccards(p_memberno VARCHAR(30), p_openid VARCHAR(64))
BEGIN
  DELETE FROM t_m_seccard WHERE vch_memberno = p_memberno AND vch_openid = p_openid;
  IF ROW_COUNT() = 0 THEN SELECT 'N', 'card not bound to this user'; ELSE SELECT 'Y', 'unbound'; END IF;
END$$

DELIMITER ;
