/*
 * Shows a number in a fixed set of digit slots, one per template in complectNumbers. Each slot
 * keeps the position, rotation and scale captured in Awake before the templates are destroyed.
 * SetNumber fills slots from the right and replaces only slots whose digit changed, so setting the
 * same value again creates nothing. Slots beyond the number's length keep whatever they already
 * held.
 */
using UnityEngine;

public class My3DGuiNumber : MonoBehaviour 
{
	public Transform [] complectNumbers;
	private Vector3 [] posNumber, sizeNumber;
	private Quaternion [] quatNumber;
	private GameObject [] listNumbers;
	private int [] howNumber;
	private int length;
	
	void Awake()
	{
		useGUILayout = false;
		length = complectNumbers.Length;
		
		if(length > 0)
		{			
			posNumber = new Vector3 [length];
			quatNumber = new Quaternion [length];
			sizeNumber = new Vector3 [length];
			howNumber = new int [length];
			listNumbers = new GameObject[length];
			
			for(int i=0;i<length;i++)
			{
				posNumber[i] = complectNumbers[i].transform.localPosition;
				quatNumber[i] = complectNumbers[i].transform.localRotation;
				sizeNumber[i] = complectNumbers[i].transform.localScale;
				Destroy(complectNumbers[i].gameObject);
				// -1 marks a slot as empty, so its first digit is always created.
				howNumber[i] = -1;
			}
		}
	}
	
	public void SetNumber(int num)
	{
		string s = num.ToString();
		SetNumber(s);
	}
	
	public float SetAlpha
	{
		set
		{
			for(int i=0;i<listNumbers.Length;i++)
			{
				if(listNumbers[i] != null)
				{
					// Every existing digit gets a neutral grey tint with the new alpha; digits
					// created later keep the prefab's own color.
					listNumbers[i].renderer.material.SetColor("_TintColor", new Color (0.5f, 0.5f, 0.5f, value));
				}
			}
		}
		
	}
	
	public void SetNumber(string s)
	{
		int nL = s.Length;
		// Characters past the slot count are dropped from the end of the string, so "12345" with 3
		// slots shows 123, right-aligned.
		if(nL > length) nL = length;
		
		for(int i=0;i<nL;i++)
		{	
			if(i < length)
			{
				int n = s[i]-0x30;
				int r = nL-1-i;
				
				// Comparing against the stored digit skips destroying and recreating an unchanged
				// slot.
				if(howNumber[r] != n)
				{
					if(howNumber[r] >= 0)
					{
						Destroy(listNumbers[r]);
					}
					
					GameObject go = (GameObject)Object.Instantiate(ControllerObjectLoad.thisLink.Numbers[n]);	

					go.transform.parent = gameObject.transform;
					go.transform.localPosition = posNumber[r];
					go.transform.localRotation = quatNumber[r];
					go.transform.localScale = sizeNumber[r];
					
					listNumbers[r] = go;
					
					howNumber[r] = n;
				}
			}
			else return;
		}
	}
	
	public void Reset()
	{
		for(int i=0;i<listNumbers.Length;i++)
		{
			if(listNumbers[i] != null)
			{
				Destroy(listNumbers[i].gameObject);
				listNumbers[i] = null;
				howNumber[i] = -1;
			}
		}
	}
}
