/*
 * Fires pooled bullets on a repeating timer while this weapon is spawned from a pool. OnSpawned
 * starts single fire and subscribes to ItemDefine.doubleshot; doubleShot switches firing to two
 * spawn points and schedules a return to single fire after 10 seconds. Each volley is skipped
 * while the game data reports loss, rocket or rush. OnDespawned unsubscribes and cancels every
 * timer, so a reused instance doesn't fire twice.
 */
using UnityEngine;
using PathologicalGames;

public class WeaponController : MonoBehaviour
{

    public Transform shot;          //子弹的预制件
    public Transform shotSpawn;     //子弹产生的位置
    public Transform[] multiShotSpawn;  //双排子弹产生的位置
    public float fireRate;  //开火的时间间隔
    public float delay;      //游戏开始延迟时间

    SpawnPool pool;

    /// <summary>
    /// While true, further doubleShot calls return early, so another pickup doesn't extend the
    /// 10-second window.
    /// </summary>
    bool isDoubleShoting = false;

    //物体被加入到物体池被激活
    private void OnSpawned()
    {
        singleShot();
        ItemDefine.doubleshot += doubleShot;
    }

    // 物体被回收时
    private void OnDespawned()
    {
        ItemDefine.doubleshot -= doubleShot;
        //停止发射子弹
        CancelInvoke("Fire");
        CancelInvoke("doubleFire");
        CancelInvoke("singleShot");
    }

    public void singleShot()
    {
        isDoubleShoting = false;
        CancelInvoke("doubleFire");
        InvokeRepeating("Fire", delay, fireRate);
        SoundManager.instance.playBullet();
    }
    public void doubleShot()
    {
        if (isDoubleShoting)
            return;
        isDoubleShoting = true;
        CancelInvoke("Fire");
        InvokeRepeating("doubleFire", delay, fireRate);
        // After 10 seconds singleShot clears the flag, cancels doubleFire and restarts Fire.
        Invoke("singleShot", 10);
        SoundManager.instance.playBullet();

    }

    void Fire()
    {
        if (GamedataManager.instance.isLose || GamedataManager.instance.isRocket || GamedataManager.instance.isRush )
            return;

        //在shotSpawn的位置从对象池生成子弹
        Pool.Spawn(shot, shotSpawn.position, shotSpawn.rotation);
    }

    void doubleFire()
    {
        if (GamedataManager.instance.isLose || GamedataManager.instance.isRocket || GamedataManager.instance.isRush )
            return;

        // Fewer than two spawn points means no bullets are spawned at all.
        if (multiShotSpawn.Length >= 2)
        {
            Pool.Spawn(shot, multiShotSpawn[0].position, multiShotSpawn[0].rotation);
            Pool.Spawn(shot, multiShotSpawn[1].position, multiShotSpawn[1].rotation);
        }
    }

    SpawnPool Pool
    {
        get
        {
            // Fetched on first use and cached for later volleys.
            if (pool == null)
            {
                pool = GamedataManager.instance.getPool();
            }
            return pool;
        }
    }
}
