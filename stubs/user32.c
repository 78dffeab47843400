/*
 * Stand-in for Windows' user32.dll (window messaging), which does not exist under Mono on Linux.
 * Built by src/DrariRen.csproj with gcc as libuser32.so and mapped from user32.dll / User32.dll
 * by the <dllmap> entries of src/App.config.
 *
 * Only the calls the program declares are here. A window made by CreateWindowExW is a Unix
 * socket named after its class in the folder "user32" of the temp directory ($TMPDIR or /tmp),
 * so another process finds it by class name with FindWindow. SendMessage to a window of another
 * process is synchronous: the sender waits until the receiver has run the window procedure
 * registered with RegisterClassW, which is called on a thread of the receiver that listens on the
 * socket (there is no message loop for these windows). WM_COPYDATA carries a copy of the
 * COPYDATASTRUCT's cbData bytes, as Windows does. RegisterDeviceNotificationW registers nothing:
 * no device-change messages are sent here.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

#define WM_COPYDATA 0x004A
#define ERROR_CLASS_ALREADY_EXISTS 1410
#define MAX_ITEMS 64

typedef intptr_t (*WNDPROC)(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam);

typedef struct
{
    uint32_t style;
    WNDPROC lpfnWndProc;
    int cbClsExtra;
    int cbWndExtra;
    void *hInstance, *hIcon, *hCursor, *hbrBackground;
    const uint16_t *lpszMenuName;
    const uint16_t *lpszClassName;
} WNDCLASSW;

typedef struct
{
    uintptr_t dwData;
    uint32_t cbData;
    void *lpData;
} COPYDATASTRUCT;

/* What goes over a socket ahead of the WM_COPYDATA bytes; the reply is one intptr_t. */
typedef struct
{
    uint32_t msg;
    uint32_t cbData;
    intptr_t wParam;
    intptr_t lParam;
    uintptr_t dwData;
} MSG_HEAD;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static struct { char szClass[256]; WNDPROC proc; } s_class[MAX_ITEMS];
/* HWND n is s_wnd[n - 1]: a window of this process (fd >= 0) or one FindWindow found (fd -1). */
static struct { char szPath[sizeof(((struct sockaddr_un *)0)->sun_path)]; int fd; WNDPROC proc; } s_wnd[MAX_ITEMS];
static int s_nClass, s_nWnd;

static void utf16_to_utf8(const uint16_t *w, char *out, size_t n)
{
    size_t i = 0;
    for (; w && *w && i + 4 < n; w++)
    {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        }
        if (c < 0x80) out[i++] = c;
        else if (c < 0x800) { out[i++] = 0xC0 | c >> 6; out[i++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[i++] = 0xE0 | c >> 12; out[i++] = 0x80 | (c >> 6 & 0x3F); out[i++] = 0x80 | (c & 0x3F); }
        else { out[i++] = 0xF0 | c >> 18; out[i++] = 0x80 | (c >> 12 & 0x3F); out[i++] = 0x80 | (c >> 6 & 0x3F); out[i++] = 0x80 | (c & 0x3F); }
    }
    out[i] = 0;
}

/* Socket path of a class name; 0 when it does not fit. */
static int class_path(const char *szClass, struct sockaddr_un *addr)
{
    const char *szTmp = getenv("TMPDIR");
    char szDir[sizeof(addr->sun_path)];
    memset(addr, 0, sizeof(*addr));
    addr->sun_family = AF_UNIX;
    snprintf(szDir, sizeof(szDir), "%s/user32", szTmp && *szTmp ? szTmp : "/tmp");
    mkdir(szDir, 0700);
    if (snprintf(addr->sun_path, sizeof(addr->sun_path), "%s/%s", szDir, szClass) >= (int)sizeof(addr->sun_path))
    {
        return 0;
    }
    for (char *p = addr->sun_path + strlen(szDir) + 1; *p; p++)
    {
        if (*p == '/') *p = '_';
    }
    return 1;
}

static int read_all(int fd, void *buf, size_t n)
{
    for (size_t got = 0; got < n; )
    {
        ssize_t r = read(fd, (char *)buf + got, n - got);
        if (r <= 0) return 0;
        got += r;
    }
    return 1;
}

static int write_all(int fd, const void *buf, size_t n)
{
    for (size_t put = 0; put < n; )
    {
        ssize_t r = send(fd, (const char *)buf + put, n - put, MSG_NOSIGNAL);
        if (r <= 0) return 0;
        put += r;
    }
    return 1;
}

/* The listening thread of one window: each connection is one message, answered with the result. */
static void *listen_thread(void *arg)
{
    intptr_t hWnd = (intptr_t)arg;
    int fd = s_wnd[hWnd - 1].fd;
    int conn;
    while ((conn = accept(fd, NULL, NULL)) >= 0)
    {
        MSG_HEAD head;
        intptr_t result = 0;
        if (read_all(conn, &head, sizeof(head)))
        {
            COPYDATASTRUCT cds = { head.dwData, head.cbData, NULL };
            char *data = NULL;
            if (head.msg == WM_COPYDATA)
            {
                data = calloc(1, head.cbData + 1);
                if (data && read_all(conn, data, head.cbData))
                {
                    cds.lpData = data;
                    head.lParam = (intptr_t)&cds;
                }
            }
            if (head.msg != WM_COPYDATA || cds.lpData)
            {
                result = s_wnd[hWnd - 1].proc(hWnd, head.msg, head.wParam, head.lParam);
            }
            free(data);
        }
        write_all(conn, &result, sizeof(result));
        close(conn);
    }
    close(fd);
    return NULL;
}

uint16_t RegisterClassW(const WNDCLASSW *wc)
{
    char szClass[256];
    int i;
    utf16_to_utf8(wc->lpszClassName, szClass, sizeof(szClass));
    pthread_mutex_lock(&s_lock);
    for (i = 0; i < s_nClass && strcmp(s_class[i].szClass, szClass); i++);
    if (i < s_nClass || i == MAX_ITEMS)
    {
        pthread_mutex_unlock(&s_lock);
        errno = i < s_nClass ? ERROR_CLASS_ALREADY_EXISTS : ENOMEM;
        return 0;
    }
    strcpy(s_class[i].szClass, szClass);
    s_class[i].proc = wc->lpfnWndProc;
    s_nClass++;
    pthread_mutex_unlock(&s_lock);
    return (uint16_t)(0xC000 + i);
}

/* As on Windows, a class that still has a window is not unregistered. */
int UnregisterClassW(const uint16_t *lpClassName, void *hInstance)
{
    char szClass[256];
    struct sockaddr_un addr;
    int i, j;
    utf16_to_utf8(lpClassName, szClass, sizeof(szClass));
    if (!class_path(szClass, &addr))
    {
        return 0;
    }
    pthread_mutex_lock(&s_lock);
    for (i = 0; i < s_nClass && strcmp(s_class[i].szClass, szClass); i++);
    for (j = 0; j < s_nWnd && (s_wnd[j].fd < 0 || strcmp(s_wnd[j].szPath, addr.sun_path)); j++);
    if (i == s_nClass || j < s_nWnd)
    {
        pthread_mutex_unlock(&s_lock);
        return 0;
    }
    s_class[i] = s_class[--s_nClass];
    pthread_mutex_unlock(&s_lock);
    return 1;
}

intptr_t CreateWindowExW(uint32_t dwExStyle, const uint16_t *lpClassName, const uint16_t *lpWindowName,
    uint32_t dwStyle, int x, int y, int nWidth, int nHeight, intptr_t hWndParent, intptr_t hMenu,
    intptr_t hInstance, intptr_t lpParam)
{
    char szClass[256];
    struct sockaddr_un addr;
    pthread_t thread;
    int i, fd;
    utf16_to_utf8(lpClassName, szClass, sizeof(szClass));
    pthread_mutex_lock(&s_lock);
    for (i = 0; i < s_nClass && strcmp(s_class[i].szClass, szClass); i++);
    if (i == s_nClass || s_nWnd == MAX_ITEMS || !class_path(szClass, &addr)
        || (fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0)
    {
        pthread_mutex_unlock(&s_lock);
        return 0;
    }
    /* A later window of the same class takes the name over, as FindWindow returns one of them. */
    unlink(addr.sun_path);
    if (bind(fd, (struct sockaddr *)&addr, sizeof(addr)) < 0 || listen(fd, 16) < 0)
    {
        close(fd);
        pthread_mutex_unlock(&s_lock);
        return 0;
    }
    strcpy(s_wnd[s_nWnd].szPath, addr.sun_path);
    s_wnd[s_nWnd].fd = fd;
    s_wnd[s_nWnd].proc = s_class[i].proc;
    intptr_t hWnd = ++s_nWnd;
    pthread_mutex_unlock(&s_lock);
    pthread_create(&thread, NULL, listen_thread, (void *)hWnd);
    pthread_detach(thread);
    return hWnd;
}

intptr_t FindWindow(const char *lpClassName, const char *lpWindowName)
{
    struct sockaddr_un addr;
    int i, fd;
    if (!lpClassName || !class_path(lpClassName, &addr) || (fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0)
    {
        return 0;
    }
    /* A socket file whose process has gone refuses the connection: no such window. */
    int bAlive = connect(fd, (struct sockaddr *)&addr, sizeof(addr)) == 0;
    close(fd);
    if (!bAlive)
    {
        return 0;
    }
    pthread_mutex_lock(&s_lock);
    for (i = 0; i < s_nWnd && strcmp(s_wnd[i].szPath, addr.sun_path); i++);
    if (i == s_nWnd && s_nWnd < MAX_ITEMS)
    {
        strcpy(s_wnd[i].szPath, addr.sun_path);
        s_wnd[i].fd = -1;
        s_wnd[i].proc = NULL;
        s_nWnd++;
    }
    pthread_mutex_unlock(&s_lock);
    return i < MAX_ITEMS ? i + 1 : 0;
}

intptr_t SendMessage(intptr_t hWnd, int Msg, intptr_t wParam, intptr_t lParam)
{
    struct sockaddr_un addr = { AF_UNIX };
    MSG_HEAD head = { (uint32_t)Msg, 0, wParam, lParam, 0 };
    const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;
    intptr_t result = 0;
    int fd;
    if (hWnd < 1 || hWnd > s_nWnd)
    {
        return 0;
    }
    if (s_wnd[hWnd - 1].fd >= 0)
    {
        return s_wnd[hWnd - 1].proc(hWnd, Msg, wParam, lParam);
    }
    if (Msg == WM_COPYDATA)
    {
        head.cbData = cds->cbData;
        head.dwData = cds->dwData;
    }
    strcpy(addr.sun_path, s_wnd[hWnd - 1].szPath);
    if ((fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0)
    {
        return 0;
    }
    if (connect(fd, (struct sockaddr *)&addr, sizeof(addr)) == 0 && write_all(fd, &head, sizeof(head))
        && (Msg != WM_COPYDATA || write_all(fd, cds->lpData, cds->cbData)))
    {
        read_all(fd, &result, sizeof(result));
    }
    close(fd);
    return result;
}

intptr_t DefWindowProcW(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

int DestroyWindow(intptr_t hWnd)
{
    if (hWnd < 1 || hWnd > s_nWnd || s_wnd[hWnd - 1].fd < 0)
    {
        return 0;
    }
    /* Ends accept() in the listening thread, which then closes the socket. */
    unlink(s_wnd[hWnd - 1].szPath);
    s_wnd[hWnd - 1].szPath[0] = 0;
    shutdown(s_wnd[hWnd - 1].fd, SHUT_RDWR);
    return 1;
}

intptr_t RegisterDeviceNotificationW(intptr_t hRecipient, void *NotificationFilter, uint32_t Flags)
{
    return hRecipient;
}
