// bririlin.unity.graphics.MeshManager: the depth the following primitives are drawn at
// (a Graphics' meshes are layered by it). Only the state is kept: nothing is rasterized.
namespace bririlin.unity.graphics
{
	public class MeshManager
	{
		private int depth_;
		private bool depthTest_;

		public void SetDepth(int depth)
		{
			depth_ = depth;
		}

		public void SetDepth(int depth, bool depthTest)
		{
			depth_ = depth;
			depthTest_ = depthTest;
		}
	}
}
