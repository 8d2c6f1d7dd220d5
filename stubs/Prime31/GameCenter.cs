// Stand-in for the Prime31 Game Center plug-in: the calls the scripts make, each kept in a public list for
// the host to read. No peer, server or sign-in: a peer's message reaches this side as Game Center delivers it,
// GameObject.Find(objectName).SendMessage(method, param), and a match, sign-in or photo as the host's call.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public class MonoBehaviourGUI : MonoBehaviour {}

	public static class GameCenterMultiplayerBinding {
		// Each message as { objectName, method, param, reliably }; param is a string or, when raw, the bytes.
		public static List<object[]> sent = new List<object[]>();
		// Each request as { minPlayers, maxPlayers }.
		public static List<int[]> matchmakerRequests = new List<int[]>();

		public static void sendMessageToAllPeers(string gameObject, string method, string param, bool reliably){
			sent.Add(new object[]{ gameObject, method, param, reliably });
		}

		public static void sendRawMessageToAllPeers(string gameObject, string method, byte[] bytes, bool reliably){
			sent.Add(new object[]{ gameObject, method, bytes, reliably });
		}

		public static void showMatchmakerWithMinMaxPlayers(int minPlayers, int maxPlayers){
			matchmakerRequests.Add(new[]{ minPlayers, maxPlayers });
		}
	}
}
