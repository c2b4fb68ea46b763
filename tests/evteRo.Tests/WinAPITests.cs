/*
 * Tests two calls: the idle time since the last user input, and a screenshot saved as a JPEG in a
 * subfolder named by the day, yyyyMMdd, under a given folder.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;
using evteRo.WA;

namespace evteRo.Tests
{
   public class WinAPITests
   {
      [Fact]
      public void IdleTimeGrowsWithoutInput()
      {
         TimeSpan first = WinAPI.GetLastInput();
         Thread.Sleep(50);
         TimeSpan second = WinAPI.GetLastInput();
         Assert.True(first >= TimeSpan.Zero, first.ToString());
         // Allowing 40 ms after a 50 ms sleep leaves 10 ms of slack for timer granularity.
         Assert.True(second >= first + TimeSpan.FromMilliseconds(40), first + " then " + second);
      }

      [Fact]
      public void PrintScreenSavesAJpegInTheDaysFolder()
      {
         string dir = Path.Combine(Path.GetTempPath(), "evteRo_scr_" + Guid.NewGuid().ToString("N"));
         try
         {
            Assert.True(WinAPI.PrintScreen(dir));
            string file = Assert.Single(Directory.GetFiles(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd"))));
            Assert.EndsWith(".jpeg", file);
            byte[] head = new byte[2];
            using (FileStream fs = File.OpenRead(file))
               fs.Read(head, 0, 2);
            // Every JPEG file starts with these two bytes, the start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, head);

            string blocked = Path.Combine(dir, "file");
            // A plain file at the target path prevents the day folder from being created beneath
            // it, so PrintScreen must return false rather than throw.
            File.WriteAllText(blocked, "");
            Assert.False(WinAPI.PrintScreen(blocked));
         }
         finally
         {
            Directory.Delete(dir, true);
         }
      }
   }
}
