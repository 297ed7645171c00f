// Publishes what NetReceiver receives to its subscribers (ISubscriber); NetReceiver makes one, and
// nothing subscribes in this game.
namespace Assets.Scripts.Network.obledex.NetUtilities
{
	public class NetReceiverPublisher
	{
	}
}
