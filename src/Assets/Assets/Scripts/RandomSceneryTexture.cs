/*
 * In the editor, assigns a random sprite from the array, and optionally a random horizontal flip,
 * to the SpriteRenderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomSceneryTexture : MonoBehaviour
{
    public Sprite[] sprites;
    public bool shouldFlip;
    private SpriteRenderer sprRend;
    void Start()
    {
        // Runs only outside play mode, so the choice is made while editing and is not rolled again
        // when the game runs.
        if (!Application.isPlaying)
        {
            sprRend = GetComponent<SpriteRenderer>();
            sprRend.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
            if (shouldFlip) {
                sprRend.flipX = UnityEngine.Random.Range(0f, 1f) < 0.5f;
            }
        }
    }
}
