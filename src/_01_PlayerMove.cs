/*
 * Moves the object on the XZ plane with W, A, S and D at PlayerSpeed units per second, with Y held
 * at 0.
 */
using UnityEngine;

public class _01_PlayerMove : MonoBehaviour
{
    public float PlayerSpeed;
    private float PosX;
    private float PosZ;

    public float BorderX;
    public float BorderZ;

	void Start ()
    {
        PosZ = -12.6f;	
	}
	

	void Update ()
    {
        if (Input.GetKey(KeyCode.W))
            PosZ += PlayerSpeed * Time.deltaTime;

        if (Input.GetKey(KeyCode.S))
            PosZ -= PlayerSpeed * Time.deltaTime;

        if (Input.GetKey(KeyCode.A))
            PosX -= PlayerSpeed * Time.deltaTime;

        if(Input.GetKey(KeyCode.D))
            PosX += PlayerSpeed * Time.deltaTime;


        // Clamping after all keys are read keeps the stored X and Z inside the borders, so holding
        // a key past an edge builds up no overshoot.
        PosX = Mathf.Clamp(PosX, -BorderX, BorderX);
        PosZ = Mathf.Clamp(PosZ, -BorderZ, BorderZ);
        transform.position = new Vector3(PosX, 0, PosZ);
    }
}
