// Stand-in for Unity's UI, not Unity itself: the widgets keep their values.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
