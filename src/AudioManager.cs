/*
 * Keeps one persistent AudioManager reachable through pInstance. On Start it loads the
 * AudioLibrary asset from Resources and builds its index.
 */
using UnityEngine;

    public class AudioClipAudioSouceMap
    {
    public AudioSource _AudioSource;
    public AudioClip _AudioClip;
    }

    public class AudioManager : MonoBehaviour
    {
		
	public AudioLibrary _audioLibrary;
	private const string AUDIO_LIB_PATH = "AudioData/AudioLibrary";
	private static AudioManager mInstance = null;

	public static AudioManager pInstance
	{
		get { return mInstance;}
	}
		
		void Awake()
		{
			
			// The newest instance to wake replaces the static reference, and OnDestroy clears it,
			// so pInstance is null once the object is gone.
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}

		void Start()
		{
            _audioLibrary = (AudioLibrary)Resources.Load(AUDIO_LIB_PATH);
            _audioLibrary.CrateAudioIndexing();
        }

		void OnDestroy()
		{
			mInstance = null;
		}

		public void PlayAudioFile()
		{
            
        }

		public void StopAudioFile()
		{
		}

		public void StopGameBg()
		{
		}
		
		public void StopSfx()
		{
		}
	}
