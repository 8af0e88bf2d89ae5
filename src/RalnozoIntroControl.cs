/*
 * Plays the intro one frame at a time from sprites loaded out of Resources. Each frame has its own
 * hold time, and sounds are cued to chosen frames. The Game scene loads two seconds after the last
 * frame. A click or tap skips the intro. Start also asks the native plugin to load an ad with the
 * platform's ad unit ID, so the ad can load while the intro plays.
 */
using UnityEngine;

public class RalnozoIntroControl : MonoBehaviour
{
    private Sprite[] _sprites;
    /// <summary>
    /// _gap is the base time per frame, 0.1 s at 10 fps; _time counts down to the next frame
    /// change.
    /// </summary>
    private float _gap = 0;
    private float _time = 0;
    private int _index = 0;
    private int _prevIndex = 0;
    private SpriteRenderer _sr;

    /// <summary>
    /// Seconds the last frame stays up before the Game scene loads.
    /// </summary>
    private float _endPause = 2f;

    private int numFrames = 31;
    private int fps = 10;

    private void Awake()
    {
        _sr = GetComponent<Renderer>() as SpriteRenderer;
        _sprites = new Sprite[numFrames];

        // The resource files are numbered from 1 but stored from index 0; a missing file leaves a
        // null sprite in its slot.
        for (int i = 1; i <= numFrames; i++)
        {
            _sprites[i - 1] = Resources.Load<Sprite>("RalnozoIntro/bear_intro" + i);
        }
    }
    private void Start()
    {
        _gap = 1f / fps;
        _index = 0;
        _prevIndex = 0;
        // The first frame is held for eight gaps, which is 0.8 s.
        _time = _gap * 8;

        _sr.sprite = _sprites[_index];

        if (GameSettings.getPlatform() == GameSettings.PlatformTypes.ios)
        {
            RalnozoUtils.LoadAd(GameSettings.IOS_ADMOB_ID);
        }
        else if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android)
        {
            RalnozoUtils.LoadAd(GameSettings.GOOGLE_ADMOB_ID);
        }
    }
    private void Update()
    {
        // Skip intro
        if (Input.GetMouseButtonUp(0))
        {
            // On web a click calls a page script function with an external address; on other
            // platforms it goes straight to the Game scene.
            if (GameSettings.getPlatform() == GameSettings.PlatformTypes.web)
                Application.ExternalCall("openExternalURL","http://www.ralnozo.example");
            else
                Application.LoadLevel("Game");

            return;
        }

        // With 31 frames the last index is 30. From here on nothing advances, and only the end
        // pause counts down.
        if (_index == numFrames - 1)
        {
            _endPause -= Time.deltaTime;
            if (_endPause <= 0)
            {
                Application.LoadLevel("Game");
            }
            return;
        }

        _time -= Time.deltaTime;
        // _time is set again instead of carried over, so any time past zero is dropped.
        if (_time <= 0)
        {
            _index++;
            _sr.sprite = _sprites[_index];
            gapManager();

            if (_index == 30)
                SoundManager.PlaySFX(SoundManager.SFXTypes.ralnozo, 1f, 1f, false, false);
        }

        // Sounds play only on the frame where the index has just changed, so each cue fires once.
        if (_prevIndex != _index)
        {
            if (_index == 1)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_gasp, 0.8f, 1.1f, false, false);
            }
            else if (_index == 3)
            {
                // Nothing
            }
            else if (_index == 6)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_gasp, 0.9f, 1.2f, false, false);
            }
            else if (_index == 10)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_blow, 0.8f, 1f, false, false);
            }
            else if (_index == 16)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_blow, 0.8f, 0.9f, false, false);
            }
            else if (_index == 19)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_gasp, 1f, 1.6f, false, false);
            }
            else if (_index == 20)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_sneeze, 1f, 1.2f, false, false);
            }
            else if (_index == 22)
            {
                SoundManager.PlaySFX(SoundManager.SFXTypes.bear_die_groan, 1f, 1.7f, false, false);
            }
        }

        _prevIndex = _index;
    }
    private void gapManager()
    {
        // Hold times: frames 4 and 9 stay 0.8 s, frames 13, 15, 17 and 18 stay 0.4 s, frame 21
        // stays 0.2 s and all other frames 0.1 s.
        if (_index == 4 || _index == 9) _time = _gap * 8;
        else if (_index == 13 || _index == 15 || _index == 17 || _index == 18) _time = _gap * 4;
        else if (_index == 21) _time = _gap * 2;
        else _time = _gap;
    }
}
