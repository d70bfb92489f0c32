/*
 * Destroys any object that enters its trigger, whatever its tag.
 */
using UnityEngine;

public class _99_DestoryObj : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    void OnTriggerEnter(Collider Other)
    {
        Destroy(Other.gameObject);
    }
}
