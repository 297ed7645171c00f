namespace form
{
	public class MyFormBase : bririlin.unity.form.FormBase
	{
		public main.AppData apdat_;
		public game.UserData udat_;
		public MyFormBase(int id) : base(id)
		{
		}
	}
}
