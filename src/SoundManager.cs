/*
 * Persistent singleton for BGM and sound effects. The isOn flag is loaded from the "Sound"
 * preference in Awake, and it gates the methods: while it is off, BGMChange, SEStart, Play() and
 * Stop() do nothing. Each effect is played by instantiating the sound prefab and calling
 * Sound.Init with a per-effect volume and pitch.
 */
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager> {

    public enum BGMID {
        Main,
        Skill,
        Result,
        Achievement,
        Title,
        Item,
    }

    public enum SEID
    {
        Collision1,
        Collision2,
        Collision3,
        HighScore,
        Charge2,
		Impact,
		Push1,
		Push2,
		Result2,
		Seiaka_Sentaku,
		Seika_Shutugen,
		Special_Get,
		Warning1,
		voice01,
		voice02,
		voice03,
		voice04,
		voice05,
    }


    protected void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
		// A missing key reads as 0, so sound is on by default; 1 is what Play(false) stores.
		if (PlayerPrefs.GetInt("Sound") == 0)
			isOn = true;
    }

    [SerializeField]
    AudioSource audioSource;

    [SerializeField]
    private AudioClip[] bgmList;

    [SerializeField]
    private GameObject sound;

	[SerializeField]
	private AudioClip[] seList;

	private bool isOn;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // The keys Z, X, C, V, B, N, M and A each play one effect directly.
        if (Input.GetKeyDown(KeyCode.Z))
            SEStart(SEID.HighScore);
        if (Input.GetKeyDown(KeyCode.X))
            SEStart(SEID.Charge2);
		if (Input.GetKeyDown(KeyCode.C))
			SEStart(SEID.Impact);
		if (Input.GetKeyDown(KeyCode.V))
			SEStart(SEID.Push1);
		if (Input.GetKeyDown(KeyCode.B))
			SEStart(SEID.Push2);
		if (Input.GetKeyDown(KeyCode.N))
			SEStart(SEID.Result2);
		if (Input.GetKeyDown(KeyCode.M))
			SEStart(SEID.Seiaka_Sentaku);
		if (Input.GetKeyDown(KeyCode.A))
			SEStart(SEID.Warning1);


	}

	/// <summary>
	/// BGMを変更する
	/// </summary>
	/// <param name="id">変更したい曲の番号</param>
    public void BGMChange(BGMID id)
    {
		if (!isOn)
			return;


		// Requesting the clip that is already assigned does nothing, so playback is not restarted.
		if ( audioSource.clip == bgmList[(int)id])
            return;

        // bgmList is indexed by the enum's ordinal, so its order must follow BGMID: Title is index
        // 4.
        audioSource.clip = bgmList[(int)id];
        audioSource.Play();
    }
	/// <summary>
	/// seの名前からSEを再生する
	/// </summary>
	/// <param name="id">SEの番号</param>
	public void SEStart(SEID id)
	{
		if (!isOn)
			return;

		switch (id)
        {
            case SEID.Collision1:
			    // seList is indexed the same way by SEID; for example, Push1 is index 6, so the
			    // array must match the enum order.
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 0.3f, false, 1f);
                break;
            case SEID.Collision2:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 0.3f, false, 1f);
                break;
            case SEID.Collision3:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 0.2f, false, 1f);
                break;
            case SEID.Push1:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 1f, false, 1f);
                break;
            case SEID.Push2:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 1f, false, 1f);
                break;
            case SEID.Charge2:
			    // Charge2 passes isDestroy true, so unlike the others it is not kept across scene
			    // loads, and it plays at pitch 1.5.
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 1f, true, 1.5f);
			    break;			
		    case SEID.voice01:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 1f, false,1f);
			    break;			
		    case SEID.voice03:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 1f, false, 1f);
			    break;
			case SEID.Warning1:
				Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 0.3f, false, 1.2f);
				break;

            default:
			    Instantiate( sound ).GetComponent <Sound>().Init(seList[(int)id], 1f, false, 1f);
                break;
        }
    }


	public void Play(bool flg)
	{
		// Setting the state it already has changes nothing and writes no preference.
		if (isOn == flg)
			return;
		isOn = flg;
		if (flg)
			audioSource.Play ();
		else
			audioSource.Stop();
		
		PlayerPrefs.SetInt ("Sound", flg ? 0 : 1);
	}

	public void Play()
	{
		if (!isOn)
			return;
		audioSource.Play ();
	}

	public void Stop()
	{
		if (!isOn)
			return;
		audioSource.Stop();
	}
}
