using UnityEngine;

public class DoorAOpen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Fires every time anything enters the trigger, the player or not.
        GetComponent<Animator>().SetTrigger("DoorATrigger");
    }
}
