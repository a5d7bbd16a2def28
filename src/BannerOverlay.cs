/*
 * Holds a banner overlay canvas as a static Instance, set up only on Android or in the editor.
 * Start finds the child canvas and hides it, and Show assigns the given camera to the canvas
 * before activating it.
 */
using UnityEngine;

public class BannerOverlay : MonoBehaviour {

    public static BannerOverlay Instance;
    public GameObject canvas;

    void Start() {
        if (Instance == null) {
            if (Application.platform == RuntimePlatform.Android
                || UnityEngine.Application.isEditor)
            {
                Instance = this;
                canvas = transform.FindChild("BannerOverlayCanvas").gameObject;
                Hide();
            }
        }
    }

    public void Show(Camera gameCamera) {
        canvas.GetComponent<Canvas>().worldCamera = gameCamera;
        canvas.SetActive(true);
    }

    public void Hide()
    {
        canvas.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	}
}
