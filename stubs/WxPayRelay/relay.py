#!/usr/bin/env python3
"""Stand-in for the WeChat-pay relay that QuariRel calls (http://{wxpay_serverip}:18916/wxpay/...).

It keeps the orders it is sent in memory and answers from them. The merchant fields come only
inside request_data, enciphered by the LibBarcodePay stand-in (stubs/LibBarcodePay), which this
server undoes. The outcome of a micropay follows from the first two digits of its auth code:

  10  paid at once                       14  fails: AUTHCODEEXPIRE
  11  USERPAYING, paid at the 2nd query  15  fails: NOTENOUGH
  12  USERPAYING until POST /stub/pay    16  SYSTEMERROR, paid at the 1st query
  13  USERPAYING, NOTPAY at the 1st query 17  return_code FAIL "read time out", paid at the 1st query
  other codes fail with AUTH_CODE_INVALID.

A unified order (QR code) is USERPAYING, the customer still paying, until POST /stub/pay
{"out_trade_no": ...} pays it, as the customer scanning the code would, or it is reversed.
GET /stub/orders lists the orders. Bound to 127.0.0.1.
Usage: python3 relay.py [port]
"""
import json
import sys
import threading
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

KEY = b"QuariRel-stub"
PREFIX = "QRS1:"
orders = {}
lock = threading.Lock()


def decrypt(text):
    """Undoes the LibBarcodePay stand-in: hex of byte ^ key[i % len] ^ (i & 0xFF) after QRS1:."""
    text = (text or "").strip()
    if not text.startswith(PREFIX):
        return None
    try:
        raw = bytes.fromhex(text[len(PREFIX):])
    except ValueError:
        return None
    return bytes(b ^ KEY[i % len(KEY)] ^ (i & 0xFF) for i, b in enumerate(raw)).decode("utf-8", "replace")


def merchant(req):
    """appid, mch_id, sub_mch_id, key, out_trade_no, total_fee from request_data, or None."""
    plain = decrypt(req.get("request_data"))
    if plain is None:
        return None
    parts = (plain.split("\n") + [""] * 6)[:6]
    try:
        fee = int(parts[5])
    except ValueError:
        fee = 0
    return {"appid": parts[0], "mch_id": parts[1], "sub_mch_id": parts[2], "key": parts[3],
            "out_trade_no": parts[4], "total_fee": fee}


def ok(**fields):
    return dict(return_code="SUCCESS", return_msg="OK", result_code="SUCCESS", **fields)


def fail(err_code, des, **fields):
    return dict(return_code="SUCCESS", return_msg="OK", result_code="FAIL", err_code=err_code,
                err_code_des=des, **fields)


def new_id():
    return uuid.uuid4().hex[:28]


def pay(order):
    order["state"] = "SUCCESS"
    order["transaction_id"] = order.get("transaction_id") or "4200" + new_id()


def micropay(req, m, order_no):
    code = (req.get("auth_code") or "").strip()
    order = {"out_trade_no": order_no, "total_fee": m["total_fee"], "auth_code": code,
             "state": "USERPAYING", "queries": 0, "paid_at": None, "closed_at": None, "refunds": []}
    kind = code[:2]
    if kind not in ("10", "11", "12", "13", "16", "17"):
        if kind == "14":
            return fail("AUTHCODEEXPIRE", "二维码已过期，请用户在微信上刷新后再试")
        if kind == "15":
            return fail("NOTENOUGH", "用户余额不足")
        return fail("AUTH_CODE_INVALID", "授权码无效")
    orders[order_no] = order
    if kind == "10":
        pay(order)
        return ok(transaction_id=order["transaction_id"], out_trade_no=order_no)
    order["paid_at"] = {"11": 2, "16": 1, "17": 1}.get(kind)
    order["closed_at"] = 1 if kind == "13" else None
    if kind == "16":
        return fail("SYSTEMERROR", "系统超时")
    if kind == "17":
        return {"return_code": "FAIL", "return_msg": "read time out"}
    return fail("USERPAYING", "需要用户输入支付密码")


def orderquery(order):
    order["queries"] += 1
    if order["state"] == "USERPAYING":
        if order["paid_at"] is not None and order["queries"] >= order["paid_at"]:
            pay(order)
        elif order["closed_at"] is not None and order["queries"] >= order["closed_at"]:
            order["state"] = "NOTPAY"
    return ok(trade_state=order["state"], transaction_id=order.get("transaction_id"),
              out_trade_no=order["out_trade_no"])


def refund(req, order):
    fee = int(req.get("refund_fee") or 0)
    refund_no = req.get("out_refund_no") or ""
    for r in order["refunds"]:
        if r["out_refund_no"] == refund_no:
            return ok(refund_id=r["refund_id"], out_refund_no=refund_no)
    if order["state"] not in ("SUCCESS", "REFUND"):
        return fail("TRADE_STATE_ERROR", "订单状态错误")
    if fee <= 0 or fee + sum(r["refund_fee"] for r in order["refunds"]) > order["total_fee"]:
        return fail("INVALID_REQUEST", "退款金额大于支付金额")
    r = {"out_refund_no": refund_no, "refund_fee": fee, "refund_id": "5000" + new_id()}
    order["refunds"].append(r)
    order["state"] = "REFUND"
    return ok(refund_id=r["refund_id"], out_refund_no=refund_no)


def refundquery(order):
    xml = "".join("<refund_status_%d>SUCCES</refund_status_%d>" % (i, i) for i in range(len(order["refunds"])))
    return ok(refund_count=len(order["refunds"]), org_xml_wx="<xml>" + xml + "</xml>")


def answer(endpoint, req):
    if endpoint == "stub/pay":
        order = orders.get(req.get("out_trade_no") or "")
        if order is None:
            return fail("ORDERNOTEXIST", "此交易订单号不存在")
        if order["state"] in ("NOTPAY", "USERPAYING"):
            pay(order)
        return ok(trade_state=order["state"], transaction_id=order.get("transaction_id"))
    m = merchant(req)
    if m is None:
        return {"return_code": "FAIL", "return_msg": "request_data解密失败"}
    if not m["mch_id"]:
        return {"return_code": "FAIL", "return_msg": "商户号mch_id或sub_mch_id不存在"}
    order_no = m["out_trade_no"]
    if not order_no:
        return {"return_code": "FAIL", "return_msg": "out_trade_no为空"}
    if endpoint == "micropay":
        return micropay(req, m, order_no)
    if endpoint == "unifiedorder":
        if m["total_fee"] <= 0:
            return fail("PARAM_ERROR", "total_fee必须大于0")
        url = "weixin://wxpay/bizpayurl?pr=" + new_id()[:12]
        orders[order_no] = {"out_trade_no": order_no, "total_fee": m["total_fee"], "state": "USERPAYING",
                            "queries": 0, "paid_at": None, "closed_at": None, "refunds": [],
                            "code_url": url, "notify_url": req.get("notify_url")}
        return ok(code_url=url, prepay_id="wx" + new_id())
    order = orders.get(order_no)
    if order is None:
        return fail("ORDERNOTEXIST", "此交易订单号不存在", recall="N")
    if endpoint == "orderquery":
        return orderquery(order)
    if endpoint == "reverse":
        order["state"] = "REVOKED"
        return ok(recall="N")
    if endpoint == "refund":
        return refund(req, order)
    if endpoint == "refundquery":
        return refundquery(order)
    return None


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        if self.path.rstrip("/") == "/stub/orders":
            with lock:
                return self.reply(200, orders)
        self.reply(404, {"return_code": "FAIL", "return_msg": "not found"})

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        try:
            req = json.loads(self.rfile.read(length).decode("utf-8") or "{}")
        except ValueError:
            return self.reply(400, {"return_code": "FAIL", "return_msg": "body is not JSON"})
        endpoint = self.path.strip("/")
        endpoint = endpoint[len("wxpay/"):] if endpoint.startswith("wxpay/") else endpoint
        with lock:
            body = answer(endpoint, req)
        if body is None:
            return self.reply(404, {"return_code": "FAIL", "return_msg": "no such endpoint"})
        self.reply(200, body)

    def log_message(self, fmt, *args):
        try:
            sys.stderr.write("relay: " + (fmt % args) + "\n")
            sys.stderr.flush()
        except OSError:
            pass  # the process that started the relay (a test run) has gone


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18916
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
