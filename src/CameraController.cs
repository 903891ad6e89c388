/*
 * Switches the view among three tagged cameras and the camera in RccCamera, leaving exactly one of
 * the four active after each switch. Two seconds after Start, findCameras looks up the tagged
 * cameras, hides them and shows RccCamera. Each view method runs that search itself if the cameras
 * are not yet found. MiddlePressed steps a counter through the four views in turn.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    GameObject leftCamera;
    GameObject rightCamera;
    GameObject frontCamera;
    public GameObject RccCamera;

    /// <summary>
    /// Cycle counter for MiddlePressed. It starts at 0 unless set in the Inspector, then runs 1 to
    /// 4 and wraps through 5 back to 1.
    /// </summary>
    public int press;


    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        // The search waits two seconds of scaled game time. A view chosen before then starts the
        // search on its own.
        Invoke("findCameras", 2.0f);
    }

    public void findCameras()
    {
        // Hidden cameras are not found by tag, so cameras already found are kept.
        if (leftCamera == false)
        {
            leftCamera = GameObject.FindGameObjectWithTag("Camera1");
            rightCamera = GameObject.FindGameObjectWithTag("Camera2");
            frontCamera = GameObject.FindGameObjectWithTag("Camera3");
        }
        leftCamera.SetActive(false);
        rightCamera.SetActive(false);
        frontCamera.SetActive(false);
        RccCamera.SetActive(true);
    }
    public void LeftCameraActive()
    {
        // Unity's null check also covers destroyed objects. Each view looks the cameras up when
        // they are missing, such as before the delayed search has run.
        if (leftCamera == false)
        {
            findCameras();
        }
        // findCameras ends by showing RccCamera, so the chosen camera has to be switched on after
        // it runs, not before.
        leftCamera.SetActive(true);
        rightCamera.SetActive(false);
        frontCamera.SetActive(false);
        RccCamera.SetActive(false);
    }


    public void RightCameraActive()
    {
        if (leftCamera == false)
        {
            findCameras();
        }

        rightCamera.SetActive(true);
        leftCamera.SetActive(false);
        frontCamera.SetActive(false);
        RccCamera.SetActive(false);

    }

    public void UpCameraActive()
    {
        if (leftCamera == false)
        {
            findCameras();
        }

        frontCamera.SetActive(true);

        leftCamera.SetActive(false);
        rightCamera.SetActive(false);

        RccCamera.SetActive(false);

    }

    public void DownCameraActive()
    {
        if (leftCamera == false)
        {
            findCameras();
        }

        RccCamera.SetActive(true);

        leftCamera.SetActive(false);
        rightCamera.SetActive(false);
        frontCamera.SetActive(false);


    }

    public void MiddlePressed()
    {
        press++;

        // Worked cycle: presses 1 to 4 give Down, Left, Up and Right. The fifth press shows Down
        // and resets the count to 1, so the sixth gives Left again.
        if (press == 1)
        {

            DownCameraActive();


        }
        else if (press == 2)
        {
            LeftCameraActive();

        }
        else if (press == 3)
        {
            UpCameraActive();

        }
        else if (press == 4)
        {
            RightCameraActive();

        }

        else if (press == 5)
        {

            DownCameraActive();
            press = 1;

        }

    }
}
