/* Stand-in for the S5FC instrument driver S7FC_COMMAND_LIB_win32.dll: the exports imported in
 * Thorlabs.WPF.S5FC/src/DataServices/CommandProvider.cs that the plug-in calls (cdecl; a C# bool
 * is a 4-byte int, ref is a pointer, strings are char*). No hardware: one unit, listed as
 * "COM3,S5FC SLD", whose settings live in memory. It answers "*idn?" (through Get, or Write then
 * Read) with a text holding "SLD", which the S5FC connect check looks for; a second port, "COM4",
 * is another device, whose answer lacks it. The getters return the set points: the actual
 * temperature is the target; the power follows the current along the specs' line from the threshold
 * current ITh (0 mW) to the operating current IOp (POut), and is 0 while disabled. */
#include <string.h>

#define HANDLE 1
#define PORT "COM3"
#define ID_TEXT "S5FC SLD stand-in"
#define OTHER_PORT "COM4"
#define OTHER_ID_TEXT "Other device"
#define WAVELENGTH 1550.0
#define P_OUT 20.0
#define I_OP 500.0
#define I_MON 1.0
#define I_TH 50.0

static int is_open, other, enabled;
static double target_temperature = 25.0, current, step = 1.0;
static char reply[64];

static int ok(int hdl) { return is_open && hdl == HANDLE; }
static const char *id_text(void) { return other ? OTHER_ID_TEXT : ID_TEXT; }
static int text(char *b, const char *s) { strcpy(b, s); return (int)strlen(s); }
static int get_double(int hdl, double value, double *v) { if (!ok(hdl)) return -1; *v = value; return 1; }

int List(char *b) { text(b, PORT ",S5FC SLD," OTHER_PORT ",Other device"); return 1; }
int Open(const char *b, int nBaud, int timeout) { if (strcmp(b, PORT) && strcmp(b, OTHER_PORT)) return -4; other = !strcmp(b, OTHER_PORT); is_open = 1; return HANDLE; }
int Close(int hdl) { if (!ok(hdl)) return -1; is_open = 0; return 1; }

int Get(int hdl, const char *str, char *b)
{
    if (!ok(hdl) || strncmp(str, "*idn?", 5)) return -1;
    return text(b, id_text());
}

int Write(int hdl, const char *b, int size)
{
    if (!ok(hdl)) return -1;
    strcpy(reply, size >= 5 && !strncmp(b, "*idn?", 5) ? id_text() : "");
    return size;
}

int Read(int hdl, char *b, int limit)
{
    int n = (int)strlen(reply);
    if (!ok(hdl)) return -1;
    n = n < limit ? n : limit;
    if (n <= 0) return 0;
    memcpy(b, reply, n);
    reply[0] = 0;
    return n;
}

int SetTargetTemperature(int hdl, double temp) { if (!ok(hdl)) return -1; target_temperature = temp; return 1; }
int SetCurrent(int hdl, double value) { if (!ok(hdl)) return -1; current = value; return 1; }
int SetEnable(int hdl, int isEnable) { if (!ok(hdl)) return -1; enabled = isEnable != 0; return 1; }
int SetStep(int hdl, double value) { if (!ok(hdl)) return -1; step = value; return 1; }
int Save(int hdl) { return ok(hdl) ? 1 : -1; }

int GetTargetTemperature(int hdl, double *temp) { return get_double(hdl, target_temperature, temp); }
int GetActualTemperature(int hdl, double *temp) { return get_double(hdl, target_temperature, temp); }
int GetCurrent(int hdl, double *value) { return get_double(hdl, current, value); }
int GetPower(int hdl, double *power) { return get_double(hdl, enabled && current > I_TH ? P_OUT * (current - I_TH) / (I_OP - I_TH) : 0, power); }
int GetEnable(int hdl, int *isEnable) { if (!ok(hdl)) return -1; *isEnable = enabled; return 1; }
int GetStatus(int hdl, char *b) { if (!ok(hdl)) return -1; text(b, enabled ? "ON" : "OFF"); return 1; }

int GetSpecs(int hdl, double *WaveLength, double *POut, double *IOp, double *IMon, double *ITh, char *SerialNumber, char *Product)
{
    if (!ok(hdl)) return -1;
    *WaveLength = WAVELENGTH;
    *POut = P_OUT;
    *IOp = I_OP;
    *IMon = I_MON;
    *ITh = I_TH;
    text(SerialNumber, "M00501001");
    text(Product, "S5FC SLD");
    return 1;
}
