/*
 * Stand-in for Windows' user32.dll, which Linux lacks. Mouse and keyboard are devices, so each
 * call is only recorded: one line, the function and its arguments, appended to the file that
 * USER32_LOG names (nothing is recorded when it is unset). Only the functions that the project
 * calls are here. Built with gcc into libuser32.so, which Mono loads for DllImport("user32.dll").
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

static void record(const char *format, ...)
{
    const char *path = getenv("USER32_LOG");
    FILE *log;
    va_list args;

    if (path == NULL || (log = fopen(path, "a")) == NULL)
        return;
    va_start(args, format);
    vfprintf(log, format, args);
    va_end(args);
    fputc('\n', log);
    fclose(log);
}

int SetCursorPos(int x, int y)
{
    record("SetCursorPos %d %d", x, y);
    return 1;
}

void mouse_event(unsigned flags, int dx, int dy, unsigned data, void *extraInfo)
{
    record("mouse_event 0x%04x %d %d %u", flags, dx, dy, data);
}

void keybd_event(unsigned char virtualKey, unsigned char scanCode, unsigned flags, void *extraInfo)
{
    record("keybd_event %u %u 0x%04x", virtualKey, scanCode, flags);
}

int ShowWindow(void *window, int command)
{
    record("ShowWindow %p %d", window, command);
    return 1;
}
