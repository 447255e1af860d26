/*
 * Button handlers that each load a scene by name or quit the application; the names must match
 * scenes added to the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void EscenaJuego()
    {
        SceneManager.LoadScene("Juego");
    }

    public void EscenaOpciones()
    {
        SceneManager.LoadScene("Options");
    }

    public void EscenaMenu()
    {
        SceneManager.LoadScene("Main Menu");
    }

    public void EscenaTutorial()
    {
        SceneManager.LoadScene("How To Play");
    }

    public void Salir()
    {

        // Application.Quit has no effect in the editor, so the log line is what confirms the call
        // there.
        Application.Quit();
        Debug.Log("Se Salio del juego.");
    }

    public void EscenaCreditos()
    {
        SceneManager.LoadScene("Credits");
    }
}
