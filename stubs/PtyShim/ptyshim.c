/* Stand-in for the modem-control lines (DTR, RTS, CTS, ...) of real serial hardware, for tests that
 * put a pseudo-terminal where a serial port would be. Mono's SerialPort sets and reads those lines
 * with the TIOCM* ioctls when it opens a port; a pty has no such lines and refuses them (ENOTTY),
 * so Open fails with "Inappropriate ioctl for device". Loaded with LD_PRELOAD, this lets those
 * refusals pass as success (lines read as all off); every other ioctl is left as it is.
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl (tests/Tests.csproj does it after build). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r < 0 && errno == ENOTTY && (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return r;
}
