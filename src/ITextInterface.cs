/*
 * Renders a string into a new Texture2D of the given pixel width and height, using a FontType,
 * scale, color and centering flag. The overloads add a position offset, a drop shadow with its own
 * color and distance, or an outline with its own color and thickness.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    //*************************************************************************
    public interface ITextInterface
    {
        Texture2D CreateText(FontType font, int width, int height, float scale,
            string text, bool centered, Color color);

        Texture2D CreateText(FontType font, int width, int height, float scale,
            string text, bool centered, Color color,
            Vector2 offset);

        Texture2D CreateTextShadow(FontType font, int width, int height,
            float shadowOffset, float scale, string text,
            bool centered, Color color, Color shadowColor, Vector2 offset);

        Texture2D CreateTextOutline(FontType font, int width, int height,
            float outline, float scale, string text,
            bool centered, Color color, Color outlineColor, Vector2 offset);
    }
}
