/*
 * Routes every scene change through a scene named Loading. Setting Level stores the target and
 * opens that scene. The Loading component there starts an asynchronous load of the target on its
 * first Update and spins its transform meanwhile.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    private static string levelName = string.Empty; 
    bool load;

    public void Awake()
    {
        useGUILayout = false;
    }

    public static string Level {
        get {
            // An unset name falls back to Menu.
            if (levelName == string.Empty) {
                levelName = "Menu";
            }
            return levelName;
        }
        set {
            levelName = value;
            Application.LoadLevel("Loading");
        }
    }

    void Update()
    {
        if(!load)
        {
            if(Level != string.Empty)
            {
                Application.LoadLevelAsync(Level);
            }
            load = true;
        }
        // Turns by 3 degrees plus the frame time on each frame around z.
        transform.Rotate(new Vector3(0, 0, -(3 + Time.deltaTime)));
    }
}
