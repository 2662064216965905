using UnityEngine;
using static Build;

// The play level "play" as its scene held it: the arena with its walls, the enemy spawner with its
// pools and spawn points, the item drops, the player with his model, weapons and skill, the main
// camera with the flow state machine, the intro camera, the sticks and HUD, the pause, clear and
// fail boards with their popup, the radar and the small helpers. Screen 800 x 480; GUITexture
// positions are fractions of it. The zombie and boss prefabs are built in PlayPrefabs.
public static class PlayLevel
{
	const int PlayerLayer = 8;

	public static void Build()
	{
		// Built first: _TopScript.OnEnable spawns the zombies through the Spawner, so the pools must
		// be awake by then; the drops and the player are looked up by the same call.
		Arena();
		ClickSound();
		EnemySpawn();
		ItemScript items = Items();

		GameObject fade = global::Build.Gui("fadeScreen", null, 0.5f, 0.5f, Art.Tex("fade_black", 800, 480), 800, 480);
		fade.GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0.5f);

		// The player: root on layer 8 (skipped by the fire and obstacle rays) with the controller,
		// the model "dumy" (clips, music), the hand weapons and the skill effect.
		GameObject player = global::Build.Obj("Player");
		player.tag = "Player";
		player.layer = PlayerLayer;
		CharacterController body = player.AddComponent<CharacterController>();
		body.center = new Vector3(0, 1, 0);
		body.height = 2f;
		body.radius = 0.4f;
		AudioSource foot = player.AddComponent<AudioSource>();
		PlayerRelativeControl control = player.AddComponent<PlayerRelativeControl>();
		PlayerAnimationControl animControl = player.AddComponent<PlayerAnimationControl>();
		SolderSoundManager soldierSound = player.AddComponent<SolderSoundManager>();
		soldierSound.footAudioSource = foot;
		soldierSound.sandSteps = new AudioClip[] { Art.Clip("foot_sand1", 0.25f), Art.Clip("foot_sand2", 0.25f), Art.Clip("foot_sand3", 0.25f) };
		soldierSound.playerSounds = new AudioClip[] { Art.Clip("player_hit", 0.4f), Art.Clip("player_die", 1.2f) };
		soldierSound.skillSounds = new AudioClip[] { Art.Clip("skill_start", 0.8f), Art.Clip("skill_blast", 1.0f) };

		GameObject dumy = global::Build.Obj("dumy", player.transform);
		dumy.layer = PlayerLayer;
		Animation clips = dumy.AddComponent<Animation>();
		PlayerClips(clips);
		PlayBgmControl bgm = dumy.AddComponent<PlayBgmControl>();

		weaponManager weapons = Weapons(dumy.transform);
		GameObject skill = Skill(player.transform);

		GameObject pivot = global::Build.Obj("cameraPivot", player.transform);
		GameObject cam = global::Build.Obj("MainCamera", pivot.transform, 0, 1.7f, -3.2f);
		cam.transform.localRotation = Quaternion.Euler(5f, 0f, 0f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AudioSource music = cam.AddComponent<AudioSource>();
		music.loop = true;
		PlayMakerFSM flow = cam.AddComponent<PlayMakerFSM>();
		Flow(flow, fade);

		bgm.bgmAudioSource = music;
		bgm.bgmSteps = new AudioClip[] { Art.Clip("bgm_play", 90f), Art.Clip("bgm_result", 20f), Art.Clip("bgm_boss", 90f) };

		// The intro: a camera over the arena that switches itself off a few seconds after each time
		// it is switched on; play starts when it is gone.
		GameObject sub = global::Build.Obj("subCamera", null, 0, 7f, -10f);
		sub.transform.rotation = Quaternion.Euler(25f, 0f, 0f);
		sub.AddComponent<Camera>();
		PlayMakerFSM intro = sub.AddComponent<PlayMakerFSM>();
		intro.AddState("Intro", null, 3f, "FINISHED");
		intro.AddState("Done", () => sub.active = false);
		intro.AddTransition("FINISHED", "Done");
		intro.StartState = "Intro";

		GameObject spawns = global::Build.Obj("playerSpwan");
		Vector3[] starts = { new Vector3(0, 0, 0), new Vector3(0, 0, -2), new Vector3(2, 0, 0), new Vector3(-2, 0, 0) };
		for (int i = 0; i < 4; i++) global::Build.Obj("p" + (i + 1), spawns.transform, starts[i].x, starts[i].y, starts[i].z);

		// Screen-space parts.
		Texture2D[] hudDigits = Art.Digits("hud_", "slash", "star");
		GUIControl guiControl = Alerts(fade);
		GameObject pulse = global::Build.Gui("bloodPulse", null, 0.5f, 0.5f, Art.Tex("blood_frame", 800, 480), 800, 480);
		pulse.GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0f);

		// _controll: the weapon table before the game logic (its OnEnable reads the equipped weapons);
		// play shows no weapon pictures, so it gets none.
		GameObject top = global::Build.Gui("_controll", null, 0.5f, 0.5f, Art.Tex("blood_flash", 800, 480), 800, 480);
		top.GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0f);
		top.AddComponent<WeaponScript>();
		_TopScript topS = top.AddComponent<_TopScript>();
		top.AddComponent<TopScriptCallAd>();

		Joystick move, fire, jump, run, change;
		BtnChangeSc changeBtn;
		GameObject sticks = Sticks(topS, weapons, out move, out fire, out jump, out run, out change, out changeBtn);
		RotationInputControl rotation = sticks.AddComponent<RotationInputControl>();
		rotation.TopS = topS;
		rotation.Joysticks = new Joystick[] { move, fire, jump, run, change };
		rotation.btnchange = changeBtn;
		deadZone hudBand = new deadZone();
		hudBand.left = 0f;
		hudBand.right = 1f;
		hudBand.botton = 0.85f;
		hudBand.top = 1f;
		rotation.deadZoneArr = new deadZone[] { hudBand };

		GameObject hp, mana, dur, bullets, kills, gold;
		Hud(sticks.transform, hudDigits, out hp, out mana, out dur, out bullets, out kills, out gold);
		HealthItem(sticks.transform, topS);

		GameObject pause, clear, fail;
		Boards(topS, out pause, out clear, out fail);

		topS.Num = hudDigits;
		topS.DurTextures = dur;
		topS.BullTextures = bullets;
		topS.enemyNumTexture = kills;
		topS.goldNumTexture = gold;
		topS.bloadTexture = pulse.GetComponent<GUITexture>();
		topS.hpTextures = hp.GetComponent<GUITexture>();
		topS.manaTextures = mana.GetComponent<GUITexture>();
		topS.UITexture = new GameObject[] { sticks, pause, clear, fail };
		topS.playbgctrl = bgm;
		topS.isHighQaulity = true;

		control.moveJoystick = move;
		control.rotateJoystick = fire;
		control.jumpJoystick = jump;
		control.runJoystick = run;
		control.rotationInputCtrl = rotation;
		control.wMng = weapons;
		control.cameraPivot = pivot.transform;
		control.guiControl = guiControl;
		control.aniControl = animControl;
		control.nomalAim = Art.Tex("aim_normal", 48, 48);
		control.redAim = Art.Tex("aim_locked", 48, 48);
		control.rotationSpeed = new Vector2(60, 20);
		control.TopS = topS;

		animControl.weaponManager = weapons.gameObject;
		animControl.skillObj = skill;
		animControl.TopS = topS;
		bgm.TopS = topS;
		guiControl.TopS = topS;
		weapons.TopS = topS;
		weapons.bweaponMgr.TopS = topS;
		weapons.GetComponent<WeaponSoundManager>().TopS = topS;
		items.TopS = topS;

		Radar radar = global::Build.Obj("Radar").AddComponent<Radar>();
		radar.blip = Art.Tex("radar_blip", 8, 8);
		radar.blipChasing = Art.Tex("radar_blip_chasing", 8, 8);
		radar.blipDie = Art.Tex("radar_blip_dead", 8, 8);
		radar.blipItem = Art.Tex("radar_blip_item", 8, 8);
		radar.radarBG = Art.Tex("radar_background", 120, 120);
		radar.centerObject = player.transform;
		radar.radarLocation = radarLocationValues.topLeft;
		radar.mapScale = 3f;
		radar.TopS = topS;

		GameObject fps = global::Build.Obj("FPS", null, 0.5f, 0.02f, 0);
		fps.AddComponent<GUIText>();
		fps.AddComponent<FramesPerSecond>();
		global::Build.Obj("MemoryManager").AddComponent<MemoryManager>();

		// Saved switched off: the game state switches them on (sticks on play, a board on its
		// state), the skill effect plays when used, the drops show when dropped.
		fade.active = false;
		skill.SetActiveRecursively(false);
		sticks.SetActiveRecursively(false);
		pause.SetActiveRecursively(false);
		clear.SetActiveRecursively(false);
		fail.SetActiveRecursively(false);
		foreach (ItemOBJ drop in items.iObj) drop.obj.SetActiveRecursively(false);
	}

	// ---- the flow ----

	// The flow machine on the main camera. Play is where a step is played (and where _TopScript
	// waits for it); fadeout dims the screen for the win and die motions; fadein clears it for the
	// clear board and goes back to Play after a second, so a restart from the clear board finds
	// Play again. next2 is sent by _TopScript on a step without intro and after the fail motion.
	static void Flow(PlayMakerFSM fsm, GameObject fade)
	{
		fsm.AddState("Play", () => fade.active = false);
		fsm.AddState("fadeout", () => fade.active = true);
		fsm.AddState("fadein", () => fade.active = false, 1f, "next2");
		fsm.AddTransition("next2", "Play");
		fsm.AddTransition("FadeOut", "fadeout");
		fsm.AddTransition("FadeIn", "fadein");
		fsm.StartState = "Play";
	}

	// ---- the world ----

	static void Arena()
	{
		GameObject arena = global::Build.Obj("Arena");
		Wall("wall_north", arena.transform, 0, 2, 16, 32, 4, 1);
		Wall("wall_south", arena.transform, 0, 2, -16, 32, 4, 1);
		Wall("wall_east", arena.transform, 16, 2, 0, 1, 4, 32);
		Wall("wall_west", arena.transform, -16, 2, 0, 1, 4, 32);
		Wall("crate_1", arena.transform, 7, 0.75f, -5, 1.5f, 1.5f, 1.5f);
		Wall("crate_2", arena.transform, -8, 0.75f, -6, 1.5f, 1.5f, 1.5f);
	}

	static void Wall(string name, Transform parent, float x, float y, float z, float w, float h, float d)
	{
		GameObject wall = global::Build.Obj(name, parent, x, y, z);
		wall.tag = "block";
		BoxCollider box = wall.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
	}

	// The click and drop sounds the boards and the item script play through AudioScript.
	static GameObject ClickSound()
	{
		GameObject sound = global::Build.Obj("AudioScript");
		sound.AddComponent<AudioSource>();
		AudioScript audioScript = sound.AddComponent<AudioScript>();
		audioScript._Audio = new AudioClip[] { Art.Clip("click", 0.2f), Art.Clip("item_drop", 0.5f) };
		return sound;
	}

	// EnemySpawn: the manager and the pools (three zombie kinds, one boss per stage), and the spawn
	// points of each stage around the player's start, a few metres away.
	static EnemyManagerScript EnemySpawn()
	{
		GameObject spawn = global::Build.Obj("EnemySpawn");
		Spawner spawner = spawn.AddComponent<Spawner>();
		EnemyManagerScript manager = spawn.AddComponent<EnemyManagerScript>();

		GameObject[] zombies = { PlayPrefabs.Zombie("zombie_female", "objFemaleBaseMesh"), PlayPrefabs.Zombie("zombie_male", "zombie"), PlayPrefabs.Zombie("zombie_fat", "zombie") };
		GameObject[] bosses = { PlayPrefabs.Boss1(), PlayPrefabs.Boss2(), PlayPrefabs.Boss3(), PlayPrefabs.Boss4() };

		spawner.caches = new ObjectCache[zombies.Length + bosses.Length];
		for (int i = 0; i < zombies.Length; i++) spawner.caches[i] = Cache(zombies[i], 3);
		for (int i = 0; i < bosses.Length; i++) spawner.caches[zombies.Length + i] = Cache(bosses[i], 1);

		for (int step = 0; step < 5; step++)
		{
			manager.enemyList.zb1[step] = zombies[0];
			manager.enemyList.zb2[step] = zombies[1];
			manager.enemyList.zb3[step] = zombies[2];
		}
		for (int i = 0; i < 4; i++) manager.enemyList.boss[i] = bosses[i];

		// Each stage turns the same layout a quarter turn further; point 0 is also where its boss
		// comes in.
		Vector3[] layout = { new Vector3(0, 0, 7), new Vector3(-4, 0, 8), new Vector3(6, 0, 9), new Vector3(-11, 0, 5), new Vector3(12, 0, 4), new Vector3(3, 0, -13) };
		GameObject points = global::Build.Obj("EnemyPoints");
		for (int s = 0; s < 4; s++)
		{
			GameObject stage = global::Build.Obj("stage" + (s + 1), points.transform);
			manager.stagePoints[s] = new EnemyPoints();
			manager.stagePoints[s].point = new Transform[layout.Length];
			for (int i = 0; i < layout.Length; i++)
			{
				Vector3 at = Quaternion.Euler(0, 90 * s, 0) * layout[i];
				GameObject p = global::Build.Obj("point" + i, stage.transform, at.x, 0, at.z);
				p.transform.rotation = Quaternion.LookRotation(-at);
				manager.stagePoints[s].point[i] = p.transform;
			}
		}

		manager.enemyStats[0] = Stats(16, 1.0f, 1);
		manager.enemyStats[1] = Stats(24, 1.2f, 2);
		manager.enemyStats[2] = Stats(36, 1.5f, 3);
		manager.buff = Stats(8, 0.3f, 1);
		manager.bossViewTime = 3f;
		return manager;
	}

	static ObjectCache Cache(GameObject prefab, int size)
	{
		ObjectCache cache = new ObjectCache();
		cache.prefab = prefab;
		cache.cacheSize = size;
		return cache;
	}

	static Enemy Stats(int hp, float speed, int damage)
	{
		Enemy e = new Enemy();
		e.Hp = hp;
		e.speed = speed;
		e.damage = damage;
		return e;
	}

	// item: one drop of each kind (health, gun rounds, sword durability, spirit, gold), shown where
	// a zombie fell and picked up by walking onto it.
	static ItemScript Items()
	{
		GameObject holder = global::Build.Obj("item");
		ItemScript items = holder.AddComponent<ItemScript>();
		items.term = 30f;
		items.itemhit = PlayPrefabs.Effect("eff_item_get", 0f);
		items.iObj = new ItemOBJ[]
		{
			Drop(holder.transform, "drop_health", "P", 30),
			Drop(holder.transform, "drop_bullets", "B", 90),
			Drop(holder.transform, "drop_durability", "D", 20),
			Drop(holder.transform, "drop_spirit", "S", 50),
			Drop(holder.transform, "drop_gold", "G", 10),
		};
		return items;
	}

	static ItemOBJ Drop(Transform parent, string name, string type, int val)
	{
		GameObject obj = global::Build.Obj(name, parent);
		obj.tag = "items";
		obj.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex(name, 32, 32);
		ItemOBJ drop = new ItemOBJ();
		drop.type = type;
		drop.obj = obj;
		drop.val = val;
		return drop;
	}

	// ---- the player ----

	static void PlayerClips(Animation a)
	{
		a.AddClip("IdleS", 2f, WrapMode.Loop);
		a.AddClip("IdleG", 2f, WrapMode.Loop);
		a.AddClip("RunS", 0.8f, WrapMode.Loop);
		a.AddClip("RunG", 0.8f, WrapMode.Loop);
		a.AddClip("RunAG", 0.8f, WrapMode.Loop);
		a.AddClip("BackS", 0.9f, WrapMode.Loop);
		a.AddClip("BackG", 0.9f, WrapMode.Loop);
		a.AddClip("BackAG", 0.9f, WrapMode.Loop);
		a.AddClip("AttackG", 0.4f, WrapMode.Loop);
		a.AddClip("AttackS1", 1.0f);
		a.AddClip("AttackS2", 1.0f);
		a.AddClip("Hit", 0.5f);
		a.AddClip("Roll", 0.9f);
		a.AddClip("Win", 2.5f);
		a.AddClip("Die", 2.0f);
	}

	// weaponManager (in the hand): one gun per gun code G00..G03, the normal (D) and the magic (S)
	// sword; weaponBack: the same on the back, shown while the other one is in the hand.
	static weaponManager Weapons(Transform hand)
	{
		GameObject holder = global::Build.Obj("weaponManager", hand);
		holder.layer = PlayerLayer;
		AudioSource source = holder.AddComponent<AudioSource>();
		weaponManager manager = holder.AddComponent<weaponManager>();
		WeaponSoundManager sound = holder.AddComponent<WeaponSoundManager>();
		sound.weaponAudioSource = source;
		sound.weaponMng = manager;
		sound.gunSource = new AudioClip[] { Art.Clip("gun_pistol_shot", 0.2f), Art.Clip("gun_reload", 1.2f), Art.Clip("gun_empty", 0.2f), Art.Clip("gun_python_shot", 0.3f), Art.Clip("gun_shotgun_shot", 0.4f) };
		sound.swordSource = new AudioClip[] { Art.Clip("sword_swing", 0.3f), Art.Clip("sword_magic_swing", 0.4f) };

		string[] gunNames = { "gun_pistol", "gun_python", "gun_shotgun", "gun_mk18" };
		manager.guns = new GameObject[gunNames.Length];
		for (int i = 0; i < gunNames.Length; i++) manager.guns[i] = Gun(gunNames[i], holder.transform);
		manager.swords = new GameObject[] { Model("sword_normal", holder.transform), Model("sword_magic", holder.transform) };
		manager.weapons = new GameObject[] { manager.guns[0], manager.swords[0] };
		manager.hitParticle = new Transform[] { PlayPrefabs.Effect("eff_bullet_spark", 0.5f).transform, PlayPrefabs.Effect("eff_blood", 0.5f).transform };
		manager.swordCountRemit = 3;
		manager.fireRange = 50f;

		GameObject back = global::Build.Obj("weaponBack", hand);
		b_weaponManager backs = back.AddComponent<b_weaponManager>();
		backs.guns = new GameObject[gunNames.Length];
		for (int i = 0; i < gunNames.Length; i++) backs.guns[i] = Model(gunNames[i] + "_back", back.transform);
		backs.swords = new GameObject[] { Model("sword_normal_back", back.transform), Model("sword_magic_back", back.transform) };
		backs.weapons = new GameObject[] { backs.guns[0], backs.swords[0] };
		manager.bweaponMgr = backs;
		return manager;
	}

	static GameObject Gun(string name, Transform parent)
	{
		GameObject gun = Model(name, parent);
		GameObject flash = Model("muzzleFlash", gun.transform);
		flash.transform.localPosition = new Vector3(0, 0, 0.5f);
		flash.AddComponent<fireTextureCntrol>();
		flash.active = false;
		gun.AddComponent<gunEffectManager>().effectObjects = flash;
		return gun;
	}

	static GameObject Model(string name, Transform parent)
	{
		GameObject model = global::Build.Obj(name, parent);
		model.layer = PlayerLayer;
		model.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex(name, 64, 64);
		return model;
	}

	// The skill: an effect around the player whose "Take 001" clip times the blast; its five parts
	// fade out near the end.
	static GameObject Skill(Transform player)
	{
		GameObject skill = global::Build.Obj("skill", player);
		skill.layer = PlayerLayer;
		Animation a = skill.AddComponent<Animation>();
		a.AddClip("Take 001", 1.5f, WrapMode.Once);
		string[] parts = { "skill_ring", "skill_wave", "skill_glow", "skill_spark1", "skill_spark2" };
		GameObject[] objs = new GameObject[parts.Length];
		for (int i = 0; i < parts.Length; i++) objs[i] = Model(parts[i], skill.transform);
		skill.AddComponent<SkillCtrl>().skillObj = objs;
		return skill;
	}

	// ---- screen ----

	static GameObject Number(string name, Transform parent, float xRight, float y, int count, Texture2D[] num)
	{
		return global::Build.Number(name, parent, xRight, y, count, 0.022f, num[0]);
	}

	// GUIControl: the aim in the middle and the two empty alerts, hidden while the fade is up.
	static GUIControl Alerts(GameObject fade)
	{
		GameObject holder = global::Build.Obj("GUIControl");
		GUIControl control = holder.AddComponent<GUIControl>();
		control.fadeObj = fade;
		control.displayGuiArr = new DisplayGui[]
		{
			Display("aiming", Gui("aiming", holder.transform, 0.5f, 0.5f, "aim_normal", 48, 48), EffectType.Tiling, 1f, true),
			Display("GBulletAlert", Gui("GBulletAlert", holder.transform, 0.5f, 0.68f, "alert_no_rounds", 220, 40), EffectType.Flash, 0.5f, false),
			Display("SBulletAlert", Gui("SBulletAlert", holder.transform, 0.5f, 0.68f, "alert_sword_worn_out", 220, 40), EffectType.Flash, 0.5f, false),
		};
		return control;
	}

	static DisplayGui Display(string name, GameObject image, EffectType effect, float delay, bool visible)
	{
		DisplayGui d = new DisplayGui();
		d.name = name;
		d.image = image.GetComponent<GUITexture>();
		d.effect = effect;
		d.effectDelay = delay;
		d.visible = visible;
		return d;
	}

	// DualJoysticks: everything shown while playing. Move stick bottom left, fire pad bottom right,
	// roll (JumpJoystick) left of it, weapon button above roll, skill (RunJoystick) above the pad.
	static GameObject Sticks(_TopScript topS, weaponManager weapons, out Joystick move, out Joystick fire, out Joystick jump, out Joystick run, out Joystick change, out BtnChangeSc changeBtn)
	{
		GameObject sticks = global::Build.Obj("DualJoysticks");
		BtnChangeSc btn;
		move = Pad("MoveJoystick", sticks.transform, 0.1375f, 0.23f, 150, topS, new string[] { "stick_move", "stick_move_touched" }, out btn);
		fire = Pad("FireJoystick", sticks.transform, 0.8625f, 0.23f, 150, topS, new string[] { "pad_fire", "pad_fire_touched" }, out btn);
		jump = Pad("JumpJoystick", sticks.transform, 0.7f, 0.125f, 70, topS, new string[] { "btn_roll", "btn_roll_touched", "btn_roll_no_spirit" }, out btn);
		run = Pad("RunJoystick", sticks.transform, 0.875f, 0.52f, 70, topS, new string[] { "btn_skill", "btn_skill_touched", "btn_skill_no_spirit" }, out btn);
		change = Pad("weaponChangeBtn", sticks.transform, 0.7125f, 0.354f, 70, topS, new string[] { "btn_weapon_sword", "btn_weapon_gun", "btn_weapon_sword_pressed", "btn_weapon_gun_pressed" }, out changeBtn);
		changeBtn.weaponManager = weapons;
		return sticks;
	}

	static Joystick Pad(string name, Transform parent, float x, float y, float size, _TopScript topS, string[] textures, out BtnChangeSc btn)
	{
		GameObject pad = Gui(name, parent, x, y, textures[0], size, size);
		Joystick stick = pad.AddComponent<Joystick>();
		pad.AddComponent<a_subGUIScript>();
		btn = pad.AddComponent<BtnChangeSc>();
		btn.joystick = stick;
		btn.TopS = topS;
		btn.Textures = new Texture[textures.Length];
		for (int i = 0; i < textures.Length; i++) btn.Textures[i] = Art.Tex(textures[i], (int)size, (int)size);
		return stick;
	}

	// The HUD along the top: health and spirit bars (same full width), kills/total in the middle,
	// gold, sword durability and rounds/magazines on the right.
	static void Hud(Transform parent, Texture2D[] num, out GameObject hp, out GameObject mana, out GameObject dur, out GameObject bullets, out GameObject kills, out GameObject gold)
	{
		Gui("hp_bar_frame", parent, 0.1875f, 0.93f, "bar_frame", 210, 44);
		hp = Gui("hp_bar", parent, 0.1875f, 0.948f, "bar_health", 200, 14);
		mana = Gui("mana_bar", parent, 0.1875f, 0.912f, "bar_spirit", 200, 10);
		Gui("icon_kills", parent, 0.4f, 0.948f, "icon_kills", 24, 24);
		kills = Number("enemyNum", parent, 0.55f, 0.948f, 5, num);
		Gui("icon_gold", parent, 0.84f, 0.948f, "icon_gold", 24, 24);
		gold = Number("goldNum", parent, 0.975f, 0.948f, 5, num);
		Gui("icon_durability", parent, 0.88f, 0.885f, "icon_durability", 24, 24);
		dur = Number("DurNum", parent, 0.975f, 0.885f, 3, num);
		Gui("icon_rounds", parent, 0.86f, 0.822f, "icon_rounds", 24, 24);
		bullets = Number("BullNum", parent, 0.975f, 0.822f, 4, num);
	}

	// The health item button at the bottom middle, over its slot.
	static void HealthItem(Transform parent, _TopScript topS)
	{
		GameObject slot = Gui("HpItemSlot", parent, 0.5f, 0.104f, "hp_slot_empty", 64, 64);
		GameObject button = Gui("HpItem", parent, 0.5f, 0.104f, "health_item_30", 56, 56);
		HpItemManager manager = button.AddComponent<HpItemManager>();
		manager.TopS = topS;
		manager.slotTexture = slot.GetComponent<GUITexture>();
		manager.SlotTextures = new Texture2D[] { Art.Tex("hp_slot_empty", 64, 64), Art.Tex("hp_slot_full", 64, 64) };
		manager.HpItems = new HpItem[] { HpItemOf("P00", "health_item_30", 30), HpItemOf("P01", "health_item_50", 50), HpItemOf("P02", "health_item_100", 100) };
	}

	static HpItem HpItemOf(string name, string tex, int heal)
	{
		HpItem item = new HpItem();
		item.Name = name;
		item.ItemTextures = Art.Tex(tex, 56, 56);
		item.ItemUsePoint = heal;
		return item;
	}

	// PlayUI (PlayerStateCtrl): the boards as its children, their buttons (tag Button) as theirs, so
	// the board script finds them; the popup over them asks to confirm.
	static void Boards(_TopScript topS, out GameObject pause, out GameObject clear, out GameObject fail)
	{
		GameObject ui = global::Build.Obj("PlayUI");
		PlayerStateCtrl state = ui.AddComponent<PlayerStateCtrl>();
		state.TopS = topS;
		Texture2D[] num = Art.Digits("board_", "slash", "star");

		pause = global::Build.Obj("Pause", ui.transform);
		Gui("pause_board", pause.transform, 0.5f, 0.5f, "pause_board", 420, 340);
		Gui("pause_title", pause.transform, 0.5f, 0.78f, "title_paused", 240, 48);
		Button("button_Resume", pause.transform, 0.5f, 0.62f, "button_resume", 180, 44);
		Button("button_Restart", pause.transform, 0.5f, 0.5f, "button_restart", 180, 44);
		Button("button_Quit", pause.transform, 0.5f, 0.38f, "button_quit", 180, 44);
		Button("button_Shop", pause.transform, 0.5f, 0.26f, "button_shop", 180, 44);

		clear = global::Build.Obj("Clear", ui.transform);
		Gui("clear_board", clear.transform, 0.5f, 0.52f, "clear_board", 520, 400);
		Gui("clear_title", clear.transform, 0.5f, 0.84f, "title_stage_clear", 280, 48);
		Gui("label_durability", clear.transform, 0.35f, 0.72f, "label_durability", 160, 24);
		Gui("label_rounds", clear.transform, 0.35f, 0.65f, "label_rounds", 160, 24);
		Gui("label_kills", clear.transform, 0.35f, 0.58f, "label_kills", 160, 24);
		Gui("label_health_bonus", clear.transform, 0.35f, 0.51f, "label_health_bonus", 160, 24);
		Gui("label_gold", clear.transform, 0.35f, 0.44f, "label_gold", 160, 24);
		ClearCtrl clearCtrl = clear.AddComponent<ClearCtrl>();
		clearCtrl.TopS = topS;
		clearCtrl.Num = num;
		clearCtrl.DurTt = Number("ClearDur", clear.transform, 0.68f, 0.72f, 3, num).transform;
		clearCtrl.BulTt = Number("ClearRounds", clear.transform, 0.68f, 0.65f, 5, num).transform;
		clearCtrl.KillNumTt = Number("ClearKills", clear.transform, 0.68f, 0.58f, 3, num).transform;
		clearCtrl.HpNum1Tt = Number("ClearHpRate", clear.transform, 0.55f, 0.51f, 4, num).transform;
		clearCtrl.HpNum2Tt = Number("ClearHpGold", clear.transform, 0.68f, 0.51f, 4, num).transform;
		clearCtrl.MoneyNumTt = Number("ClearGold", clear.transform, 0.68f, 0.44f, 6, num).transform;
		clearCtrl.UnlockText = Gui("unlock_notice", clear.transform, 0.5f, 0.32f, "unlock_new_weapon", 300, 32).GetComponent<GUITexture>();
		Button("button_Back_Restart_002", clear.transform, 0.3f, 0.12f, "button_restart", 150, 44);
		Button("button_Shop_002", clear.transform, 0.5f, 0.12f, "button_shop", 150, 44);
		clearCtrl.Nextbtn = Button("button_Next_002", clear.transform, 0.7f, 0.12f, "button_next", 150, 44).GetComponent<GUITexture>();

		fail = global::Build.Obj("Fail", ui.transform);
		Gui("fail_board", fail.transform, 0.5f, 0.5f, "fail_board", 420, 300);
		Gui("fail_title", fail.transform, 0.5f, 0.7f, "title_stage_failed", 280, 48);
		Gui("fail_question", fail.transform, 0.5f, 0.52f, "msg_retry_question", 300, 32);
		Button("Button_yes_fail_off", fail.transform, 0.38f, 0.3f, "button_retry", 140, 44);
		Button("Button_no_fail_off", fail.transform, 0.62f, 0.3f, "button_to_main", 140, 44);

		GameObject popup = global::Build.Obj("Popup", ui.transform);
		Gui("popup_board", popup.transform, 0.5f, 0.55f, "popup_board", 360, 200);
		PlayPopupManager popupManager = popup.AddComponent<PlayPopupManager>();
		string[] kinds = { "restart", "main", "store" };
		popupManager.popupClass = new PopupTexts[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			popupManager.popupClass[i] = new PopupTexts();
			popupManager.popupClass[i].titile = Gui("popup_title_" + kinds[i], popup.transform, 0.5f, 0.72f, "popup_title_" + kinds[i], 240, 32).GetComponent<GUITexture>();
			popupManager.popupClass[i].massage = Gui("popup_msg_" + kinds[i], popup.transform, 0.5f, 0.6f, "popup_msg_" + kinds[i], 300, 28).GetComponent<GUITexture>();
		}
		Button("popup_Button_yes", popup.transform, 0.4f, 0.45f, "popup_yes", 110, 44);
		Button("popup_Button_no", popup.transform, 0.6f, 0.45f, "popup_no", 110, 44);
		popup.SetActiveRecursively(false);

		state.PopupObj = popup;
		clearCtrl.popupObj = popup;
	}

	static GameObject Button(string name, Transform parent, float x, float y, string tex, float w, float h)
	{
		GameObject button = Gui(name, parent, x, y, tex, w, h);
		button.tag = "Button";
		return button;
	}
}
