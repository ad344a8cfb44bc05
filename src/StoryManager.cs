using UnityEngine;

public class StoryManager : MonoBehaviour
{
	public GameObject spinningHappyMan;
	public GameObject burstParticles;
	public Transform tripOverPosition;
	public CameraRig cameraRig;
	public GameObject player;

	private bool isFirstUpdate = true;

	// Start is called before the first frame update
	void Start()
	{
		
	}

    // Update is called once per frame
    void Update()
    {
        if (isFirstUpdate)
		{
			spinningHappyMan.SetActive(false);
			burstParticles.SetActive(false);
			cameraRig.enabled = false;
			player.SetActive(false);
			isFirstUpdate = false;
		}
		else
		{
			transform.position += Vector3.right * 5 * Time.deltaTime;

			if (transform.position.x > tripOverPosition.position.x)
			{
				spinningHappyMan.SetActive(true);
				burstParticles.SetActive(true);

				enabled = false;
				cameraRig.enabled = true;
				player.SetActive(true);
				Player.instance.transform.position = burstParticles.transform.position;
				Player.instance.movement.rb2d.velocity = new Vector3(10, 5);

				// remove the parent so our VFX stay "in the world"
				burstParticles.transform.parent = null;

				gameObject.SetActive(false);

				EffectManager.instance.Play("BGM");
			}
		}
    }
}
