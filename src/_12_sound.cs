/*
 * Removes its object 1.5 seconds after it starts.
 */
using UnityEngine;

public class _12_sound : MonoBehaviour
{
	void Start ()
    {
        Destroy(gameObject, 1.5f);
	}

    void Update()
    {

    }
}
