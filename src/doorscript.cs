/*
 * An empty component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class doorscript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
