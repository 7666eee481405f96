using UnityEngine;

public class SoundVolume : MonoBehaviour {

    AudioSource _source;
    [SerializeField]
    float _volume;

    void Awake()
    {
        _source = GetComponent<AudioSource>();
    }


	// Update is called once per frame
	void Update ()
	{
	    // Checked every frame so turning sound off mutes this source at once.
	    _source.volume = Game.Sound.IsOn ? _volume : 0f; 
	}
}
