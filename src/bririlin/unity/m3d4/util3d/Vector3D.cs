// A 3D vector of floats (the match's pitch coordinates, the camera).
namespace bririlin.unity.m3d4.util3d
{
	public class Vector3D
	{
		public float x_;
		public float y_;
		public float z_;

		public Vector3D()
		{
		}

		public Vector3D(float x, float y, float z)
		{
			x_ = x;
			y_ = y;
			z_ = z;
		}

		public void Set(Vector3D v)
		{
			x_ = v.x_;
			y_ = v.y_;
			z_ = v.z_;
		}

		public void Set(float x, float y, float z)
		{
			x_ = x;
			y_ = y;
			z_ = z;
		}

		public void Add(Vector3D v)
		{
			x_ += v.x_;
			y_ += v.y_;
			z_ += v.z_;
		}

		public void Add(float x, float y, float z)
		{
			x_ += x;
			y_ += y;
			z_ += z;
		}

		// Scales to length 1 (a zero vector stays zero).
		public void Normalize()
		{
			float len = (float)System.Math.Sqrt(x_ * x_ + y_ * y_ + z_ * z_);
			if(len > 0) {
				x_ /= len;
				y_ /= len;
				z_ /= len;
			}
		}
	}
}
