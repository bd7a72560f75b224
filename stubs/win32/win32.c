/* Stands in for the Windows DLLs user32.dll and gdi32.dll under Mono on Linux (mapped with <dllmap>
   in App.config): the global hotkeys, the window calls and the screen copy the program makes, done
   on the X display. Hotkeys are key grabs on the root window; a press is posted to the window as
   WM_HOTKEY the way Mono's X11 driver posts messages (a ClientMessage of _SWF_PostMessageAtom).
   Bitmaps are libgdiplus bitmaps, which Mono's Image.FromHbitmap clones. */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <dlfcn.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

#define WM_HOTKEY 0x0312
#define PixelFormat32bppRGB 0x00022009
#define ImageLockModeWrite 2

typedef struct { int x, y, w, h; } GpRect;
typedef struct { unsigned w, h; int stride, format; unsigned char *scan0; uintptr_t reserved; char rest[64]; } BitmapData;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct { void *bmp; } DC;
struct hotkey { void *hwnd; int id, mods, vk; unsigned xmods; KeyCode code; struct hotkey *next; };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static Window root;
static Atom post_atom;
static struct hotkey *hotkeys;
static int failed;
static int (*prev_handler)(Display *, XErrorEvent *);
static const unsigned locks[4] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };
static int (*gdip_create)(int, int, int, int, void *, void **);
static int (*gdip_dispose)(void *);
static int (*gdip_size)(void *, float *, float *);
static int (*gdip_lock)(void *, GpRect *, unsigned, int, BitmapData *);
static int (*gdip_unlock)(void *, BitmapData *);

/* Errors of this connection mark the current call as failed; others go to the old handler (Mono's). */
static int on_error(Display *d, XErrorEvent *e)
{
	if (d == dpy) { failed = 1; return 0; }
	return prev_handler ? prev_handler(d, e) : 0;
}

/* Waits for the server and tells whether no request since the last call failed. */
static int sync_ok(void)
{
	int ok;
	XSync(dpy, False);
	ok = !failed;
	failed = 0;
	return ok;
}

/* Posts WM_HOTKEY for every grabbed key press, as Windows does to the registering window. */
static void *hotkey_loop(void *arg)
{
	struct pollfd p = { ConnectionNumber(dpy), POLLIN, 0 };
	for (;;) {
		pthread_mutex_lock(&lock);
		while (XPending(dpy)) {
			XEvent ev;
			struct hotkey *h;
			XNextEvent(dpy, &ev);
			if (ev.type != KeyPress) continue;
			for (h = hotkeys; h; h = h->next) {
				if (h->code != ev.xkey.keycode || h->xmods != (ev.xkey.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask))) continue;
				XEvent m = { 0 };
				m.xclient.type = ClientMessage;
				m.xclient.window = (Window)h->hwnd;
				m.xclient.message_type = post_atom;
				m.xclient.format = 32;
				m.xclient.data.l[0] = (long)h->hwnd;
				m.xclient.data.l[1] = WM_HOTKEY;
				m.xclient.data.l[2] = h->id;
				m.xclient.data.l[3] = (h->vk << 16) | h->mods;
				XSendEvent(dpy, (Window)h->hwnd, False, 0, &m);
				sync_ok();
			}
		}
		pthread_mutex_unlock(&lock);
		/* Another thread's XSync may have queued events without the socket staying readable. */
		poll(&p, 1, 100);
	}
	return NULL;
}

/* Opens this library's own X connection and libgdiplus on first use; called with the lock held. */
static void start(void)
{
	pthread_t t;
	void *gdip;
	if (dpy) return;
	XInitThreads();
	dpy = XOpenDisplay(NULL);
	root = DefaultRootWindow(dpy);
	post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
	prev_handler = XSetErrorHandler(on_error);
	gdip = dlopen("libgdiplus.so.0", RTLD_LAZY);
	gdip_create = dlsym(gdip, "GdipCreateBitmapFromScan0");
	gdip_dispose = dlsym(gdip, "GdipDisposeImage");
	gdip_size = dlsym(gdip, "GdipGetImageDimension");
	gdip_lock = dlsym(gdip, "GdipBitmapLockBits");
	gdip_unlock = dlsym(gdip, "GdipBitmapUnlockBits");
	pthread_create(&t, NULL, hotkey_loop, NULL);
	pthread_detach(t);
}

/* Windows virtual-key codes (System.Windows.Forms.Keys) to X keysyms. */
static KeySym vk_keysym(int vk)
{
	static const struct { int vk; KeySym sym; } keys[] = {
		{ 0x08, XK_BackSpace }, { 0x09, XK_Tab }, { 0x0D, XK_Return }, { 0x13, XK_Pause },
		{ 0x14, XK_Caps_Lock }, { 0x1B, XK_Escape }, { 0x20, XK_space }, { 0x21, XK_Prior },
		{ 0x22, XK_Next }, { 0x23, XK_End }, { 0x24, XK_Home }, { 0x25, XK_Left }, { 0x26, XK_Up },
		{ 0x27, XK_Right }, { 0x28, XK_Down }, { 0x2C, XK_Print }, { 0x2D, XK_Insert },
		{ 0x2E, XK_Delete }, { 0x5D, XK_Menu }, { 0x6A, XK_KP_Multiply }, { 0x6B, XK_KP_Add },
		{ 0x6D, XK_KP_Subtract }, { 0x6E, XK_KP_Decimal }, { 0x6F, XK_KP_Divide },
		{ 0x90, XK_Num_Lock }, { 0x91, XK_Scroll_Lock }, { 0xBA, XK_semicolon }, { 0xBB, XK_equal },
		{ 0xBC, XK_comma }, { 0xBD, XK_minus }, { 0xBE, XK_period }, { 0xBF, XK_slash },
		{ 0xC0, XK_grave }, { 0xDB, XK_bracketleft }, { 0xDC, XK_backslash },
		{ 0xDD, XK_bracketright }, { 0xDE, XK_apostrophe },
	};
	size_t i;
	if (vk >= 0x30 && vk <= 0x39) return XK_0 + vk - 0x30;
	if (vk >= 0x41 && vk <= 0x5A) return XK_a + vk - 0x41;
	if (vk >= 0x60 && vk <= 0x69) return XK_KP_0 + vk - 0x60;
	if (vk >= 0x70 && vk <= 0x87) return XK_F1 + vk - 0x70;
	for (i = 0; i < sizeof keys / sizeof keys[0]; i++)
		if (keys[i].vk == vk) return keys[i].sym;
	return NoSymbol;
}

/* MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4, MOD_WIN 8. */
int RegisterHotKey(void *hwnd, int id, int mods, int vk)
{
	struct hotkey *h;
	int i, ok;
	unsigned xmods = (mods & 1 ? Mod1Mask : 0) | (mods & 2 ? ControlMask : 0) | (mods & 4 ? ShiftMask : 0) | (mods & 8 ? Mod4Mask : 0);
	KeySym sym = vk_keysym(vk);
	pthread_mutex_lock(&lock);
	start();
	KeyCode code = sym == NoSymbol ? 0 : XKeysymToKeycode(dpy, sym);
	ok = code != 0;
	for (h = hotkeys; ok && h; h = h->next)
		if (h->code == code && h->xmods == xmods) ok = 0;
	if (ok) {
		sync_ok();
		for (i = 0; i < 4; i++) XGrabKey(dpy, code, xmods | locks[i], root, False, GrabModeAsync, GrabModeAsync);
		/* Another program holding the combination makes the grab fail, as Windows refuses it. */
		ok = sync_ok();
	}
	if (ok) {
		h = malloc(sizeof *h);
		*h = (struct hotkey){ hwnd, id, mods, vk, xmods, code, hotkeys };
		hotkeys = h;
	}
	pthread_mutex_unlock(&lock);
	return ok;
}

int UnregisterHotKey(void *hwnd, int id)
{
	struct hotkey **p, *h;
	int i, found = 0;
	pthread_mutex_lock(&lock);
	for (p = &hotkeys; (h = *p); ) {
		if (h->hwnd != hwnd || h->id != id) { p = &h->next; continue; }
		for (i = 0; i < 4; i++) XUngrabKey(dpy, h->code, h->xmods | locks[i], root);
		XFlush(dpy);
		*p = h->next;
		free(h);
		found = 1;
	}
	pthread_mutex_unlock(&lock);
	return found;
}

/* Raises the window's top-level and gives it the keyboard focus. */
int SetForegroundWindow(void *hwnd)
{
	Window w = (Window)hwnd, r, parent, *children;
	unsigned n;
	int ok;
	pthread_mutex_lock(&lock);
	start();
	sync_ok();
	for (;;) {
		if (!XQueryTree(dpy, w, &r, &parent, &children, &n)) break;
		if (children) XFree(children);
		if (parent == root) break;
		w = parent;
	}
	XRaiseWindow(dpy, w);
	XSetInputFocus(dpy, (Window)hwnd, RevertToParent, CurrentTime);
	ok = sync_ok();
	pthread_mutex_unlock(&lock);
	return ok;
}

/* The top-level window holding the keyboard focus (the one under the pointer when focus follows it). */
void *GetForegroundWindow(void)
{
	Window w, r, parent, child, *children;
	int revert, i;
	unsigned n;
	pthread_mutex_lock(&lock);
	start();
	XGetInputFocus(dpy, &w, &revert);
	if (w == PointerRoot || w == None) {
		XQueryPointer(dpy, root, &r, &child, &i, &i, &i, &i, &n);
		w = child ? child : root;
	}
	while (w != root && XQueryTree(dpy, w, &r, &parent, &children, &n)) {
		if (children) XFree(children);
		if (parent == root) break;
		w = parent;
	}
	pthread_mutex_unlock(&lock);
	return (void *)w;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
	XWindowAttributes a;
	Window child;
	int x = 0, y = 0, ok;
	pthread_mutex_lock(&lock);
	start();
	sync_ok();
	ok = XGetWindowAttributes(dpy, (Window)hwnd, &a) && XTranslateCoordinates(dpy, (Window)hwnd, root, 0, 0, &x, &y, &child);
	ok = sync_ok() && ok;
	x -= a.border_width;
	y -= a.border_width;
	if (ok) *rect = (RECT){ x, y, x + a.width + 2 * a.border_width, y + a.height + 2 * a.border_width };
	pthread_mutex_unlock(&lock);
	return ok;
}

void *GetDesktopWindow(void)
{
	pthread_mutex_lock(&lock);
	start();
	pthread_mutex_unlock(&lock);
	return (void *)root;
}

/* A window DC has no bitmap selected: BitBlt from it reads the screen. */
void *GetWindowDC(void *hwnd)
{
	return calloc(1, sizeof(DC));
}

int ReleaseDC(void *hwnd, void *hdc)
{
	free(hdc);
	return 1;
}

void *CreateCompatibleDC(void *hdc)
{
	return calloc(1, sizeof(DC));
}

int DeleteDC(void *hdc)
{
	free(hdc);
	return 1;
}

void *CreateCompatibleBitmap(void *hdc, int width, int height)
{
	void *bmp = NULL;
	pthread_mutex_lock(&lock);
	start();
	pthread_mutex_unlock(&lock);
	gdip_create(width, height, 0, PixelFormat32bppRGB, NULL, &bmp);
	return bmp;
}

void *SelectObject(void *hdc, void *obj)
{
	void *old = ((DC *)hdc)->bmp;
	((DC *)hdc)->bmp = obj;
	return old;
}

int DeleteObject(void *obj)
{
	return gdip_dispose(obj) == 0;
}

/* Copies the screen rectangle at (xs, ys), clipped to the screen and the bitmap, into the bitmap
   selected into dest at (x, y). Only copying is done, whatever the raster operation. */
int BitBlt(void *dest, int x, int y, int w, int h, void *src, int xs, int ys, unsigned rop)
{
	void *bmp = ((DC *)dest)->bmp;
	float bw, bh;
	int i, j, sw, sh;
	XImage *img;
	BitmapData data;
	GpRect r;
	pthread_mutex_lock(&lock);
	start();
	gdip_size(bmp, &bw, &bh);
	sw = DisplayWidth(dpy, DefaultScreen(dpy));
	sh = DisplayHeight(dpy, DefaultScreen(dpy));
	if (xs < 0) { x -= xs; w += xs; xs = 0; }
	if (ys < 0) { y -= ys; h += ys; ys = 0; }
	if (x < 0) { xs -= x; w += x; x = 0; }
	if (y < 0) { ys -= y; h += y; y = 0; }
	if (w > sw - xs) w = sw - xs;
	if (h > sh - ys) h = sh - ys;
	if (w > (int)bw - x) w = (int)bw - x;
	if (h > (int)bh - y) h = (int)bh - y;
	img = w > 0 && h > 0 ? XGetImage(dpy, root, xs, ys, w, h, AllPlanes, ZPixmap) : NULL;
	pthread_mutex_unlock(&lock);
	if (!img) return 0;
	r = (GpRect){ x, y, w, h };
	gdip_lock(bmp, &r, ImageLockModeWrite, PixelFormat32bppRGB, &data);
	for (j = 0; j < h; j++) {
		uint32_t *row = (uint32_t *)(data.scan0 + j * data.stride);
		for (i = 0; i < w; i++) row[i] = 0xFF000000 | XGetPixel(img, i, j);
	}
	gdip_unlock(bmp, &data);
	XDestroyImage(img);
	return 1;
}
