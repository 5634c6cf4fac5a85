/*
 * Stores a list of sprite frames and the time each frame stays on screen, which animators read
 * during playback.
 */
using UnityEngine;

namespace customAnimator
{
	public class Animation : MonoBehaviour
	{
		[SerializeField] private Sprite[] frames;
		[SerializeField] private float frameTime = 0.1f;

		public Animation(Sprite[] frames, float frameTime = 0.1f)
		{
			this.frames = frames;
			this.frameTime = frameTime;
		}

		public void setAnimation(Sprite[] frames, float frameTime = 0.1f)
		{
			this.frames = frames;
			this.frameTime = frameTime;
		}

		public float getFrameTime()
		{
			return frameTime;
		}

		/// <summary>
		/// The length of one full pass: 8 frames at 0.1 s gives 0.8 s.
		/// </summary>
		public float getCycleTime()
		{
			return frames.Length * frameTime;
		}

		public Sprite[] getFrames()
		{
			return frames;
		}

		public int getSize()
		{
			return frames.Length;
		}
	}
}
