// java.util.Vector: a synchronized list with Java's argument order (SetElementAt(obj, index), InsertElementAt(obj, index))
// and Java's failures (ElementAt/SetElementAt/RemoveElementAt out of range, FirstElement when empty throw).
// Vector holds objects (read back with a cast, as in Java); Vector<T> is the typed one.
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
	public class Vector<T> : IEnumerable<T>
	{
		private List<T> list_;

		public Vector()
		{
			list_ = new List<T>();
		}

		public Vector(int capacity)
		{
			list_ = new List<T>(capacity);
		}

		public int Size()
		{
			lock (list_) return list_.Count;
		}

		public T ElementAt(int index)
		{
			lock (list_) return list_[index];
		}

		public T FirstElement()
		{
			lock (list_) {
				if (list_.Count == 0) throw new System.InvalidOperationException("Vector is empty");
				return list_[0];
			}
		}

		public int IndexOf(T obj)
		{
			lock (list_) return list_.IndexOf(obj);
		}

		public bool Contains(T obj)
		{
			lock (list_) return list_.Contains(obj);
		}

		public void AddElement(T obj)
		{
			lock (list_) list_.Add(obj);
		}

		public bool Add(T obj)
		{
			lock (list_) list_.Add(obj);
			return true;
		}

		public void SetElementAt(T obj, int index)
		{
			lock (list_) list_[index] = obj;
		}

		public void InsertElementAt(T obj, int index)
		{
			lock (list_) list_.Insert(index, obj);
		}

		public void RemoveElementAt(int index)
		{
			lock (list_) list_.RemoveAt(index);
		}

		public bool RemoveElement(T obj)
		{
			lock (list_) return list_.Remove(obj);
		}

		public void RemoveAllElements()
		{
			lock (list_) list_.Clear();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return list_.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class Vector : Vector<object>
	{
		public Vector()
		{
		}

		public Vector(int capacity) : base(capacity)
		{
		}
	}
}
