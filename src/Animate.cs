/*
 * Cubic Bezier easing curves and a frame-by-frame animator that eases one or more values from a
 * start toward a target. Bezier.GetVal maps a normalized time in [0,1] to eased progress by
 * bisecting the curve parameter until the curve's x matches the time. Animate keeps per-dimension
 * start, end and current arrays: Doit picks a speed (or marks a running animation as interrupted),
 * and each later Interpolate call advances one frame and writes the blended value back into the
 * caller's array. On interruption the new curve's first control point is bent to match the old
 * curve's slope. When the frames run out, Finished is raised and the state is reset to the target.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Media.Animation;

namespace ModernView
{
	public class Bezier
	{
		/// <summary>
		/// Control points in order: start point, first control, second control, end point.
		/// </summary>
		private DoubleXY[] dp = new DoubleXY[4];

		/// <summary>
		/// Every preset shown starts at (0,0) and ends at (1,1), so GetVal maps 0 to 0 and 1 to 1.
		/// These are public static mutable instances.
		/// </summary>
		public static Bezier Linear = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.25, 0.25),
			new DoubleXY(0.50, 0.50), new DoubleXY(1, 1));

		public static Bezier PanoramaSurf = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.15, 0.05),
			new DoubleXY(0.40, 0.98), new DoubleXY(1, 1));

		public static Bezier PanoramaSurfSlideShow = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.20, 0.05),
			new DoubleXY(0.50, 0.99), new DoubleXY(1, 1));
					

		public static Bezier Extreme = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.25, 0.03),
			new DoubleXY(0.40, 0.98), new DoubleXY(1, 1));

		public static Bezier ZoomOut = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.20, 0.20),
			new DoubleXY(0.40, 0.98), new DoubleXY(1, 1));

		public static Bezier SmoothZoomIn = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.2, 0.1),
			new DoubleXY(0.5, 0.95), new DoubleXY(1, 1));

		public static Bezier SmoothZoomOut = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.25, 0.15),
			new DoubleXY(0.70, 0.99), new DoubleXY(1, 1));

		public static Bezier SelectRect = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.2, 0.2),
			new DoubleXY(0.45, 0.95), new DoubleXY(1, 1));						

		public static Bezier ZoomStepIn = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.25, 0.05),
			new DoubleXY(0.40, 0.98), new DoubleXY(1, 1));

		public static Bezier ZoomStepOut = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.20, 0.08),
			new DoubleXY(0.45, 0.98), new DoubleXY(1, 1));

		public static Bezier Moderate = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.25, 0.06),
			new DoubleXY(0.50, 0.95), new DoubleXY(1, 1));

		public static Bezier ScrollStart = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.3, 0.05),
			new DoubleXY(0.7, 0.7), new DoubleXY(1, 1));

		/// <summary>
		/// Both controls coincide at (0.3,0.9), which gives a fast start that settles slowly.
		/// </summary>
		public static Bezier ScrollEnd = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.3, 0.9),
			new DoubleXY(0.3, 0.9), new DoubleXY(1, 1));

		public static Bezier ScrollBarShowHide = new Bezier(
			new DoubleXY(0, 0), new DoubleXY(0.25, 0.25),
			new DoubleXY(0.50, 0.95), new DoubleXY(1, 1));

		public Bezier()
		{
			for (int n = 0; n < 4; n++)
			{
				dp[n] = new DoubleXY(0, 0);
			}
		}
		public Bezier(DoubleXY p0, DoubleXY c0, DoubleXY c1, DoubleXY p1)
		{
			for (int n = 0; n < 4; n++)
			{
				dp[n] = new DoubleXY(0, 0);
			}
			p0.CopyTo(dp[0]);
			c0.CopyTo(dp[1]);
			c1.CopyTo(dp[2]);
			p1.CopyTo(dp[3]);
		}
		public void CopyTo(Bezier dst)
		{
			for (int n = 0; n < 4; n++)
			{
				dp[n].CopyTo(dst.dp[n]);
			}
		}

		/// <summary>
		/// Only the first control point can be replaced; Animate uses this to set the initial
		/// tangent after an interruption. A NaN coordinate breaks into an attached debugger and is
		/// still stored.
		/// </summary>
		public void SetC0(DoubleXY c0)
		{
			if (Double.IsNaN(c0.X) || Double.IsNaN(c0.Y))
			{
				Debugger.Break();
        }
			c0.CopyTo(dp[1]);
		}
		public DoubleXY GetC0()
		{
			return new DoubleXY(dp[1].X, dp[1].Y);
		}

		// x is between 0 and 1, returns y between 0 and 1
		public double GetVal(double t)
		{
			// Bisection on the curve parameter, which relies on x rising with the parameter; it
			// stops within 0.00001 of the requested x or after 100 steps. For Linear,
			// x(u)=0.25u³+0.75u and y(u) is the same, so GetVal(0.5) returns about 0.5.
			double min = 0;
			double max = 1;
			double cur;
			int iter = 0;
			DoubleXY p;
			do
			{
				cur = min + (max - min) / 2;
				p = GetPointByParameter(cur);
				iter++;
				if (iter > 100)
				{
					break;
				}

				if (t >= p.X)
				{
					min = cur;
				}
				else
				{
					max = cur;
				}
			} while (!(Math.Abs(t - p.X) < 0.00001)) ;

			return p.Y;
		}

		private DoubleXY GetPointByParameter(double t)
		{
			// Power-basis coefficients: c=3(C0-P0), b=3(C1-C0)-c, a=P1-P0-c-b, so the point is
			// a·u³+b·u²+c·u+P0.
			double cx = 3.0 * (dp[1].X - dp[0].X);
			double bx = 3.0 * (dp[2].X - dp[1].X) - cx;
			double ax = dp[3].X - dp[0].X - cx - bx;

			double cy = 3.0 * (dp[1].Y - dp[0].Y);
			double by = 3.0 * (dp[2].Y - dp[1].Y) - cy;
			double ay = dp[3].Y - dp[0].Y - cy - by;

			double tSq = t * t;
			double tCub = tSq * t;

			double x = ax * tCub + bx * tSq + cx * t + dp[0].X;
			double y = ay * tCub + by * tSq + cy * t + dp[0].Y;
			return new DoubleXY(x, y);
		}

		/// <summary>
		/// Bernstein derivative with respect to the curve parameter, not with respect to x; for
		/// example, the second weight is 3(1-u)²-6u(1-u)=3-12u+9u².
		/// </summary>
		public DoubleXY GetDerivate(double t)
		{
			double tSq = t * t;
			double c0 = -3 + 6 * t - 3 * tSq;
			double c1 = 3 - 12 * t + 9 * tSq;
			double c2 = 6 * t - 9 * tSq;
			double c3 = 3 * tSq;

			double x = dp[0].X * c0 + dp[1].X * c1 + dp[2].X * c2 + dp[3].X * c3;
			double y = dp[0].Y * c0 + dp[1].Y * c1 + dp[2].Y * c2 + dp[3].Y * c3;
			return new DoubleXY(x, y);
		}

		public DoubleXY GetSecondDerivate(double t)
		{
			double c0 = 6 - 6 * t;
			double c1 = -12 + 18 * t;
			double c2 = 6 - 18 * t;
			double c3 = 6 * t;

			double x = dp[0].X * c0 + dp[1].X * c1 + dp[2].X * c2 + dp[3].X * c3;
			double y = dp[0].Y * c0 + dp[1].Y * c1 + dp[2].Y * c2 + dp[3].Y * c3;
			return new DoubleXY(x, y);
		}

		// Radius of Curvature
		public double GetCurvatureRadius(double t)
		{
			// Radius = |B'|³ / |x'y''-x''y'|. On a straight curve such as Linear the determinant
			// is 0, so the double division gives infinity.
			DoubleXY d = GetDerivate(t);
			DoubleXY s = GetSecondDerivate(t);
			double n = Math.Sqrt(Math.Pow(d.X * d.X + d.Y * d.Y, 3));
			double det = Math.Abs(d.X * s.Y - s.X * d.Y);
			return n / det;
		}
	}

	public class DoubleXY
	{
		public double X, Y;
		public DoubleXY(double x, double y)
		{
			X = x;
			Y = y;
		}
		public void CopyTo(DoubleXY dst)
		{
			dst.X = X;
			dst.Y = Y;
		}
		/// <summary>
		/// Returns a vector of length scale in the same direction; a zero vector divides by zero
		/// and yields NaN components.
		/// </summary>
		public DoubleXY GetScaledVector(double scale)
		{
			double n = Math.Sqrt(X * X + Y * Y);
			double s = scale / n;
			return new DoubleXY(X * s, Y * s);
		}
	}

	public class AnimateEventArgs : System.EventArgs
	{
		private readonly string operation;

		public AnimateEventArgs(string operation)
		{
			this.operation = operation;
		}

		public string Operation
		{
			get { return this.operation; }
		}
	}

	public class Animate
	{
		public event AnimateEventHandler Finished;
		private string operation = string.Empty;

		// Interpolate x
		private double[] start, end;
		/// <summary>
		/// Last interpolated value, blended from start and end in each dimension.
		/// </summary>
		private double[] currLerp;
		private double[] currDiff, prevDiff;
		private double[] diffFactor;
		private double[] prevSlope;
		Bezier[] currBezier;
		/// <summary>
		/// Frames are 1-based: frame k samples the curve at k/frameCount.
		/// </summary>
		int currFrame = 1;
		int frameCount = 1;
		bool running = false;
		bool interrupted = false;
		EnumCurveSpeed currCurveSpeed = EnumCurveSpeed.DontFrames;
		EnumCurveSpeed newCurveSpeed = EnumCurveSpeed.DontFrames;

		public Animate(int dim)
		{
			// Every array has one slot per animated dimension, and every array given later must be
			// at least this long.
			start = new double[dim];
			end = new double[dim];
			currLerp = new double[dim];
			currDiff = new double[dim];
			prevDiff = new double[dim];
			diffFactor = new double[dim];
			prevSlope = new double[dim];
			currBezier = new Bezier[dim];

			for (int n = 0; n < dim; n++)
			{
				currBezier[n] = new Bezier();
			}
			AssignCurrBezier(currCurveSpeed);
		}

		/// <summary>
		/// Collapses start, current and end onto newStart, so the next animation eases from here.
		/// </summary>
		public void Reset(double[] newStart)
		{
			newStart.CopyTo(start, 0);
			newStart.CopyTo(currLerp, 0);
			newStart.CopyTo(end, 0);
			currCurveSpeed = EnumCurveSpeed.DontFrames;
			newCurveSpeed = EnumCurveSpeed.DontFrames;
			currFrame = 1;
			running = interrupted = false;
			operation = string.Empty;
			AssignCurrBezier(currCurveSpeed);
		}

		// Gets the current interplated value.
		public double[] GetCurrent()
		{
			// Returns the internal array itself, not a copy.
			return currLerp;
		}

		private void AssignCurrBezier(EnumCurveSpeed speed)
		{
			int frameCount;
			for (int n = 0; n < currBezier.Length; n++)
			{
				// The frame count is discarded here; Interpolate looks it up again.
				currBezier[n] = CurveSpeed.GetFrameCountCurve(speed, out frameCount);
			}
		}

		public void Doit(EnumCurveSpeed speed)
		{
			Doit(speed, string.Empty);
		}

		// This is for slideshow.
		// Returns the curve type still running (could had been changed)
		public EnumCurveSpeed DoitKeepSpeed(EnumCurveSpeed speed)
		{
			// While running, the current speed is requested again, which marks an interruption, so
			// the animation restarts from the current value toward the new target at the same
			// speed.
			if (this.running)
			{
				Doit(this.currCurveSpeed, string.Empty);
				return this.currCurveSpeed;
			}
			else
			{
				Doit(speed, string.Empty);
				return speed;
			}
		}

		public void Doit(EnumCurveSpeed speed, string operation)
		{
			// A running animation is not changed here; the next Interpolate call restarts it from
			// the current value.
			if (running)
			{
				newCurveSpeed = speed;
				interrupted = true;
			}
			else
			{
				newCurveSpeed = speed;
				currCurveSpeed = speed;
			}
			this.operation = operation;
		}

		public bool IsRunning()
		{
			return running;
		}

		public bool IsRunningNotLastFrame()
		{
			// frameCount is only updated inside Interpolate.
			return running && currFrame < frameCount;
		}

		public bool IsRunning(string operation)
		{
			return running && operation == this.operation;
		}

		public string Operation()
		{
			return operation;
		}

		public EnumCurveSpeed GetSpeed()
		{
			return currCurveSpeed;
		}

		// Returns the current frame and frame count.
		public int GetCurrentFrame(out int currFrameCount)
		{
			CurveSpeed.GetFrameCountCurve(currCurveSpeed, out currFrameCount);
			return currFrame;
		}

		private void BezierValSlope(Bezier[] bezier, int frame, int frameCount, int index, out double valFrame, out double valSlope)
		{
			// Slope is the eased-value change over one frame divided by 1/frameCount. Example on
			// Linear with frameCount 10 and frame 3: (0.3-0.2)/0.1 = 1.
			double dFrameCount = frameCount;
			double t = frame / dFrameCount;
			double ta = (frame - 1) / dFrameCount;
			valFrame = bezier[index].GetVal(t);
			double val0 = bezier[index].GetVal(ta);
			double dx = valFrame - val0;
			double dt = 1.0 / dFrameCount;
			valSlope = dx / dt;
		}

		/// <summary>
		/// curr holds the target on entry and receives the interpolated value on return.
		/// </summary>
		public double[] Interpolate(double[] curr)
		{
			// With no frames, the target is taken at once and becomes the next start.
			if (newCurveSpeed == EnumCurveSpeed.DontFrames)
			{
				currCurveSpeed = EnumCurveSpeed.DontFrames;
				curr.CopyTo(start, 0);
				running = interrupted = false;
				return curr;
			}
			CurveSpeed.GetFrameCountCurve(currCurveSpeed, out frameCount);
			double val, slope;

			if (!running)
			{
				currFrame = 1;
				// start is kept from the last Reset or snap; only the target is captured here.
				curr.CopyTo(end, 0);
				running = true;
			AssignCurrBezier(currCurveSpeed);
			}
			else
			{
				int newFrameCount = frameCount;

				if (interrupted)
				{
					// calc curr curve prevSlope for each dim
					for (int n = 0; n < curr.Length; n++)
					{
						// Slope and distance of the old curve are measured at the frame reached
						// before the interruption.
						BezierValSlope(this.currBezier, currFrame, frameCount, n, out val, out slope);
						prevSlope[n] = slope;
						prevDiff[n] = Math.Abs(end[n] - start[n]);
					}
					currLerp.CopyTo(start, 0);
					curr.CopyTo(end, 0);

					// set new curve and calc diffFactor
					Bezier newCurveBezier = CurveSpeed.GetFrameCountCurve(newCurveSpeed, out newFrameCount);

					for (int n = 0; n < curr.Length; n++)
					{
						newCurveBezier.CopyTo(currBezier[n]);

						// change adj factor based on difference between the curve frame count
						double wideFactor = (double)newFrameCount / (double)frameCount;

						currDiff[n] = Math.Abs(end[n] - start[n]);
						// Near-zero new distances keep the new curve's own first control instead
						// of dividing by almost zero.
						if (currDiff[n] > 0.00001)
						{
							diffFactor[n] = prevDiff[n] / currDiff[n];
							slope = prevSlope[n] * diffFactor[n] * wideFactor;
							
							DoubleXY v = new DoubleXY(1, slope);
							DoubleXY s = v.GetScaledVector(0.15);
							currBezier[n].SetC0(s);
						}
					}
					currFrame = 1;
					interrupted = false;
				}
				else
				{
					// Frame 1 was already shown on the start call, so later calls advance first.
					currFrame++;
				}
				currCurveSpeed = newCurveSpeed;
				frameCount = newFrameCount;
			}

			// Done!
			if (currCurveSpeed == EnumCurveSpeed.ScrollbarScrollStart ||
				currCurveSpeed == EnumCurveSpeed.ScrollbarScrollStep ||
				currCurveSpeed == EnumCurveSpeed.ScrollbarScroll)
			{
				// Scrollbar speeds finish one frame early, snapping straight to the target.
				if (currFrame >= frameCount)
				{
					// Finished fires before Reset, so handlers still see running as true and the
					// operation set.
					if (Finished != null)
					{
						AnimateEventArgs args = new AnimateEventArgs(operation);
						Finished(this, args);
					}

					Reset(curr);
					return curr;
				}
			}
			if (currFrame > frameCount)
			{
				if (Finished != null)
				{
					AnimateEventArgs args = new AnimateEventArgs(operation);
					Finished(this, args);
				}

				// A fresh array holding the end values is returned; the caller's curr is not
				// overwritten on this path.
				double[] tmp = new double[curr.Length];
				end.CopyTo(tmp, 0);
				Reset(tmp);
				return tmp;
			}

			// Not done, do it
			for (int n = 0; n < curr.Length; n++)
			{
				BezierValSlope(this.currBezier, this.currFrame, this.frameCount, n, out val, out slope);
				// Linear blend: val 0 gives start and val 1 gives end.
				currLerp[n] = (1.0-val)*start[n]+val*end[n];
			}

			currLerp.CopyTo(curr, 0);

			return curr;
		}
	}
}
