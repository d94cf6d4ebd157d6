/*
 * Each frame scales the sprite uniformly so its width spans the main orthographic camera's visible
 * width.
 */
using UnityEngine;

public class FitToWidth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        fitCameraWidth();
    }

    private void fitCameraWidth()
    {

        SpriteRenderer spriteRenderer = (SpriteRenderer)GetComponent("Renderer");
        if (spriteRenderer == null) { return; }

        spriteRenderer.sprite.texture.filterMode = FilterMode.Point;

        double spriteWidth = spriteRenderer.sprite.bounds.size.x;
        Debug.Log("width: " + spriteWidth);

        // Visible width is twice orthographicSize times the aspect ratio: size 5 on 1920 by 1080
        // gives about 17.78 units, so a sprite 4 units wide gets scale about 4.44.
        var screenWidth = (double)Camera.main.orthographicSize * 2.0 / Screen.height * Screen.width;
        // Sprite bounds ignore the transform's scale, so the result does not compound across
        // frames.
        transform.localScale = (Vector2.one * (float)(screenWidth / spriteWidth));
    }

    /// <summary>
    /// Scales so the sprite's width equals the camera's visible height.
    /// </summary>
    private void fitCameraHeight()
    {

        SpriteRenderer spriteRenderer = (SpriteRenderer)GetComponent("Renderer");
        if (spriteRenderer == null) { return; }

        spriteRenderer.sprite.texture.filterMode = FilterMode.Point;

        var spriteWidth = spriteRenderer.sprite.bounds.size.x;
        var screenHeight = (double)Camera.main.orthographicSize * 2.0;
        transform.localScale = (Vector2.one * (float)(screenHeight / spriteWidth));
    }

}
