/*
 * Keeps one music object across scene loads. Later copies destroy themselves in Start. Each frame,
 * the object persists while the loaded scene index is below 4 and destroys itself otherwise.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    public static MusicManager instance;

    void Start()
    {
        if (instance == false)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Application.loadedLevel < 4)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }



}
