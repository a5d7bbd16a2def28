/*
 * Holds fixed ray directions for each corner. The vertical rays run mostly along x with a y tilt
 * of ±RayLeaning; the horizontal rays run mostly along y. CollisionRay pairs a direction with its
 * side.
 */
using System.Collections.Generic;
using Assets.Scripts.Behaviours;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public class CollisionRay
    {
        public Vector2 Direction;
        public Position Side;
    }

    public static class RaycastHelper
    {
        /// <summary>
        /// The initialisers can use RayLeaning despite its later declaration, because it is a
        /// compile-time constant.
        /// </summary>
        public static Dictionary<Position, Vector2> VerticalRays = new Dictionary<Position, Vector2>
        {
            {Position.TopLeft, new Vector2(1, -RayLeaning)},
            {Position.BottomLeft, new Vector2(1, RayLeaning)},
            {Position.TopRight, new Vector2(-1, -RayLeaning)},
            {Position.BottomRight, new Vector2(-1, RayLeaning)}
        };

        public static Dictionary<Position, Vector2> HorizontalRays = new Dictionary<Position, Vector2>
        {
             {Position.TopLeft, new Vector2(-RayLeaning, 1)},
             {Position.BottomLeft, new Vector2(-RayLeaning, -1)},
             {Position.TopRight, new Vector2(RayLeaning, 1)},
             {Position.BottomRight, new Vector2(RayLeaning, -1)}
        };

        public const float RayLeaning = 0.6f;
    }
}
