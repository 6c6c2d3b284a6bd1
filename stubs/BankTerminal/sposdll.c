/* Stand-in for the bank card terminal library sPosDll.dll (GarroZo.Command.Util.BankPay.CARDPAY),
 * built as libsPosDll.so. Request "00|amount in cents|order number" (sale); reply
 * "response code|card number|message|amount": "00" approved, with the card KZ_BANK_CARD (default
 * 6222020000000001); when KZ_BANK_DECLINE is set it declines with code "51" and that message. A
 * malformed request or amount answers "30". */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int CARDPAY(const char *strin, char *strout)
{
    char type[8] = "";
    long amount = 0;
    const char *decline = getenv("KZ_BANK_DECLINE");
    const char *card = getenv("KZ_BANK_CARD");
    if (sscanf(strin, "%7[^|]|%ld|", type, &amount) != 2 || strcmp(type, "00") != 0 || amount <= 0)
    {
        strcpy(strout, "30||报文格式错误|0");
        return 30;
    }
    if (decline && *decline)
    {
        sprintf(strout, "51||%.200s|%ld", decline, amount);
        return 51;
    }
    sprintf(strout, "00|%.40s|交易成功|%ld", card && *card ? card : "6222020000000001", amount);
    return 0;
}
