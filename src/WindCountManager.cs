using UnityEngine;
using UnityEngine.UI;

public class WindCountManager : MonoBehaviour
{
    private Text text;

    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "x " + Player.instance.energy.ToString("0");
    }
}
