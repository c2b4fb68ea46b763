/*
 * Loads a settings file, from the first argument or else example.ini, and exits with code 1 when
 * it can't be read. From the Shape section it takes a polygon and a point, computes the polygon's
 * area and whether the point lies inside, writes the area through the Log section's logger and
 * prints every result.
 */
using System;
using System.Drawing;

using evteRo.GEO;
using evteRo.IniF;
using evteRo.LogF;

namespace evteRo.Example
{
   public static class Program
   {
      public static int Main(string[] args)
      {
         string ini_file = args.Length > 0 ? args[0] : "example.ini";
         IniFile ini = IniFile.LoadFromFile(ini_file);
         if (ini == null)
         {
            Console.WriteLine("Settings file not found: " + ini_file);
            return 1;
         }

         LogFile log = new LogFile(ini, "Log");
         PointF[] polygon = ini["Shape"]["Polygon"].ValuePointFArray;
         PointF point = ini["Shape"]["Point"].ValuePointF;
         double area = Geometric.CalcPolygonArea(polygon);
         bool inside = Geometric.PolygonContainPoint(polygon, point);

         log.WriteLog("Polygon of {0} points, area {1}", polygon.Length, area);
         Console.WriteLine("Log enabled: {0}, path: {1}, reserved days: {2}", log.Enabled, log.LogFilePath, log.ReservedDays);
         Console.WriteLine("Polygon points: {0}", polygon.Length);
         Console.WriteLine("Polygon area: {0}", area);
         Console.WriteLine("Point ({0},{1}) inside: {2}", point.X, point.Y, inside);
         return 0;
      }
   }
}
