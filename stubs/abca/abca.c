/* Stand-in for EldaNixAbca.dll, the native link library between the operator console's Abca class
   (007 Lormevan.OXE, src/Abca/Abca.cs) and the PBX. Built with gcc into libEldaNixAbca.so by abca.csproj;
   007's Lormevan.OXE.dll.config maps "EldaNixAbca.dll" to it.

   It relays frames over TCP to the PBX (stubs/PbxServer). Both sessions share one connection; each frame,
   both ways, is [length: int32 LE][T_MSG_API_HEADER: five int32 LE][payload], length = 20 + payload size.
   Link requests travel as header-only frames with message_id 0: open (sess_status L3OK, the payload is the
   operator device number) and close (sess_status L3CLSBYUSER). The PBX answers an open with a header-only
   M_OPEN_SESSION_ACK. Every received frame is posted to the window given to InitAbca as message 2024
   (LParam -> header, WParam -> a 10000-byte payload buffer), the way Mono's X11 driver posts: a ClientMessage
   of type _SWF_PostMessageAtom, data {hwnd, msg, wParam, lParam}. Those travel as 32 bits, so the buffers are
   mapped below 2 GiB. A lost link is posted as a header-only frame with sess_status L3RXLINKDOWN per open
   session. Frames for a session closed by the console (or of a link it dropped) are not posted. */
#define _GNU_SOURCE
#include <X11/Xlib.h>
#include <netdb.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/socket.h>
#include <unistd.h>

#define WM_ABCA 2024
#define BUFFER_SIZE 10000	/* ABCA_BUFFER_SIZE: MessageBuffer copies this many bytes from WParam */
#define SLOTS 1024		/* frames posted and not yet read by the window before a slot is reused */
#define SESSIONS 16
#define DEFAULT_PORT "5000"
#define L3OK 0
#define L3RXLINKDOWN 13
#define L3CLSBYUSER 16
#define M_TERMINATE_SESSION_EVT 110

struct slot { int32_t header[5]; unsigned char payload[BUFFER_SIZE]; };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;
static Atom post_atom;
static long window;
static struct slot *slots;
static unsigned next_slot;
static int link_fd = -1;
static int open_sessions[SESSIONS];
static char saved_hosts[256], saved_device[64];

/* Called with lock held. */
static void post(int32_t message, int32_t session, int32_t status, const unsigned char *payload, int size)
{
	struct slot *s = &slots[next_slot++ % SLOTS];
	XEvent ev;

	memset(s, 0, sizeof *s);
	s->header[0] = message;
	s->header[1] = session;
	s->header[4] = status;
	if (size > BUFFER_SIZE)
		size = BUFFER_SIZE;
	if (size > 0)
		memcpy(s->payload, payload, size);
	memset(&ev, 0, sizeof ev);
	ev.xclient.type = ClientMessage;
	ev.xclient.window = window;
	ev.xclient.message_type = post_atom;
	ev.xclient.format = 32;
	ev.xclient.data.l[0] = window;
	ev.xclient.data.l[1] = WM_ABCA;
	ev.xclient.data.l[2] = (long)(uintptr_t)s->payload;
	ev.xclient.data.l[3] = (long)(uintptr_t)s->header;
	XSendEvent(display, window, False, NoEventMask, &ev);
	XFlush(display);
}

static int read_all(int fd, void *buf, size_t n)
{
	size_t got = 0;
	while (got < n) {
		ssize_t r = read(fd, (char *)buf + got, n - got);
		if (r <= 0)
			return 0;
		got += r;
	}
	return 1;
}

static int write_frame(int fd, int32_t message, int32_t session, int32_t status, const void *payload, int size)
{
	unsigned char frame[24 + 65536];
	int32_t head[6] = { 20 + size, message, session, 0, 0, status };

	if (size < 0 || size > 65536)
		return 0;
	memcpy(frame, head, sizeof head);
	if (size > 0)
		memcpy(frame + 24, payload, size);
	return send(fd, frame, 24 + size, MSG_NOSIGNAL) == 24 + size;
}

static void *reader(void *arg)
{
	int fd = (int)(intptr_t)arg, i;
	int32_t length, header[5];
	unsigned char *payload = malloc(65536);

	while (read_all(fd, &length, 4) && length >= 20 && length <= 20 + 65536
		&& read_all(fd, header, 20) && read_all(fd, payload, length - 20)) {
		pthread_mutex_lock(&lock);
		if (link_fd == fd && header[1] >= 0 && header[1] < SESSIONS && open_sessions[header[1]])
			post(header[0], header[1], header[4], payload, length - 20);
		pthread_mutex_unlock(&lock);
	}
	free(payload);
	pthread_mutex_lock(&lock);
	if (link_fd == fd) {	/* lost, not closed by us: tell every open session */
		link_fd = -1;
		for (i = 0; i < SESSIONS; i++)
			if (open_sessions[i]) {
				open_sessions[i] = 0;
				post(M_TERMINATE_SESSION_EVT, i, L3RXLINKDOWN, NULL, 0);
			}
	}
	pthread_mutex_unlock(&lock);
	close(fd);
	return NULL;
}

/* Called with lock held: the first host of "host[:port][;host[:port]...]" that accepts. */
static int connect_hosts(const char *hosts)
{
	char list[256], *entry, *save = NULL;

	strncpy(list, hosts, sizeof list - 1);
	list[sizeof list - 1] = '\0';
	for (entry = strtok_r(list, ";,", &save); entry; entry = strtok_r(NULL, ";,", &save)) {
		char *colon = strchr(entry, ':'), *port = DEFAULT_PORT;
		struct addrinfo hints, *res, *a;
		int fd = -1;

		while (*entry == ' ')
			entry++;
		if (colon && colon == strrchr(entry, ':')) {	/* one colon: host:port */
			*colon = '\0';
			port = colon + 1;
		}
		memset(&hints, 0, sizeof hints);
		hints.ai_socktype = SOCK_STREAM;
		if (getaddrinfo(entry, port, &hints, &res) != 0)
			continue;
		for (a = res; a && fd < 0; a = a->ai_next) {
			fd = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
			if (fd >= 0 && connect(fd, a->ai_addr, a->ai_addrlen) != 0) {
				close(fd);
				fd = -1;
			}
		}
		freeaddrinfo(res);
		if (fd >= 0)
			return fd;
	}
	return -1;
}

/* Called with lock held: drops the link; its reader closes the socket. */
static void close_link(void)
{
	memset(open_sessions, 0, sizeof open_sessions);
	if (link_fd >= 0)
		shutdown(link_fd, SHUT_RDWR);
	link_fd = -1;
}

int InitAbca(int hwnd)
{
	int ok;
	uintptr_t hint;

	pthread_mutex_lock(&lock);
	window = hwnd;
	if (!display && (display = XOpenDisplay(NULL)) != NULL)
		post_atom = XInternAtom(display, "_SWF_PostMessageAtom", False);
	for (hint = 0x20000000; !slots && hint < 0x70000000; hint += 0x1000000) {
		void *p = mmap((void *)hint, SLOTS * sizeof(struct slot), PROT_READ | PROT_WRITE,
			MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == MAP_FAILED)
			continue;
		if ((uintptr_t)p + SLOTS * sizeof(struct slot) < 0x80000000u)
			slots = p;
		else
			munmap(p, SLOTS * sizeof(struct slot));
	}
	ok = display && slots;
	pthread_mutex_unlock(&lock);
	return ok;
}

int OpenSessionToHost(int session, const char *hosts, const char *device)
{
	int ok = 0;
	pthread_t thread;

	if (session < 0 || session >= SESSIONS || !hosts || !device)
		return 0;
	pthread_mutex_lock(&lock);
	if (slots && display) {
		if (link_fd >= 0 && strcmp(hosts, saved_hosts) != 0)	/* other hosts: a new link */
			close_link();
		strncpy(saved_hosts, hosts, sizeof saved_hosts - 1);
		strncpy(saved_device, device, sizeof saved_device - 1);
		if (link_fd < 0 && (link_fd = connect_hosts(hosts)) >= 0) {
			if (pthread_create(&thread, NULL, reader, (void *)(intptr_t)link_fd) == 0)
				pthread_detach(thread);
			else {
				close(link_fd);
				link_fd = -1;
			}
		}
		if (link_fd >= 0 && write_frame(link_fd, 0, session, L3OK, device, strlen(device))) {
			open_sessions[session] = 1;
			ok = 1;
		}
	}
	pthread_mutex_unlock(&lock);
	return ok;
}

int OpenSession(int session)
{
	char hosts[256], device[64];

	pthread_mutex_lock(&lock);
	memcpy(hosts, saved_hosts, sizeof hosts);
	memcpy(device, saved_device, sizeof device);
	pthread_mutex_unlock(&lock);
	return OpenSessionToHost(session, hosts, device);
}

int CloseSession(int session)
{
	int i, any = 0;

	if (session < 0 || session >= SESSIONS)
		return 0;
	pthread_mutex_lock(&lock);
	if (open_sessions[session] && link_fd >= 0)
		write_frame(link_fd, 0, session, L3CLSBYUSER, NULL, 0);
	open_sessions[session] = 0;
	for (i = 0; i < SESSIONS; i++)
		any |= open_sessions[i];
	if (!any)
		close_link();
	pthread_mutex_unlock(&lock);
	return 1;
}

int SendAbcaData(int session, int message, const unsigned char *buffer, int bufferSize, int count)
{
	int ok;

	if (session < 0 || session >= SESSIONS || count < 0 || count > bufferSize)
		return 0;
	pthread_mutex_lock(&lock);
	ok = link_fd >= 0 && open_sessions[session] && write_frame(link_fd, message, session, L3OK, buffer, count);
	pthread_mutex_unlock(&lock);
	return ok;
}

/* A BSTR as Mono frees it: a 4-byte byte count before UTF-16 text, the block from malloc. */
void *GetDllVersion(void)
{
	static const char version[] = "EldaNixAbca stand-in 1.0 (TCP)";
	size_t i, n = sizeof version - 1;
	unsigned char *p = malloc(4 + 2 * n + 2);

	if (!p)
		return NULL;
	*(uint32_t *)p = (uint32_t)(2 * n);
	for (i = 0; i <= n; i++) {
		p[4 + 2 * i] = (unsigned char)version[i];
		p[5 + 2 * i] = 0;
	}
	return p + 4;
}

int ShutdownAbca(void)
{
	pthread_mutex_lock(&lock);
	close_link();
	pthread_mutex_unlock(&lock);
	return 1;
}

int RestartAbca(void)
{
	return ShutdownAbca();
}
