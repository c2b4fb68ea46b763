/*
 * Estimates the rigid 2D motion (rotation dth about the origin, then shift dx, dy) that carries a
 * target point set onto a reference set by iterative closest point. RunIcp keeps a moved copy of
 * the targets. On each pass, RunIcpStep pairs every moved point with its nearest reference point
 * through FindClosestPoint and solves a best-fit rotation and shift for those pairs. RunIcp then
 * applies that step to the copy and folds it into the running total, repeating until the mean
 * squared error stops changing.
 */
using System;
using System.Drawing;

namespace evteRo.GEO {
	public static class ICP {
		/// <summary>
		/// 目标点到参考点集合中最近点迭代步骤
		/// </summary>
		private static void RunIcpStep(out double dx, out double dy, out double dth, PointF[] tgt_pset, PointF[] ref_pset) {
			//=======================搜索最近点====================================
			PointF[] closest_pset = new PointF[tgt_pset.Length];
			// Several targets may pick the same reference point; ref_pset must be non-empty, since
			// FindClosestPoint starts from ref_pset[0].
			for (int i = 0; i < tgt_pset.Length; i++) // 求出每一个目标点在参考点集合中与之距离最小的参考点
			{
				closest_pset[i] = FindClosestPoint(tgt_pset[i], ref_pset, ref_pset.Length);
			}
			// 步骤2：估算运动参数，代入公式计算变换后的参考点值
			// 步骤2.1：计算质心
			dx = 0;
			dy = 0;
			dth = 0;
			//=======================计算质心====================================
			double ux = 0, uy = 0, xc = 0, yc = 0;
			for (int i = 0; i < tgt_pset.Length; i++) {
				ux += tgt_pset[i].X;
				uy += tgt_pset[i].Y;
				xc += closest_pset[i].X;
				yc += closest_pset[i].Y;
			}
			ux /= tgt_pset.Length;
			uy /= tgt_pset.Length;
			xc /= tgt_pset.Length;
			yc /= tgt_pset.Length;
			//=======================计算旋转角度====================================
			double H11 = 0, H12 = 0, H21 = 0, H22 = 0;
			for (int i = 0; i < tgt_pset.Length; i++) {
				H11 += (tgt_pset[i].X - ux) * (closest_pset[i].Y - yc);
				H12 += (tgt_pset[i].Y - uy) * (closest_pset[i].X - xc);
				H21 += (tgt_pset[i].X - ux) * (closest_pset[i].X - xc);
				H22 += (tgt_pset[i].Y - uy) * (closest_pset[i].Y - yc);
			}
			// The angle comes from the cross and dot sums of the centred pairs; e.g. targets
			// (1,0),(-1,0) paired with (0,1),(0,-1) give H11 = 2 and the other sums 0, so dth =
			// atan2(2, 0) = π/2.
			dth = Math.Atan2(H11 - H12, H21 + H22);
			//=======================计算平移====================================
			dx = xc - (ux * Math.Cos(dth) - uy * Math.Sin(dth));
			dy = yc - (ux * Math.Sin(dth) + uy * Math.Cos(dth));
		}
		/// <summary>
		/// 目标点到参考点集合的距离度量
		/// </summary>
		public static double RunIcp(out double dx, out double dy, out double dth, PointF[] tgt_pset, PointF[] ref_pset) {
			double err = 0;
			PointF[] target = new PointF[tgt_pset.Length]; // 用于保存匹配时的目标点
			for (int i = 0; i < tgt_pset.Length; i++) {
				target[i] = tgt_pset[i];
			}
			dx = 0;
			dy = 0;
			dth = 0;
			double ori_err;
			// The first pass compares against ori_err = 0, so the loop ends once the error changes
			// by 0.00001 or less between passes; there is no iteration cap.
			do //使用迭代方式逼近最优的旋转与平移矩阵
			{
				double ddx, ddy, ddth;
				// ============执行迭代步============
				RunIcpStep(out ddx, out ddy, out ddth, target, ref_pset);
				// ============统计偏差============
				ori_err = err;
				err = 0;
				double temp_x; // 临时存储变量，用于保存迭代过程中的点坐标
				double temp_y;
				//============计算变换后的点集============
				for (int i = 0; i < tgt_pset.Length; i++) {
					temp_x = target[i].X * Math.Cos(ddth) - target[i].Y * Math.Sin(ddth) + ddx;
					temp_y = target[i].X * Math.Sin(ddth) + target[i].Y * Math.Cos(ddth) + ddy;
					target[i].X = (float)temp_x;
					target[i].Y = (float)temp_y;
					err += Math.Pow(target[i].X - ref_pset[i].X, 2) + Math.Pow(target[i].Y - ref_pset[i].Y, 2); // 计算匹配偏差                    
				}
				//============除以样本数量归一化============
				err /= tgt_pset.Length;
				//保存变换矩阵
				// The step's rotation also turns the translation found so far, then its shift is added.
				double old_dx = dx;
				dx = old_dx * Math.Cos(ddth) - dy * Math.Sin(ddth) + ddx;
				dy = old_dx * Math.Sin(ddth) + dy * Math.Cos(ddth) + ddy;
				dth += ddth;
			} while (Math.Abs(err - ori_err) > 0.00001);// 两次均方偏差是否在一定范围内
			//返回迭代均方偏差
			return err;
		}
		//计算两个PointF的距离
		private static double PointToPointDistance(PointF p, PointF q) {
			return Math.Sqrt(Math.Pow(p.X - q.X, 2) + Math.Pow(p.Y - q.Y, 2));
		}
		// 在参考点集中找到离指定点最近的点
		private static PointF FindClosestPoint(PointF target, PointF[] ref_pset, int size) {
			PointF closest = ref_pset[0];
			double distance = PointToPointDistance(target, ref_pset[0]);
			// Strict < keeps the earliest of equally near points, and only the first size entries
			// are searched.
			for (int i = 1; i < size; i++) {
				if (PointToPointDistance(target, ref_pset[i]) < distance) {
					closest = ref_pset[i];
					distance = PointToPointDistance(target, ref_pset[i]);
				}
			}
			return closest;
		}
	}
}
