/*
 * Asks for confirmation before deleting profile slot `nomberProfile`. Either answer reopens the
 * profile panel and hides this one, and only Yes calls `Profile.Delete`.
 */
using UnityEngine;

public class PanelProfileDel : Panel
{
	public int nomberProfile;

	protected override void Start()
	{
		base.Start();
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.Yes);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.No);
	}

	private void Yes(object obj)
	{
		Profile.Delete(this.nomberProfile);
		PanelProfile.Add();
		this.Hide();
	}

	private void No(object obj)
	{
		PanelProfile.Add();
		this.Hide();
	}

	public static void Add(int nomberProfile)
	{
		PanelProfileDel panelProfileDel = (PanelProfileDel)Panel.LoadPanel("Prefabs/GUI/Panels/PanelProfileDel");
		// The slot index is assigned after the panel is loaded, ahead of any click that reads it.
		panelProfileDel.nomberProfile = nomberProfile;
	}
}
