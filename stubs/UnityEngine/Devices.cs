// Stand-in for the devices around the game: the device cameras (WebCamTexture) and the microphone.
// The cameras deliver no image; the microphone plays a WAV file that the host names, at simulated
// time, and silence when none is named.
using System;
using System.Collections.Generic;
using NAudio.Wave;

namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name;
		public bool isFrontFacing;
	}

	public class WebCamTexture : Texture
	{
		/// <summary>How many cameras the device has: the first faces the rear, the second the front.</summary>
		public static int cameraCount = 2;
		public string deviceName;
		public float videoRotationAngle;
		public bool isPlaying { get; private set; }

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			// An empty or null name opens the first device.
			this.deviceName = string.IsNullOrEmpty(deviceName) && cameraCount > 0 ? devices[0].name : deviceName;
			width = requestedWidth; height = requestedHeight;
			name = "camera image";
		}

		public static WebCamDevice[] devices
		{
			get
			{
				var list = new List<WebCamDevice>();
				for (int i = 0; i < cameraCount; i++)
					list.Add(new WebCamDevice { name = i == 1 ? "Front Camera" : i == 0 ? "Rear Camera" : "Camera " + i, isFrontFacing = i == 1 });
				return list.ToArray();
			}
		}

		public void Play() { isPlaying = true; Engine.Say($"[device] camera '{deviceName}' playing at {width}x{height}"); }
		public void Stop() { isPlaying = false; Engine.Say($"[device] camera '{deviceName}' stopped"); }
		internal override string Describe() => $"camera '{deviceName}' {(isPlaying ? "playing" : "stopped")}";
	}

	public static class Microphone
	{
		static float[] wav = new float[0];
		static int wavRate = 44100;
		static AudioClip recording;
		static double started, wavStart;
		static long written;

		/// <summary>Names the WAV file that the microphone hears from now on; null for silence.</summary>
		public static void Source(string path)
		{
			wav = new float[0];
			if (path == null) return;
			using var reader = new WaveFileReader(path);
			var provider = reader.ToSampleProvider();
			var channels = reader.WaveFormat.Channels;
			var all = new float[reader.SampleCount * channels];
			int n = provider.Read(all);
			wav = new float[n / channels];
			for (int i = 0; i < wav.Length; i++) wav[i] = all[i * channels];
			wavRate = reader.WaveFormat.SampleRate;
			wavStart = Time.now;
		}

		/// <summary>Records into a looping clip of lengthSec seconds.</summary>
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = new AudioClip("Microphone") { frequency = frequency, data = new float[lengthSec * frequency] };
			started = Time.now; written = 0;
			Engine.Say("[device] microphone on");
			return recording;
		}

		/// <summary>Where in the clip the newest sample is; the clip fills as simulated time passes.</summary>
		public static int GetPosition(string deviceName)
		{
			if (recording == null) return 0;
			long target = (long)((Time.now - started) * recording.frequency);
			for (; written < target; written++)
			{
				long source = (long)((started + (double)written / recording.frequency - wavStart) * wavRate);
				recording.data[written % recording.samples] = source >= 0 && source < wav.Length ? wav[source] : 0;
			}
			return (int)(written % recording.samples);
		}

		public static void End(string deviceName)
		{
			if (recording != null) Engine.Say("[device] microphone off");
			recording = null;
		}
	}
}
