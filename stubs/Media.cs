// Stand-in for Unity's assets and scene components (Sprite, AudioClip, AudioSource, Camera, Rect,
// Canvas): they hold what the scripts set; nothing is drawn or heard.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void PlayDelayed(float delay)
		{
			isPlaying = true;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Canvas : Behaviour
	{
	}
}
