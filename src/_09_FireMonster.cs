using UnityEngine;

public class _09_FireMonster : MonoBehaviour
{
    public GameObject Monster;
    private float SpawnTime;
    private float StepTime = 5;
    private float Step;

	void Start ()
    {
        SpawnTime = Random.Range(5f, 7f);	
	}
	

	void Update ()
    {
		if(SpawnTime <= 0)
        {
            Instantiate(Monster, transform.position, transform.rotation);
            // The spawn gap shrinks as Step grows. With Step = 1, it is a random value from 3 to 6
            // seconds.
            SpawnTime = Random.Range(4 - Step, 7 - Step);
        }else
        {
            SpawnTime -= 1 * Time.deltaTime;
        }

        if(StepTime <= 0)
        {
            Step += 0.5f;
            // Step rises by 0.5 after the first 5 seconds, then again after 25, 30, 35 seconds and
            // so on.
            StepTime = 20 + (10 * Step);
        }
        else
        {
            StepTime -= 1 * Time.deltaTime;
        }
	}
}
