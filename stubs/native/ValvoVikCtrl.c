/*
 * Stand-in for ValvoVikCtrl, the native EMG library of 037's ElbbowEMG, ElbowEditor and
 * EMGDlgForm and of 063's ValvoVikPrinting: built by gcc into bin/libValvoVikCtrl.so, which Mono
 * finds for [DllImport("ValvoVikCtrl")].
 *
 * The real library draws the EMG traces into the windows it is given. A native library cannot
 * draw into a Mono window, so the stand-in draws nothing; it keeps, per trace slot, what is set
 * and returns it when read: the buffer the trace shows (SetEMGProp), the data copied or drawn
 * into it, position, zoom, boosts, thresholds, dump type, amputation side and electrode
 * settings, and the print buffer and parameters.
 */
#include <stdlib.h>
#include <string.h>

#define SLOTS 16
#define NONE  0xFF

typedef struct {
	int used;
	int viewTime;
	unsigned char *buffer;	/* the caller's pinned buffer */
	int size;
	int written;		/* bytes drawn into the buffer so far */
	unsigned char block;
	double blockTime;
	short pos;
	unsigned char zoom;
	double boost[2];
	unsigned char th[256];
	int thColor[256];
	unsigned char dumpType;
	unsigned char side;
	double ele[2];
} Slot;

static Slot slots[SLOTS];
static unsigned char *printBuffer;
static int printLength, printFrom, printTo, printColor, printAmp;

static Slot *slot(unsigned char idx)
{
	return idx < SLOTS && slots[idx].used ? &slots[idx] : NULL;
}

/* Sets up trace idx (a new slot when idx is not in use) on a buffer and returns its slot. */
unsigned char SetEMGProp(unsigned char idx, int viewTime, unsigned char *emg, int size, unsigned char block, double blockTime)
{
	Slot *s = slot(idx);
	int i;

	if (!s) {
		for (i = 0; i < SLOTS && slots[i].used; i++)
			;
		if (i == SLOTS)
			return NONE;
		idx = (unsigned char)i;
		s = &slots[i];
		memset(s, 0, sizeof(*s));
		s->used = 1;
		s->zoom = 4;
		s->boost[0] = s->boost[1] = 1.0;
		s->side = 0;
	}
	s->viewTime = viewTime;
	s->buffer = emg;
	s->size = emg ? size : 0;
	s->written = 0;
	s->block = block;
	s->blockTime = blockTime;
	return idx;
}

unsigned char Destroy(unsigned char idx)
{
	Slot *s = slot(idx);

	if (s)
		memset(s, 0, sizeof(*s));
	return 0;
}

/* -1 reads the position. */
short SetEMGPos(unsigned char idx, short pos)
{
	Slot *s = slot(idx);

	if (!s)
		return pos;
	if (pos != -1)
		s->pos = pos;
	return s->pos;
}

/* 0xFF reads the zoom. */
unsigned char SetEMGZoom(unsigned char idx, unsigned char zoom)
{
	Slot *s = slot(idx);

	if (!s)
		return zoom;
	if (zoom != NONE)
		s->zoom = zoom;
	return s->zoom;
}

/* A negative gain reads the boost of electrode ele (0 or 1). */
double SetEMGBoost(unsigned char idx, unsigned char ele, double val)
{
	Slot *s = slot(idx);

	if (!s || ele > 1)
		return val;
	if (val >= 0)
		s->boost[ele] = val;
	return s->boost[ele];
}

void SetEMGTH(unsigned char idx, unsigned char code, unsigned char val, int color)
{
	Slot *s = slot(idx);

	if (s) {
		s->th[code] = val;
		s->thColor[code] = color;
	}
}

void SetDumpType(unsigned char idx, unsigned char code)
{
	Slot *s = slot(idx);

	if (s)
		s->dumpType = code;
}

/* 255 reads the side. */
unsigned char SetAmputationSide(unsigned char idx, unsigned char side)
{
	Slot *s = slot(idx);

	if (!s)
		return side;
	if (side != NONE)
		s->side = side;
	return s->side;
}

/* inp 1 reads the two electrode settings into ele, 0 stores them. */
void ArchiveEleSetting(unsigned char idx, unsigned char inp, double *ele)
{
	Slot *s = slot(idx);

	if (!s || !ele)
		return;
	if (inp) {
		ele[0] = s->ele[0];
		ele[1] = s->ele[1];
	} else {
		s->ele[0] = ele[0];
		s->ele[1] = ele[1];
	}
}

static void put(Slot *s, const unsigned char *data, int n)
{
	if (!s->buffer || !data || n <= 0)
		return;
	if (n > s->size)
		n = s->size;
	if (s->written + n > s->size)
		s->written = 0;
	memcpy(s->buffer + s->written, data, n);
	s->written += n;
}

/* Copies a whole recording into the trace's buffer. */
void CopyEMGData(unsigned char idx, unsigned char *data)
{
	Slot *s = slot(idx);

	if (s && s->buffer && data) {
		memcpy(s->buffer, data, s->size);
		s->written = s->size;
	}
}

void SetEMGData(unsigned char idx, unsigned char *data, int n)
{
	Slot *s = slot(idx);

	if (s) {
		s->written = 0;
		put(s, data, n);
	}
}

/* Appends n bytes of a dump block (from iData on) to the trace's buffer; 1 when taken. */
unsigned char DrawEMGData(unsigned char idx, void *hwnd, unsigned char *buffer, unsigned char *data, int iData, int n)
{
	Slot *s = slot(idx);

	(void)hwnd;
	if (!s || !data || n <= 0)
		return 0;
	if (buffer)
		s->buffer = buffer;
	put(s, data + iData, n);
	return 1;
}

void ClearEMGData(unsigned char idx, unsigned char *emg)
{
	Slot *s = slot(idx);

	if (s && emg)
		memset(emg, 0, s->size);
	if (s)
		s->written = 0;
}

/* Takes the samples of an imported file into the given buffer. */
void ImportFromPaula(unsigned char idx, unsigned char *from, int nFrom, unsigned char *to, int nTo)
{
	(void)idx;
	if (from && to)
		memcpy(to, from, nFrom < nTo ? nFrom : nTo);
}

void SetEMGEle(unsigned char idx, void *ele) { (void)idx; (void)ele; }
void SetEMGInfo(unsigned char idx, void *hwnd, unsigned char *data, unsigned char *result) { (void)idx; (void)hwnd; (void)data; (void)result; }
void SetWizardWnd(void *parent, void *me, int x, int y) { (void)parent; (void)me; (void)x; (void)y; }
void PaintEMG(int viewTime, unsigned char idx, void *hwnd, unsigned char *emg, unsigned char refresh) { (void)viewTime; (void)idx; (void)hwnd; (void)emg; (void)refresh; }
void PaintEMGFeedBack(int viewTime, unsigned char idx, void *hwnd, unsigned char *emg, void *font) { (void)viewTime; (void)idx; (void)hwnd; (void)emg; (void)font; }

unsigned char PreviewEMG(int viewTime, unsigned char idx, void *hwnd, unsigned char *data, unsigned char mode, unsigned char refmode)
{
	(void)viewTime; (void)hwnd; (void)data; (void)mode; (void)refmode;
	return idx;
}

/* ---- printing ---- */

/* Keeps a copy of the samples: the caller's array is only fixed in memory during the call. */
void SetEMGPrintBuffer(int viewTime, unsigned char *buffer, int n, unsigned char block, double time)
{
	(void)viewTime; (void)block; (void)time;
	free(printBuffer);
	printBuffer = n > 0 ? malloc(n) : NULL;
	printLength = printBuffer ? n : 0;
	if (printBuffer)
		memcpy(printBuffer, buffer, n);
}

/* Exchanges the print parameters: stores the given range, colour and side and hands back the
 * ones stored before, so the editor sets them and the report reads them. */
unsigned char SetEMGPrintParam(int *from, int *to, int *color, int *amp)
{
	int f = printFrom, t = printTo, c = printColor, a = printAmp;

	printFrom = *from;
	printTo = *to;
	printColor = *color;
	printAmp = *amp;
	*from = f;
	*to = t;
	*color = c;
	*amp = a;
	return 0;
}

/* Sample idx of the print buffer. */
unsigned char GetEMGPrintValues(int idx)
{
	if (!printBuffer || idx < 0 || idx >= printLength)
		return 0;
	return printBuffer[idx];
}
