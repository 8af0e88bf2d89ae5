/*
 * Signs the player in to Google Play Games: quietly at start while auto sign-in is allowed, or at
 * the player's request. The native plugin answers by sending OnSignInStateChanged to this object
 * ("signedIn", "signedOut" or "refused"); the dropdown menu is told so it can rebuild its
 * buttons, and a refused sign-in stops the quiet sign-in at later starts.
 */
using UnityEngine;

public class GooglePlaySignInListener : MonoBehaviour {

	void Start() {
		if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android && SaveData.getCanAutoSignIn()) {
			RalnozoUtils.GooglePlayServicesSignIn();
		}
	}

	public static void androidSignIn() {
		SaveData.setCanAutoSignIn(1);
		RalnozoUtils.ForceSignIn();
	}

	void OnSignInStateChanged(string state) {
		if (state == "refused") {
			SaveData.setCanAutoSignIn(0);
		}
		GameObject menu = GameObject.Find("DropdownMenu");
		if (menu != null) {
			menu.GetComponent<DropdownMenu>().GoogleServicesStateUpdated();
		}
	}
}
