/* Stand-in serial line, modem side: preloaded into mono (LD_PRELOAD) so that a pseudo-terminal made by socat takes the modem-line ioctls (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) that Mono's SerialPort.Open sends and a pty refuses (DTR/RTS kept per descriptor, DSR/CTS/CD read as set, as on a cable to a powered instrument), and so that DiscardOutBuffer (tcflush TCOFLUSH) does not throw away a command written just before that the other end has not read yet: on the pty a written byte counts as sent. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

static int lines[1024];

/* the pty's slave side: a terminal whose modem lines the kernel refuses */
static int is_pty(int fd)
{
	struct termios t;
	int m;
	static int (*real_ioctl)(int, unsigned long, ...);

	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	return real_ioctl(fd, TCGETS, &t) == 0 && real_ioctl(fd, TIOCMGET, &m) == -1;
}

int tcflush(int fd, int queue)
{
	static int (*real_tcflush)(int, int);

	if (!real_tcflush)
		real_tcflush = (int (*)(int, int))dlsym(RTLD_NEXT, "tcflush");
	if ((queue == TCOFLUSH || queue == TCIOFLUSH) && is_pty(fd))
		return queue == TCOFLUSH ? 0 : real_tcflush(fd, TCIFLUSH);
	return real_tcflush(fd, queue);
}

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int r, *p;
	struct termios t;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	r = real_ioctl(fd, request, arg);
	if (r != -1 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= 1024)
		return r;
	if (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC)
		return r;
	/* only a terminal (the pty) gets the modem lines; anything else keeps its error */
	if (real_ioctl(fd, TCGETS, &t) == -1) {
		errno = ENOTTY;
		return -1;
	}
	p = (int *)arg;
	if (request == TIOCMGET)
		*p = lines[fd] | TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;
	else if (request == TIOCMSET)
		lines[fd] = *p & (TIOCM_DTR | TIOCM_RTS);
	else if (request == TIOCMBIS)
		lines[fd] |= *p & (TIOCM_DTR | TIOCM_RTS);
	else
		lines[fd] &= ~*p;
	return 0;
}
