/*
 * Drives one enemy: it moves backward along its own Z axis at MonsterSpeed and shoots
 * MonsterBullet on a timer. Each object tagged Bullet that enters its trigger is destroyed and
 * costs the enemy 20 life. On death the enemy adds GetScore to the shared score, spawns Sounds and
 * may drop a pickup.
 */
using UnityEngine;
using UnityEngine.UI;

public class _04_MonsterFire : MonoBehaviour
{
    public GameObject MonsterBullet;
    public GameObject Sounds;
    private float FireTime;

    public float MonsterSpeed;
    public float MonsterLife;
    public float MonsterLifeMax;
    public GameObject LifeBar;

    public int GetScore;

    public GameObject Bun;
    public GameObject Love;

    void Start ()
    {
        MonsterLife = MonsterLifeMax;	
	}
	

	void Update ()
    {
        transform.Translate(0, 0, -MonsterSpeed * Time.deltaTime);

        // FireTime starts at 0, so the enemy fires on its first frame and then every 2 seconds.
        if (FireTime <= 0)
        {
            Instantiate(MonsterBullet, transform.position, transform.rotation);
            FireTime = 2;
        }
        else
        {
            FireTime -= 1 * Time.deltaTime;
        }


        if (MonsterLife <= 0)
        {
            Destroy(gameObject);
            Instantiate(Sounds, transform.position, transform.rotation);
            _07_GameCtrl.Score += GetScore;

            // Integer Random.Range excludes 100, so i is 0 to 99: 0 to 39 drops a Bun (40%), 40 to
            // 54 drops a Love (15%), and the rest drop nothing.
            int i = Random.Range(0, 100);
            if (i >= 0 && i < 40)
            {
                Instantiate(Bun, transform.position, transform.rotation);
            }else if(i >= 40 && i < 55)
            {
                Instantiate(Love, transform.position, transform.rotation);
            }



        }

        LifeBar.GetComponent<Image>().fillAmount = MonsterLife / MonsterLifeMax;
    }

    void OnTriggerEnter(Collider Other)
    {
        if(Other.gameObject.tag == "Bullet")
        {
            MonsterLife -= 20;
            Destroy(Other.gameObject);
        }
    }
}
