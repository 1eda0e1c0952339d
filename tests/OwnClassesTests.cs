/*
 * Covers MicControl's voice level, labels in the system language and the eat and spit animation
 * events, feeding the microphone from generated WAV files. Wav writes three seconds of 16 kHz
 * mono: a second of silence, a second of a 220 Hz sine at the given amplitude, and a second of
 * silence, so a voice is present only in the middle second.
 */
using System;
using System.IO;
using NAudio.Wave;
using UnityEngine;
using Xunit;
using static Session;

public class OwnClassesTests
{
	/// <summary>A WAV of a voice-like sound: one second of silence, a second of a 220 Hz tone at the given amplitude, then silence.</summary>
	static string Wav(float amplitude)
	{
		// The name includes the amplitude, so each level gets its own file, which is rewritten on
		// every call.
		var path = Path.Combine(Path.GetTempPath(), $"dino-voice-{amplitude}.wav");
		using var writer = new WaveFileWriter(path, new WaveFormat(16000, 16, 1));
		// 48000 samples at 16000 Hz make three seconds, and samples 16000 to 31999 carry the tone.
		for (int i = 0; i < 48000; i++)
			writer.WriteSample(i >= 16000 && i < 32000 ? amplitude * (float)Math.Sin(2 * Math.PI * 220 * i / 16000) : 0);
		return path;
	}

	static MicControl Mic => Get<MicControl>("Root");

	[Fact]
	public void AVoiceRaisesRotMovesTheMouthAndTellsTheDinosaur()
	{
		// The waits land 0.5 s, 1.3 s and 2.8 s after the mic command, against a tone that runs
		// from 1 s to 2 s of the file.
		var s = new Session("wait 0.6").Do("click BT_Mic", $"mic {Wav(0.1f)}", "wait 0.5");
		Assert.Equal(0, Mic.Rot);
		s.Do("wait 0.8");
		Assert.InRange(Mic.Rot, 1, 6);
		Assert.True(s.Saw("[anim] Rex Ani = 50"));
		Assert.Contains(s.Lines, l => l.StartsWith("[anim] Bip Mouth Speech = ") && !l.EndsWith(" 0"));
		s.Do("wait 1.5");
		Assert.Equal(0, Mic.Rot);
		Assert.True(s.Saw("[anim] Rex Ani = 51"));
	}

	[Fact]
	public void LouderVoiceGivesAHigherLevelAndMicOffReturnsItToZero()
	{
		// Both levels are read 1.3 s after their mic command, so only the amplitude differs
		// between them.
		var s = new Session("wait 0.6").Do("click BT_Mic", $"mic {Wav(0.02f)}", "wait 1.3");
		var quiet = Mic.Rot;
		s.Do($"mic {Wav(0.5f)}", "wait 1.3");
		Assert.True(Mic.Rot > quiet);
		s.Do("click BT_Mic");
		Assert.Equal(0, Mic.Rot);
	}

	[Theory]
	[InlineData("Korean", "트리케라톱스", "걷기")]
	[InlineData("Japanese", "トリケラトプス", "歩く")]
	[InlineData("Chinese", "三角龙", "行走")]
	public void PickerAndCamLabelsComeInTheSystemLanguage(string language, string tricera, string walk)
	{
		var s = new Session($"language {language}", "wait 0.6").Do("click BT_changeDinoOn");
		Assert.Equal(tricera, Get<UILabel>("L_Tricera").text);
		s.Do("click BT_changeDinoBack", "wait 0.3", "click BT_GoCam", "wait 0.5");
		Assert.Equal(walk, Get<UILabel>("L_Walk").text);
	}

	[Fact]
	public void MeatEatersEatTheMeatAndSpitThePlantPlantEatersTheOtherWay()
	{
		// FindAll keeps log order: Rex's MEat triggers Meat and its MSpit triggers Plant, while
		// Tricera's reverse this, with PlantA and then Meat.
		var s = new Session("wait 0.1").Do("send Rex MEat", "send Rex MSpit");
		Assert.Equal(new[] { "[anim] Meat Eat triggered", "[anim] Plant Eat triggered" }, s.Lines.FindAll(l => l.Contains("Eat triggered")));
		s.Do("click BT_changeDinoOn", "click BT_Dino01", "wait 0.3", "send Tricera MEat", "send Tricera MSpit");
		Assert.Equal(new[] { "[anim] PlantA Eat triggered", "[anim] Meat Eat triggered" }, s.Lines.FindAll(l => l.Contains("Eat triggered")));
	}
}
