/*
 * One cross-promotion slot: the link it opens, how to tell whether that game is installed, and
 * its image, downloaded by Load.
 */
using System.Collections;
using UnityEngine;

public class AdUnit : MonoBehaviour {

	public string url;
	public string urlScheme;
	public string packageName;
	public Texture2D image;

	private string _imageURL;

	public void Init(string url, string imageURL) {
		this.url = url;
		_imageURL = imageURL;
	}

	public void Load() {
		StartCoroutine(LoadImage());
	}

	IEnumerator LoadImage() {
		WWW www = new WWW(_imageURL);
		yield return www;
		if (www.error == null) {
			image = www.texture;
		}
	}
}
