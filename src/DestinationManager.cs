/*
 * Finishes a level when an object tagged with Tag arrives. A trigger entry switches to the
 * destination camera, shows fireworks and plays the completion sound. It freezes that object's
 * Rigidbody after one second and completes the level after seven. A plain collision completes the
 * level at once.
 */
using UnityEngine;

public class DestinationManager : MonoBehaviour
{
    private GameManager mGameManager;
    private Rigidbody playerRigidbody;

	public GameObject fireWorks;

	public GameObject carCamra;
	public GameObject DestinationCamra;

	public string Tag;



    void Awake()
    {

		fireWorks.SetActive (false);
		DestinationCamra.SetActive (false);
        
    }
    void Start()
    {
	
		mGameManager = FindObjectOfType<GameManager>();
    }


    void OnCollisionEnter(Collision col)
    {
		if (col.gameObject.CompareTag(Tag))
        {
			Debug.Log("inside the CollsionEnter" + col.gameObject.name);
            mGameManager.levelComplete();
        }
    }


    void gameComplete()
    {
        mGameManager.levelComplete();
    }

    void showFireWorks()
    {
        DestinationCamra.SetActive(true);
        carCamra.SetActive(false);
        fireWorks.SetActive(true);
        mGameManager.playLevelCompleteSounds();
    }

    void stopTheTruck()
    {
        playerRigidbody.isKinematic = true;
    }

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.CompareTag (Tag))
		{
			Debug.Log("inside the triggerEnter" + col.gameObject.name);
            showFireWorks();
            playerRigidbody =  col.gameObject.transform.GetComponent<Rigidbody>();
            // playerRigidbody has to be stored before stopTheTruck runs. Both delays count scaled
            // time.
            Invoke("stopTheTruck", 1.0f);
            Invoke("gameComplete", 7.0f);
		}
	}
}
