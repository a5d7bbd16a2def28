/*
 * Camera follower for arcade mode that stays on x = 0 and tracks only the target's height.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class ArcadeCameraController : CameraController
    {
        protected override void FollowTarget()
        {
            transform.position = Vector3.SmoothDamp(transform.position,
                new Vector3(0, Target.position.y, -Zoom), ref velocity, DampDelay);
        }

        public override void MoveTo(Vector2 destination, int speed)
        {
            // Zeroing x keeps scripted moves on the same vertical line the follow logic uses.
            destination.x = 0;
            base.MoveTo(destination, speed);
        }
    }
}
