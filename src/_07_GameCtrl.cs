/*
 * Holds the static lives and score for a round, resets them in Start and shows the score each
 * frame. When lives reach zero, it records the score into a three-place table in PlayerPrefs and
 * then loads the AFEnd scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class _07_GameCtrl : MonoBehaviour
{
    public static int PlaneLife;
    public static int Score;

    public GameObject ScoreText;

	void Start ()
    {
        PlaneLife = 3;
        Score = 0;	
	}
	

	void Update ()
    {
        if (PlaneLife <= 0)
        {

            // A new best pushes ST down to ND and ND down to RD, and a new second place pushes ND
            // down to RD.
            if (Score > PlayerPrefs.GetInt("ST"))
            {
                PlayerPrefs.SetInt("RD", PlayerPrefs.GetInt("ND"));
                PlayerPrefs.SetInt("ND", PlayerPrefs.GetInt("ST"));
                PlayerPrefs.SetInt("ST", Score);
            }else if(Score < PlayerPrefs.GetInt("ST") && Score > PlayerPrefs.GetInt("ND"))
            {
                PlayerPrefs.SetInt( "RD", PlayerPrefs.GetInt("ND"));
                PlayerPrefs.SetInt("ND", Score);
            }else if(Score < PlayerPrefs.GetInt("ND") && Score > PlayerPrefs.GetInt("RD"))
            {
                PlayerPrefs.SetInt( "RD", Score);
            }

            Application.LoadLevel("AFEnd");
        }

        ScoreText.GetComponent<Text>().text = "" + Score;
    }
}
