using UnityEngine;

/// <summary>
/// Keeps one instance across scenes. The first is kept, and copies arriving with a reloaded scene
/// are destroyed.
/// </summary>
public class SoundController : MonoBehaviour {

	public static SoundController _SC;

    public AudioSource _buttonTap, _blockCollision, _foodPick;

    public AudioSource _bomb;
    public AudioSource _quit;

    private void Awake()
    {
        if (_SC == null) // If there is no instance already
        {
            DontDestroyOnLoad(this);  // Keep the GameObject, this component is attached to, across different scenes 
            _SC = this;
        }
        else if (_SC != this)   // If there is already an instance and it's not `this` instance
        {
            DestroyImmediate(gameObject);   // Destroy the GameObject, this component is attached to
        }
    }

    public void PlayButtonTap()
    {
        // Each play reads SOUND_ON, so a toggle takes effect on the next sound.
        if(MyUtils.GetBool(MyConstants.SOUND_ON))  _buttonTap.Play();
    }

    public void PlayBlockCollision()
    {
        if (MyUtils.GetBool(MyConstants.SOUND_ON)) _blockCollision.Play();
    }

    public void PlayBomb()
    {
        if (MyUtils.GetBool(MyConstants.SOUND_ON)) _bomb.Play();
    }

    public void PlayQuit()
    {
        if (MyUtils.GetBool(MyConstants.SOUND_ON)) _quit.Play();
    }

    public void PlayFoodPick()
    {
        if (MyUtils.GetBool(MyConstants.SOUND_ON)) _foodPick.Play();
    }

}
