namespace game
{
public class Team
{
}
}
