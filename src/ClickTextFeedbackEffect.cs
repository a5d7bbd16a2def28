/*
 * Copies the target's text into a fading, growing copy placed at the target's position, rotation
 * and world scale, then destroys itself after Duration.
 */
using UnityEngine;

public class ClickTextFeedbackEffect : MonoBehaviour
{
    public GameObject Target;
    public float Duration;
    public float MaxScale;

    protected TextMesh _textMesh;
    protected float _fadeSpeed;
    protected float _scaleSpeed;

    // Use this for initialization
    void Start()
    {
        _textMesh = gameObject.GetComponent<TextMesh>();

        var btnText = Target.GetComponent<TextMesh>();

        _textMesh.text = btnText.text;
        _textMesh.fontSize = btnText.fontSize;

        _textMesh.color = new Color(btnText.color.r, btnText.color.g, btnText.color.b, 0.8f);
        gameObject.transform.position = Target.transform.position;

        // Alpha starts at 0.8 and reaches 0 at Duration; with a Duration of 0.8 it fades by 1 per
        // second.
        _fadeSpeed = _textMesh.color.a / Duration;

        gameObject.transform.localScale = Target.transform.lossyScale;
        // MaxScale is an absolute scale. Growing from 1 to a MaxScale of 2 over 0.5 seconds means
        // 2 per second; x drives all axes, and z is set to 1.
        _scaleSpeed = (MaxScale - gameObject.transform.localScale.x) / Duration;

        gameObject.transform.rotation = Target.transform.rotation;

        Destroy(gameObject, Duration);
    }

    // Update is called once per frame
    void Update()
    {
        _textMesh.color = new Color(_textMesh.color.r, _textMesh.color.g, _textMesh.color.b, _textMesh.color.a - (_fadeSpeed * Time.deltaTime));

        var newScale = transform.localScale.x + (_scaleSpeed * Time.deltaTime);
        transform.localScale = new Vector3(newScale, newScale, 1);
    }
}
