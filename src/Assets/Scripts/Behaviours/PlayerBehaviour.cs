using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public delegate void PlayerMoveHandler(Vector2 position, PlayerBehaviour sender);

    /// <summary>
    /// The player: runs and jumps from input, picks up gears, dies on deadly objects and can be held
    /// by jump spots.
    /// </summary>
    public class PlayerBehaviour : MonoBehaviour
    {
        public static PlayerBehaviour Player;

        public float Speed = 5;
        public float JumpSpeed = 10;
        /// <summary>
        /// Put on the rigidbody of a grounded player; a negative value turns gravity upside down.
        /// </summary>
        public float DefaultGravityScale = 1;

        public event PlayerMoveHandler OnPlayerMove;

        protected Rigidbody2D _rigidbody;
        protected JumpSpotBehaviour _jumpSpot;
        protected Vector2 _lastPosition;
        protected bool _isDead;
        protected int _contacts;

        public bool IsInAir { get; protected set; }

        private void Awake()
        {
            Player = this;
            _rigidbody = GetComponent<Rigidbody2D>();
            _lastPosition = transform.position;
        }

        private void Update()
        {
            if (!IsInAir && _jumpSpot == null)
                _rigidbody.gravityScale = DefaultGravityScale;

            // A jump spot holds the player still until it drops them or they jump off.
            if (_jumpSpot == null)
            {
                _rigidbody.velocity = new Vector2(Input.GetAxis("Horizontal") * Speed, _rigidbody.velocity.y);
            }

            if (Input.GetButtonDown("Jump") && (!IsInAir || _jumpSpot != null))
            {
                if (_jumpSpot != null)
                {
                    DropFromJumpSpot();
                }
                // Away from gravity, whichever way it pulls the player.
                var up = -Physics2D.gravity.normalized * Mathf.Sign(DefaultGravityScale);
                _rigidbody.velocity = _rigidbody.velocity + up * JumpSpeed;
                IsInAir = true;
            }

            Vector2 position = transform.position;
            if (position != _lastPosition)
            {
                _lastPosition = position;
                if (OnPlayerMove != null)
                    OnPlayerMove(position, this);
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            _contacts++;
            IsInAir = false;
            _rigidbody.gravityScale = DefaultGravityScale;
        }

        /// <summary>
        /// In the air once no collider touches the player.
        /// </summary>
        private void OnCollisionExit2D(Collision2D collision)
        {
            if (--_contacts == 0)
                IsInAir = true;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Deadly"))
            {
                Die();
            }
            else if (other.tag == "Finish")
            {
                LevelController.CurrentLevel.CompleteLevel();
            }
            else if (other.tag == "Gear")
            {
                if (GameGlobals.CurrentWorld == World.Arcade)
                    CompletedLevelData.Instance.ArcadeGearsCollected++;
                else
                    CompletedLevelData.Instance.IsGearCollected = true;
                Destroy(other.gameObject);
            }
            else
            {
                var jumpSpot = other.GetComponent<JumpSpotBehaviour>();
                if (jumpSpot != null && jumpSpot.Hold(this))
                {
                    _jumpSpot = jumpSpot;
                    _rigidbody.gravityScale = 0;
                    _rigidbody.velocity = Vector2.zero;
                }
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            var jumpSpot = other.GetComponent<JumpSpotBehaviour>();
            if (jumpSpot != null)
                jumpSpot.ReleasePlayer();
        }

        /// <summary>
        /// Ends a jump spot's hold; gravity takes the player again.
        /// </summary>
        public void DropFromJumpSpot()
        {
            _jumpSpot = null;
            _rigidbody.gravityScale = DefaultGravityScale;
            IsInAir = true;
        }

        public void Die()
        {
            if (_isDead)
                return;
            _isDead = true;
            LevelController.CurrentLevel.PlayerDied();
        }

        /// <summary>
        /// The player vanishes before dying.
        /// </summary>
        public void Disintigrate()
        {
            GetComponent<Renderer>().enabled = false;
            Die();
        }
    }
}
