/*
 * A straight-line enemy projectile. init sets its direction sign, damage, speed and lifetime, and
 * Update moves it along x and counts the lifetime down while the level is not paused. It destroys
 * itself when the lifetime runs out or when it touches a collider tagged Map or Player, damaging
 * the player in the latter case.
 */
using UnityEngine;

public class Bullet_JieKe : MonoBehaviour
{
    private Transform bullet;
    private int att;
    private float rotation = 0;
    private float speed = 10;
    private int dir = -1;

    private float desTime = 5;
    public void init(int dirs, int att, float speed,float removeTime =5)
    {
        dir = dirs;
        this.att = att;
        desTime = removeTime;
        this.speed = speed;
    }

    public void Update()
    {

        if (LevelControl._Instance.isPause)
        {
            return;
        }
        transform.position += Vector3.right * speed * Time.deltaTime * dir;
        rotation += 10;
        if (bullet != null)
        {
            bullet.rotation = Quaternion.Euler(0, 0, rotation);
        }

        desTime -= Time.deltaTime;
        if (desTime <= 0)
        {
            destroySelf();
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Map")
        {
            destroySelf();
        }
        else if(other.tag == "Player")
        {
            // Destroy takes effect at the end of the frame, so attPlayer still runs after
            // destroySelf.
            destroySelf();
            attPlayer(other.GetComponent<Bear0Controller>());
        }
    }

    private void destroySelf()
    {
        OnDestroy();
    }

    private void attPlayer(Bear0Controller m_p)
    {
        if (m_p != null)
        {
            m_p.UnderAttack(att);
        }
    }

    public void OnDestroy()
    {
        Destroy(gameObject);
    }
}
