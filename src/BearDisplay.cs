/*
 * Plays the chosen bear's sprite animations on its SpriteRenderer. Awake gathers the inspector
 * arrays of each animation kind into lists that share one bear order, and turns
 * GameController.bearType into a single index into all of them. setAnim is called with a
 * PlayerControl animation constant and the game speed, and picks the current array and frame rate.
 * Update then derives the frame from elapsed time, plays alternating footsteps while running, and
 * sets animOver when a one-shot crash animation reaches its last frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class BearDisplay : MonoBehaviour {
    public Sprite[] runBear, runBareBear, runGummyGreenBear, runGummyOrangeBear, runGummyRedBear, runGrizzlyBear, runKualaBear, runPandaBear, runTeddyBear;

    public Sprite[] run2Bear, run2BareBear, run2GummyGreenBear, run2GummyOrangeBear, run2GummyRedBear, run2GrizzlyBear, run2KualaBear, run2PandaBear, run2TeddyBear;

    public Sprite[] jumpBear, jumpBareBear, jumpGummyGreenBear, jumpGummyOrangeBear, jumpGummyRedBear, jumpGrizzlyBear, jumpKualaBear, jumpPandaBear, jumpTeddyBear;

    public Sprite[] jump2Bear, jump2BareBear, jump2GummyGreenBear, jump2GummyOrangeBear, jump2GummyRedBear, jump2GrizzlyBear, jump2KualaBear, jump2PandaBear, jump2TeddyBear;

    public Sprite[] jumpDownBear, jumpDownBareBear, jumpDownGummyGreenBear, jumpDownGummyOrangeBear, jumpDownGummyRedBear, jumpDownGrizzlyBear, jumpDownKualaBear, jumpDownPandaBear, jumpDownTeddyBear;

    public Sprite[] doubleBear, doubleBareBear, doubleGummyGreenBear, doubleGummyOrangeBear, doubleGummyRedBear, doubleGrizzlyBear, doubleKualaBear, doublePandaBear, doubleTeddyBear;

    public Sprite[] smackTreeBear, smackTreeBareBear, smackTreeGummyGreenBear, smackTreeGummyOrangeBear, smackTreeGummyRedBear, smackTreeGrizzlyBear, smackTreeKualaBear, smackTreePandaBear, smackTreeTeddyBear;

    public Sprite[] smackRockBear, smackRockBareBear, smackRockGummyGreenBear, smackRockGummyOrangeBear, smackRockGummyRedBear, smackRockGrizzlyBear, smackRockKualaBear, smackRockPandaBear, smackRockTeddyBear;

    public Sprite[] smackBirdBear, smackBirdBareBear, smackBirdGummyGreenBear, smackBirdGummyOrangeBear, smackBirdGummyRedBear, smackBirdGrizzlyBear, smackBirdKualaBear, smackBirdPandaBear, smackBirdTeddyBear;

    /// <summary>
    /// One list per animation kind, all read with the same _index. Awake must add the bears in the
    /// same order to every list (standard, Kuala, three gummy colours, Teddy, Panda, Grizzly,
    /// Bare), or a bear would show another bear's frames.
    /// </summary>
    List<Sprite[]> _run = new List<Sprite[]>();
    List<Sprite[]> _run2 = new List<Sprite[]>();
    List<Sprite[]> _jump = new List<Sprite[]>();
    List<Sprite[]> _jump2 = new List<Sprite[]>();
    List<Sprite[]> _jumpDown = new List<Sprite[]>();
    List<Sprite[]> _double = new List<Sprite[]>();
    List<Sprite[]> _smackTree = new List<Sprite[]>();
    List<Sprite[]> _smackRock = new List<Sprite[]>();
    List<Sprite[]> _smackBird = new List<Sprite[]>();

    /// <summary>
    /// Frames per second of the current animation; setAnim replaces it through updateFPS using the
    /// game speed.
    /// </summary>
    int fps = 10;

    Sprite[] _curAnim;

    int _f;
    float animTime;
    /// <summary>
    /// _oneshot holds the animation on its last frame instead of looping; animOver is public so a
    /// caller can poll for that frame.
    /// </summary>
    bool _oneshot;
    public bool animOver;
    bool _running;

    SpriteRenderer sr;

    int _index;
    /// <summary>
    /// Alternates the two footstep sounds so each plays once per run cycle, not on every Update
    /// that stays on the same frame.
    /// </summary>
    bool footSFXAlt;

    void Awake() {
        // grab sprite renderer component
        sr = GetComponent<Renderer>() as SpriteRenderer;

        _oneshot = false;

        // populate list of run animations
        _run.Add(runBear);
        _run.Add(runKualaBear);
        _run.Add(runGummyGreenBear);
        _run.Add(runGummyOrangeBear);
        _run.Add(runGummyRedBear);
        _run.Add(runTeddyBear);
        _run.Add(runPandaBear);
        _run.Add(runGrizzlyBear);
        _run.Add(runBareBear);

        // populate list of run2 animations
        _run2.Add(run2Bear);
        _run2.Add(run2KualaBear);
        _run2.Add(run2GummyGreenBear);
        _run2.Add(run2GummyOrangeBear);
        _run2.Add(run2GummyRedBear);
        _run2.Add(run2TeddyBear);
        _run2.Add(run2PandaBear);
        _run2.Add(run2GrizzlyBear);
        _run2.Add(run2BareBear);

        // populate list of jump animations
        _jump.Add(jumpBear);
        _jump.Add(jumpKualaBear);
        _jump.Add(jumpGummyGreenBear);
        _jump.Add(jumpGummyOrangeBear);
        _jump.Add(jumpGummyRedBear);
        _jump.Add(jumpTeddyBear);
        _jump.Add(jumpPandaBear);
        _jump.Add(jumpGrizzlyBear);
        _jump.Add(jumpBareBear);

        // populate list of jump2 animations
        _jump2.Add(jump2Bear);
        _jump2.Add(jump2KualaBear);
        _jump2.Add(jump2GummyGreenBear);
        _jump2.Add(jump2GummyOrangeBear);
        _jump2.Add(jump2GummyRedBear);
        _jump2.Add(jump2TeddyBear);
        _jump2.Add(jump2PandaBear);
        _jump2.Add(jump2GrizzlyBear);
        _jump2.Add(jump2BareBear);


        // populate list of jumpDown animations
        _jumpDown.Add(jumpDownBear);
        _jumpDown.Add(jumpDownKualaBear);
        _jumpDown.Add(jumpDownGummyGreenBear);
        _jumpDown.Add(jumpDownGummyOrangeBear);
        _jumpDown.Add(jumpDownGummyRedBear);
        _jumpDown.Add(jumpDownTeddyBear);
        _jumpDown.Add(jumpDownPandaBear);
        _jumpDown.Add(jumpDownGrizzlyBear);
        _jumpDown.Add(jumpDownBareBear);

        // populate list of double animations
        _double.Add(doubleBear);
        _double.Add(doubleKualaBear);
        _double.Add(doubleGummyGreenBear);
        _double.Add(doubleGummyOrangeBear);
        _double.Add(doubleGummyRedBear);
        _double.Add(doubleTeddyBear);
        _double.Add(doublePandaBear);
        _double.Add(doubleGrizzlyBear);
        _double.Add(doubleBareBear);

        // populate list of smackTree animations
        _smackTree.Add(smackTreeBear);
        _smackTree.Add(smackTreeKualaBear);
        _smackTree.Add(smackTreeGummyGreenBear);
        _smackTree.Add(smackTreeGummyOrangeBear);
        _smackTree.Add(smackTreeGummyRedBear);
        _smackTree.Add(smackTreeTeddyBear);
        _smackTree.Add(smackTreePandaBear);
        _smackTree.Add(smackTreeGrizzlyBear);
        _smackTree.Add(smackTreeBareBear);

        // populate list of smackRock animations
        _smackRock.Add(smackRockBear);
        _smackRock.Add(smackRockKualaBear);
        _smackRock.Add(smackRockGummyGreenBear);
        _smackRock.Add(smackRockGummyOrangeBear);
        _smackRock.Add(smackRockGummyRedBear);
        _smackRock.Add(smackRockTeddyBear);
        _smackRock.Add(smackRockPandaBear);
        _smackRock.Add(smackRockGrizzlyBear);
        _smackRock.Add(smackRockBareBear);

        // populate list of smackBird animations
        _smackBird.Add(smackBirdBear);
        _smackBird.Add(smackBirdKualaBear);
        _smackBird.Add(smackBirdGummyGreenBear);
        _smackBird.Add(smackBirdGummyOrangeBear);
        _smackBird.Add(smackBirdGummyRedBear);
        _smackBird.Add(smackBirdTeddyBear);
        _smackBird.Add(smackBirdPandaBear);
        _smackBird.Add(smackBirdGrizzlyBear);
        _smackBird.Add(smackBirdBareBear);

        // Maps the bear type onto list positions. The gummy bear has three colour entries, so it
        // gets an offset from Utils.randomDistribution, and every type above it skips the two
        // extra gummy slots. For example, if BEAR_GUMMY were 2, type 3 would become index 5, the
        // Teddy entry.
        _index = GameController.bearType;

        if (_index == GameController.BEAR_GUMMY) {
            _index += Utils.randomDistribution(0, 2, 1);
        }
        else if (_index > GameController.BEAR_GUMMY) {
            _index += 2;
        }
        // Gives Update an array to read before setAnim is first called.
        _curAnim = _run[_index];
    }

    // Use this for initialization
    void Start() {
        animTime = 0f;
        footSFXAlt = false;
    }

    // Update is called once per frame
    void Update() {
        animTime += Time.deltaTime;
        // Looping animations always advance; a one-shot advances only until its last frame and
        // then stays there. The frame comes straight from elapsed time, so a slow frame skips
        // sprites: at fps 10 and animTime 0.35 the frame is 3, and with 4 sprites it wraps to 0 at
        // 0.4.
        if (!_oneshot || (_oneshot && _f < _curAnim.Length - 1)) {
            _f = (int)(animTime * fps);
            _f = _f % _curAnim.Length;
            sr.sprite = _curAnim[_f];
        }
       

        // footstep_1 plays on frame 0 and footstep_2 on frame 3. footSFXAlt lets each play once
        // per pass even while the frame stays the same over several Updates, and footstep_2 is
        // heard only if the run animation reaches frame 3.
        if (_running) {
            if (_f == 0) {
                if (!footSFXAlt) {
                    footSFXAlt = true;
                    SoundManager.PlaySFX(SoundManager.SFXTypes.footstep_1, 0.2f, 1f);
                }

            }
            else if (_f == 3 && footSFXAlt) {
                footSFXAlt = false;
                SoundManager.PlaySFX(SoundManager.SFXTypes.footstep_2, 0.2f, 1f);
            }
        }

        // Checked after the frame update, so animOver is set on the same Update that shows the
        // last frame.
        if ( _oneshot && _f == _curAnim.Length - 1) {
            animOver = true;
        }
    }

    /// <summary>
    /// Restarts playback from frame 0 and clears the one-shot, finished and running flags first, so
    /// nothing carries over from the previous animation. Only ROCK and BIRD are one-shot; an
    /// unknown animType keeps the previous array but restarts it.
    /// </summary>
    public void setAnim(int animType, float speed) {
        _f = 0;
        animTime = 0;
        _oneshot = false;
        animOver = false;
        _running = false;

        updateFPS(speed);

        if (animType == PlayerControl.RUN) {
            _running = true;
            // The flag is consumed here: the alternate run plays once and the flag is cleared, so
            // the next RUN uses the normal run unless it is set again.
            if (PlayerControl.isScared) {
                _curAnim = _run2[_index];
                PlayerControl.isScared = false;
            }
            else {
                _curAnim = _run[_index];
            }
        }
        else if (animType == PlayerControl.JUMP) {
            // Range with int arguments excludes the maximum, so r is 0 or 1 and both jump variants
            // are equally likely.
            int r = UnityEngine.Random.Range(0, 2);
            if (r == 0) {
                _curAnim = _jump[_index];
            }
            else {
                _curAnim = _jump2[_index];
            }
        }
        else if (animType == PlayerControl.FALL) {
            _curAnim = _jumpDown[_index];
        }
        else if (animType == PlayerControl.DOUBLE) {
            _curAnim = _double[_index];
        }
        else if (animType == PlayerControl.TREE) {
            _curAnim = _smackTree[_index];
        }
        else if (animType == PlayerControl.ROCK) {
            _curAnim = _smackRock[_index];
            _oneshot = true;
        }
        else if (animType == PlayerControl.BIRD) {
            _curAnim = _smackBird[_index];
            _oneshot = true;
        }
    }

    public void updateFPS(float gameSpeed) {
        // Ten times the game speed, rounded down: speed 1.65 gives 16 fps. Any speed under 0.1
        // gives 0, which holds the animation on frame 0.
        fps = Mathf.FloorToInt(gameSpeed * 10f);
    }

}
