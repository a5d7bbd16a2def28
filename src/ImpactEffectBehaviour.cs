/*
 * Spawns a copy of the target's sprite one sorting order in front of it, then fades and grows the
 * copy over Duration before destroying it.
 */
using UnityEngine;

public class ImpactEffectBehaviour : MonoBehaviour
{

    public GameObject Target;

    public float Duration = 0;

    public Vector2 MaxScale;

    protected float _fadeSpeed;

    protected Vector2 _scaleSpeed;

    protected SpriteRenderer _renderer;

    void Start()
    {
        _renderer = gameObject.GetComponent<SpriteRenderer>();
        var targetRenderer = Target.GetComponent<SpriteRenderer>();
        _renderer.sprite = targetRenderer.sprite;
        _renderer.color = new Color(1, 1, 1, 0.8f);
        GetComponent<Renderer>().sortingOrder = targetRenderer.sortingOrder + 1;
        gameObject.transform.position = Target.transform.position;
        // Duration must be above zero because both rates divide by it; e.g. alpha 0.8 over 0.4 s
        // fades 2 per second.
        _fadeSpeed = _renderer.color.a/Duration;
        gameObject.transform.localScale = Target.transform.lossyScale;
        // Growth starts from the target's world scale and reaches MaxScale when Duration ends.
        _scaleSpeed = new Vector2((MaxScale.x - gameObject.transform.localScale.x) / Duration, (MaxScale.y - gameObject.transform.localScale.y) / Duration);
        gameObject.transform.rotation = Target.transform.rotation;
        Destroy(gameObject, Duration);
    }
    
    void Update()
    {
        // Rewrites the color as white each frame, so only alpha changes, and forces z scale to 1.
        _renderer.color = new Color(1, 1, 1, _renderer.color.a - _fadeSpeed*Time.deltaTime);
        transform.localScale = new Vector3(transform.localScale.x + _scaleSpeed.x * Time.deltaTime, 
            transform.localScale.y + _scaleSpeed.y * Time.deltaTime, 1);
    }
}
