/*
 * Tests a logger that appends timestamped lines to an hourly file in a chosen folder, and a static
 * dump that appends exception reports to a daily file. Each test instance gets its own temporary
 * folder in m_dir, which Dispose deletes with everything in it. Because ExceptionDump.DumpPath is
 * static and shared, each change to it is undone in a finally block. The failure checks call libc
 * to build a file that opens but refuses its buffered text at close, so those parts need a Linux
 * libc.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xunit;
using evteRo.IniF;
using evteRo.LogF;

namespace evteRo.Tests
{
   public class LogFTests : IDisposable
   {
      /// <summary>
      /// The trailing separator matters because file names are appended to m_dir by plain
      /// concatenation, and LogFilePath is compared against m_dir exactly.
      /// </summary>
      private readonly string m_dir = Path.Combine(Path.GetTempPath(), "evteRo_log_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

      public void Dispose()
      {
         if (Directory.Exists(m_dir))
            Directory.Delete(m_dir, true);
      }

      [DllImport("libc")]
      private static extern int memfd_create(string name, uint flags);
      [DllImport("libc")]
      private static extern int fcntl(int fd, int cmd, int arg);
      [DllImport("libc")]
      private static extern int symlink(string target, string link_path);

      // The file links to an in-memory file sealed against growing: it opens, but the buffered text
      // is refused when it is flushed at the close, as on a full disk. The write must fail, and its
      // lock be free again for another thread.
      private static void FailsOnCloseAndUnlocks(string file, Action write)
      {
         int fd = memfd_create("full", 2); // MFD_ALLOW_SEALING
         // If the seal were not applied, the later write could succeed and the failure check would
         // test nothing.
         Assert.Equal(0, fcntl(fd, 1033, 4)); // F_ADD_SEALS, F_SEAL_GROW
         Directory.CreateDirectory(Path.GetDirectoryName(file));
         // Opening the symlink through /proc/self/fd reaches the sealed memory file, so the code
         // under test opens it like an ordinary path.
         Assert.Equal(0, symlink("/proc/self/fd/" + fd, file));
         Assert.Throws<UnauthorizedAccessException>(write);
         // The retry runs on a pool thread because a lock still held by the test thread could let
         // that same thread in again. Wait returns false after 5000 ms if the retry blocks.
         Assert.True(Task.Run(() => Assert.Throws<UnauthorizedAccessException>(write)).Wait(5000), "The lock stayed held.");
      }

      [Fact]
      public void WriteLogAppendsDatedLinesToTheHoursFile()
      {
         LogFile log = new LogFile(true, m_dir);
         log.WriteLog("a {0}", 1);
         log.WriteLog("b");

         string file = m_dir + DateTime.Now.ToString("yyyyMMdd_HH") + ".log";
         // RemoveEmptyEntries drops the empty piece after the final CRLF, so two writes give
         // exactly two lines.
         string[] lines = File.ReadAllText(file).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
         Assert.Equal(2, lines.Length);
         // The expected line is the date, the time, a dash and 3-digit milliseconds, then two
         // spaces, then "a {0}" formatted with 1 as "a 1".
         Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d-\d{3}  a 1$", lines[0]);
         Assert.EndsWith("  b", lines[1]);

         new LogFile(false, m_dir + "off" + Path.DirectorySeparatorChar).WriteLog("nothing");
         new LogFile().WriteLog("nothing");
         // GetFiles throws on a missing folder, so this also requires the disabled logger to have
         // created its folder while writing no file there.
         Assert.Empty(Directory.GetFiles(m_dir + "off"));

         LogFile full = new LogFile(true, m_dir + "full" + Path.DirectorySeparatorChar);
         // The target path is built from LogFilePath as the logger reports it, not from the string
         // given to the constructor.
         FailsOnCloseAndUnlocks(full.LogFilePath + DateTime.Now.ToString("yyyyMMdd_HH") + ".log", () => full.WriteLog("lost"));
      }

      [Fact]
      public void SettingsComeFromAnIniSection()
      {
         IniFile ini = new IniFile();
         // The Other section sets only LogPath, so its EnableLog and ReservedDays must fall back
         // to defaults.
         ini.LoadByString("[Log]\nEnableLog = true\nLogPath = " + m_dir + "\nReservedDays = 5\n[Other]\nLogPath = " + m_dir + "\n");

         LogFile log = new LogFile(ini, "Log");
         Assert.True(log.Enabled);
         Assert.Equal(m_dir, log.LogFilePath);
         Assert.Equal(5, log.ReservedDays);
         // This test never creates m_dir itself, so the folder must come from the constructor.
         Assert.True(Directory.Exists(m_dir));

         LogFile other = new LogFile(ini["Other"]);
         Assert.False(other.Enabled);
         Assert.Equal(30, other.ReservedDays);
         // A null section must not throw. It leaves the path unset.
         Assert.Null(new LogFile((SectionData)null).LogFilePath);
      }

      [Fact]
      public void ReservedDaysDeletesOlderFiles()
      {
         LogFile log = new LogFile(true, m_dir);
         string old_file = m_dir + "old.log";
         string recent_file = m_dir + "recent.log";
         File.WriteAllText(old_file, "x");
         File.WriteAllText(recent_file, "x");
         // The ages of 10 and 3 days fall on opposite sides of the 5-day limit set below.
         File.SetLastWriteTime(old_file, DateTime.Now.AddDays(-10));
         File.SetLastWriteTime(recent_file, DateTime.Now.AddDays(-3));

         log.ReservedDays = 30;
         Assert.True(File.Exists(old_file));
         // The setter deletes at once, going by last write time and not by name: 10 days is older
         // than 5, but 3 days is not.
         log.ReservedDays = 5;
         Assert.False(File.Exists(old_file));
         Assert.True(File.Exists(recent_file));
      }

      [Fact]
      public void DumpToFileAppendsReportsToTheDaysFile()
      {
         string saved_path = ExceptionDump.DumpPath;
         try
         {
            ExceptionDump.DumpPath = m_dir;
            ExceptionDump.DumpToFile(new InvalidOperationException("first failure"), "ctx");
            ExceptionDump.DumpToFile(new ArgumentException("second failure"));
            // A null exception writes "N/A" and no report, so the file ends with it.
            ExceptionDump.DumpToFile(null);
         }
         finally
         {
            ExceptionDump.DumpPath = saved_path;
         }

         string text = File.ReadAllText(m_dir + "ExcDump_" + DateTime.Now.ToString("yyyyMMdd") + ".exd");
         Assert.Contains("Message:\r\n   first failure\r\n\r\nContext:\r\n   ctx\r\n", text);
         Assert.Contains("Message:\r\n   second failure\r\n\r\nContext:\r\n   None\r\n", text);
         Assert.EndsWith("N/A", text);
         // The count of separators is the number of pieces minus one. The two real reports give 2,
         // and the null case adds none.
         Assert.Equal(2, text.Split(new[] { "#####\r\n" }, StringSplitOptions.None).Length - 1);

         try
         {
            ExceptionDump.DumpPath = m_dir + "full" + Path.DirectorySeparatorChar;
            FailsOnCloseAndUnlocks(ExceptionDump.DumpPath + "ExcDump_" + DateTime.Now.ToString("yyyyMMdd") + ".exd",
               () => ExceptionDump.DumpToFile(new InvalidOperationException("lost")));
         }
         finally
         {
            ExceptionDump.DumpPath = saved_path;
         }
      }
   }
}
