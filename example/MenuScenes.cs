/*
 * Builds the menu side of the game as its scene files would hold it: the scenes Logo, Loading, Menu,
 * SelectLevel, Commix_1..Commix_6 and Nagscreen, the eight panels under Prefabs/GUI/Panels/ and the
 * digits 0-9. The camera looks along +z from the origin; menus stand 8 units in front of it and panels
 * hang 7 units in front of it, turned to face it (so a slider's local x runs against screen x).
 */
using System;
using UnityEngine;

namespace Host
{
	public static class MenuScenes
	{
		public static void Register()
		{
			// Build.Common reads Build.Digits when it sets ControllerObjectLoad.Numbers, so the
			// digits must exist before any scene is built; Game.Setup runs this Register before
			// LevelScenes.Register for that reason.
			Build.Digits = new UnityEngine.Object[10];
			for (int i = 0; i < 10; i++)
			{
				// Copies i into a local made fresh for each pass, so each lambda keeps its own
				// digit. The for variable i is one variable shared by every pass, so a lambda
				// reading it after the loop would see 10.
				string n = i.ToString();
				// Each digit is named by its single character. Commands.Show treats objects whose
				// name starts with a digit and is one character long, or ends in "(Clone)", as
				// digits, and prints each row by their first characters.
				Build.Digits[i] = Player.Template(() => Build.Visual(n));
			}
			Panels();

			// Commands.Start finds the object named "Logo" and waits for its material's texture,
			// so this must stay a Visual with that exact name.
			Player.RegisterScene("Logo", () => { Build.Common(); Build.Add<Logo>(Build.Visual("Logo", null, new Vector3(0, 0, 8))); });
			Player.RegisterScene("Loading", () => { Build.Common(); Build.Add<Loading>(Build.Visual("Loading", null, new Vector3(0, 0, 8))); });
			Player.RegisterScene("Menu", Menu);
			Player.RegisterScene("SelectLevel", SelectLevel);
			// All six comic scenes share one builder and differ only by scene name.
			for (int i = 1; i <= 6; i++) Player.RegisterScene("Commix_" + i, Commix);
			Player.RegisterScene("Nagscreen", () =>
			{
				Build.Common();
				Transform t = Root("Nagscreen");
				Build.Add<Nagscreen>(t.gameObject, n => { n.back = Button("NagBack", t, 0, -0.2f); n.buy = Button("NagBuy", t, 0, 0.2f); });
			});
		}

		#region Scenes
		static void Menu()
		{
			Build.Common();
			Transform t = Root("Menu");
			Build.Add<Menu>(t.gameObject, m =>
			{
				// The array order is Play, Options, Exit, Profiles, while on screen Profiles (y
				// -0.1) sits above Exit (y -0.3). Array order and position are set independently.
				m.listButtoms = new PanelButton[] { Button("Play", t, 0, 0.3f), Button("Options", t, 0, 0.1f), Button("Exit", t, 0, -0.3f), Button("Profiles", t, 0, -0.1f) };
				m.profileText = Build.Text("ProfileName", t, new Vector3(0, 0.5f, 0));
			});
		}

		static void SelectLevel()
		{
			Build.Common();
			Transform t = Root("SelectLevel");
			Build.Add<SelectLevel>(t.gameObject, s =>
			{
				// Previous and Next take IDs -1 and 1; the others keep ID 0.
				s.listButtoms = new PanelButton[] { Button("PlayLevel", t, 0, -0.3f), Button("Back", t, -0.6f, -0.5f), Button("Previous", t, -0.8f, 0, -1), Button("Next", t, 0.8f, 0, 1) };
				s.listLevelBut = new PanelButton[9];
				s.listLevelRating = new Transform[9];
				for (int i = 0; i < 9; i++)
				{
					// For i 0..8, x runs from -0.64 to 0.64 and the ID from -4 to 4, so the centre
					// slot (i 4) is at x 0 with ID 0.
					s.listLevelBut[i] = Button("Slot" + (i + 1), t, (i - 4) * 0.16f, 0, i - 4);
					s.listLevelRating[i] = Build.Visual("Rating" + (i + 1), t, new Vector3((i - 4) * 0.16f, -0.12f, 0)).transform;
				}
				s.cifNomberLevel = Build.Line("LevelNumber", t, new Vector3(0, 0.3f, 0));
				s.cifRating = Build.Line("StarsTotal", t, new Vector3(0.6f, 0.5f, 0));
				s.cifBossTicRating = Build.Line("BossStars", t, new Vector3(-0.1f, -0.4f, 0));
				s.cifBossCost = Build.Line("BossCost", t, new Vector3(0.2f, -0.4f, 0));
				// These give 5, 3 and 4 blank meshes named like "meshTipLevel[0]"; Show prints a
				// mesh name when an object's MeshFilter holds one.
				s.meshTipLevel = Build.Meshes("meshTipLevel", 5);
				s.meshBossLevel = Build.Meshes("meshBossLevel", 3);
				s.meshEnergy = Build.Meshes("meshEnergy", 4);
			});
		}

		// One builder for the six comics: three frames shown one after another, then the level.
		static void Commix()
		{
			Build.Common();
			Transform t = Root("Commix");
			Build.Add<Commix>(t.gameObject, c =>
			{
				c.pauseToStart = 0.5f;
				c.elements = new CommixElement[3];
				// The three frames sit at x -0.4, 0 and 0.4.
				for (int i = 0; i < 3; i++) c.elements[i] = Build.Add<CommixElement>(Build.Visual("Frame" + (i + 1), t, new Vector3(0.4f * (i - 1), 0, 0)));
			});
		}
		#endregion

		#region Panels
		static void Panels()
		{
			Panel<PanelExitGame>("PanelExitGame", (p, t) => Buttons(t, "ExitYes", "ExitNo"));
			Panel<PanelProfileDel>("PanelProfileDel", (p, t) => Buttons(t, "DeleteYes", "DeleteNo"));
			Panel<PanelLevelMenu>("PanelLevelMenu", (p, t) => Buttons(t, "PauseSelectLevel", "PauseOptions", "PauseResume"));
			Panel<PanelTimeOver>("PanelTimeOver", (p, t) => Buttons(t, "TimeOverRestart", "TimeOverSelectLevel"));
			Panel<PanelSheepsOver>("PanelSheepsOver", (p, t) => Buttons(t, "SheepsOverRestart", "SheepsOverSelectLevel"));
			Panel<PanelOptions>("PanelOptions", (p, t) =>
			{
				p.resolutionText = Build.Text("Resolution", t, new Vector3(0, 0.3f, 0));
				// The panel is turned 180°, so ResolutionDown (local x 0.3) and OptionsBack appear
				// on screen left. FullScreen and Windowed share one spot.
				return new PanelButton[] { Button("ResolutionDown", t, 0.3f, 0.3f, 0), Button("ResolutionUp", t, -0.3f, 0.3f, 1),
					Scroll("MusicVolume", t, 0.1f), Scroll("SoundVolume", t, -0.1f), Button("OptionsBack", t, 0.3f, -0.4f), Button("OptionsOk", t, -0.3f, -0.4f),
					Button("FullScreen", t, 0, -0.25f), Button("Windowed", t, 0, -0.25f) };
			});
			Panel<PanelProfile>("PanelProfile", (p, t) =>
			{
				// Buttons 0..4 pick profiles and 5..9 delete them, both with IDs 1..5; index 10 is
				// OK. In panelElement, 0..4 are ticks and 5..9 are name holders. Rows fall by 0.12
				// from y 0.3 to -0.18.
				PanelButton[] b = new PanelButton[11];
				p.panelElement = new Transform[10];
				for (int i = 0; i < 5; i++)
				{
					float y = 0.3f - 0.12f * i;
					b[i] = Button("Profile" + (i + 1), t, 0, y, i + 1);
					b[5 + i] = Button("Delete" + (i + 1), t, -0.4f, y, i + 1);
					b[5 + i].blockedEffect = PanelButton.EffectBlocked.Hide;
					p.panelElement[i] = Build.Visual("Tick" + (i + 1), t, new Vector3(0.4f, y, 0)).transform;
					p.panelElement[5 + i] = Build.Obj("Name" + (i + 1), t, new Vector3(0, y, -0.01f)).transform;
				}
				b[10] = Button("ProfilesOk", t, 0, -0.4f);
				p.alphaNamePanel2 = Build.Mat("alphaNamePanel2");
				return b;
			});
			Panel<PanelLevelCompleted>("PanelLevelCompleted", (p, t) =>
			{
				p.nomber = Build.Number("CompletedLevel", t, 3, new Vector3(0, 0.4f, 0));
				p.scoreLine = Build.Line("CompletedScore", t, new Vector3(0, 0.3f, 0));
				p.statSheepPanel = Build.Visual("SheepPanel", t, new Vector3(0.2f, 0.15f, 0)).transform;
				// The stat lines are parented to their panels, so they move and hide with them.
				p.statSheep = Build.Line("CompletedSheep", p.statSheepPanel);
				p.statEnergyPanel = Build.Visual("EnergyPanel", t, new Vector3(-0.2f, 0.15f, 0)).transform;
				p.statEnergy = Build.Line("CompletedEnergy", p.statEnergyPanel);
				p.bossStateElement = Build.Visual("BossGate", t, new Vector3(0, -0.15f, 0)).transform;
				p.bossStateTic = Build.Line("CompletedBossStars", p.bossStateElement, new Vector3(0.1f, 0, 0));
				p.bossStateTo = Build.Line("CompletedBossCost", p.bossStateElement, new Vector3(-0.1f, 0, 0));
				for (int i = 0; i < 3; i++)
				{
					// Local x 0.2, 0 and -0.2 come out on screen as -0.2, 0 and 0.2, so Star1 is
					// leftmost. Every star starts hidden.
					p.LevelRating[i] = Build.Visual("Star" + (i + 1), t, new Vector3(0.2f * (1 - i), 0, 0)).transform;
					p.LevelRating[i].renderer.enabled = false;
				}
				return Buttons(t, "CompletedSelectLevel", "CompletedRestart", "CompletedNext");
			});
		}

		// A panel prefab registered under Prefabs/GUI/Panels/NAME; build fills its fields and returns its buttons.
		static void Panel<T>(string name, Func<T, Transform, PanelButton[]> build) where T : Panel
		{
			Player.RegisterResource("Prefabs/GUI/Panels/" + name, Player.Template(() =>
			{
				// With no parent, this is the world position, 7 units in front of the camera.
				GameObject go = Build.Visual(name, null, new Vector3(0, 0, 7));
				go.transform.localRotation = Quaternion.Euler(0, 180, 0);
				T p = go.AddComponent<T>();
				// build runs after AddComponent, so its lambda can fill p's fields; the buttons it
				// returns become listButtoms.
				p.listButtoms = build(p, go.transform);
				return go;
			}));
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Roots are not rotated, so a child's local x matches screen x.
		/// </summary>
		static Transform Root(string name) { return Build.Obj(name, null, new Vector3(0, 0, 8)).transform; }

		static PanelButton Button(string name, Transform parent, float x, float y, int id = 0)
		{
			return Build.Button<PanelButton>(name, parent, id, new Vector3(x, y, 0));
		}

		// Buttons in a column, IDs 0, 1, ...
		static PanelButton[] Buttons(Transform parent, params string[] names)
		{
			PanelButton[] b = new PanelButton[names.Length];
			// Buttons are spaced 0.2 apart downward, starting at y 0.
			for (int i = 0; i < b.Length; i++) b[i] = Button(names[i], parent, 0, -0.2f * i, i);
			return b;
		}

		// A volume slider: level 0 at local x 0.5, level 1 at -0.5.
		static PanelButton Scroll(string name, Transform parent, float y)
		{
			// Inside a panel turned 180°, local x 0.5 lies at screen left, so the level rises to
			// the right on screen. Every slider gets ID 0.
			return Build.Button<PanelButtonScroll>(name, parent, 0, new Vector3(0.5f, y, 0));
		}
		#endregion
	}
}
