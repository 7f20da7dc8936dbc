// Stand-in for Unity's UI components (UnityEngine.UI): they hold what the scripts set.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public float alpha = 1f;

		// Keeps the alpha it was sent to; nothing is drawn, so there is nothing to animate.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			this.alpha = alpha;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
		public Sprite overrideSprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}
