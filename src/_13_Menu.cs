/*
 * Shows the three stored high scores from PlayerPrefs as a numbered list each frame. Holding A
 * deletes all PlayerPrefs, which clears the table.
 */
using UnityEngine;
using UnityEngine.UI;

public class _13_Menu : MonoBehaviour
{
    public GameObject STNumber;
    public GameObject NDNumber;
    public GameObject RDNumber;

    void Start ()
    {
		
	}
	
	
	void Update ()
    {
        STNumber.GetComponent<Text>().text = "1. " + PlayerPrefs.GetInt("ST");
        NDNumber.GetComponent<Text>().text = "2. " + PlayerPrefs.GetInt("ND");
        RDNumber.GetComponent<Text>().text = "3. " + PlayerPrefs.GetInt("RD");


        if (Input.GetKey(KeyCode.A))
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
