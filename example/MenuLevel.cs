using UnityEngine;
using static Build;

// The menu level "_main" as its scene held it: the click-sound object, the main camera with the page
// state machine and the music, one object per page with the buttons its script looks up by name, and
// the popup that any page can open. Screen 800 x 480; GUITexture positions are fractions of it.
public static class MenuLevel
{
	static readonly string[] Pages = { "Main", "Story", "Stage", "Store", "Option", "Help" };

	public static void Build()
	{
		// Built before the camera: controllScript.OnEnable sets this source's volume.
		GameObject sound = global::Build.Obj("AudioScript");
		sound.AddComponent<AudioSource>();
		AudioScript audioScript = sound.AddComponent<AudioScript>();
		audioScript._Audio = new AudioClip[] { Art.Clip("click", 0.2f), Art.Clip("item_drop", 0.5f) };

		GameObject mainBG = Gui("MainBG", null, 0.5f, 0.5f, "main_background", 800, 480);

		GameObject cam = global::Build.Obj("MainCamera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AudioSource music = cam.AddComponent<AudioSource>();
		music.clip = Art.Clip("bgm_main", 60f);
		music.loop = true;
		PlayMakerFSM fsm = cam.AddComponent<PlayMakerFSM>();
		controllScript control = cam.AddComponent<controllScript>();
		control.behavior = fsm;
		a_camera aCamera = cam.AddComponent<a_camera>();
		aCamera.main_stage = new GameObject[] { mainBG };
		aCamera.txt = Art.Tex("loading", 800, 480);

		GameObject[] pages = new GameObject[Pages.Length];
		pages[0] = MainPage(fsm, mainBG);
		pages[1] = StoryPage(fsm);
		pages[2] = StagePage(fsm);
		storeScript store;
		WeaponScript weapons;
		pages[3] = StorePage(fsm, out store, out weapons);
		pages[4] = OptionPage(fsm);
		pages[5] = HelpPage(fsm);
		Popup(fsm, store, weapons);

		// The scene is saved with every page switched off; the state machine opens one at its start.
		foreach (GameObject page in pages) page.SetActiveRecursively(false);
		mainBG.active = false;
		Machine(fsm, pages, music);
	}

	// The page machine: one state per page, ShowX events from anywhere, GoPlay loads the play level.
	static void Machine(PlayMakerFSM fsm, GameObject[] pages, AudioSource music)
	{
		string[] events = { "ShowMain", "ShowStory", "ShowStage", "ShowStore", "ShowOption", "ShowHelp" };
		fsm.AddState("Start", () =>
		{
			if (!music.isPlaying) music.Play();
			fsm.Fsm.Event(fsm.FsmVariables.GetFsmInt("NextPage").Value == 3 ? "ShowStore" : "ShowMain");
		});
		for (int i = 0; i < Pages.Length; i++)
		{
			int shown = i;
			fsm.AddState(Pages[i], () =>
			{
				for (int j = 0; j < pages.Length; j++)
					if (j != shown) pages[j].SetActiveRecursively(false);
				pages[shown].SetActiveRecursively(true);
			});
			fsm.AddTransition(events[i], Pages[i]);
		}
		fsm.AddState("Play", () => Application.LoadLevel("play"));
		fsm.AddTransition("GoPlay", "Play");
		fsm.StartState = "Start";
	}

	static GameObject MainPage(PlayMakerFSM fsm, GameObject mainBG)
	{
		GameObject page = global::Build.Obj("Main");
		Gui("Logo", page.transform, 0.64f, 0.62f, "title_logo", 360, 160);
		Button("B_Continue", page.transform, 0.22f, 0.62f, "button_continue", 200, 52);
		Button("B_New", page.transform, 0.22f, 0.48f, "button_new_game", 200, 52);
		Button("B_Shop", page.transform, 0.22f, 0.34f, "button_shop", 200, 52);
		GameObject level = Gui("B_difficulty", page.transform, 0.22f, 0.2f, "difficulty_easy", 200, 52);
		level.tag = "Button";
		Button("Icon_Option", page.transform, 0.06f, 0.9f, "icon_options", 56, 56);
		Button("Icon_Tuto", page.transform, 0.16f, 0.9f, "icon_help", 56, 56);
		Button("Icon_Facebook", page.transform, 0.26f, 0.9f, "icon_facebook", 56, 56);
		Button("B_Exit", page.transform, 0.93f, 0.9f, "button_exit", 80, 44);
		// The page script comes after its buttons, so a button's pressed look is undone in the frame
		// the page reacts to the tap (before a popup stops the buttons' updates).
		mainScript main = page.AddComponent<mainScript>();
		main.behavior = fsm;
		main.mainBG = mainBG;
		main.LevelTexture = new Texture2D[] { Tex("difficulty_easy", 200, 52), Tex("difficulty_normal", 200, 52), Tex("difficulty_hard", 200, 52) };
		main.LevelObj = level.guiTexture;
		return page;
	}

	static GameObject StoryPage(PlayMakerFSM fsm)
	{
		GameObject page = global::Build.Obj("Story");
		storyScript story = page.AddComponent<storyScript>();
		story.behavior = fsm;
		GameObject bg0 = Gui("BG_0", page.transform, 0.5f, 0.5f, "story_background_1", 800, 480);
		GameObject bg1 = Gui("BG_1", page.transform, 0.5f, 0.5f, "story_background_2", 800, 480);
		bg1.guiTexture.color = new Color(1, 1, 1, 0);
		story.BGTexture = new GUITexture[] { bg0.guiTexture, bg1.guiTexture };
		// The text holder rises from y -1 to -0.5; the text under it ends just below the middle.
		GameObject text = global::Build.Obj("Text", page.transform, 0, -1, 0);
		Gui("story_text", text.transform, 0.5f, -0.05f, "story_text", 600, 200);
		story.TxtTexture = text.transform;
		Button("skip", page.transform, 0.88f, 0.08f, "button_skip", 120, 44);
		return page;
	}

	static GameObject StagePage(PlayMakerFSM fsm)
	{
		GameObject page = global::Build.Obj("Stage");
		stageScript stage = page.AddComponent<stageScript>();
		stage.behavior = fsm;
		Gui("stage_background", page.transform, 0.5f, 0.5f, "stage_background", 800, 480);

		// Four stage pages side by side, 0.527 of the screen apart; the strip slides by swipe.
		GameObject strip = global::Build.Obj("Stages", page.transform);
		for (int i = 0; i < 4; i++)
		{
			GameObject select = Gui("Select_00" + (i + 1), strip.transform, 0.5f + i * 0.527f, 0.6f, "stage_" + (i + 1), 160, 140);
			select.tag = "Button";
		}
		stage.Obj_Stage = strip.transform;

		// The panel of six steps of the chosen stage; their tags and textures follow the progress.
		GameObject sub = global::Build.Obj("Sub", page.transform);
		Gui("sub_panel", sub.transform, 0.5f, 0.25f, "steps_panel", 560, 80);
		for (int i = 0; i < 6; i++)
			Gui("Select_sub_" + (i + 1), sub.transform, 0.2f + i * 0.12f, 0.25f, "step_locked", 72, 64);
		stage.Obj_sub = sub;
		stage.img_Stage = new Texture2D[] { Tex("step_locked", 72, 64), Tex("step_open", 72, 64), Tex("step_cleared", 72, 64), Tex("step_open_pressed", 72, 64), Tex("step_cleared_pressed", 72, 64) };

		GameObject title = Gui("Title", page.transform, 0.5f, 0.9f, "stage_title_1", 256, 40);
		stage.Obj_txt = title.guiTexture;
		stage.img_txt = new Texture2D[4];
		for (int i = 0; i < 4; i++) stage.img_txt[i] = Tex("stage_title_" + (i + 1), 256, 40);

		GameObject dots = global::Build.Obj("Pages", page.transform);
		stage.Obj_page = new GUITexture[4];
		for (int i = 0; i < 4; i++)
			stage.Obj_page[i] = Gui("Dot_" + i, dots.transform, 0.44f + i * 0.04f, 0.8f, "page_dot_off", 16, 16).guiTexture;
		stage.img_point = new Texture2D[] { Tex("page_dot_on", 16, 16), Tex("page_dot_off", 16, 16) };

		Gui("Gold_icon", page.transform, 0.64f, 0.93f, "gold_icon", 24, 24);
		stage.Obj_Gold = Number("Gold", page.transform, 0.8f, 0.93f, 6, 0.022f).transform;
		stage.img_Num = Art.Digits("");

		Button("B_Back", page.transform, 0.08f, 0.08f, "button_back", 96, 44);
		Button("B_Shop", page.transform, 0.92f, 0.93f, "button_shop_small", 96, 44);
		Button("Arrow_L", page.transform, 0.12f, 0.6f, "arrow_left", 40, 64);
		Button("Arrow_R", page.transform, 0.88f, 0.6f, "arrow_right", 40, 64);
		return page;
	}

	static GameObject StorePage(PlayMakerFSM fsm, out storeScript store, out WeaponScript weapons)
	{
		GameObject page = global::Build.Obj("Store");
		// The weapon tables are read (its OnEnable) before the store lists them (the store's).
		weapons = page.AddComponent<WeaponScript>();
		WeaponTable.Fill(weapons);
		store = page.AddComponent<storeScript>();
		store.behavior = fsm;
		store.weaponS = weapons;
		store.img_Num = Art.Digits("", "/");
		store.card_txt = new Texture2D[] { Tex("caption_D00", 96, 24), Tex("caption_S00", 96, 24), Tex("caption_G00", 96, 24), Tex("caption_G01", 96, 24), Tex("caption_G02", 96, 24), Tex("caption_G03", 96, 24) };
		store.img_Num2 = new Texture2D[6];
		for (int i = 0; i < 6; i++) store.img_Num2[i] = Tex("unlock_" + (i + 1), 16, 24);

		// The board is the swipe area: up or down over it steps through the cards.
		Gui("shop_Board", page.transform, 0.5f, 0.55f, "shop_board", 780, 290);
		Button("B_Back", page.transform, 0.08f, 0.92f, "button_back", 96, 44);
		Button("Arrow_001", page.transform, 0.03f, 0.55f, "arrow_previous", 24, 64);
		Button("Arrow_002", page.transform, 0.97f, 0.55f, "arrow_next", 24, 64);
		Gui("Gold_icon", page.transform, 0.74f, 0.93f, "gold_icon", 24, 24);
		store.Obj_Gold = Number("Gold", page.transform, 0.9f, 0.93f, 6, 0.022f).transform;

		store.Obj_Card = new GameObject[3];
		for (int i = 0; i < 3; i++) store.Obj_Card[i] = Card(page.transform, i, 0.2f + i * 0.3f);

		store.Obj_S_Val = Refill("WS_001", page.transform, 0.3f, "refill_sword_durability");
		store.Obj_G_Val = Refill("WS_002", page.transform, 0.7f, "refill_gun_ammo");
		return page;
	}

	// One store card: the weapon picture and the bars SetCard switches by the weapon's state. The
	// slot digit ends the card's name and its bars' names.
	static GameObject Card(Transform parent, int slot, float cx)
	{
		GameObject card = Gui("Card_" + slot, parent, cx, 0.55f, "card_frame", 220, 280);
		Transform t = card.transform;
		Gui("W", t, cx, 0.68f, "dos_sword_D00", 160, 96);

		GameObject buy = Bar("bar_Buy" + slot, t, cx, "bar_buy");
		Gui("text_W", buy.transform, cx - 0.05f, 0.45f, "caption_D00", 96, 24);
		Number("Price", buy.transform, cx + 0.1f, 0.45f, 4, 0.02f);

		GameObject update = Bar("bar_Update" + slot, t, cx, "bar_upgrade");
		Gui("text_W", update.transform, cx - 0.05f, 0.45f, "caption_D00", 96, 24);
		Number("Price", update.transform, cx + 0.1f, 0.45f, 4, 0.02f);
		Gui("Max", update.transform, cx + 0.07f, 0.45f, "max", 48, 24);
		Pips(update.transform, cx);

		GameObject health = Bar("bar_Health" + slot, t, cx, "bar_health_item");
		Number("Price", health.transform, cx + 0.1f, 0.45f, 4, 0.02f);
		Pips(health.transform, cx);

		GameObject locked = Gui("bar_Locked", t, cx, 0.45f, "bar_locked", 200, 48);
		Gui("text_1", locked.transform, cx + 0.04f, 0.45f, "unlock_1", 16, 24);
		Gui("text_2", locked.transform, cx + 0.08f, 0.45f, "unlock_1", 16, 24);

		GameObject equip = Button("button_Equip" + slot, t, cx, 0.3f, "button_equip", 120, 36);
		equip.GetComponent<a_ButtonScript>().initTexture = Tex("equipped", 120, 36);
		return card;
	}

	static GameObject Bar(string name, Transform parent, float cx, string tex)
	{
		return Pressable(name, parent, cx, 0.45f, tex, 200, 48, "bar_press");
	}

	// A button with the "press" overlay that a_Button2Script pulses while it is held.
	static GameObject Pressable(string name, Transform parent, float cx, float y, string tex, float w, float h, string press)
	{
		GameObject button = Gui(name, parent, cx, y, tex, w, h);
		Gui("press", button.transform, cx, y, press, w, h).guiTexture.color = new Color(1, 1, 1, 0);
		button.AddComponent<a_Button2Script>();
		return button;
	}

	// Ten grade marks under a bar; the store lights as many as the weapon's grade.
	static void Pips(Transform bar, float cx)
	{
		GameObject pips = global::Build.Obj("Upgrade", bar);
		for (int i = 0; i < 10; i++) Gui("grade_" + (i + 1), pips.transform, cx - 0.1125f + i * 0.025f, 0.38f, "grade_mark", 16, 12);
	}

	// Sword durability and gun ammo: the button, its price (Gold), "Max" and the amount held (Value).
	static GameObject Refill(string name, Transform parent, float cx, string tex)
	{
		GameObject refill = Pressable(name, parent, cx, 0.12f, tex, 280, 56, "refill_press");
		refill.tag = "Button";
		Number("Value", refill.transform, cx - 0.04f, 0.12f, 6, 0.02f);
		Number("Gold", refill.transform, cx + 0.12f, 0.12f, 4, 0.02f);
		Gui("Max", refill.transform, cx + 0.1f, 0.12f, "max", 48, 24);
		return refill;
	}

	static GameObject OptionPage(PlayMakerFSM fsm)
	{
		GameObject page = global::Build.Obj("Option");
		OptionScript option = page.AddComponent<OptionScript>();
		option.behavior = fsm;
		Gui("option_background", page.transform, 0.5f, 0.5f, "options_background", 800, 480);
		Gui("label_music", page.transform, 0.3f, 266f / 480, "label_music_volume", 128, 32);
		Gui("label_effects", page.transform, 0.3f, 166f / 480, "label_effect_volume", 128, 32);
		// The sliders' touch areas (OptionScript.Start): x 330..630, y 242..290 (music) and 142..190.
		option.masterObj = Slider("Music", page.transform, 266f / 480).transform;
		option.spesialObj = Slider("Effect", page.transform, 166f / 480).transform;
		option.VolumeTexture = new Texture2D[] { Tex("volume_on", 24, 40), Tex("volume_off", 24, 40) };
		Button("B_Back", page.transform, 0.08f, 0.08f, "button_back", 96, 44);
		return page;
	}

	static GameObject Slider(string name, Transform parent, float y)
	{
		GameObject slider = global::Build.Obj(name, parent);
		for (int i = 0; i < 10; i++) Gui("Bar_" + i, slider.transform, (345f + 30 * i) / 800, y, "volume_off", 24, 40);
		return slider;
	}

	static GameObject HelpPage(PlayMakerFSM fsm)
	{
		GameObject page = global::Build.Obj("Help");
		HelpScript help = page.AddComponent<HelpScript>();
		help.behavior = fsm;
		// Help pages one screen width apart; the holder slides left one unit a page.
		GameObject pageHolder = global::Build.Obj("page", page.transform);
		for (int i = 0; i < 4; i++) Gui("help_" + (i + 1), pageHolder.transform, 0.5f + i, 0.5f, "help_page_" + (i + 1), 800, 480);
		help.page = pageHolder.transform;
		help.skip = Button("skip", page.transform, 0.88f, 0.08f, "button_skip", 120, 44).transform;
		return page;
	}

	// The popup: title, message, gold with its icon, Yes/No or Ok. m_popupscript shows it while its
	// state is not idle.
	static void Popup(PlayMakerFSM fsm, storeScript store, WeaponScript weapons)
	{
		GameObject holder = global::Build.Obj("PopUp");
		GameObject box = global::Build.Obj("Obj_Popup", holder.transform);
		Gui("board", box.transform, 0.5f, 0.5f, "popup_board", 420, 260);
		Gui("title", box.transform, 0.5f, 0.68f, "title_exit", 256, 40);
		Gui("msg", box.transform, 0.5f, 0.38f, "msg_new_game_wipes_save", 320, 80);
		Number("Gold", box.transform, 0.56f, 0.5f, 6, 0.025f);
		Gui("Gold_icon", box.transform, 0.46f, 0.5f, "gold_icon", 32, 32);
		PopupButton("Yes", box.transform, 0.38f, "button_yes");
		PopupButton("No", box.transform, 0.62f, "button_no");
		PopupButton("Ok", box.transform, 0.5f, "button_ok");

		// After its buttons, so they drop their pressed look before the popup hides them.
		m_popupscript popup = holder.AddComponent<m_popupscript>();
		popup.behavior = fsm;
		popup.Obj_Popup = box;
		popup.weaponS = weapons;
		popup.storeS = store;
		popup.img_title = new Texture[] { Tex("title_new_game", 256, 40), Tex("title_not_enough_gold", 256, 40), Tex("title_upgrade", 256, 40), Tex("title_buy", 256, 40), Tex("title_exit", 256, 40) };
		popup.img_msg = new Texture[] { Tex("msg_new_game_wipes_save", 320, 80) };
		popup.img_Num = Art.Digits("", "/", "+", "-");
	}

	static void PopupButton(string name, Transform parent, float x, string tex)
	{
		GameObject button = Gui(name, parent, x, 0.3f, tex, 100, 44);
		button.tag = "Button";
		BtnClickCtrl click = button.AddComponent<BtnClickCtrl>();
		click.btnTextures = new Texture2D[] { Tex(tex, 100, 44), Tex(tex + "_pressed", 100, 44) };
	}

	// A tagged button with the pressed look of a_ButtonScript.
	static GameObject Button(string name, Transform parent, float x, float y, string tex, float w, float h)
	{
		GameObject button = Gui(name, parent, x, y, tex, w, h);
		button.tag = "Button";
		a_ButtonScript look = button.AddComponent<a_ButtonScript>();
		look.ButtonTexture = new Texture2D[] { Tex(tex, (int)w, (int)h), Tex(tex + "_pressed", (int)w, (int)h) };
		return button;
	}

	static GameObject Number(string name, Transform parent, float xRight, float y, int count, float step)
	{
		return global::Build.Number(name, parent, xRight, y, count, step, Tex("0", 16, 24));
	}

	static Texture2D Tex(string name, int w, int h)
	{
		return Art.Tex(name, w, h);
	}
}
