/* Stand-in for the maker's native dial-up DLL (localdll): rasDial takes "item;user;password;",
 * dials nothing (this machine is on a LAN), answers 0 and remembers the connection; rasHangup forgets it. */
#include <string.h>

static char connected_item[256];
static int connected = 0;

int rasDial(signed char *byteCnt, int nSize)
{
	const char *text = (const char *)byteCnt;
	int fields = 0, i, itemLen = -1;
	for (i = 0; i < nSize; i++) {
		if (text[i] == ';') {
			if (fields == 0)
				itemLen = i;
			fields++;
		}
	}
	if (fields < 3 || itemLen <= 0 || itemLen >= (int)sizeof(connected_item))
		return 87; /* ERROR_INVALID_PARAMETER */
	memcpy(connected_item, text, itemLen);
	connected_item[itemLen] = 0;
	connected = 1;
	return 0;
}

int rasHangup(void)
{
	if (!connected)
		return 6; /* ERROR_INVALID_HANDLE: no connection to hang up */
	connected = 0;
	connected_item[0] = 0;
	return 0;
}
