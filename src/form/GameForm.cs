namespace form
{
public class GameForm : MyFormBase
{
}
}
