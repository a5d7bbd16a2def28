using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// While active, shoots a Spike every Interval seconds that flies Distance in Direction and is
    /// destroyed where it lands.
    /// </summary>
    public class SpikeShooterBehaviour : MonoBehaviour
    {
        public bool IsActive;
        public GameObject Spike;
        public float Interval = 1;
        public Direction Direction = Direction.Top;
        public float Distance = 5;
        public int Speed = 500;

        protected Timer _timer;

        private void Update()
        {
            if (!IsActive)
                return;

            // The first spike leaves as soon as the shooter is active.
            _timer.Update();
            if (!_timer.IsStarted)
            {
                Shoot();
                _timer.Start(Interval);
            }
        }

        protected void Shoot()
        {
            var spike = Instantiate(Spike);
            spike.transform.position = transform.position;
            spike.layer = LayerMask.NameToLayer("Deadly");

            // The mover reads its start in its own Start, so these settings are in place before it.
            var mover = spike.GetComponent<MovingObjectBehaviour>();
            mover.Target = spike;
            mover.Direction = Direction;
            mover.Distance = Distance;
            mover.Speed = Speed;
            mover.IsCyclic = false;
            mover.OneCicle = false;
            mover.ReachedDestination += (sender, args) => Destroy(spike);
        }

        public static void Activate(string name)
        {
            GameObject.Find(name).GetComponent<SpikeShooterBehaviour>().IsActive = true;
        }
    }
}
