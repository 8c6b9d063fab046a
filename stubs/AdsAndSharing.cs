// Stand-ins for the ad plug-ins (GameFeat, nend, appC Cloud, AID) and the phone's share sheet
// (SocialConnector): ad services and sharing are not rebuilt here, so each call prints one line of
// what it would show or post.
using UnityEngine;

public class GameFeatUnity {
	public void setActivity(bool a, bool b, bool c) { Debug.Log("GameFeat: started"); }
	public void loadGF() { Debug.Log("GameFeat: shows its list of more games"); }
}

public class AppCCloud {
	public enum API { ACTIVEUSER }
	API api;
	public AppCCloud On(API api) {
		this.api = api;
		return this;
	}
	public AppCCloud Start() {
		Debug.Log("appC: started, counting " + api);
		return this;
	}
}

public class AidManager {
	public static AidManager Instance = new AidManager();
	public void callAid() { Debug.Log("Aid: shows a full-screen ad"); }
}

public class SocialConnector {
	public enum ServiceType { TWITTER }
	public static void PostMessage(ServiceType service, string text, string url, string imagePath) {
		Debug.Log("post to " + service + ": " + text + " " + url + " with image " + imagePath);
	}
}

namespace NendUnityPlugin.AD {
	public class NendAdBanner : MonoBehaviour {
		public void Show() { Debug.Log("nend: banner shown"); }
		public void Hide() { Debug.Log("nend: banner hidden"); }
	}
}
