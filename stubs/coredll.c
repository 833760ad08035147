/* Stand-in for coredll, Windows CE's core library, with the functions WindowHelper
   P/Invokes. CreateMutexW gives a real single-instance lock between processes: an abstract
   Unix socket bound under the mutex's name (Mono passes it as UTF-8), held until the process
   ends. Its last error is left in errno, which Mono saves for Marshal.GetLastWin32Error.
   GetCapture and SetForegroundWindow are plain: this host has no window to hand on. */
#include <errno.h>
#include <stddef.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>

#define ERROR_ALREADY_EXISTS 183

void *GetCapture(void)
{
	return NULL;
}

int SetForegroundWindow(void *hWnd)
{
	return hWnd != NULL;
}

/* Returns a non-zero handle; the last error then tells whether another holder exists. */
int CreateMutexW(void *attributes, int initialOwner, const char *name)
{
	struct sockaddr_un addr;
	size_t len = strlen(name);
	int fd = socket(AF_UNIX, SOCK_STREAM, 0);
	int error = 0;

	(void)attributes;
	(void)initialOwner;
	if (fd < 0)
		return 0;
	if (len > sizeof(addr.sun_path) - 20)
		len = sizeof(addr.sun_path) - 20;
	memset(&addr, 0, sizeof(addr));
	addr.sun_family = AF_UNIX;
	memcpy(addr.sun_path + 1, "coredll-mutex-", 14);
	memcpy(addr.sun_path + 15, name, len);
	if (bind(fd, (struct sockaddr *)&addr, offsetof(struct sockaddr_un, sun_path) + 15 + len) != 0)
		error = errno == EADDRINUSE ? ERROR_ALREADY_EXISTS : errno;
	errno = error;
	return fd + 1;
}
