/*
 * Sets a type code from the GameObject's name when it is named ButtonPlay.
 */
using UnityEngine;

public class ButtonClickControl : MonoBehaviour {

	int _type;
    int PLAY;

    // Use this for initialization
    void Start() {
        if (gameObject.name == "ButtonPlay") {
            _type = PLAY;
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
