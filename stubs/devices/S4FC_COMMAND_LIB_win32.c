/* Stand-in for the S4FC instrument driver S4FC_COMMAND_LIB_win32.dll: the common_* and s4fc_*
 * exports imported in Thorlabs.WPF.S4FC/src/DataServices/CommandProvider.cs that the plug-in calls
 * (cdecl; a C# bool is a 4-byte int, ref is a pointer, strings are char*). No hardware: one unit,
 * listed as "M00401001,S4FC" (or the list in S4FC_PORTS), whose settings live in memory; it reaches
 * every set point at once.
 *
 * Reports are REPORT_LEN bytes, byte 0 the report id (Pack=1, little-endian; offset type name).
 * s4fc_SetReport stores any report under its id and s4fc_GetReport returns it. The unit starts with
 * 0x0D, 0x19 and 0x26; 0x01, 0x02 and 0x40 are made on each read from 0x0D and 0x26:
 *   0x0D controls: 1 float TEC_SetTemp, 5 float LD_Output_SetPoint (mA if AdjustCurrent, else mW),
 *        9 float User_Current_Limit, 13 int DisplayIntensity, one byte each: 17 AdjustCurrent,
 *        18 IsBlinkingEnabled, 19 IsAutoLockEnabled, 20 IsStartFromLast, 21 MWAdjustMode,
 *        22 RestoreDefaults (when written set, the unit goes back to its defaults),
 *        23 IsLaserEnabled, 24 IsLocked, 25 IsReportEnabled.
 *   0x19 device info: 1 char[16] FirmwareVersion, 17 char[16] SerialNumber, 33 char[31] FriendlyName.
 *   0x26 calibration: 1 float Max_Current, 5 Max_Output_mW, 9 Threshold_Current, 13 Threshold_Output_mW;
 *        current and power convert along the line from 0 to the threshold and on to the maximum.
 *   0x01 reading: 1 byte IsTempGood (1), 2 byte LDCountDown (0), 3 byte ErrorCode (0).
 *   0x02 converted values: 1 float LDMON_mA, 5 float PDMON_mW, 9 float TEC_TEMP; the set point and
 *        its conversion while the laser is enabled, else 0 and 0; TEC_TEMP is TEC_SetTemp.
 *   0x40 reading and controls: 1 the 0x01 report (4 bytes), 5 the 0x0D report (26 bytes).
 * common_Read with a negative limit returns the input reports 0x01, 0x02, 0x0D, 0x40 in turn. */
#include <stdlib.h>
#include <string.h>

#define REPORT_LEN 64
#define HANDLE 1
#define SERIAL "M00401001"
#define ID_TEXT "S4FC stand-in"
#define AMBIENT 25.0

enum { CONTROLS = 0x0D, INFO = 0x19, CALIBRATION = 0x26, READING = 0x01, CONVERTED = 0x02, READING_CONTROLS = 0x40 };
enum { TEC_SET = 1, LD_SET = 5, USER_LIMIT = 9, INTENSITY = 13, ADJUST_CURRENT = 17, BLINKING = 18, AUTOLOCK = 19,
       START_FROM_LAST = 20, MW_ADJUST = 21, RESTORE = 22, LASER_ENABLED = 23, LOCKED = 24, CONTROLS_LEN = 26 };

static unsigned char reports[256][REPORT_LEN];
static int stored[256], is_open, echo, next_input;
static char password[32];

static float getf(int id, int at) { float v; memcpy(&v, reports[id] + at, 4); return v; }
static void setf(int id, int at, float v) { memcpy(reports[id] + at, &v, 4); }
static int ok(int hdl) { return is_open && hdl == HANDLE; }

static void store(const unsigned char *r) { memcpy(reports[r[0]], r, REPORT_LEN); stored[r[0]] = 1; }

static void restore_controls(void)
{
    int intensity = 8;
    memset(reports[CONTROLS], 0, REPORT_LEN);
    reports[CONTROLS][0] = CONTROLS;
    setf(CONTROLS, TEC_SET, 25.0f);
    memcpy(reports[CONTROLS] + INTENSITY, &intensity, 4);
    reports[CONTROLS][ADJUST_CURRENT] = 1;
    stored[CONTROLS] = 1;
}

static void init(void)
{
    if (stored[CONTROLS]) return;
    restore_controls();
    reports[INFO][0] = INFO;
    strcpy((char *)reports[INFO] + 1, "1.0.0");
    strcpy((char *)reports[INFO] + 17, SERIAL);
    stored[INFO] = 1;
    reports[CALIBRATION][0] = CALIBRATION;
    setf(CALIBRATION, 1, 200.0f);
    setf(CALIBRATION, 5, 50.0f);
    setf(CALIBRATION, 9, 20.0f);
    setf(CALIBRATION, 13, 2.0f);
    stored[CALIBRATION] = 1;
}

/* Along 0 -> threshold -> maximum of the calibration, from current to power or back. */
static double convert(double v, int to_power)
{
    double i_max = getf(CALIBRATION, 1), p_max = getf(CALIBRATION, 5), i_th = getf(CALIBRATION, 9), p_th = getf(CALIBRATION, 13);
    double x_th = to_power ? i_th : p_th, x_max = to_power ? i_max : p_max, y_th = to_power ? p_th : i_th, y_max = to_power ? p_max : i_max;
    return v <= x_th ? v * y_th / x_th : y_th + (v - x_th) * (y_max - y_th) / (x_max - x_th);
}

static double actual(int power)
{
    double sp = getf(CONTROLS, LD_SET);
    int in_current = reports[CONTROLS][ADJUST_CURRENT];
    if (!reports[CONTROLS][LASER_ENABLED]) return 0;
    return power == !in_current ? sp : convert(sp, power);
}

static void set_adjust_current(int on)
{
    on = on != 0;
    if (reports[CONTROLS][ADJUST_CURRENT] != on)
        setf(CONTROLS, LD_SET, (float)convert(getf(CONTROLS, LD_SET), !on));
    reports[CONTROLS][ADJUST_CURRENT] = on;
}

static int make_report(int id, unsigned char *r)
{
    memset(r, 0, REPORT_LEN);
    r[0] = id;
    if (id == READING) {
        r[1] = 1;
    } else if (id == READING_CONTROLS) {
        r[1] = READING;
        r[2] = 1;
        memcpy(r + 5, reports[CONTROLS], CONTROLS_LEN);
    } else if (id == CONVERTED) {
        float v[3] = { (float)actual(0), (float)actual(1), getf(CONTROLS, TEC_SET) };
        memcpy(r + 1, v, sizeof v);
    } else if (stored[id]) {
        memcpy(r, reports[id], REPORT_LEN);
    } else {
        return -1;
    }
    return REPORT_LEN;
}

static int text(char *b, const char *s) { strcpy(b, s); return (int)strlen(s); }

int common_List(char *b) { const char *ports = getenv("S4FC_PORTS"); init(); text(b, ports ? ports : SERIAL ",S4FC"); return 1; }
int common_Open(const char *sn, int nBaud, int timeout) { init(); if (strcmp(sn, SERIAL)) return -4; is_open = 1; return HANDLE; }
int common_Close(int hdl) { if (!ok(hdl)) return -1; is_open = 0; return 1; }
int common_Purge(int hdl, int flag) { return ok(hdl) ? 0 : -1; }

int common_Read(int hdl, unsigned char *b, int limit)
{
    static const int inputs[] = { READING, CONVERTED, CONTROLS, READING_CONTROLS };
    unsigned char r[REPORT_LEN];
    int n = limit < 0 ? -limit : limit;
    if (!ok(hdl)) return -1;
    if (limit >= 0) return 0;
    make_report(inputs[next_input], r);
    next_input = (next_input + 1) % 4;
    n = n < REPORT_LEN ? n : REPORT_LEN;
    memcpy(b, r, n);
    return n;
}

int s4fc_GetInputReportLength(int hdl, int *length) { if (!ok(hdl)) return -1; *length = REPORT_LEN; return 1; }
int s4fc_GetOutputReportLength(int hdl, int *length) { if (!ok(hdl)) return -1; *length = REPORT_LEN; return 1; }
int s4fc_GetReport(int hdl, unsigned char reportId, unsigned char *report) { return ok(hdl) ? make_report(reportId, report) : -1; }

int s4fc_SetReport(int hdl, const unsigned char *report)
{
    if (!ok(hdl)) return -1;
    store(report);
    if (report[0] == CONTROLS && report[RESTORE]) restore_controls();
    return REPORT_LEN;
}

static int set_byte(int hdl, int at, int v) { if (!ok(hdl)) return -1; reports[CONTROLS][at] = v != 0; return 1; }
static int set_float(int hdl, int at, double v) { if (!ok(hdl)) return -1; setf(CONTROLS, at, (float)v); return 1; }
static int get_byte(int hdl, int at, int *v) { if (!ok(hdl)) return -1; *v = reports[CONTROLS][at]; return 1; }
static int get_double(int hdl, double value, double *v) { if (!ok(hdl)) return -1; *v = value; return 1; }

int s4fc_SetAdjustmentMode(int hdl, int mode) { if (!ok(hdl)) return -1; set_adjust_current(mode); return 1; }
int s4fc_SetAdjustCurrentNotmW(int hdl, int state) { return s4fc_SetAdjustmentMode(hdl, state); }
int s4fc_SetLDOutputSetPoint(int hdl, double point) { return set_float(hdl, LD_SET, point); }
int s4fc_SetTempSetPoint(int hdl, double point) { return set_float(hdl, TEC_SET, point); }
int s4fc_SetUserCurrentLimit(int hdl, double limit) { return set_float(hdl, USER_LIMIT, limit); }
int s4fc_SetEnable(int hdl, int state) { return set_byte(hdl, LASER_ENABLED, state); }
int s4fc_SetStartFromLast(int hdl, int state) { return set_byte(hdl, START_FROM_LAST, state); }
int s4fc_SetMWRange(int hdl, int state) { return set_byte(hdl, MW_ADJUST, state); }
int s4fc_SetLock(int hdl, int state) { return set_byte(hdl, LOCKED, state); }
int s4fc_SetEnableBlinking(int hdl, int state) { return set_byte(hdl, BLINKING, state); }
int s4fc_SetAutoLock(int hdl, int state) { return set_byte(hdl, AUTOLOCK, state); }
int s4fc_SetECHO(int hdl, int state) { if (!ok(hdl)) return -1; echo = state != 0; return 1; }
int s4fc_SetDisplayIntensity(int hdl, int intensity) { if (!ok(hdl)) return -1; memcpy(reports[CONTROLS] + INTENSITY, &intensity, 4); return 1; }
int s4fc_SetRestore(int hdl) { if (!ok(hdl)) return -1; restore_controls(); return 1; }
int s4fc_SetPWD(int hdl, const char *pwd) { if (!ok(hdl)) return -1; strncpy(password, pwd, sizeof password - 1); return 1; }

int s4fc_SetFriendlyName(int hdl, const char *name)
{
    if (!ok(hdl)) return -1;
    memset(reports[INFO] + 33, 0, 31);
    strncpy((char *)reports[INFO] + 33, name, 30);
    return 1;
}

int s4fc_GetID(int hdl, char *id) { if (!ok(hdl)) return -1; text(id, ID_TEXT); return 1; }
int s4fc_GetFriendlyName(int hdl, char *name) { if (!ok(hdl)) return -1; memcpy(name, reports[INFO] + 33, 31); return 1; }
int s4fc_GetSerial(int hdl, char *serial) { if (!ok(hdl)) return -1; memcpy(serial, reports[INFO] + 17, 16); return 1; }
int s4fc_GetAdjustmentMode(int hdl, int *mode) { return get_byte(hdl, ADJUST_CURRENT, mode); }
int s4fc_GetAdjustCurrentNotmW(int hdl, int *state) { return get_byte(hdl, ADJUST_CURRENT, state); }
int s4fc_GetEnable(int hdl, int *state) { return get_byte(hdl, LASER_ENABLED, state); }
int s4fc_GetStartFromLast(int hdl, int *state) { return get_byte(hdl, START_FROM_LAST, state); }
int s4fc_GetMWRange(int hdl, int *state) { return get_byte(hdl, MW_ADJUST, state); }
int s4fc_GetLock(int hdl, int *state) { return get_byte(hdl, LOCKED, state); }
int s4fc_GetEnableBlinking(int hdl, int *state) { return get_byte(hdl, BLINKING, state); }
int s4fc_GetAutoLock(int hdl, int *state) { return get_byte(hdl, AUTOLOCK, state); }
int s4fc_GetECHO(int hdl, int *state) { if (!ok(hdl)) return -1; *state = echo; return 1; }
int s4fc_GetLaserTempStable(int hdl, int *state) { if (!ok(hdl)) return -1; *state = 1; return 1; }
int s4fc_GetInterlock(int hdl, int *state) { if (!ok(hdl)) return -1; *state = 1; return 1; }
int s4fc_GetDisplayIntensity(int hdl, int *intensity) { if (!ok(hdl)) return -1; memcpy(intensity, reports[CONTROLS] + INTENSITY, 4); return 1; }
int s4fc_GetLDOutputSetPoint(int hdl, double *point) { return get_double(hdl, getf(CONTROLS, LD_SET), point); }
int s4fc_GetTempSetPoint(int hdl, double *point) { return get_double(hdl, getf(CONTROLS, TEC_SET), point); }
int s4fc_GetUserCurrentLimit(int hdl, double *limit) { return get_double(hdl, getf(CONTROLS, USER_LIMIT), limit); }
int s4fc_GetActualCurrent(int hdl, double *point) { return get_double(hdl, actual(0), point); }
int s4fc_GetActualPower(int hdl, double *point) { return get_double(hdl, actual(1), point); }
int s4fc_GetLaserTemp(int hdl, double *temp) { return get_double(hdl, getf(CONTROLS, TEC_SET), temp); }
int s4fc_GetTECHeatsinkTemp(int hdl, double *temp) { return get_double(hdl, AMBIENT, temp); }
int s4fc_GetAbmientTemp(int hdl, double *temp) { return get_double(hdl, AMBIENT, temp); }
