/*
 * Stand-in for Windows' User32.dll on Linux (built as libUser32.so, which Mono loads for
 * "User32.dll"). It exports only GetLastInputInfo, which evteRo.WA.WinAPI.GetLastInput calls:
 * the X server in DISPLAY tells the user's idle time (MIT-SCREEN-SAVER extension), and dwTime
 * gets the tick count of the last input on the clock of Environment.TickCount (ms since boot).
 * The display connection is opened on the first call and kept for the life of the process: an X
 * server whose last client leaves may reset, and with it the idle counter.
 */
#include <stdint.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct
{
   uint32_t cbSize;
   uint32_t dwTime;
} LASTINPUTINFO;

static Display *m_display;

int GetLastInputInfo(LASTINPUTINFO *plii)
{
   XScreenSaverInfo *info;
   struct timespec now;
   int event_base, error_base;
   int ok = 0;

   if (plii == NULL || plii->cbSize != sizeof(LASTINPUTINFO))
      return 0;
   if (m_display == NULL)
      m_display = XOpenDisplay(NULL);
   if (m_display == NULL)
      return 0;
   info = XScreenSaverAllocInfo();
   if (info != NULL && XScreenSaverQueryExtension(m_display, &event_base, &error_base) &&
       XScreenSaverQueryInfo(m_display, DefaultRootWindow(m_display), info))
   {
      clock_gettime(CLOCK_MONOTONIC, &now);
      plii->dwTime = (uint32_t)((uint64_t)now.tv_sec * 1000u + (uint64_t)now.tv_nsec / 1000000u - info->idle);
      ok = 1;
   }
   XFree(info);
   return ok;
}
