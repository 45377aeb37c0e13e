/*
 * A floating number popup. Add spawns the prefab at a point and fills it with digits. The popup
 * turns to face the camera, starts 0.3 higher, then rises while spinning and destroys itself once
 * angleY passes 90. The digits form a centered row laid out right to left from a template
 * transform that Awake reads and Start destroys.
 */
using UnityEngine;

public class Nomber3D : MonoBehaviour 
{
	public Transform numberPos;
	public float space=0.055f;
	public bool textCenter;
	private Vector3 posNumber, sizeNumber;
	private Quaternion quatNumber;
	private int number;
	private Transform [] listNumbersTransform = new Transform[15];
	private float textCenterMove;
	private Transform _transform, _camTrans;
	
	public float angleY = 0;
	
	void Awake()
	{
		useGUILayout = false;
		_transform = transform;
		_camTrans = Camera.main.transform;
		posNumber = numberPos.localPosition;
		quatNumber = numberPos.localRotation;
		sizeNumber = numberPos.localScale;
	}
	
	void Start()
	{
		// The template is destroyed in Start rather than Awake because SetNumber, called from Add
		// right after Instantiate, still needs the values Awake copied from it.
		Destroy(numberPos.gameObject);
		PointToCamera();
		
		_transform.position += new Vector3(0, 0.3f, 0);
	}
	
	void Update()
	{
		// At 70 degrees per second, with angleY starting at 0, the popup lasts about 1.3 seconds
		// and rises about 2.6 units.
		float angleStep = Time.deltaTime*70;
		angleY += angleStep;
		
		_transform.position += new Vector3(0, Time.deltaTime*2, 0);
		_transform.Rotate(new Vector3(0, 0, angleStep));
		
		if(angleY > 90) Destroy(gameObject);
	}
	
	private void PointToCamera()
	{
		_transform.LookAt(_camTrans.position);
		// LookAt points the forward axis at the camera; the extra 180 degrees about y turns the
		// back toward it instead, and roll is cleared.
		_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, _transform.localEulerAngles.y - 180, 0);
	}
	
	public void SetNumber(int num)
	{
		string s = num.ToString();
		SetNumber(s);
	}
	
	public void SetNumber(string s)
	{		
		int nL = s.Length;
		if(nL > listNumbersTransform.Length) nL = listNumbersTransform.Length;
		
		for(int i=0;i<nL;i++)
		{	
			if(i < listNumbersTransform.Length)
			{
				int n = s[i]-0x30;
				int r = nL-1-i;
				
				GameObject go = (GameObject)Object.Instantiate(ControllerObjectLoad.thisLink.Numbers[n]);	

				Transform goT = go.transform;

				goT.transform.parent = _transform;
				goT.localPosition = posNumber;
				goT.localPosition -= new Vector3(space*r, 0, 0);
				
				goT.localRotation = quatNumber;
				goT.localScale = sizeNumber;	
		
				listNumbersTransform[r] = goT;
			}
			else return;
		}
		
		
		// The row is always centered: 2 digits with space 0.055 shift by 0.0275.
		textCenterMove = space*(nL)/2 - space/2;
			
		for(int i=0;i<listNumbersTransform.Length;i++)
		{
			Transform goT = listNumbersTransform[i];
			if(goT != null) goT.localPosition += new Vector3(textCenterMove, 0, 0);
		}
	}
	
	public static void Add(Vector3 v3, int number)
	{
		GameObject go = (GameObject)Object.Instantiate(ControllerObjectLoad.Nomber3D, v3, new Quaternion());	
		Nomber3D nomber3D = go.GetComponent<Nomber3D>();
		go.transform.position = v3;
		// Instantiate has already run Awake, so the template values are ready for SetNumber here.
		nomber3D.SetNumber(number);
	}
}
