using UnityEngine;

public class SkyScroller : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += Vector3.right * 2 * Time.deltaTime;
    }
}
