/*
 * Swaps the player between a robot form and a vehicle form through a transition object that plays
 * a "change" animation. Each swap starts at once by hiding the current form, switching the power
 * UI and hiding health. Three seconds later an Invoke finishes it by showing the new form, its
 * camera and controls, pointing the map at it and parenting the idle objects under that form's
 * reference object. FireBullet spawns bullets, and setTarget re-aims enemies.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

    public GameObject mobROboUI;

    public GameObject Health;

    public GameObject roboPwr;

    public GameObject carPwr;

    public GameObject Robot;
    public GameObject RobotToVehical;
    public GameObject VehicalToRobot;
    public GameObject Vehical;

    public GameObject RobotPhaseChanging;

    public GameObject VehicalPhaseChanging;

    public GameObject CarCamera;
    public GameObject RobotCamera;

    public GameObject VehicalsControls;

    public GameObject RobotControls;


    public GameObject RobotParentReff;
    public GameObject VehicalParentReff;

    public Animator RobotAnimator;
    public Animator CarAnimator;


    //....// here we define Variables for Weapons performa......//

    public GameObject[] Guns = new GameObject[0];

    public GameObject BulletPrefabs;

    public EnemyShoot[] enemyShoot;


    public MapCanvasController map;

    public GameObject AimCanvas;



    void Start()
    {

    }

    void Update()
    {

    }

    public void Test()
    {
        Debug.Log("pressed");
    }

    //+++++++++++Fuctions for the Game+++++++++++++++ 


    // tis methos is called when we tap the ROBO To TO VEHICAL BUTTON 

    public void OnClickRoboToVehical()
    {

        AimCanvas.SetActive(false);


        RobotToVehical.transform.SetParent(null);
        RobotToVehical.SetActive(true);
        RobotAnimator.SetTrigger("change");

		Robot.SetActive(false);

		// Invoke takes the method name as a string. This name ends in "Vehical" while the reverse
		// swap's ends in "Vehicle", so renaming either method breaks its swap.
		Invoke("InterRobotToVehical", 3.0f);





        // DisableRT fires at 1.75 s and schedules ResetDisable 2 s later, at 3.75 s. Both phase
        // objects come back 0.75 s after the swap at 3 s.
        Invoke("DisableRT", 1.75f);


        Health.SetActive(false);
        carPwr.SetActive(true);
        roboPwr.SetActive(false);

    }




   
    public void DisableRT()
    {
        RobotPhaseChanging.SetActive(false);

        Invoke("ResetDisable", 2.0f);


    }


    //=========================

    public void ResetDisable()
    {

        RobotPhaseChanging.SetActive(true);

        VehicalPhaseChanging.SetActive(true);

    }

    //=========================

    public void DisableTR()
    {

        VehicalPhaseChanging.SetActive(false);



    }



    ///=================
    public void InterRobotToVehical()
    {

        Vehical.transform.SetParent(null);
        CarCamera.SetActive(true);
        Vehical.SetActive(true);

        // The search finds only active objects, so the UI has to be visible at this point. The
        // handle found here is kept for the reverse swap, which reactivates it without searching.
        mobROboUI = GameObject.FindGameObjectWithTag("mobile");
        mobROboUI.SetActive(false);

        RobotToVehical.SetActive(false);


        RobotCamera.SetActive(false);

        VehicalsControls.SetActive(true);

        RobotControls.SetActive(false);


        // Idle forms sit under VehicalParentReff until the next swap detaches them with
        // SetParent(null), which keeps their world position.
        Robot.transform.SetParent(VehicalParentReff.transform);
        RobotToVehical.transform.SetParent(VehicalParentReff.transform);

        VehicalToRobot.transform.SetParent(VehicalParentReff.transform);

        map.playerTransform = Vehical.transform;


        Health.SetActive(true);



    }

    ///+++++++++++++++++++++++++++++++++++++++++++++++




    // This Method is called when teh user Tap on Change Button So when car converted to Robot......
    public void OnclickVehicleToRobot()
    {
        VehicalToRobot.transform.SetParent(null);
        VehicalToRobot.SetActive(true);
        CarAnimator.SetTrigger("change");
        Vehical.SetActive(false);
        Invoke("InterRobotToVehicle", 3.0f);


        // DisableTR hides the vehicle phase object at 1.5 s. Only a robot-to-vehicle swap
        // schedules ResetDisable, which shows it again.
        Invoke("DisableTR", 1.5f);


        Health.SetActive(false);


        carPwr.SetActive(false);
        roboPwr.SetActive(true);

    }


    public void InterRobotToVehicle()
    {
        Robot.transform.SetParent(null);
        Robot.SetActive(true);
        VehicalToRobot.SetActive(false);

        RobotCamera.SetActive(true);
        CarCamera.SetActive(false);


        VehicalsControls.SetActive(false);
        RobotControls.SetActive(true);

        map.playerTransform = Robot.transform;


        mobROboUI.SetActive(true);

        AimCanvas.SetActive(true);

        Vehical.transform.SetParent(RobotParentReff.transform);
        RobotToVehical.transform.SetParent(RobotParentReff.transform);

        VehicalToRobot.transform.SetParent(RobotParentReff.transform);


        Health.SetActive(true);


    }

    

    public void FireBullet()
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            GameObject BulletGameobject = Instantiate(BulletPrefabs, Guns[i].transform.position, Quaternion.identity);

            // The prefab needs a Rigidbody or this throws. The force of 100000 along each gun's
            // forward axis is applied once, at spawn.
            BulletGameobject.GetComponent<Rigidbody>().AddForce(Guns[i].transform.forward * 100000);
        }

    }

    // here we define Aim method, defining the target.....


    public void setTarget()
    {
        enemyShoot = FindObjectsOfType<EnemyShoot>();
        for (int i = 0; i < enemyShoot.Length; i++)
        {
            // Every EnemyShoot present now loses its target. GetTarget runs seven scaled seconds
            // later and restores only those still without one.
            enemyShoot[i].getPlayer = null;
        }

        Invoke("GetTarget", 7f);




    }
    void GetTarget()
    {
        for (int i = 0; i < enemyShoot.Length; i++)
        {
            if (enemyShoot[i].getPlayer == null)
            {
                // Uses the enemies captured by setTarget, so any spawned since then are skipped.
                // An active GetPlayer has to exist, because a null result throws on .transform.
                enemyShoot[i].getPlayer = FindObjectOfType<GetPlayer>().transform;
            }
        }
    }
}   
