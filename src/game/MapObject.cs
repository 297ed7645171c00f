/*
 * Holds an image number and a two-integer array that Init resets to zeros.
 */
using UnityEngine;

namespace game
{
	public class MapObject
	{
		public int img_;
		public int[] spos_;

		public MapObject()
		{
			Init ();
		}

		public void Init()
		{
			spos_ = new int[2];
		}
	}
}
