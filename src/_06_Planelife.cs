/*
 * Shows Planelife[PlaneLife] each frame, so the array needs entries for lives 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class _06_Planelife : MonoBehaviour
{
    public Sprite[] Planelife;

	void Start ()
    {
		
	}
	
	void Update ()
    {
        GetComponent<Image>().sprite = Planelife[_07_GameCtrl.PlaneLife];
    }
}
