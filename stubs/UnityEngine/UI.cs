// Stand-in for the Unity engine's UI parts: they hold their values and draw nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        internal override void CopyFrom(Component source, System.Func<object, object> map)
        {
            text = ((Text)source).text;
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        internal override void CopyFrom(Component source, System.Func<object, object> map)
        {
            sprite = ((Image)source).sprite;
        }
    }

    public class Button : Behaviour { }
}
