using UnityEngine;
using UnityEngine.SceneManagement;

public class SuperSingleton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if(FindObjectsOfType<SuperSingleton>().Length > 1)
		{
            Destroy(gameObject);
			return;
        }
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            Destroy(gameObject);
        }
    }
}
