/*
 * Moves the bullet along its own forward axis at BulletSpeed and removes it after DestroyTime
 * seconds.
 */
using UnityEngine;

public class _02_Bullet : MonoBehaviour
{
    public float BulletSpeed;
    public float DestroyTime;

	void Start ()
    {
        Destroy(gameObject, DestroyTime);
	}
	

	void Update ()
    {
        transform.Translate(0, 0, BulletSpeed * Time.deltaTime);
	}
}
