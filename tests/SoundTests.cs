/*
 * Checks soundManager playing named clips, its lock, deleting clips and per-level sound
 * permission, then the music manager's play, stop and playNormal. It also checks that
 * soundController picks an idle buffer and that sounds chooses a clip from collision speed. Clip
 * makes a named one-second AudioClip.
 */
using UnityEngine;
using Xunit;

// Sounds and music.
public class SoundTests : EngineTest
{
	static AudioClip Clip(string n) { return new AudioClip { name = n, length = 1f }; }

	[Fact]
	public void TheLevelSoundsPlayByNameAndTheMusicStartsAndStops()
	{
		globals gl = Lvl.Make();
		soundManager sm = gl.sController;
		sm.sounds = new[] { new soundClass { soundName = "gem", clips = new[] { Clip("gem1") } } };
		// Awake is called by hand after the sounds list is replaced.
		sm.Awake();
		Assert.True(sm.playSound("gem"));
		Assert.False(sm.playSound("pain"));
		// Once "gem" has played through playSoundIfAllowed, it is no longer allowed at index 0.
		sm.playSoundIfAllowed("gem");
		Assert.False(gl.levelG.isSoundAllowed("gem", 0));
		sm.deleteSound("gem");
		Assert.False(sm.playSound("gem"));

		AudioSource music = gl.mManager.audio;
		music.clip = Clip("theme");
		gl.mManager.play();
		Assert.True(music.isPlaying);
		gl.mManager.stop();
		Assert.False(music.isPlaying);
		gl.mManager.playNormal();
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void ALockedManagerStaysSilent()
	{
		GameObject go = new GameObject("enemy");
		go.SetActive(false);
		soundManager sm = go.AddComponent<soundManager>();
		sm.sounds = new[] { new soundClass { soundName = "die", clips = new[] { Clip("die1"), Clip("die2") } }, new soundClass { soundName = "none", clips = new AudioClip[0] } };
		sm.soundLocked = true;
		go.SetActive(true);
		// A locked manager returns false even for a known name, and a name with no clips also
		// returns false.
		Assert.False(sm.playSound("die"));
		sm.soundLocked = false;
		Assert.True(sm.playSound("die"));
		Assert.False(sm.playSound("none"));
	}

	[Fact]
	public void TheControllerPlaysOnTheFirstIdleSource()
	{
		GameObject go = new GameObject("truck");
		go.SetActive(false);
		soundController sc = go.AddComponent<soundController>();
		sc.sounds = new[] { Clip("a"), Clip("b") };
		go.SetActive(true);
		Frames(1);
		// Buffer 0 is idle when clip 1 starts, so it takes "b". Clip 0 then goes to buffer 1, and
		// buffer 2 stays idle.
		sc.playSound(1);
		sc.playSound(0);
		Assert.Equal("b", GameObject.Find("soundBuffer0").audio.clip.name);
		Assert.Equal("a", GameObject.Find("soundBuffer1").audio.clip.name);
		Assert.False(GameObject.Find("soundBuffer2").audio.isPlaying);
	}

	[Fact]
	public void ACollisionPlaysTheHardOrTheSoftClip()
	{
		Lvl.Make();
		GameObject go = new GameObject("crate");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		sounds s = go.AddComponent<sounds>();
		s.sound1 = Clip("soft"); s.sound2 = Clip("hard");
		go.SetActive(true);
		Frames(1);
		// A downward relative speed of 5 plays the hard clip, and a speed of 1 plays the soft one.
		s.OnCollisionEnter(new Collision { relativeVelocity = new Vector3(0f, -5f, 0f) });
		Assert.Equal("hard", go.audio.clip.name);
		s.OnCollisionEnter(new Collision { relativeVelocity = new Vector3(0f, -1f, 0f) });
		Assert.Equal("soft", go.audio.clip.name);
		Assert.True(go.audio.isPlaying);
	}
}
