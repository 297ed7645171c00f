namespace form
{
public class FriendForm : MyFormBase
{
}
}
