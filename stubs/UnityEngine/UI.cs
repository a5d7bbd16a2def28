// Stand-in for Unity's UI components (UnityEngine.UI.Text and Image) that the popups fill in.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }
}
