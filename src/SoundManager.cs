/*
 * Keeps one persistent sound player that routes clips to four AudioSources: general effects, enemy
 * sounds, bullet sounds and background music. Awake registers the first instance in the static
 * field and destroys later copies, and Start applies the stored user sound and music settings.
 * Each named play method picks a fixed index in clips, so the array must be filled in the order
 * those methods use, indexes 0 through 12.
 */
using UnityEngine;

//声音管理类（挂到AudioLisitener上）
public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; other scripts reach the sound player through this field.
    /// </summary>
    public static SoundManager instance = null;
    public AudioSource efxSource;                    //音效播放
    public AudioSource musicSource;                  //背景音乐播放
    public AudioSource enemySource;
    public AudioSource bulletSource;
    /// <summary>
    /// Indexes 0 to 12 are read by the named play methods below, so the array needs at least 13
    /// entries.
    /// </summary>
    public AudioClip [] clips;

    private void Awake()
    {
        //如果这个SoundManager为空的话，把当前的这个设为真
        if (instance == null)
        {
            instance = this;
        }
        //如果不为空，那么当前的这个将会被销毁
        else if( instance != this)
        {
            Destroy(gameObject);
        }

        //设置不销毁
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        MuteEfx(GamedataManager.instance.getUserData().sound);
        MuteBGM(GamedataManager.instance.getUserData().music);
    }
    

    //播放音效
    public void playEfx(AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play();
    }
 
    //播放敌人的音效
    public void playEnemyEfx(AudioClip clip)
    {
        enemySource.clip = clip;
        enemySource.Play();
    }

    public void PlayBulletEfx(AudioClip clip)
    {
        bulletSource.clip = clip;
        bulletSource.Play();
    }

    //播放背景音乐
    private void PlayBGM(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    //设置音乐源是否静音
    public void MuteBGM(bool isMute)
    {
        // The flag is inverted: passing true sets mute to false, so a stored music value of true
        // from Start leaves the music audible.
        musicSource.mute = !isMute;
    }
    //设置音效源是否静音
    public void MuteEfx(bool isMute)
    {
        // One flag controls all three effect sources at once, with the same inversion as MuteBGM.
        efxSource.mute = !isMute;
        enemySource.mute = !isMute;
        bulletSource.mute = !isMute;
    }

    public void playBeat()
    {
        playEnemyEfx(clips[0]);
    }

    public void playBoom()
    {
        playEnemyEfx(clips[1]);
    }

    public void playBullet()
    {
        PlayBulletEfx(clips[2]);
    }
    

    public void playButton()
    {
        playEfx(clips[3]);
    }

    public void playCongratulate()
    {
        playEfx(clips[4]);
    }

    public void playdead()
    {
        playEfx(clips[5]);
    }

    public void playGetCoin()
    {
        playEfx(clips[6]);
    }

    public void playGetGem()
    {
        playEfx(clips[7]);
    }

    public void playinvincible()
    {
        playEfx(clips[8]);
    }

    public void playMonsterDie()
    {
        playEnemyEfx(clips[9]);
    }

    public void playFightMusic()
    {
        // Returning early when this track is already assigned keeps it playing from its current
        // position instead of restarting it through Play.
        if (musicSource.clip == clips[10])
            return;
        PlayBGM(clips[10]);
    }

    public void playUIMusic()
    {
        if (musicSource.clip == clips[11])
            return;
        PlayBGM(clips[11]);
    }

    public void playWarn()
    {
        playEnemyEfx(clips[12]);
    }

    public void stopBullet()
    {
        // Only the clip reference is cleared; Stop is not called on the source here.
        bulletSource.clip = null;
    }
}
