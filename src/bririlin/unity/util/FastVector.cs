// A growable array list with the java.util.Vector method names. RemoveAllElementsKeep empties the list
// but keeps its storage for reuse; RemoveAllElements releases it.
namespace bririlin.unity.util
{
	public class FastVector<T>
	{
		private T[] data_ = new T[8];
		private int size_;

		public int Size()
		{
			return size_;
		}

		public T ElementAt(int index)
		{
			CheckIndex(index);
			return data_[index];
		}

		public T FirstElement()
		{
			return ElementAt(0);
		}

		public T LastElement()
		{
			return ElementAt(size_ - 1);
		}

		public void Add(T e)
		{
			InsertElementAt(e, size_);
		}

		public void InsertElementAt(T e, int index)
		{
			if(index < 0 || index > size_) {
				throw new System.ArgumentOutOfRangeException(nameof(index));
			}
			if(size_ == data_.Length) {
				System.Array.Resize(ref data_, data_.Length * 2);
			}
			System.Array.Copy(data_, index, data_, index + 1, size_ - index);
			data_[index] = e;
			size_++;
		}

		public bool Contains(T e)
		{
			return System.Array.IndexOf(data_, e, 0, size_) >= 0;
		}

		public void RemoveElementAt(int index)
		{
			CheckIndex(index);
			size_--;
			System.Array.Copy(data_, index + 1, data_, index, size_ - index);
			data_[size_] = default(T);
		}

		public bool RemoveElement(T e)
		{
			int i = System.Array.IndexOf(data_, e, 0, size_);
			if(i < 0) {
				return false;
			}
			RemoveElementAt(i);
			return true;
		}

		public void RemoveAllElements()
		{
			data_ = new T[8];
			size_ = 0;
		}

		public void RemoveAllElementsKeep()
		{
			System.Array.Clear(data_, 0, size_);
			size_ = 0;
		}

		private void CheckIndex(int index)
		{
			if(index < 0 || index >= size_) {
				throw new System.ArgumentOutOfRangeException(nameof(index));
			}
		}
	}

	// The untyped form: elements are objects, cast by the caller.
	public class FastVector : FastVector<object>
	{
	}
}
