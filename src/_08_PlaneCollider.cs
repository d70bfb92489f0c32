/*
 * Handles what touches the plane's trigger. Enemies and enemy bullets are destroyed and cost one
 * life, never going below zero. A Bun raises FireLv by one up to 2 and refills PowerTime to 4, and
 * a Love restores one life up to 3.
 */
using UnityEngine;

public class _08_PlaneCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider Other)
    {
        if(Other.gameObject.tag == "Monster")
        {
            Destroy(Other.gameObject);
            if (_07_GameCtrl.PlaneLife > 0)
            {
                _07_GameCtrl.PlaneLife--;
            }
        }

        if (Other.gameObject.tag == "MonsterBullet")
        {
            Destroy(Other.gameObject);
            if (_07_GameCtrl.PlaneLife > 0)
            {
                _07_GameCtrl.PlaneLife--;
            }
        }

        if (Other.gameObject.tag == "Bun")
        {
            Destroy(Other.gameObject);
            if (_03_PlayerFire.FireLv < 2)
            {
                _03_PlayerFire.FireLv++;
            }
            _03_PlayerFire.PowerTime = 4F;
        }

        if (Other.gameObject.tag == "Love")
        {
            Destroy(Other.gameObject);
            if(_07_GameCtrl.PlaneLife < 3)
            {
                _07_GameCtrl.PlaneLife++;
            }
        }

    }
}
