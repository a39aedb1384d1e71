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
