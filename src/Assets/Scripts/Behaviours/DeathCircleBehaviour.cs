/*
 * Runs a hazard as a timed loop: harmless while collapsed and charging, then deadly while the
 * spikes expand, hold and shrink back. Start finds the child objects, records their rest scale and
 * angle, and enters either the delay state or the first cycle state. Update advances the shared
 * _timer and calls SwitchNextState whenever it finishes, animating the spikes and the charge
 * circle in between. Each step in SwitchNextState starts the timer for the state it enters and
 * sets the spikes' layer, which decides whether they are deadly. TurnOff and Activate let other
 * code stop the loop or let it update again.
 */
using Assets.Scripts.Behaviours;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class DeathCircleBehaviour : MonoBehaviour
    {

        public enum State
        {
            Collapsed,
            Expanding,
            Expanded,
            Collapsing,
            InitialDelay
        }

        /// <summary>
        /// Spike x and y scale when fully out; the collapsed size is whatever the Spikes child had
        /// at Start.
        /// </summary>
        protected const float ExpandScale = 3.2f;

        /// <summary>
        /// Degrees the charge circle turns while charging, and turns back while deadly.
        /// </summary>
        protected const float ChargeCircleAngle = 80;

        public DeathCircleBehaviour.State CurrentState { get; set; }

        public bool IsActive = true;

        public bool IsDeadly = false;

        public float ChargeTime = 3;

        public float Duration = 1;

        public float ExpandTime = 0.2f;

        public float InitialDelay = 0;

        /// <summary>
        /// Degrees per second for the decorative State children, which spin only while the circle
        /// is harmless.
        /// </summary>
        protected int stateRotationSpeed = 100;

        protected GameObject[] states;

        private GameObject _spikes;

        protected GameObject chargeCircle;

        protected Timer _timer;

        /// <summary>
        /// Degrees per second for the charge circle: positive while collapsed, negative while
        /// expanded and collapsing, and zero until the first state change sets it.
        /// </summary>
        protected float rotationSpeed;

        protected Vector3 defaultSpikeScale;

        protected float defaultChargeCircleAngle;

        /// <summary>
        /// Scale change per second applied to x and y during Expanding and Collapsing; its sign
        /// decides grow or shrink.
        /// </summary>
        protected float spikeScaleSpeed;

        protected bool _turnedOff = false;

        public void Start()
        {
            states = new GameObject[3];
            states[0] = Utility.GetChildObject(gameObject, "State1");
            states[1] = Utility.GetChildObject(gameObject, "State2");
            states[2] = Utility.GetChildObject(gameObject, "State3");
            _spikes = Utility.GetChildObject(gameObject, "Spikes");
            chargeCircle = Utility.GetChildObject(gameObject, "ChargeCircle");
            defaultSpikeScale = _spikes.transform.localScale;
            // Rest angle that the charge circle is put back to on every collapse and on TurnOff.
            defaultChargeCircleAngle = chargeCircle.transform.localRotation.eulerAngles.z;
            _timer = new Timer();
            // A delay below 0.01 s counts as none. The state is set to the one before the wanted
            // state so that SwitchNextState enters it: deadly goes Expanding → Expanded, harmless
            // goes Collapsing → Collapsed.
            if (InitialDelay < 0.01f)
            {
                CurrentState = IsDeadly ? State.Expanding : State.Collapsing;
                _spikes.layer = IsDeadly 
                    ? LayerMask.NameToLayer("Deadly") 
                    : LayerMask.NameToLayer("Circles");
                SwitchNextState();
            }
            else
            {
                CurrentState = State.InitialDelay;
                _timer.Start(InitialDelay);
            } 

            // For a circle that starts deadly, ExpandNow also turns the charge circle to its
            // charged angle, which the Expanded step does not do; with a delay, the spikes are
            // fully out during the delay as well.
            if (IsDeadly)
            {
                _spikes.layer = LayerMask.NameToLayer("Deadly");
                ExpandNow();
            }
            else
            {
                _spikes.layer = LayerMask.NameToLayer("Circles");
            }
        } 

        public void Update()
        {
            if (!IsActive)
                return;

            _timer.Update();
            // Once the state's time is up the next state begins; the scale and rotation steps
            // below run only on frames where it is not.
            if (_timer.IsFinished)
            {
                SwitchNextState();
            }
            else
            {
                // Linear grow or shrink; e.g. rest scale 1 and ExpandTime 0.2 give (3.2 − 1) / 0.2
                // = 11 per second, and the next state change snaps to the exact scale.
                if (CurrentState == State.Expanding || CurrentState == State.Collapsing)
                {
                    var scale = spikeScaleSpeed*Time.deltaTime;
                    _spikes.transform.localScale += new Vector3(scale, scale, 0);
                }

                // During Expanding the charge circle holds the charged angle that the Collapsed
                // step set.
                if (CurrentState != State.Expanding)
                {
                    chargeCircle.transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
                }
            }

            // Spins the three State children at half, minus full and full speed.
            if(!IsDeadly)
            {
                states[0].transform.Rotate(0, 0, stateRotationSpeed * Time.deltaTime * 0.5f);
                states[1].transform.Rotate(0, 0, -stateRotationSpeed * Time.deltaTime);
                states[2].transform.Rotate(0, 0, stateRotationSpeed * Time.deltaTime);
            }
        }

        /// <summary>
        /// Stops at once if collapsed; otherwise the circle finishes its current cycle and stops
        /// once collapsed.
        /// </summary>
        public void TurnOff()
        {
            // Read by the Collapsing and Collapsed steps of SwitchNextState.
            _turnedOff = true;
            if (CurrentState == State.Collapsed)
            {
                // Puts the charge circle back to rest, since during Collapsed it may be partway
                // through its charging turn.
                chargeCircle.transform.localRotation = Quaternion.AngleAxis(defaultChargeCircleAngle, Vector3.forward);
                IsActive = false;
            }
        }

        /// <summary>
        /// Sets the fully expanded look at once, with no timer or state change.
        /// </summary>
        protected void ExpandNow()
        {
            chargeCircle.transform.localRotation = Quaternion.AngleAxis(defaultChargeCircleAngle + ChargeCircleAngle, Vector3.forward);
            _spikes.transform.localScale = new Vector3(ExpandScale, ExpandScale, defaultSpikeScale.z);
        }

        protected void SwitchNextState()
        {
            // Cycle: Collapsed (ChargeTime) → Expanding (ExpandTime) → Expanded (Duration) →
            // Collapsing (ExpandTime) → Collapsed.
            switch (CurrentState)
            {
                case State.InitialDelay:
                    // Same entry as in Start, then the recursive call moves into the first timed
                    // state.
                    CurrentState = IsDeadly ? State.Expanding : State.Collapsing;   
                    _spikes.layer = IsDeadly
                        ? LayerMask.NameToLayer("Deadly")
                        : LayerMask.NameToLayer("Circles");
                    SwitchNextState();
                    break;
                case State.Expanding:
                    _timer.Start(Duration);
                    CurrentState = State.Expanded;
                    _spikes.transform.localScale = new Vector3(ExpandScale, ExpandScale, defaultSpikeScale.z);
                    // The charge circle turns back 80° over Expanded plus Collapsing; with
                    // Duration 1 and ExpandTime 0.2 that is −80 / 1.2 ≈ −66.7° per second.
                    rotationSpeed = ChargeCircleAngle/-(Duration + ExpandTime);  
                    IsDeadly = true;
                    _spikes.layer = LayerMask.NameToLayer("Deadly");
                    break;
                case State.Expanded:
                    _timer.Start(ExpandTime);
                    CurrentState = State.Collapsing;
                    // Negative rate, so the spikes shrink to rest size over ExpandTime; they stay
                    // deadly until Collapsed.
                    spikeScaleSpeed = (defaultSpikeScale.x - ExpandScale)/ExpandTime;
                    IsDeadly = true;
                    _spikes.layer = LayerMask.NameToLayer("Deadly");
                    break;
                case State.Collapsing:
                    // A turned-off circle stops here, collapsed and harmless.
                    if (_turnedOff)
                        IsActive = false;
                    _timer.Start(ChargeTime);
                    CurrentState = State.Collapsed;
                    _spikes.transform.localScale = defaultSpikeScale;
                    chargeCircle.transform.localRotation = Quaternion.AngleAxis(defaultChargeCircleAngle, Vector3.forward);
                    // Charges 80° over ChargeTime; the default 3 s gives about 26.7° per second.
                    rotationSpeed = ChargeCircleAngle/ChargeTime;
                    IsDeadly = false;
                    _spikes.layer = LayerMask.NameToLayer("Circles");
                    break;
                case State.Collapsed:
                    if (_turnedOff)
                    {
                        chargeCircle.transform.localRotation = Quaternion.AngleAxis(defaultChargeCircleAngle, Vector3.forward);
                        IsActive = false;
                        return;
                    }
                    // Needs an AudioSource on the same object; the sound plays as each expansion
                    // starts.
                    this.GetComponent<AudioSource>().Play();
                    _timer.Start(ExpandTime);
                    CurrentState = State.Expanding;
                    chargeCircle.transform.localRotation = Quaternion.AngleAxis(defaultChargeCircleAngle + ChargeCircleAngle, Vector3.forward);
                    // Mirrors the Collapsing rate with a positive sign.
                    spikeScaleSpeed = (ExpandScale - defaultSpikeScale.x)/ExpandTime;
                    IsDeadly = true;
                    _spikes.layer = LayerMask.NameToLayer("Deadly"); 
                    break;
            }
        }

        public static void Activate(string name)
        {
            // Only IsActive is set; the state, timer and turned-off flag are left as they were.
            GameObject.Find(name).GetComponent<DeathCircleBehaviour>().IsActive = true;
        }
    }
}
