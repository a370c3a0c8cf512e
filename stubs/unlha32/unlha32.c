/*
 * unlha32 stand-in: the calls that Common.Unlha32 imports from unlha32.dll
 * (UnlhaGetVersion, UnlhaGetRunning, UnlhaCheckArchive, Unlha), for Mono on Linux
 * through the dllmap in Start.exe.config. The archive work is done by liblhasa.
 * Unlha understands the command Start sends, "x [-switches] ARCHIVE DIR\ [patterns]":
 * every matching file is extracted under DIR with its stored path (folders are made).
 * Paths are Windows paths: backslashes are separators, quotes group a path with a space.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <fnmatch.h>
#include <sys/stat.h>
#include <lhasa.h>

#define MAX_ARGS 64

static char *unix_path(const char *p)
{
	char *s = strdup(p), *c;
	for (c = s; *c; c++)
		if (*c == '\\') *c = '/';
	return s;
}

/* path のフォルダを順に作る (path の末尾が / ならそれも) */
static int make_dirs(const char *path)
{
	char *s = strdup(path), *c;
	int ok = 1;
	for (c = s + 1; *c && ok; c++) {
		if (*c != '/') continue;
		*c = '\0';
		ok = mkdir(s, 0777) == 0 || errno == EEXIST;
		*c = '/';
	}
	free(s);
	return ok;
}

/* コマンド行を空白で区切る。"..." は 1 つ。戻り値は個数 */
static int split_args(char *line, char *argv[])
{
	int n = 0;
	char *p = line, *out;
	while (*p && n < MAX_ARGS) {
		while (*p == ' ' || *p == '\t') p++;
		if (!*p) break;
		argv[n++] = out = p;
		while (*p && *p != ' ' && *p != '\t') {
			if (*p == '"') {
				for (p++; *p && *p != '"'; ) *out++ = *p++;
				if (*p) p++;
			} else {
				*out++ = *p++;
			}
		}
		if (*p) p++;
		*out = '\0';
	}
	return n;
}

static LHAReader *open_archive(const char *file, LHAInputStream **stream)
{
	char *path = unix_path(file);
	*stream = lha_input_stream_from(path);
	free(path);
	return *stream ? lha_reader_new(*stream) : NULL;
}

static void close_archive(LHAReader *reader, LHAInputStream *stream)
{
	if (reader) lha_reader_free(reader);
	if (stream) lha_input_stream_free(stream);
}

unsigned short UnlhaGetVersion(void)
{
	return 100;
}

int UnlhaGetRunning(void)
{
	return 0;
}

/* 最初のヘッダが読めれば LHA 書庫 */
int UnlhaCheckArchive(const char *file, int mode)
{
	LHAInputStream *stream;
	LHAReader *reader = open_archive(file, &stream);
	int ok = reader != NULL && lha_reader_next_file(reader) != NULL;
	close_archive(reader, stream);
	return ok;
}

/* 書庫の各ファイルを dir の下へ展開する。patterns が無ければすべて */
static int extract(const char *archive, const char *dir, char *patterns[], int npatterns)
{
	LHAInputStream *stream;
	LHAReader *reader = open_archive(archive, &stream);
	LHAFileHeader *h;
	char *base = unix_path(dir), *out;
	int i, found = 0, result = 0;
	if (!reader || !make_dirs(base)) result = 1;
	while (result == 0 && (h = lha_reader_next_file(reader)) != NULL) {
		const char *name = h->filename ? h->filename : "";
		for (i = 0; i < npatterns && fnmatch(patterns[i], name, 0) != 0; i++)
			;
		if (npatterns > 0 && i == npatterns) continue;
		out = malloc(strlen(base) + (h->path ? strlen(h->path) : 0) + strlen(name) + 2);
		sprintf(out, "%s/%s%s", base, h->path ? h->path : "", name);
		if (!make_dirs(out) || (strcmp(h->compress_method, LHA_COMPRESS_TYPE_DIR) != 0
			&& !lha_reader_extract(reader, out, NULL, NULL))) result = 1;
		free(out);
		found++;
	}
	if (result == 0 && found == 0) result = 1;
	free(base);
	close_archive(reader, stream);
	return result;
}

/* 0: 成功、0 以外: 失敗 */
int Unlha(int hwnd, const char *cmdline, char *output, int size)
{
	char *line = strdup(cmdline ? cmdline : ""), *argv[MAX_ARGS], *files[MAX_ARGS];
	int argc = split_args(line, argv), nfiles = 0, i, result = 1;
	for (i = 1; i < argc; i++)
		if (argv[i][0] != '-') files[nfiles++] = argv[i];
	if (argc > 0 && strcmp(argv[0], "x") == 0 && nfiles >= 2)
		result = extract(files[0], files[1], files + 2, nfiles - 2);
	free(line);
	return result;
}
