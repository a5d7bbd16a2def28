/*
 * Moves, rotates, zooms and fades a Unity camera. MoveTo, Rotate, ZoomOverTime, FadeOut and FadeIn
 * only store a goal and set a flag. Update then advances each active effect a step per frame,
 * clears the flag at the goal, and raises StopedMoving, FadeOutComplete or FadeInComplete where
 * one applies. Following a Target runs separately in FixedUpdate, and MoveTo and Follow switch
 * each other off through the follow and IsMoving flags. Update also letterboxes the view to
 * DefaultAspect when the camera aspect changes, and OnGUI paints the fade overlay with the alpha
 * Update computes.
 */
using UnityEngine;
using Assets.Scripts;

public delegate void CameraMoveHandler(Vector2 position, CameraController camera);

public delegate void FadeHandler(CameraController camera);

namespace Assets.Scripts
{
    /// <summary>
    /// CameraController - controlls movement and FX of camera.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        public event CameraMoveHandler StartedMoving;
        public event CameraMoveHandler StopedMoving;
        public event FadeHandler FadeOutComplete;
        public event FadeHandler FadeInComplete;

        private const int DefaultWidth = 1024;
        private const int DefaultHeight = 768;
        private const int PauseDefaultSize = 60;

        /// <summary>
        /// Set in Awake to the most recently awakened controller. GameController.Initialize
        /// subscribes through it, so it must be set before that runs.
        /// </summary>
        public static CameraController Instance;

        private Transform _target;
        protected float _destinationRotation;
        protected bool _rotating;
        protected bool _rotationInc;
        protected float _rotatingSpeed;
        protected bool _isZooming;
        protected bool _zoomingInc;
        protected float _zoomingSpeed;
        protected float _destinationZoom;

        protected float _defaultZoom;

        #region In Scene Tuners

        public Texture FadeTexture;
        public float FadeInTime;
        public float FadeOutTime;
        public float DampDelay = 0.25f;
        public bool FadedInOnAwake;
        public float Zoom;

        #endregion

        protected Vector3 velocity = Vector3.zero;
        protected Vector3 destination;

        protected float speed;

        protected bool fadingOut;
        protected bool fadingIn;
        protected Color fadeColor;
        protected float fadeSpeed;
        protected bool drawFadeTexture;
        protected bool follow;
        /// <summary>
        /// Aspect at the last letterbox update. Start seeds it with DefaultAspect, so a camera
        /// already at 16:9 does not trigger the recalculation in Update.
        /// </summary>
        protected float _lastAspect;
        protected Camera _camera;

        private float _pauseBaundX;
        public static float DefaultAspect = 1.7777778f;

        private float _pauseBaundY;

        public float DefaultZoom
        {
            get { return _defaultZoom; }
        }

        public bool IsMoving { get; protected set; }

        public float PauseBaundX
        {
            get
            {
                return _pauseBaundX;
            }
        }

        public float PauseBaundY
        {
            get
            {
                return _pauseBaundY;
            }
        }

        public Transform Target
        {
            get { return _target; }
            // Snaps the camera onto the new target's x and y at z = -Zoom and turns following on,
            // so smoothing only applies to later target motion.
            set
            {
                transform.position = new Vector3(value.position.x, value.position.y, -Zoom);
                follow = true;
                _target = value;
            }
        }

        public bool Follow
        {
            get { return follow; }
            // Clearing IsMoving here cancels a MoveTo in progress without raising StopedMoving.
            set
            {
                follow = value;
                IsMoving = false;
            }
        }

        public float NewCameraRectHeightPercent { get; protected set; }

        /// <summary>
        /// Unity's Awake()
        /// </summary>
        public void Awake()
        {
            Instance = this;

            // This is the height a full-width 16:9 image needs. For example, a 1024x768 screen
            // gives 1024 / 1.7777778 = 576, so the percent is 576 / 768 = 0.75.
            float newHeight = Screen.width / DefaultAspect;

            NewCameraRectHeightPercent = newHeight / Screen.height;

            CalculatePauseBorders();
        }

        /// <summary>
        /// Scales a 60-pixel margin from a 1024x768 layout to the screen. With 1024x768 and a
        /// percent of 0.75, X = 1024 - 60 = 964 and Y = 768 - 0.125 * 768 - 60 * 0.75 = 627. It
        /// reads NewCameraRectHeightPercent, so that value must be set first.
        /// </summary>
        private void CalculatePauseBorders()
        {
            // Given in hardcoded values
            var widthPercent = (Screen.width / (float)DefaultWidth);
            var heightPercent = (Screen.height * NewCameraRectHeightPercent / DefaultHeight);

            _pauseBaundX = Screen.width - PauseDefaultSize * widthPercent;
            _pauseBaundY = Screen.height - (1 - NewCameraRectHeightPercent)/2*(Screen.height) - PauseDefaultSize * heightPercent;
        }

        /// <summary>
        /// Unity's Start()
        /// </summary>
        public void Start()
        {
            // The Camera is fetched here, so Rotate or ZoomOverTime called before Start would find
            // _camera unset.
            _camera = GetComponent<Camera>();
            _defaultZoom = _camera.orthographicSize;

            fadeColor = new Color(1f, 1f, 1f, 1f);

            _lastAspect = DefaultAspect;

            // With FadedInOnAwake the scene starts fully covered and the overlay fades away over
            // FadeInTime. Otherwise alpha becomes 0 and, because drawFadeTexture stays false,
            // nothing is drawn.
            if (FadedInOnAwake)
                FadeIn();
            else
                fadeColor.a = 0;
        }

        /// <summary>
        /// Moves the camera in the "destination" position with the specified speed
        /// </summary>
        /// <param name="destination">The destination position</param>
        /// <param name="speed">Speed of moving in hundredths of a unit a second, so a larger value is faster</param>
        public virtual void MoveTo(Vector2 destination, int speed)
        {
            this.destination = new Vector3(destination.x, destination.y, transform.position.z);
            // Converts the integer speed to units per second; for example, 250 becomes 2.5.
            // Clearing follow stops FixedUpdate pulling the camera toward Target during the move.
            this.speed = speed/100f;
            IsMoving = true;
            follow = false;

            if (StartedMoving != null)
                StartedMoving(destination, this);
        }

        protected virtual void FollowTarget()
        {
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(Target.position.x, Target.position.y, -Zoom), ref velocity, DampDelay);
        }

        /// <summary>
        /// Unity FixedUpdate()
        /// </summary>
        public void FixedUpdate()
        {
            if (follow)
                FollowTarget();
        }

        /// <summary>
        /// Unity Update()
        /// </summary>
        public void Update()
        {
            if (IsMoving)
            {
                // Unscaled time keeps the move going while Time.timeScale is 0.
                float offset = speed*Time.unscaledDeltaTime;
                // Once the remaining distance is shorter than this frame's step, the camera lands
                // exactly on the destination and StopedMoving fires once.
                if (Vector3.Distance(transform.position, destination) < offset)
                {
                    transform.position = destination;
                    IsMoving = false;
                    if (StopedMoving != null)
                    {
                        //call finish event
                        StopedMoving(new Vector2(destination.x, destination.y), this);
                    }
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, destination, offset);
                }
            }

            //this is for the black texture over scene when laoding
            if (fadingOut)
            {
                float offset = Time.unscaledDeltaTime*fadeSpeed;
                // Alpha stops at 1 when the step would reach it.
                if (fadeColor.a + offset >= 1)
                {
                    fadeColor.a = 1;
                    if (FadeOutComplete != null)
                        FadeOutComplete(this);
                    fadingOut = false;
                }
                else
                    fadeColor.a += offset;
            }
            else if (fadingIn)
            {
                // fadeSpeed is negative here, as FadeIn sets it, so adding offset lowers alpha
                // toward 0.
                float offset = Time.unscaledDeltaTime*fadeSpeed;
                if (fadeColor.a + offset <= 0)
                {
                    fadeColor.a = 0;
                    if (FadeInComplete != null)
                        FadeInComplete(this);
                    fadingIn = false;
                    // Only a finished fade-in stops the overlay being drawn; after a fade-out it
                    // stays at full alpha.
                    drawFadeTexture = false;
                }
                else
                    fadeColor.a += offset;
            }

            if (_rotating)
            {
                // Rotation and zoom use scaled Time.deltaTime, unlike movement and fades, so they
                // halt when timeScale is 0.
                float offset = _rotatingSpeed*Time.deltaTime;

                if (_rotationInc)
                {
                    float newZ = _camera.transform.localRotation.eulerAngles.z + offset;
                    if (newZ >= _destinationRotation)
                    {
                        newZ = _destinationRotation;
                        _rotating = false;
                    }

                    _camera.transform.rotation = Quaternion.AngleAxis(newZ, Vector3.forward);
                }
                else
                {
                    float newZ = _camera.transform.localRotation.eulerAngles.z - offset;
                    if (newZ <= _destinationRotation)
                    {
                        newZ = _destinationRotation;
                        _rotating = false;
                    }
                    _camera.transform.rotation = Quaternion.AngleAxis(newZ, Vector3.forward);
                }
            }

            if (_isZooming)
            {
                // ZoomOverTime gives _zoomingSpeed a sign, so in the decreasing branch offset is
                // negative and the same += shrinks the size.
                float offset = _zoomingSpeed*Time.deltaTime;
                if (_zoomingInc)
                {
                    if (_camera.orthographicSize + offset >= _destinationZoom)
                    {
                        _camera.orthographicSize = _destinationZoom;
                        _isZooming = false;
                    }
                    else
                        _camera.orthographicSize += offset;
                }
                else
                {
                    // This branch also handles a goal equal to the current size: the speed is 0,
                    // the size is snapped and zooming stops on the next frame.
                    if (_camera.orthographicSize + offset <= _destinationZoom)
                    {
                        _camera.orthographicSize = _destinationZoom;
                        _isZooming = false;
                    }
                    else
                        _camera.orthographicSize += offset;
                }
            }

            if (Mathf.Abs(_lastAspect - _camera.aspect) > 0.001)
            {
                float newHeight = Screen.width / DefaultAspect;

                NewCameraRectHeightPercent = newHeight / Screen.height;

                CalculatePauseBorders();

                // Centres a band NewCameraRectHeightPercent tall. With 0.75 the rect starts at y =
                // 0.125, leaving equal bars above and below, and the BackgroundCamera gets the
                // same rect.
                _camera.rect = new Rect(0, (1 - NewCameraRectHeightPercent)/2, 1, NewCameraRectHeightPercent);
                Utility.GetChildObject(gameObject, "BackgroundCamera").GetComponent<Camera>().rect = _camera.rect;
                _lastAspect = _camera.aspect;
            }
        }


        /// <summary>
        /// Called to rotate the camera
        /// </summary>
        /// <param name="angle">The angle to rotate to</param>
        /// <param name="speed">The speed of rotations in Degress/Second</param>
        public void Rotate(float angle, float speed)
        {
            _destinationRotation = angle;
            _rotationInc = _destinationRotation > _camera.transform.localRotation.eulerAngles.z;
            _rotating = true;
            _rotatingSpeed = speed;
        }

        /// <summary>
        /// Called to zoom the camera.
        /// </summary>
        /// <param name="zoom">The destination zoom (smaller is more. Zoom in)</param>
        /// <param name="time">Seconds, in what time should it zoom to the zoom parameter.</param>
        public void ZoomOverTime(float zoom, float time)
        {
            _destinationZoom = zoom;
            _zoomingInc = _destinationZoom > _camera.orthographicSize;
            // Durations under 0.01 seconds apply the size at once rather than dividing by a
            // near-zero time.
            if (time < 0.01)
            {
                _camera.orthographicSize = zoom;
                _isZooming = false;
            }
            else
            {
                // This is a signed rate in units per second. For example, going from size 5 to 3
                // over 2 seconds gives -1, which Update applies until the size reaches 3.
                _zoomingSpeed = (_destinationZoom - _camera.orthographicSize)/time;
                _isZooming = true;
            }
        }

        /// <summary>
        /// Called to fade the loading screen
        /// </summary>
        public void FadeOut()
        {
            // The rate makes the remaining distance to full alpha take FadeOutTime. From alpha 0.4
            // with FadeOutTime 2 it is 0.3 per second; from alpha 1 it is 0, and the fade
            // completes next frame.
            float offset = 1f - fadeColor.a;
            fadeSpeed = offset/FadeOutTime;
            fadingIn = false;
            fadingOut = true;
            drawFadeTexture = true;
        }

        /// <summary>
        /// Called to hide the fade
        /// </summary>
        public void FadeIn()
        {
            // This negative rate clears the current alpha in FadeInTime; from alpha 1 with
            // FadeInTime 0.5 it is -2 per second.
            fadeSpeed = -fadeColor.a/FadeInTime;
            fadingOut = false;
            fadingIn = true;
            drawFadeTexture = true;
        }

        private void OnGUI()
        {
            // Draws FadeTexture over the whole screen tinted by fadeColor, then restores GUI.color
            // so later GUI drawing is not tinted.
            if (drawFadeTexture)
            {
                Color c = GUI.color;
                GUI.color = fadeColor;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeTexture);
                GUI.color = c;
            }
        }
    }
}
