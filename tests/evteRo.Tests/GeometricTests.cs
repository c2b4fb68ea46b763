/*
 * Exercises the static Geometric helpers with xUnit facts, one per family: point and rectangle
 * transforms, angles, lines, distances, polygon measures, simplification, rectangle region
 * algebra, interpolation and vector math. Float results go through AssertPoint to three decimals,
 * while integer Point and Rectangle results must match exactly, which pins down their rounding.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Xunit;
using evteRo.GEO;

namespace evteRo.Tests
{
   public class GeometricTests
   {
      /// <summary>
      /// An open, counterclockwise 10 by 10 square; tests that need a closed ring append Square[0]
      /// themselves.
      /// </summary>
      private static readonly PointF[] Square = { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10), new PointF(0, 10) };

      /// <summary>
      /// Compares each coordinate to three decimals so float error from trigonometry doesn't fail a
      /// check.
      /// </summary>
      internal static void AssertPoint(double x, double y, PointF actual)
      {
         Assert.Equal(x, actual.X, 3);
         Assert.Equal(y, actual.Y, 3);
      }

      [Fact]
      public void OffsetScaleAndRotatePoints()
      {
         Assert.Equal(new Point(4, 7), Geometric.OffsetPoint(new Point(1, 2), new Point(3, 5)));
         Point[] pts = { new Point(1, 1), new Point(2, 3) };
         // The WithClone variant leaves pts untouched; OffsetPointArray below shifts it in place.
         Point[] moved = Geometric.OffsetPointArrayWithClone(pts, 10, 20);
         Assert.Equal(new[] { new Point(11, 21), new Point(12, 23) }, moved);
         Assert.Equal(new Point(1, 1), pts[0]);
         Geometric.OffsetPointArray(pts, new Point(-1, -1));
         Assert.Equal(new[] { new Point(0, 0), new Point(1, 2) }, pts);
         // Rounds to nearest, not toward zero: 1.6 gives 2 and -2.6 gives -3.
         Assert.Equal(new[] { new Point(2, -3) }, Geometric.PointFArrayToPointArray(new[] { new PointF(1.6f, -2.6f) }));

         // 2.5 and -2.5 come out as 3 and -3, so halves round away from zero here.
         Assert.Equal(new Point(3, -3), Geometric.ScalePoint(new Point(5, -5), 0.5f));
         Assert.Equal(new Rectangle(2, 4, 6, 8), Geometric.ScaleRect(new Rectangle(1, 2, 3, 4), 2f));
         PointF[] ptfs = { new PointF(1, 2) };
         Geometric.ScalePointArray(ptfs, 2f, 3f);
         AssertPoint(2, 6, ptfs[0]);

         // Angles are in degrees, and positive turns carry +x toward +y: (1,0) turned 90 gives
         // (0,1).
         AssertPoint(0, 1, Geometric.RotatePoint(new PointF(1, 0), 90));
         AssertPoint(0, -1, Geometric.RotatePoint(new Point(1, 0), -90));
         AssertPoint(5, 7, Geometric.RotatePoint(new PointF(7, 5), new PointF(5, 5), 90));

         // Within a 10 by 9 area, Rotate90 sends (x,y) to (9 - y, x), so (1,2) becomes (7,1);
         // Rotate180 gives (10 - 1, 9 - 2) = (9,7); FlipX mirrors x only, giving (9,2).
         Assert.Equal(new Point(7, 1), Geometric.RotatePoint(new Point(1, 2), 10, 9, RotateFlipType.Rotate90FlipNone));
         Assert.Equal(new Point(9, 7), Geometric.RotatePoint(new Point(1, 2), 10, 9, RotateFlipType.Rotate180FlipNone));
         Assert.Equal(new Point(9, 2), Geometric.RotatePoint(new Point(1, 2), 10, 9, RotateFlipType.RotateNoneFlipX));
         AssertPoint(4, 6, Geometric.RotatePoint(new PointF(6, 6), new PointF(5, 5), RotateFlipType.Rotate90FlipNone));
         AssertPoint(6, 4, Geometric.RotatePoint(new PointF(6, 6), new PointF(5, 5), RotateFlipType.Rotate270FlipNone));
         Assert.Equal(new[] { new Point(7, 1) }, Geometric.RotatePointArrayWithClone(new[] { new Point(1, 2) }, 10, 9, RotateFlipType.Rotate90FlipNone));

         // Corners (1,2) and (3,5) map to (7,1) and (4,3), which are bounded by (4,1,3,2), so
         // width and height swap.
         Assert.Equal(new Rectangle(4, 1, 3, 2), Geometric.RotateRect(new Rectangle(1, 2, 2, 3), 10, 9, RotateFlipType.Rotate90FlipNone));
         Assert.Equal(new Rectangle(7, 2, 2, 3), Geometric.RotateRect(new Rectangle(1, 2, 2, 3), 10, 9, RotateFlipType.RotateNoneFlipX));
         Assert.Equal(new RectangleF(2, 5, 3, 2), Geometric.RotateRect(new RectangleF(5, 5, 2, 3), new PointF(5, 5), RotateFlipType.Rotate90FlipNone));
      }

      [Fact]
      public void Angles()
      {
         // Angles stay within 0..360, so a line pointing to (0,-10) gives 270, not -90.
         Assert.Equal(90, Geometric.LineAngle(new PointF(0, 0), new PointF(0, 10)), 6);
         Assert.Equal(270, Geometric.LineAngle(new PointF(0, 0), new PointF(0, -10)), 6);
         Assert.Equal(90, Geometric.LineToLineAngle(new PointF(0, 0), new PointF(1, 0), new PointF(1, 0), new PointF(1, 1)), 6);
         Assert.Equal(270, Geometric.CalcAngle(new PointF(0, 0), new PointF(1, 0), new PointF(1, -1)), 6);

         PointF deg350 = new PointF((float)Math.Cos(-10 * Geometric.DevPiBy180), (float)Math.Sin(-10 * Geometric.DevPiBy180));
         PointF deg10 = new PointF((float)Math.Cos(10 * Geometric.DevPiBy180), (float)Math.Sin(10 * Geometric.DevPiBy180));
         // The angle runs from the first vector to the second and wraps, so 350 to 10 degrees is
         // 20, but 10 to 350 is 340.
         Assert.Equal(20, Geometric.VectorToVectorAngle(deg350, deg10), 4);
         Assert.Equal(340, Geometric.VectorToVectorAngle(deg10, deg350), 4);
         Assert.Equal(270, Geometric.VectorToVectorAngle(new PointF(0, 1), new PointF(1, 0)), 6);

         // Unlike %, where -7 % 3 is -1, Mod gives the non-negative 2; -30 mod 360 is 330.
         Assert.Equal(2, Geometric.Mod(-7, 3), 9);
         Assert.Equal(330, Geometric.Mod(-30, 360), 9);
         Assert.Equal(1, Geometric.Mod(7, 3), 9);

         Assert.Equal(180, Geometric.RadiansToDegrees(Math.PI), 9);
         Assert.Equal(Math.PI / 2, Geometric.DegreesToRadians(90), 9);
         // Snaps to a quarter turn within a small tolerance, so 90.00005 counts as 90; 45 falls
         // back to RotateNoneFlipNone.
         Assert.Equal(RotateFlipType.Rotate90FlipNone, Geometric.DegreesToRotateType(90.00005));
         Assert.Equal(RotateFlipType.Rotate180FlipNone, Geometric.DegreesToRotateType(180));
         Assert.Equal(RotateFlipType.Rotate270FlipNone, Geometric.DegreesToRotateType(270));
         Assert.Equal(RotateFlipType.RotateNoneFlipNone, Geometric.DegreesToRotateType(45));
      }

      [Fact]
      public void Lines()
      {
         // Coefficients of A x + B y + C = 0: for (0,0)-(2,2) that is -2x + 2y = 0, the line y =
         // x.
         LineCoefficients lc = Geometric.CalcLineCoefficients(new PointF(0, 0), new PointF(2, 2));
         Assert.Equal(new[] { -2f, 2f, 0f }, new[] { lc.A, lc.B, lc.C });
         lc = Geometric.CalcLineCoefficients(new Point(0, 1), new Point(2, 1));
         Assert.Equal(0, lc.A * 5 + lc.B * 1 + lc.C);

         AssertPoint(3, 0, Geometric.PointToLineProjection(new PointF(3, 4), new PointF(0, 0), new PointF(10, 0)));
         AssertPoint(2, 2, Geometric.PointToLineProjection(new Point(4, 0), new Point(0, 0), new Point(1, 1)));

         PointF proj;
         // Returns true with the foot only when the foot falls between the ends; (15,5) projects
         // past (10,0).
         Assert.True(Geometric.PointToLineSegmentProjection(new PointF(5, 5), new PointF(0, 0), new PointF(10, 0), out proj));
         AssertPoint(5, 0, proj);
         Assert.False(Geometric.PointToLineSegmentProjection(new PointF(15, 5), new PointF(0, 0), new PointF(10, 0), out proj));

         PointF start = new PointF(0, 0), end = new PointF(10, 0);
         // Either side of the line counts if the foot lies on the segment: (10,0) and (0,10) both
         // project to (5,5).
         Assert.True(Geometric.HasPointProjectOnLine(new PointF(5, 5), start, end));
         Assert.True(Geometric.HasPointProjectOnLine(new PointF(5, -5), start, end));
         Assert.True(Geometric.HasPointProjectOnLine(new PointF(10, 0), start, new PointF(10, 10)));
         Assert.True(Geometric.HasPointProjectOnLine(new PointF(0, 10), start, new PointF(10, 10)));
         Assert.False(Geometric.HasPointProjectOnLine(new PointF(15, -1), start, end));
         Assert.False(Geometric.HasPointProjectOnLine(new PointF(-5, 3), start, end));

         PointF new_start, new_end;
         // Cuts 2 from the start and 3 from the end, so (0,0)-(0,10) becomes (0,2)-(0,7).
         Assert.True(Geometric.ShrinkLineSegment(new PointF(0, 0), new PointF(0, 10), out new_start, out new_end, 2, 3));
         AssertPoint(0, 2, new_start);
         AssertPoint(0, 7, new_end);
         Assert.False(Geometric.ShrinkLineSegment(start, start, out new_start, out new_end, 1, 1));
      }

      [Fact]
      public void Distances()
      {
         Assert.Equal(5, Geometric.PointToPointDist(0, 0, 3, 4), 9);
         Assert.Equal(5, Geometric.PointToPointDist(new PointF(1, 1), new PointF(4, 5)), 6);

         Rectangle rect = new Rectangle(0, 0, 10, 10);
         // The rectangle spans 0 to 10, so (13,14) is 3 and 4 away from corner (10,10), a distance
         // of 5; an inside point gives 0.
         Assert.Equal(5, Geometric.PointToRectDist(new Point(13, 14), rect), 6);
         Assert.Equal(3, Geometric.PointToRectDist(new Point(5, -3), rect), 6);
         Assert.Equal(0, Geometric.PointToRectDist(new Point(5, 5), rect), 6);
         Assert.Equal(5, Geometric.RectToRectDist(rect, new Rectangle(13, 14, 5, 5)), 6);
         Assert.Equal(0, Geometric.RectToRectDist(rect, new Rectangle(5, 5, 10, 10)), 6);
         Assert.Equal(0, Geometric.RectToRectDist(rect, new Rectangle(-5, 3, 20, 4)), 6);

         // (13,4) is 4 from the line but 5 from the segment, whose nearest point is its end
         // (10,0).
         Assert.Equal(4, Geometric.PointToLineDist(new PointF(13, 4), new PointF(0, 0), new PointF(10, 0)), 6);
         Assert.Equal(5, Geometric.PointToLineSegmentDist(new PointF(13, 4), new PointF(0, 0), new PointF(10, 0)), 6);
         Assert.Equal(4, Geometric.PointToLineSegmentDist(new Point(3, 4), new Point(0, 0), new Point(10, 0)), 6);
         Assert.Equal(5, Geometric.PointToLineSegmentDist(new PointF(3, 4), new PointF(0, 0), new PointF(0, 0)), 6);
         // The result is 2, the perpendicular distance, even though x = -7 lies behind the start,
         // so the line extends backward too.
         Assert.Equal(2, Geometric.PointToVectorLineDist(new PointF(-7, 2), new PointF(0, 0), new PointF(3, 0)), 6);

         Point[] square = Geometric.PointFArrayToPointArray(Square);
         // Measured to the edges: 90 from x = 10 and sqrt(200) to corner (10,10); the inside point
         // (5,3) is 3 from the bottom edge, not 0; null gives double.MaxValue.
         Assert.Equal(90, Geometric.PointToPolygonDist(new PointF(100, 5), square), 4);
         Assert.Equal(Math.Sqrt(200), Geometric.PointToPolygonDist(new PointF(20, 20), square), 4);
         Assert.Equal(2, Geometric.PointToPolygonDist(new PointF(-2, 5), square), 4);
         Assert.Equal(3, Geometric.PointToPolygonDist(new PointF(5, 3), square), 4);
         Assert.Equal(double.MaxValue, Geometric.PointToPolygonDist(new PointF(5, 3), null));

         // Only vertices count: (3,4) is 5 from (0,0), not 4 from the bottom edge.
         Assert.Equal(5, Geometric.PointToPointArrayDist(new PointF(3, 4), square), 6);
         Assert.Equal(1, Geometric.PointToPointArrayDist(new PointF(10, 11), Square), 6);
         // Sums the three edges of the open square, giving 30; no edge closes back to the start.
         Assert.Equal(30, Geometric.ShapeLength(Square), 6);
         Assert.Equal(0, Geometric.ShapeLength(null));
      }

      [Fact]
      public void Polygons()
      {
         PointF[] closed = Square.Concat(new[] { Square[0] }).ToArray();
         // Area ignores direction and a repeated closing vertex, so both forms give 100.
         Assert.Equal(100, Geometric.CalcPolygonArea(Square), 6);
         Assert.Equal(100, Geometric.CalcPolygonArea(closed.Reverse().ToArray()), 6);

         double area;
         PointF centroid;
         // Legs of 6 give an area of 18, and the centroid is the vertex mean (2,2).
         Geometric.CalcPolygonAreaAndCentroid(new[] { new PointF(0, 0), new PointF(0, 6), new PointF(6, 0) }, out area, out centroid);
         Assert.Equal(18, area, 6);
         AssertPoint(2, 2, centroid);

         Point[] rect = { new Point(0, 0), new Point(4, 0), new Point(4, 2), new Point(0, 2) };
         AssertPoint(2, 1, Geometric.GetClosedPolygonCentroid(rect));
         Assert.Equal(new Point(2, 1), Geometric.GetClosedPolygonCenter(rect));

         Assert.True(Geometric.PolygonContainPoint(Square, new PointF(5, 5)));
         Assert.False(Geometric.PolygonContainPoint(Square, new PointF(15, 5)));
         Assert.True(Geometric.PolygonContainPoint(rect, new Point(1, 1)));
         Assert.False(Geometric.PolygonContainPoint(Square, new Point(-1, 5)));
         // Two points enclose nothing, so even a point on their segment is outside.
         Assert.False(Geometric.PolygonContainPoint(new[] { new PointF(0, 0), new PointF(9, 9) }, new PointF(1, 1)));
         // Matches vertices only: (4,2) is a corner, while (2,2) lies on an edge.
         Assert.True(Geometric.PointArrayContainPoint(rect, new Point(4, 2)));
         Assert.False(Geometric.PointArrayContainPoint(rect, new Point(2, 2)));

         // Integer boxes count both end pixels, so x 0..4 gives width 5; the float points 0.5..2
         // give (0,0,2,2) without that extra unit.
         Assert.Equal(new Rectangle(0, 0, 5, 3), Geometric.BoundingBox(new[] { new Point(4, 2), new Point(0, 0) }));
         Assert.Equal(new Rectangle(0, 0, 2, 2), Geometric.BoundingBox(new[] { new PointF(0.5f, 0), new PointF(2, 2) }));
         RectangleF box = new RectangleF(0, 0, 10, 10);
         Assert.Equal(box, Geometric.BoundingBox(Geometric.BoundingBox(box, new PointF(5, 5)), new PointF(5, 5)));
         Assert.Equal(new RectangleF(-2, 0, 12, 15), Geometric.BoundingBox(box, new PointF(-2, 15)));

         PointF[] arrow = { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10), new PointF(5, 5), new PointF(0, 10), new PointF(0, 0) };
         // The arrow's notch at (5,5) is its one concave vertex; the square has none.
         Assert.Equal(1, Geometric.PolygonConcaveNumber(arrow, 180));
         Assert.Equal(0, Geometric.PolygonConcaveNumber(closed, 180));
      }

      [Fact]
      public void Simplification()
      {
         // The peak is 10 from the chord, beyond tolerance 1, so it stays.
         PointF[] peak = { new PointF(0, 0), new PointF(5, 10), new PointF(10, 0) };
         Assert.Equal(peak, Geometric.ShapeSimplify(peak, 1));
         Assert.Equal(peak, Geometric.ShapeSimplify2(peak, 1));

         PointF[] line = { new PointF(0, 0), new PointF(3, 0.2f), new PointF(6, -0.2f), new PointF(10, 0) };
         Assert.Equal(new[] { line[0], line[3] }, Geometric.ShapeSimplify(line, 1));
         Assert.Equal(new[] { line[0], line[3] }, Geometric.ShapeSimplify2(line, 1));

         PointF[] bent = { new PointF(0, 0), new PointF(5, 0.1f), new PointF(10, 0), new PointF(10, 5), new PointF(10, 10) };
         // Corner (10,0) is about 7.07 from the chord (0,0)-(10,10), so it stays, and each half
         // then drops its near-straight middle point.
         Assert.Equal(new[] { bent[0], bent[2], bent[4] }, Geometric.ShapeSimplify(bent, 1));

         PointF[] closed = Square.Concat(new[] { Square[0] }).ToArray();
         PointF[] simple = Geometric.PolygonSimplify(closed, 1);
         Assert.Equal(5, simple.Length);
         Assert.Equal(simple[0], simple[4]);
         // Corners are compared after sorting, so the check accepts a ring that starts at any
         // corner.
         Assert.Equal(Square.OrderBy(p => p.X * 100 + p.Y), simple.Take(4).OrderBy(p => p.X * 100 + p.Y));
      }

      [Fact]
      public void RectangleRegions()
      {
         Rectangle src = new Rectangle(0, 0, 10, 10);
         // Subtracting the hole leaves full-width bands of height 3 above and below it and width-3
         // pieces at its sides: 30 + 12 + 12 + 30 = 100 - 16.
         Assert.Equal(new[] { new Rectangle(0, 0, 10, 3), new Rectangle(0, 3, 3, 4), new Rectangle(7, 3, 3, 4), new Rectangle(0, 7, 10, 3) },
            Geometric.SplitRectangle(src, new Rectangle(3, 3, 4, 4)));
         Assert.Empty(Geometric.SplitRectangle(src, src));
         Assert.Equal(new[] { src }, Geometric.SplitRectangle(src, new Rectangle(10, 0, 5, 5)));

         Assert.Equal(2, Geometric.MergeRectangle(src, new Rectangle(20, 0, 5, 5)).Count);
         Assert.Equal(new[] { src }, Geometric.MergeRectangle(new Rectangle(2, 2, 3, 3), src));
         // Overlapping inputs become non-overlapping pieces that total 150, the area of their 15
         // by 10 union.
         Collection<Rectangle> merged = Geometric.MergeRectangle(src, new Rectangle(5, 0, 10, 10));
         Assert.Equal(150, merged.Sum(r => r.Width * r.Height));
         Assert.Equal(new Rectangle(0, 0, 15, 10), merged.Aggregate(Rectangle.Union));

         Collection<Rectangle> regions = new Collection<Rectangle>
         {
            new Rectangle(0, 0, 10, 2), new Rectangle(0, 2, 10, 2), new Rectangle(20, 0, 3, 3), new Rectangle(0, 4, 10, 2),
         };
         // Joins bands that share a full edge, in place, even when they aren't adjacent in the
         // list: three 10 by 2 bands become (0,0,10,6).
         Geometric.MergeRegion(regions);
         Assert.Equal(new[] { new Rectangle(0, 0, 10, 6), new Rectangle(20, 0, 3, 3) }, regions.OrderBy(r => r.X));
         regions = new Collection<Rectangle> { new Rectangle(0, 0, 5, 10), new Rectangle(5, 0, 5, 10) };
         Geometric.MergeRegion(regions);
         Assert.Equal(new[] { src }, regions);

         regions = new Collection<Rectangle> { src, new Rectangle(6, 12, 2, 2) };
         // Cuts the rectangle out of each region in place: the square keeps (0,0,10,5) and
         // (0,5,5,5), while (6,12,2,2) lies wholly inside the cut and is removed.
         Geometric.ReSplitRegion(regions, new Rectangle(5, 5, 10, 10));
         Assert.Equal(new[] { new Rectangle(0, 0, 10, 5), new Rectangle(0, 5, 5, 5) }, regions.OrderBy(r => r.Y));

         // Corners may come in either order; the integer form counts both ends, giving width 4,
         // and the float form gives 3.
         Assert.Equal(new Rectangle(1, 2, 4, 4), Geometric.RectFromLTRB(new Point(4, 5), new Point(1, 2)));
         Assert.Equal(new RectangleF(1, 2, 3, 3), Geometric.RectFromLTRB(new PointF(4, 5), new PointF(1, 2)));
      }

      [Fact]
      public void InterpolateAndQueryPoints()
      {
         // Length 10.4 at the default spacing gives 11 points 1.04 apart, and the last one is
         // exactly the end.
         PointF[] pts = Geometric.InterpolatePoints(new PointF(0, 0), new PointF(10.4f, 0));
         Assert.Equal(11, pts.Length);
         AssertPoint(1.04, 0, pts[1]);
         Assert.Equal(new PointF(10.4f, 0), pts[10]);
         // A spacing of 3 over length 4 gives just the two ends; a spacing of 0 gives 5 points 1
         // apart.
         Assert.Equal(2, Geometric.InterpolatePoints(new PointF(0, 0), new PointF(0, 4), 3).Length);
         Assert.Equal(5, Geometric.InterpolatePoints(new PointF(0, 0), new PointF(0, 4), 0).Length);
         Assert.Single(Geometric.InterpolatePoints(new PointF(1, 1), new PointF(1, 1)));

         AssertPoint(1, 6, Geometric.QueryPointF(new PointF(1, 1), new PointF(0, 1), 5));
         // Length 10 in 5 steps gives 6 points 2 apart, so the third is (4,0).
         PointF[] split = Geometric.QueryPointFs(new PointF(0, 0), new PointF(1, 0), 10, 5);
         Assert.Equal(6, split.Length);
         AssertPoint(4, 0, split[2]);
         // Each step is the whole vector (0,2), and 3.7 yields three steps, so y runs 1, 3, 5, 7.
         PointF[] steps = Geometric.QueryPointFs(new PointF(0, 1), new PointF(0, 2), 3.7f);
         Assert.Equal(4, steps.Length);
         AssertPoint(0, 7, steps[3]);
      }

      [Fact]
      public void Vectors()
      {
         AssertPoint(0.6, 0.8, Geometric.TangentVector(new PointF(1, 1), new PointF(4, 5)));
         AssertPoint(-0.8, 0.6, Geometric.NormalVector(new PointF(1, 1), new PointF(4, 5)));
         AssertPoint(0, 1, Geometric.NormalVector(new PointF(2, 0)));
         Assert.Equal(1, Geometric.VectorCross(new PointF(1, 0), new PointF(0, 1)));
         Assert.Equal(11, Geometric.VectorDot(new PointF(1, 2), new PointF(3, 4)));
         AssertPoint(0.6, 0.8, Geometric.VectorNormalize(new PointF(3, 4)));
         Assert.Equal(5, Geometric.VectorLength(new Point(3, 4)), 9);

         // Turns a quarter and scales to the given length: (3,4) turned right is (-4,3) and turned
         // left is (4,-3); a base point (1,1) is added, giving (-3,4) and (5,-2).
         AssertPoint(-4, 3, Geometric.VectorTurnRight(new PointF(3, 4), 5));
         AssertPoint(-3, 4, Geometric.VectorTurnRight(new PointF(3, 4), new PointF(1, 1), 5));
         AssertPoint(4, -3, Geometric.VectorTurnLeft(new PointF(3, 4), 5));
         AssertPoint(5, -2, Geometric.VectorTurnLeft(new PointF(3, 4), new PointF(1, 1), 5));
         // A zero vector or a zero length yields (0,0), without the base point added.
         AssertPoint(0, 0, Geometric.VectorTurnLeft(new PointF(0, 0), new PointF(1, 1), 5));
         AssertPoint(0, 0, Geometric.VectorTurnRight(new PointF(3, 4), 0));
         AssertPoint(4, 1, Geometric.ExtendVector(new PointF(1, 1), new PointF(1, 0), 3));
      }
   }
}
