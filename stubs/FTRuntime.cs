// Stand-in for the Flash-animation runtime: a clip asset has a frame count; a controller plays its
// clip one frame an Update and reports when it stops at the last frame.
using System;
using UnityEngine;

namespace FTRuntime
{
	public class SwfClipAsset : UnityEngine.Object
	{
		public int frameCount = 1;
	}

	public class SwfClip : MonoBehaviour
	{
		public SwfClipAsset clip { get; set; }
		public int currentFrame { get; set; }
		public int frameCount { get { return clip == null ? 1 : clip.frameCount; } }
	}

	public class SwfClipController : MonoBehaviour
	{
		public bool autoPlay;
		public bool isPlaying { get; private set; }
		public SwfClip clip { get { return GetComponent<SwfClip>(); } }
		public event Action<SwfClipController> OnStopPlayingEvent;

		public void Play() { isPlaying = true; }

		public void Play(bool rewind)
		{
			if (rewind) clip.currentFrame = 0;
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }

		public void GotoAndPlay(int frame)
		{
			clip.currentFrame = frame;
			isPlaying = true;
		}

		public void GotoAndStop(int frame)
		{
			clip.currentFrame = frame;
			isPlaying = false;
		}

		void OnEnable()
		{
			if (autoPlay) Play(true);
		}

		void Update()
		{
			if (!isPlaying || clip == null) return;
			if (clip.currentFrame + 1 < clip.frameCount)
			{
				clip.currentFrame++;
				return;
			}
			isPlaying = false;
			if (OnStopPlayingEvent != null) OnStopPlayingEvent(this);
		}
	}
}
