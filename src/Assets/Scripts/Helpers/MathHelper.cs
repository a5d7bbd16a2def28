/*
 * Turns a vector's direction into non-negative whole degrees; for example, (0, -1) gives -90,
 * shifted to 270.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public static class MathHelper
    {
        public static int PointToDegrees(float x, float y)
        {
            float val = (float)Math.Atan2(y, x)*Mathf.Rad2Deg;

            if (val < 0)
            {
                val = 360.0f + val;
            }

            return (int) val;
        }
    }
}
