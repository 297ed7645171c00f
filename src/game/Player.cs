namespace game
{
public class Player
{
}
}
