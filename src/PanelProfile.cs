/*
 * Manages five profile slots. Buttons 0–4 select a slot, 5–9 ask to delete one, and 10 exits.
 * Button IDs run 1–5, so ID−1 is the slot index, and `clickOnID` 0 means nothing has been
 * selected. `OnGUI` draws each stored name as a label, but draws the selected slot as a focused
 * text field bound to `enterName`. `Update` recomputes the label rectangles every frame from the
 * world positions of `panelElement[5..9]`. On exit, a changed valid name renames an existing slot;
 * a valid name then either activates that slot or creates a new player in it.
 */
using UnityEngine;

public class PanelProfile : Panel
{
	private Rect[] namesPos = new Rect[5];

	private string[] names = new string[5];

	public GUIStyle guiStyle;

	private int clickOnID;

	private string enterName;

	public Material alphaNamePanel2;

	protected override void Start()
	{
		base.Start();
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.ClickButtomSelect);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.ClickButtomSelect);
		this.listButtoms[2].Click_Buttom += new MyEventHandler(this.ClickButtomSelect);
		this.listButtoms[3].Click_Buttom += new MyEventHandler(this.ClickButtomSelect);
		this.listButtoms[4].Click_Buttom += new MyEventHandler(this.ClickButtomSelect);
		this.listButtoms[5].Click_Buttom += new MyEventHandler(this.ClickButtomRemove);
		this.listButtoms[6].Click_Buttom += new MyEventHandler(this.ClickButtomRemove);
		this.listButtoms[7].Click_Buttom += new MyEventHandler(this.ClickButtomRemove);
		this.listButtoms[8].Click_Buttom += new MyEventHandler(this.ClickButtomRemove);
		this.listButtoms[9].Click_Buttom += new MyEventHandler(this.ClickButtomRemove);
		this.listButtoms[10].Click_Buttom += new MyEventHandler(this.Exit);
		float width = Display.GetRectForResolutuion(this.panelElement[5].transform.position, 3.2f, 18f).width;
		// The font scales with the on-screen label width; for example, a width of 300 px gives
		// size 20.
		this.guiStyle.fontSize = Mathf.RoundToInt(width / 15f);
		this.names = Profile.GetNames();
		this.ShowTicProf(Profile.ActiveProfile);
		this.UpdateNameMat();
		base.useGUILayout = true;
	}

	protected override void Update()
	{
		base.Update();
		for (int i = 0; i < 5; i++)
		{
			this.namesPos[i] = Display.GetRectForResolutuion(this.panelElement[5 + i].transform.position, 3.2f, 18f);
		}
		int namedProfiles = 0;
		for (int j = 0; j < 5; j++)
		{
			// Delete is allowed only for slots that have a name.
			if (this.names[j] != string.Empty)
			{
				namedProfiles++;
				this.listButtoms[5 + j].blocked = false;
			}
			else
			{
				this.listButtoms[5 + j].blocked = true;
			}
		}
		// With one named profile or none, every delete button is blocked, so the last profile
		// cannot be removed here.
		if (namedProfiles <= 1)
		{
			for (int k = 0; k < 5; k++)
			{
				this.listButtoms[5 + k].blocked = true;
			}
		}
	}

	private void ClickButtomSelect(object obj)
	{
		this.clickOnID = ((PanelButton)obj).ID;
		this.enterName = this.names[this.clickOnID - 1];
		this.ShowTicProf(this.clickOnID - 1);
	}

	private void ClickButtomRemove(object obj)
	{
		PanelProfileDel.Add(((PanelButton)obj).ID - 1);
		this.Hide();
	}

	private void Exit(object obj)
	{
		// Without a selection, exiting changes no profile data.
		if (this.clickOnID != 0)
		{
			if (Profile.PlayerIs(this.clickOnID - 1) && this.enterName != Profile.GetName(this.clickOnID - 1) && Profile.NameCorrect(this.enterName))
			{
				Profile.NameRename(this.clickOnID - 1, this.enterName);
			}
			if (Profile.NameCorrect(this.enterName))
			{
				if (Profile.PlayerIs(this.clickOnID - 1))
				{
					Profile.ActiveProfile = this.clickOnID - 1;
				}
				else
				{
					Profile.CreatePlayer(this.enterName, this.clickOnID - 1);
				}
			}
		}
		Menu.UpdatePanel();
		this.Hide();
	}

	private void OnGUI()
	{
		for (int i = 0; i < this.namesPos.Length; i++)
		{
			if (i + 1 != this.clickOnID)
			{
				if (this.names[i] != string.Empty)
				{
					GUI.Label(this.namesPos[i], this.names[i], this.guiStyle);
				}
			}
			else
			{
				GUI.SetNextControlName("MyTextField");
				// Input is capped at 9 characters. Focus is requested again every frame so typing
				// always goes to this field.
				this.enterName = GUI.TextField(this.namesPos[i], this.enterName, 9, this.guiStyle);
				GUI.FocusControl("MyTextField");
			}
		}
	}

	public new static Panel Add()
	{
		return Panel.LoadPanel("Prefabs/GUI/Panels/PanelProfile");
	}

	private void ShowTicProf(int nom)
	{
		// Only the marker at index `nom` stays visible; every other marker is hidden.
		for (int i = 0; i < 5; i++)
		{
			if (i != nom)
			{
				this.panelElement[i].renderer.enabled = false;
			}
			else
			{
				this.panelElement[i].renderer.enabled = true;
			}
		}
	}

	private void UpdateNameMat()
	{
		for (int i = 0; i < 5; i++)
		{
			// Occupied slots have their select button's material swapped.
			if (Profile.PlayerIs(i))
			{
				this.listButtoms[i].renderer.material = this.alphaNamePanel2;
			}
		}
	}
}
