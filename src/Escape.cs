using UnityEngine;

public class Escape : MonoBehaviour
{
    public GameObject escape;

    // Update is called once per frame
    void Update()
    {
        // Verificar si se presiona la tecla de escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Desactivar o activar el objeto GameObject correspondiente
            if (escape.activeSelf)
            {
                escape.SetActive(false);
            }
            else
            {
                escape.SetActive(true);
            }
        }
    }
}
