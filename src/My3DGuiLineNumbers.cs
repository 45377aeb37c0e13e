/*
 * Builds a row of 3D digits from a template transform. Awake copies the template's local position,
 * rotation and scale, then destroys it. SetNumber clears the previous digits and instantiates one
 * prefab per character, laying them out right to left from the template position, spaced by space,
 * and optionally shifted to center the row.
 */
using UnityEngine;

public class My3DGuiLineNumbers : MonoBehaviour 
{
	public Transform numberPos;
	public float space;
	public bool textCenter;
	private Vector3 posNumber, sizeNumber;
	private Quaternion quatNumber;
	private int number;
	private Transform [] listNumbersTransform = new Transform[15];
	private float textCenterMove;
	
	void Awake()
	{
		useGUILayout = false;
		posNumber = numberPos.localPosition;
		quatNumber = numberPos.localRotation;
		sizeNumber = numberPos.localScale;
		Destroy(numberPos.gameObject);
	}
	
	public void SetNumber(int num)
	{
		string s = num.ToString();
		SetNumber(s);
	}
	
	public void SetNumber(string s)
	{
		Reset();
		
		int nL = s.Length;
		// At most 15 characters are shown, and any extra characters at the end of the string are
		// dropped.
		if(nL > listNumbersTransform.Length) nL = listNumbersTransform.Length;
		
		for(int i=0;i<nL;i++)
		{	
			if(i < listNumbersTransform.Length)
			{
				// Subtracting the code of '0' turns a digit character into an index into Numbers,
				// so only the characters 0-9 map to a prefab.
				int n = s[i]-0x30;
				// r counts from the right, so the last character sits at the template position and
				// earlier ones step left by space.
				int r = nL-1-i;
				
				GameObject go = (GameObject)Object.Instantiate(ControllerObjectLoad.thisLink.Numbers[n]);	
			
				Transform goT = go.transform;
			
				goT.transform.parent = gameObject.transform;
				goT.localPosition = posNumber;
				goT.localPosition -= new Vector3(space*r, 0, 0);
				
				goT.localRotation = quatNumber;
				goT.localScale = sizeNumber;	
		
				listNumbersTransform[r] = goT;
			}
			else return;
		}
		
		if(textCenter)
		{
			// For example, 3 digits with space 1 sit at offsets 0, -1 and -2, and shifting them by
			// 1 centers them on the template.
			textCenterMove = space*(nL)/2 - space/2;
			
			for(int i=0;i<listNumbersTransform.Length;i++)
			{
				Transform goT = listNumbersTransform[i];
				if(goT != null) goT.localPosition += new Vector3(textCenterMove, 0, 0);
			}
		}
	}
	
	public void Reset()
	{
		for(int i=0;i<listNumbersTransform.Length;i++)
		{
			if(listNumbersTransform[i] != null)
			{
				Destroy(listNumbersTransform[i].gameObject);
				listNumbersTransform[i] = null;
			}
		}
	}
}
