/* Board stand-in help, for LD_PRELOAD: a pseudo-terminal has no modem lines, so asking for them answers 0. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <asm/ioctls.h>

int ioctl(int fd, unsigned long request, void *arg)
{
    int (*next)(int, unsigned long, void *) = dlsym(RTLD_NEXT, "ioctl");
    return request == TIOCMGET || request == TIOCMSET ? 0 : next(fd, request, arg);
}
