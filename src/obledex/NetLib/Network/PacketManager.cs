// Hands each packet received from the publisher's servers to NetReceiver's [PacketHandler] method for
// its opcode (a table built once by reflection), and keeps the requests made while the game server link
// was down, to send them again after a reconnect (SendCacheRequestQueue).
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace obledex.NetLib.Network
{
	public class PacketManager : Singleton<PacketManager>
	{
		private Dictionary<PacketOpcode, MethodInfo> handlers_;
		private Dictionary<PacketOpcode, System.Type> types_;
		private readonly Queue<KeyValuePair<PacketOpcode, object>> cache_ = new Queue<KeyValuePair<PacketOpcode, object>>();

		private void BuildTable()
		{
			handlers_ = new Dictionary<PacketOpcode, MethodInfo>();
			types_ = new Dictionary<PacketOpcode, System.Type>();
			foreach (MethodInfo m in typeof(NetReceiver).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				PacketHandlerAttribute a = m.GetCustomAttribute<PacketHandlerAttribute>();
				if (a != null) {
					handlers_[a.Opcode] = m;
					types_[a.Opcode] = a.MessageType;
				}
			}
		}

		public bool HasHandler(PacketOpcode opcode)
		{
			if (handlers_ == null) {
				BuildTable();
			}
			return handlers_.ContainsKey(opcode);
		}

		// decodes one received body and runs its handler; false if no handler takes the opcode
		public bool Dispatch(PacketOpcode opcode, byte[] body)
		{
			if (!HasHandler(opcode)) {
				UnityEngine.Debug.LogWarning("PacketManager: no handler for opcode " + opcode);
				return false;
			}
			object msg;
			using (MemoryStream ms = new MemoryStream(body ?? new byte[0])) {
				msg = NetReceiver.GetReceiverData(ms, opcode);
				if (msg == null) {
					ms.Position = 0;
					msg = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, types_[opcode]);
				}
			}
			handlers_[opcode].Invoke(Singleton<NetReceiver>.Instance, new object[] { new Packet(opcode, msg) });
			return true;
		}

		public void CacheRequest(PacketOpcode opcode, object msg)
		{
			cache_.Enqueue(new KeyValuePair<PacketOpcode, object>(opcode, msg));
		}

		public void SendCacheRequestQueue()
		{
			GSNetManager net = Singleton<Globals>.Instance.MGSNetManager;
			while (cache_.Count > 0 && net.Connected) {
				KeyValuePair<PacketOpcode, object> r = cache_.Peek();
				if (!net.Send(r.Key, r.Value)) {
					break;
				}
				cache_.Dequeue();
			}
		}
	}
}
