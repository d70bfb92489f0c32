/*
 * Spins the object around its Y axis at 180 degrees per second.
 */
using UnityEngine;

public class _10_Bun : MonoBehaviour
{
	void Start ()
    {
		
	}
	

	void Update ()
    {
        transform.Rotate(0, 180 * Time.deltaTime, 0);
	}
}
