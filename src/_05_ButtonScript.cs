/*
 * Handlers for UI buttons: start and play again both load the AF01 scene, and exit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _05_ButtonScript : MonoBehaviour
{
    public void _StarButton()
    {
        SceneManager.LoadScene("AF01");
    }

    public void _ExitButton()
    {
        Application.Quit();
    }

    public void _AgainButton()
    {
        SceneManager.LoadScene("AF01");
    }
}
