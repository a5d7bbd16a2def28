// Stand-in for the third-party in-game log viewer (Reporter): it draws what was logged through
// Debug.Log and print, one GUI label a line.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
        for (int i = 0; i < Debug.Lines.Count; i++)
            GUI.Label(new Rect(10, 10 + i * 20, Screen.width - 20, 20), Debug.Lines[i]);
    }
}
