/*
 * ptyhelper.c -- part of the gas-detector stand-in (stubs/device).
 * Written for this project because no detector is attached here.
 *
 * LD_PRELOAD helper: Mono's SerialPort.Open() sets the DTR/RTS modem lines
 * with TIOCMGET/TIOCMSET, which a pseudo-terminal refuses with ENOTTY.
 * This wraps ioctl() and, ONLY when the real call fails with ENOTTY for
 * TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC, reports success (TIOCMGET: no lines
 * set). Every other call is passed through unchanged.
 *
 * Build: gcc -shared -fPIC -o ptyhelper.so ptyhelper.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real_ioctl;
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");

    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET ||
         request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}
