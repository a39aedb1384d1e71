/* Stand-in for the kernel32/user32 imports that src/ declares (Windows only), mapped by GeoCAD.dll.config.
   Profile strings really read and write the INI file (UTF-8 on disk, UTF-16 at the call). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef uint16_t wchar;

static __thread uint32_t last_error;

void SetLastError(uint32_t code) { last_error = code; }
uint32_t GetLastError(void) { return last_error; }

static char *to_utf8(const wchar *s)
{
	size_t n = 0, i = 0;
	char *out, *p;
	if (!s) return NULL;
	while (s[n]) n++;
	out = p = malloc(n * 3 + 1);
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) { c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00); i++; }
		if (c < 0x80) *p++ = (char)c;
		else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
		else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
	}
	*p = 0;
	return out;
}

/* Copies UTF-8 text into a UTF-16 buffer of size units; returns the units written without the terminator. */
static uint32_t from_utf8(const char *s, wchar *buf, uint32_t size)
{
	uint32_t n = 0;
	const unsigned char *p = (const unsigned char *)s;
	if (!size) return 0;
	while (*p && n + 1 < size) {
		uint32_t c = *p++;
		if (c >= 0xF0) { c = (c & 7) << 18; c |= (*p++ & 0x3F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
		else if (c >= 0xE0) { c = (c & 15) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
		else if (c >= 0xC0) { c = (c & 31) << 6; c |= *p++ & 0x3F; }
		if (c >= 0x10000) {
			if (n + 2 >= size) break;
			c -= 0x10000; buf[n++] = 0xD800 + (c >> 10); buf[n++] = 0xDC00 + (c & 0x3FF);
		} else buf[n++] = (wchar)c;
	}
	buf[n] = 0;
	return n;
}

static char *read_file(const char *path)
{
	FILE *f = fopen(path, "rb");
	long len;
	char *text;
	if (!f) return NULL;
	fseek(f, 0, SEEK_END);
	len = ftell(f);
	fseek(f, 0, SEEK_SET);
	text = malloc(len + 1);
	len = (long)fread(text, 1, len, f);
	text[len] = 0;
	fclose(f);
	return text;
}

static const char *trim(char *s)
{
	char *e;
	while (*s == ' ' || *s == '\t') s++;
	e = s + strlen(s);
	while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r')) *--e = 0;
	return s;
}

/* Finds key in section; returns a malloc'd copy of the value or NULL. */
static char *ini_get(const char *text, const char *section, const char *key)
{
	char *copy = strdup(text), *line, *save = NULL, *result = NULL;
	int in_section = 0;
	for (line = strtok_r(copy, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
		char *l = (char *)trim(line), *eq;
		if (*l == '[') {
			char *end = strchr(l, ']');
			if (end) *end = 0;
			in_section = strcasecmp(trim(l + 1), section) == 0;
		} else if (in_section && (eq = strchr(l, '='))) {
			*eq = 0;
			if (strcasecmp(trim(l), key) == 0) { result = strdup(trim(eq + 1)); break; }
		}
	}
	free(copy);
	return result;
}

uint32_t GetPrivateProfileStringW(const wchar *section, const wchar *key, const wchar *def, wchar *buf, uint32_t size, const wchar *file)
{
	char *path = to_utf8(file), *sec = to_utf8(section), *k = to_utf8(key), *text = path ? read_file(path) : NULL;
	char *value = (text && sec && k) ? ini_get(text, sec, k) : NULL;
	uint32_t n;
	if (value) n = from_utf8(value, buf, size);
	else {
		char *d = to_utf8(def);
		n = from_utf8(d ? d : "", buf, size);
		free(d);
	}
	free(path); free(sec); free(k); free(text); free(value);
	return n;
}

uint32_t GetPrivateProfileString(const wchar *section, const wchar *key, const wchar *def, wchar *buf, uint32_t size, const wchar *file)
{
	return GetPrivateProfileStringW(section, key, def, buf, size, file);
}

/* Writes key=value into section (a null key removes the section, a null value removes the key). */
int WritePrivateProfileStringW(const wchar *section, const wchar *key, const wchar *value, const wchar *file)
{
	char *path = to_utf8(file), *sec = to_utf8(section), *k = to_utf8(key), *v = to_utf8(value);
	char *text = path ? read_file(path) : NULL, *copy, *line, *save = NULL;
	int in_section = 0, found_section = 0, written = 0;
	FILE *f;
	if (!path || !sec) { free(path); free(sec); free(k); free(v); free(text); last_error = 2; return 0; }
	f = fopen(path, "wb");
	if (!f) { free(path); free(sec); free(k); free(v); free(text); last_error = 5; return 0; }
	copy = text ? strdup(text) : strdup("");
	for (line = strtok_r(copy, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
		char raw[4096], *l, *eq;
		snprintf(raw, sizeof raw, "%s", line);
		l = (char *)trim(raw);
		if (*l == '[') {
			char name[4096], *end;
			if (in_section && !written && k && v) { fprintf(f, "%s=%s\n", k, v); written = 1; }
			snprintf(name, sizeof name, "%s", l + 1);
			end = strchr(name, ']');
			if (end) *end = 0;
			in_section = strcasecmp(trim(name), sec) == 0;
			if (in_section) found_section = 1;
			if (in_section && !k) continue;
		} else if (in_section) {
			if (!k) continue;
			if ((eq = strchr(l, '='))) {
				*eq = 0;
				if (strcasecmp(trim(l), k) == 0) {
					if (v && !written) fprintf(f, "%s=%s\n", k, v);
					written = 1;
					continue;
				}
			}
		}
		fprintf(f, "%s\n", line);
	}
	if (k && v && !written) {
		if (!in_section || !found_section) fprintf(f, "[%s]\n", sec);
		fprintf(f, "%s=%s\n", k, v);
	}
	fclose(f);
	free(copy); free(path); free(sec); free(k); free(v); free(text);
	return 1;
}

/* user32: the window calls of src/ on X11, through libX11 loaded at run time (Mono's window handles are X windows).
   ReleaseCapture drops a pointer grab, SendMessage runs the title-bar drag of WM_NCLBUTTONDOWN/HTCAPTION and delivers
   WM_MOUSEWHEEL as wheel buttons, WindowFromPoint finds the deepest window under a screen point. */
#include <dlfcn.h>
#include <unistd.h>

typedef unsigned long XWin;
typedef struct { int x, y; } POINT;
typedef struct {
	int type; unsigned long serial; int send_event; void *display; XWin window, root, subwindow; unsigned long time;
	int x, y, x_root, y_root; unsigned int state, button; int same_screen;
} XButton;
typedef union { XButton button; long pad[24]; } XEventAny;

static struct {
	void *lib, *display;
	void *(*OpenDisplay)(const char *);
	int (*QueryTree)(void *, XWin, XWin *, XWin *, XWin **, unsigned *);
	int (*QueryPointer)(void *, XWin, XWin *, XWin *, int *, int *, int *, int *, unsigned *);
	int (*GetGeometry)(void *, XWin, XWin *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *);
	int (*TranslateCoordinates)(void *, XWin, XWin, int, int, int *, int *, XWin *);
	int (*MoveWindow)(void *, XWin, int, int);
	int (*UngrabPointer)(void *, unsigned long);
	int (*SendEvent)(void *, XWin, int, long, XEventAny *);
	int (*Flush)(void *);
	int (*Free)(void *);
	XWin (*DefaultRootWindow)(void *);
} X;

static int x11(void)
{
	if (X.display) return 1;
	if (!X.lib && !(X.lib = dlopen("libX11.so.6", RTLD_NOW))) return 0;
#define SYM(n) *(void **)&X.n = dlsym(X.lib, "X" #n)
	SYM(OpenDisplay); SYM(QueryTree); SYM(QueryPointer); SYM(GetGeometry); SYM(TranslateCoordinates);
	SYM(MoveWindow); SYM(UngrabPointer); SYM(SendEvent); SYM(Flush); SYM(Free); SYM(DefaultRootWindow);
#undef SYM
	return X.OpenDisplay && (X.display = X.OpenDisplay(NULL)) != NULL;
}

int ReleaseCapture(void)
{
	if (!x11()) return 0;
	X.UngrabPointer(X.display, 0);
	X.Flush(X.display);
	return 1;
}

/* The top-level window (a child of the root) that holds w. */
static XWin toplevel(XWin w)
{
	XWin root, parent, *children;
	unsigned n;
	while (X.QueryTree(X.display, w, &root, &parent, &children, &n)) {
		if (children) X.Free(children);
		if (!parent || parent == root) break;
		w = parent;
	}
	return w;
}

/* Moves the window with the pointer until the left button is released, as Windows does for a caption grab. */
static void drag(XWin w)
{
	XWin root, child, top = toplevel(w);
	int px, py, x0, y0, wx, wy, gx, gy;
	unsigned mask, gw, gh, border, depth;
	if (!X.GetGeometry(X.display, top, &root, &gx, &gy, &gw, &gh, &border, &depth)) return;
	if (!X.QueryPointer(X.display, root, &root, &child, &x0, &y0, &wx, &wy, &mask)) return;
	while (mask & (1u << 8)) {
		usleep(10000);
		if (!X.QueryPointer(X.display, root, &root, &child, &px, &py, &wx, &wy, &mask)) break;
		X.MoveWindow(X.display, top, gx + px - x0, gy + py - y0);
		X.Flush(X.display);
	}
}

/* WM_MOUSEWHEEL: one wheel button press and release per notch (button 4 up, 5 down) at the screen point of lp. */
static void wheel(XWin w, intptr_t wp, intptr_t lp)
{
	int delta = (short)(wp >> 16), sx = (short)lp, sy = (short)(lp >> 16), x, y, i;
	XWin child;
	XEventAny e;
	X.TranslateCoordinates(X.display, X.DefaultRootWindow(X.display), w, sx, sy, &x, &y, &child);
	for (i = 0; i < (delta < 0 ? -delta : delta) / 120 || i == 0; i++) {
		memset(&e, 0, sizeof e);
		e.button.type = 4; /* ButtonPress */
		e.button.window = w;
		e.button.root = X.DefaultRootWindow(X.display);
		e.button.x = x; e.button.y = y; e.button.x_root = sx; e.button.y_root = sy;
		e.button.button = delta > 0 ? 4 : 5;
		e.button.same_screen = 1;
		X.SendEvent(X.display, w, 1, 1L << 2, &e);
		e.button.type = 5; /* ButtonRelease */
		X.SendEvent(X.display, w, 1, 1L << 3, &e);
	}
	X.Flush(X.display);
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wp, intptr_t lp)
{
	if (!hwnd || !x11()) return 0;
	if (msg == 0xA1 && wp == 2) drag((XWin)hwnd);        /* WM_NCLBUTTONDOWN, HTCAPTION */
	else if (msg == 0x20A) wheel((XWin)hwnd, wp, lp);     /* WM_MOUSEWHEEL */
	return 0;
}

intptr_t SendMessageW(void *hwnd, int msg, intptr_t wp, intptr_t lp) { return SendMessage(hwnd, msg, wp, lp); }

void *WindowFromPoint(POINT pt)
{
	XWin root, w, child;
	int x, y;
	if (!x11()) return NULL;
	root = w = X.DefaultRootWindow(X.display);
	while (X.TranslateCoordinates(X.display, root, w, pt.x, pt.y, &x, &y, &child) && child) w = child;
	return w == root ? NULL : (void *)w;
}
