/*
 * Extension helpers that scale a UI2DSprite to fit a square while keeping its width-to-height
 * ratio.
 */
using UnityEngine;

public static class SpriteSize
{
    private const int SPECIAL_GIFT_SIZE = 200;

    // fits the sprite into a size x size square, keeping its aspect
    public static void SetMiddle(this UI2DSprite sprite, int size)
    {
        sprite.MakePixelPerfect();
        // A sprite with no positive size gives no ratio, so it fills the whole square.
        if (sprite.width <= 0 || sprite.height <= 0)
        {
            sprite.width = size;
            sprite.height = size;
        }
        else if (sprite.width > sprite.height)
        {
            // With size 200, a 400 x 100 sprite becomes 200 x 50. The cast truncates, so 300 x 100
            // gives a height of 66, not 67.
            sprite.height = (int)((float)sprite.height / (float)sprite.width * size);
            sprite.width = size;
        }
        else
        {
            sprite.width = (int)((float)sprite.width / (float)sprite.height * size);
            sprite.height = size;
        }
    }

    public static void SetSpecialGiftSize(UI2DSprite sprite)
    {
        SetMiddle(sprite, SPECIAL_GIFT_SIZE);
    }
}
