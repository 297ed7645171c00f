// Java's multi-dimensional `new T[a][b]...`: MakeArray<int[][]>(a, b) makes the jagged array with every level filled
// (the innermost elements are default: 0, null).
namespace java.util
{
	public static class JTool
	{
		public static T MakeArray<T>(params int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static System.Array Make(System.Type arrayType, int[] dims, int level)
		{
			System.Type element = arrayType.GetElementType();
			System.Array a = System.Array.CreateInstance(element, dims[level]);
			if (level + 1 < dims.Length) {
				for (int i = 0; i < a.Length; i++) {
					a.SetValue(Make(element, dims, level + 1), i);
				}
			}
			return a;
		}
	}
}
