/* Stand-in for Windows API entry points (Windows system DLLs such as kernel32.dll) that Mono on Linux lacks.
   Built with gcc into libwin32.so by win32.csproj; each calling assembly maps the Windows DLL name
   to it with a <dllmap> in its .dll.config (.exe.config for the program). Each entry point answers from this machine. */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <mntent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/statvfs.h>
#include <sys/syscall.h>
#include <unistd.h>

static void copy_out(char *dst, unsigned int size, const char *src)
{
	if (dst && size > 0) {
		strncpy(dst, src, size - 1);
		dst[size - 1] = '\0';
	}
}

/* kernel32 GetVolumeInformation: every drive is the root filesystem here. The serial is the root
   filesystem's id (statvfs f_fsid), the volume name its device and the file system name its type,
   both from the root mount. */
long long GetVolumeInformation(const char *rootPath, char *volumeName, unsigned int volumeNameSize,
	unsigned int *serial, unsigned int *maxComponentLength, unsigned int *flags,
	char *fileSystemName, unsigned int fileSystemNameSize)
{
	struct statvfs st;
	char device[256] = "", type[256] = "";
	struct mntent *m;
	FILE *f;

	(void)rootPath;
	if (statvfs("/", &st) != 0)
		return 0;
	if ((f = setmntent("/proc/self/mounts", "r")) != NULL) {
		while ((m = getmntent(f)) != NULL)
			if (strcmp(m->mnt_dir, "/") == 0) {
				copy_out(device, sizeof device, m->mnt_fsname);
				copy_out(type, sizeof type, m->mnt_type);
			}
		endmntent(f);
	}
	if (serial)
		*serial = (unsigned int)(st.f_fsid ^ ((unsigned long long)st.f_fsid >> 32));
	if (maxComponentLength)
		*maxComponentLength = (unsigned int)st.f_namemax;
	if (flags)
		*flags = 0x3; /* FILE_CASE_SENSITIVE_SEARCH | FILE_CASE_PRESERVED_NAMES */
	copy_out(volumeName, volumeNameSize, device);
	copy_out(fileSystemName, fileSystemNameSize, type);
	return 1;
}

/* netapi32 NetGetJoinInformation: a Linux machine is in no Windows domain. Its NIS domain name, when
   one is set, is given as the workgroup name (a buffer for NetApiBufferFree), else it is unjoined. */
int NetGetJoinInformation(const unsigned short *server, unsigned short **nameBuffer, int *status)
{
	char name[256] = "";
	size_t i, n;

	(void)server;
	*nameBuffer = NULL;
	*status = 1; /* NetSetupUnjoined */
	if (getdomainname(name, sizeof name - 1) != 0 || name[0] == '\0' || strcmp(name, "(none)") == 0)
		return 0;
	n = strlen(name);
	if ((*nameBuffer = calloc(n + 1, sizeof **nameBuffer)) == NULL)
		return 8; /* ERROR_NOT_ENOUGH_MEMORY */
	for (i = 0; i < n; i++)
		(*nameBuffer)[i] = (unsigned char)name[i];
	*status = 2; /* NetSetupWorkgroupName */
	return 0; /* NERR_Success */
}

/* netapi32 NetApiBufferFree: frees a buffer handed out above. */
int NetApiBufferFree(void *buffer)
{
	free(buffer);
	return 0;
}

/* user32 ChangeWindowMessageFilterEx: X11 filters no messages between processes, so every message
   already reaches the window; the change succeeds. */
int ChangeWindowMessageFilterEx(void *hWnd, unsigned int msg, unsigned int action, void *changeFilterStruct)
{
	(void)hWnd; (void)msg; (void)action; (void)changeFilterStruct;
	return 1;
}

/* user32 window calls of MainForm.ForceForegroundWindow. Under Mono a window handle is its X window, so
   these answer from the X server, on a connection of their own; X errors (a window gone meanwhile) are
   ignored while they run. X has no thread input queues nor foreground lock. */
static Display *display;

static int ignore_error(Display *d, XErrorEvent *e)
{
	(void)d; (void)e;
	return 0;
}

static Display *x_begin(int (**old)(Display *, XErrorEvent *))
{
	if (!display)
		display = XOpenDisplay(NULL);
	if (display)
		*old = XSetErrorHandler(ignore_error);
	return display;
}

static void x_end(int (*old)(Display *, XErrorEvent *))
{
	XSync(display, False);
	XSetErrorHandler(old);
}

static long property(Display *d, Window w, const char *name)
{
	Atom type;
	int format;
	unsigned long count, after;
	unsigned char *data = NULL;
	long value = -1;

	if (XGetWindowProperty(d, w, XInternAtom(d, name, False), 0, 1, False, AnyPropertyType, &type, &format,
			&count, &after, &data) == Success && data && count > 0 && format == 32)
		value = *(long *)data;
	if (data)
		XFree(data);
	return value;
}

/* The top-level of a window: the ancestor the window manager marks with WM_STATE, else the child of the root. */
static Window top(Display *d, Window w)
{
	Window root, parent, *children;
	unsigned int n;

	while (w && property(d, w, "WM_STATE") < 0 && XQueryTree(d, w, &root, &parent, &children, &n)) {
		if (children)
			XFree(children);
		if (parent == root)
			break;
		w = parent;
	}
	return w;
}

int IsIconic(unsigned int hWnd)
{
	int (*old)(Display *, XErrorEvent *);
	Display *d = x_begin(&old);
	int iconic;

	if (!d)
		return 0;
	iconic = property(d, top(d, hWnd), "WM_STATE") == IconicState;
	x_end(old);
	return iconic;
}

int ShowWindowAsync(unsigned int hWnd, int nCmdShow)
{
	int (*old)(Display *, XErrorEvent *);
	Display *d = x_begin(&old);

	if (!d)
		return 0;
	if (nCmdShow == 0) /* SW_HIDE */
		XUnmapWindow(d, top(d, hWnd));
	else
		XMapRaised(d, top(d, hWnd));
	x_end(old);
	return 1;
}

/* user32 ShowWindow: as ShowWindowAsync. */
int ShowWindow(unsigned int hWnd, int nCmdShow)
{
	return ShowWindowAsync(hWnd, nCmdShow);
}

/* user32 SendMessage, for the two messages the program sends: BCM_SETSHIELD (the elevation shield on a
   button) has nothing to draw, X has no elevation; WM_COPYDATA points into the sender's memory, which X
   cannot hand to another process, so it is not delivered. Both answer 0. */
long SendMessage(unsigned int hWnd, unsigned int msg, void *wParam, void *lParam)
{
	(void)hWnd; (void)msg; (void)wParam; (void)lParam;
	return 0;
}

/* The window manager's active window, else the window holding the input focus. */
unsigned int GetForegroundWindow(void)
{
	int (*old)(Display *, XErrorEvent *);
	Display *d = x_begin(&old);
	Window focus = 0;
	long active;
	int revert;

	if (!d)
		return 0;
	active = property(d, DefaultRootWindow(d), "_NET_ACTIVE_WINDOW");
	if (active > 0)
		focus = (Window)active;
	else if (XGetInputFocus(d, &focus, &revert), focus <= PointerRoot)
		focus = 0;
	x_end(old);
	return (unsigned int)focus;
}

/* The process that owns the window, as its _NET_WM_PID tells (0 when unknown): a program's windows
   are made by its main thread, whose id is the process id. */
int GetWindowThreadProcessId(unsigned int hWnd, int unused)
{
	int (*old)(Display *, XErrorEvent *);
	Display *d = x_begin(&old);
	Window w = hWnd, root, parent, *children;
	unsigned int n;
	long pid = -1;

	(void)unused;
	if (!d)
		return 0;
	while (w && (pid = property(d, w, "_NET_WM_PID")) < 0 && XQueryTree(d, w, &root, &parent, &children, &n)) {
		if (children)
			XFree(children);
		w = parent == root ? 0 : parent;
	}
	x_end(old);
	return pid > 0 ? (int)pid : 0;
}

/* kernel32 GetCurrentThreadId */
int GetCurrentThreadId(void)
{
	return (int)syscall(SYS_gettid);
}

int AttachThreadInput(int idAttach, int idAttachTo, int fAttach)
{
	(void)idAttach; (void)idAttachTo; (void)fAttach;
	return 1;
}

int BringWindowToTop(unsigned int hWnd)
{
	int (*old)(Display *, XErrorEvent *);
	Display *d = x_begin(&old);

	if (!d)
		return 0;
	XRaiseWindow(d, top(d, hWnd));
	x_end(old);
	return 1;
}

/* Asks the window manager to activate the window (EWMH _NET_ACTIVE_WINDOW), raises it and gives it the focus. */
int SetForegroundWindow(unsigned int hWnd)
{
	int (*old)(Display *, XErrorEvent *);
	Display *d = x_begin(&old);
	XWindowAttributes attributes;
	XEvent ev;
	Window w;

	if (!d)
		return 0;
	w = top(d, hWnd);
	memset(&ev, 0, sizeof ev);
	ev.xclient.type = ClientMessage;
	ev.xclient.window = w;
	ev.xclient.message_type = XInternAtom(d, "_NET_ACTIVE_WINDOW", False);
	ev.xclient.format = 32;
	ev.xclient.data.l[0] = 1; /* from an application */
	ev.xclient.data.l[1] = CurrentTime;
	XSendEvent(d, DefaultRootWindow(d), False, SubstructureRedirectMask | SubstructureNotifyMask, &ev);
	XRaiseWindow(d, w);
	if (XGetWindowAttributes(d, w, &attributes) && attributes.map_state == IsViewable)
		XSetInputFocus(d, w, RevertToParent, CurrentTime);
	x_end(old);
	return 1;
}

/* SPI_GETFOREGROUNDLOCKTIMEOUT gives 0, SPI_SETFOREGROUNDLOCKTIMEOUT changes nothing: X has no such lock. */
int SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, unsigned int *pvParam, unsigned int fWinIni)
{
	(void)uiParam; (void)fWinIni;
	if (uiAction == 0x2000) {
		if (pvParam)
			*pvParam = 0;
		return 1;
	}
	return uiAction == 0x2001;
}
