using System;
using System.IO;
using System.Threading;

namespace evteRo.LogF
{
   public static class ExceptionDump
   {
      /// <summary>
      /// DumpPath is joined to the file name without a separator, so it must end with a backslash.
      /// </summary>
      private static string m_dump_path = @"D:\Dump\";
      private static readonly object m_dump_lock = new object();

      /// Dump到文件保存路径
      /// <summary>
      /// 异常Dump信息保存路径
      /// </summary>
      public static string DumpPath 
      { 
         get 
         { 
            return m_dump_path; 
         } 
         set 
         { 
            m_dump_path = value; 
         } 
      }
      
      private static string GetExceptionContext(Exception e, string context)
      {
         if (e == null)
         {
            // A null exception gives "N/A" as the whole report, with no date or context.
            return "N/A";
         }

         Thread thread = Thread.CurrentThread;
         string prio = thread.Priority.ToString();

         // One report block ends with a line of hash marks, so appended reports stay separated
         // within the daily file.
         string report =
            string.Format(
               "Date:\r\n   {0:yyyy-MM-dd HH:mm:ss}\r\n\r\n" +
               "Thread:\r\n   {1}, priority {2}\r\n\r\n" +
               "Source:\r\n   {3}\r\n\r\n" +
               "Message:\r\n   {4}\r\n\r\n" +
               "Context:\r\n   {5}\r\n\r\n" +
               "StackTrace:\r\n{6}\r\n\r\n" +
               "##############################################################################\r\n\r\n",
               DateTime.Now,
               (thread.Name == null ? "Unknown thread" : thread.Name),
               prio,
               e.Source,
               e.Message,
               context,
               e.StackTrace);

         return report;
      }
      
      /// 写异常信息到异常Dump文件
      /// <summary>
      /// When an exception, storing some related infomation to dump file.
      /// </summary>
      /// <param name="e">Exception object</param>
      /// <param name="context">Extra infomation</param>
      public static void DumpToFile(Exception e, string context)
      {
         StreamWriter sw = null;
         bool lock_taken = false;

         try
         {
            // One dump file per day, such as ExcDump_20240105.exd, and reports are appended to it.
            string file = m_dump_path + string.Format("ExcDump_{0:yyyyMMdd}.exd", DateTime.Now);
            FileInfo fi = new FileInfo(file);

            // If directory not found, create one
            if (!Directory.Exists(fi.DirectoryName)) 
            {
               Directory.CreateDirectory(fi.DirectoryName);
            }

            // Lock this section
            Monitor.Enter(m_dump_lock, ref lock_taken);

            // Save infomation
            sw = File.AppendText(file);
            sw.Write(GetExceptionContext(e, context));
         }
         finally
         {
            // Errors are not caught here, so a failed dump propagates to the caller after the
            // writer is closed and the lock released, also when the close itself fails.
            try
            {
               sw?.Close();
            }
            finally
            {
               // Lock over
               if (lock_taken)
               {
                  Monitor.Exit(m_dump_lock);
               }
            }
         }
      }

      /// 写异常信息到异常Dump文件
      /// <summary>
      /// When an exception, storing some related infomation to dump file.
      /// </summary>
      /// <param name="e">Exception object</param>
      public static void DumpToFile(Exception e)
      {
         DumpToFile(e, "None");
      }
   }
}
