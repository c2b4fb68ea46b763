using System;
using System.IO;
using System.Threading;

using evteRo.IniF;

namespace evteRo.LogF
{
   public sealed class LogFile
   {
      private bool m_enabled;
      private string m_log_file_path;
      private int m_reserved_days;

      // Log locker
      private readonly object m_log_locker = new object();

      ///  Log file enable/disable
      /// <summary>
      /// Log开关, True-启用，False-不启用，默认不启用
      /// </summary>
      public bool Enabled 
      {
         get { return m_enabled; }
         set { m_enabled = value; }
      }

      /// Log file path in local
      /// <summary>
      /// Log file path in local
      /// </summary>
      public string LogFilePath
      {
         get { return m_log_file_path; }
         set 
         { 
            // Setting a path creates the directory at once; null skips creation.
            m_log_file_path = value;
            if (m_log_file_path != null)
            {
               if (!Directory.Exists(m_log_file_path))
               {
                  Directory.CreateDirectory(m_log_file_path);
               }
            }
         }
      }

      /// 日志保留时间，超过自动删除
      /// <summary>
      /// 日志保留时间, 超过设定日志就会被删除
      /// </summary>
      public int ReservedDays
      {
         get { return m_reserved_days; }
         set
         {
            m_reserved_days = value;
            // Changing the retention period immediately deletes files older than the new limit.
            ClearFile();
         }
      }

      private void ClearFile()
      {
         if (!Directory.Exists(m_log_file_path))
         {
            return;
         }

         DirectoryInfo root = new DirectoryInfo(m_log_file_path);
         FileInfo[] files = root.GetFiles();

         DateTime cur_time = DateTime.Now;
         foreach (FileInfo fi in files)
         {
            DateTime file_time = fi.LastWriteTime;
            TimeSpan ts = cur_time.Subtract(file_time);
            // ts.Days counts whole days only, so with 30 days a file aged 30.9 days is kept and
            // one aged 31 days is deleted.
            if (ts.Days > m_reserved_days)
            {
               // The path is joined to the name without a separator, so m_log_file_path must end
               // with a backslash; every file in the folder is considered, not just logs.
               File.Delete(m_log_file_path + fi.Name);
            }
         }
      }

      private void Initial()
      {
         // 检查目录是否存在
         if (!string.IsNullOrEmpty(m_log_file_path))
         {
            // Old logs are cleared only for an existing folder; a new folder has nothing to clear.
            if (Directory.Exists(m_log_file_path))
            {
               // 清理Log
               ClearFile();
            }
            else
            {
               Directory.CreateDirectory(m_log_file_path);
            }
         }
      }

      ///  Log file class with default parameters
      /// <summary>
      /// Log file class with default parameters.
      /// </summary>
      public LogFile()
      {
         m_enabled = false;
         m_log_file_path = null;
         // Thirty days is the default retention in every constructor.
         m_reserved_days = 30;

         Initial();
      }

      ///  Log file class with parameters
      /// <summary>
      /// Log file class with all parameters.
      /// </summary>
      /// <param name="enabled">Enable or not</param>
      /// <param name="log_file_path">Local path of log file</param>
      public LogFile(bool enabled, string log_file_path)
      {
         m_enabled = enabled;
         m_log_file_path = log_file_path;
         m_reserved_days = 30;

         Initial();
      }

      ///  Log file class with parameters
      /// <summary>
      /// 重新定义类的构造函数
      /// </summary>
      /// <param name="ini_file">INI文件对像，包含Log文件信息 </param>
      /// <param name="section_name">INI文件中保存Log信息的段 </param>
      public LogFile(IniFile ini_file, string section_name)
      {
         if (ini_file == null)
         {
            m_enabled = false;
            m_log_file_path = null;
            m_reserved_days = 30;
         }
         else
         {
            SectionData section = ini_file[section_name];
            // Keys are read through the section indexer, so EnableLog and LogPath are used without
            // an existence check, while ReservedDays is checked first.
            m_enabled = section["EnableLog"].ValueBoolean;
            m_log_file_path = section["LogPath"].ValueString;
            if (section.IsKeyExists("ReservedDays"))
            {
               m_reserved_days = section["ReservedDays"].ValueInt32;
            }
            else
            {
               m_reserved_days = 30;
            }
         }

         Initial();
      }

      ///  Log file class with parameters
      public LogFile(SectionData section_data)
      {
         if (section_data == null)
         {
            m_enabled = false;
            m_log_file_path = null;
            m_reserved_days = 30;
         }
         else
         {
            m_enabled = section_data["EnableLog"].ValueBoolean;
            m_log_file_path = section_data["LogPath"].ValueString;
            if (section_data.IsKeyExists("ReservedDays"))
            {
               m_reserved_days = section_data["ReservedDays"].ValueInt32;
            }
            else
            {
               m_reserved_days = 30;
            }
         }

         Initial();
      }

      /// <summary>
      /// The finalizer is empty.
      /// </summary>
      ~LogFile()
      {
      }

      /// 写Log信息到Log文件
      /// <summary>
      /// 写Log信息到Log文件
      /// </summary>
      /// <param name="msg">Log消息</param>
      /// <param name="args">写入参数</param>
      public void WriteLog(string msg, params object[] args)
      {
         // 判断是否启用Log
         if (!m_enabled)
         {
            // A disabled or pathless logger silently drops messages.
            return;
         }

         // 判断Log目录是否有效
         if (m_log_file_path == null)
         {
            return;
         }

         // 判断锁是否有效
         if (m_log_locker == null)
         {
            return;
         }

         // 线程锁
         Monitor.Enter(m_log_locker);

         // 为工作区间提供定义的范围
         StreamWriter sw = null;
         try
         {
            // Log文件名: yyyyMMdd_HH.log
            string file = string.Format("{0}{1:yyyyMMdd_HH}.log", m_log_file_path, DateTime.Now);

            // 创建或写入文件对象
            sw = File.AppendText(file);

            // 写日志时间
            string msg_date = string.Format("{0:yyyy-MM-dd HH:mm:ss-fff}  ", DateTime.Now);

            // 写入日志
            sw.Write(msg_date + string.Format(msg, args) + "\r\n");
         }
         finally
         {
            // The lock is released also when closing the file fails.
            try
            {
               if (sw != null)
               {
                  sw.Close(); // 关闭文件
               }
            }
            finally
            {
               // 解锁
               Monitor.Exit(m_log_locker);
            }
         }
      }
   }
}
