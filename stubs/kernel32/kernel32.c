/*
 * kernel32 stand-in: the Windows INI calls that Common.API imports
 * (GetPrivateProfileString, GetPrivateProfileInt, WritePrivateProfileString),
 * for Mono on Linux through a dllmap in each program's .config.
 * The file name is a Windows path: backslashes are separators.
 * Sections and keys match without case, as on Windows.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define MAX_LINES 4096
#define LINE_LEN 4096

static char *unix_path(const char *p)
{
	char *s = strdup(p), *c;
	for (c = s; *c; c++)
		if (*c == '\\') *c = '/';
	return s;
}

static char *trim(char *s)
{
	char *e;
	while (isspace((unsigned char)*s)) s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
	return s;
}

/* 行を読み込む。戻り値は行数、ファイルが無ければ 0 */
static int read_lines(const char *file, char lines[][LINE_LEN])
{
	char *path = unix_path(file);
	FILE *f = fopen(path, "r");
	int n = 0;
	free(path);
	if (!f) return 0;
	while (n < MAX_LINES && fgets(lines[n], LINE_LEN, f)) {
		lines[n][strcspn(lines[n], "\r\n")] = '\0';
		n++;
	}
	fclose(f);
	return n;
}

/* [section] の行なら 1 */
static int is_section(const char *line, const char *section)
{
	char buf[LINE_LEN], *s, *e;
	strcpy(buf, line);
	s = trim(buf);
	if (*s != '[' || !(e = strchr(s, ']'))) return 0;
	*e = '\0';
	return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* key=value の行なら値の位置、違えば NULL */
static char *key_value(char *line, const char *key)
{
	char buf[LINE_LEN], *eq = strchr(line, '=');
	if (!eq) return NULL;
	memcpy(buf, line, eq - line);
	buf[eq - line] = '\0';
	return strcasecmp(trim(buf), key) == 0 ? eq + 1 : NULL;
}

/* 値を探す。見つかれば lines 内の位置 */
static char *find_value(char lines[][LINE_LEN], int n, const char *section, const char *key)
{
	int i, in = 0;
	char *v;
	for (i = 0; i < n; i++) {
		if (is_section(lines[i], NULL)) in = is_section(lines[i], section);
		else if (in && (v = key_value(lines[i], key))) return trim(v);
	}
	return NULL;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
	char *buf, unsigned int size, const char *file)
{
	static char lines[MAX_LINES][LINE_LEN];
	const char *v = NULL;
	if (size == 0) return 0;
	if (section && key && file) v = find_value(lines, read_lines(file, lines), section, key);
	if (!v) v = def ? def : "";
	strncpy(buf, v, size - 1);
	buf[size - 1] = '\0';
	return strlen(buf);
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
	char buf[LINE_LEN];
	if (GetPrivateProfileString(section, key, "", buf, sizeof buf, file) == 0) return def;
	return atoi(buf);
}

unsigned int WritePrivateProfileString(const char *section, const char *key, const char *value,
	const char *file)
{
	static char lines[MAX_LINES][LINE_LEN];
	int n = read_lines(file, lines), i, in = 0, at = -1, last = -1;
	char *path;
	FILE *f;
	if (!section || !key) return 0;
	for (i = 0; i < n; i++) {
		if (is_section(lines[i], NULL)) {
			in = is_section(lines[i], section);
			if (in) last = i;
		} else if (in) {
			if (lines[i][0] != '\0') last = i;
			if (at < 0 && key_value(lines[i], key)) at = i;
		}
	}
	path = unix_path(file);
	f = fopen(path, "w");
	free(path);
	if (!f) return 0;
	for (i = 0; i < n; i++) {
		if (i == at) {
			fprintf(f, "%s=%s\r\n", key, value ? value : "");
			continue;
		}
		fprintf(f, "%s\r\n", lines[i]);
		if (i == last && at < 0) fprintf(f, "%s=%s\r\n", key, value ? value : "");
	}
	if (last < 0) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value ? value : "");
	fclose(f);
	return 1;
}
