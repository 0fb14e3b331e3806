// Stand-in for Unity's Canvas and CanvasGroup: they only hold the values the scripts set and read.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1f;
        public float alpha { get => a; set => a = System.Math.Clamp(value, 0f, 1f); }
    }
}
