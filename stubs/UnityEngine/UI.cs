// Stand-in for the Unity engine's UI (UnityEngine.UI): Slider and Image as plain data.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue = 0f, maxValue = 1f;
        float valueField;
        public float value
        {
            get { return valueField; }
            set { valueField = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}
