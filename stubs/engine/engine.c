/*
 * engine.c - stands in, on Linux/Mono, for the outside native Go engines BelsaVo7M.dll (TorraNia, loaded
 * through DllInvoke: stubs/win32 maps LoadLibrary("dir/X.dll") to dir/libX.so, one copy per instance)
 * and BelsaVo6L.dll (Gs6L, [DllImport]). Those engines exist only as Windows binaries that can't be had,
 * so this library keeps the board the caller sets up itself (captures, undo, board dump) and hands
 * the Go thinking to GNU Go (Debian package gnugo) over GTP: one "gnugo --mode gtp" child per loaded
 * copy. Signatures are those of the delegates in 001_BelsaVo/src/Wq/Wd/TorraNia.cs and the DllImports
 * in Gs6L.cs: bool = 4-byte BOOL; a point is two signed bytes {x, y}, 1-based, x the column, y the row
 * from the top, 0:0 = pass; colours 1 black, 2 white; boards are int[(y-1)*size + (x-1)] holding
 * 0 empty/undecided, 1 black, 2 white (ST and ColorType values).
 * Build (Makefile): gcc -shared -fPIC -O2 -Wl,-Bsymbolic -o libBelsaVo7M.so engine.c; no SONAME, so each copy
 * loads separately with its own state.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

#if defined(__i386__)
#define API __attribute__((stdcall))     /* Win32 delegates and DllImports default to stdcall */
#else
#define API
#endif
typedef int BOOL;
typedef struct { signed char x, y; } XY;

static int N = 19, gn, next = 1;         /* board size; moves GNU Go can still undo; side to move */
static char bd[361], *hist;              /* board; one saved board per SetMove, for UnMove */
static int nh, mark[361];
static int to = -1, from = -1;           /* pipes to and from GNU Go */
static pid_t pid;
static char ans[16384];                  /* last GTP answer, without "= " */

/* Pipe I/O that carries on when a signal (Mono's thread suspension) interrupts it. */
static int put(const char *s, size_t n)
{
    ssize_t k;
    for (; n > 0; s += k, n -= (size_t)k)
        if ((k = write(to, s, n)) < 0 && errno == EINTR) k = 0;
        else if (k <= 0) return 0;
    return 1;
}
static int get(void)
{
    static char b[4096];
    static ssize_t n, i;
    while (i == n) {
        i = 0;
        if ((n = read(from, b, sizeof b)) <= 0 && !(n < 0 && errno == EINTR)) { n = 0; return -1; }
        if (n < 0) n = 0;
    }
    return (unsigned char)b[i++];
}

/* One GTP command; true when GNU Go answers "=". The answer's lines go to ans. */
static int gtp(const char *fmt, ...)
{
    char cmd[1024];
    size_t n = 0;
    int c = 0, len, ok = 0;
    va_list a;
    if (to < 0) return 0;
    va_start(a, fmt); len = vsnprintf(cmd, sizeof cmd - 1, fmt, a); va_end(a);
    strcpy(cmd + len, "\n");
    if (!put(cmd, (size_t)len + 1)) return 0;
    ans[0] = 0;
    for (len = 1; c >= 0 && len > 0; ) {     /* lines up to the empty one */
        for (len = 0; (c = get()) >= 0 && c != '\n'; len++)
            if (n == 0 && len == 0) ok = c == '=';
            else if (len > 1 || n > 0) { if (n < sizeof ans - 2) ans[n++] = (char)c; }
        if (len > 0 && n < sizeof ans - 1) ans[n++] = '\n';
        ans[n] = 0;
    }
    return c >= 0 && ok;
}

static const char *col(int bw) { return bw == 1 ? "black" : "white"; }
static int on(XY p) { return p.x >= 1 && p.y >= 1 && p.x <= N && p.y <= N; }
static int at(XY p) { return (p.y - 1) * N + p.x - 1; }
static XY xy(int i) { XY p = { (signed char)(i % N + 1), (signed char)(i / N + 1) }; return p; }

/* GTP vertex: column letter without I, row counted from the bottom. */
static const char *vtx(XY p)
{
    static char v[12];
    if (!on(p)) return "pass";
    snprintf(v, sizeof v, "%c%d", "ABCDEFGHJKLMNOPQRST"[p.x - 1], N + 1 - p.y);
    return v;
}
static XY parse(const char *s)
{
    XY p = { 0, 0 };
    char c = s[0] & ~32;
    if (c >= 'A' && c <= 'T' && c != 'I' && atoi(s + 1) > 0) { p.x = c - 'A' + (c < 'I'); p.y = N + 1 - atoi(s + 1); }
    return p;
}

/* Stones of the chain at i into g; *lib set when it has a liberty. */
static int chain(int i, int *g, int *lib)
{
    int n = 1, k, d;
    memset(mark, 0, sizeof mark);
    g[0] = i; mark[i] = 1; *lib = 0;
    for (k = 0; k < n; k++) {
        int q = g[k], x = q % N, nb[4] = { x > 0 ? q - 1 : -1, x < N - 1 ? q + 1 : -1, q - N, q + N };
        for (d = 0; d < 4; d++) {
            int r = nb[d];
            if (r < 0 || r >= N * N || mark[r]) continue;
            if (!bd[r]) *lib = 1;
            else if (bd[r] == bd[i]) { mark[r] = 1; g[n++] = r; }
        }
    }
    return n;
}

/* Puts a bw stone at i and takes the opponent chains left without liberties into cap. */
static int place(int i, int bw, XY *cap)
{
    int g[361], n = 0, k, j, lib, x = i % N, nb[4] = { x > 0 ? i - 1 : -1, x < N - 1 ? i + 1 : -1, i - N, i + N };
    bd[i] = (char)bw;
    for (k = 0; k < 4; k++)
        if (nb[k] >= 0 && nb[k] < N * N && bd[nb[k]] == 3 - bw) {
            int m = chain(nb[k], g, &lib);
            for (j = 0; j < m && !lib; j++) { bd[g[j]] = 0; if (cap) cap[n] = xy(g[j]); n++; }
        }
    return n;
}

/* GNU Go gets the board again from scratch (after DeleteStone, or when it refused a move). */
static void resync(void)
{
    int i;
    gtp("clear_board");
    for (i = 0; i < N * N; i++)
        if (bd[i]) gtp("play %s %s", col(bd[i]), vtx(xy(i)));
    gn = 0;
}

static void save(void)
{
    hist = realloc(hist, (size_t)(nh + 1) * sizeof bd);
    memcpy(hist + (size_t)nh++ * sizeof bd, bd, sizeof bd);
}

API BOOL FirstInitial(const char *code)
{
    int in[2], out[2];
    if (!code || !*code) return 0;
    if (to < 0 && pipe2(in, O_CLOEXEC) == 0 && pipe2(out, O_CLOEXEC) == 0) {
        if ((pid = fork()) == 0) {
            dup2(in[0], 0); dup2(out[1], 1);
            close(in[1]); close(out[0]);
            execl("/usr/games/gnugo", "gnugo", "--mode", "gtp", (char *)NULL);
            execlp("gnugo", "gnugo", "--mode", "gtp", (char *)NULL);
            _exit(127);
        }
        close(in[0]); close(out[1]);
        signal(SIGPIPE, SIG_IGN);        /* a missing gnugo makes calls fail instead of killing the process */
        to = in[1]; from = out[0];
    }
    return gtp("protocol_version");
}

__attribute__((destructor)) static void quit(void)
{
    if (to < 0) return;
    gtp("quit");
    close(to); close(from); to = from = -1;
    waitpid(pid, NULL, 0);
}

API BOOL NewEvent(int size)
{
    if (size < 2 || size > 19) return 0;
    N = size; nh = 0; gn = 0; next = 1;
    memset(bd, 0, sizeof bd);
    return gtp("boardsize %d", size) && gtp("clear_board");
}

API BOOL EndEvent(void) { return 1; }

/* Levels 0..4 of the callers become GNU Go levels 2..10. */
API BOOL SetLevel(int level) { return level >= 0 && level <= 4 && gtp("level %d", level * 2 + 2); }

API BOOL SetMove(XY p, int bw, int *nPrisoner, XY *pxyPrisoner)
{
    if (bw != 1 && bw != 2) return 0;
    save();
    next = 3 - bw;
    *nPrisoner = on(p) ? place(at(p), bw, pxyPrisoner) : 0;
    if (gtp("play %s %s", col(bw), vtx(p))) gn++;
    else resync();
    return 1;
}

/* Takes back the last SetMove/ThinkNext; the stones it brings back are the prisoners returned. */
API BOOL UnMove(int *nPrisoner, XY *pxyPrisoner)
{
    int i;
    if (nh == 0) return 0;
    *nPrisoner = 0;
    for (i = 0; i < N * N; i++)
        if (!bd[i] && hist[(size_t)(nh - 1) * sizeof bd + i]) pxyPrisoner[(*nPrisoner)++] = xy(i);
    memcpy(bd, hist + (size_t)--nh * sizeof bd, sizeof bd);
    if (gn > 0 && gtp("undo")) gn--;
    else resync();
    return 1;
}

API BOOL DeleteStone(XY p)
{
    if (!on(p)) return 0;
    bd[at(p)] = 0;
    resync();
    return 1;
}

/* The move GNU Go would choose for bw, not played. */
API BOOL HintNext(int bw, XY *xyResult)
{
    if (!gtp("reg_genmove %s", col(bw))) return 0;
    *xyResult = parse(ans);
    return 1;
}

/* GNU Go chooses and plays bw's move; captures as in SetMove. */
API BOOL ThinkNext(int bw, XY *xyResult, int *nPrisoner, XY *pxyPrisoner)
{
    if (!gtp("genmove %s", col(bw))) return 0;
    *xyResult = parse(ans);
    save();
    next = 3 - bw;
    *nPrisoner = on(*xyResult) ? place(at(*xyResult), bw, pxyPrisoner) : 0;
    gn++;
    return 1;
}

API BOOL CanGo(XY p, int bw) { return on(p) && gtp("is_legal %s %s", col(bw), vtx(p)) && ans[0] == '1'; }

/* Sets board[point] = v (v < 0: the colour opposite the stone there) for every vertex in the list s. */
static void fill(int *board, int v, const char *s)
{
    char t[8];
    int n;
    for (; sscanf(s, " %7s%n", t, &n) == 1; s += n) {
        XY p = parse(t);
        if (on(p)) board[at(p)] = v < 0 ? 3 - bd[at(p)] : v;
    }
}

/* Owner of every point: territory by GNU Go's initial influence, stones their own colour, dead stones the other
 * side's (GNU Go's final_status_list takes minutes on a nearly empty large board, too long for a move). */
API BOOL CalcTerritoryDanger(int *board, int *dangerBoard, int *blockBoard);
API BOOL CalcTerritory(int *board)
{
    int danger[361], block[361], i;
    if (!CalcTerritoryDanger(board, danger, block)) return 0;
    for (i = 0; i < N * N; i++)
        if (bd[i]) board[i] = danger[i] == 2 ? 3 - bd[i] : bd[i];
    return 1;
}

/* board: owner by GNU Go's initial influence with the side to move (territory value, white positive, 0.5 or more);
 * dangerBoard: status of each stone's dragon, 0 alive, 1 critical, 2 dead; blockBoard: number of its dragon. */
API BOOL CalcTerritoryDanger(int *board, int *dangerBoard, int *blockBoard)
{
    int i, k, st;
    char stones[16384], first[8], *s, *e;
    memset(board, 0, 361 * sizeof *board);
    memset(dangerBoard, 0, 361 * sizeof *dangerBoard);
    memset(blockBoard, 0, 361 * sizeof *blockBoard);
    if (!gtp("initial_influence %s territory_value", col(next))) return 0;
    for (s = ans, i = 0; i < N * N; i++, s = e) {      /* rows from the top, as ours */
        double v = strtod(s, &e);
        if (e == s) return 0;
        board[i] = v >= 0.5 ? 2 : v <= -0.5 ? 1 : 0;
    }
    for (i = 0; i < N * N && !bd[i]; i++) ;
    if (i == N * N) return 1;                           /* no stones: GNU Go's empty dragon_stones lacks its closing line */
    if (!gtp("dragon_stones")) return 0;
    strcpy(stones, ans);
    for (s = stones, k = 1; *s; s = e, k++) {           /* one dragon a line */
        e = s + strcspn(s, "\n");
        if (*e) *e++ = 0;
        if (sscanf(s, "%7s", first) != 1) continue;
        if (!gtp("dragon_status %s", first)) return 0;
        st = strncmp(ans, "dead", 4) == 0 ? 2 : strncmp(ans, "critical", 8) == 0;
        fill(dangerBoard, st, s);
        fill(blockBoard, k, s);
    }
    return 1;
}

/* The board as this library keeps it, row by row at the current size. */
API BOOL TestGetBoard(int *board)
{
    int i;
    for (i = 0; i < 400; i++) board[i] = i < N * N ? bd[i] : 0;
    return 1;
}
