/*
 * Pins the object to a screen-relative point in front of the main camera and can turn it toward
 * the camera. It redoes both whenever Display announces a resolution change.
 */
using UnityEngine;

public class ElasticOnResolutioon : MonoBehaviour
{
    public bool pointToCamera;
    public bool positionInEditor;
    /// <summary>
    /// x and y divide the screen width and height to give the screen point, and z is the distance
    /// along the camera ray. The default (1,1,3) puts the object at the top-right corner 3 units
    /// out; x = 2 would centre it horizontally.
    /// </summary>
    public Vector3 buttonAspectPosition = new Vector3(1, 1, 3);  

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        // Placed once right away so the position is correct before any resolution change.
        // OnDestroy removes the handler again.
        Display.EventReplaceResolution += UpdateResolution;
        UpdateResolution(null);
    }

    void Update()
    {
        // When set, the object is repositioned every frame to follow edits made while the game
        // runs.
        if (positionInEditor)
        {
            ButtonAspesc();
        }
    }

    void UpdateResolution(object obj)
    {
        ButtonAspesc();
        PointToCamera();
    }

    void PointToCamera()
    { 
        if(pointToCamera)
        {            
            transform.LookAt(Camera.main.transform.position);
            // After LookAt aims the forward axis at the camera, yaw is turned by 180 degrees and
            // roll is cleared.
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 180f, 0);
        }
    }

    void ButtonAspesc()
    {          
        float x = Display.Width / buttonAspectPosition.x;
        float y = Display.Height / buttonAspectPosition.y;
        
        Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(x, y, 0));
        transform.position = ray.GetPoint(buttonAspectPosition.z);        
    }

    void OnDestroy()
    {
        Display.EventReplaceResolution -= UpdateResolution;
    }
}
