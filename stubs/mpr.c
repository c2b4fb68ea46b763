/*
 * Stand-in for Windows' Mpr.dll on Linux (built as libMpr.so, which Mono loads for "Mpr.dll").
 * It exports only the three calls evteRo.ND.NetDisc makes and keeps a real connection table
 * in this process: each local device name "A:" to "Z:" maps to one UNC share "\\server\share".
 * Strings arrive as UTF-16, as CharSet.Unicode marshals them.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define NO_ERROR 0u
#define ERROR_BAD_NET_NAME 67u
#define ERROR_ALREADY_ASSIGNED 85u
#define ERROR_MORE_DATA 234u
#define ERROR_BAD_DEVICE 1200u
#define ERROR_NOT_CONNECTED 2250u

typedef uint16_t wchar16;

static wchar16 *m_connections[26];

static size_t str16_len(const wchar16 *str)
{
   size_t len = 0;
   while (str[len] != 0)
      ++len;
   return len;
}

/* Index 0..25 of a device name such as "Z:" (either case), or -1 when it is not one. */
static int device_index(const wchar16 *local_name)
{
   if (local_name == NULL || local_name[0] == 0 || local_name[1] != ':' || local_name[2] != 0)
      return -1;
   if (local_name[0] >= 'A' && local_name[0] <= 'Z')
      return local_name[0] - 'A';
   if (local_name[0] >= 'a' && local_name[0] <= 'z')
      return local_name[0] - 'a';
   return -1;
}

/* A UNC share is "\\server\share": two backslashes, a server name, a backslash and a share name. */
static int is_unc_share(const wchar16 *remote_name)
{
   size_t i = 2;
   if (remote_name == NULL || remote_name[0] != '\\' || remote_name[1] != '\\')
      return 0;
   while (remote_name[i] != 0 && remote_name[i] != '\\')
      ++i;
   return i > 2 && remote_name[i] == '\\' && remote_name[i + 1] != 0 && remote_name[i + 1] != '\\';
}

uint32_t WNetAddConnection(const wchar16 *remote_name, const wchar16 *password, const wchar16 *local_name)
{
   int index = device_index(local_name);
   size_t size;
   (void)password;
   if (index < 0)
      return ERROR_BAD_DEVICE;
   if (!is_unc_share(remote_name))
      return ERROR_BAD_NET_NAME;
   if (m_connections[index] != NULL)
      return ERROR_ALREADY_ASSIGNED;
   size = (str16_len(remote_name) + 1) * sizeof(wchar16);
   m_connections[index] = malloc(size);
   memcpy(m_connections[index], remote_name, size);
   return NO_ERROR;
}

uint32_t WNetCancelConnection(const wchar16 *name, int is_force)
{
   int index = device_index(name);
   (void)is_force;
   if (index < 0 || m_connections[index] == NULL)
      return ERROR_NOT_CONNECTED;
   free(m_connections[index]);
   m_connections[index] = NULL;
   return NO_ERROR;
}

uint32_t WNetGetConnectionW(const wchar16 *local_name, wchar16 *remote_name, int32_t *length)
{
   int index = device_index(local_name);
   size_t needed;
   if (index < 0 || m_connections[index] == NULL)
      return ERROR_NOT_CONNECTED;
   needed = str16_len(m_connections[index]) + 1;
   if (remote_name == NULL || *length < (int32_t)needed)
   {
      *length = (int32_t)needed;
      return ERROR_MORE_DATA;
   }
   memcpy(remote_name, m_connections[index], needed * sizeof(wchar16));
   return NO_ERROR;
}
