// form.FormId: the ids the forms pass to MyFormBase (SoccerForm is base(2)).
namespace form
{
	public class FormId
	{
		public const int SOCCER = 2;
	}
}
