/*
 * Drives layered music through an AudioMixer in which each theme ID prefixes exposed parameters:
 * "<id>_master" for the whole theme and "_bassV", "_drumV", "_fisaV", "_croudV" for its stems,
 * plus one shared "lowPassFreq". Awake fixes the four theme IDs and registers the singleton. Start
 * mutes every theme and opens "b01". Update then switches to a random other theme each time
 * loadThemeCoolDown seconds pass. Stem setters write one level into all four themes, so a muted
 * stem stays muted whichever theme plays next.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioMgr : MonoBehaviour {

	/// <summary>
	/// Keyed by child GameObject name; Dictionary.Add throws if two child AudioSources share a
	/// name.
	/// </summary>
	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
	string currTheme;
	[System.Serializable]
	public class Theme
	{
		public AudioClip croud;
		public AudioClip  fisa;
		public AudioClip drum;
		public AudioClip bass;
		public string ID;
	}
	public Theme[] themes;
	public static AudioMgr instance;
	public AudioMixer masterMixer;
	public float loadThemeCoolDown;

	private float currCoolDown;
	private string[] themesAvailable;
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		themesAvailable = new string[]{"b01","b02","b03","b04"};
		currCoolDown = 0;

		AudioSource[] artists = this.GetComponentsInChildren<AudioSource>();
		for(int i = 0; i < artists.Length; i++)
		{
			sources.Add(artists[i].gameObject.name, artists[i]);
		}
		currTheme = "b01";
	}

	void Start()
	{
		muteAllThemes();
		playTheme("b01");
	}

	public void playTheme(string _theme)
	{
		Debug.Log("Stopping: " +  currTheme + " Playing: " + _theme);
		// -80 dB is the mixer's lowest level and mutes the old theme; 0 dB plays the new one at
		// its set level.
		masterMixer.SetFloat(currTheme + "_master", -80);
		currTheme =	_theme;
		masterMixer.SetFloat(currTheme + "_master", 0);
		
	}
	public void initGame()
	{
		// Opens the current theme and sets every stem back to 0 dB, so a new run starts with all
		// stems audible after mutes from the previous run.
		masterMixer.SetFloat(currTheme + "_master", 0);
		
		setBassVolume(0.0f);
		setDrumVolume(0.0f);
		setFisaVolume(0.0f);


	}

	public void muteAllThemes()
	{
		muteTheme("b01");
		muteTheme("b02");
		muteTheme("b03");
		muteTheme("b04");
	}

	public void muteTheme(string id)
	{
		Debug.Log("Muting: " + id + "_master");
		masterMixer.SetFloat(id + "_master", -80);		
	}

	/// <summary>
	/// Guitar maps to the bass stem, Drum to drum and Singer to fisa; any other tag changes
	/// nothing.
	/// </summary>
	public void muteTrack(string bandComponentTAG)
	{
		Debug.Log("Muting " + bandComponentTAG);
		if(bandComponentTAG.Equals("Guitar"))
		{
			setBassVolume(-80f);
		}
		if(bandComponentTAG.Equals("Drum"))
		{
			setDrumVolume(-80f);
		}
		if(bandComponentTAG.Equals("Singer"))
		{
			setFisaVolume(-80f);
		}
	}

	public void onPause()
	{
		// A 600 Hz cutoff muffles the music while paused; onGame's 22000 Hz lets the full range
		// through.
		setLowPassFreq(600);
	}
	public void onGame()
	{
		setLowPassFreq(22000);
	}
	public void setCroudVolume(float vol)
	{
		for(int i = 0; i < themesAvailable.Length; i++)
		{
			masterMixer.SetFloat(themesAvailable[i] + "_croudV", vol);
		}
		
	}
	public void setBassVolume(float vol)
	{
		for(int i = 0; i < themesAvailable.Length; i++)
		{
			masterMixer.SetFloat(themesAvailable[i] + "_bassV", vol);
		}
	}
	public void setDrumVolume(float vol)
	{
		for(int i = 0; i < themesAvailable.Length; i++)
		{
			masterMixer.SetFloat(themesAvailable[i] + "_drumV", vol);
		}
	}
	public void setFisaVolume(float vol)
	{
		for(int i = 0; i < themesAvailable.Length; i++)
		{
			masterMixer.SetFloat(themesAvailable[i] + "_fisaV", vol);
		}
	}
	public void setLowPassFreq(float freq)
	{
		masterMixer.SetFloat("lowPassFreq", freq);
	}

	void Update()
	{
		currCoolDown += Time.deltaTime;
		if(currCoolDown >= loadThemeCoolDown)
		{
			currCoolDown = 0;

			// The integer Random.Range excludes the max, so n is 0..3; drawing the current theme
			// skips the switch until the next full cooldown.
			int n = Random.Range(0, themesAvailable.Length);


			if(themesAvailable[n].Equals(currTheme) == false)
			{	
				playTheme(themesAvailable[n]);
			}
		}
	}
}
