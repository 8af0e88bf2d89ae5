/*
 * Loops the sprites assigned in the inspector at 15 frames per second, choosing the frame from the
 * time since the level loaded, so it keeps no counter.
 */
using UnityEngine;

public class NewStarAnim : MonoBehaviour
{
    public Sprite[] sprites;
    private SpriteRenderer _sr;
    private int fps = 15;

    private void Awake()
    {
        _sr = GetComponent<Renderer>() as SpriteRenderer;
    }
    private void Start()
    {

    }
    private void Update()
    {
        int i = (int)(Time.timeSinceLevelLoad * fps);
        // An empty sprites array makes this modulo throw.
        i = i % sprites.Length;
        _sr.sprite = sprites[i];
    }
}
