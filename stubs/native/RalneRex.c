/*
 * Stand-in for RalneRex.dll, the native library through which 037's WRalneRex reaches the elbow
 * (the dynamic arm): built by gcc into bin/libRalneRex.so, which Mono finds for
 * [DllImport("RalneRex.dll")].
 *
 * It is the elbow as a device that holds what is written to it and returns it when read:
 * the connection, the program list (the nine standard programs and the programs saved under a
 * name), the program on the elbow, the settings (OfflineDataSet/OfflineDataGet; thresholds,
 * boosts, hand program and side are read from them), calibration, the signal and motion dumps,
 * the wizard state, the user data and the Bluetooth adapter's mode and name.
 * The real library reports to the editors by posting window messages to their windows
 * (SendWM2ActiveTab, SendWM2AllOpenedEditors, the replies to Connect and the dump blocks); a
 * native library cannot post to a Mono window, so the stand-in accepts those calls and posts
 * nothing. No Bluetooth adapter is attached: its port is 0 and it never answers.
 * Results: 0 is success, the codes below are failures (GetErrorString tells them).
 */
#include <stdio.h>
#include <string.h>

typedef int BOOL;

#define ERR_NOT_CONNECTED   1
#define ERR_NO_PROGRAM      2
#define ERR_STD_PROGRAM     3
#define ERR_FULL            4

/* Capacities that WRalneRex's buffers give: 1024 for a program name, 2048 for a text. */
#define PROGNAME_STRLEN 1024
#define ERROR_STRLEN    2048
#define NAMELEN         256
#define MAXPROGRAMS     64
#define STDPROGRAMS     9
#define MAXTABS         8

/* ValvoVik.sSettings: sequential, natural alignment, 4-byte BOOLs, 256-byte names. */
typedef struct {
	int nHandProgramNo;
	int nControlProgramElbow;
	int nControlProgramRotator;
	unsigned char byWarning;
	unsigned char bySynchron;
	unsigned char byRuleMatrixRowContent[8];
	int lRMTimerAuto;
	int lRMTimerCoco;
	int lRMTimerLT;
	unsigned char byElbowSpeed;
	int nRotatorSpeed;
	int nHandSpeedMHVPS;
	BOOL bHandIsMounted;
	BOOL bIsSpeedHand;
	BOOL bIsMHVPS;
	unsigned char byHandProgNo;
	int nHandSpeed;
	int nBoostElbowCH1;
	int nBoostElbowCH2;
	int nBoostHandCH1;
	int nBoostHandCH2;
	BOOL bEleOptHandClose;
	BOOL bEleOptRotatorPronation;
	BOOL bEleOptElbowFlexion;
	BOOL bEleOptRightSide;
	unsigned char byFeedbElbow;
	unsigned char byFeedbRotator;
	unsigned char byFeedbHand;
	unsigned char byThreshOFF;
	unsigned char byThreshON;
	unsigned char byThreshHIGH;
	unsigned char byThreshCoCoCh1;
	unsigned char byThreshCoCoCh2;
	unsigned char byThresh4ChCh1;
	unsigned char byThresh4ChCh2;
	char strInternalProgramName[NAMELEN];
	BOOL bStandardProgram;
	char strBluetoothID[NAMELEN];
	int nHandCPnumber;
	unsigned char byHandMainVersion;
	unsigned char byHandSubVersion;
	int nElbowCPnumber;
	unsigned char byElbowMainVersion;
	unsigned char byElbowSubVersion;
	int nStdProgramNo;
} sSettings;

typedef struct {
	BOOL used;
	char name[NAMELEN];
	BOOL std;
	int stdNo;
	sSettings settings;
} Program;

static struct {
	int initialised;
	BOOL connected;
	Program programs[MAXPROGRAMS];
	int current;			/* zero-based index of the program on the elbow, -1: none */
	sSettings settings;
	char btName[NAMELEN];
	BOOL calibrating;
	BOOL calibrated;
	BOOL signalDump;
	BOOL motionDump;
	BOOL wizardWanted;
	unsigned char setupWizardState;
	unsigned char securityLevel;
	BOOL uiLock;
	unsigned char language;
	char userName[NAMELEN], attention[NAMELEN], company[NAMELEN];
	int tabs[MAXTABS];
	int obbaMode;
	char obbaName[NAMELEN];
	unsigned char *emgBuffer;
	int emgBufferLen;
} elb;

static void copy(char *dest, const char *src, size_t size)
{
	if (!dest)
		return;
	strncpy(dest, src ? src : "", size - 1);
	dest[size - 1] = '\0';
}

static void init(void)
{
	int i;

	if (elb.initialised)
		return;
	elb.initialised = 1;
	elb.current = -1;
	/* Index 0 is no program (the editors take it for "none"): standard program n has index n. */
	for (i = 1; i <= STDPROGRAMS; i++) {
		elb.programs[i].used = 1;
		elb.programs[i].std = 1;
		elb.programs[i].stdNo = i;
		snprintf(elb.programs[i].name, NAMELEN, "Standard program %d", i);
	}
	elb.settings.nHandProgramNo = -1;
	elb.settings.nControlProgramElbow = -1;
	elb.settings.nControlProgramRotator = -1;
	elb.settings.nStdProgramNo = -1;
}

static Program *program(int zb)
{
	init();
	if (zb <= 0 || zb >= MAXPROGRAMS || !elb.programs[zb].used)
		return NULL;
	return &elb.programs[zb];
}

long long GetErrorString(int code, char *buffer)
{
	const char *text = "";

	switch (code) {
	case 0: break;
	case ERR_NOT_CONNECTED: text = "The elbow is not connected."; break;
	case ERR_NO_PROGRAM: text = "There is no such program."; break;
	case ERR_STD_PROGRAM: text = "A standard program cannot be changed."; break;
	case ERR_FULL: text = "There is no room for another program."; break;
	default: text = "Unknown error."; break;
	}
	copy(buffer, text, ERROR_STRLEN);
	return 0;
}

/* ---- programs ---- */

int IniProgramGetCount(int *count)
{
	int i, n = 0;

	init();
	for (i = 0; i < MAXPROGRAMS; i++)
		n += elb.programs[i].used;
	*count = n;
	return 0;
}

/* The nth program of the list (nZbIndVolatile), with its lasting index nZbInd. */
int IniProgramGetAt(int nth, int *zb, char *name, BOOL *isStd, int *programNo, BOOL *reserved)
{
	int i;

	init();
	for (i = 0; i < MAXPROGRAMS; i++) {
		if (!elb.programs[i].used)
			continue;
		if (nth-- == 0) {
			*zb = i;
			copy(name, elb.programs[i].name, PROGNAME_STRLEN);
			*isStd = elb.programs[i].std;
			*programNo = elb.programs[i].stdNo;
			*reserved = 0;
			return 0;
		}
	}
	return ERR_NO_PROGRAM;
}

/* The program on the elbow; none gives index -1 and an empty name. */
int IniProgramGetCurrent(int *zb, char *name, BOOL *isStd, int *stdNo, BOOL *differ, unsigned char logging)
{
	Program *p = program(elb.current);

	(void)logging;
	*zb = p ? elb.current : -1;
	copy(name, p ? p->name : "", PROGNAME_STRLEN);
	*isStd = p ? p->std : 0;
	*stdNo = p && p->std ? p->stdNo : -1;
	*differ = 0;
	return 0;
}

static int save(int *zb, char *name, BOOL *created, const sSettings *settings)
{
	int i, free = -1;

	init();
	*created = 0;
	for (i = 1; i < MAXPROGRAMS; i++) {
		if (!elb.programs[i].used) {
			if (free < 0)
				free = i;
		} else if (strcmp(elb.programs[i].name, name) == 0) {
			if (elb.programs[i].std)
				return ERR_STD_PROGRAM;
			break;
		}
	}
	if (i == MAXPROGRAMS) {
		if (free < 0)
			return ERR_FULL;
		i = free;
		*created = 1;
	}
	elb.programs[i].used = 1;
	elb.programs[i].std = 0;
	elb.programs[i].stdNo = 0;
	copy(elb.programs[i].name, name, NAMELEN);
	elb.programs[i].settings = *settings;
	copy(elb.programs[i].settings.strInternalProgramName, name, NAMELEN);
	*zb = i;
	return 0;
}

/* Saves the elbow's settings as a program under the name; the elbow then runs that program. */
int IniProgramSave(int *zb, char *name, BOOL *created)
{
	int err;

	init();
	if (!elb.connected)
		return ERR_NOT_CONNECTED;
	err = save(zb, name, created, &elb.settings);
	if (err == 0)
		elb.current = *zb;
	return err;
}

/* As IniProgramSave; in offline data mode the given settings are saved and nothing is connected. */
int IniProgramSaveEx(int *zb, char *name, BOOL *created, BOOL offline, sSettings settings)
{
	init();
	if (!offline)
		return IniProgramSave(zb, name, created);
	return save(zb, name, created, &settings);
}

/* Uploads a program to the elbow. */
int IniProgramSaveToElbow(int zb)
{
	Program *p = program(zb);

	if (!elb.connected)
		return ERR_NOT_CONNECTED;
	if (!p)
		return ERR_NO_PROGRAM;
	elb.current = zb;
	if (!p->std) {
		elb.settings = p->settings;
	}
	elb.settings.bStandardProgram = p->std;
	elb.settings.nStdProgramNo = p->std ? p->stdNo : -1;
	copy(elb.settings.strInternalProgramName, p->name, NAMELEN);
	return 0;
}

int IniProgramRemove(int zb)
{
	Program *p = program(zb);

	if (!p)
		return ERR_NO_PROGRAM;
	if (p->std)
		return ERR_STD_PROGRAM;
	memset(p, 0, sizeof(*p));
	if (elb.current == zb)
		elb.current = -1;
	return 0;
}

int OvertakeCustProgsFromOldElbSft(int *converted)
{
	*converted = 0;
	return 0;
}

int TMEM_UpdateUserData(char *programName)
{
	(void)programName;
	return 0;
}

int IniProgramBtnStateSet(int tab, BOOL enSave, BOOL enSaveAs, BOOL enDelete, BOOL showSave, BOOL showSaveAs, BOOL showDelete)
{
	(void)tab; (void)enSave; (void)enSaveAs; (void)enDelete; (void)showSave; (void)showSaveAs; (void)showDelete;
	return 0;
}

/* ---- settings ---- */

int OfflineDataGet(sSettings *settings)
{
	init();
	*settings = elb.settings;
	return 0;
}

int OfflineDataSet(char *btName, sSettings settings)
{
	init();
	elb.settings = settings;
	copy(elb.btName, btName, NAMELEN);
	return 0;
}

int DataGet_StaticThresholds(unsigned char *off, unsigned char *on, unsigned char *high)
{
	init();
	*off = elb.settings.byThreshOFF;
	*on = elb.settings.byThreshON;
	*high = elb.settings.byThreshHIGH;
	return 0;
}

static int threshold(unsigned char value, unsigned char *th100, unsigned char *th255)
{
	*th100 = (unsigned char)(value * 100 / 255);
	*th255 = value;
	return 0;
}

int GetThresholdShortCoCoCh1(unsigned char *a, unsigned char *b) { init(); return threshold(elb.settings.byThreshCoCoCh1, a, b); }
int GetThresholdShortCoCoCh2(unsigned char *a, unsigned char *b) { init(); return threshold(elb.settings.byThreshCoCoCh2, a, b); }
int GetThreshold4ChProcCh1(unsigned char *a, unsigned char *b) { init(); return threshold(elb.settings.byThresh4ChCh1, a, b); }
int GetThreshold4ChProcCh2(unsigned char *a, unsigned char *b) { init(); return threshold(elb.settings.byThresh4ChCh2, a, b); }

int BoostElbowCh1Get(int *v) { init(); *v = elb.settings.nBoostElbowCH1; return 0; }
int BoostElbowCh2Get(int *v) { init(); *v = elb.settings.nBoostElbowCH2; return 0; }
int BoostHandCh1Get(int *v) { init(); *v = elb.settings.nBoostHandCH1; return 0; }
int BoostHandCh2Get(int *v) { init(); *v = elb.settings.nBoostHandCH2; return 0; }
int BoostRotatorGet(int *v) { init(); *v = elb.settings.nRotatorSpeed; return 0; }
int HandProgramNoGet(int *v) { init(); *v = elb.settings.nHandProgramNo; return 0; }

int CarriedAtRightSide(BOOL *right)
{
	init();
	*right = elb.settings.bEleOptRightSide;
	return 0;
}

int GetBatteryPercentage(unsigned char *percentage, BOOL useBuffer, BOOL aliveCmd)
{
	(void)useBuffer; (void)aliveCmd;
	*percentage = 100;
	return elb.connected ? 0 : ERR_NOT_CONNECTED;
}

int RuleMatrix_GetWidth(int *width)
{
	*width = 0;
	return 0;
}

/* ---- connection, calibration, dumps ---- */

int Connect(void)
{
	init();
	elb.connected = 1;
	return 0;
}

int Disconnect(void)
{
	elb.connected = 0;
	elb.calibrating = elb.signalDump = elb.motionDump = 0;
	return 0;
}

int Connected(BOOL *connected)
{
	*connected = elb.connected;
	return 0;
}

int OnWatchConnection(void) { return 0; }
int OnWatchConnectionStart(void) { return 0; }
int OnWatchConnectionStop(void) { return 0; }

/* Calibrating runs the motion dump; its end leaves the elbow calibrated. */
int Calibrate(BOOL start)
{
	if (!elb.connected)
		return ERR_NOT_CONNECTED;
	if (elb.calibrating && !start)
		elb.calibrated = 1;
	elb.calibrating = elb.motionDump = start;
	return 0;
}

int CalibrationStateGet(BOOL *calibrated, BOOL buffered)
{
	(void)buffered;
	*calibrated = elb.calibrated;
	return 0;
}

int SignalDumpStart(BOOL start)
{
	if (!elb.connected)
		return ERR_NOT_CONNECTED;
	elb.signalDump = start;
	return 0;
}

int SignalDumpRunning(BOOL *running)
{
	*running = elb.signalDump;
	return 0;
}

int DumpStopAnyWait(void)
{
	elb.signalDump = 0;
	return 0;
}

int MotionDumpStart(BOOL start)
{
	if (!elb.connected)
		return ERR_NOT_CONNECTED;
	elb.motionDump = start;
	if (!start)
		elb.calibrating = 0;
	return 0;
}

int MotionDumpRunning(BOOL *running)
{
	*running = elb.motionDump;
	return 0;
}

/* ---- editors, wizard, user ---- */

int Create(int tab, void *hwnd)
{
	int i;

	(void)hwnd;
	for (i = 0; i < MAXTABS; i++) {
		if (elb.tabs[i] == tab)
			return 0;
	}
	for (i = 0; i < MAXTABS; i++) {
		if (elb.tabs[i] == 0) {
			elb.tabs[i] = tab;
			return 0;
		}
	}
	return ERR_FULL;
}

int Clean(int tab, BOOL *allClosed)
{
	int i, open = 0;

	for (i = 0; i < MAXTABS; i++) {
		if (elb.tabs[i] == tab)
			elb.tabs[i] = 0;
		open += elb.tabs[i] != 0;
	}
	*allClosed = open == 0;
	return 0;
}

int OnTabWindowShow(int tab) { (void)tab; return 0; }
int OnTabWindowHide(int tab) { (void)tab; return 0; }
int PaintCurrentTab(void) { return 0; }
int RefreshTranslation(int tab, unsigned char visible) { (void)tab; (void)visible; return 0; }
int WndCtrlPass(int code, void *hwnd) { (void)code; (void)hwnd; return 0; }
int SendWM2ActiveTab(int msg, int wParam, int lParam) { (void)msg; (void)wParam; (void)lParam; return 0; }
int SendWM2AllOpenedEditors(int msg, int wParam, int lParam) { (void)msg; (void)wParam; (void)lParam; return 0; }
int IndicateElbCommEvent(int msg, int wParam, int lParam) { (void)msg; (void)wParam; (void)lParam; return 0; }
int DrawEMGsignal(int tab, int hwnd) { (void)tab; (void)hwnd; return 0; }
int BtnEMGsaveEnable(BOOL enable) { (void)enable; return 0; }
long long SetTextItem(int code, int target, char *text) { (void)code; (void)target; (void)text; return 0; }

long long SetCurrentLanguage(unsigned char language)
{
	elb.language = language;
	return 0;
}

int WizardWantedStateGet(BOOL *wanted)
{
	*wanted = elb.wizardWanted;
	return 0;
}

int WizardWantedStateSet(BOOL wanted)
{
	elb.wizardWanted = wanted;
	return 0;
}

int SetupTabWizardStateSet(unsigned char state)
{
	elb.setupWizardState = state;
	return 0;
}

int UserData_Set(char *userName, char *attention, char *company)
{
	copy(elb.userName, userName, NAMELEN);
	copy(elb.attention, attention, NAMELEN);
	copy(elb.company, company, NAMELEN);
	return 0;
}

int SecurityLevelSet(unsigned char level)
{
	elb.securityLevel = level;
	return 0;
}

int TempUILock_Set(BOOL lock)
{
	elb.uiLock = lock;
	return 0;
}

/* Logging is off: nothing is written. */
long long Log(char *text) { (void)text; return 0; }
int LogStateGet(BOOL *on) { *on = 0; return 0; }
int LogTabs(BOOL *on) { *on = 0; return 0; }
int OBBAlog(char *text, BOOL overwrite, BOOL newLine) { (void)text; (void)overwrite; (void)newLine; return 0; }
int OBBAlogStateGet(BOOL *on) { *on = 0; return 0; }
int OBBAlogStateAllGet(BOOL *on) { *on = 0; return 0; }

/* ---- shared buffers ---- */

int EMGBufferSet(unsigned char *buffer, int length)
{
	elb.emgBuffer = buffer;
	elb.emgBufferLen = buffer ? length : 0;
	return 0;
}

int MyoBoyDrawLastSignals(unsigned char *data) { (void)data; return 0; }

/* Copies the block that follows the 8-byte header (count in bytes 4..7) into the part buffer. */
int BufferOffsetCut(unsigned char *entire, unsigned char *part, int *size)
{
	int n = entire[4] | entire[5] << 8 | entire[6] << 16 | entire[7] << 24;

	if (n > *size)
		n = *size;
	if (n < 0)
		n = 0;
	memcpy(part, entire + 8, n);
	*size = n;
	return 0;
}

/* ---- Bluetooth adapter (none attached) ---- */

int OBBA_PortOpened(int *port) { *port = 0; return 0; }
int OBBA_ClosePorts(void) { elb.obbaMode = 0; return 0; }
int OBBA_DataSend(unsigned char *data, int length, int bufferLength) { (void)data; (void)length; (void)bufferLength; return 0; }

int OBBA_FeedbFetch(unsigned char *data, int bufferLength, int *fetched)
{
	(void)data; (void)bufferLength;
	*fetched = 0;
	return 0;
}

int OBBA_Switch2CmdMode(void) { if (elb.obbaMode) elb.obbaMode = 1; return 0; }
int OBBA_Switched2DataMode(void) { if (elb.obbaMode) elb.obbaMode = 2; return 0; }

/* DSR high: no Bluetooth link. */
int OBBA_DSRgetState(BOOL *high) { *high = 1; return 0; }
int OBBA_modeGet(int *mode) { *mode = elb.obbaMode; return 0; }
int OBBA_modeSet(int mode) { elb.obbaMode = mode; return 0; }

int OBBA_SetBluetoothName(char *name)
{
	copy(elb.obbaName, name, NAMELEN);
	return 0;
}

int OBBA_ConnectionCancelled(void) { return 0; }
