using UnityEngine;

/// <summary>
/// Listens to the device microphone while mic mode is on. Every frame the loudness of the newest
/// samples becomes a level, Rot, that mDN reads: 0 for silence or faint noise, one step for every
/// 5 dB above -40 dB, so ordinary speech gives about 1 to 6. The active dinosaur hears HearIn when a
/// voice begins, and HearOut once it has been quiet for half a second.
/// </summary>
public class MicControl : MonoBehaviour {

	public int Rot;

	const int Frequency = 44100;
	const int Window = 1024;
	const float QuietTime = 0.5f;

	AudioClip clip;
	bool listening;
	bool hearing;
	float quiet;
	float[] samples = new float[Window];

	public void MicOn()
	{
		clip = Microphone.Start(null, true, 1, Frequency);
		listening = true;
	}

	public void MicOff()
	{
		Microphone.End(null);
		listening = false;
		hearing = false;
		Rot = 0;
	}

	void Update()
	{
		if (!listening)
		{
			return;
		}
		int offset = Microphone.GetPosition(null) - Window;
		if (offset < 0)
		{
			offset += clip.samples;
		}
		clip.GetData(samples, offset);
		Rot = Level(samples);

		if (Rot > 0)
		{
			quiet = 0;
			if (!hearing)
			{
				hearing = true;
				GameObject.FindGameObjectWithTag("Dino").SendMessage("HearIn");
			}
		}
		else if (hearing)
		{
			quiet += Time.deltaTime;
			if (quiet >= QuietTime)
			{
				hearing = false;
				GameObject.FindGameObjectWithTag("Dino").SendMessage("HearOut");
			}
		}
	}

	static int Level(float[] window)
	{
		float sum = 0;
		for (int i = 0; i < window.Length; i++)
		{
			sum += window[i] * window[i];
		}
		float rms = Mathf.Sqrt(sum / window.Length);
		if (rms <= 0)
		{
			return 0;
		}
		return (int)Mathf.Max(0, (20 * Mathf.Log10(rms) + 40) / 5);
	}
}
