/*
 * Shows only the marker at index howMost-1 of the first three; values outside 1 to 3 hide all of
 * them.
 */
using UnityEngine;

public class PanelButtonSelcetLevel : PanelButton
{
	public Transform[] elements;
	


	public void ShowPoints(int howMost)
	{
		for(int i = 0; i < 3; i++)
		{
			if(i == (howMost-1))
			{
				this.elements[i].renderer.enabled = true;
			}
			else
			{
				this.elements[i].renderer.enabled = false;
			}
		}
	}
}
