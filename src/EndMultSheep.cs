using UnityEngine;

public class EndMultSheep : MonoBehaviour 
{
	public Transform body = null;
	private Transform cam = null;
	
	// Use this for initialization
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start () 
	{
		this.cam = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		this.body.LookAt(cam);
		if(transform.position.y < -0.5f)
		{
			Destroy(gameObject);
			FinishGame.NextScene();
		}
	}
}
