/*
 * Stand-in for OBR6RUNT.dll, the licence library that 039's WOBR6RUNT calls (built by gcc into
 * bin/libOBR6RUNT.so, which Mono finds for [DllImport("OBR6RUNT.dll")]).
 *
 * It holds no licence and grants none: it answers as a library on an install that was never
 * registered. Settings and the user's data are accepted and forgotten, the settings read back
 * empty; every licence question (licence check, key validation, edition, user code, licence
 * key, expiry, the registered user's data, the list of installed licences) is refused with
 * "product not registered", a key with "wrong licence code", and the registration cannot be
 * sent, printed or previewed.
 * The program then runs as an unlicensed install.
 */
#include <stdio.h>
#include <string.h>

/* The result codes that WOBR6RUNT.GetException tells apart (0 is success). */
#define OB_WRONG_LICENCE_CODE     ((int)0x80000033)
#define OB_PRODUCT_NOT_REGISTERED ((int)0x80100216)
/* Any other failure: what the stand-in cannot do. */
#define OB_NOT_AVAILABLE          ((int)0x80004001)

/* WOBR6RUNT gives ErrorString a buffer of 2048 characters. */
#define ERROR_STRLEN 2048

static int empty(char *buffer)
{
	if (buffer)
		buffer[0] = '\0';
	return 0;
}

int GetErrorString(int code, char *buffer)
{
	const char *text;

	switch (code) {
	case OB_WRONG_LICENCE_CODE:
		text = "The licence key is not valid.";
		break;
	case OB_PRODUCT_NOT_REGISTERED:
		text = "The product is not registered.";
		break;
	default:
		text = "Not available: the licence library is a stand-in.";
		break;
	}
	if (buffer)
		snprintf(buffer, ERROR_STRLEN, "%s (OBR6RUNT stand-in, error 0x%08X)", text, (unsigned int)code);
	return 0;
}

/* Settings and user data: accepted, not kept. */
int SetLogfile(const char *value) { return 0; }
int SetPath(const char *value) { return 0; }
int SetVersion(const char *value) { return 0; }
int SetPCversion(const char *value) { return 0; }
int SetEditions(const char *value) { return 0; }
int SetAppName(const char *value) { return 0; }
int SetAppCode(const char *value) { return 0; }
int SetLanguage(const char *value) { return 0; }
int SetProductID(int value) { return 0; }
int SetUserDataValue(const char *key, const char *value) { return 0; }
int SaveProductCode(const char *value) { return 0; }

/* Stored texts: none. */
int GetAppName(char *buffer) { return empty(buffer); }
int GetAppCode(char *buffer) { return empty(buffer); }
int GetProductCode(char *buffer) { return empty(buffer); }
int GetUnfinishedRegistration(char *buffer) { return empty(buffer); }

/* A product code names no product the stand-in knows: product ID 0. */
int GetProductID(const char *productCode, int *productID)
{
	if (productID)
		*productID = 0;
	return 0;
}

/* Licence questions and the registered user's data: refused. */
int GetUserDataValue(const char *key, char *value) { empty(value); return OB_PRODUCT_NOT_REGISTERED; }
int CheckLicense(void) { return OB_PRODUCT_NOT_REGISTERED; }
int ValidateRegistration(const char *licenceKey) { return OB_WRONG_LICENCE_CODE; }
int GetCurrentEdition(int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int GetUserCode(char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int GetLicenseKey(char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int HasExpiryData(int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int GetExpiryDate(char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int GetExpiryFlag(int *value) { return OB_PRODUCT_NOT_REGISTERED; }

int AL_GetCount(int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int AL_ProductID(int index, int *productID) { return OB_PRODUCT_NOT_REGISTERED; }
int AL_AppName(int productID, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int AL_UserCode(int productID, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int AL_ExpiryDate(int productID, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int AL_VoluntaryReg(int productID, int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int AL_ExpiryFlags(int productID, int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int AL_IsCurrentEdition(int productID, int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int ALVH_GetCount(int productID, int *value) { return OB_PRODUCT_NOT_REGISTERED; }
int ALVH_GetVersion(int productID, int index, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int ALVH_GetLicenseKey(int productID, int index, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int ALVH_GetLicenseKeyEx(int productID, const char *version, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int ALVH_GetProductCode(int productID, int index, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }
int ALVH_GetProductCodeEx(int productID, const char *version, char *buffer) { empty(buffer); return OB_PRODUCT_NOT_REGISTERED; }

/* Sending the registration and the DLL's test entry: not available. */
int SendRegistration2Printer(void) { return OB_NOT_AVAILABLE; }
int SendRegistration2Clipboard(void) { return OB_NOT_AVAILABLE; }
int SendRegistrationByEmail(void) { return OB_NOT_AVAILABLE; }
int PreviewRegistration(void) { return OB_NOT_AVAILABLE; }
int Test(int value, char *buffer) { return OB_NOT_AVAILABLE; }
