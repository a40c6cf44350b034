// Stand-in for UnityEngine.UI.Image: a UI picture (sprite placeholder) with a fill amount.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public bool fillClockwise = true;
        float _fillAmount = 1f;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = System.Math.Clamp(value, 0f, 1f); }
        }
    }
}
