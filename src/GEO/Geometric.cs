/*
 * Provides static 2D geometry helpers over System.Drawing points, sizes and rectangles. It covers
 * translating, scaling, rotating and flipping by RotateFlipType, angle and distance measures, line
 * coefficients and perpendicular feet, polygon area, centroid and containment, RDP-style polyline
 * and polygon simplification, rectangle splitting and merging for region lists, interpolation and
 * vector arithmetic. No state is kept: constants aside, each method reads only its arguments. Most
 * array operations come in two forms, one that rewrites the caller's array in place and a
 * WithClone form that returns a new array. Point overloads mostly widen to PointF and delegate to
 * one float implementation; the simplifiers build on SearchVertex and PointToLineDist, and
 * ReSplitRegion builds on SplitRectangle and MergeRegion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace evteRo.GEO
{
    /// <summary>
    /// 图形计算相关计算工具类
    /// </summary>
    public static class Geometric
    {
        ////////////////2D点的空间转换////////////////////////

        /// <summary>
        /// Pi/180
        /// </summary>
        public const double DevPiBy180 = 0.017453292519943295;
        /// <summary>
        /// 180/Pi
        /// </summary>
        public const double Dev180ByPi = 57.29577951308232;
        /// <summary>
        /// 2*Pi
        /// </summary>
        public const double DoublePi = 6.283185307179586;
        /// <summary>
        /// 根号2
        /// </summary>
        public const double Sqrt2 = 1.4142135623730951;
        /// <summary>
        /// 根号3
        /// </summary>
        public const double Sqrt3 = 1.7320508075688772;
        /// <summary>
        /// 根号5
        /// </summary>
        public const double Sqrt5 = 2.23606797749979;

        /// <summary>
        /// 取余功能
        /// </summary>
        /// <param name="x">被除数</param>
        /// <param name="y">除数</param>
        /// <returns></returns>
        public static double Mod(double x, double y)
        {
            // The quotient is floored, so the result takes the sign of y: Mod(-7,3) is 2, not the
            // -1 of the C# % operator. A y of 0 gives NaN.
            return x - (y * Math.Floor(x / y));
        }

        /// <summary>
        /// 把数组Point转为数组PointF
        /// </summary>
        /// <param name="ary_pt">输入点数组</param>
        /// <returns></returns>
        public static PointF[] PointArrayToPointFArray(Point[] ary_pt)
        {
            // The new array has the same length and order; int coordinates become float exactly up
            // to magnitude 2^24, and a null array throws when Length is read.
            int length = ary_pt.Length;
            PointF[] ptf_array = new PointF[length];
            for (int i = 0; i < length; i++)
            {
                ptf_array[i] = new PointF(ary_pt[i].X, ary_pt[i].Y);
            }
            return ptf_array;
        }
        /// <summary>
        /// 把数组PointF转为数组Point
        /// </summary>
        /// <param name="ary_ptf">输入点数组</param>
        /// <returns></returns>
        public static Point[] PointFArrayToPointArray(PointF[] ary_ptf)
        {
            int length = ary_ptf.Length;
            Point[] pt_array = new Point[length];
            for (int i = 0; i < length; i++)
            {
                // Point.Round rounds each coordinate with Math.Round, whose halves go to the
                // nearest even integer: (2.6,-1.4) gives (3,-1), and 2.5 gives 2, while ScalePoint
                // below would round 2.5 to 3. The input array is left as it was.
                pt_array[i] = Point.Round(ary_ptf[i]);
            }
            return pt_array;
        }

        /// <summary>
        /// 对点进行偏移计算
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="offset_x"></param>
        /// <param name="offset_y"></param>
        /// <returns></returns>
        public static Point OffsetPoint(Point pt, int offset_x, int offset_y)
        {
            // Returns a new point; pt is a struct copy, so the caller's value is not changed.
            // (3,4) moved by (1,-2) gives (4,2).
            return new Point(pt.X + offset_x, pt.Y + offset_y);
        }
        /// <summary>
        /// 对点进行偏移计算
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static Point OffsetPoint(Point pt, Point offset)
        {
            // Unpacks the offset point into its two components and uses the overload above.
            return OffsetPoint(pt, offset.X, offset.Y);
        }

        /// <summary>
        /// 对点进行偏移计算
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="offset_x"></param>
        /// <param name="offset_y"></param>
        /// <returns></returns>
        public static PointF OffsetPoint(PointF pt, float offset_x, float offset_y)
        {
            // Float version of the same addition, with no rounding.
            return new PointF(pt.X + offset_x, pt.Y + offset_y);
        }
        /// <summary>
        /// 对点进行偏移计算
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static PointF OffsetPoint(PointF pt, PointF offset)
        {
            // Unpacks the float offset and uses the component overload.
            return OffsetPoint(pt, offset.X, offset.Y);
        }

        /// <summary>
        /// 偏置点数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset_x"></param>
        /// <param name="offset_y"></param>
        public static void OffsetPointArray(Point[] ary_pt, int offset_x, int offset_y)
        {
            // Unlike the WithClone forms, this rewrites the caller's array. Point is a struct, so
            // Offset must be called on the array element itself for the shift to stick; calling it
            // on a local copy would change only that copy.
            int length = ary_pt.Length;
            for (int i = 0; i < length; i++)
            {
                ary_pt[i].Offset(offset_x, offset_y);
            }
        }
        /// <summary>
        /// 偏置点数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset"></param>
        public static void OffsetPointArray(Point[] ary_pt, Point offset)
        {
            // Same in-place shift, taking both components from one Point.
            int length = ary_pt.Length;
            for (int i = 0; i < length; i++)
            {
                ary_pt[i].Offset(offset);
            }
        }

        /// <summary>
        /// 偏置点数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset_x"></param>
        /// <param name="offset_y"></param>
        public static void OffsetPointArray(PointF[] ary_pt, float offset_x, float offset_y)
        {
            // Each element is replaced by the shifted copy that OffsetPoint returns, so the
            // caller's array changes in place.
            int length = ary_pt.Length;
            for (int i = 0; i < length; i++)
            {
                ary_pt[i] = OffsetPoint(ary_pt[i], offset_x, offset_y);
            }
        }
        /// <summary>
        /// 偏置点数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset"></param>
        public static void OffsetPointArray(PointF[] ary_pt, PointF offset)
        {
            // Same in-place replacement, with the shift given as one PointF.
            int length = ary_pt.Length;
            for (int i = 0; i < length; i++)
            {
                ary_pt[i] = OffsetPoint(ary_pt[i], offset);
            }
        }

        /// <summary>
        /// 数组偏置后返回克隆数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset_x"></param>
        /// <param name="offset_y"></param>
        /// <returns></returns>
        public static Point[] OffsetPointArrayWithClone(Point[] ary_pt, int offset_x, int offset_y)
        {
            // Fills a separate array, so the input keeps its values; an empty input gives an empty
            // result and a null one throws on Length.
            int length = ary_pt.Length;
            Point[] new_ary_pt = new Point[length];
            for (int i = 0; i < length; i++)
            {
                new_ary_pt[i] = new Point(ary_pt[i].X + offset_x, ary_pt[i].Y + offset_y);
            }
            return new_ary_pt;
        }
        /// <summary>
        /// 数组偏置后返回克隆数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static Point[] OffsetPointArrayWithClone(Point[] ary_pt, Point offset)
        {
            // Unpacks the offset and uses the component overload.
            return OffsetPointArrayWithClone(ary_pt, offset.X, offset.Y);
        }

        /// <summary>
        /// 数组偏置后返回克隆数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset_x"></param>
        /// <param name="offset_y"></param>
        /// <returns></returns>
        public static PointF[] OffsetPointArrayWithClone(PointF[] ary_pt, float offset_x, float offset_y)
        {
            // Float copy-and-shift; the input array is not touched.
            int length = ary_pt.Length;
            PointF[] new_ary_pt = new PointF[length];
            for (int i = 0; i < length; i++)
            {
                new_ary_pt[i] = new PointF(ary_pt[i].X + offset_x, ary_pt[i].Y + offset_y);
            }
            return new_ary_pt;
        }
        /// <summary>
        /// 数组偏置后返回克隆数组
        /// </summary>
        /// <param name="ary_pt"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static PointF[] OffsetPointArrayWithClone(PointF[] ary_pt, PointF offset)
        {
            // Unpacks the float offset and uses the component overload.
            return OffsetPointArrayWithClone(ary_pt, offset.X, offset.Y);
        }



        /// <summary>
        /// 点缩放
        /// </summary>
        /// <param name="point"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static Point ScalePoint(Point point, float scale)
        {
            // For a non-negative scale this rounds half away from zero: 0.5 is added toward the
            // sign of the coordinate before the int cast truncates. With scale 1.5, X=3 gives
            // 4.5+0.5 = 5.0 → 5 and X=-3 gives -4.5-0.5 = -5.0 → -5. Math.Round would give 4 and
            // -4 there.
            return new Point((int)(point.X * scale + (point.X >= 0 ? 0.5 : -0.5)),
                (int)(point.Y * scale + (point.Y >= 0 ? 0.5 : -0.5)));
        }
        /// <summary>
        ///  点缩放
        /// </summary>
        /// <param name="point"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static PointF ScalePoint(PointF point, float scale)
        {
            // Float points are multiplied with no rounding.
            return new PointF(point.X * scale, point.Y * scale);
        }

        /// <summary>
        /// 点缩放
        /// </summary>
        /// <param name="point"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static Point ScalePoint(Point point, float scale_x, float scale_y)
        {
            // Same half-away rounding as the single-scale overload, with a separate factor per
            // axis.
            return new Point((int)(point.X * scale_x + (point.X >= 0 ? 0.5 : -0.5)),
                (int)(point.Y * scale_y + (point.Y >= 0 ? 0.5 : -0.5)));
        }
        /// <summary>
        ///  点缩放
        /// </summary>
        /// <param name="point"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static PointF ScalePoint(PointF point, float scale_x, float scale_y)
        {
            // Per-axis float scaling, no rounding.
            return new PointF(point.X * scale_x, point.Y * scale_y);
        }

        /// <summary>
        /// Size缩放
        /// </summary>
        /// <param name="size"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static Size ScaleSize(Size size, float scale)
        {
            // Same rounding as ScalePoint: Width 7 at scale 0.5 is 3.5 + 0.5 = 4.0 → 4.
            return new Size((int)(size.Width * scale + (size.Width >= 0 ? 0.5 : -0.5)),
                (int)(size.Height * scale + (size.Height >= 0 ? 0.5 : -0.5)));
        }
        /// <summary>
        /// Size缩放
        /// </summary>
        /// <param name="size"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static Size ScaleSize(Size size, float scale_x, float scale_y)
        {
            // Per-axis version of the rounded size scaling.
            return new Size((int)(size.Width * scale_x + (size.Width >= 0 ? 0.5 : -0.5)),
                (int)(size.Height * scale_y + (size.Height >= 0 ? 0.5 : -0.5)));
        }
        /// <summary>
        /// SizeF缩放
        /// </summary>
        /// <param name="size"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static SizeF ScaleSize(SizeF size, float scale)
        {
            // Float sizes scale exactly as multiplied.
            return new SizeF(size.Width * scale, size.Height * scale);
        }
        /// <summary>
        /// SizeF缩放
        /// </summary>
        /// <param name="size"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static SizeF ScaleSize(SizeF size, float scale_x, float scale_y)
        {
            // Per-axis float size scaling.
            return new SizeF(size.Width * scale_x, size.Height * scale_y);
        }
        /// <summary>
        /// Rect缩放
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static Rectangle ScaleRect(Rectangle rect, float scale)
        {
            // Location and size are scaled and rounded separately, so Right can differ by one from
            // rounding the scaled Right: (1,1,1,1) at 1.5 gives location 2 and size 2, Right 4,
            // while (1+1)*1.5 is 3.
            return new Rectangle(ScalePoint(rect.Location, scale), ScaleSize(rect.Size, scale));
        }
        /// <summary>
        /// Rect缩放
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static Rectangle ScaleRect(Rectangle rect, float scale_x, float scale_y)
        {
            // Per-axis version; X and Width both use scale_x, Y and Height both use scale_y.
            return new Rectangle(ScalePoint(rect.Location, scale_x, scale_y),
                ScaleSize(rect.Size, scale_x, scale_y));
        }
        /// <summary>
        /// RectF缩放
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static RectangleF ScaleRect(RectangleF rect, float scale)
        {
            // Float rectangle: location and size multiplied with no rounding, so Right scales
            // exactly.
            return new RectangleF(ScalePoint(rect.Location, scale), ScaleSize(rect.Size, scale));
        }
        /// <summary>
        /// RectF缩放
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static RectangleF ScaleRect(RectangleF rect, float scale_x, float scale_y)
        {
            // Per-axis float rectangle scaling.
            return new RectangleF(ScalePoint(rect.Location, scale_x, scale_y),
                ScaleSize(rect.Size, scale_x, scale_y));
        }

        /// <summary>
        /// 点数组缩放
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale"></param>
        public static void ScalePointArray(Point[] ary_pts, float scale)
        {
            // Rewrites the caller's array; each element goes through the rounded ScalePoint, so
            // scaling the same array twice rounds twice.
            for (int i = 0; i < ary_pts.Length; i++)
                ary_pts[i] = ScalePoint(ary_pts[i], scale);
        }
        /// <summary>
        /// 点数组缩放
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        public static void ScalePointArray(Point[] ary_pts, float scale_x, float scale_y)
        {
            // In-place per-axis version.
            for (int i = 0; i < ary_pts.Length; i++)
                ary_pts[i] = ScalePoint(ary_pts[i], scale_x, scale_y);
        }
        /// <summary>
        ///  点数组缩放
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale"></param>
        public static void ScalePointArray(PointF[] ary_pts, float scale)
        {
            // In-place float scaling with no rounding.
            for (int i = 0; i < ary_pts.Length; i++)
                ary_pts[i] = ScalePoint(ary_pts[i], scale);
        }
        /// <summary>
        /// 点数组缩放
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        public static void ScalePointArray(PointF[] ary_pts, float scale_x, float scale_y)
        {
            // In-place per-axis float scaling.
            for (int i = 0; i < ary_pts.Length; i++)
                ary_pts[i] = ScalePoint(ary_pts[i], scale_x, scale_y);
        }

        /// <summary>
        /// 点数组缩放与克隆
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static Point[] ScalePointArrayWithClone(Point[] ary_pts, float scale)
        {
            // Fills a new array with rounded scaled points and leaves the input as it was.
            Point[] ary_scaled_pts = new Point[ary_pts.Length];
            for (int i = 0; i < ary_pts.Length; i++)
                ary_scaled_pts[i] = ScalePoint(ary_pts[i], scale);
            return ary_scaled_pts;
        }
        /// <summary>
        /// 点数组缩放与克隆
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static Point[] ScalePointArrayWithClone(Point[] ary_pts, float scale_x, float scale_y)
        {
            // Copying per-axis version.
            Point[] ary_scaled_pts = new Point[ary_pts.Length];
            for (int i = 0; i < ary_pts.Length; i++)
                ary_scaled_pts[i] = ScalePoint(ary_pts[i], scale_x, scale_y);
            return ary_scaled_pts;
        }
        /// <summary>
        ///  点数组缩放与克隆
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static PointF[] ScalePointArrayWithClone(PointF[] ary_pts, float scale)
        {
            // Copying float version.
            PointF[] ary_scaled_pts = new PointF[ary_pts.Length];
            for (int i = 0; i < ary_pts.Length; i++)
                ary_scaled_pts[i] = ScalePoint(ary_pts[i], scale);
            return ary_scaled_pts;
        }
        /// <summary>
        /// 点数组缩放与克隆
        /// </summary>
        /// <param name="ary_pts"></param>
        /// <param name="scale_x"></param>
        /// <param name="scale_y"></param>
        /// <returns></returns>
        public static PointF[] ScalePointArrayWithClone(PointF[] ary_pts, float scale_x, float scale_y)
        {
            // Copying per-axis float version.
            PointF[] ary_scaled_pts = new PointF[ary_pts.Length];
            for (int i = 0; i < ary_pts.Length; i++)
                ary_scaled_pts[i] = ScalePoint(ary_pts[i], scale_x, scale_y);
            return ary_scaled_pts;
        }

        /// <summary>
        /// 绕(0,0)点按固定角度（角度制）顺时针旋转后点的新坐标
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="deg">角度制角度值，顺时针为正</param>
        /// <returns></returns>
        public static PointF RotatePoint(Point pt, double deg)
        {
            // Rotation matrix about the origin: x' = x cos a - y sin a, y' = x sin a + y cos a.
            // Positive deg turns +X toward +Y, which in System.Drawing's y-down coordinates is
            // clockwise on screen. (10,0) at 90 gives about (0,10), with a tiny float residue in X
            // because cos of Pi/2 is not exactly 0. The result is not rounded to integers.
            double sin_alpha = Math.Sin(DegreesToRadians(deg));
            double cos_alpha = Math.Cos(DegreesToRadians(deg));
            double x = cos_alpha * pt.X - sin_alpha * pt.Y;
            double y = sin_alpha * pt.X + cos_alpha * pt.Y;
            return new PointF((float)x, (float)y);
        }
        /// <summary>
        /// 绕(0,0)点按固定角度（角度制）顺时针旋转后点的新坐标
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="deg">角度制角度值，顺时针为正</param>
        /// <returns></returns>
        public static PointF RotatePoint(PointF pt, double deg)
        {
            // Same matrix as the Point overload; float inputs widen to double for the sine and
            // cosine work and narrow back at the end.
            double sin_alpha = Math.Sin(DegreesToRadians(deg));
            double cos_alpha = Math.Cos(DegreesToRadians(deg));
            double x = cos_alpha * pt.X - sin_alpha * pt.Y;
            double y = sin_alpha * pt.X + cos_alpha * pt.Y;
            return new PointF((float)x, (float)y);
        }
        /// <summary>
        /// 绕任意点按固定角度（角度制）顺时针旋转后点的新坐标
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="deg">角度制角度值，顺时针为正</param>
        /// <returns></returns>
        public static PointF RotatePoint(PointF pt, PointF ref_pt, double deg)
        {
            // Moves pt so ref_pt becomes the origin, rotates, and moves back. Example: pt (2,1)
            // about (1,1) by 90 has offset (1,0), which turns to (0,1) and lands at (1,2).
            double x = pt.X - ref_pt.X;
            double y = pt.Y - ref_pt.Y;
            double sin_alpha = Math.Sin(Geometric.DegreesToRadians(deg));
            double cos_alpha = Math.Cos(Geometric.DegreesToRadians(deg));
            double new_x = cos_alpha * x - sin_alpha * y + ref_pt.X;
            double new_y = sin_alpha * x + cos_alpha * y + ref_pt.Y;
            return new PointF((float)new_x, (float)new_y);
        }


        /// <summary>
        /// 围绕原点旋转
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static Point RotatePoint(Point pt, int width, int height, RotateFlipType rotate_type)
        {
            // Widens to float, applies the frame mapping, and rounds back with Point.Round, whose
            // halves go to even.
            return Point.Round(RotatePoint(new PointF(pt.X, pt.Y), width, height, rotate_type));
        }
        /// <summary>
        /// 绕原点旋转
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static PointF RotatePoint(PointF pt, float width, float height, RotateFlipType rotate_type)
        {
            // Maps a point in a width x height frame to its place after the whole frame is turned
            // or mirrored; for quarter turns the new frame is height wide and width tall. Edges
            // are continuous, so (0,0) in a 100x50 frame at Rotate90FlipNone goes to (50,0).
            // RotateFlipType has eight values with two names each, so Rotate180FlipX is
            // RotateNoneFlipY, and RotateNoneFlipNone (also named Rotate180FlipXY) falls to
            // default, which returns pt as it is.
            PointF rotate_pt = PointF.Empty;
            switch (rotate_type)
            {
                case RotateFlipType.RotateNoneFlipX:
                    // Mirror across the frame's vertical centre line: (10,5) in a 100x50 frame
                    // goes to (90,5).
                    rotate_pt.X = width - pt.X;
                    rotate_pt.Y = pt.Y;
                    break;
                case RotateFlipType.Rotate180FlipX:
                    // Mirror across the horizontal centre line: (10,5) in a 100x50 frame goes to
                    // (10,45).
                    rotate_pt.X = pt.X;
                    rotate_pt.Y = height - pt.Y;
                    break;
                case RotateFlipType.Rotate90FlipNone:
                    // Quarter turn (x,y) → (height - y, x): (10,5) in a 100x50 frame goes to
                    // (45,10) in the new 50x100 frame.
                    rotate_pt.X = height - pt.Y;
                    rotate_pt.Y = pt.X;
                    break;
                case RotateFlipType.Rotate180FlipNone:
                    // Half turn, both axes mirrored: (10,5) in a 100x50 frame goes to (90,45).
                    rotate_pt.X = width - pt.X;
                    rotate_pt.Y = height - pt.Y;
                    break;
                case RotateFlipType.Rotate270FlipNone:
                    // Quarter turn the other way, (x,y) → (y, width - x): (10,5) in a 100x50 frame
                    // goes to (5,90).
                    rotate_pt.X = pt.Y;
                    rotate_pt.Y = width - pt.X;
                    break;
                case RotateFlipType.Rotate90FlipX:
                    // The third assignment sets X to height - (height - pt.Y), so this case ends
                    // as (pt.Y, pt.X), a swap of the two axes.
                    rotate_pt.X = height - pt.Y;
                    rotate_pt.Y = pt.X;
                    rotate_pt.X = height - rotate_pt.X;
                    break;
                case RotateFlipType.Rotate270FlipX:
                    // After the overwrite X is height - pt.Y, so the result is (height - pt.Y,
                    // width - pt.X).
                    rotate_pt.X = pt.Y;
                    rotate_pt.Y = width - pt.X;
                    rotate_pt.X = height - rotate_pt.X;
                    break;
                default:
                    // Only RotateNoneFlipNone, or an int cast outside the eight values, reaches
                    // here.
                    rotate_pt = pt;
                    break;
            }
            return rotate_pt;
        }

        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="src_pt"></param>
        /// <param name="ref_pt"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static Point RotatePoint(Point src_pt, Point ref_pt, RotateFlipType rotate_type)
        {
            // Widens both points to float, maps about ref_pt, and rounds back with Point.Round.
            return Point.Round(RotatePoint(new PointF(src_pt.X, src_pt.Y), new PointF(ref_pt.X, ref_pt.Y), rotate_type));
        }
        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="src_pt"></param>
        /// <param name="ref_pt"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static PointF RotatePoint(PointF src_pt, PointF ref_pt, RotateFlipType rotate_type)
        {
            // Works on the offset from ref_pt, applies the sign change or axis swap for the chosen
            // type, and adds ref_pt back at the end, so ref_pt itself never moves. No frame size
            // is needed because nothing is measured from a frame edge.
            PointF rotate_pt = PointF.Empty;
            PointF src_dis = PointF.Empty;
            src_dis.X = src_pt.X - ref_pt.X;
            src_dis.Y = src_pt.Y - ref_pt.Y;
            switch (rotate_type)
            {
                case RotateFlipType.RotateNoneFlipX:
                    // Mirror about the vertical line through ref_pt: offset (3,2) becomes (-3,2).
                    rotate_pt.X = -src_dis.X;
                    rotate_pt.Y = src_dis.Y;
                    break;
                case RotateFlipType.Rotate180FlipX:
                    // Mirror about the horizontal line through ref_pt: offset (3,2) becomes
                    // (3,-2).
                    rotate_pt.X = src_dis.X;
                    rotate_pt.Y = -src_dis.Y;
                    break;
                case RotateFlipType.Rotate90FlipNone:
                    // (dx,dy) → (-dy,dx): offset (3,2) becomes (-2,3), the same turn as the
                    // angle-based RotatePoint with deg 90.
                    rotate_pt.X = -src_dis.Y;
                    rotate_pt.Y = src_dis.X;
                    break;
                case RotateFlipType.Rotate180FlipNone:
                    // Half turn: offset (3,2) becomes (-3,-2).
                    rotate_pt.X = -src_dis.X;
                    rotate_pt.Y = -src_dis.Y;
                    break;
                case RotateFlipType.Rotate270FlipNone:
                    // (dx,dy) → (dy,-dx), the same turn as the angle-based RotatePoint with deg
                    // 270.
                    rotate_pt.X = src_dis.Y;
                    rotate_pt.Y = -src_dis.X;
                    break;
                case RotateFlipType.Rotate90FlipX:
                    // Axis swap, a mirror across the diagonal through ref_pt: offset (3,2) becomes
                    // (2,3).
                    rotate_pt.X = src_dis.Y;
                    rotate_pt.Y = src_dis.X;
                    break;
                case RotateFlipType.Rotate270FlipX:
                    // Mirror across the anti-diagonal: offset (3,2) becomes (-2,-3).
                    rotate_pt.X = -src_dis.Y;
                    rotate_pt.Y = -src_dis.X;
                    break;
                default:
                    // Unrecognised types keep the offset, so the point comes back unchanged.
                    rotate_pt.X = src_dis.X;
                    rotate_pt.Y = src_dis.Y;
                    break;
            }
            // Adds ref_pt back to return from offset to absolute coordinates.
            rotate_pt.X = rotate_pt.X + ref_pt.X;
            rotate_pt.Y = rotate_pt.Y + ref_pt.Y;
            return rotate_pt;
        }

        /// <summary>
        /// 围绕原点旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate"></param>
        public static void RotatePointArray(Point[] points, int width, int height, RotateFlipType rotate)
        {
            // Rewrites the caller's array; each point is mapped in float and rounded back.
            for (int i = 0; i < points.Length; i++)
                points[i] = RotatePoint(points[i], width, height, rotate);
        }
        /// <summary>
        /// 围绕原点旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate"></param>
        public static void RotatePointArray(PointF[] points, float width, float height, RotateFlipType rotate)
        {
            // In-place float version of the frame mapping.
            for (int i = 0; i < points.Length; i++)
                points[i] = RotatePoint(points[i], width, height, rotate);
        }
        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="ref_pt"></param>
        /// <param name="rotate"></param>
        public static void RotatePointArray(Point[] points, Point ref_pt, RotateFlipType rotate)
        {
            // In-place mapping of each point about ref_pt, rounded back to integers.
            for (int i = 0; i < points.Length; i++)
                points[i] = RotatePoint(points[i], ref_pt, rotate);
        }
        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="ref_pt"></param>
        /// <param name="rotate"></param>
        public static void RotatePointArray(PointF[] points, PointF ref_pt, RotateFlipType rotate)
        {
            // In-place float mapping about ref_pt.
            for (int i = 0; i < points.Length; i++)
                points[i] = RotatePoint(points[i], ref_pt, rotate);
        }

        /// <summary>
        /// 围绕原点旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public static Point[] RotatePointArrayWithClone(Point[] points, int width, int height, RotateFlipType rotate)
        {
            // Maps each point into a new array; the input is left as it was.
            Point[] rotate_points = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
                rotate_points[i] = RotatePoint(points[i], width, height, rotate);
            return rotate_points;
        }
        /// <summary>
        /// 围绕原点旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public static PointF[] RotatePointArrayWithClone(PointF[] points, float width, float height, RotateFlipType rotate)
        {
            // Copying float version of the frame mapping.
            PointF[] rotate_points = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                rotate_points[i] = RotatePoint(points[i], width, height, rotate);
            return rotate_points;
        }
        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="ref_pt"></param>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public static Point[] RotatePointArrayWithClone(Point[] points, Point ref_pt, RotateFlipType rotate)
        {
            // Copying version of the mapping about ref_pt.
            Point[] rotate_points = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
                rotate_points[i] = RotatePoint(points[i], ref_pt, rotate);
            return rotate_points;
        }
        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="points"></param>
        /// <param name="ref_pt"></param>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public static PointF[] RotatePointArrayWithClone(PointF[] points, PointF ref_pt, RotateFlipType rotate)
        {
            // Copying float version of the mapping about ref_pt.
            PointF[] rotate_points = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                rotate_points[i] = RotatePoint(points[i], ref_pt, rotate);
            return rotate_points;
        }

        /// <summary>
        /// 围绕矩形原点旋转
        /// </summary>
        /// <param name="src_rect"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static Rectangle RotateRect(Rectangle src_rect, int width, int height, RotateFlipType rotate_type)
        {
            // Widens to float, maps within the frame, and rounds location and size with
            // Rectangle.Round.
            return Rectangle.Round(RotateRect(new RectangleF(src_rect.X, src_rect.Y, src_rect.Width, src_rect.Height), width, height, rotate_type));
        }
        /// <summary>
        /// 围绕矩形原点旋转
        /// </summary>
        /// <param name="src_rect"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static RectangleF RotateRect(RectangleF src_rect, float width, float height, RotateFlipType rotate_type)
        {
            // Maps a rectangle the way the frame RotatePoint maps points. The old top-left corner
            // is not the new top-left after a mirror or turn, so each case builds the new left and
            // top from the edge that ends up there; flipping X uses the old right edge, X + Width.
            // Quarter turns swap Width and Height.
            RectangleF rotate_rect = RectangleF.Empty;
            switch (rotate_type)
            {
                case RotateFlipType.RotateNoneFlipX:
                    // The old right edge, mirrored, becomes the new left: X 10, Width 20 in width
                    // 100 gives X 70, covering 70 to 90, just as points 10 and 30 map to 90 and
                    // 70.
                    rotate_rect.X = width - src_rect.Width - src_rect.X;
                    rotate_rect.Y = src_rect.Y;
                    rotate_rect.Width = src_rect.Width;
                    rotate_rect.Height = src_rect.Height;
                    break;
                case RotateFlipType.Rotate180FlipX:
                    rotate_rect.X = src_rect.X;
                    // The old bottom edge, mirrored, becomes the new top: Y 5, Height 10 in height
                    // 50 gives Y 35.
                    rotate_rect.Y = height - src_rect.Y - src_rect.Height;
                    rotate_rect.Width = src_rect.Width;
                    rotate_rect.Height = src_rect.Height;
                    break;
                case RotateFlipType.Rotate90FlipNone:
                    // The new left comes from the old bottom: (10,5,20,10) in a 100x50 frame gives
                    // X 50-15 = 35, Y 10, Width 10, Height 20, which agrees with the corners
                    // (10,5)→(45,10) and (30,15)→(35,30).
                    rotate_rect.X = height - src_rect.Y - src_rect.Height;
                    rotate_rect.Y = src_rect.X;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                case RotateFlipType.Rotate180FlipNone:
                    // Half turn: both far edges, mirrored, become the new left and top.
                    rotate_rect.X = width - src_rect.X - src_rect.Width;
                    rotate_rect.Y = height - src_rect.Y - src_rect.Height;
                    rotate_rect.Width = src_rect.Width;
                    rotate_rect.Height = src_rect.Height;
                    break;
                case RotateFlipType.Rotate270FlipNone:
                    // The new top comes from the old right edge: (10,5,20,10) in width 100 gives X
                    // 5, Y 100-30 = 70, Width 10, Height 20, agreeing with the corners
                    // (10,5)→(5,90) and (30,15)→(15,70).
                    rotate_rect.X = src_rect.Y;
                    rotate_rect.Y = width - src_rect.X - src_rect.Width;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                case RotateFlipType.Rotate90FlipX:
                    // Axis swap, matching the point case that ends as (y,x).
                    rotate_rect.X = src_rect.Y;
                    rotate_rect.Y = src_rect.X;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                case RotateFlipType.Rotate270FlipX:
                    // Matches the point mapping (height - y, width - x), taking the far edges so
                    // the result keeps a positive size.
                    rotate_rect.X = height - src_rect.Y - src_rect.Height;
                    rotate_rect.Y = width - src_rect.X - src_rect.Width;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                default:
                    // Unrecognised types return the rectangle unchanged.
                    rotate_rect = src_rect;
                    break;
            }
            return rotate_rect;
        }

        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="src_rect"></param>
        /// <param name="center_pt"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static Rectangle RotateRect(Rectangle src_rect, PointF center_pt, RotateFlipType rotate_type)
        {
            // Widens to float, maps about center_pt, and rounds with Rectangle.Round.
            return Rectangle.Round(RotateRect(new RectangleF(src_rect.X, src_rect.Y, src_rect.Width, src_rect.Height), center_pt, rotate_type));
        }
        /// <summary>
        /// 绕点进行旋转
        /// </summary>
        /// <param name="src_rect"></param>
        /// <param name="center_pt"></param>
        /// <param name="rotate_type"></param>
        /// <returns></returns>
        public static RectangleF RotateRect(RectangleF src_rect, PointF center_pt, RotateFlipType rotate_type)
        {
            // src_rect is a struct parameter, so the shift below changes only this copy. Setting X
            // or Y keeps Width and Height, so Right and Bottom move with it. Each case then takes
            // from the shifted Left, Top, Right and Bottom the edge that becomes the new top-left,
            // following the same sign rules as the point overload about ref_pt.
            RectangleF rotate_rect = RectangleF.Empty;
            //需要将旋转点移动到原点
            src_rect.X -= center_pt.X;
            src_rect.Y -= center_pt.Y;
            switch (rotate_type)
            {
                case RotateFlipType.RotateNoneFlipX:
                    // Flip X about center_pt: the new left is minus the old right, so a span from
                    // 2 to 5 becomes -5 to -2.
                    rotate_rect.X = -src_rect.Right;
                    rotate_rect.Y = src_rect.Y;
                    rotate_rect.Width = src_rect.Width;
                    rotate_rect.Height = src_rect.Height;
                    break;
                case RotateFlipType.Rotate180FlipX:
                    rotate_rect.X = src_rect.X;
                    // Flip Y: the new top is minus the old bottom.
                    rotate_rect.Y = -src_rect.Bottom;
                    rotate_rect.Width = src_rect.Width;
                    rotate_rect.Height = src_rect.Height;
                    break;
                case RotateFlipType.Rotate90FlipNone:
                    // Same turn as the point case (dx,dy) → (-dy,dx): new left is -Bottom and new
                    // top is Left. About the origin, (1,2,3,4) has Bottom 6 and becomes
                    // (-6,1,4,3).
                    rotate_rect.X = -src_rect.Bottom;
                    rotate_rect.Y = src_rect.Left;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                case RotateFlipType.Rotate180FlipNone:
                    // Half turn: both far edges negated become the new left and top.
                    rotate_rect.X = -src_rect.Right;
                    rotate_rect.Y = -src_rect.Bottom;
                    rotate_rect.Width = src_rect.Width;
                    rotate_rect.Height = src_rect.Height;
                    break;
                case RotateFlipType.Rotate270FlipNone:
                    // Same turn as the point case (dx,dy) → (dy,-dx): new left is Top and new top
                    // is -Right.
                    rotate_rect.X = src_rect.Top;
                    rotate_rect.Y = -src_rect.Right;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                case RotateFlipType.Rotate90FlipX:
                    // Axis swap: position and size exchange X and Y.
                    rotate_rect.X = src_rect.Y;
                    rotate_rect.Y = src_rect.X;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                case RotateFlipType.Rotate270FlipX:
                    // Anti-diagonal mirror, (dx,dy) → (-dy,-dx): new left is -Bottom and new top
                    // is -Right.
                    rotate_rect.X = -src_rect.Bottom;
                    rotate_rect.Y = -src_rect.Right;
                    rotate_rect.Width = src_rect.Height;
                    rotate_rect.Height = src_rect.Width;
                    break;
                default:
                    // Unrecognised types keep the shifted rectangle, which the lines below move
                    // back to where it began.
                    rotate_rect = src_rect;
                    break;
            }
            //移动到原来的参考点
            rotate_rect.X += center_pt.X;
            rotate_rect.Y += center_pt.Y;
            return rotate_rect;
        }

        /// <summary>
        /// 根据角度计算旋转类型
        /// </summary>
        /// <param name="deg">旋转角度</param>
        /// <returns>旋转类型</returns>
        public static RotateFlipType DegreesToRotateType(double deg)
        {
            // Only angles within 0.0001 of 90, 180 or 270 are recognised; anything else, such as
            // 0, -90, 450 or 89.9, gives RotateNoneFlipNone. The angle is not wrapped into [0,360)
            // first.
            RotateFlipType rotate = RotateFlipType.RotateNoneFlipNone;
            if (Math.Abs(deg - 90.0) <= 0.0001)
            {
                rotate = RotateFlipType.Rotate90FlipNone;
            }
            else if (Math.Abs(deg - 180.0) <= 0.0001)
            {
                rotate = RotateFlipType.Rotate180FlipNone;
            }
            else if (Math.Abs(deg - 270.0) <= 0.0001)
            {
                rotate = RotateFlipType.Rotate270FlipNone;
            }
            return rotate;
        }

        /// <summary>
        /// 弧度转角度
        /// </summary>
        /// <param name="radians">弧度值</param>
        /// <returns>角度值</returns>
        public static double RadiansToDegrees(double radians)
        {
            // Multiplies by the stored 180/Pi; Pi gives 180. There is no wrapping, so 7 radians
            // gives about 401.
            return radians * Dev180ByPi;
        }

        /// <summary>
        /// 角度转弧度
        /// </summary>
        /// <param name="angle">角度</param>
        /// <returns>弧度</returns>
        public static double DegreesToRadians(double angle)
        {
            // 90 gives Pi/2, about 1.5708; the angle-based RotatePoint overloads call this before
            // Math.Sin and Math.Cos.
            return angle * DevPiBy180;
        }

        

        /// <summary>
        /// 以中间的点pt2为旋转点，计算线段<pt1,pt2>旋转到线段<pt2,pt3>的角度大小
        /// 角度逆时针为负，顺时针为正
        /// 值范围[0,360)
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="pt3"></param>
        /// <returns></returns>
        public static double CalcAngle(PointF pt1, PointF pt2, PointF pt3)
        {
            // pt2 is passed as both the end of the first segment and the start of the second, so
            // the result is the turn from direction pt1→pt2 to direction pt2→pt3, not the interior
            // angle at pt2: three points in a straight line in order give 0.
            return LineToLineAngle(pt1, pt2, pt2, pt3);
        }
        /// <summary>
        /// 计算线段起始点到终点的朝向角度，正东为0度，正北为90度
        /// </summary>
        /// <param name="start_pt"></param>
        /// <param name="end_pt"></param>
        /// <returns></returns>
        public static double LineAngle(PointF start_pt, PointF end_pt)
        {
            // Math.Atan2 gives an angle from -Pi to Pi; after conversion to degrees a negative
            // value is raised by 360. A change of dy = -1 with dx = 0 gives -90 → 270, and equal
            // points give Atan2(0,0) = 0.
            double result = Math.Atan2(end_pt.Y - start_pt.Y, end_pt.X - start_pt.X) * Dev180ByPi;
            if (result < 0)
                return 360 + result;
            return result;
        }
        /// <summary>
        /// 以线段交叉点pt2为旋转点，计算线段<pt1,pt2>旋转到线段<pt2,pt3>的角度大小
        /// 角度逆时针为负，顺时针为正
        /// 值范围[0,360)
        /// </summary>
        /// <param name="line1_start_pt"></param>
        /// <param name="line1_end_pt"></param>
        /// <param name="line2_start_pt"></param>
        /// <param name="line2_end_pt"></param>
        /// <returns></returns>
        public static double LineToLineAngle(PointF line1_start_pt, PointF line1_end_pt, PointF line2_start_pt, PointF line2_end_pt)
        {
            // Each direction comes from Math.Atan2 in radians, and their difference lies strictly
            // between -2Pi and 2Pi; a negative difference is raised by 2Pi, so the degrees
            // returned lie in [0,360). First along +X and second along +Y gives 90; the reverse
            // gives -90 → 270. The segments need not share a point, since only their directions
            // count.
            double deg1 = Math.Atan2(line1_end_pt.Y - line1_start_pt.Y, line1_end_pt.X - line1_start_pt.X);
            double deg2 = Math.Atan2(line2_end_pt.Y - line2_start_pt.Y, line2_end_pt.X - line2_start_pt.X) - deg1;
            if (deg2 < 0)
                deg2 += DoublePi;
            return deg2 * Dev180ByPi;
        }

        /// <summary>
        /// 判断某点是否能投影到某线段上
        /// </summary>
        /// <param name="point"></param>
        /// <param name="line_start_pt"></param>
        /// <param name="line_end_pt"></param>
        /// <returns></returns>
        public static bool HasPointProjectOnLine(PointF point, PointF line_start_pt, PointF line_end_pt)
        {
            // With a zero-length segment both angles are the same direction measured from +X, so
            // the result is true only when that direction is exactly 90 or 270.
            double line_angle_1 = LineToLineAngle(line_start_pt, line_end_pt, line_start_pt, point);
            double line_angle_2 = LineToLineAngle(line_start_pt, line_end_pt, line_end_pt, point);
            
            // Both angles are measured from the segment direction and fall in [0,360). The point
            // projects onto the segment when the angle at the start is within 90 of the segment
            // direction (at most 90 or at least 270) and the angle at the end lies in [90,270].
            // For segment (0,0)->(10,0) and point (5,5), the two angles are 45 and 135, and for
            // (5,-5) they are 315 and 225; both give true.
            return line_angle_2 >= 90 && line_angle_2 <= 270 && (line_angle_1 <= 90 || line_angle_1 >= 270);
        }

        /// <summary>
        /// 计算直线AX+BY+C=0中的ABC
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static LineCoefficients CalcLineCoefficients(PointF point1, PointF point2)
        {
            float a = point1.Y - point2.Y;
            float b = point2.X - point1.X;
            float c = point1.X * point2.Y - point2.X * point1.Y;
            return new LineCoefficients(a, b, c);
        }
        /// <summary>
        /// 计算直线AX+BY+C=0中的ABC
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static LineCoefficients CalcLineCoefficients(Point point1, Point point2)
        {
            // A and B are int differences widened to float; each coordinate in C is cast to float
            // before the products, so C is formed in float.
            float a = point1.Y - point2.Y;
            float b = point2.X - point1.X;
            float c = (float)point1.X * (float)point2.Y - (float)point2.X * (float)point1.Y;
            return new LineCoefficients(a, b, c);
        }
        /// <summary>
        /// 把线段两端分别缩进指定距离
        /// </summary>
        /// <param name="line_start_pt">线段起点</param>
        /// <param name="line_end_pt">线段终点</param>
        /// <param name="new_start_pt">新起点</param>
        /// <param name="new_end_pt">新终点</param>
        /// <param name="shrink_start">起点移动距离</param>
        /// <param name="shrink_end">终点移动距离</param>
        /// <returns></returns>
        public static bool ShrinkLineSegment(PointF line_start_pt, PointF line_end_pt,
            out PointF new_start_pt, out PointF new_end_pt, float shrink_start, float shrink_end)
        {
            // The outputs start as copies of the inputs, so on the false path for equal endpoints
            // the caller receives the segment unchanged.
            new_start_pt = line_start_pt;
            new_end_pt = line_end_pt;
            //起始点相同无法求方向
            if (line_start_pt == line_end_pt)
                return false;
            // Each end moves along the segment's direction by its own distance, using distance
            // over length as the ratio: (0,0)-(10,0) with 2 and 3 gives (2,0) and (7,0). A
            // negative value moves that end outward, and amounts that add up to more than the
            // length make the ends pass each other; nothing clamps them.
            float dx = line_end_pt.X - line_start_pt.X;
            float dy = line_end_pt.Y - line_start_pt.Y;
            float dist = (float)Math.Sqrt(dx * dx + dy * dy);
            float start_ratio = shrink_start / dist;
            float end_ratio = shrink_end / dist;
            new_start_pt.X = line_start_pt.X + dx * start_ratio;
            new_start_pt.Y = line_start_pt.Y + dy * start_ratio;
            new_end_pt.X = line_end_pt.X - dx * end_ratio;
            new_end_pt.Y = line_end_pt.Y - dy * end_ratio;
            return true;
        }

        /// <summary>
        /// 计算pt1到pt2偏移
        /// </summary>
        /// <param name="pt1">第一点（起点）</param>
        /// <param name="pt2">第二点（终点）</param>
        /// <returns></returns>
        public static Point PointToPointOffset(Point pt1, Point pt2)
        {
            // Vector from pt1 to pt2: (1,2) to (4,6) gives (3,4), and PointAdd(pt1, result) gives
            // pt2 back.
            return new Point(pt2.X - pt1.X, pt2.Y - pt1.Y);
        }
        /// <summary>
        /// 计算pt1到pt2偏移
        /// </summary>
        /// <param name="pt1">第一点（起点）</param>
        /// <param name="pt2">第二点（终点）</param>
        /// <returns></returns>
        public static PointF PointToPointOffset(PointF pt1, PointF pt2)
        {
            // Float version of the same difference.
            return new PointF(pt2.X - pt1.X, pt2.Y - pt1.Y);
        }
        /// <summary>
        /// 将点pt1偏移加上点pt2偏移
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static Point PointAdd(Point pt1, Point pt2)
        {
            // Component sum, the inverse step to PointToPointOffset.
            return new Point(pt1.X + pt2.X, pt1.Y + pt2.Y);
        }
        /// <summary>
        /// 将点pt1偏移加上点pt2偏移
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static PointF PointAdd(PointF pt1, PointF pt2)
        {
            // Float component sum.
            return new PointF(pt1.X + pt2.X, pt1.Y + pt2.Y);
        }

        //计算两点之间的距离，点坐标为int
        public static double PointToPointDist(int point1_x, int point1_y, int point2_x, int point2_y)
        {
            // Wraps the coordinates in Points and uses the integer overload.
            return PointToPointDist(new Point(point1_x, point1_y), new Point(point2_x, point2_y));
        }
        //计算两点之间的距离，点坐标为float
        public static double PointToPointDist(float point1_x, float point1_y, float point2_x, float point2_y)
        {
            // Wraps the coordinates in PointFs and uses the float overload.
            return PointToPointDist(new PointF(point1_x, point1_y), new PointF(point2_x, point2_y));
        }
        /// <summary>
        /// 计算两点之间的距离
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static double PointToPointDist(Point point1, Point point2)
        {
            // The squares are formed in int before Math.Sqrt; (0,0) to (3,4) gives 5.
            int width = Math.Abs(point2.X - point1.X);
            int height = Math.Abs(point2.Y - point1.Y);
            return Math.Sqrt(width * width + height * height);
        }
        /// <summary>
        /// 计算两点之间的距离
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static double PointToPointDist(PointF point1, PointF point2)
        {
            // Math.Pow works in double, so the float differences are squared at double precision.
            return Math.Sqrt(Math.Pow(point2.X - point1.X, 2) + Math.Pow(point2.Y - point1.Y, 2));
        }

        /// <summary>
        /// 计算点到矩形的距离
        /// </summary>
        /// <param name="point"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static double PointToRectDist(Point point, Rectangle rect)
        {
            // Widens both arguments to float and uses the float version.
            PointF ptf = new PointF(point.X, point.Y);
            RectangleF rectf = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            return PointToRectDist(ptf, rectf);
        }
        /// <summary>
        /// 计算点到矩形的距离
        /// </summary>
        /// <param name="point"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static double PointToRectDist(PointF point, RectangleF rect)
        {
            // The rectangle's edges split the plane into nine areas: the four corner areas take
            // the distance to that corner, the four side bands take the straight gap to the
            // nearest edge, and points inside or on the border give 0. For rect (0,0,10,10), point
            // (13,14) is right and below, giving 5 to corner (10,10), and point (5,-3) is above,
            // giving 3.
            double dist = 0;

            if (point.Y < rect.Y)
            {
                if (point.X < rect.X)
                    dist = PointToPointDist(point, new PointF(rect.X, rect.Y));
                else if (point.X > rect.Right)
                    dist = PointToPointDist(point, new PointF(rect.Right, rect.Y));
                else
                    dist = rect.Y - point.Y;
            }
            else if (point.Y > rect.Bottom)
            {
                if (point.X < rect.X)
                    dist = PointToPointDist(point, new PointF(rect.X, rect.Bottom));
                else if (point.X > rect.Right)
                    dist = PointToPointDist(point, new PointF(rect.Right, rect.Bottom));
                else
                    dist = point.Y - rect.Bottom;
            }
            else
            {
                if (point.X < rect.X)
                    dist = rect.X - point.X;
                else if (point.X > rect.Right)
                    dist = point.X - rect.Right;
                else
                    dist = 0;
            }
            return dist;
        }
        /// <summary>
        /// 计算矩形之间的最小距离
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static double RectToRectDist(Rectangle rect1, Rectangle rect2)
        {
            // Overlapping rectangles give 0, also when they cross with no corner inside the other.
            // Otherwise the distance is the smallest among all eight corners of each rectangle
            // measured to the other.
            if (rect1.IntersectsWith(rect2))
                return 0;
            // Example: rect1 (0,0,2,2) and rect2 (5,6,2,2) do not intersect; rect1's corner (2,2)
            // lies left of and above rect2, so its distance to corner (5,6) is 5, the minimum.
            // IntersectsWith is false for rectangles that only share an edge, but a corner on that
            // edge then measures 0.
            double cand1 = PointToRectDist(new Point(rect1.X, rect1.Y), rect2);
            double cand2 = PointToRectDist(new Point(rect1.Right, rect1.Y), rect2);
            double cand3 = PointToRectDist(new Point(rect1.X, rect1.Bottom), rect2);
            double cand4 = PointToRectDist(new Point(rect1.Right, rect1.Bottom), rect2);
            double dist_12 = Math.Min(cand1, cand2);
            double dist_34 = Math.Min(cand3, cand4);
            double dist = Math.Min(dist_12, dist_34);

            double cand5 = PointToRectDist(new Point(rect2.X, rect2.Y), rect1);
            double cand6 = PointToRectDist(new Point(rect2.Right, rect2.Y), rect1);
            double cand7 = PointToRectDist(new Point(rect2.X, rect2.Bottom), rect1);
            double cand8 = PointToRectDist(new Point(rect2.Right, rect2.Bottom), rect1);
            double dist_56 = Math.Min(cand5, cand6);
            double dist_78 = Math.Min(cand7, cand8);
            double dist_r = Math.Min(dist_56, dist_78);
            return Math.Min(dist, dist_r);
        }

        /// <summary>
        /// 计算线段长度
        /// </summary>
        /// <param name="line_pts">线段顶点数组</param>
        /// <returns></returns>
        public static double ShapeLength(PointF[] line_pts)
        {
            // Null gives 0, and so do empty and one-point arrays because the loop needs two
            // points. Segments are summed in order and the shape is not closed: (0,0),(3,4),(3,10)
            // gives 5 + 6 = 11.
            if (line_pts == null)
            {
                return 0;
            }
            int vertex_num = line_pts.Length;
            double length = 0;
            for (int i = 1; i < vertex_num; i++)
                length += PointToPointDist(line_pts[i - 1], line_pts[i]);
            return length;
        }

        /// <summary>
        /// 计算点到直线的垂足
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_start_pt">直线上第一点</param>
        /// <param name="line_end_pt">直线上第二点</param>
        /// <returns></returns>
        public static PointF PointToLineProjection(Point pt, Point line_start_pt, Point line_end_pt)
        {
            // Builds the line coefficients from the two points and uses the coefficient form
            // below.
            LineCoefficients lc = CalcLineCoefficients(line_start_pt, line_end_pt);
            return PointToLineProjection(new PointF(pt.X, pt.Y), lc);
        }
        /// <summary>
        /// 计算点到直线的垂足
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_coef">直线系数</param>
        /// <returns></returns>
        public static PointF PointToLineProjection(Point pt, LineCoefficients line_coef)
        {
            // Widens the point and uses the float coefficient form.
            return PointToLineProjection(new PointF(pt.X, pt.Y), line_coef);
        }
        /// <summary>
        /// 计算点到直线的垂足
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_start_pt">直线上第一点</param>
        /// <param name="line_end_pt">直线上第二点</param>
        /// <returns></returns>
        public static PointF PointToLineProjection(PointF pt, PointF line_start_pt, PointF line_end_pt)
        {
            // Builds the coefficients and uses the coefficient form.
            LineCoefficients lc = CalcLineCoefficients(line_start_pt, line_end_pt);
            return PointToLineProjection(pt, lc);
        }
        /// <summary>
        /// 计算点到直线的垂足
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_coef">直线系数</param>
        /// <returns></returns>
        public static PointF PointToLineProjection(PointF pt, LineCoefficients line_coef)
        {
            // Closed-form foot of the perpendicular from pt to A*x + B*y + C = 0, each part
            // divided by A²+B². For the line through (0,0) and (10,0) (A 0, B 10, C 0) and pt
            // (3,4): x = 100*3/100 = 3 and y = 0, so the foot is (3,0). The line is unbounded, so
            // the foot may lie outside the two points. When A and B are both zero, PointF.Empty,
            // the origin, is returned.
            float div_value = line_coef.A * line_coef.A + line_coef.B * line_coef.B;
            if (div_value != 0)
            {
                float x = (line_coef.B * line_coef.B * pt.X - line_coef.A * line_coef.B * pt.Y - line_coef.A * line_coef.C) / div_value;
                float y = (-line_coef.A * line_coef.B * pt.X + line_coef.A * line_coef.A * pt.Y - line_coef.B * line_coef.C) / div_value;
                return new PointF(x, y);
            }
            return PointF.Empty;
        }

        /// <summary>
        /// Builds the coefficients from the integer endpoints and sends everything as floats to the
        /// coefficient overload, which does the range test.
        /// </summary>
        public static bool PointToLineSegmentProjection(Point pt, Point line_start_pt,
            Point line_end_pt, out PointF proj_pt)
        {
            return PointToLineSegmentProjection(new PointF(pt.X, pt.Y),
                CalcLineCoefficients(line_start_pt, line_end_pt),
                new PointF(line_start_pt.X, line_start_pt.Y),
                new PointF(line_end_pt.X, line_end_pt.Y), out proj_pt);
        }
        /// <summary>
        /// 计算点到线段的垂足，要求垂足在线段上
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_coef">直线系数</param>
        /// <param name="line_start_pt">线段上第一点</param>
        /// <param name="line_end_pt">线段上第二点</param>
        /// <param name="proj_pt">垂足点</param>
        /// <returns></returns>
        public static bool PointToLineSegmentProjection(Point pt, LineCoefficients line_coef, Point line_start_pt,
            Point line_end_pt, out PointF proj_pt)
        {
            // Widens all points and uses the float coefficient overload.
            return PointToLineSegmentProjection(new PointF(pt.X, pt.Y), line_coef, new PointF(line_start_pt.X, line_start_pt.Y),
                new PointF(line_end_pt.X, line_end_pt.Y), out proj_pt);
        }
        /// <summary>
        /// 计算点到线段的垂足，要求垂足在线段上
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_start_pt">线段上第一点</param>
        /// <param name="line_end_pt">线段上第二点</param>
        /// <param name="proj_pt">垂足点</param>
        /// <returns></returns>
        public static bool PointToLineSegmentProjection(PointF pt, PointF line_start_pt,
            PointF line_end_pt, out PointF proj_pt)
        {
            // Builds the coefficients from the endpoints, then does the range test.
            LineCoefficients lc = CalcLineCoefficients(line_start_pt, line_end_pt);
            return PointToLineSegmentProjection(pt, lc, line_start_pt, line_end_pt, out proj_pt);
        }

        /// <summary>
        /// 计算点到线段的垂足，要求垂足在线段上
        /// </summary>
        /// <param name="pt">点</param>
        /// <param name="line_coef">直线系数</param>
        /// <param name="line_start_pt">线段上第一点</param>
        /// <param name="line_end_pt">线段上第二点</param>
        /// <param name="proj_pt">垂足点</param>
        /// <returns></returns>
        public static bool PointToLineSegmentProjection(PointF pt, LineCoefficients line_coef,
            PointF line_start_pt, PointF line_end_pt, out PointF proj_pt)
        {
            // Same foot formula as PointToLineProjection; the foot must then fall inside the
            // segment's bounding box widened by 1 on each side. Segment (0,0)-(10,0) with pt
            // (10.5,3) gives foot (10.5,0), accepted because 10.5 - 1 ≤ 10, while pt (12,3) gives
            // (12,0), false and proj_pt left as PointF.Empty. The margin of 1 is absolute, not
            // scaled to the segment.
            proj_pt = PointF.Empty;
            float div_value = line_coef.A * line_coef.A + line_coef.B * line_coef.B;
            if (div_value != 0)
            {
                float x = (line_coef.B * line_coef.B * pt.X - line_coef.A * line_coef.B * pt.Y - line_coef.A * line_coef.C) / div_value;
                float y = (-line_coef.A * line_coef.B * pt.X + line_coef.A * line_coef.A * pt.Y - line_coef.B * line_coef.C) / div_value;
                bool x_in;
                if (line_start_pt.X <= line_end_pt.X)
                    x_in = (x + 1 >= line_start_pt.X && x - 1 <= line_end_pt.X);
                else
                    x_in = (x + 1 >= line_end_pt.X && x - 1 <= line_start_pt.X);
                bool y_in;
                if (line_start_pt.Y <= line_end_pt.Y)
                    y_in = (y + 1 >= line_start_pt.Y && y - 1 <= line_end_pt.Y);
                else
                    y_in = (y + 1 >= line_end_pt.Y && y - 1 <= line_start_pt.Y);
                if (x_in && y_in)
                {
                    proj_pt.X = x;
                    proj_pt.Y = y;
                }
                else
                    return false;
            }
            else
            {
                // With equal endpoints no direction exists, so the start point is taken as the
                // foot and true is returned.
                proj_pt = line_start_pt;
            }
            return true;
        }

        /// <summary>
        /// 计算点到线段的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="line_start_pt"></param>
        /// <param name="line_end_pt"></param>
        /// <returns></returns>
        public static double PointToLineSegmentDist(Point pt, Point line_start_pt, Point line_end_pt)
        {
            // Widens all three points and uses the float overload.
            return PointToLineSegmentDist(new PointF(pt.X, pt.Y),
                new PointF(line_start_pt.X, line_start_pt.Y), new PointF(line_end_pt.X, line_end_pt.Y));
        }
        /// <summary>
        /// 计算点到线段的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="line_coef"></param>
        /// <param name="line_start_pt"></param>
        /// <param name="line_end_pt"></param>
        /// <returns></returns>
        public static double PointToLineSegmentDist(Point pt, LineCoefficients line_coef, Point line_start_pt, Point line_end_pt)
        {
            // Widens the points and uses the float coefficient overload.
            return PointToLineSegmentDist(new PointF(pt.X, pt.Y), line_coef,
                new PointF(line_start_pt.X, line_start_pt.Y), new PointF(line_end_pt.X, line_end_pt.Y));
        }
        /// <summary>
        /// 计算点到线段的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="line_start_pt"></param>
        /// <param name="line_end_pt"></param>
        /// <returns></returns>
        public static double PointToLineSegmentDist(PointF pt, PointF line_start_pt, PointF line_end_pt)
        {
            // Builds the coefficients from the endpoints and uses the coefficient overload.
            LineCoefficients lc = CalcLineCoefficients(line_start_pt, line_end_pt);
            return PointToLineSegmentDist(pt, lc, line_start_pt, line_end_pt);
        }
        /// <summary>
        /// 计算点到线段的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="line_coef"></param>
        /// <param name="line_start_pt"></param>
        /// <param name="line_end_pt"></param>
        /// <returns></returns>
        public static double PointToLineSegmentDist(PointF pt, LineCoefficients line_coef, PointF line_start_pt, PointF line_end_pt)
        {
            // A zero-length segment is treated as a point before the coefficients are used.
            if (line_start_pt == line_end_pt)
            {
                return PointToPointDist(pt, line_start_pt);
            }
            float div_value = line_coef.A * line_coef.A + line_coef.B * line_coef.B;
            if (div_value != 0)
            {
                // Same foot formula as PointToLineProjection, but the box test has no margin: a
                // foot outside the segment's bounding box falls back to the nearer endpoint.
                // Segment (0,0)-(10,0) and pt (13,4) has foot (13,0) outside, so the result is 5
                // to (10,0); pt (5,4) gives 4. line_coef is not checked against the endpoints: the
                // foot comes from line_coef and the fallback from the endpoints.
                float x = (line_coef.B * line_coef.B * pt.X - line_coef.A * line_coef.B * pt.Y - line_coef.A * line_coef.C) / div_value;
                float y = (-line_coef.A * line_coef.B * pt.X + line_coef.A * line_coef.A * pt.Y - line_coef.B * line_coef.C) / div_value;
                bool x_in;
                if (line_start_pt.X <= line_end_pt.X)
                    x_in = (x >= line_start_pt.X && x <= line_end_pt.X);
                else
                    x_in = (x >= line_end_pt.X && x <= line_start_pt.X);
                bool y_in;
                if (line_start_pt.Y <= line_end_pt.Y)
                    y_in = (y >= line_start_pt.Y && y <= line_end_pt.Y);
                else
                    y_in = (y >= line_end_pt.Y && y <= line_start_pt.Y);
                if (x_in && y_in)
                    return PointToPointDist(new PointF(x, y), pt);
                else
                {
                    double dist_start = PointToPointDist(pt, line_start_pt);
                    double dist_end = PointToPointDist(pt, line_end_pt);
                    return Math.Min(dist_start, dist_end);
                }
            }
            else
                return PointToPointDist(pt, line_start_pt);
        }

        /// <summary>
        /// 计算点到直线的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="line_start_pt"></param>
        /// <param name="line_end_pt"></param>
        /// <returns></returns>
        public static double PointToLineDist(Point pt, Point line_start_pt, Point line_end_pt)
        {
            return PointToLineDist(new PointF(pt.X, pt.Y),
                new PointF(line_start_pt.X, line_start_pt.Y), new PointF(line_end_pt.X, line_end_pt.Y));
        }
        /// <summary>
        /// 计算点到直线的距离（有斜率时可通过点斜式求方程直接计算）
        /// </summary>
        /// <param name="line_start_pt">直线上第一点</param>
        /// <param name="line_end_pt">直线上第二点</param>
        /// <param name="pt">点</param>
        public static double PointToLineDist(PointF pt, PointF line_start_pt, PointF line_end_pt)
        {
            //点到直线的距离公式
            double denominator = PointToPointDist(line_start_pt, line_end_pt);
            // The cross product of pt - start with the segment vector, divided by the segment
            // length, gives the distance to the unbounded line, not the segment: (0,0)-(10,0) and
            // pt (20,3) gives 3. Equal endpoints fall back to the plain distance from pt to that
            // point.
            if (denominator == 0)
            {
                return PointToPointDist(pt, line_start_pt);
            }
            return Math.Abs((pt.X - line_start_pt.X) * (line_end_pt.Y - line_start_pt.Y) -
                (pt.Y - line_start_pt.Y) * (line_end_pt.X - line_start_pt.X)) / denominator;
        }

        /// <summary>
        /// 计算点到射线的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="start_pt"></param>
        /// <param name="tan_vec"></param>
        /// <returns></returns>
        public static double PointToVectorLineDist(PointF pt, PointF start_pt, PointF tan_vec)
        {
            // A second point 10 steps of tan_vec from start_pt fixes the line, and the distance is
            // to that unbounded line, so points behind start_pt are measured to its extension too.
            // Any nonzero tan_vec along the same direction gives the same result; a zero tan_vec
            // makes both points equal, and the result is the distance to start_pt.
            PointF line_start_pt = start_pt;
            PointF line_end_pt = Geometric.ExtendVector(start_pt, tan_vec, 10);
            return PointToLineDist(pt, line_start_pt, line_end_pt);
        }
        /// <summary>
        /// 计算点到多边形的距离
        /// </summary>
        /// <param name="pt"></param>
        /// <returns>无穷大为没找到线要素</returns>
        public static double PointToPolygonDist(PointF pt, Point[] polygon)
        {
            // double.MaxValue is returned for null input, so callers can tell that nothing was
            // measured.
            double min_dist = double.MaxValue;
            if (polygon == null)
                return min_dist;


            // The result is the distance to the boundary only: a point inside the polygon still
            // gets its distance to the nearest edge, not 0; PolygonContainPoint answers the inside
            // question.
            int pt_num = polygon.Length;
            // A single vertex is measured as a point; with two or more, each consecutive pair is
            // an edge.
            if (pt_num == 1)
            {
                return PointToPointDist(pt, new PointF(polygon[0].X, polygon[0].Y));
            }
            //计算线要素的最小距离
            for (int i = 1; i < pt_num; i++)
            {
                // Each edge is measured as a segment, so a point beyond an edge's end gets its
                // distance to the nearer end.
                double dist = PointToLineSegmentDist(pt, new PointF(polygon[i - 1].X, polygon[i - 1].Y), new PointF(polygon[i].X, polygon[i].Y));
                if (min_dist > dist)
                    min_dist = dist;
            }
            //如果polygon不封闭，还需计算最后一条线
            if (polygon[0] != polygon[pt_num - 1])
            {
                // For an open ring such as (0,0),(10,0),(10,10) the closing edge back to (0,0) is
                // added, so it is measured as a triangle; a ring whose last point repeats the
                // first already has that edge.
                double dist = PointToLineSegmentDist(pt, new PointF(polygon[pt_num - 1].X, polygon[pt_num - 1].Y),
                    new PointF(polygon[0].X, polygon[0].Y));
                if (min_dist > dist)
                    min_dist = dist;
            }
            return min_dist;
        }
        /// <summary>
        /// 计算点到点数组的最小距离
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double PointToPointArrayDist(PointF pt, Point[] ary_pts)
        {
            // Linear scan for the nearest vertex; a null or empty array leaves double.MaxValue.
            double min_dist = double.MaxValue;
            if (ary_pts == null)
                return min_dist;
            int num = ary_pts.Length;
            for (int i = 0; i < num; i++)
            {
                double dist = PointToPointDist(pt, new PointF(ary_pts[i].X, ary_pts[i].Y));
                if (min_dist > dist)
                    min_dist = dist;
            }
            return min_dist;
        }
        /// <summary>
        /// 计算点到点数组的最小距离
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double PointToPointArrayDist(PointF pt, PointF[] ary_pts)
        {
            // Float version of the nearest-vertex scan, with the same double.MaxValue result for
            // null or empty input.
            double min_dist = double.MaxValue;
            if (ary_pts == null)
                return min_dist;
            int num = ary_pts.Length;
            for (int i = 0; i < num; i++)
            {
                double dist = PointToPointDist(pt, ary_pts[i]);
                if (min_dist > dist)
                    min_dist = dist;
            }
            return min_dist;
        }

        /// <summary>
        /// 计算多边形面积和重心
        /// </summary>
        /// <param name="area">面积</param>
        public static void CalcPolygonAreaAndCentroid(PointF[] points, out double area, out PointF centroid)
        {
            // Shoelace sums: each edge adds the cross term x_i*y_{i+1} - x_{i+1}*y_i to twice the
            // signed area and weights its endpoint sums by that term for the centroid numerators.
            // Dividing by 6 times the signed area gives the centroid; area is the absolute value.
            // Square (0,0),(2,0),(2,2),(0,2) gives cross sum 8, area 4, numerators 24 and 24,
            // centroid (1,1). Reversing the vertex order flips the signed area, which cancels in
            // the centroid.
            area = 0;
            centroid = new PointF(0, 0);
            int pt_num = points.Length;
            if (pt_num == 0)
                return;
            double area_1 = 0, area_2 = 0;
            double cenx_1 = 0, cenx_2 = 0;
            double ceny_1 = 0, ceny_2 = 0;
            //三角形面积=两个点与轴心围成的图形的和
            for (int i = 0; i < points.Length - 1; i++)
            {
                double temp = (points[i].X * points[i + 1].Y) - (points[i + 1].X * points[i].Y);

                cenx_1 += (points[i].X + points[i + 1].X) * temp;
                ceny_1 += (points[i].Y + points[i + 1].Y) * temp;
                area_1 += temp;
            }
            //如果polygon不封闭，还需计算最后一条线
            if (points[0] != points[pt_num - 1])
            {
                // A repeated closing point already gives the last edge, whose own final term
                // (x,y)→(x,y) is zero, so this edge is added only when the ring is open.
                double temp = (points[pt_num - 1].X * points[0].Y) - (points[0].X * points[pt_num - 1].Y);
                cenx_2 += (points[pt_num - 1].X + points[0].X) * temp;
                ceny_2 += (points[pt_num - 1].Y + points[0].Y) * temp;
                area_2 += temp;
            }
            double cenx = cenx_1 + cenx_2;
            double ceny = ceny_1 + ceny_2;
            double signed_area = (area_1 + area_2) * 0.5;
            area = Math.Abs(signed_area);
            // A zero area, as for collinear points or fewer than three distinct points, divides by
            // zero in double, so the centroid becomes NaN or infinity while area is 0.
            centroid.X = (float)(cenx / (signed_area * 6.0));
            centroid.Y = (float)(ceny / (signed_area * 6.0));
        }
        /// <summary>
        /// 计算面积
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static double CalcPolygonArea(PointF[] points)
        {
            // Same shoelace sum as CalcPolygonAreaAndCentroid without the centroid terms; an empty
            // array gives 0, and the result does not depend on vertex order.
            double area = 0;
            int pt_num = points.Length;
            if (pt_num == 0)
                return 0;
            //三角形面积=两个点与轴心围成的图形的和
            for (int i = 0; i < points.Length - 1; i++)
            {
                area += (points[i].X * points[i + 1].Y) - (points[i + 1].X * points[i].Y);
            }
            //如果polygon不封闭，还需计算最后一条线
            if (points[0] != points[pt_num - 1])
            {
                area += (points[pt_num - 1].X * points[0].Y) - (points[0].X * points[pt_num - 1].Y);
            }
            area = Math.Abs(area * 0.5);
            return area;
        }
        //按start_index到end_index延线找端点（RDP算法，按点到直线距离）
        public static int SearchVertex1(PointF[] shape_pts, int start_index, int end_index, double dist_thd)
        {
            // RDP split search using the distance to the unbounded line through the start and end
            // points. It returns the index farthest from that line when its distance exceeds
            // dist_thd, otherwise -1; adjacent indices leave the loop empty and give -1.
            if (start_index == end_index)
                return -1;
            int new_vertex_index = -1;
            double max_dist = double.MinValue;
            if (start_index < end_index)
            {
                for (int i = start_index + 1; i < end_index; i++)
                {
                    double dist = PointToLineDist(shape_pts[i], shape_pts[start_index], shape_pts[end_index]);
                    if (dist > max_dist)
                    {
                        new_vertex_index = i;
                        max_dist = dist;
                    }
                }
            }
            else
            {
                // When start_index > end_index the range wraps as on a ring: indices after start
                // to the array end, then 0 up to end_index - 1. With 10 points, start 7 and end 2,
                // indices 8, 9, 0 and 1 are checked.
                for (int i = start_index + 1; i < shape_pts.Length; i++)
                {
                    double dist = PointToLineDist(shape_pts[i], shape_pts[start_index], shape_pts[end_index]);
                    if (dist > max_dist)
                    {
                        new_vertex_index = i;
                        max_dist = dist;
                    }
                }
                for (int i = 0; i < end_index; i++)
                {
                    double dist = PointToLineDist(shape_pts[i], shape_pts[start_index], shape_pts[end_index]);
                    if (dist > max_dist)
                    {
                        new_vertex_index = i;
                        max_dist = dist;
                    }
                }
            }
            // The test is strict, so a point exactly at dist_thd is not split off.
            if (max_dist > dist_thd)
            {
                return new_vertex_index;
            }
            else
                return -1;
        }
        /// <summary>
        /// 按start_pt到end_pt延线找端点，获取新的节点对（RDP算法）
        /// </summary>
        /// <param name="shape_pts"></param>
        /// <param name="start_index"></param>
        /// <param name="end_index"></param>
        /// <returns></returns>
        public static int SearchVertex(PointF[] shape_pts, int start_index, int end_index, double dist_thd)
        {
            // Same contract as SearchVertex1, but the line distance is |A x + B y + C| /
            // sqrt(A²+B²) from the coefficients, and points near the line but beyond an end are
            // measured to the endpoints instead. If the start and end points coincide (norm below
            // 0.0001), each point's distance to start is used, which lets a closed loop from a
            // point back to itself be split.
            if (start_index == end_index)
                return -1;
            int new_vertex_index = -1;
            double max_dist = double.MinValue;
            LineCoefficients lc = CalcLineCoefficients(shape_pts[start_index], shape_pts[end_index]);
            double div_value = Math.Sqrt(lc.A * lc.A + lc.B * lc.B);
            if (start_index < end_index)
            {
                for (int i = start_index + 1; i < end_index; i++)
                {
                    double dist;
                    if (div_value < 0.0001)
                        dist = PointToPointDist(shape_pts[i], shape_pts[start_index]);
                    else
                    {
                        // For the line through (0,0) and (10,0), A 0 and B 10 give norm 10, so a
                        // point (4,3) gets 30/10 = 3.
                        dist = Math.Abs(lc.A * shape_pts[i].X + lc.B * shape_pts[i].Y + lc.C) / div_value;
                        if (dist <= dist_thd)
                        {
                            //计算垂足
                            PointF vec_1 = new PointF(shape_pts[i].X - shape_pts[start_index].X, shape_pts[i].Y - shape_pts[start_index].Y);
                            PointF vec_2 = new PointF(shape_pts[end_index].X - shape_pts[i].X, shape_pts[end_index].Y - shape_pts[i].Y);
                            // vec_1 runs start→point and vec_2 point→end; a negative dot product
                            // means the point lies beyond one end rather than between them. Start
                            // (0,0), end (10,0), point (12,0.1): the dot is -24.01, so the
                            // distance becomes min(12.0, 2.0) ≈ 2 instead of 0.1, which can exceed
                            // dist_thd and keep an overshooting point.
                            if (vec_1.X * vec_2.X + vec_1.Y * vec_2.Y < 0)
                                dist = Math.Min(VectorLength(vec_1), VectorLength(vec_2));
                        }
                    }
                    // Ties keep the earlier index, as with the dist > max_dist tests in the
                    // wrapping loops.
                    if (max_dist < dist)
                    {
                        new_vertex_index = i;
                        max_dist = dist;
                    }
                }
            }
            else
            {
                // Wrapping scan from just after start to the array end; the part from 0 up to
                // end_index follows.
                for (int i = start_index + 1; i < shape_pts.Length; i++)
                {
                    double dist;
                    if (div_value < 0.0001)
                        dist = PointToPointDist(shape_pts[i], shape_pts[start_index]);
                    else
                    {
                        dist = Math.Abs(lc.A * shape_pts[i].X + lc.B * shape_pts[i].Y + lc.C) / div_value;
                        if (dist <= dist_thd)
                        {
                            PointF vec_1 = new PointF(shape_pts[i].X - shape_pts[start_index].X, shape_pts[i].Y - shape_pts[start_index].Y);
                            PointF vec_2 = new PointF(shape_pts[end_index].X - shape_pts[i].X, shape_pts[end_index].Y - shape_pts[i].Y);
                            if (vec_1.X * vec_2.X + vec_1.Y * vec_2.Y < 0)
                                dist = Math.Min(VectorLength(vec_1), VectorLength(vec_2));
                        }
                    }
                    if (dist > max_dist)
                    {
                        new_vertex_index = i;
                        max_dist = dist;
                    }
                }
                for (int i = 0; i < end_index; i++)
                {
                    double dist;
                    if (div_value < 0.0001)
                        dist = PointToPointDist(shape_pts[i], shape_pts[start_index]);
                    else
                    {
                        dist = Math.Abs(lc.A * shape_pts[i].X + lc.B * shape_pts[i].Y + lc.C) / div_value;
                        if (dist <= dist_thd)
                        {
                            PointF vec_1 = new PointF(shape_pts[i].X - shape_pts[start_index].X, shape_pts[i].Y - shape_pts[start_index].Y);
                            PointF vec_2 = new PointF(shape_pts[end_index].X - shape_pts[i].X, shape_pts[end_index].Y - shape_pts[i].Y);
                            if (vec_1.X * vec_2.X + vec_1.Y * vec_2.Y < 0)
                                dist = Math.Min(VectorLength(vec_1), VectorLength(vec_2));
                        }
                    }
                    if (dist > max_dist)
                    {
                        new_vertex_index = i;
                        max_dist = dist;
                    }
                }
            }
            if (max_dist > dist_thd)
            {
                return new_vertex_index;
            }
            else
                return -1;
        }


        //(RDP算法)
        public static PointF[] ShapeSimplify(PointF[] shape_pts, double param_dist)
        {
            // Arrays of zero or one point come back as a copy; in every path the result is a new
            // array, so the input is never changed.
            if (shape_pts.Length <= 1)
            {
                return (PointF[])shape_pts.Clone();
            }
            // split_indices holds the kept indices in ascending order, starting with both ends.
            // Each pass asks SearchVertex for the farthest point of each gap, inserts the first
            // one found and restarts from the first gap; the loop ends after a pass with no
            // insertion, when no gap has a point beyond param_dist by SearchVertex's measure.
            // Every gap has start < end, so inserted indices fall between their neighbours and the
            // order holds.
            List<int> split_indices = new List<int>();
            //RDP
            split_indices.Add(0);
            split_indices.Add(shape_pts.Length - 1);
            bool is_inserted = true;
            while (is_inserted)
            {
                is_inserted = false;
                int count = split_indices.Count;
                for (int i = 1; i < count; i++)
                {
                    //寻找最远点
                    int index = SearchVertex(shape_pts, split_indices[i - 1], split_indices[i], param_dist);
                    //进行插入
                    if (index >= 0)
                    {
                        split_indices.Insert(i, index);
                        is_inserted = true;
                        break;
                    }
                }
            }
            // Second pass: an interior kept point is dropped when it lies within param_dist of the
            // unbounded line through its kept neighbours, and stepping i back makes the next test
            // use the new neighbour. With param_dist 1, (0,0),(12,0.1),(10,0) keeps (12,0.1) in
            // the first pass (endpoint distance 2) but drops it here (line distance 0.1).
            if (split_indices.Count > 2)
            {
                //测试剔除串
                for (int i = 1; i < split_indices.Count - 1; i++)
                {
                    if (Geometric.PointToLineDist(shape_pts[split_indices[i]], shape_pts[split_indices[i - 1]], shape_pts[split_indices[i + 1]])
                        < param_dist)
                    {
                        split_indices.RemoveAt(i);
                        i -= 1;
                    }
                }
            }
            // Copies the kept points in order; the first and last input points are always among
            // them, since the removal pass only tests interior indices.
            int vertex_num = split_indices.Count;
            PointF[] new_shape_pts = new PointF[vertex_num];
            for (int i = 0; i < vertex_num; i++)
            {
                new_shape_pts[i] = shape_pts[split_indices[i]];
            }
            split_indices.Clear();
            return new_shape_pts;
        }
        /// <summary>
        /// 线要素抽稀，分块
        /// </summary>
        /// <param name="shape_pts">点坐标数组（使用笔地图坐标系）</param>
        /// <param name="param_dist">抽稀参数（地图误差，方圆多少pix）</param>
        /// <returns></returns>
        public static PointF[] ShapeSimplify2(PointF[] shape_pts, double param_dist)
        {
            // Zero or one point comes back as a copy.
            if (shape_pts.Length <= 1)
            {
                return (PointF[])shape_pts.Clone();
            }
            //分块抽稀
            int block_size = 200;//块大小
            // Indices are simplified in blocks of 200: block k spans k*200 to k*200+199 and the
            // last block ends at Length - 1. 450 points give ceil(2.25) = 3 blocks, [0,199],
            // [200,399] and [400,449]. The step between blocks, such as 199 to 200, is never
            // tested by SearchVertex, so both block edges enter the list, and each SearchVertex
            // scan covers one block.
            int block_count = (int)Math.Ceiling((double)shape_pts.Length / block_size);
            if (block_count <= 0)
            {
                return (PointF[])shape_pts.Clone();
            }
            List<int> all_split_indices = new List<int>();
            for (int block_id = 0; block_id < block_count; block_id++)
            {
                List<int> split_indices = new List<int>();
                //RDP
                split_indices.Add(block_id * block_size);
                // If the last block has one point, as with 401 points, both of its ends are 400,
                // SearchVertex returns -1 at once, and index 400 enters the list twice; with a
                // positive param_dist the removal pass then finds the first copy at distance 0
                // from the line through its neighbours and removes it.
                if (block_id == block_count - 1)//最后一块
                    split_indices.Add(shape_pts.Length - 1);
                else
                    split_indices.Add((block_id + 1) * block_size - 1);
                bool is_inserted = true;
                while (is_inserted)
                {
                    is_inserted = false;
                    int count = split_indices.Count;
                    for (int i = 1; i < count; i++)
                    {
                        //寻找最远点
                        int index = SearchVertex(shape_pts, split_indices[i - 1], split_indices[i], param_dist);
                        //进行插入
                        if (index >= 0)
                        {
                            split_indices.Insert(i, index);
                            is_inserted = true;
                            break;
                        }
                    }
                }
                // The indices of each block are appended in order, so all_split_indices stays
                // ascending across blocks. The removal pass below may then drop a block edge as
                // well.
                all_split_indices.AddRange(split_indices);
            }
            // Same neighbour-removal rule as ShapeSimplify, applied across the joined list; the
            // first and last indices of the whole line are never tested.
            if (all_split_indices.Count > 2)
            {
                //测试剔除串
                for (int i = 1; i < all_split_indices.Count - 1; i++)
                {
                    if (Geometric.PointToLineDist(shape_pts[all_split_indices[i]], shape_pts[all_split_indices[i - 1]], shape_pts[all_split_indices[i + 1]])
                        < param_dist)
                    {
                        all_split_indices.RemoveAt(i);
                        i -= 1;
                    }
                }
            }
            // Copies the kept points of all blocks in index order.
            int vertex_num = all_split_indices.Count;
            PointF[] new_shape_pts = new PointF[vertex_num];
            for (int i = 0; i < vertex_num; i++)
            {
                new_shape_pts[i] = shape_pts[all_split_indices[i]];
            }
            all_split_indices.Clear();
            return new_shape_pts;
        }
        //多边形抽稀
        public static PointF[] PolygonSimplify(PointF[] polygon, double param_dist)
        {
            // Runs the same gap-splitting loop as ShapeSimplify over the whole vertex list, then
            // treats the result as a ring. For two or more input points the output ends with a
            // copy of its first point; fewer come back as a plain copy.
            if (polygon.Length <= 1)
            {
                return (PointF[])polygon.Clone();
            }
            List<int> split_indices = new List<int>();
            //RDP
            split_indices.Add(0);
            split_indices.Add(polygon.Length - 1);
            bool is_inserted = true;
            while (is_inserted)
            {
                is_inserted = false;
                int count = split_indices.Count;
                for (int i = 1; i < count; i++)
                {
                    //寻找最远点
                    int index = SearchVertex(polygon, split_indices[i - 1], split_indices[i], param_dist);
                    //进行插入
                    if (index >= 0)
                    {
                        split_indices.Insert(i, index);
                        is_inserted = true;
                        break;
                    }
                }
            }
            // When the input is closed (first equals last) and at least four indices were kept,
            // both ends, which hold the same point, are dropped, and SearchVertex is run once over
            // the wrapping gap from the last kept index round to the first kept index. A point
            // found there goes to the front, so the list stays in ring order though no longer
            // ascending.
            if (polygon[0] == polygon[polygon.Length - 1] && split_indices.Count >= 4)
            {
                split_indices.RemoveAt(split_indices.Count - 1);
                split_indices.RemoveAt(0);
                int index = SearchVertex(polygon, split_indices[split_indices.Count - 1], split_indices[0], param_dist);
                if (index >= 0)
                    split_indices.Insert(0, index);
            }
            else
            {
                // For a closed input with fewer than four kept indices, this drops the duplicate
                // end index.
                split_indices.RemoveAt(split_indices.Count - 1);
            }

            // Example: closed square (0,0),(10,0),(10,10),(0,10),(0,0) with param_dist 1 keeps
            // indices 0 to 4, then drops both ends to give [1,2,3]; the wrapped search from 3 to 1
            // finds index 4 at about 7.07 from the line, giving [4,1,2,3], and the output is those
            // four points plus (0,0) again.
            int vertex_num = split_indices.Count;
            PointF[] new_shape_pts = new PointF[vertex_num + 1];
            for (int i = 0; i < vertex_num; i++)
            {
                new_shape_pts[i] = polygon[split_indices[i]];
            }
            new_shape_pts[vertex_num] = new_shape_pts[0];
            split_indices.Clear();
            return new_shape_pts;
        }

        /// <summary>
        /// 计算外接点数组的矩形
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Rectangle BoundingBox(Point[] points)
        {
            // The seeds start at the opposite extremes so the first point sets all four bounds.
            // Right and bottom get +1 so the last column and row of pixels are inside: (2,3) and
            // (5,7) give X 2, Y 3, Width 4, Height 5.
            int right = int.MinValue;
            int bottom = int.MinValue;
            int left = int.MaxValue;
            int top = int.MaxValue;
            foreach (Point pt in points)
            {
                if (pt.X > right) right = pt.X;
                if (pt.X < left) left = pt.X;
                if (pt.Y > bottom) bottom = pt.Y;
                if (pt.Y < top) top = pt.Y;
            }
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }
        /// <summary>
        /// 计算外接点数组的矩形
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Rectangle BoundingBox(PointF[] points)
        {
            // float.MinValue is the most negative float, so these seeds work like the int ones.
            // Bounds are widened outward to whole numbers with Floor and Ceiling and no +1:
            // (2.5,3.2) and (5,7.9) give left 2, top 3, right 5, bottom 8.
            float right = float.MinValue;
            float bottom = float.MinValue;
            float left = float.MaxValue;
            float top = float.MaxValue;
            foreach (PointF pt in points)
            {
                if (pt.X > right) right = pt.X;
                if (pt.X < left) left = pt.X;
                if (pt.Y > bottom) bottom = pt.Y;
                if (pt.Y < top) top = pt.Y;
            }
            return Rectangle.FromLTRB((int)Math.Floor(left), (int)Math.Floor(top), (int)Math.Ceiling(right), (int)Math.Ceiling(bottom));
        }
        /// <summary>
        /// 计算外接点数组的矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static RectangleF BoundingBox(RectangleF rect, PointF point)
        {
            // Both edges are compared, so a rectangle with negative size still gives the right
            // extremes. Like the other float overloads, no 1 is added to Right and Bottom.
            float right = Math.Max(rect.Left, point.X);
            // Example: rect (0,0,10,10) and point (15,-5) give left 0, top -5, right 15, bottom
            // 10.
            right = Math.Max(rect.Right, right);
            float bottom = Math.Max(rect.Top, point.Y);
            bottom = Math.Max(rect.Bottom, bottom);
            float left = Math.Min(rect.Left, point.X);
            left = Math.Min(rect.Right, left);
            float top = Math.Min(rect.Top, point.Y);
            top = Math.Min(rect.Bottom, top);
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// 判断某点是否在多边形内
        /// </summary>
        /// <param name="points"></param>
        /// <param name="tar_pt"></param>
        /// <returns></returns>
        public static bool PolygonContainPoint(PointF[] points, Point tar_pt)
        {
            //问题：边界上的点判断不太准确
            if (points.Length <= 2)
                return false;
            // Region.IsVisible runs a fill-mode hit test, so points on the boundary may be
            // reported either way. The path and region are disposed before returning.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(points);
                using (Region region = new Region(path))
                    return region.IsVisible(tar_pt);
            }
        }
        /// <summary>
        /// Same GraphicsPath and Region hit test as the overload above, with a float target point;
        /// fewer than three vertices give false without building a path.
        /// </summary>
        public static bool PolygonContainPoint(PointF[] points, PointF tar_pt)
        {
            //问题：边界上的点判断不太准确
            if (points.Length <= 2)
                return false;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(points);
                using (Region region = new Region(path))
                    return region.IsVisible(tar_pt);
            }
        }
        /// <summary>
        /// Integer-vertex form of the same fill-based hit test.
        /// </summary>
        public static bool PolygonContainPoint(Point[] points, Point tar_pt)
        {
            //问题：边界上的点判断不太准确
            if (points.Length <= 2)
                return false;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(points);
                using (Region region = new Region(path))
                    return region.IsVisible(tar_pt);
            }
        }
        /// <summary>
        /// Exact-equality scan that returns at the first match; an empty array gives false.
        /// </summary>
        public static bool PointArrayContainPoint(Point[] points, Point tar_pt)
        {
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i] == tar_pt)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 获取封闭图形的重心坐标
        /// </summary>
        /// <param name="points">封闭图形点坐标数组</param>
        /// <returns></returns>
        public static PointF GetClosedPolygonCentroid(Point[] points)
        {
            // Shoelace centroid for integer vertices. area collects the raw cross sum, twice the
            // signed area, so area * 3 below equals the 6 * signed area of the usual formula.
            // Square (0,0),(4,0),(4,4),(0,4) gives cross sum 32 and numerators 192 and 192, so the
            // centroid is (2,2). An empty array gives (0,0).
            int pt_num = points.Length;
            if (pt_num == 0)
                return new PointF(0, 0);
            double area = 0;
            PointF centroid = new PointF(0, 0);
            double cenx_all = 0;
            double ceny_all = 0;
            //三角形面积=两个点与轴心围成的图形的和
            for (int i = 0; i < points.Length - 1; i++)
            {
                double temp = (points[i].X * points[i + 1].Y) - (points[i + 1].X * points[i].Y);

                cenx_all += (points[i].X + points[i + 1].X) * temp;
                ceny_all += (points[i].Y + points[i + 1].Y) * temp;
                area += temp;
            }
            //如果polygon不封闭，还需计算最后一条线
            if (points[0] != points[pt_num - 1])
            {
                double temp = (points[pt_num - 1].X * points[0].Y) - (points[0].X * points[pt_num - 1].Y);
                cenx_all += (points[pt_num - 1].X + points[0].X) * temp;
                ceny_all += (points[pt_num - 1].Y + points[0].Y) * temp;
                area += temp;
            }
            // A zero cross sum, from collinear or repeated points, divides by zero in double, so
            // the centroid becomes NaN or infinity.
            centroid.X = (float)(cenx_all / (area * 3));
            centroid.Y = (float)(ceny_all / (area * 3));
            return centroid;
        }
        /// <summary>
        /// 获取封闭图形的中心坐标
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Point GetClosedPolygonCenter(Point[] points)
        {
            // Plain vertex average, not an area centroid. It sums in int and uses integer
            // division, which truncates toward zero, so (0,0),(1,0),(1,1) gives (0,0). A ring
            // whose last point repeats the first counts that point twice, and an empty array
            // throws DivideByZeroException.
            int x1 = 0;
            int y1 = 0;
            for (int i = 0; i < points.Length; i++)
            {
                x1 += points[i].X;
                y1 += points[i].Y;
            }
            return new Point(x1 / points.Length, y1 / points.Length);
        }

        /// <summary>
        /// Takes the corners in either order and orders them with Min and Max; +1 puts both corners
        /// inside, so (5,5) and (2,8) give X 2, Y 5, Width 4, Height 4, and the same point twice
        /// gives a 1x1 rectangle.
        /// </summary>
        public static Rectangle RectFromLTRB(Point lt, Point rb)
        {
            Point new_lt = new Point(Math.Min(lt.X, rb.X), Math.Min(lt.Y, rb.Y));
            Point new_rb = new Point(Math.Max(lt.X, rb.X), Math.Max(lt.Y, rb.Y));
            return Rectangle.FromLTRB(new_lt.X, new_lt.Y, new_rb.X + 1, new_rb.Y + 1);
        }
        /// <summary>
        /// Float form without the +1: corners (5,5) and (2,8) give Width 3 and Height 3, and equal
        /// corners give a zero size.
        /// </summary>
        public static RectangleF RectFromLTRB(PointF lt, PointF rb)
        {
            PointF new_lt = new PointF(Math.Min(lt.X, rb.X), Math.Min(lt.Y, rb.Y));
            PointF new_rb = new PointF(Math.Max(lt.X, rb.X), Math.Max(lt.Y, rb.Y));
            return RectangleF.FromLTRB(new_lt.X, new_lt.Y, new_rb.X, new_rb.Y);
        }

        /// <summary>
        /// Returns up to four rectangles that together cover src_rect minus its overlap with
        /// cutRect: A, the full-width band above the overlap; B and C, left and right of it and
        /// only as tall as it; and D, the full-width band below. Pieces without area are dropped.
        /// An identical cut, or src_rect lying inside cutRect, gives an empty collection.
        /// </summary>
        public static Collection<Rectangle> SplitRectangle(Rectangle src_rect, Rectangle cutRect)
        {
            Collection<Rectangle> cutResultList = new Collection<Rectangle>();
            Rectangle inRect = Rectangle.Intersect(src_rect, cutRect);
            if (src_rect == cutRect)
                return cutResultList;
            // Rectangle.Intersect gives Rectangle.Empty for disjoint rectangles and a zero-width
            // or zero-height strip when they only touch, so both leave src_rect whole.
            if (inRect.Width == 0 || inRect.Height == 0)
                cutResultList.Add(src_rect);
            else
            {
                // Example: src (0,0,10,10) and cut (3,4,2,2) overlap in (3,4,2,2), giving A
                // (0,0,10,4), B (0,4,3,2), C (5,4,5,2) and D (0,6,10,4); their areas 40+6+10+40 =
                // 96 are the 100 minus the 4 cut out.
                Rectangle A = new Rectangle(src_rect.X, src_rect.Y,
                    src_rect.Width, inRect.Y - src_rect.Y);

                Rectangle B = new Rectangle(src_rect.X, inRect.Y,
                    inRect.X - src_rect.X, inRect.Height);

                // C's width is what remains after the overlap and B, and D's height what remains
                // after the overlap and A, so C reaches src_rect's right edge and D its bottom
                // edge.
                Rectangle C = new Rectangle(inRect.X + inRect.Width, inRect.Y,
                    src_rect.Width - inRect.Width - B.Width, inRect.Height);

                Rectangle D = new Rectangle(src_rect.X, inRect.Y + inRect.Height,
                    src_rect.Width, src_rect.Height - inRect.Height - A.Height);

                if (A.Width > 0 && A.Height > 0)
                    cutResultList.Add(A);
                if (B.Width > 0 && B.Height > 0)
                    cutResultList.Add(B);
                if (C.Width > 0 && C.Height > 0)
                    cutResultList.Add(C);
                if (D.Width > 0 && D.Height > 0)
                    cutResultList.Add(D);
            }
            return cutResultList;
        }
        /// <summary>
        /// Turns two rectangles into non-overlapping ones that cover the same area. Disjoint or
        /// merely touching ones come back as they are, since IntersectsWith is false for shared
        /// edges; if one contains the other, equal ones included, only the larger comes back.
        /// </summary>
        public static Collection<Rectangle> MergeRectangle(Rectangle rect1, Rectangle rect2)
        {
            if (!rect1.IntersectsWith(rect2))
                return new Collection<Rectangle>() { rect1, rect2 };
            if (rect1.Contains(rect2))
                return new Collection<Rectangle>() { rect1 };
            if (rect2.Contains(rect1))
                return new Collection<Rectangle>() { rect2 };
            // Otherwise each is cut by the other, and the cut with fewer pieces is kept together
            // with the other rectangle whole; on a tie the second cut is used. (0,0,10,10) and
            // (5,0,10,10) each cut to one piece, so the tie returns (10,0,5,10) and (0,0,10,10).
            Collection<Rectangle> collection1 = SplitRectangle(rect1, rect2);
            Collection<Rectangle> collection2 = SplitRectangle(rect2, rect1);
            if (collection1.Count < collection2.Count)//取层次树更小的方案
            {
                collection1.Add(rect2);
                collection2.Clear();
                return collection1;
            }
            else
            {
                collection2.Add(rect1);
                return collection2;
            }
        }
        //只有如下情况可以Merge,1)在横向上相同位置且大小没有交集；2）在纵向上相同位置且大小没有交集
        public static void MergeRegion(Collection<Rectangle> regions)
        {
            // Merges pairs in place, trying the rectangle at i against every later entry.
            // Intersect gives a zero-height strip only when two rectangles touch along a
            // horizontal edge, so the first test joins vertically stacked rectangles with the same
            // left and right: (0,0,10,5) and (0,5,10,3) become (0,0,10,8). The second joins
            // side-by-side ones with the same top and bottom. Overlapping or separated pairs stay,
            // and equal rectangles are skipped.
            for (int i = 0; i < regions.Count; i++)
            {
                for (int j = i; j < regions.Count; j++)
                {
                    Rectangle rect1 = regions[i];
                    Rectangle rect2 = regions[j];
                    if (rect1.Equals(rect2))
                        continue;
                    Rectangle inter_rect = Rectangle.Intersect(rect1, rect2);
                    if (inter_rect.Width != 0 && inter_rect.Height == 0 && rect1.Left == rect2.Left && rect1.Right == rect2.Right)
                    {
                        // The union replaces rect1 at i (Insert, then RemoveAt(i + 1)), leaving
                        // later positions where they were, so RemoveAt(j) removes rect2. Stepping
                        // i back and breaking makes the outer loop revisit position i, so the
                        // union is tried against the remaining later entries and can absorb a
                        // third strip.
                        Rectangle union_rect = Rectangle.Union(rect1, rect2);
                        regions.Insert(i, union_rect);
                        regions.RemoveAt(i + 1);
                        regions.RemoveAt(j);
                        if (i > j)
                            i--;
                        if (i > regions.Count - 1)
                            i = regions.Count - 1;
                        i--;
                        break;
                    }
                    else if (inter_rect.Width == 0 && inter_rect.Height != 0 && rect1.Top == rect2.Top && rect1.Bottom == rect2.Bottom)
                    {
                        // Same replacement and revisit as the vertical case, for side-by-side
                        // rectangles.
                        Rectangle union_rect = Rectangle.Union(rect1, rect2);
                        regions.Insert(i, union_rect);
                        regions.RemoveAt(i + 1);
                        regions.RemoveAt(j);
                        if (i > j)
                            i--;
                        if (i > regions.Count - 1)
                            i = regions.Count - 1;
                        i--;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Clears room for new_rect in a list of rectangles: entries inside it are removed, and
        /// entries that overlap it are replaced by their pieces outside it from SplitRectangle.
        /// new_rect itself is not added, and an entry equal to it is left in place. If any entry
        /// was split, MergeRegion then joins pieces that line up.
        /// </summary>
        public static void ReSplitRegion(Collection<Rectangle> regions, Rectangle new_rect)
        {
            bool is_merger = false;
            for (int i = 0; i < regions.Count; i++)
            {
                Rectangle old_rect = regions[i];
                if (new_rect.Equals(old_rect))
                    continue;
                if (new_rect.Contains(old_rect))
                {
                    // Stepping back makes the loop examine the entry that slid into position i.
                    regions.RemoveAt(i);
                    i--;//需要回退
                    continue;
                }
                if (old_rect.IntersectsWith(new_rect))
                {
                    is_merger = true;
                    // Each piece is inserted at i, ahead of the ones before it, so the pieces end
                    // up in reverse order ahead of old_rect, which then sits at i + Count and is
                    // removed. Moving i forward by Count - 1 makes the next pass start after the
                    // last piece, so the pieces are not tested against new_rect again.
                    Collection<Rectangle> split_rects = SplitRectangle(old_rect, new_rect);
                    for (int n = 0; n < split_rects.Count; n++)
                    {
                        regions.Insert(i, split_rects[n]);
                    }
                    regions.RemoveAt(i + split_rects.Count);
                    i += (split_rects.Count - 1);//跳过已插入的矩形
                }
            }
            if (is_merger)
                MergeRegion(regions);
        }
        /// <summary>
        /// 插入直线
        /// </summary>
        /// <param name="start_pt">起点</param>
        /// <param name="end_pt">终点</param>
        /// <returns></returns>
        public static PointF[] InterpolatePoints(PointF start_pt, PointF end_pt)
        {
            // Uses a step of 1 unit.
            return InterpolatePoints(start_pt, end_pt, 1);
        }
        /// <summary>
        /// 插入直线
        /// </summary>
        /// <param name="start_pt">起点</param>
        /// <param name="end_pt">终点</param>
        /// <param name="step_length">点间距</param>
        /// <returns>插入点序列</returns>
        public static PointF[] InterpolatePoints(PointF start_pt, PointF end_pt, float step_length)
        {
            // A step of 0 or less becomes 1. Equal ends give one point; otherwise n is the
            // distance over the step rounded to the nearest integer, and n of 0 or 1 gives just
            // the two ends. Else n + 1 points are spaced evenly by distance / n, so the actual
            // spacing can differ from step_length: (0,0) to (10,0) with step 3 gives 3.33 + 0.5 →
            // n 3 and x 0, 3.33, 6.67, 10.
            if (step_length <= 0)
                step_length = 1;
            PointF[] pts = null;
            if (start_pt == end_pt)
            {
                pts = new PointF[1];
                pts[0] = start_pt;
                return pts;
            }
            int n = (int)((Geometric.PointToPointDist(start_pt, end_pt) / step_length) + 0.5);
            if (n <= 1)
            {
                pts = new PointF[2];
                pts[0] = start_pt;
                pts[1] = end_pt;
                return pts;
            }
            else
            {
                pts = new PointF[n + 1];
                //起点和终点
                pts[0] = start_pt;
                pts[n] = end_pt;
                //插入n个点
                float dx = (end_pt.X - start_pt.X) / n;
                float dy = (end_pt.Y - start_pt.Y) / n;
                for (int i = 1; i < n; i++)
                {
                    pts[i].X = pts[i - 1].X + dx;
                    pts[i].Y = pts[i - 1].Y + dy;
                }
                return pts;
            }
        }

        /// <summary>
        /// Cross product of end - start and check - start: its sign tells which side of the
        /// directed line check_pt is on, zero means collinear, and its size is twice the triangle's
        /// area. Start (0,0), end (1,0), check (0,1) gives 1.
        /// </summary>
        static double Orientation(PointF line_start_pt, PointF line_end_pt, PointF check_pt)
        {
            return (line_end_pt.X - line_start_pt.X) * (check_pt.Y - line_start_pt.Y) -
                (line_end_pt.Y - line_start_pt.Y) * (check_pt.X - line_start_pt.X);
        }

        //三角形，四边形内插
        static bool LineInterpolation(Point[] pt_ary, double[] value_ary, int pt_num, Point tar_pt, out double tar_value)
        {
            // pt_num picks the case; the three-point case also needs both arrays of length exactly
            // 3, and any other input returns false with tar_value 0. With three points it fits
            // value = a*x + b*y + c through each (x, y, value) by Cramer's rule and evaluates it
            // at tar_pt; deno is twice the triangle's signed area, zero for collinear points.
            // (0,0),(1,0),(0,1) with values 1,2,3 give deno 1, a 1, b 2, c 1, so tar_pt (2,3) gets
            // 9.
            tar_value = 0;
            if (pt_ary.Length == 3 && value_ary.Length == 3 && pt_num == 3)
            {
                double deno = pt_ary[1].X * pt_ary[2].Y - pt_ary[2].X * pt_ary[1].Y - pt_ary[0].X
                    * pt_ary[2].Y + pt_ary[2].X * pt_ary[0].Y + pt_ary[0].X * pt_ary[1].Y - pt_ary[1].X * pt_ary[0].Y;
                if (deno == 0)
                    return false;
                double value_1 = value_ary[1] * pt_ary[2].Y - value_ary[2] * pt_ary[1].Y - value_ary[0]
                    * pt_ary[2].Y + value_ary[2] * pt_ary[0].Y + value_ary[0] * pt_ary[1].Y - value_ary[1] * pt_ary[0].Y;
                double value_2 = pt_ary[1].X * value_ary[2] - pt_ary[2].X * value_ary[1] - pt_ary[0].X
                    * value_ary[2] + pt_ary[2].X * value_ary[0] + pt_ary[0].X * value_ary[1] - pt_ary[1].X * value_ary[0];
                double value_3 = value_ary[0] * (pt_ary[1].X * pt_ary[2].Y - pt_ary[2].X * pt_ary[1].Y) - value_ary[1]
                    * (pt_ary[0].X * pt_ary[2].Y - pt_ary[2].X * pt_ary[0].Y) + value_ary[2] * (pt_ary[0].X * pt_ary[1].Y - pt_ary[1].X * pt_ary[0].Y);
                tar_value = value_1 * tar_pt.X / deno + value_2 * tar_pt.Y / deno + value_3 / deno;
                return true;
            }
            else if (pt_ary.Length >= 2 && value_ary.Length >= 2 && pt_num == 2)
            {
                // Two points fit value = a*x + b*y with no constant term, so the fit is 0 at the
                // origin; deno is zero when both points lie on one line through the origin. (1,0)
                // with 2 and (0,1) with 5 give a 2 and b 5.
                double deno = pt_ary[0].X * pt_ary[1].Y - pt_ary[1].X * pt_ary[0].Y;
                if (deno == 0)
                    return false;
                double value_1 = value_ary[0] * pt_ary[1].Y - value_ary[1] * pt_ary[0].Y;
                double value_2 = pt_ary[0].X * value_ary[1] - pt_ary[1].X * value_ary[0];
                tar_value = value_1 * tar_pt.X / deno + value_2 * tar_pt.Y / deno;
                return true;
            }
            else
                return false;
        }

        //过2点
        private static double CalDelta(double x1, double y1, double x2, double y2)
        {
            // 2x2 determinant of rows (x1,y1) and (x2,y2); (1,2),(3,4) gives 4 - 6 = -2.
            return x1 * y2 - x2 * y1;
        }
        //过3点
        static double CalDelta(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3)
        {
            // 3x3 determinant of the rows (x,y,z) of each point, expanded along the first column;
            // the identity matrix gives 1.
            return x1 * (y2 * z3 - y3 * z2) - x2 * (y1 * z3 - y3 * z1) + x3 * (y1 * z2 - y2 * z1);
        }
        //过4点
        static double CalDelta(double w1, double x1, double y1, double z1, double w2, double x2, double y2, double z2,
            double w3, double x3, double y3, double z3, double w4, double x4, double y4, double z4)
        {
            // 4x4 determinant by cofactor expansion along the first row (w1,x1,y1,z1); each minor
            // is the 3x3 CalDelta of rows 2 to 4 without that column, and the signs alternate +,
            // -, +, -.
            return w1 * CalDelta(x2, y2, z2, x3, y3, z3, x4, y4, z4) - x1 * CalDelta(w2, y2, z2, w3, y3, z3, w4, y4, z4) +
                y1 * CalDelta(w2, x2, z2, w3, x3, z3, w4, x4, z4) - z1 * CalDelta(w2, x2, y2, w3, x3, y3, w4, x4, y4);
        }

        //过2点
        static bool CalCoefficient2D(double x1, double y1, double f1, double x2, double y2, double f2,
            out double a, out double b)
        {
            // Solves a*x_i + b*y_i = f_i for both rows by Cramer's rule: each numerator puts the f
            // column where that unknown's column was. A zero determinant returns false with a and
            // b left 0. (1,0, f 3) and (0,1, f 5) give a 3 and b 5.
            a = 0;
            b = 0;
            double deno = CalDelta(x1, y1, x2, y2);
            if (deno == 0)
                return false;
            double molA = CalDelta(f1, y1, f2, y2);
            double molB = CalDelta(x1, f1, x2, f2);
            a = molA / deno;
            b = molB / deno;
            return true;
        }
        //过3点
        static bool CalCoefficient3D(double x1, double y1, double z1, double f1, double x2, double y2, double z2, double f2,
            double x3, double y3, double z3, double f3, out double a, out double b, out double c)
        {
            // Same rule for a*x + b*y + c*z = f over three rows; molA, molB and molC put the f
            // column where the x, y and z columns were.
            a = 0;
            b = 0;
            c = 0;
            double deno = CalDelta(x1, y1, z1, x2, y2, z2, x3, y3, z3);
            if (deno == 0)
                return false;
            double molA = CalDelta(f1, y1, z1, f2, y2, z2, f3, y3, z3);
            double molB = CalDelta(x1, f1, z1, x2, f2, z2, x3, f3, z3);
            double molC = CalDelta(x1, y1, f1, x2, y2, f2, x3, y3, f3);
            a = molA / deno;
            b = molB / deno;
            c = molC / deno;
            return true;
        }
        //过4点
        static bool CalCoefficient4D(double w1, double x1, double y1, double z1, double f1, double w2, double x2, double y2, double z2, double f2,
            double w3, double x3, double y3, double z3, double f3, double w4, double x4, double y4, double z4, double f4, out double a, out double b, out double c, out double d)
        {
            // Four-unknown version, a*w + b*x + c*y + d*z = f, with each numerator putting the f
            // column where that unknown's column was.
            a = 0;
            b = 0;
            c = 0;
            d = 0;
            double deno = CalDelta(w1, x1, y1, z1, w2, x2, y2, z2, w3, x3, y3, z3, w4, x4, y4, z4);
            if (deno == 0)
                return false;
            double molA = CalDelta(f1, x1, y1, z1, f2, x2, y2, z2, f3, x3, y3, z3, f4, x4, y4, z4);
            double molB = CalDelta(w1, f1, y1, z1, w2, f2, y2, z2, w3, f3, y3, z3, w4, f4, y4, z4);
            double molC = CalDelta(w1, x1, f1, z1, w2, x2, f2, z2, w3, x3, f3, z3, w4, x4, f4, z4);
            double molD = CalDelta(w1, x1, y1, f1, w2, x2, y2, f2, w3, x3, y3, f3, w4, x4, y4, f4);
            a = molA / deno;
            b = molB / deno;
            c = molC / deno;
            d = molD / deno;
            return true;
        }

        /// <summary>
        /// 按照切线方向，延长dist距离，计算该位置点
        /// </summary>
        /// <param name="start_pt"></param>
        /// <param name="tan_vec"></param>
        /// <param name="dist"></param>
        /// <returns></returns>
        public static PointF QueryPointF(PointF start_pt, PointF tan_vec, float dist)
        {
            // Moves dist times tan_vec from start_pt, the same as ExtendVector; the point is dist
            // units away only when tan_vec has length 1, as TangentVector returns.
            PointF pt = PointF.Empty;
            pt.X = start_pt.X + tan_vec.X * dist;
            pt.Y = start_pt.Y + tan_vec.Y * dist;
            return pt;
        }
        /// <summary>
        /// 按照切线方向，延长dist距离，均匀生成split_num份的点
        /// </summary>
        /// <param name="start_pt"></param>
        /// <param name="tan_vec"></param>
        /// <param name="dist"></param>
        /// <returns></returns>
        public static PointF[] QueryPointFs(PointF start_pt, PointF tan_vec, float dist, int split_num)
        {
            // split_num equal parts give split_num + 1 points from start_pt to start_pt + tan_vec
            // * dist, both ends included: start (0,0), tan (1,0), dist 10 and split_num 4 give x
            // 0, 2.5, 5, 7.5 and 10.
            PointF[] pts = new PointF[split_num + 1];
            float segment = dist / split_num;
            for (int i = 0; i < pts.Length; i++)
            {
                pts[i].X = start_pt.X + tan_vec.X * segment * i;
                pts[i].Y = start_pt.Y + tan_vec.Y * segment * i;
            }
            return pts;
        }
        public static PointF[] QueryPointFs(PointF start_pt, PointF tan_vec, float dist)
        {
            // Steps of one tan_vec, with dist truncated toward zero by the int cast: dist 3.7
            // gives 4 points at 0 to 3 times tan_vec, so the end at 3.7 is not reached.
            PointF[] pts = new PointF[(int)dist + 1];
            for (int i = 0; i < pts.Length; i++)
            {
                pts[i].X = start_pt.X + tan_vec.X * i;
                pts[i].Y = start_pt.Y + tan_vec.Y * i;
            }
            return pts;
        }

        /// <summary>
        /// 计算多边形的凸点数量
        /// </summary>
        /// <param name="polygon">多边形点坐标数组</param>
        /// <param name="angle_thd">角度阈值，超过此阈值认为是凸点</param>
        /// <returns></returns>
        public static int PolygonConcaveNumber(PointF[] polygon, double angle_thd)
        {
            // Walks vertices 0 to Length - 2 as a ring whose last entry repeats the first: vertex
            // 0 takes Length - 2 as its previous point, and every other vertex takes i - 1 and i +
            // 1. A vertex counts when the turn from its incoming to its outgoing edge, from
            // LineToLineAngle in [0,360), exceeds angle_thd. The closed square
            // (0,0),(10,0),(10,10),(0,10),(0,0) turns 90 at every vertex, so angle_thd 45 gives 4
            // and 180 gives 0.
            int cut = 0;
            int index_p_1 = 1;
            int index_n_1 = polygon.Length - 1;
            int front = index_p_1 - 1;
            int end = index_n_1 - index_p_1 + 1;
            for (int i = 0; i < index_n_1; i++)
            {
                PointF pt0 = (i <= front) ? polygon[i - index_p_1 + index_n_1] : polygon[i - index_p_1];
                PointF pt1 = polygon[i];
                PointF pt2 = (i >= end) ? polygon[i + index_p_1 - index_n_1] : polygon[i + index_p_1];
                double angle = Geometric.LineToLineAngle(pt0, pt1, pt1, pt2);
                if (angle > angle_thd)
                    cut++;
            }
            return cut;
        }

        /// <summary>
        /// 计算过两点的切线向量
        /// </summary>
        /// <param name="start_pt"></param>
        /// <param name="end_pt"></param>
        /// <returns></returns>
        public static PointF TangentVector(PointF start_pt, PointF end_pt)
        {
            // Divides the difference by its length to get a unit direction: (0,0) to (3,4) gives
            // (0.6,0.8). Equal points divide 0 by 0, so both components become NaN.
            PointF vec = new PointF(end_pt.X - start_pt.X, end_pt.Y - start_pt.Y);
            double len = Geometric.VectorLength(vec);
            return new PointF((float)(vec.X / len), (float)(vec.Y / len));
        }
        /// <summary>
        /// 计算单位法向量，方向为向右旋转90度
        /// </summary>
        /// <param name="start_pt"></param>
        /// <param name="end_pt"></param>
        /// <returns></returns>
        public static PointF NormalVector(PointF start_pt, PointF end_pt)
        {
            // Unit-length normal from VectorTurnRight, which maps (x,y) to (-y,x): (0,0)→(10,0)
            // gives (0,1), which in System.Drawing's y-down coordinates points down the screen, a
            // clockwise quarter turn as seen. Equal points give (0,0).
            return VectorTurnRight(new PointF(end_pt.X - start_pt.X, end_pt.Y - start_pt.Y), 1);
        }
        public static PointF NormalVector(PointF vector1)
        {
            // Same unit normal for a direction already given as a vector.
            return VectorTurnRight(vector1, 1);
        }
        /// <summary>
        /// 计算向量叉积
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double VectorCross(PointF v1, PointF v2)
        {
            // The z part of the 3D cross product, the parallelogram's signed area: (1,0)×(0,1) is
            // 1, swapping the vectors flips the sign, and 0 means parallel or a zero vector.
            return (v1.X * v2.Y - v1.Y * v2.X);
        }
        /// <summary>
        /// 计算向量点积
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double VectorDot(PointF v1, PointF v2)
        {
            // Zero for perpendicular vectors and negative when they point apart: (1,0)·(-1,0) is
            // -1.
            return v1.X * v2.X + v1.Y * v2.Y;
        }
        /// <summary>
        /// 保证方向为顺时针
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static double VectorToVectorAngle(PointF vector1, PointF vector2)
        {
            // A zero vector gives Atan2(0,0) = 0, so it acts as the +X direction.
            double angle1 = Math.Atan2(vector1.Y, vector1.X);
            double angle2 = Math.Atan2(vector2.Y, vector2.X);
            if (angle1 < 0)
                angle1 = DoublePi + angle1;
            if (angle2 < 0)
                angle2 = DoublePi + angle2;
            // Both angles are first mapped to [0, 2*Pi), and a negative difference is wrapped as
            // in LineToLineAngle. The result lies in [0,360), so 350 to 10 gives 20.
            double angle = angle2 - angle1;
            if (angle < 0)
                angle += DoublePi;
            return angle * Geometric.Dev180ByPi;
        }
        /// <summary>
        /// 对向量进行归一化
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static PointF VectorNormalize(PointF vector, double length)
        {
            // Divides by the given length without measuring the vector, so a length already known
            // saves a square root; a length of 0 gives infinite or NaN parts, and passing 2 for
            // (6,8) gives (3,4), not a unit vector.
            return new PointF((float)(vector.X / length), (float)(vector.Y / length));
        }
        public static PointF VectorNormalize(PointF vector)
        {
            // Unit vector by its own length: (3,4) gives (0.6,0.8).
            return VectorNormalize(vector, VectorLength(vector));
        }
        /// <summary>
        /// 沿指定向量右偏90度，获得切法向
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static PointF VectorTurnRight(PointF vector, float length)
        {
            // A zero vector or zero length returns (0,0). Otherwise (x,y) turns to (-y,x) and is
            // scaled by sqrt(length² / |v|²) = length / |v|: (3,4) with length 10 gives (-8,6).
            // The length is squared, so a negative length acts like its absolute value.
            if (length == 0 || vector == new PointF(0, 0))
                return new PointF(0, 0);
            float div = vector.X * vector.X + vector.Y * vector.Y;
            if (length == 0 || div == 0)
                return new PointF(0, 0);
            PointF new_vector = new PointF(-vector.Y, vector.X);
            float scale = (float)Math.Sqrt((double)(length * length) / div);
            new_vector.X *= scale;
            new_vector.Y *= scale;
            return new_vector;
        }
        /// <summary>
        /// 沿指定向量右偏90度，并以point为起点
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static PointF VectorTurnRight(PointF vector, PointF point, float length)
        {
            // Same turn and scale as VectorTurnRight(vector, length), then moved to start at
            // point: (3,4), point (1,1) and length 10 give (-7,7). The zero cases return (0,0),
            // not point.
            if (length == 0 || vector == new PointF(0, 0))
                return new PointF(0, 0);
            float div = vector.X * vector.X + vector.Y * vector.Y;
            if (length == 0 || div == 0)
                return new PointF(0, 0);
            PointF new_vector = new PointF(-vector.Y, vector.X);
            float scale = (float)Math.Sqrt((double)(length * length) / div);
            new_vector.X *= scale;
            new_vector.Y *= scale;
            new_vector.X += point.X;
            new_vector.Y += point.Y;
            return new_vector;
        }
        public static PointF VectorTurnLeft(PointF vector, float length)
        {
            // Opposite turn, (x,y) → (y,-x): (3,4) with length 10 gives (8,-6), the negation of
            // VectorTurnRight for the same arguments.
            if (length == 0 || vector == new PointF(0, 0))
                return new PointF(0, 0);
            float div = vector.X * vector.X + vector.Y * vector.Y;
            if (length == 0 || div == 0)
                return new PointF(0, 0);
            PointF new_vector = new PointF(vector.Y, -vector.X);
            float scale = (float)Math.Sqrt((double)(length * length) / div);
            new_vector.X *= scale;
            new_vector.Y *= scale;
            return new_vector;
        }
        public static PointF VectorTurnLeft(PointF vector, PointF point, float length)
        {
            // VectorTurnLeft moved to start at point; a zero vector or zero length returns (0,0),
            // not point.
            if (length == 0 || vector == new PointF(0, 0))
                return new PointF(0, 0);
            float div = vector.X * vector.X + vector.Y * vector.Y;
            if (length == 0 || div == 0)
                return new PointF(0, 0);
            PointF new_vector = new PointF(vector.Y, -vector.X);
            float scale = (float)Math.Sqrt((double)(length * length) / div);
            new_vector.X *= scale;
            new_vector.Y *= scale;
            new_vector.X += point.X;
            new_vector.Y += point.Y;
            return new_vector;
        }
        /// <summary>
        /// 计算向量的长度
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static double VectorLength(Point vec)
        {
            // Squares are formed in int before Math.Sqrt; (3,4) gives 5.
            return Math.Sqrt(vec.X * vec.X + vec.Y * vec.Y);
        }
        /// <summary>
        /// 计算向量1到向量2的距离
        /// </summary>
        /// <param name="vec1"></param>
        /// <param name="vec2"></param>
        /// <returns></returns>
        public static PointF VectorDistance(PointF vec1, PointF vec2)
        {
            // Gives the difference vec2 - vec1 as a vector, not a scalar distance; it equals
            // PointToPointOffset for floats.
            return new PointF(vec2.X - vec1.X, vec2.Y - vec1.Y);
        }
        /// <summary>
        /// 计算向量的长度
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static double VectorLength(PointF vec)
        {
            // The squares are formed in float and the sum is widened to double for Math.Sqrt;
            // (3,4) gives 5.
            return Math.Sqrt(vec.X * vec.X + vec.Y * vec.Y);
        }

        /// <summary>
        /// 点延长
        /// </summary>
        /// <param name="pt0"></param>
        /// <param name="tan_vec"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static PointF ExtendVector(PointF pt0, PointF tan_vec, float length)
        {
            // The point reached from pt0 after length steps of tan_vec; with a unit tan_vec it
            // lies length units away. PointToVectorLineDist uses it with length 10 to get a second
            // point on its line.
            return new PointF(pt0.X + tan_vec.X * length, pt0.Y + tan_vec.Y * length);
        }
    }
}
