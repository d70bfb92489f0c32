/*
 * Moves the object backward along its own Z axis at 5 units per second.
 */
using UnityEngine;

public class _11_Bun : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Translate(0, 0, -5 * Time.deltaTime);
	}
}
