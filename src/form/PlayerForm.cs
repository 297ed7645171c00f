namespace form
{
public class PlayerForm : MyFormBase
{
}
}
