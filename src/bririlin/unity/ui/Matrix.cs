// bririlin.unity.ui.Matrix: a 2D affine transform, x' = a*x + c*y + tx, y' = b*x + d*y + ty.
// Post* operations apply after what the matrix already does (Android's Matrix.postXxx).
using System;

namespace bririlin.unity.ui
{
	public class Matrix
	{
		internal float a_ = 1, b_, c_, d_ = 1, tx_, ty_;

		public Matrix()
		{
		}

		public void PostScale(float sx, float sy, float px, float py)
		{
			PostConcat(ScaleTemporary(sx, sy, px, py));
		}

		public void PostTranslate(float tx, float ty)
		{
			tx_ += tx;
			ty_ += ty;
		}

		public static Matrix ScaleTemporary(float sx, float sy, float px, float py)
		{
			Matrix m = new Matrix();
			m.a_ = sx;
			m.d_ = sy;
			m.tx_ = px - sx * px;
			m.ty_ = py - sy * py;
			return m;
		}

		// degrees, clockwise on screen (y grows downward), about (px, py)
		public static Matrix RotateTemporary(float degrees, float px, float py)
		{
			double r = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			Matrix m = new Matrix();
			m.a_ = cos;
			m.b_ = sin;
			m.c_ = -sin;
			m.d_ = cos;
			m.tx_ = px - cos * px + sin * py;
			m.ty_ = py - sin * px - cos * py;
			return m;
		}

		// this = m after this
		internal void PostConcat(Matrix m)
		{
			float a = m.a_ * a_ + m.c_ * b_, b = m.b_ * a_ + m.d_ * b_;
			float c = m.a_ * c_ + m.c_ * d_, d = m.b_ * c_ + m.d_ * d_;
			float tx = m.a_ * tx_ + m.c_ * ty_ + m.tx_, ty = m.b_ * tx_ + m.d_ * ty_ + m.ty_;
			a_ = a; b_ = b; c_ = c; d_ = d; tx_ = tx; ty_ = ty;
		}

		internal Matrix Copy()
		{
			return (Matrix)MemberwiseClone();
		}

		internal void CopyTo(Matrix m)
		{
			m.a_ = a_; m.b_ = b_; m.c_ = c_; m.d_ = d_; m.tx_ = tx_; m.ty_ = ty_;
		}

		internal void Map(ref float x, ref float y)
		{
			float nx = a_ * x + c_ * y + tx_;
			y = b_ * x + d_ * y + ty_;
			x = nx;
		}

		internal float ScaleX()
		{
			return (float)Math.Sqrt(a_ * a_ + b_ * b_);
		}

		internal float ScaleY()
		{
			return (float)Math.Sqrt(c_ * c_ + d_ * d_);
		}
	}
}
