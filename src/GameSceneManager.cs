/*
 * Shows one of four menu panels inside one scene, chosen in Start from the static
 * GameManager.Scene: 0 for the main menu, 1 for loading, 2 for level selection. Any other value
 * leaves the panels as placed. Each navigation method turns its own panel on and the other three
 * off.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour {

    public GameObject StartMenuScene;
    public GameObject ShopScene;
    public GameObject levelSelectionScene;
    public GameObject loadingScene;

    void Start()
    {
		
        // Scene is static, so a value set before this scene loads still holds here. It is 0 on
        // first launch.
        if (GameManager.Scene == 0)
        {
            MainMenu();
        }

        if(GameManager.Scene == 1)
        {
            goToLoading();
        }
        else if(GameManager.Scene == 2)
        {
            goToLevelSelection();
        }
    }

    public void MainMenu()
    {
        StartMenuScene.SetActive(true);
        ShopScene.SetActive(false);
        levelSelectionScene.SetActive(false);
        loadingScene.SetActive(false);
    }

   


	// Update is called once per frame
	void Update () {
		
	}


    //here we define Methods for Oher Scenes.....


    public void goToShop()
    {
        ShopScene.SetActive(true);
        StartMenuScene.SetActive(false);
        levelSelectionScene.SetActive(false);
        loadingScene.SetActive(false);
    }

    public void goToLevelSelection()
    {
        levelSelectionScene.SetActive(true);
        StartMenuScene.SetActive(false);
        ShopScene.SetActive(false);
        loadingScene.SetActive(false);
    }

    public void goToLoading()
    {
        loadingScene.SetActive(true);
        StartMenuScene.SetActive(false);
        ShopScene.SetActive(false);
        levelSelectionScene.SetActive(false);
    }
}
