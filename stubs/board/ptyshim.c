/*
 * Stand-in part of the serial line to the battery board: no serial adapter is attached here, the
 * line is a pair of pseudo-terminals joined by socat. A pseudo-terminal has no modem lines, so the
 * modem-line ioctls that Mono's SerialPort sends on Open() (DTR/RTS) fail with ENOTTY
 * ("Inappropriate ioctl for device"). Loaded with LD_PRELOAD, this makes TIOCMBIS, TIOCMBIC,
 * TIOCMSET and TIOCMGET succeed on a terminal whose real ioctl answers ENOTTY; TIOCMGET then
 * reports CTS, DSR and CD raised, as from a board that is attached and powered.
 * Built by stubs/board/start.sh.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY && isatty(fd)
        && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET))
    {
        if (request == TIOCMGET && arg != NULL)
        {
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        }
        errno = 0;
        return 0;
    }
    return ret;
}
