namespace game
{
public class GameManager
{
}
}
