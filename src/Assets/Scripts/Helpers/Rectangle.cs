/*
 * Axis-aligned rectangle built from its centre. Corrner is the left edge at the top when y points
 * up; for example, width 4, height 2 and centre (0,0) give (-2, 1).
 */
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public class Rectangle
    {
        public Vector2 Size;

        public Vector2 Corrner;

        public Vector2 Center;

        public static Rectangle CreateRectangle(float width, float height, float centerX, float centerY)
        {
            var result = new Rectangle
            {
                Size = new Vector2(width, height),
                Corrner = new Vector2(centerX - width/2, centerY + height/2),
                Center = new Vector2(centerX, centerY)
            };

            return result;
        }
    }

    public class PlayerMaskPosition
    {
        public Vector2 PlayerPos;
        public Vector2 MaskPos;
    }
}
