namespace surface
{
public class GameView : bririlin.unity.surface.GameView
{
}
}
