/*
 * Stand-in for the modem lines that a pseudo-terminal lacks, only for running the debugger here.
 * Mono's SerialPort.Open sets DTR and RTS through ioctl TIOCMGET/TIOCMBIS/TIOCMBIC/TIOCMSET,
 * which a pseudo-terminal (the board stand-in's port) refuses with ENOTTY, so Open throws
 * "Inappropriate ioctl for device". Loaded with LD_PRELOAD, this answers those four requests
 * with success (TIOCMGET reading 0) when the real call fails with ENOTTY; every other call is
 * passed on as it is.
 *
 * gcc -shared -fPIC -o ptyserial.so ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (real_ioctl == NULL)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMBIS
			|| request == TIOCMBIC || request == TIOCMSET)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return result;
}
