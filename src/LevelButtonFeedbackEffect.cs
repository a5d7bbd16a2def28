/*
 * Works like ClickTextFeedbackEffect but for level buttons. It copies the text of the target's
 * child TextMesh and also fades this object's sprite, which starts white at 0.8 alpha, then
 * destroys itself after Duration.
 */
using UnityEngine;

public class LevelButtonFeedbackEffect : MonoBehaviour
{
    public GameObject Target;
    public float Duration;
    public float MaxScaleDiff;

    protected TextMesh _textMesh;
    protected SpriteRenderer _spriteRenderer;
    protected float _fadeSpeed;
    protected float _scaleSpeed;

    // Use this for initialization
    void Start()
    {
        _textMesh = gameObject.GetComponentInChildren<TextMesh>();
        _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        var btnText = Target.GetComponentInChildren<TextMesh>();

        _textMesh.text = btnText.text;
        _textMesh.color = new Color(btnText.color.r, btnText.color.g, btnText.color.b, 0.8f);

        _spriteRenderer.color = new Color(1f, 1f, 1f, 0.8f);

        gameObject.transform.position = Target.transform.position;

        // The text's 0.8 alpha sets the fade rate, and the sprite starts at the same 0.8, so both
        // vanish together at Duration.
        _fadeSpeed = _textMesh.color.a / Duration;

        gameObject.transform.localScale = Target.transform.lossyScale;
        // Unlike MaxScale in the text effect, MaxScaleDiff is added to the starting scale: a start
        // of 1.5 with a diff of 0.5 ends at 2.
        _scaleSpeed = (MaxScaleDiff) / Duration;

        gameObject.transform.rotation = Target.transform.rotation;

        Destroy(gameObject, Duration);
    }

    // Update is called once per frame
    void Update()
    {
        _textMesh.color = new Color(_textMesh.color.r, _textMesh.color.g, _textMesh.color.b, _textMesh.color.a - (_fadeSpeed * Time.deltaTime));
        _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, _spriteRenderer.color.a - (_fadeSpeed * Time.deltaTime));

        var newScale = transform.localScale.x + (_scaleSpeed * Time.deltaTime);
        transform.localScale = new Vector3(newScale, newScale, 1);
    }
}
