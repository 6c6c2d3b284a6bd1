/* Stand-in for the native Windows libraries LibBarcodePay.dll and LibBarcodePay2.dll (not
 * available), built for Linux as libLibBarcodePay.so and libLibBarcodePay2.so (with -DLIB2).
 * Same exports and calling shape as QuariRel's RsaHelper declares. The real cipher is unknown;
 * this one is a scheme of its own, undone by the relay stand-in (stubs/WxPayRelay/relay.py):
 * "QRS1:" followed by the upper-case hex of each byte XOR the key below (cycled) XOR its index.
 * Output that does not fit the buffer, or text that is not such a cipher, gives "". */
#include <string.h>
#include <ctype.h>

static const char KEY[] = "QuariRel-stub";
static const char PREFIX[] = "QRS1:";

#ifdef LIB2
#define VERSION "LibBarcodePay2-stub-1.0"
#else
#define VERSION "LibBarcodePay-stub-1.0"
#endif

static void put_version(char *out, int size)
{
    if (out == NULL || size <= 0) return;
    strncpy(out, VERSION, size - 1);
    out[size - 1] = '\0';
}

static int encrypt(const char *in, char *out, int size)
{
    static const char HEX[] = "0123456789ABCDEF";
    size_t n = in ? strlen(in) : 0, klen = strlen(KEY), i, p = strlen(PREFIX);
    if (out == NULL || size <= 0) return 0;
    out[0] = '\0';
    if ((size_t)size < p + 2 * n + 1) return 0;
    memcpy(out, PREFIX, p);
    for (i = 0; i < n; i++) {
        unsigned char c = (unsigned char)in[i] ^ (unsigned char)KEY[i % klen] ^ (unsigned char)(i & 0xFF);
        out[p + 2 * i] = HEX[c >> 4];
        out[p + 2 * i + 1] = HEX[c & 15];
    }
    out[p + 2 * n] = '\0';
    return 1;
}

static int hexval(int c)
{
    if (c >= '0' && c <= '9') return c - '0';
    c = toupper(c);
    return (c >= 'A' && c <= 'F') ? c - 'A' + 10 : -1;
}

static int decrypt(const char *in, char *out, int size)
{
    size_t klen = strlen(KEY), i = 0, p = strlen(PREFIX);
    if (out == NULL || size <= 0) return 0;
    out[0] = '\0';
    if (in == NULL) return 0;
    while (isspace((unsigned char)*in)) in++;
    if (strncmp(in, PREFIX, p) != 0) return 0;
    in += p;
    while (hexval(in[0]) >= 0 && hexval(in[1]) >= 0) {
        if (i + 1 >= (size_t)size) { out[0] = '\0'; return 0; }
        out[i] = (char)((hexval(in[0]) << 4 | hexval(in[1])) ^ (unsigned char)KEY[i % klen] ^ (unsigned char)(i & 0xFF));
        i++;
        in += 2;
    }
    out[i] = '\0';
    return i > 0;
}

#ifdef LIB2
void LibVersion(char *out, int size) { put_version(out, size); }
int LibEncrypt(const char *in, char *out, int size) { return encrypt(in, out, size); }
int LibDataDecrypt(const char *in, char *out, int size) { return decrypt(in, out, size); }
#else
void LibVersion(char *out, int size) { put_version(out, size); }
int RsaEncrypt(const char *in, char *out, int size) { return encrypt(in, out, size); }
#endif
