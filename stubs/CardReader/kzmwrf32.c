/* Stand-in for the member card reader's driver Kzmwrf32.dll (GarroZo.Command.CardReader), built
 * as libKzmwrf32.so. The card on the reader is the one named by the environment variable
 * KZ_CARD_NUMBER (none when unset or empty); its sector key is KZ_CARD_KEY (default
 * FFFFFFFFFFFF). The card number is kept in the data block as digits padded with 'F'. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char loaded_key[13];

static const char *card(void) { const char *c = getenv("KZ_CARD_NUMBER"); return c && *c ? c : NULL; }

int rf_init(short port, int baud) { (void)port; return baud > 0 ? 1 : -1; }
short rf_exit(int icdev) { (void)icdev; return 0; }
short rf_beep(int icdev, int msec) { (void)icdev; (void)msec; return 0; }
short rf_request(int icdev, int mode, unsigned short *tagtype) { (void)icdev; (void)mode; *tagtype = 4; return card() ? 0 : 1; }

short rf_anticoll(int icdev, int bcnt, unsigned int *snr)
{
    const char *c = card();
    unsigned int h = 0;
    (void)icdev; (void)bcnt;
    if (!c) return 1;
    while (*c) h = h * 31 + (unsigned char)*c++;
    *snr = h;
    return 0;
}

short rf_select(int icdev, unsigned int snr, unsigned char *size) { (void)icdev; (void)snr; *size = 8; return card() ? 0 : 1; }

short rf_load_key_hex(int icdev, int mode, int secnr, const char *key)
{
    (void)icdev; (void)mode; (void)secnr;
    strncpy(loaded_key, key, 12);
    loaded_key[12] = 0;
    return 0;
}

short rf_authentication(int icdev, int mode, int secnr)
{
    const char *k = getenv("KZ_CARD_KEY");
    (void)icdev; (void)mode; (void)secnr;
    if (!card()) return 1;
    return strcasecmp(loaded_key, k && *k ? k : "FFFFFFFFFFFF") == 0 ? 0 : 4;
}

short rf_read_hex(int icdev, int blocknr, char *data)
{
    const char *c = card();
    size_t n;
    (void)icdev; (void)blocknr;
    if (!c) return 1;
    n = strlen(c) > 32 ? 32 : strlen(c);
    memset(data, 'F', 32);
    memcpy(data, c, n);
    data[32] = 0;
    return 0;
}
