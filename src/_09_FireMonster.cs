using UnityEngine;

public class _09_FireMonster : MonoBehaviour
{
    public GameObject Monster;
    private float TA;
    private float TS = 5;
    private float X;

	void Start ()
    {
        TA = Random.Range(5f, 7f);	
	}
	

	void Update ()
    {
		if(TA <= 0)
        {
            Instantiate(Monster, transform.position, transform.rotation);
            // The spawn gap shrinks as X grows. With X = 1, it is a random value from 3 to 6
            // seconds.
            TA = Random.Range(4 - X, 7 - X);
        }else
        {
            TA -= 1 * Time.deltaTime;
        }

        if(TS <= 0)
        {
            X += 0.5f;
            // X rises by 0.5 after the first 5 seconds, then again after 25, 30, 35 seconds and so
            // on.
            TS = 20 + (10 * X);
        }
        else
        {
            TS -= 1 * Time.deltaTime;
        }
	}
}
