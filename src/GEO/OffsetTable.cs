/*
 * Collects location/offset samples and fits, separately for the X and Y offset, a linear function
 * offset = -(a*x + b*y + c) of location, which it then evaluates or scores against. AddOffset and
 * Reset change the samples and clear LegalFunc, so one of the UpdateCoefficient methods must run
 * afterwards to fit coefficients and set it again. Both fitting methods call CalCoefficient3D, a
 * Cramer's-rule 3x3 solve: the PL variant passes the first three samples directly, while the LR
 * variant passes least-squares normal equations built from every sample. CalFunctionValue_XY only
 * uses the coefficients while LegalFunc is true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace evteRo.GEO {
	/// <summary>
	/// One sample pair; the Point constructor converts integer coordinates to float.
	/// </summary>
	public class OffsetItem {
		/// <summary>
		/// 位置
		/// </summary>
		public PointF Location;
		/// <summary>
		/// 偏移量
		/// </summary>
		public PointF Offset;
		public OffsetItem(PointF location, PointF offset) {
			Location = location;
			Offset = offset;
		}
		public OffsetItem(Point location, Point offset) {
			Location = new PointF(location.X, location.Y);
			Offset = new PointF(offset.X, offset.Y);
		}
	}

	public class OffsetTable {
		/// <summary>
		/// 偏移列表
		/// </summary>
		private List<OffsetItem> m_offset_list;

		public List<OffsetItem> OffsetList => m_offset_list;
		public int TableLength => m_offset_list.Count;
		/// <summary>
		/// X,Y方向偏移函数系数
		/// </summary>
		private double m_cof_x_a, m_cof_x_b, m_cof_x_c, m_cof_y_a, m_cof_y_b, m_cof_y_c;
		/// <summary>
		/// True only after a fit whose solves all succeeded; Reset and AddOffset clear it, while
		/// the coefficient fields keep their last values.
		/// </summary>
		private bool m_legal_func;
		/// <summary>
		/// 当前函数系数是否合法
		/// </summary>
		public bool LegalFunc => m_legal_func;

		public OffsetTable() {
			m_offset_list = new List<OffsetItem>();
			m_legal_func = false;
		}
		public void Reset() {
			m_offset_list.Clear();
			m_legal_func = false;
		}
		public void AddOffset(PointF location, PointF offset) {
			m_offset_list.Add(new OffsetItem(location, offset));
			m_legal_func = false;
		}
		/// <summary>
		/// 通过偏移列表中的任三个点(不共线)对线性偏移函数(XY方向单独作为因变量)系数进行更新
		/// </summary>
		public void UpdateCoefficientPL_XY() {
			//三个点拟合平面
			if (m_offset_list.Count < 3) {
				m_legal_func = false;
				return;
			}

			//X方向的偏移函数
			double x1 = m_offset_list[0].Location.X;
			double x2 = m_offset_list[1].Location.X;
			double x3 = m_offset_list[2].Location.X;
			double y1 = m_offset_list[0].Location.Y;
			double y2 = m_offset_list[1].Location.Y;
			double y3 = m_offset_list[2].Location.Y;
			// With z fixed at 1 the third unknown is the constant c, so the solve fits a*x + b*y +
			// c = -offset.X exactly through the first three samples, and collinear locations make
			// the determinant zero and the fit fail. Example: X offsets 1, 3, 5 at (0,0), (1,0),
			// (0,1) give c = -1, a = -2, b = -4.
			double z1 = 1.0;
			double z2 = 1.0;
			double z3 = 1.0;
			double f1 = -m_offset_list[0].Offset.X;
			double f2 = -m_offset_list[1].Offset.X;
			double f3 = -m_offset_list[2].Offset.X;
			double a, b, c;
			m_legal_func = CalCoefficient3D(x1, y1, z1, f1, x2, y2, z2, f2, x3, y3, z3, f3, out a, out b, out c);
			// On failure the X coefficients keep their previous values.
			if (m_legal_func == false) {
				return;
			}
			//合法则保存系数
			m_cof_x_a = a;
			m_cof_x_b = b;
			m_cof_x_c = c;
			//Y方向的偏移函数
			x1 = m_offset_list[0].Location.X;
			x2 = m_offset_list[1].Location.X;
			x3 = m_offset_list[2].Location.X;
			y1 = m_offset_list[0].Location.Y;
			y2 = m_offset_list[1].Location.Y;
			y3 = m_offset_list[2].Location.Y;
			z1 = 1.0;
			z2 = 1.0;
			z3 = 1.0;
			f1 = -m_offset_list[0].Offset.Y;
			f2 = -m_offset_list[1].Offset.Y;
			f3 = -m_offset_list[2].Offset.Y;
			// If this Y solve fails, the X coefficients just written stay in place but LegalFunc
			// is false.
			m_legal_func = CalCoefficient3D(x1, y1, z1, f1, x2, y2, z2, f2, x3, y3, z3, f3, out a, out b, out c);
			if (m_legal_func == false) {
				return;
			}
			//合法则保存系数
			m_cof_y_a = a;
			m_cof_y_b = b;
			m_cof_y_c = c;
		}
		/// <summary>
		/// 通过偏移列表拟合线性偏移函数(XY方向单独作为因变量)
		/// </summary>
		public void UpdateCoefficientLR_XY() {
			//多组XY方向偏移数据线性拟合
			if (m_offset_list.Count < 3) {
				m_legal_func = false;
				return;
			}
			// These sums form the normal equations of the least-squares fit a*x + b*y + c =
			// -offset.X, with rows (Σx², Σxy, Σx | -Σx·offX), (Σxy, Σy², Σy | -Σy·offX) and (Σx,
			// Σy, n | -ΣoffX); sum_xb repeats sum_xy and sum_xz repeats sum_xa.
			double sum_xx = 0.0, sum_xy = 0.0, sum_xa = 0.0, sum_xz = 0.0, sum_xb = 0.0, sum_xf = 0.0;
			double sum_yy = 0.0, sum_ya = 0.0, sum_yz = 0.0, sum_yf = 0.0;
			double sum_ax = 0.0, sum_a = 0.0;
			for (int i = 0; i < m_offset_list.Count; i++) {
				sum_xx += m_offset_list[i].Location.X * m_offset_list[i].Location.X;
				sum_xy += m_offset_list[i].Location.X * m_offset_list[i].Location.Y;
				sum_xa += m_offset_list[i].Location.X;
				sum_xf += -m_offset_list[i].Location.X * m_offset_list[i].Offset.X;

				sum_xb += m_offset_list[i].Location.X * m_offset_list[i].Location.Y;
				sum_yy += m_offset_list[i].Location.Y * m_offset_list[i].Location.Y;
				sum_ya += m_offset_list[i].Location.Y;
				sum_yf += -m_offset_list[i].Location.Y * m_offset_list[i].Offset.X;

				sum_xz += m_offset_list[i].Location.X;
				sum_yz += m_offset_list[i].Location.Y;
				sum_a += 1.0;
				sum_ax += -m_offset_list[i].Offset.X;
			}
			double a, b, c;
			// The system is singular, and the fit fails, when all sample locations lie on one
			// line.
			m_legal_func = CalCoefficient3D(sum_xx, sum_xy, sum_xa, sum_xf,
				sum_xb, sum_yy, sum_ya, sum_yf,
				sum_xz, sum_yz, sum_a, sum_ax,
				out a, out b, out c);
			if (m_legal_func == false) {
				return;
			}
			//合法则保存系数
			m_cof_x_a = a;
			m_cof_x_b = b;
			m_cof_x_c = c;

			//同上，保存Y方向系数
			sum_xx = 0.0;
			sum_xy = 0.0;
			sum_xa = 0.0;
			sum_xz = 0.0;
			sum_xb = 0.0;
			sum_xf = 0.0;
			sum_yy = 0.0;
			sum_ya = 0.0;
			sum_yz = 0.0;
			sum_yf = 0.0;
			sum_ax = 0.0;
			sum_a = 0.0;
			for (int i = 0; i < m_offset_list.Count; i++) {
				sum_xx += m_offset_list[i].Location.X * m_offset_list[i].Location.X;
				sum_xy += m_offset_list[i].Location.X * m_offset_list[i].Location.Y;
				sum_xa += m_offset_list[i].Location.X;
				sum_xf += -m_offset_list[i].Location.X * m_offset_list[i].Offset.Y;

				sum_xb += m_offset_list[i].Location.X * m_offset_list[i].Location.Y;
				sum_yy += m_offset_list[i].Location.Y * m_offset_list[i].Location.Y;
				sum_ya += m_offset_list[i].Location.Y;
				sum_yf += -m_offset_list[i].Location.Y * m_offset_list[i].Offset.Y;

				sum_xz += m_offset_list[i].Location.X;
				sum_yz += m_offset_list[i].Location.Y;
				sum_a += 1.0;
				sum_ax += -m_offset_list[i].Offset.Y;
			}
			m_legal_func = CalCoefficient3D(sum_xx, sum_xy, sum_xa, sum_xf,
				sum_xb, sum_yy, sum_ya, sum_yf,
				sum_xz, sum_yz, sum_a, sum_ax,
				out a, out b, out c);
			if (m_legal_func == false) {
				return;
			}
			//合法则保存系数
			m_cof_y_a = a;
			m_cof_y_b = b;
			m_cof_y_c = c;
		}
		/// <summary>
		/// 根据点位置计算对应的线性偏移函数(XY方向单独作为因变量)值
		/// </summary>
		public PointF CalFunctionValue_XY(Point location) {
			// Without a legal fit the location itself is returned unchanged, not a zero offset.
			var res = new PointF(location.X, location.Y);
			if (m_legal_func) {
				// The negation undoes the sign used when fitting; with the example coefficients,
				// location (1,1) gives -(-2 - 4 - 1) = 7.
				res.X = (float)(-m_cof_x_a * location.X - m_cof_x_b * location.Y - m_cof_x_c);
				res.Y = (float)(-m_cof_y_a * location.X - m_cof_y_b * location.Y - m_cof_y_c);
			}
			return res;
		}
		/// <summary>
		/// Performs the same evaluation for float locations.
		/// </summary>
		public PointF CalFunctionValue_XY(PointF location) {
			PointF res = location;
			if (m_legal_func) {
				res.X = (float)(-m_cof_x_a * location.X - m_cof_x_b * location.Y - m_cof_x_c);
				res.Y = (float)(-m_cof_y_a * location.X - m_cof_y_b * location.Y - m_cof_y_c);
			}
			return res;
		}
		/// <summary>
		/// 计算偏移集合相对某一位置的参考程度(-1～100)
		/// </summary>
		public double CalReferenceScore(Point location) {
			double score = -1;
			if (m_offset_list.Count == 0) {
				// -1 marks an empty table.
				return score;
			}

			double sum_x = 0, sum_y = 0;
			double sum_dist = 0;
			for (int i = 0; i < m_offset_list.Count; i++) {
				sum_x += m_offset_list[i].Location.X;
				sum_y += m_offset_list[i].Location.Y;
				sum_dist += PointToPointDist(m_offset_list[i].Location, new PointF(location.X, location.Y));
			}
			sum_dist /= m_offset_list.Count;
			double mean_x = sum_x / m_offset_list.Count;
			double mean_y = sum_y / m_offset_list.Count;
			// The score is the ratio of the centroid's distance to the mean distance from the
			// samples. Since the centroid's distance cannot exceed that mean (up to rounding), the
			// score falls in 0..100. With samples (0,0),(2,0), location (1,0) gives 0/1 → 100 and
			// location (3,0) gives 2/2 → 0; if every sample sits at the location, both distances
			// are 0 and the result is NaN.
			score = PointToPointDist(new PointF((float)mean_x, (float)mean_y), new PointF(location.X, location.Y)) / sum_dist;
			score = (1.0 - score) * 100.0;
			return score;
		}
		public PointF CalXYFunctionDist(PointF location, PointF offset) {
			PointF res = new PointF(float.MaxValue, float.MaxValue);
			// The numerator is zero when the offset matches the fitted plane, and the plane's
			// normal is (a, b, 1), so c takes no part in its length. LegalFunc is not checked here.
			res.X = (float)(Math.Abs(m_cof_x_a * location.X + m_cof_x_b * location.Y + m_cof_x_c + offset.X) /
							Math.Sqrt(m_cof_x_a * m_cof_x_a + m_cof_x_b * m_cof_x_b + 1.0));
			res.Y = (float)(Math.Abs(m_cof_y_a * location.X + m_cof_y_b * location.Y + m_cof_y_c + offset.Y) /
							Math.Sqrt(m_cof_y_a * m_cof_y_a + m_cof_y_b * m_cof_y_b + 1.0));
			// Both components are always overwritten, so the MaxValue start never reaches the
			// caller.
			return res;
		}
		/// <summary>
		/// 计算表内偏移数据均值
		/// </summary>
		public PointF CalMeanOffset() {
			double sum_x = 0.0, sum_y = 0.0;
			if (m_offset_list.Count == 0) {
				// An empty table yields (0, 0).
				return new PointF((float)sum_x, (float)sum_y);
			}
			for (int i = 0; i < m_offset_list.Count; i++) {
				sum_x += m_offset_list[i].Offset.X;
				sum_y += m_offset_list[i].Offset.Y;
			}
			sum_x /= m_offset_list.Count;
			sum_y /= m_offset_list.Count;
			return new PointF((float)sum_x, (float)sum_y);
		}
		public OffsetTable Clone() {
			OffsetTable res = new OffsetTable();
			for (int i = 0; i < m_offset_list.Count; i++) {
				res.AddOffset(m_offset_list[i].Location, m_offset_list[i].Offset);
			}
			// Coefficients and the flag are copied after the loop because each AddOffset clears
			// LegalFunc; new items are built, so the copy shares no OffsetItem objects with this
			// table.
			res.m_cof_x_a = m_cof_x_a;
			res.m_cof_x_b = m_cof_x_b;
			res.m_cof_x_c = m_cof_x_c;
			res.m_cof_y_a = m_cof_y_a;
			res.m_cof_y_b = m_cof_y_b;
			res.m_cof_y_c = m_cof_y_c;
			res.m_legal_func = m_legal_func;
			return res;
		}
		/// <summary>
		/// 将该对象值复制给指定对象
		/// </summary>
		public bool CopyValueTo(OffsetTable tar_table) {
			if (tar_table == null) {
				return false;
			}
			// Reset empties the target before the samples are re-added, so its old entries are
			// dropped rather than merged.
			tar_table.Reset();
			for (int i = 0; i < m_offset_list.Count; i++) {
				tar_table.AddOffset(m_offset_list[i].Location, m_offset_list[i].Offset);
			}
			tar_table.m_cof_x_a = m_cof_x_a;
			tar_table.m_cof_x_b = m_cof_x_b;
			tar_table.m_cof_x_c = m_cof_x_c;
			tar_table.m_cof_y_a = m_cof_y_a;
			tar_table.m_cof_y_b = m_cof_y_b;
			tar_table.m_cof_y_c = m_cof_y_c;
			tar_table.m_legal_func = m_legal_func;
			return true;
		}

		/// <summary>
		/// 根据三组空间上的组数据计算平面方程f = A*x +B*y+C*z的系数
		/// </summary>
		private static bool CalCoefficient3D(double x1, double y1, double z1, double f1,
			double x2, double y2, double z2, double f2,
			double x3, double y3, double z3, double f3, out double a, out double b, out double c) {
			a = 0;
			b = 0;
			c = 0;
			// This is the determinant of the coefficient rows (xi, yi, zi). Cramer's rule solves
			// a*xi + b*yi + c*zi = fi by dividing, for each unknown, the determinant with that
			// column replaced by f by this one.
			double det_x = x1 * (y2 * z3 - y3 * z2) - x2 * (y1 * z3 - y3 * z1) + x3 * (y1 * z2 - y2 * z1);
			// Only an exactly zero determinant is rejected; nearly singular systems still return
			// true.
			if (det_x == 0) {
				return false;
			}
			double det_a = f1 * (y2 * z3 - y3 * z2) - f2 * (y1 * z3 - y3 * z1) + f3 * (y1 * z2 - y2 * z1);
			double det_b = x1 * (f2 * z3 - f3 * z2) - x2 * (f1 * z3 - f3 * z1) + x3 * (f1 * z2 - f2 * z1);
			double det_c = x1 * (y2 * f3 - y3 * f2) - x2 * (y1 * f3 - y3 * f1) + x3 * (y1 * f2 - y2 * f1);
			a = det_a / det_x;
			b = det_b / det_x;
			c = det_c / det_x;
			return true;
		}
		private static double PointToPointDist(PointF point1, PointF point2) {
			return Math.Sqrt(Math.Pow(point2.X - point1.X, 2) + Math.Pow(point2.Y - point1.Y, 2));
		}
	}
}
