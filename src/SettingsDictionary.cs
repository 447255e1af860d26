using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsDictionary : MonoBehaviour
{
    [SerializeField]
    public Dictionary<string, float> settings = new Dictionary<string, float>();

    // Start is called before the first frame update
    void Start()
    {
        // Add throws if the key already exists, so this runs only once per instance.
        settings.Add("Brigthness", 85);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
   
}
