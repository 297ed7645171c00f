// The publisher layer's shared objects: the server link, cloud-save (OSS) state, the player's server-side
// data, the mailbox and the SDK receiver. Starter.CreateGlobalScript puts the link and the receiver on a
// scene object so that the frame loop runs them.
using Assets.MonkeyScript;
using obledex.NetLib.Network;

public class Globals : Singleton<Globals>
{
	public GSNetManager MGSNetManager = new GSNetManager();
	public OssManager MOssManager = new OssManager();
	public GameDataManager MGameDataManager = new GameDataManager();
	public MailManager MMailManager = new MailManager();
	public CYReceiver MCYReceiver;
	// set when the link to the publisher's server is lost for good: Main shows it and ends the game
	public bool Is_NextFlagRestart;
}

public class GameDataManager
{
	public MonkeyPlayerData MActorData = new MonkeyPlayerData();
}
