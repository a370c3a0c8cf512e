/*
 * textdriver.c: Windows の ODBC「Microsoft Text Driver (*.txt; *.csv)」のスタンドイン。
 * A stand-in for the Windows ODBC text driver, loaded by unixODBC through odbcinst.ini.
 *
 * DBQ のフォルダにある name.csv (コードページ 932、1 行目が列名) を、SQL が参照した時に
 * メモリ上の SQLite の表 "name.csv" に読み込み、SQL 自体は SQLite に渡す。
 * SQL の中の name.csv / [name.csv] だけを "name.csv" に書き換える。
 * 文を実行する前に、変わった (mtime/size/inode) か現れたファイルは読み直す。
 * Mono の System.Data.Odbc が Open, ExecuteNonQuery, DataAdapter.Fill, ExecuteReader, Close で
 * 呼ぶ関数だけを持つ (W 版。unixODBC の SQLWCHAR は 2 バイトの UTF-16)。パラメータ (?) は無し。
 */
#define _GNU_SOURCE
#include <sql.h>
#include <sqlext.h>
#include <sqlite3.h>
#include <iconv.h>
#include <dirent.h>
#include <sys/stat.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* ---------- ハンドル ---------- */

typedef struct { char state[6]; char *msg; int n; } Diag;  /* 診断は 1 件まで */

typedef struct Table {          /* 読み込んだ CSV ファイル */
	char *name;                 /* SQL に書かれた名前 = SQLite の表名 */
	struct timespec mtime; off_t size; ino_t ino;
	struct Table *next;
} Table;

typedef struct { Diag d; } Env;
typedef struct { Diag d; sqlite3 *db; char *dir; Table *tables; } Dbc;
typedef struct {
	Diag d; Dbc *dbc; sqlite3_stmt *st;
	int pending;                /* 実行時の最初の行がまだ Fetch されていない */
	int done;                   /* 行を出し切った (step を再び呼ぶと文がやり直されるため) */
	SQLLEN rows;                /* SQLRowCount */
	SQLLEN *off;                /* SQLGetData の列ごとの読み出し位置 (-1 = 読み終わり) */
} Stmt;

static void diag_clear(Diag *d) { free(d->msg); d->msg = NULL; d->n = 0; }

static SQLRETURN diag_set(Diag *d, SQLRETURN rc, const char *state, const char *msg)
{
	diag_clear(d);
	memcpy(d->state, state, 6);
	d->msg = strdup(msg);
	d->n = 1;
	return rc;
}

/* ---------- UTF-16 (SQLWCHAR) と UTF-8 ---------- */

static char *w2u(const SQLWCHAR *w, SQLINTEGER n)
{
	SQLINTEGER i; char *u, *o;
	if (!w) return strdup("");
	if (n == SQL_NTS) for (n = 0; w[n]; n++);
	o = u = malloc(n * 3 + 1);
	for (i = 0; i < n; i++) {
		unsigned c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c < 0x80) *o++ = c;
		else if (c < 0x800) { *o++ = 0xC0 | c >> 6; *o++ = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { *o++ = 0xE0 | c >> 12; *o++ = 0x80 | (c >> 6 & 0x3F); *o++ = 0x80 | (c & 0x3F); }
		else { *o++ = 0xF0 | c >> 18; *o++ = 0x80 | (c >> 12 & 0x3F); *o++ = 0x80 | (c >> 6 & 0x3F); *o++ = 0x80 | (c & 0x3F); }
	}
	*o = 0;
	return u;
}

/* UTF-8 を UTF-16 にして数 (単位の数) を返す。out が NULL なら数えるだけ */
static SQLLEN u2w(const char *s, SQLWCHAR *out)
{
	const unsigned char *p = (const unsigned char *)s;
	SQLLEN n = 0;
	while (*p) {
		unsigned c = *p++, k = 0;
		if (c >= 0xF0) { c &= 0x07; k = 3; } else if (c >= 0xE0) { c &= 0x0F; k = 2; }
		else if (c >= 0xC0) { c &= 0x1F; k = 1; } else if (c >= 0x80) c = 0xFFFD;
		for (; k > 0; k--, p++) {
			if ((*p & 0xC0) != 0x80) { c = 0xFFFD; break; }
			c = c << 6 | (*p & 0x3F);
		}
		if (c >= 0x10000) {
			if (out) { out[n] = 0xD800 + ((c - 0x10000) >> 10); out[n + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF); }
			n += 2;
		} else {
			if (out) out[n] = c;
			n++;
		}
	}
	return n;
}

/* 文字列 u を UTF-16 で buf (cap 単位、NUL 込み) へ。全体の単位数を返し、切れたら *trunc = 1 */
static SQLLEN put_w(const char *u, SQLPOINTER buf, SQLLEN cap, int *trunc)
{
	SQLLEN n = u2w(u, NULL), k;
	SQLWCHAR *w;
	if (buf && cap > 0) {
		w = malloc((n + 1) * sizeof(SQLWCHAR));
		u2w(u, w);
		k = n < cap ? n : cap - 1;
		memcpy(buf, w, k * sizeof(SQLWCHAR));
		((SQLWCHAR *)buf)[k] = 0;
		free(w);
		if (k < n) *trunc = 1;
	}
	return n;
}

/* バイト数で長さをやり取りする W 関数用 (SQLGetInfoW, SQLColAttributeW, SQLGetDiagFieldW) */
static SQLRETURN put_wb(Diag *d, const char *u, SQLPOINTER buf, SQLLEN cb, SQLSMALLINT *len)
{
	int trunc = 0;
	SQLLEN n = put_w(u, buf, cb / (SQLLEN)sizeof(SQLWCHAR), &trunc);
	if (len) *len = n * sizeof(SQLWCHAR);
	return trunc ? diag_set(d, SQL_SUCCESS_WITH_INFO, "01004", "String data, right truncated") : SQL_SUCCESS;
}

/* ---------- CSV ファイル ---------- */

/* 符号付き整数か (int32 を超えるなら *big = 1)、小数点付きの数か */
static int is_int(const char *s, int *big)
{
	const char *p = s + (*s == '-' || *s == '+');
	size_t n = strlen(p);
	if (n == 0 || n > 18 || strspn(p, "0123456789") != n) return 0;
	if (big) { long long v = strtoll(s, NULL, 10); if (v > 2147483647LL || v < -2147483648LL) *big = 1; }
	return 1;
}

static int is_num(const char *s)
{
	const char *p = s + (*s == '-' || *s == '+');
	size_t a = strspn(p, "0123456789"), b = 0;
	if (p[a] == '.') b = strspn(p + a + 1, "0123456789"), a++;
	return a + b > 0 && (a > 1 || b > 0) && p[a + b] == 0;
}

/* ファイルを読んで UTF-8 にする (UTF-8 の BOM があればそのまま、無ければ CP932 から) */
static char *load_text(const char *path, size_t *len)
{
	FILE *f = fopen(path, "rb");
	char *raw, *out, *ip, *op;
	size_t n, il, ol;
	iconv_t cd;
	long sz;
	if (!f) return NULL;
	fseek(f, 0, SEEK_END); sz = ftell(f); fseek(f, 0, SEEK_SET);
	raw = malloc(sz + 1);
	n = fread(raw, 1, sz, f);
	fclose(f);
	if (n >= 3 && memcmp(raw, "\xEF\xBB\xBF", 3) == 0) {
		memmove(raw, raw + 3, n - 3);
		raw[n - 3] = 0; *len = n - 3;
		return raw;
	}
	out = malloc(n * 3 + 1);
	cd = iconv_open("UTF-8", "CP932");
	if (cd == (iconv_t)-1) { free(raw); free(out); return NULL; }
	ip = raw; il = n; op = out; ol = n * 3;
	while (il > 0 && iconv(cd, &ip, &il, &op, &ol) == (size_t)-1) {
		*op++ = '?'; ol--; ip++; il--;     /* 変換できないバイトは ? にする */
	}
	iconv_close(cd);
	free(raw);
	*op = 0; *len = op - out;
	return out;
}

typedef struct { char **v; char *q; int nv, cv; int *rs; int nr, cr; } Csv;  /* rs[r] = 行 r の最初の欄 */

static void csv_add(Csv *c, char *v, int quoted)
{
	if (c->nv == c->cv) { c->cv = c->cv ? c->cv * 2 : 256; c->v = realloc(c->v, c->cv * sizeof(char *)); c->q = realloc(c->q, c->cv); }
	c->v[c->nv] = v; c->q[c->nv++] = quoted;
}

static void csv_row(Csv *c)
{
	if (c->nr + 1 >= c->cr) { c->cr *= 2; c->rs = realloc(c->rs, c->cr * sizeof(int)); }
	c->rs[c->nr++] = c->nv;
}

/* buf (NUL 終端) をその場で欄に分ける。空の行は飛ばす */
static void csv_parse(Csv *c, char *buf, size_t n)
{
	char *p = buf, *end = buf + n, *w, *start, ch;
	int quoted;
	c->cr = 64; c->rs = malloc(c->cr * sizeof(int));
	while (p < end) {
		if (*p == '\n') { p++; continue; }
		if (*p == '\r') { p++; if (p < end && *p == '\n') p++; continue; }
		csv_row(c);
		for (;;) {
			start = w = p; quoted = 0;
			if (*p == '"') {
				quoted = 1; p++;
				while (p < end) {
					if (*p == '"') { if (p + 1 < end && p[1] == '"') { *w++ = '"'; p += 2; } else { p++; break; } }
					else *w++ = *p++;
				}
				while (p < end && *p != ',' && *p != '\r' && *p != '\n') *w++ = *p++;
			} else {
				while (p < end && *p != ',' && *p != '\r' && *p != '\n') p++;
				w = p;
			}
			ch = p < end ? *p : 0;
			*w = 0;
			csv_add(c, start, quoted);
			if (ch == ',') { p++; continue; }
			if (ch == '\r') { p++; if (p < end && *p == '\n') p++; }
			else if (ch == '\n') p++;
			break;
		}
	}
	c->rs[c->nr] = c->nv;
}

static SQLRETURN sqlite_err(Diag *d, sqlite3 *db)
{
	const char *m = sqlite3_errmsg(db);
	const char *st = strstr(m, "no such table") ? "42S02" : strstr(m, "no such column") ? "42S22" :
		strstr(m, "syntax error") ? "42000" : "HY000";
	return diag_set(d, SQL_ERROR, st, m);
}

/* CSV ファイルを表 name として (作り直して) 読み込む */
static SQLRETURN load_table(Dbc *c, Diag *d, const char *name, const char *path)
{
	Csv csv = {0};
	size_t len;
	char *text = load_text(path, &len), *sql;
	int ncol, i, j, r, *text_col, *real_col, *int_col, *big_col;
	sqlite3_str *s;
	sqlite3_stmt *ins = NULL;
	SQLRETURN rc = SQL_SUCCESS;
	char msg[600];

	if (!text) { snprintf(msg, sizeof msg, "Cannot read '%s'", path); return diag_set(d, SQL_ERROR, "HY000", msg); }
	csv_parse(&csv, text, len);
	ncol = csv.nr > 0 ? csv.rs[1] - csv.rs[0] : 0;
	text_col = calloc(ncol + 1, sizeof(int)); real_col = calloc(ncol + 1, sizeof(int));
	int_col = calloc(ncol + 1, sizeof(int)); big_col = calloc(ncol + 1, sizeof(int));

	/* 列の型: 全部引用符無しの整数なら INTEGER、数なら REAL、他は TEXT */
	for (r = 1; r < csv.nr; r++)
		for (j = 0; j < ncol && csv.rs[r] + j < csv.rs[r + 1]; j++) {
			i = csv.rs[r] + j;
			if (csv.v[i][0] == 0) continue;
			if (csv.q[i]) text_col[j] = 1;
			else if (is_int(csv.v[i], &big_col[j])) int_col[j] = 1;
			else if (is_num(csv.v[i])) real_col[j] = 1;
			else text_col[j] = 1;
		}

	s = sqlite3_str_new(c->db);
	sqlite3_str_appendf(s, "DROP TABLE IF EXISTS \"%w\"", name);
	sql = sqlite3_str_finish(s);
	if (sqlite3_exec(c->db, sql, NULL, NULL, NULL) != SQLITE_OK) rc = sqlite_err(d, c->db);
	sqlite3_free(sql);

	s = sqlite3_str_new(c->db);
	sqlite3_str_appendf(s, "CREATE TABLE \"%w\" (", name);
	for (j = 0; j < ncol || j == 0; j++) {
		char f[16], *col = j < ncol ? csv.v[csv.rs[0] + j] : "";
		const char *type = j >= ncol || text_col[j] ? "TEXT" : real_col[j] ? "REAL" :
			int_col[j] ? (big_col[j] ? "BIGINT" : "INTEGER") : "TEXT";
		int dup = 0;
		while (*col == ' ' || *col == '\t') col++;
		for (i = 0; i < j; i++) if (strcasecmp(col, csv.v[csv.rs[0] + i]) == 0) dup = 1;
		if (*col == 0 || dup) { snprintf(f, sizeof f, "F%d", j + 1); col = f; }  /* 名前の無い列は F1, F2, ... */
		sqlite3_str_appendf(s, "%s\"%w\" %s", j ? ", " : "", col, type);
	}
	sqlite3_str_appendall(s, ")");
	sql = sqlite3_str_finish(s);
	if (rc == SQL_SUCCESS && sqlite3_exec(c->db, sql, NULL, NULL, NULL) != SQLITE_OK) rc = sqlite_err(d, c->db);
	sqlite3_free(sql);

	/* 値は文字列で入れ、列の型 (affinity) で SQLite が数にする。空の値は NULL */
	s = sqlite3_str_new(c->db);
	sqlite3_str_appendf(s, "INSERT INTO \"%w\" VALUES (?", name);
	for (j = 1; j < ncol; j++) sqlite3_str_appendall(s, ",?");
	sqlite3_str_appendall(s, ")");
	sql = sqlite3_str_finish(s);
	if (rc == SQL_SUCCESS && ncol > 0) {
		sqlite3_exec(c->db, "BEGIN", NULL, NULL, NULL);
		if (sqlite3_prepare_v2(c->db, sql, -1, &ins, NULL) != SQLITE_OK) rc = sqlite_err(d, c->db);
		for (r = 1; rc == SQL_SUCCESS && r < csv.nr; r++) {
			for (j = 0; j < ncol; j++) {
				i = csv.rs[r] + j;
				if (i < csv.rs[r + 1] && csv.v[i][0]) sqlite3_bind_text(ins, j + 1, csv.v[i], -1, SQLITE_STATIC);
				else sqlite3_bind_null(ins, j + 1);
			}
			if (sqlite3_step(ins) != SQLITE_DONE) rc = sqlite_err(d, c->db);
			sqlite3_reset(ins);
		}
		sqlite3_finalize(ins);
		sqlite3_exec(c->db, rc == SQL_SUCCESS ? "COMMIT" : "ROLLBACK", NULL, NULL, NULL);
	}
	sqlite3_free(sql);
	free(text_col); free(real_col); free(int_col); free(big_col);
	free(csv.v); free(csv.q); free(csv.rs); free(text);
	return rc;
}

/* フォルダの中から name のファイルを探す (無ければ大文字小文字を無視して) */
static char *find_file(const char *dir, const char *name)
{
	struct stat sb;
	char *path = malloc(strlen(dir) + strlen(name) + 2);
	DIR *dp;
	struct dirent *e;
	sprintf(path, "%s/%s", dir, name);
	if (stat(path, &sb) == 0 && S_ISREG(sb.st_mode)) return path;
	free(path);
	if (!(dp = opendir(dir))) return NULL;
	path = NULL;
	while ((e = readdir(dp)))
		if (strcasecmp(e->d_name, name) == 0) {
			path = malloc(strlen(dir) + strlen(e->d_name) + 2);
			sprintf(path, "%s/%s", dir, e->d_name);
			break;
		}
	closedir(dp);
	return path;
}

/* 文の前に: 表 name のファイルが変わったか現れたなら読み直し、消えたなら表を消す */
static SQLRETURN ensure_table(Dbc *c, Diag *d, const char *name)
{
	Table *t, **pt;
	struct stat sb;
	char *path = find_file(c->dir, name);
	SQLRETURN rc = SQL_SUCCESS;
	for (pt = &c->tables; (t = *pt) && strcasecmp(t->name, name) != 0; pt = &t->next);
	if (!path || stat(path, &sb) != 0) {
		if (t) {
			char *sql = sqlite3_mprintf("DROP TABLE IF EXISTS \"%w\"", t->name);
			sqlite3_exec(c->db, sql, NULL, NULL, NULL);
			sqlite3_free(sql);
			*pt = t->next; free(t->name); free(t);
		}
		free(path);
		return SQL_SUCCESS;   /* 表が無いことは SQLite が報告する */
	}
	if (t && t->size == sb.st_size && t->ino == sb.st_ino &&
	    t->mtime.tv_sec == sb.st_mtim.tv_sec && t->mtime.tv_nsec == sb.st_mtim.tv_nsec) {
		free(path);
		return SQL_SUCCESS;
	}
	if (!t) {
		t = calloc(1, sizeof *t);
		t->name = strdup(name);
		t->next = c->tables; c->tables = t;
	}
	rc = load_table(c, d, t->name, path);
	t->size = rc == SQL_SUCCESS ? sb.st_size : -1;   /* 失敗したら次にまた読む */
	t->ino = sb.st_ino; t->mtime = sb.st_mtim;
	free(path);
	return rc;
}

/* ---------- SQL の書き換え: name.csv / [name.csv] を "name.csv" に ---------- */

static int is_ident(char ch) { unsigned char u = ch; return u >= 0x80 || u == '_' || u == '$' || (u >= '0' && u <= '9') || ((u | 32) >= 'a' && (u | 32) <= 'z'); }

static int ends_csv(const char *p, size_t n) { return n > 4 && strncasecmp(p + n - 4, ".csv", 4) == 0 && p[n - 5] != '.'; }

static void add_name(char ***names, int *nn, const char *p, size_t n)
{
	char *nm = malloc(n + 1);
	memcpy(nm, p, n); nm[n] = 0;
	*names = realloc(*names, (*nn + 1) * sizeof(char *));
	(*names)[(*nn)++] = nm;
}

static void emit_name(char **o, const char *p, size_t n, char ***names, int *nn)
{
	size_t i;
	add_name(names, nn, p, n);
	*(*o)++ = '"';
	for (i = 0; i < n; i++) { if (p[i] == '"') *(*o)++ = '"'; *(*o)++ = p[i]; }
	*(*o)++ = '"';
}

static char *rewrite(const char *s, char ***names, int *nn)
{
	char *out = malloc(strlen(s) * 2 + 3), *o = out;
	const char *p = s, *q;
	while (*p) {
		if (*p == '\'' || *p == '"') {          /* 文字列と "名前" はそのまま ("x.csv" は読み込む) */
			char quote = *p;
			q = p + 1;
			while (*q && (*q != quote || q[1] == quote)) q += *q == quote ? 2 : 1;
			if (quote == '"' && ends_csv(p + 1, q - p - 1)) {
				char *tmp = malloc(q - p), *t = tmp;
				const char *r;
				for (r = p + 1; r < q; r++) { *t++ = *r; if (*r == '"') r++; }
				add_name(names, nn, tmp, t - tmp);
				free(tmp);
			}
			if (*q) q++;
			memcpy(o, p, q - p); o += q - p; p = q;
		} else if (*p == '[' && (q = strchr(p, ']')) && ends_csv(p + 1, q - p - 1)) {
			emit_name(&o, p + 1, q - p - 1, names, nn);
			p = q + 1;
		} else if (is_ident(*p) && (p == s || (!is_ident(p[-1]) && p[-1] != '.'))) {
			for (q = p; is_ident(*q) || *q == '.'; q++);
			if (ends_csv(p, q - p)) emit_name(&o, p, q - p, names, nn);
			else { memcpy(o, p, q - p); o += q - p; }
			p = q;
		} else *o++ = *p++;
	}
	*o = 0;
	return out;
}

/* ---------- ハンドルの確保と解放、属性 ---------- */

SQLRETURN SQL_API SQLAllocHandle(SQLSMALLINT type, SQLHANDLE in, SQLHANDLE *out)
{
	switch (type) {
	case SQL_HANDLE_ENV: *out = calloc(1, sizeof(Env)); return SQL_SUCCESS;
	case SQL_HANDLE_DBC: *out = calloc(1, sizeof(Dbc)); return SQL_SUCCESS;
	case SQL_HANDLE_STMT: {
		Stmt *s = calloc(1, sizeof(Stmt));
		s->dbc = in; s->rows = -1;
		*out = s;
		return SQL_SUCCESS;
	}
	}
	*out = SQL_NULL_HANDLE;
	return SQL_ERROR;
}

static void stmt_close(Stmt *s)
{
	if (s->st) sqlite3_finalize(s->st);
	s->st = NULL; s->pending = s->done = 0; s->rows = -1;
	free(s->off); s->off = NULL;
}

SQLRETURN SQL_API SQLDisconnect(SQLHDBC h)
{
	Dbc *c = h;
	Table *t;
	diag_clear(&c->d);
	if (c->db) sqlite3_close_v2(c->db);   /* 残った文があれば、その finalize で閉じる */
	c->db = NULL;
	free(c->dir); c->dir = NULL;
	while ((t = c->tables)) { c->tables = t->next; free(t->name); free(t); }
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFreeHandle(SQLSMALLINT type, SQLHANDLE h)
{
	if (type == SQL_HANDLE_STMT) stmt_close(h);
	if (type == SQL_HANDLE_DBC) SQLDisconnect(h);
	diag_clear(h);
	free(h);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFreeStmt(SQLHSTMT h, SQLUSMALLINT option)
{
	diag_clear(h);
	if (option == SQL_DROP) return SQLFreeHandle(SQL_HANDLE_STMT, h);
	if (option == SQL_CLOSE) stmt_close(h);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetEnvAttr(SQLHENV h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER len)
{
	diag_clear(h);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetConnectAttrW(SQLHDBC h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER len)
{
	diag_clear(h);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetConnectAttrW(SQLHDBC h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER cb, SQLINTEGER *len)
{
	Dbc *c = h;
	diag_clear(&c->d);
	if (attr == SQL_ATTR_CURRENT_CATALOG) {
		SQLSMALLINT n;
		SQLRETURN rc = put_wb(&c->d, c->dir ? c->dir : "", v, cb, &n);
		if (len) *len = n;
		return rc;
	}
	/* 他は整数: 自動コミットは ON、接続は生きている (SQL_CD_FALSE = 0) など */
	if (v) *(SQLUINTEGER *)v = attr == SQL_ATTR_AUTOCOMMIT ? SQL_AUTOCOMMIT_ON : 0;
	if (len) *len = sizeof(SQLUINTEGER);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetStmtAttrW(SQLHSTMT h, SQLINTEGER attr, SQLPOINTER v, SQLINTEGER len)
{
	diag_clear(h);
	return SQL_SUCCESS;
}

/* ---------- 接続 ---------- */

SQLRETURN SQL_API SQLDriverConnectW(SQLHDBC h, SQLHWND hwnd, SQLWCHAR *in, SQLSMALLINT inlen,
	SQLWCHAR *out, SQLSMALLINT outmax, SQLSMALLINT *outlen, SQLUSMALLINT completion)
{
	Dbc *c = h;
	char *cs = w2u(in, inlen), *p = cs, *dir = NULL, msg[600];
	struct stat sb;
	int trunc = 0;
	SQLLEN n;
	size_t k;
	diag_clear(&c->d);
	/* key=value; の並び。値は {...} で囲まれることがある */
	while (*p) {
		char *key = p, *val, *e;
		while (*p && *p != '=' && *p != ';') p++;
		if (*p != '=') { if (*p) p++; continue; }
		*p++ = 0;
		while (*key == ' ') key++;
		for (e = key + strlen(key); e > key && e[-1] == ' '; ) *--e = 0;
		if (*p == '{') { val = ++p; while (*p && *p != '}') p++; if (*p) *p++ = 0; }
		else val = p;
		while (*p && *p != ';') p++;
		if (*p) *p++ = 0;
		if (strcasecmp(key, "DBQ") == 0 || (strcasecmp(key, "DefaultDir") == 0 && !dir)) dir = val;
	}
	dir = strdup(dir && *dir ? dir : ".");
	for (p = dir; *p; p++) if (*p == '\\') *p = '/';     /* Windows のパス: \ は区切り */
	while ((k = strlen(dir)) > 1 && dir[k - 1] == '/') dir[k - 1] = 0;
	free(cs);
	if (stat(dir, &sb) != 0 || !S_ISDIR(sb.st_mode)) {
		snprintf(msg, sizeof msg, "'%s' is not a valid path.", dir);
		free(dir);
		return diag_set(&c->d, SQL_ERROR, "HY000", msg);
	}
	if (sqlite3_open(":memory:", &c->db) != SQLITE_OK) {
		free(dir);
		return diag_set(&c->d, SQL_ERROR, "HY000", "sqlite3_open failed");
	}
	c->dir = dir;
	/* 出力の接続文字列は入力のまま */
	cs = w2u(in, inlen);
	n = put_w(cs, out, outmax, &trunc);
	free(cs);
	if (outlen) *outlen = n;
	return trunc ? diag_set(&c->d, SQL_SUCCESS_WITH_INFO, "01004", "String data, right truncated") : SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetInfoW(SQLHDBC h, SQLUSMALLINT type, SQLPOINTER v, SQLSMALLINT cb, SQLSMALLINT *len)
{
	Dbc *c = h;
	const char *s = NULL;
	diag_clear(&c->d);
	switch (type) {
	case SQL_DRIVER_ODBC_VER: s = "03.00"; break;
	case SQL_DRIVER_NAME: s = "libtextdriver.so"; break;
	case SQL_DRIVER_VER: s = "01.00.0000"; break;
	case SQL_DBMS_NAME: s = "TEXT"; break;
	case SQL_DBMS_VER: s = sqlite3_libversion(); break;
	case SQL_IDENTIFIER_QUOTE_CHAR: s = "\""; break;
	case SQL_DATABASE_NAME: s = c->dir ? c->dir : ""; break;
	case SQL_DATA_SOURCE_NAME: case SQL_SERVER_NAME: case SQL_USER_NAME: s = ""; break;
	case SQL_CURSOR_COMMIT_BEHAVIOR: case SQL_CURSOR_ROLLBACK_BEHAVIOR:
		if (v) *(SQLUSMALLINT *)v = SQL_CB_PRESERVE;
		if (len) *len = sizeof(SQLUSMALLINT);
		return SQL_SUCCESS;
	case SQL_GETDATA_EXTENSIONS:
		if (v) *(SQLUINTEGER *)v = SQL_GD_ANY_COLUMN | SQL_GD_ANY_ORDER;
		if (len) *len = sizeof(SQLUINTEGER);
		return SQL_SUCCESS;
	default:
		return diag_set(&c->d, SQL_ERROR, "HY096", "Information type out of range");
	}
	return put_wb(&c->d, s, v, cb, len);
}

/* ---------- 実行と結果 ---------- */

SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT h, SQLWCHAR *text, SQLINTEGER textlen)
{
	Stmt *s = h;
	Dbc *c = s->dbc;
	char *sql8 = w2u(text, textlen), *sql, **names = NULL;
	int nn = 0, i, rc;
	SQLRETURN ret = SQL_SUCCESS;
	diag_clear(&s->d);
	stmt_close(s);
	if (!c->db) { free(sql8); return diag_set(&s->d, SQL_ERROR, "08003", "Connection not open"); }
	sql = rewrite(sql8, &names, &nn);
	for (i = 0; i < nn; i++) {
		if (ret == SQL_SUCCESS) ret = ensure_table(c, &s->d, names[i]);
		free(names[i]);
	}
	free(names); free(sql8);
	if (ret != SQL_SUCCESS) { free(sql); return ret; }
	rc = sqlite3_prepare_v2(c->db, sql, -1, &s->st, NULL);
	free(sql);
	if (rc != SQLITE_OK) { s->st = NULL; return sqlite_err(&s->d, c->db); }
	if (!s->st) return SQL_SUCCESS;   /* 空の文 */
	rc = sqlite3_step(s->st);
	if (rc == SQLITE_ROW) s->pending = 1;
	else if (rc == SQLITE_DONE) {
		s->done = 1;
		if (sqlite3_column_count(s->st) == 0) s->rows = sqlite3_changes(c->db);
	} else {
		ret = sqlite_err(&s->d, c->db);
		stmt_close(s);
		return ret;
	}
	s->off = calloc(sqlite3_column_count(s->st) + 1, sizeof(SQLLEN));
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLNumResultCols(SQLHSTMT h, SQLSMALLINT *n)
{
	Stmt *s = h;
	diag_clear(&s->d);
	*n = s->st ? sqlite3_column_count(s->st) : 0;
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLRowCount(SQLHSTMT h, SQLLEN *n)
{
	Stmt *s = h;
	diag_clear(&s->d);
	*n = s->rows;
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLMoreResults(SQLHSTMT h)
{
	diag_clear(h);
	return SQL_NO_DATA;
}

/* 列の SQL 型: 表の列の宣言 (INTEGER/BIGINT/REAL/TEXT) から。式の列は最初の行の値から */
static SQLSMALLINT col_type(Stmt *s, int i)
{
	const char *decl = sqlite3_column_decltype(s->st, i);
	if (decl) {
		if (strcasecmp(decl, "BIGINT") == 0) return SQL_BIGINT;
		if (strcasestr(decl, "INT")) return SQL_INTEGER;
		if (strcasestr(decl, "REAL") || strcasestr(decl, "FLOA") || strcasestr(decl, "DOUB")) return SQL_DOUBLE;
		return SQL_WVARCHAR;
	}
	if (s->pending || !s->done) {
		switch (sqlite3_column_type(s->st, i)) {
		case SQLITE_INTEGER: return SQL_BIGINT;
		case SQLITE_FLOAT: return SQL_DOUBLE;
		}
	}
	return SQL_WVARCHAR;
}

SQLRETURN SQL_API SQLColAttributeW(SQLHSTMT h, SQLUSMALLINT col, SQLUSMALLINT field,
	SQLPOINTER cv, SQLSMALLINT cb, SQLSMALLINT *len, SQLLEN *nv)
{
	Stmt *s = h;
	int i = col - 1;
	SQLLEN num = 0;
	SQLSMALLINT t;
	diag_clear(&s->d);
	if (!s->st) return diag_set(&s->d, SQL_ERROR, "HY010", "Function sequence error");
	if (field == SQL_DESC_COUNT) { if (nv) *nv = sqlite3_column_count(s->st); return SQL_SUCCESS; }
	if (i < 0 || i >= sqlite3_column_count(s->st)) return diag_set(&s->d, SQL_ERROR, "07009", "Invalid descriptor index");
	t = col_type(s, i);
	switch (field) {
	case SQL_DESC_NAME: case SQL_DESC_LABEL: case SQL_DESC_BASE_COLUMN_NAME: case SQL_COLUMN_NAME:
		return put_wb(&s->d, sqlite3_column_name(s->st, i), cv, cb, len);
	case SQL_DESC_TYPE_NAME:
		return put_wb(&s->d, t == SQL_INTEGER ? "INTEGER" : t == SQL_BIGINT ? "BIGINT" : t == SQL_DOUBLE ? "DOUBLE" : "VARCHAR", cv, cb, len);
	case SQL_DESC_TABLE_NAME: case SQL_DESC_BASE_TABLE_NAME: case SQL_DESC_SCHEMA_NAME: case SQL_DESC_CATALOG_NAME:
		return put_wb(&s->d, "", cv, cb, len);
	case SQL_DESC_CONCISE_TYPE: case SQL_DESC_TYPE: num = t; break;
	case SQL_DESC_UNSIGNED: case SQL_DESC_AUTO_UNIQUE_VALUE: case SQL_DESC_CASE_SENSITIVE: case SQL_DESC_SCALE:
		num = SQL_FALSE; break;
	case SQL_DESC_NULLABLE: num = SQL_NULLABLE; break;
	case SQL_DESC_UPDATABLE: num = SQL_ATTR_READWRITE_UNKNOWN; break;
	case SQL_DESC_SEARCHABLE: num = SQL_PRED_SEARCHABLE; break;
	case SQL_DESC_LENGTH: case SQL_DESC_PRECISION: case SQL_DESC_DISPLAY_SIZE: case SQL_COLUMN_LENGTH: case SQL_COLUMN_PRECISION:
		num = t == SQL_INTEGER ? 10 : t == SQL_BIGINT ? 19 : t == SQL_DOUBLE ? 15 : 255; break;
	case SQL_DESC_OCTET_LENGTH:
		num = t == SQL_INTEGER ? 4 : t == SQL_BIGINT || t == SQL_DOUBLE ? 8 : 510; break;
	case SQL_DESC_NUM_PREC_RADIX: num = t == SQL_WVARCHAR ? 0 : 10; break;
	default:
		return diag_set(&s->d, SQL_ERROR, "HY091", "Invalid descriptor field identifier");
	}
	if (nv) *nv = num;
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFetch(SQLHSTMT h)
{
	Stmt *s = h;
	int rc, n;
	diag_clear(&s->d);
	if (!s->st) return diag_set(&s->d, SQL_ERROR, "24000", "Invalid cursor state");
	if (s->pending) s->pending = 0;
	else {
		if (s->done) return SQL_NO_DATA;
		rc = sqlite3_step(s->st);
		if (rc == SQLITE_DONE) { s->done = 1; return SQL_NO_DATA; }
		if (rc != SQLITE_ROW) { s->done = 1; return sqlite_err(&s->d, s->dbc->db); }
	}
	n = sqlite3_column_count(s->st);
	memset(s->off, 0, (n + 1) * sizeof(SQLLEN));
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetData(SQLHSTMT h, SQLUSMALLINT col, SQLSMALLINT ctype,
	SQLPOINTER v, SQLLEN cb, SQLLEN *ind)
{
	Stmt *s = h;
	int i = col - 1, vt;
	diag_clear(&s->d);
	if (!s->st || s->pending || s->done) return diag_set(&s->d, SQL_ERROR, "24000", "Invalid cursor state");
	if (i < 0 || i >= sqlite3_column_count(s->st)) return diag_set(&s->d, SQL_ERROR, "07009", "Invalid descriptor index");
	if (s->off[i] < 0) return SQL_NO_DATA;
	vt = sqlite3_column_type(s->st, i);
	if (vt == SQLITE_NULL) {
		if (!ind) return diag_set(&s->d, SQL_ERROR, "22002", "Indicator variable required but not supplied");
		*ind = SQL_NULL_DATA;
		s->off[i] = -1;
		return SQL_SUCCESS;
	}
	if (ctype == SQL_C_DEFAULT) {
		SQLSMALLINT t = col_type(s, i);
		ctype = t == SQL_INTEGER ? SQL_C_SLONG : t == SQL_BIGINT ? SQL_C_SBIGINT : t == SQL_DOUBLE ? SQL_C_DOUBLE : SQL_C_WCHAR;
	}
	switch (ctype) {
	case SQL_C_WCHAR: case SQL_C_CHAR: {
		/* 文字列は何回かに分けて読める。ind には残りの長さ (バイト) */
		const char *u = (const char *)sqlite3_column_text(s->st, i);
		int wide = ctype == SQL_C_WCHAR;
		SQLLEN unit = wide ? sizeof(SQLWCHAR) : 1, n, rem, cap = cb / unit, k = 0;
		SQLWCHAR *w = NULL;
		if (wide) { n = u2w(u, NULL); w = malloc((n + 1) * sizeof(SQLWCHAR)); u2w(u, w); }
		else n = strlen(u);
		rem = n - s->off[i];
		if (ind) *ind = rem * unit;
		if (v && cap > 0) {
			k = rem < cap ? rem : cap - 1;
			if (wide && k > 0 && k < rem && w[s->off[i] + k - 1] >= 0xD800 && w[s->off[i] + k - 1] < 0xDC00) k--;
			if (wide) { memcpy(v, w + s->off[i], k * unit); ((SQLWCHAR *)v)[k] = 0; }
			else { memcpy(v, u + s->off[i], k); ((char *)v)[k] = 0; }
		}
		free(w);
		if (k < rem) {
			s->off[i] += k;
			return diag_set(&s->d, SQL_SUCCESS_WITH_INFO, "01004", "String data, right truncated");
		}
		s->off[i] = -1;
		return SQL_SUCCESS;
	}
	case SQL_C_SLONG: case SQL_C_LONG: case SQL_C_ULONG: case SQL_C_SSHORT: case SQL_C_SHORT:
	case SQL_C_SBIGINT: case SQL_C_DOUBLE: case SQL_C_FLOAT: {
		sqlite3_int64 iv;
		if (vt == SQLITE_TEXT) {
			const char *u = (const char *)sqlite3_column_text(s->st, i);
			if (!is_int(u, NULL) && !is_num(u))
				return diag_set(&s->d, SQL_ERROR, "22018", "Invalid character value for cast specification");
		}
		iv = sqlite3_column_int64(s->st, i);
		switch (ctype) {
		case SQL_C_DOUBLE: *(double *)v = sqlite3_column_double(s->st, i); if (ind) *ind = sizeof(double); break;
		case SQL_C_FLOAT: *(float *)v = sqlite3_column_double(s->st, i); if (ind) *ind = sizeof(float); break;
		case SQL_C_SBIGINT: *(SQLBIGINT *)v = iv; if (ind) *ind = sizeof(SQLBIGINT); break;
		case SQL_C_SSHORT: case SQL_C_SHORT:
			if (iv < -32768 || iv > 32767) return diag_set(&s->d, SQL_ERROR, "22003", "Numeric value out of range");
			*(SQLSMALLINT *)v = iv; if (ind) *ind = sizeof(SQLSMALLINT); break;
		default:
			if (iv < -2147483648LL || iv > 2147483647LL) return diag_set(&s->d, SQL_ERROR, "22003", "Numeric value out of range");
			*(SQLINTEGER *)v = iv; if (ind) *ind = sizeof(SQLINTEGER); break;
		}
		return SQL_SUCCESS;
	}
	}
	return diag_set(&s->d, SQL_ERROR, "HYC00", "Optional feature not implemented");
}

/* ---------- 診断 ---------- */

static Diag *diag_of(SQLSMALLINT type, SQLHANDLE h)
{
	return h && (type == SQL_HANDLE_ENV || type == SQL_HANDLE_DBC || type == SQL_HANDLE_STMT) ? (Diag *)h : NULL;
}

SQLRETURN SQL_API SQLGetDiagRecW(SQLSMALLINT type, SQLHANDLE h, SQLSMALLINT rec, SQLWCHAR *state,
	SQLINTEGER *native, SQLWCHAR *msg, SQLSMALLINT msgmax, SQLSMALLINT *msglen)
{
	Diag *d = diag_of(type, h);
	int trunc = 0;
	SQLLEN n;
	if (!d) return SQL_INVALID_HANDLE;
	if (rec != 1 || !d->n) return SQL_NO_DATA;
	if (state) put_w(d->state, state, 6, &trunc);
	if (native) *native = 0;
	trunc = 0;
	n = put_w(d->msg, msg, msgmax, &trunc);   /* 長さは文字数 */
	if (msglen) *msglen = n;
	return trunc ? SQL_SUCCESS_WITH_INFO : SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetDiagFieldW(SQLSMALLINT type, SQLHANDLE h, SQLSMALLINT rec, SQLSMALLINT field,
	SQLPOINTER v, SQLSMALLINT cb, SQLSMALLINT *len)
{
	Diag *d = diag_of(type, h), tmp = {{0}};
	SQLRETURN rc;
	if (!d) return SQL_INVALID_HANDLE;
	switch (field) {   /* 見出しの欄 */
	case SQL_DIAG_NUMBER: if (v) *(SQLINTEGER *)v = d->n; return SQL_SUCCESS;
	case SQL_DIAG_RETURNCODE: if (v) *(SQLRETURN *)v = d->n ? SQL_ERROR : SQL_SUCCESS; return SQL_SUCCESS;
	case SQL_DIAG_ROW_COUNT: case SQL_DIAG_CURSOR_ROW_COUNT:
		if (v) *(SQLLEN *)v = type == SQL_HANDLE_STMT ? ((Stmt *)h)->rows : 0;
		return SQL_SUCCESS;
	case SQL_DIAG_DYNAMIC_FUNCTION: return put_wb(&tmp, "", v, cb, len);
	case SQL_DIAG_DYNAMIC_FUNCTION_CODE: if (v) *(SQLINTEGER *)v = SQL_DIAG_UNKNOWN_STATEMENT; return SQL_SUCCESS;
	}
	if (rec != 1 || !d->n) return SQL_NO_DATA;
	switch (field) {   /* 記録の欄 */
	case SQL_DIAG_SQLSTATE: rc = put_wb(&tmp, d->state, v, cb, len); break;
	case SQL_DIAG_MESSAGE_TEXT: rc = put_wb(&tmp, d->msg, v, cb, len); break;
	case SQL_DIAG_CLASS_ORIGIN: case SQL_DIAG_SUBCLASS_ORIGIN:
		rc = put_wb(&tmp, strncmp(d->state, "IM", 2) ? "ISO 9075" : "ODBC 3.0", v, cb, len); break;
	case SQL_DIAG_CONNECTION_NAME: case SQL_DIAG_SERVER_NAME: rc = put_wb(&tmp, "", v, cb, len); break;
	case SQL_DIAG_NATIVE: if (v) *(SQLINTEGER *)v = 0; return SQL_SUCCESS;
	case SQL_DIAG_COLUMN_NUMBER: if (v) *(SQLINTEGER *)v = SQL_COLUMN_NUMBER_UNKNOWN; return SQL_SUCCESS;
	case SQL_DIAG_ROW_NUMBER: if (v) *(SQLLEN *)v = SQL_ROW_NUMBER_UNKNOWN; return SQL_SUCCESS;
	default: return SQL_ERROR;
	}
	diag_clear(&tmp);
	return rc;
}
