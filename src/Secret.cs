/*
 * Drives a boss fight: it shows the boss's health every frame and runs attack patterns that public
 * start and stop methods switch on and off. Most patterns are timed with InvokeRepeating by method
 * name, and each has a matching end method that cancels the same string. The explosion loop is a
 * self-restarting coroutine. The bullet spawners instantiate ProjectilePrefab and set its velocity
 * or an impulse. They share startPoint, captured when a loop starts, and angle fields that keep
 * advancing between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using TMPro;

public class Secret : MonoBehaviour
{
    public Enemy BOSS;
    public GameObject[] spawn_points;
    private GameObject current_point;
    public TextMeshProUGUI bossHealth;
      private int index;
    /// <summary>
    /// The number of heavy enemies the next SpawnEnemies call creates. It grows by 3 per call, so
    /// calls spawn 3, 6, 9 and so on.
    /// </summary>
    private int special_wave =3;
    public GameObject explosionPrefab;
    public GameObject nukePrefab;
    public Transform bossPosition;
    public Transform tomfooleryPosition;
    [Header("Projectile Settings")]
    public int numberOfProjectiles;
    public float projectileSpeed;
    public GameObject ProjectilePrefab;
    [Header("Private Variables")]
    private Vector3 startPoint;
    private const float radius = 1f;
    public AudioClip[] shootSounds;
    public AudioClip[] singleShot;
    public Transform muzzle1;
    public Transform muzzle2;
    public Transform muzzle3;
    /// <summary>
    /// Degrees, measured from +y as in SpawnHemi's Sin/Cos use.
    /// </summary>
    private float start_angle = 90; 
    private float end_angle = 270; 
    public GameObject heavy_enemy;

    public void LoopExplosions() {
        StartCoroutine(Explosions());
    }



    public void SpawnEnemies()
    {
        for (int i = 0; i <= special_wave-1; i++)
        {
            // Replaces spawn_points with every object tagged "spawncustom". If none exist,
            // Random.Range(0, 0) returns 0 and the indexing throws.
            spawn_points = GameObject.FindGameObjectsWithTag("spawncustom");
            index = Random.Range(0, spawn_points.Length);
            current_point = spawn_points[index];
            Instantiate(heavy_enemy, new Vector2(current_point.transform.position.x, current_point.transform.position.y), Quaternion.identity);
        }
        special_wave += 3;
    }
   


    public void TopViewShooting()
    {
        // The string must match the method name exactly, because Unity looks it up by reflection
        // and a rename stops the loop silently.
        InvokeRepeating("BasicShoot3", 0f, 0.04f);
    }
    public void EndTopShooting()
    {
        CancelInvoke("BasicShoot3");
    }

    public void BasicShootGun1()
    {
        // Both guns fire every 0.2 s, but only BasicShoot2 plays a sound, so each pair of shots
        // makes one sound.
        InvokeRepeating("BasicShoot1", 0, 0.2f);
        InvokeRepeating("BasicShoot2", 0, 0.2f);
    }
    public void EndBasicShooting()
    {
        CancelInvoke("BasicShoot1");
        CancelInvoke("BasicShoot2");
    }




    public void HealPlayer()
    {
        GameManager.Instance.player.GetComponent<Player>().health += 20;
    }
    void Update()
    {
        // Rebuilt every frame, so the text always shows current values.
        bossHealth.text = BOSS.health.ToString() + "/" + BOSS.max_health.ToString();
    }

    void BasicShoot1()
    {
        // Instantiating the Rigidbody2D clones its whole GameObject and returns the clone's body.
        // The impulse of 100 along the muzzle's local up sets the bullet speed.
        Rigidbody2D projectile1 = Instantiate(ProjectilePrefab.GetComponent<Rigidbody2D>(), new Vector2(muzzle1.transform.position.x, muzzle1.transform.position.y), muzzle1.transform.rotation);
        projectile1.AddForce(muzzle1.transform.up * 100, ForceMode2D.Impulse);
        projectile1.transform.localScale = new Vector3(4, 4, 0);

        }
    void BasicShoot2()
    {
        Rigidbody2D projectile2 = Instantiate(ProjectilePrefab.GetComponent<Rigidbody2D>(), new Vector2(muzzle2.transform.position.x, muzzle2.transform.position.y), muzzle2.transform.rotation);
        projectile2.AddForce(muzzle2.transform.up * 100, ForceMode2D.Impulse);
        AudioManager.Instance.RandomSoundEffect(shootSounds);
        projectile2.transform.localScale = new Vector3(4, 4, 0);

    }
     void BasicShoot3()
         {
        Rigidbody2D projectile = Instantiate(ProjectilePrefab.GetComponent<Rigidbody2D>(), new Vector2(muzzle3.transform.position.x, muzzle3.transform.position.y),muzzle3.transform.rotation);
        projectile.AddForce(muzzle3.transform.up * 100, ForceMode2D.Impulse);
    }
    public void EndHemi()
    {
        CancelInvoke("SpawnHemi");
    }
    public void StopExplosions() {
        // This stops every coroutine on this component, not only Explosions. InvokeRepeating loops
        // keep running.
        StopAllCoroutines();
    }
    public void StopBasicFireLoop()
    {
        CancelInvoke("SpawnProjectile");
    }
    public void LoopCircleBullets()
    {
        // The origin is captured once, so the bullets keep spawning here even if the boss moves,
        // until the loop is restarted.
        startPoint = bossPosition.position;
        InvokeRepeating("SpawnProjectile", 0f, 0.02f);
    }

    public void StartDoingTheMario()
    {
        startPoint = bossPosition.position;
        InvokeRepeating("SpawnMovingCircleProjectile", 0f, 0.02f);
    }

     void SpawnProjectile()
    {
        
        // The loop runs once per call, so each tick fires a single bullet.
        for (int i = 0; i <= 0; i++)
        {
            // The product of bossPosition.rotation.z and angle is read as degrees and converted to
            // radians. That rotation.z is a quaternion component in -1..1, not an Euler angle.
            // With rotation.z 0 every shot goes straight up (+y).
            float x = startPoint.x + Mathf.Sin((bossPosition.rotation.z * angle) * Mathf.PI / 180.0f);
            float y = startPoint.y + Mathf.Cos((bossPosition.rotation.z * angle) * Mathf.PI / 180);
            Vector2 dir = (new Vector3(x, y, bossPosition.rotation.z) - startPoint).normalized * projectileSpeed;
            GameObject bullet = Instantiate(ProjectilePrefab, startPoint, Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().velocity = dir;
            bullet.transform.rotation = bossPosition.rotation;
            Destroy(bullet, 3);
            // Lives in the field angle, so the direction keeps turning across ticks.
            angle += 10;
        }
    }

    private float angle = 0;
    private float star_angle = 0;
    /// <summary>
    /// Unlike angle, this wraps at 360.
    /// </summary>
    private float moving_circle_angle = 0;
    void SpawnMovingCircleProjectile()
    {

        for (int i = 0; i <= 0; i++)
        {
            // i is always 0 here, so the 180 * i term adds nothing. For example, rotation.z 0.5
            // and moving_circle_angle 20 give a 10-degree direction.
            float x = startPoint.x + Mathf.Sin((bossPosition.rotation.z *moving_circle_angle + (180 * i)) * Mathf.PI / 180.0f);
            float y = startPoint.y + Mathf.Cos((bossPosition.rotation.z *moving_circle_angle + (180 * i)) * Mathf.PI / 180);
            Vector2 dir = (new Vector3(x, y, 0) - startPoint).normalized * projectileSpeed;
            GameObject bullet = Instantiate(ProjectilePrefab, startPoint, Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().velocity = dir;
            // The boss's world position is used as the up vector, so the sprite faces along that
            // position vector, not along its velocity.
            bullet.transform.rotation = Quaternion.LookRotation(Vector3.forward, bossPosition.position);
            Destroy(bullet, 3);
        }

        moving_circle_angle += 10;
        if(moving_circle_angle >= 360)
        {
            moving_circle_angle = 0; 
        }
    }
    
    public void LoopHemi()
    {
        InvokeRepeating("SpawnHemi", 0f, 0.04f);
    }

    void SpawnHemi()
    {
        // (270 − 90) / 1 = 180. hemi_angle is local and reset on every call, so only the 90-degree
        // shot is ever fired.
        float incrementation_value = (end_angle- start_angle)/1;
        float hemi_angle = start_angle;
         for (int e = 0; e <= 0; e++)
         {
            // hemi_angle stays at start_angle, so each shot leaves at 90 degrees measured from
            // +y, i.e. along +x.
            float x = tomfooleryPosition.position.x + Mathf.Sin(hemi_angle * Mathf.PI / 180.0f);
            float y = tomfooleryPosition.position.y + Mathf.Cos(hemi_angle * Mathf.PI / 180);
            Vector2 dir = (new Vector3(x, y, 0) - tomfooleryPosition.position).normalized * projectileSpeed;
            GameObject bullet = Instantiate(ProjectilePrefab, tomfooleryPosition.position, Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().velocity = dir;
            bullet.transform.rotation = Quaternion.LookRotation(Vector3.forward, tomfooleryPosition.position);
            Destroy(bullet, 3);
             hemi_angle += incrementation_value;
         }
    }



    private void SpawnStar()
    {
        // Integer division gives 60, spacing the six bullets of one call evenly.
        float angleStep = 360 / 6;
        for (int inx = 0; inx <= 5; inx++)
        {
            // Called inside the loop, so one call plays six sounds.
            AudioManager.Instance.RandomSoundEffect(shootSounds);
            float x = startPoint.x + Mathf.Sin(star_angle * Mathf.PI / 180.0f);
            float y = startPoint.y + Mathf.Cos(star_angle * Mathf.PI / 180);
            Vector2 dir = (new Vector3(x, y, 0) - startPoint).normalized * projectileSpeed;
            GameObject bullet = Instantiate(ProjectilePrefab, startPoint, Quaternion.identity);
            bullet.transform.localScale = new Vector3(3, 3, 0);
            bullet.GetComponent<Rigidbody2D>().velocity = dir;
            bullet.transform.rotation = Quaternion.LookRotation(Vector3.forward, bossPosition.position);
            Destroy(bullet, 3);
            // star_angle is kept between calls, so after six steps it has advanced 360 and the next
            // star starts in the same direction.
            star_angle += angleStep;
        }
    }



    /// <summary>
    /// Each run waits 0.3 s, drops an explosion at a random "point2" object, then starts a fresh
    /// copy of itself. Calling LoopExplosions twice therefore runs two chains, and only
    /// StopAllCoroutines ends them.
    /// </summary>
    public IEnumerator Explosions() {
        yield return new WaitForSeconds(0.3f);
        spawn_points = GameObject.FindGameObjectsWithTag("point2");
        index = Random.Range(0, spawn_points.Length);
        current_point = spawn_points[index];
        Instantiate(explosionPrefab, new Vector2(current_point.transform.position.x, current_point.transform.position.y), Quaternion.identity);
        StartCoroutine(Explosions());
    }
}
