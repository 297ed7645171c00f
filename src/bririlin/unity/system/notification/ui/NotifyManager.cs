// bririlin.unity.system.notification.ui.NotifyManager: base of the game's push-notification manager.
// No push service exists here: values arrive only through ReceiveValues (what the push plugin would call).
using System.Collections.Generic;

namespace bririlin.unity.system.notification.ui
{
	public abstract class NotifyManager
	{
		protected static NotifyManager instance_;

		private readonly List<string> values_ = new List<string>();
		private bool pushEnable_;

		public void SetPushEnable(bool enable)
		{
			pushEnable_ = enable;
		}

		// a notification was opened
		public virtual void OnNotify()
		{
		}

		// values were received (GetValuesNum/GetValue/RemoveValues)
		public virtual void OnReceiveValue()
		{
		}

		public void ReceiveValues(string[] values)
		{
			if (!pushEnable_ || values == null || values.Length == 0)
			{
				return;
			}
			lock (values_)
			{
				values_.AddRange(values);
			}
			OnReceiveValue();
		}

		public int GetValuesNum()
		{
			lock (values_)
			{
				return values_.Count;
			}
		}

		public string GetValue(int index)
		{
			lock (values_)
			{
				return values_[index];
			}
		}

		public void RemoveValues(int[] indexes)
		{
			lock (values_)
			{
				int[] sorted = (int[])indexes.Clone();
				System.Array.Sort(sorted);
				for (int i = sorted.Length - 1; i >= 0; i--)
				{
					values_.RemoveAt(sorted[i]);
				}
			}
		}
	}
}
