/*
 * Wraps Mpr.dll network-connection calls to map, unmap and query network drives by local device
 * name. Connect and disconnect each have a bool form, true only on a zero return code, and an Ex
 * form that casts the raw code to NetDiskError. The three query methods share one call with a
 * 256-character buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace evteRo.ND
{
   public static class NetDisc
   {
      [DllImport("Mpr.dll", CharSet = CharSet.Unicode)]
      private static extern UInt32 WNetCancelConnection(string src, bool is_force);

      [DllImport("Mpr.dll", CharSet = CharSet.Unicode)]
      private static extern UInt32 WNetAddConnection(string remote_name, string passwd, string local_name);

      [DllImport("Mpr.dll", EntryPoint = "WNetGetConnectionW", CharSet = CharSet.Unicode)]
      private static extern UInt32 WNetGetConnection(string local_name, StringBuilder remote_name, ref int length);

      public static bool Disconnect(string device_name)
      {
         // Passes true for force, so open files or jobs on the connection do not stop the cancel.
         return WNetCancelConnection(device_name, true) == 0u;
      }

      public static NetDiskError DisconnectEx(string device_name, bool is_force)
      {
         return (NetDiskError)WNetCancelConnection(device_name, is_force);
      }

      public static bool Connect(string remote_name, string local_name)
      {
         // A null password makes the call use the default one.
         return WNetAddConnection(remote_name, null, local_name) == 0u;
      }

      public static NetDiskError ConnectEx(string remote_name, string passwd, string local_name)
      {
         return (NetDiskError)WNetAddConnection(remote_name, passwd, local_name);
      }

      public static string GetConnectionPath(string device_name)
      {
         StringBuilder remote_name = new StringBuilder(256);
         int length = 256;
         if (WNetGetConnection(device_name, remote_name, ref length) == 0u)
         {
            return remote_name.ToString();
         }
         else
         {
            // Any non-zero code gives an empty string, so the cause is lost; GetConnectionError
            // returns that code instead.
            return "";
         }
      }

      public static NetDiskError GetConnectionError(string device_name)
      {
         StringBuilder remote_name = new StringBuilder(256);
         int length = 256;
         return (NetDiskError)WNetGetConnection(device_name, remote_name, ref length);
      }

      public static bool IsConnected(string device_name)
      {
         StringBuilder remote_name = new StringBuilder(256);
         int length = 256;
         // Only the return code is checked; the remote name written to the buffer is dropped.
         return WNetGetConnection(device_name, remote_name, ref length) == 0u;
      }
   }
}
