/*
 * Fires player bullets from the left mouse button, either once per click or every Interval seconds
 * while held, as MouseControlMode selects. The static FireLv picks the volley size: one, three or
 * five bullets, each with its own sound object. Pickups handled in _08_PlaneCollider raise FireLv
 * and refill PowerTime to 4. PowerTime then counts down and lowers FireLv one level each time it
 * runs out, while PowerBar shows how much is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class _03_PlayerFire : MonoBehaviour
{
    public MouseControlMenu MouseControlMode;

    public GameObject PlayerBullet;
    public GameObject Sounds;
    /// <summary>
    /// Seconds until continuous mode may fire again. It starts at 0, so the first held frame fires
    /// at once.
    /// </summary>
    private float Timer;
    public float Interval;

    /// <summary>
    /// FireLv and PowerTime are static so other scripts can set them. Start resets FireLv to 0 for
    /// each new round.
    /// </summary>
    public static int FireLv;
    public static float PowerTime;
    public GameObject PowerBar;

    void Start ()
    {
        FireLv = 0;	
	}
	

	void Update ()
    {
        // PowerTime runs from 0 to 4 seconds, and the bar shows PowerTime / 4. For example,
        // PowerTime = 2 fills half the bar.
        PowerBar.GetComponent<Image>().fillAmount = PowerTime / 4f;

        if (MouseControlMode == MouseControlMenu.ClickShoot)
        {
            ClickShootMode();
        }

        if (MouseControlMode == MouseControlMenu.ContinuousShooting)
        {
            ContinuousShootingMode();
        }
   

        // When power runs out at level 2, the plane drops to level 1 and gets another 4 seconds. A
        // level 2 boost therefore lasts about 8 seconds before it falls to level 0.
        if (PowerTime <= 0)
        {
            if (FireLv == 2)
            {
                FireLv--;
                PowerTime = 4;
            }
            else if(FireLv == 1)
            {
                FireLv--;
            }
        }else
        {
            // PowerTime counts down in seconds only while it is above zero.
            PowerTime -= 1 * Time.deltaTime;
        }
    }

    void ClickShootMode()
    {
        if (Input.GetMouseButtonDown(0))
        {
            FirePower();
        }
    }

    void ContinuousShootingMode()
    {
        if (Timer <= 0)
        {
            if (Input.GetMouseButton(0))
            {
                FirePower();
                // The timer is reset only on a shot, so after the button is released it stays at
                // or below zero and the next press fires immediately.
                Timer = Interval;
            }
        }
        else
        {
            Timer -= Time.deltaTime;
        }
    }

    void FirePower()
    {
        switch (FireLv)
        {
            case 0:
                Instantiate(PlayerBullet, transform.position + new Vector3(0, 0, 3.45f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                break;
            case 1:
                Instantiate(PlayerBullet, transform.position + new Vector3(0, 0, 3.45f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                Instantiate(PlayerBullet, transform.position + new Vector3(1.79f, 0, 1.82f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                Instantiate(PlayerBullet, transform.position + new Vector3(-1.79f, 0, 1.82f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                break;
            case 2:
                Instantiate(PlayerBullet, transform.position + new Vector3(0, 0, 3.45f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                Instantiate(PlayerBullet, transform.position + new Vector3(1.79f, 0, 1.82f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                Instantiate(PlayerBullet, transform.position + new Vector3(-1.79f, 0, 1.82f), transform.rotation);
                Instantiate(Sounds, transform.position, transform.rotation);
                // The two outer bullets get a fixed world rotation of 30 degrees right and left
                // instead of the plane's rotation, so they fly outward at an angle.
                Instantiate(PlayerBullet, transform.position + new Vector3(2.74f, 0, 0.46f), Quaternion.Euler(0, 30, 0));
                Instantiate(Sounds, transform.position, transform.rotation);
                Instantiate(PlayerBullet, transform.position + new Vector3(-2.74f, 0, 0.46f), Quaternion.Euler(0, -30, 0));
                Instantiate(Sounds, transform.position, transform.rotation);
                break;
            // A FireLv outside 0 to 2 fires nothing on this call and resets the level to 0.
            default:
                FireLv = 0;
                break;
        }
    }

}

public enum MouseControlMenu
{
    ClickShoot,
    ContinuousShooting,
}
