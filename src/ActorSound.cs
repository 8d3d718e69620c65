/*
 * Plays sound clips for an actor when its event handler raises a fire-sound event. Init subscribes
 * OnFireSound and Release unsubscribes it. Each clip is loaded from an asset bundle and played
 * through one AudioSource that is added to the actor's GameObject the first time a sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ActorSound : ActorHandle
{
    public ActorSound(Actor owner) : base(owner, ActorHandleType.Sound)
    {
    }

    public override void Awake()
    {
    }

    public override void Destory()
    {
    }

    public override bool Init()
    {
        owner.eventHandle.eventFireSound += OnFireSound;
        return true;
    }

    public override void Release()
    {
        owner.eventHandle.eventFireSound -= OnFireSound;
    }
    public override void Update(float _delta_time)
    {
    }

    private AudioSource _audioSource = null;

    /// <summary>
    /// 사운드 번들의 클립을 캐릭터 위치에서 재생합니다. 번들에 없는 사운드는 생략합니다.
    /// </summary>
    public void OnFireSound(FireSoundInfo _fire_info)
    {
        if (string.IsNullOrEmpty(_fire_info.sSouneName))
        {
            return;
        }

        string bundleName = AssetBundlePath.GetPath(_fire_info.eSoundAssetBundleType);
        // The asset path is the bundle path, a slash, then the sound name; the `as` cast yields
        // null when the loaded asset is not an AudioClip.
        AudioClip clip = AssetBundleManager.Load(bundleName + "/" + _fire_info.sSouneName, typeof(AudioClip)).asset as AudioClip;
        if (null == clip)
        {
            return;
        }

        // One source is reused, so a new sound replaces and restarts any clip still playing.
        if (null == _audioSource)
        {
            _audioSource = owner.gameObject.AddComponent<AudioSource>();
        }
        _audioSource.clip = clip;
        _audioSource.Play();
    }
}
