/*
 * Tests ICP.RunIcp by undoing a known rotation and shift of a reference shape, and OffsetTable by
 * fitting offsets sampled from two known planes. A table's fit counts as legal only after an
 * update over enough non-collinear locations; adding an offset clears it, and clones and copies
 * carry it.
 */
using System;
using System.Drawing;
using System.Linq;
using Xunit;
using evteRo.GEO;
using static evteRo.Tests.GeometricTests;

namespace evteRo.Tests
{
   public class IcpAndOffsetTableTests
   {
      [Fact]
      public void RunIcpFindsTheRotationBack()
      {
         PointF[] reference = { new PointF(0, 0), new PointF(10, 0), new PointF(20, 5), new PointF(20, 15), new PointF(5, 20), new PointF(-5, 10) };
         double angle = 3 * Geometric.DevPiBy180;
         // The target is the reference turned by -3 degrees and shifted by (0.3, -0.2), so RunIcp
         // should report +3 degrees, in radians, as dth.
         PointF[] target = reference.Select(p => new PointF(
            (float)(p.X * Math.Cos(-angle) - p.Y * Math.Sin(-angle) + 0.3),
            (float)(p.X * Math.Sin(-angle) + p.Y * Math.Cos(-angle) - 0.2))).ToArray();

         double dx, dy, dth;
         double err = ICP.RunIcp(out dx, out dy, out dth, target, reference);
         Assert.Equal(angle, dth, 3);
         Assert.True(err < 1e-3, err.ToString());

         // At 20 degrees the first nearest-point pairs are wrong and several steps are taken; the
         // returned rotation, then shift, still carries each target point onto its reference point.
         target = reference.Select(p => Geometric.RotatePoint(p, -20)).Select(p => new PointF(p.X + 3, p.Y - 2)).ToArray();
         ICP.RunIcp(out dx, out dy, out dth, target, reference);
         Assert.Equal(20, dth * Geometric.Dev180ByPi, 3);
         for (int i = 0; i < target.Length; i++)
         {
            PointF turned = Geometric.RotatePoint(target[i], dth * Geometric.Dev180ByPi);
            AssertPoint(reference[i].X, reference[i].Y, new PointF(turned.X + (float)dx, turned.Y + (float)dy));
         }
      }

      private static OffsetTable PlaneTable(params PointF[] locations)
      {
         // Offsets on the planes ox = 1 + 0.5x + 0.2y and oy = -2 + 0.1x - 0.3y.
         OffsetTable table = new OffsetTable();
         foreach (PointF loc in locations)
            table.AddOffset(loc, new PointF(1 + 0.5f * loc.X + 0.2f * loc.Y, -2 + 0.1f * loc.X - 0.3f * loc.Y));
         return table;
      }

      [Fact]
      public void FitsOffsetPlanes()
      {
         // Before any update no fit is legal, and the table hands the location back unchanged, so
         // (20,30) comes back as (20,30).
         OffsetTable table = PlaneTable(new PointF(0, 0), new PointF(10, 0), new PointF(0, 10));
         Assert.False(table.LegalFunc);
         AssertPoint(20, 30, table.CalFunctionValue_XY(new Point(20, 30)));
         table.UpdateCoefficientPL_XY();
         Assert.True(table.LegalFunc);
         // Three non-collinear locations determine both planes: at (20,30), ox = 1 + 10 + 6 = 17
         // and oy = -2 + 2 - 9 = -9.
         AssertPoint(17, -9, table.CalFunctionValue_XY(new Point(20, 30)));
         AssertPoint(6, -1, table.CalFunctionValue_XY(new PointF(10, 0)));
         // The point (location, offset) lies on both planes, so both distances are 0.
         AssertPoint(0, 0, table.CalXYFunctionDist(new PointF(20, 30), new PointF(17, -9)));
         // One off the plane ox = 1 + 0.5x + 0.2y, whose normal is (-0.5, -0.2, 1).
         Assert.Equal(1 / Math.Sqrt(1.29), table.CalXYFunctionDist(new PointF(20, 30), new PointF(18, -9)).X, 4);

         table = PlaneTable(new PointF(0, 0), new PointF(10, 0), new PointF(0, 10), new PointF(10, 10), new PointF(5, 3));
         // The other update fits five locations on the same planes and recovers the same values.
         table.UpdateCoefficientLR_XY();
         Assert.True(table.LegalFunc);
         AssertPoint(17, -9, table.CalFunctionValue_XY(new Point(20, 30)));
         // Any new offset clears the fit until the next update.
         table.AddOffset(new PointF(1, 1), new PointF(0, 0));
         Assert.False(table.LegalFunc);

         // Locations on one line, or only two of them, can't determine a plane, so neither update
         // makes the fit legal.
         table = PlaneTable(new PointF(0, 0), new PointF(1, 1), new PointF(2, 2), new PointF(3, 3));
         table.UpdateCoefficientPL_XY();
         Assert.False(table.LegalFunc);
         table.UpdateCoefficientLR_XY();
         Assert.False(table.LegalFunc);
         table = PlaneTable(new PointF(0, 0), new PointF(10, 0));
         table.UpdateCoefficientPL_XY();
         Assert.False(table.LegalFunc);
      }

      [Fact]
      public void MeanOffsetAndReferenceScore()
      {
         OffsetTable table = new OffsetTable();
         // An empty table scores -1 and has a mean offset of (0,0).
         Assert.Equal(-1, table.CalReferenceScore(new Point(1, 0)));
         AssertPoint(0, 0, table.CalMeanOffset());

         table.AddOffset(new PointF(0, 0), new PointF(1, 4));
         table.AddOffset(new PointF(2, 0), new PointF(3, -2));
         // The mean of (1,4) and (3,-2) is (2,1); Reset returns the table to empty.
         AssertPoint(2, 1, table.CalMeanOffset());
         Assert.Equal(100, table.CalReferenceScore(new Point(1, 0)), 6);
         Assert.Equal(0, table.CalReferenceScore(new Point(3, 0)), 6);
         Assert.Equal(2, table.TableLength);
         table.Reset();
         Assert.Equal(-1, table.CalReferenceScore(new Point(1, 0)));
      }

      [Fact]
      public void CloneAndCopyKeepTheFit()
      {
         OffsetTable table = PlaneTable(new PointF(0, 0), new PointF(10, 0), new PointF(0, 10));
         table.UpdateCoefficientPL_XY();

         // The clone is independent: adding to it below leaves the original's fit and its three
         // entries intact.
         OffsetTable clone = table.Clone();
         Assert.True(clone.LegalFunc);
         Assert.Equal(3, clone.TableLength);
         AssertPoint(17, -9, clone.CalFunctionValue_XY(new Point(20, 30)));

         OffsetTable copy = PlaneTable(new PointF(5, 5));
         // CopyValueTo replaces the copy's single entry with the table's three and carries the
         // fit; null returns false.
         Assert.True(table.CopyValueTo(copy));
         Assert.True(copy.LegalFunc);
         Assert.Equal(table.OffsetList.Select(o => o.Location), copy.OffsetList.Select(o => o.Location));
         AssertPoint(17, -9, copy.CalFunctionValue_XY(new Point(20, 30)));
         Assert.False(table.CopyValueTo(null));

         clone.AddOffset(new PointF(1, 1), new PointF(0, 0));
         Assert.True(table.LegalFunc);
         Assert.Equal(3, table.TableLength);
      }
   }
}
