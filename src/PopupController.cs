/*
 * Shows a cross-promotion popup once CrossPromotion has an ad image that has not yet been
 * displayed. ShowPopup builds the sprite and collider and starts a fade-in of the image, overlay,
 * close button and frame together. While the popup is visible, Update eases the opacity toward its
 * target. Releasing on the close button fades it out; releasing on the image opens the ad's
 * address, logs a click and fades it out too. Once opacity falls below 0.05 on the way out, all
 * four renderers are disabled, which stops the per-frame handling.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {

	public GameObject overlay;
	public GameObject closeButton;
	public GameObject frame;
	public Sprite[] closeButtonStates;
	
	protected float opacity;
	protected float targetOpacity;
	protected bool fingerDown;
	protected string url = "http://www.gamestudio.example";

	// Use this for initialization
	void Start () {
		
		Vector3 originalScale = new Vector3(0, 0, 0);
		// Places the popup at the world origin.
		transform.position = originalScale;
	}

	
	// Update is called once per frame
	void Update () {
		if (CrossPromotion.instance.popupAd != null && CrossPromotion.instance.popupAd.image != null) {
			if (!CrossPromotion.instance.GetCrossPromotionDisplayed()) {
				ShowPopup();
				CrossPromotion.instance.SetCrossPromotionDisplayed(true);
				// The displayed flag is set straight away, so the popup is shown only once per
				// displayed flag.
				url = CrossPromotion.instance.popupAd.url;

				AdsManager.instance.forceCrossPromotion = false;
				AdsManager.instance.popUpDisplayed = true;
			}
		}

		if( GetComponent<Renderer>().enabled ) {

			// Each frame moves a quarter of the remaining gap: going 0 to 1 gives 0.25, 0.4375,
			// 0.578, and so on. The speed depends on frame rate.
			opacity += ( targetOpacity - opacity ) * 0.25f;
			
			// Easing never reaches 0 exactly, so the fade-out ends at this threshold.
			if( opacity < 0.05f && targetOpacity == 0 ) {
				GetComponent<Renderer>().enabled = false;
				overlay.GetComponent<Renderer>().enabled = false;
				closeButton.GetComponent<Renderer>().enabled = false;
				frame.GetComponent<Renderer>().enabled = false;
				opacity = 0;
			}
		
			SetOpacity( opacity );
			Vector2 feelerPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if( Input.GetMouseButtonDown(0) ) {
				// A release counts only after a press has been seen while the popup is visible.
				fingerDown = true;
			}
			
			SpriteRenderer btn_sr = closeButton.GetComponent<Renderer>() as SpriteRenderer;
			// The button resets to its normal sprite every frame and shows the pressed sprite only
			// while held over it.
			btn_sr.sprite = closeButtonStates[0];
			if( closeButton.GetComponent<Collider2D>() && closeButton.GetComponent<Collider2D>().OverlapPoint( feelerPos ) ) {
				if( Input.GetMouseButton(0) ) {
					btn_sr.sprite = closeButtonStates[1];
				}  else if ( Input.GetMouseButtonUp( 0 ) && fingerDown ) {
					// Returning here stops the same release from also counting as a tap on the
					// image below.
					HidePopup();
					btn_sr.sprite = closeButtonStates[0];
					return;
				}
			}
			
			// The image tap uses the BoxCollider2D that ShowPopup adds.
			if( Input.GetMouseButtonUp( 0 ) && fingerDown && GetComponent<Collider2D>() && GetComponent<Collider2D>().OverlapPoint( feelerPos ) ) {
					Application.OpenURL(url);
					AnalyticsManager.sendEvent( AnalyticsManager.CAT_MARKETING, AnalyticsManager.CROSSPROMO_CLICKED, null );
					HidePopup();				
			}
		}
	}
	
	void ShowPopup() {
		GetComponent<Renderer>().enabled = true;
		overlay.GetComponent<Renderer>().enabled = true;
		closeButton.GetComponent<Renderer>().enabled = true;
		frame.GetComponent<Renderer>().enabled = true;
		
		Texture2D texture = CrossPromotion.instance.popupAd.image;
		SpriteRenderer sr = GetComponent<Renderer>() as SpriteRenderer;
		texture.filterMode = FilterMode.Point;
		// The sprite uses the full texture at 100 pixels per unit with a centred pivot, and the
		// collider below is sized to its bounds.
		sr.sprite = Sprite.Create( texture, new Rect( 0, 0, texture.width, texture.height ), new Vector2( 0.5f, 0.5f ), 100f );
		
		transform.localScale = new Vector3(1,1,1);
		BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(sr.sprite.bounds.size.x, sr.sprite.bounds.size.y);
		
		opacity = 0;
		targetOpacity = 1;
		SetOpacity(opacity);

		AnalyticsManager.sendEvent( AnalyticsManager.CAT_MARKETING, AnalyticsManager.CROSSPROMO_SHOWN, null );
	}

	void HidePopup() {
		targetOpacity = 0;
	}
	
	void SetOpacity( float value ) {
		SpriteRenderer overlay_sr = overlay.GetComponent<Renderer>() as SpriteRenderer;
		// The overlay peaks at 60% alpha; the other three parts reach full opacity.
		overlay_sr.color = new Color(1,1,1,0.6f*value);
		SpriteRenderer sr = GetComponent<Renderer>() as SpriteRenderer;
		sr.color = new Color(1,1,1,1*value);
		SpriteRenderer btn_sr = closeButton.GetComponent<Renderer>() as SpriteRenderer;
		btn_sr.color = new Color(1,1,1,1*value);
		SpriteRenderer frame_sr = frame.GetComponent<Renderer>() as SpriteRenderer;
		frame_sr.color = new Color(1,1,1,1*value);
	}
}
