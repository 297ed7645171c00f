// A form: one screen on the form stack of FormManagerBase. The manager calls Init once
// before the form's first Update after it enters the stack, Update while it is the top
// form, Draw every frame (bottom-up), Resume when the form above it leaves, Finish when it leaves.
using System.Collections.Generic;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormBase
	{
		internal FormManagerBase manager_;	// the stack the form is on, null when it is on none
		internal FormManagerBase lastManager_;	// the stack it was last put on
		internal bool inited_;				// Init has run since the form entered the stack
		private readonly int id_;
		private readonly Dictionary<int, int> touchValues_ = new Dictionary<int, int>();

		public FormBase(int id)
		{
			id_ = id;
		}

		public int GetId()
		{
			return id_;
		}

		// on a form stack
		public bool IsAlive()
		{
			return manager_ != null;
		}

		// the top form, past its Init: the one that gets the input
		public bool Active()
		{
			return manager_ != null && inited_ && manager_.GetTopForm() == this;
		}

		public virtual bool Init()
		{
			return true;
		}

		public virtual bool Update()
		{
			return true;
		}

		public virtual void Draw(Graphics g)
		{
		}

		public virtual bool Resume()
		{
			return true;
		}

		public virtual bool Finish()
		{
			return true;
		}

		// puts a form above this one on this form's stack (once this form has taken itself off, on the stack it
		// was on: e.g. a screen that closes on a failed connection and leaves its message, SubForm Update_migration)
		public bool Push(FormBase form)
		{
			FormManagerBase m = manager_ ?? lastManager_;
			return m != null && m.Push(form);
		}

		// takes this form off its stack
		public bool Pop()
		{
			return manager_ != null && manager_.Pop(this);
		}

		// the value a touch area of this type selects (type = value & 0xFFFF0000); -1 when none was set
		public virtual int GetTouchValue(int type, int index)
		{
			int v;
			return touchValues_.TryGetValue(type, out v) ? v : -1;
		}

		public virtual void SetTouchValue(int type, int value)
		{
			touchValues_[type] = value;
		}

		// a tap on one of this form's touch areas; true lets the area's values apply (keys, touch values)
		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}
	}
}
