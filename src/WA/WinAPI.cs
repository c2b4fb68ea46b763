using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace evteRo.WA
{
   public static class WinAPI
   {
      // Structure contain information about the last input
      public struct LASTINPUTINFO
      {
         public uint cbSize;
         public uint dwTime;
      }

      // Get the Last input time in milliseconds
      [DllImport("User32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
      public static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

      /// Get idle time in milliseconds
      public static TimeSpan GetLastInput()
      {
         // Get the system uptime
         int system_uptime = Environment.TickCount;

         LASTINPUTINFO last_input = new LASTINPUTINFO();
         // The API rejects the call unless cbSize holds the structure size, which is 8 bytes for
         // two uint fields.
         last_input.cbSize = (uint)Marshal.SizeOf(last_input);

         if (GetLastInputInfo(ref last_input))
         {
            // Both values are tick counts since boot in milliseconds, so the difference is the
            // idle time; for example 500000 minus 380000 gives 120000 ms, two minutes. Both are
            // taken as 32-bit ticks, so the difference stays right after the count wraps.
            return TimeSpan.FromMilliseconds(unchecked(system_uptime - (int)last_input.dwTime));
         }
         else
         {
            // GetLastInputInfo returned false, so the Win32 error code is wrapped and thrown
            // instead of returning a zero idle time.
            throw new Win32Exception(Marshal.GetLastWin32Error());
         }
      }

      public static bool PrintScreen(string path, ImageFormat img_format)
      {
         // Screenshots are grouped in one subfolder per day, such as path\20240105.
         path = Path.Combine(path, DateTime.Now.ToString("yyyyMMdd"));
         if (!Directory.Exists(path))
         {
            try { Directory.CreateDirectory(path); } catch { }

            // Creation errors are swallowed, so existence is checked again and the call reports
            // false when the folder still does not exist.
            if (!Directory.Exists(path))
               return false;
         }

         bool ret = true;
         // The file name always ends in .jpeg, whatever img_format is passed, and two captures in
         // the same second share one name.
         string scr_file = Path.Combine(path, "Screen_" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".jpeg");
         // Only the primary screen is captured; its bounds set the bitmap size.
         Bitmap src_bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
         try
         {
            // A failed screen copy, like a failed save, gives false and releases both objects.
            using (Graphics graphics = Graphics.FromImage(src_bmp))
               graphics.CopyFromScreen(0, 0, 0, 0, src_bmp.Size);
            src_bmp.Save(scr_file, img_format);
         }
         catch
         {
            ret = false;
         }
         finally
         {
            if(src_bmp != null)
               src_bmp.Dispose();
         }

         return ret;
      }

      /// <summary>
      /// 使用JPEG编码保存屏幕
      /// </summary>
      public static bool PrintScreen(string path)
      {
         return PrintScreen(path, ImageFormat.Jpeg);
      }
   }
}
