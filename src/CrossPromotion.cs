/*
 * Keeps one cross-promotion service alive across scenes. Init increments a stored session counter,
 * picks a platform tag and a store link, and requests a remote XML config. When the download
 * succeeds, the config's attributes override the frequency, start-session and reset-period values.
 * Each slot with an image and a url becomes an AdUnit unless that game is found installed.
 * SelectCurrentSlot then picks which unit to load as popupAd. Other code reads or sets the
 * displayed flag and can open the store link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
	public static CrossPromotion instance;

    //Customized parameters to change per game
    protected string gameIdentifier = "rollerpolar";

	protected string crossPromotionConfigFileURL = "http://www.ralnozo.example/interchange/crosspromotion/xml/";
	protected string moreRalnozoURL = "http://www.ralnozo.example/";

    //current session number
    protected int currentSession;
    protected int rollingCounter;
	
	//bool to show if the window is already up
    protected bool crossPromotionDisplayed;
	
	//cross promotion config parameters
	protected int frequency = 1;
	protected int startSessionThreshold = 1;
	protected int resetPeriod = 24;
	
	protected int currentSlotId = -1;

	[HideInInspector]
	public List<AdUnit> units = new List<AdUnit>();

	[HideInInspector]
	public AdUnit popupAd;

	// Ensure destroyed across scenes if multiple instances are created, i.e. leftover code in the scene
	private void Awake() {

		// Init runs only for the first copy, before instance is set, so the session counter goes
		// up once per launch rather than once per scene.
		if (!instance) {
			Init ();
			instance = this;
				DontDestroyOnLoad(this.gameObject);
		}
		else {
				Destroy(this.gameObject);
		}
	}

    void Init(){
        // currentSession keeps the value read before the increment, so the first launch is session
        // 0.
        currentSession = PlayerPrefs.GetInt( "crossPromotionSessionNumber", 0 );
        PlayerPrefs.SetInt ("crossPromotionSessionNumber", currentSession + 1);
        PlayerPrefs.Save ();
        //get the current timestamp
        DateTime reference = new DateTime(1970, 1, 1, 8 , 0 , 0, DateTimeKind.Utc);
        int timestamp = (int) (System.DateTime.UtcNow - reference).TotalSeconds;
        
		string platform = "browser";
		if (Application.platform == RuntimePlatform.Android) {
			platform = "play";
			moreRalnozoURL = "https://play.google.com/store/apps/developer?id=Ralnozo";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			platform = "ios";
			moreRalnozoURL = "https://itunes.apple.com/artist/ralnozo/id568079484";
		}
        WWW www = new WWW(crossPromotionConfigFileURL + "?app=" + gameIdentifier + "&type=" + platform + "&t=" + timestamp);
        StartCoroutine(WaitForXMLFileRequest(www));
    }

	// wait for www call before initializing XML config
	IEnumerator WaitForXMLFileRequest(WWW www){
		// Wait for download to complete
		yield return www;
		
		// Only proceed if there was no error
		if (www.error == null) {    
            // Parsing happens only on success. On a failed download, units stays empty,
            // currentSlotId stays -1 and no popup is loaded.
            LoadCrossPromotionParameters(www.text);
		}
	}

	//LoadCrossPromotionParameters
	private void LoadCrossPromotionParameters(string data){
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		// With a null resolver, external DTDs and entities are not fetched during parsing.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(data); // load the file.
	
		XmlNodeList crossPromotionNodes = xmlDoc.GetElementsByTagName("crossPromotion"); // array of the crossPromotion nodes.
		XmlNode crossPromotionNode = null;
		if (crossPromotionNodes.Count > 0) {
			crossPromotionNode = crossPromotionNodes.Item(0);
		}			

		// Each missing attribute, or a missing crossPromotion element, keeps its default:
		// frequency 1, start session 1, and a reset period of 24 hours.
		if (crossPromotionNode != null) {
			if (crossPromotionNode.Attributes.GetNamedItem("frequency") != null) {
				frequency = int.Parse(crossPromotionNode.Attributes.GetNamedItem("frequency").Value);
			}
			
			if(crossPromotionNode.Attributes.GetNamedItem("start") != null) {
				startSessionThreshold = int.Parse(crossPromotionNode.Attributes.GetNamedItem("start").Value);
			}
			
			if(crossPromotionNode.Attributes.GetNamedItem("reset") != null) {
				resetPeriod = int.Parse(crossPromotionNode.Attributes.GetNamedItem("reset").Value);
			}
		}
		
	
		//initialize AdUnits
		XmlNodeList slotNodes = xmlDoc.GetElementsByTagName("slot");
		foreach(XmlNode slotNode in slotNodes){
			// Slots without both image and url are skipped. Every other slot attaches an AdUnit
			// component to this object. If that slot's game is installed, the component stays
			// attached but is not added to units.
			if(slotNode.Attributes.GetNamedItem("image") != null && slotNode.Attributes.GetNamedItem("url") != null){

				AdUnit adunit = gameObject.AddComponent<AdUnit>();

				adunit.Init(slotNode.Attributes.GetNamedItem("url").Value, slotNode.Attributes.GetNamedItem("image").Value);

				if(slotNode.Attributes.GetNamedItem("urlScheme") != null){
					adunit.urlScheme = slotNode.Attributes.GetNamedItem("urlScheme").Value;
				}
				if(slotNode.Attributes.GetNamedItem("packageName") != null){
					adunit.packageName = slotNode.Attributes.GetNamedItem("packageName").Value;
				}

				//only load promotion if not already installed
				if(IsGameInstalled(adunit.urlScheme, adunit.packageName)){
					continue;
				}
				units.Add(adunit);            
            }
        }
		SelectCurrentSlot();
	}
	
	private void SelectCurrentSlot(){
        //get the current time 
        int previousSessionTimeStamp = PlayerPrefs.GetInt("crossPromotionLastSessionTime", 0);
        DateTime reference = new DateTime(1970, 1, 1, 8 , 0 , 0, DateTimeKind.Utc);
        int currentTime = (int) (System.DateTime.UtcNow - reference).TotalSeconds;

        // With no stored time, the previous value is 0 and the elapsed value is the whole count,
        // so the first qualifying session always resets.
        int secondsElapsed = currentTime - previousSessionTimeStamp;
		// A slot is chosen only on sessions at or after the start threshold that land on a
		// frequency step. For example, start 2 with frequency 3 picks sessions 2, 5 and 8. A
		// frequency of zero or less turns selection off.
		if( frequency > 0 && (currentSession - startSessionThreshold) % frequency == 0 && currentSession >= startSessionThreshold){
            // Within resetPeriod hours of the stored reset time, the stored rolling counter goes
            // up by one on each qualifying session and cycles through the units. After that period
            // it restarts at 0 and the reset time becomes now. For example, with 3 units and a
            // counter of 4, the slot is 4 % 3 = 1.
            if (secondsElapsed >= resetPeriod * 3600) {
                // Reset the timestamp
                PlayerPrefs.SetInt("crossPromotionLastSessionTime", currentTime);
                rollingCounter = 0;
            }
            else{
                //rolling counter
                rollingCounter = PlayerPrefs.GetInt("crossPromotionRollingCounter", -1) + 1;
            }
	        
	        PlayerPrefs.SetInt("crossPromotionRollingCounter", rollingCounter);
			if(units.Count > 0){
        		currentSlotId = rollingCounter % units.Count;
			}
		}

		// currentSlotId stays -1 when the session does not qualify or units is empty, and popupAd
		// is then left unset.
		if(currentSlotId >= 0){
			popupAd = units[currentSlotId];
			popupAd.Load();
		}
	}

    public void SetCrossPromotionDisplayed(bool value){
        crossPromotionDisplayed = value;
    }

    public bool GetCrossPromotionDisplayed(){
        return crossPromotionDisplayed;
    }
	
	
	/*
	* Utility functions
	*/
	public bool IsGameInstalled(string urlScheme, string packageName){
		// Android checks by package name and iOS by URL scheme. Other platforms always report not
		// installed, so every slot is kept.
		if (Application.platform == RuntimePlatform.Android) {
			return RalnozoUtils.IsAppInstalled(packageName);
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return RalnozoUtils.IsAppInstalled(urlScheme);
		}
		return false;
	}
	
	public void OpenMoreRalnozo(){
		//open url to app store
		if(moreRalnozoURL != null){
			Application.OpenURL(moreRalnozoURL);
		}
	}
}
