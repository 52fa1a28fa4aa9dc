/*
 * Stand-in for the Windows functions that galreVex calls (user32, kernel32, advapi32, powrprof),
 * for machines without Windows. Built into libuser32.so, libkernel32.so, libadvapi32.so and
 * libpowrprof.so, which Mono loads for the DllImports. Each call is reported as one line on
 * standard error, and appended to the file named by WINAPI_STANDIN_LOG when it is set. Nothing
 * is ever shut down, logged off, locked or suspended.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static void report(const char *fmt, ...)
{
    char line[512];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(line, sizeof line, fmt, ap);
    va_end(ap);
    fprintf(stderr, "%s\n", line);
    const char *path = getenv("WINAPI_STANDIN_LOG");
    FILE *log = path && *path ? fopen(path, "a") : NULL;
    if (log) {
        fprintf(log, "%s\n", line);
        fclose(log);
    }
}

/* kernel32: the global atom table; string atoms count from 0xC000 */
#define ATOM_BASE 0xC000
#define ATOM_MAX 0x4000
static char *atom_name[ATOM_MAX];
static int atom_refs[ATOM_MAX];

unsigned short GlobalAddAtom(const char *lpString)
{
    int i, free_slot = -1;
    for (i = 0; i < ATOM_MAX; i++) {
        if (atom_refs[i] && strcasecmp(atom_name[i], lpString) == 0)
            break;
        if (!atom_refs[i] && free_slot < 0)
            free_slot = i;
    }
    if (i == ATOM_MAX) {
        i = free_slot;
        if (i < 0) {
            report("GlobalAddAtom lpString=\"%s\" -> 0x0", lpString);
            return 0;
        }
        free(atom_name[i]);
        atom_name[i] = strdup(lpString);
    }
    atom_refs[i]++;
    report("GlobalAddAtom lpString=\"%s\" -> 0x%x", lpString, ATOM_BASE + i);
    return (unsigned short)(ATOM_BASE + i);
}

unsigned short GlobalDeleteAtom(unsigned short nAtom)
{
    int i = nAtom - ATOM_BASE;
    report("GlobalDeleteAtom nAtom=0x%x", nAtom);
    if (i < 0 || i >= ATOM_MAX || !atom_refs[i])
        return nAtom;
    atom_refs[i]--;
    return 0;
}

/* user32: hotkeys; a modifier+key pair can be held only once */
#define HOTKEY_MAX 256
static struct { void *hwnd; int id, mods, vk, used; } hotkeys[HOTKEY_MAX];

int RegisterHotKey(void *hWnd, int id, int fsModifiers, int vk)
{
    int i, free_slot = -1;
    for (i = 0; i < HOTKEY_MAX; i++) {
        if (hotkeys[i].used && hotkeys[i].mods == fsModifiers && hotkeys[i].vk == vk)
            break;
        if (!hotkeys[i].used && free_slot < 0)
            free_slot = i;
    }
    int ok = i == HOTKEY_MAX && free_slot >= 0;
    report("RegisterHotKey hWnd=0x%jx id=0x%x fsModifiers=0x%x vk=0x%x -> %d",
           (uintmax_t)(uintptr_t)hWnd, id & 0xFFFF, fsModifiers, vk, ok);
    if (ok) {
        hotkeys[free_slot].hwnd = hWnd;
        hotkeys[free_slot].id = id;
        hotkeys[free_slot].mods = fsModifiers;
        hotkeys[free_slot].vk = vk;
        hotkeys[free_slot].used = 1;
    }
    return ok;
}

int UnregisterHotKey(void *hWnd, int id)
{
    int ok = 0;
    for (int i = 0; i < HOTKEY_MAX; i++)
        if (hotkeys[i].used && hotkeys[i].hwnd == hWnd && hotkeys[i].id == id)
            hotkeys[i].used = 0, ok = 1;
    report("UnregisterHotKey hWnd=0x%jx id=0x%x -> %d", (uintmax_t)(uintptr_t)hWnd, id & 0xFFFF, ok);
    return ok;
}

void LockWorkStation(void)
{
    report("LockWorkStation");
}

int ExitWindowsEx(unsigned int uFlags, unsigned int dwReason)
{
    report("ExitWindowsEx uFlags=0x%x dwReason=0x%x", uFlags, dwReason);
    return 1;
}

/* advapi32: the shutdown privilege */
int OpenProcessToken(void *ProcessHandle, unsigned int DesiredAccess, void **TokenHandle)
{
    report("OpenProcessToken DesiredAccess=0x%x", DesiredAccess);
    *TokenHandle = (void *)1;
    return 1;
}

int LookupPrivilegeValue(const char *lpSystemName, const char *lpName, int64_t *lpLuid)
{
    report("LookupPrivilegeValue lpName=\"%s\"", lpName);
    *lpLuid = 0x13; /* the shutdown privilege's LUID */
    return 1;
}

int AdjustTokenPrivileges(void *TokenHandle, int DisableAllPrivileges, const void *NewState,
                          unsigned int BufferLength, void *PreviousState, void *ReturnLength)
{
    unsigned int count, attributes;
    int64_t luid;
    memcpy(&count, NewState, 4);
    memcpy(&luid, (const char *)NewState + 4, 8);
    memcpy(&attributes, (const char *)NewState + 12, 4);
    report("AdjustTokenPrivileges PrivilegeCount=0x%x Luid=0x%jx Attributes=0x%x",
           count, (uintmax_t)luid, attributes);
    return 1;
}

/* powrprof: standby and hibernation */
int SetSuspendState(int Hibernate, int ForceCritical, int DisableWakeEvent)
{
    report("SetSuspendState Hibernate=0x%x ForceCritical=0x%x DisableWakeEvent=0x%x",
           Hibernate, ForceCritical, DisableWakeEvent);
    return 1;
}
