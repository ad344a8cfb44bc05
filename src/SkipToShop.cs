using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipToShop : MonoBehaviour
{
    private float startTime;
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - startTime > 8)
        {
            SceneManager.LoadScene("Shop");
        }
    }
}
