/*
 * Holds the player on a spot for Interval seconds, then drops them and runs a recharge pulse
 * during which the spot refuses new holds. Hold snaps the player to the spot and starts the hold
 * timer and its animation. Update drops the player when that timer finishes and then animates the
 * pulse with _rechargeTimer. ReleasePlayer lets the player leave early, so DropPlayer acts only on
 * a player still there.
 */
using Assets.Scripts.Behaviours;
using UnityEngine;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class JumpSpotBehaviour : MonoBehaviour
{

    public float Interval = 3;

    public float RechargeTime = 0.5f;

    protected GameObject _timerObject;

    protected PlayerBehaviour _player;

    protected bool _isPlayerOnJumpSpot;

    protected Timer _timer;

    protected Timer _rechargeTimer;

    protected float _baseScale;

    protected float _scaleSpeed;

    protected bool _deflate;

    /// <summary>
    /// Scale added at the peak of the recharge pulse, shared by every spot.
    /// </summary>
    protected static float maxScale = 0.2f;

    private void Start()
    {
        _timerObject = Assets.Scripts.Utility.GetChildObject(gameObject, "TimerObject");
    }

    private void Update()
    {
        // Timer is a struct, so _timer and _rechargeTimer start stopped without being assigned.
        if (_rechargeTimer.IsStarted == true)
        {
            _rechargeTimer.Update();
            // Each half of the pulse lasts RechargeTime / 2: the spot first inflates to base +
            // maxScale, then Restart runs the same duration again while it deflates.
            if (_deflate)
            {
                if (_rechargeTimer.IsFinished)
                {
                    // Snaps to the exact rest scale and ends the recharge.
                    transform.localScale = new Vector3(_baseScale, _baseScale, transform.localScale.z);
                    _deflate = false;
                    _rechargeTimer.Stop();
                }
                else
                {
                    // Both x and y follow the x scale.
                    var localScale = transform.localScale.x;
                    var d = _scaleSpeed*Time.deltaTime;
                    transform.localScale = new Vector3(localScale - d, localScale - d, transform.localScale.z);
                }
            }
            else
            {
                if (_rechargeTimer.IsFinished)
                {
                     transform.localScale = new Vector3(_baseScale + maxScale, _baseScale + maxScale, transform.localScale.z);
                    _deflate = true;
                    _rechargeTimer.Restart();
                }
                else
                {
                
                    var localScale = transform.localScale.x;
                    var d = _scaleSpeed * Time.deltaTime;
                    transform.localScale = new Vector3(localScale + d, localScale + d, transform.localScale.z);
                }
            }
        }
        else if (_timer.IsStarted)
        {
            _timer.Update();

            if (_timer.IsFinished)
            {
                DropPlayer();
                // The rest scale is read at the moment of the drop; e.g. RechargeTime 0.5 gives
                // halves of 0.25 s and a _scaleSpeed of 0.2 / 0.25 = 0.8 per second.
                _rechargeTimer.Start(RechargeTime/2);
                _scaleSpeed = maxScale/_rechargeTimer.Duration;
                _baseScale = transform.localScale.x;
            }
        }
    }

    public bool Hold(PlayerBehaviour player)
    {
        // No holds during recharge; the caller learns this from the false result.
        if (_rechargeTimer.IsStarted)
            return false;

        _player = player;
        _player.gameObject.transform.position = transform.position;
        _isPlayerOnJumpSpot = true;
        // A repeated hold while the timer runs only snaps the player again and does not restart
        // the countdown.
        if (!_timer.IsStarted)
        {
            _timer.Start(Interval);
            _timerObject.GetComponent<Animator>().SetBool("IsActivated", true);
           // The animation runs at 1.2 / Interval; Interval 3 gives 0.4.
           _timerObject.GetComponent<Animator>().speed = 1 / Interval + 1 / Interval / 5;
        }
        return true;
    }

    public void ReleasePlayer()
    {
        _isPlayerOnJumpSpot = false;
    }

    public void DropPlayer()
    {
        // The animation always stops, but the player is dropped only if ReleasePlayer has not been
        // called since the hold.
        _timerObject.GetComponent<Animator>().SetBool("IsActivated", false);
        if (!_isPlayerOnJumpSpot)
            return;

        _player.DropFromJumpSpot();
    }
}
