using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuoteController : MonoBehaviour
{
	private float startTime;
	private float currentTime;
	private bool actionComplete = false;
	private Text text;
	public List<string> quoteList;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (startTime == 0)
		{
			startTime = Time.time;
			text = GetComponent<Text>();
		}
		currentTime = Time.time - startTime;
		if (currentTime > 2 && actionComplete == false)
		{
			text.text = quoteList[Random.Range(0, quoteList.Count)];
			actionComplete = true;
		}
		if (currentTime > 4)
		{
			Destroy(this.gameObject);
		}
	}
}
