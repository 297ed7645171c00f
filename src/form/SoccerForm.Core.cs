namespace form
{
public partial class SoccerForm
{
}
}
