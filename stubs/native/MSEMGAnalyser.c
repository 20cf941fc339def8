/*
 * Stand-in for MSEMGAnalyser.dll, the EMG analyser library that 055's JobImport loads from the
 * job type's folder (LoadLibrary/GetProcAddress: SetEMGBuffer, SetEMGProp, ConvertData) to take
 * over Myosoft recordings: built by gcc into bin/libMSEMGAnalyser.so.
 * It keeps the buffers it is given: ConvertData copies a recording into the buffer registered
 * with SetEMGProp, unconverted; the header buffer of SetEMGBuffer is left as it is.
 */
#include <string.h>

static unsigned char *header;
static int headerLength;
static unsigned char *target;
static int targetLength;

void SetEMGBuffer(unsigned char *buffer, int length)
{
	header = buffer;
	headerLength = length;
}

/* Registers the buffer that ConvertData fills; the one index it hands out is 0. */
unsigned char SetEMGProp(int idx, unsigned char *emg, int size, int block, double blockTime)
{
	(void)idx; (void)block; (void)blockTime;
	target = emg;
	targetLength = emg ? size : 0;
	return 0;
}

void ConvertData(unsigned char idx, int from, unsigned char *data, long long n)
{
	(void)idx;
	if (!target || !data || from < 0 || n <= 0)
		return;
	if (n > targetLength - from)
		n = targetLength - from;
	if (n > 0)
		memcpy(target + from, data, (size_t)n);
}
