/*
 * While the left mouse button is held, moves the object toward the point it points at on the
 * object named TouchMap, at PlayerSpeed with Y held at 0.
 */
using UnityEngine;

public class _12_PlayerMove : MonoBehaviour
{
    Vector3 HitEnd;
    public float PlayerSpeed;

    void Start ()
    {
		
	}
	
	void Update ()
    {
        if (Input.GetMouseButton(0) == true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit);
            if (hit.collider != null && hit.collider.gameObject.name == "TouchMap")
            {
                HitEnd = hit.point;
            }
        }

        // HitEnd keeps its last value between clicks, so the object goes on moving there after the
        // button is released.
        if (gameObject.transform.position != HitEnd)
        {
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(HitEnd.x, 0, HitEnd.z), PlayerSpeed * Time.deltaTime);
        }
    }
}
