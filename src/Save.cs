using System.Collections.Generic;
using UnityEngine;

public class Save : MonoBehaviour
{
    // Save List
    [SerializeField] private List<Object> objects;

    // Start is called before the first frame update
    void Start()
    {
        // Save Object
        foreach (Object obj in objects)
        {
            DontDestroyOnLoad(obj);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
