/*
 * Holds a list of sound entries, each pairing a Sounds value with a clip, and looks them up both
 * ways. CrateAudioIndexing must run before GetAudioClip: it names each entry after its enum value
 * and fills an array, indexed by enum value, with each entry's list position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

	[Serializable]
	public class SoundData
	{
		public string m_Name;
		[SerializeField]
		private Sounds m_Sound;
		[SerializeField]
		private AudioClip m_SfxClip;
		[SerializeField]
		private SoundType m_SoundType;

        public SoundData()
        {

        }

		public Sounds GetSound()
		{
			return m_Sound;
		}

		public AudioClip GetAudioClip()
		{
			return m_SfxClip;
		}
		
	}

		
    public class AudioLibrary : ScriptableObject
{
	public List<SoundData> _audioLibrary;
	private int [] _audioLookUpTable;
		
	public void CrateAudioIndexing()
	{
			foreach (SoundData Asounddata in _audioLibrary) {
				Asounddata.m_Name = Asounddata.GetSound ().ToString ();
			}
			// Enum values must be below 24. Example: an entry with value 5 at list position 2
			// stores 2 in slot 5. A duplicate value keeps the later entry, and a value with no
			// entry reads 0, the first entry.
			_audioLookUpTable = new int[24];
			int _index = 0;
			foreach (SoundData Asounddata in _audioLibrary) {
				_audioLookUpTable [(int)Asounddata.GetSound ()] = _index;
				_index++;
			
			}
	}

	public AudioClip GetAudioClip(Sounds key)
	{
		return _audioLibrary [_audioLookUpTable [(int)key]].GetAudioClip ();
	}

	public Sounds GetSound(AudioClip evalue)
	{
				// Matches by clip name. If no entry matches, Find returns null and the GetSound
				// call throws.
				return _audioLibrary.Find ((SoundData item) => {
					return item.GetAudioClip ().name.Equals (evalue.name);
				}).GetSound ();
	}
}
