namespace surface
{
public class GamePad
{
}
}
