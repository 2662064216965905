using UnityEngine;

// The prefabs of the play level: the three zombie kinds, the four bosses with the clips their
// scripts play, and the effects they and the weapons leave (each removes itself after a while).
public static class PlayPrefabs
{
	// A zombie: tag enemys, a controller the fire ray hits, its clips, sounds and AI; "EFF_Hit" is
	// where the sword's blood shows; the body child is what a buff tints.
	public static GameObject Zombie(string name, string bodyName)
	{
		GameObject z = Enemy(name, bodyName, 0.4f, 2f, 1.3f, "zombie");
		Animation a = z.GetComponent<Animation>();
		a.AddClip("walk", 1.2f, WrapMode.Loop);
		a.AddClip("shamble", 1.0f, WrapMode.Loop);
		a.AddClip("crawl", 1.6f, WrapMode.Loop);
		a.AddClip("attack1", 1.0f, WrapMode.Once);
		a.AddClip("attack2", 1.2f, WrapMode.Once);
		a.AddClip("hit1", 0.5f, WrapMode.Once);
		a.AddClip("hit2", 0.6f, WrapMode.Once);
		a.AddClip("fallBack", 1.5f, WrapMode.ClampForever);
		EnemyAnimation anim = z.AddComponent<EnemyAnimation>();
		anim.EnemyAIS = z.GetComponent<EnemyAIScript>();
		anim.SoundS = z.GetComponent<EnemySound>();
		anim.viewRange = 15;
		anim.attackRange = 1.2f;
		return Host.Prefab(z);
	}

	// Boss 1: pushes the player back up close and shoots from its muzzle in the middle range.
	public static GameObject Boss1()
	{
		GameObject b = Enemy("boss1", "zombie", 0.6f, 2.4f, 1.5f, "boss1");
		b.GetComponent<EnemyAIScript>().speed = 1.5f;
		Animation a = b.GetComponent<Animation>();
		a.AddClip("idle", 2f, WrapMode.Loop);
		a.AddClip("walk", 1.2f, WrapMode.Loop);
		a.AddClip("shamble", 1.0f, WrapMode.Loop);
		a.AddClip("attack1", 0.8f, WrapMode.Loop);
		a.AddClip("attack3", 1.0f, WrapMode.Once);
		a.AddClip("hit1", 0.6f, WrapMode.Once);
		a.AddClip("hit2", 0.6f, WrapMode.Once);
		a.AddClip("fallBack", 1.2f, WrapMode.Once);
		a.AddClip("fallToFace", 2f, WrapMode.ClampForever);
		GameObject muzzle = global::Build.Obj("bulletPos", b.transform, 0, 1.5f, 0.9f);
		muzzle.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex("boss1_muzzle_glow", 32, 32);
		muzzle.AddComponent<eff_alpha_fade>().e_showTime = 0.5f;
		Boss1Script s = b.AddComponent<Boss1Script>();
		s.EnemyAIS = b.GetComponent<EnemyAIScript>();
		s.SoundS = b.GetComponent<EnemySound>();
		s.bulletPos = muzzle.transform;
		s.bulletPrefab = Bullet();
		s.viewRange = 15;
		s.attackRange = 6f;
		s.attack2_term = 0.5f;
		s.attack_delay = 3f;
		return Host.Prefab(b);
	}

	// Boss 2: charges and swings its club three ways.
	public static GameObject Boss2()
	{
		GameObject b = Enemy("boss2", "zombie", 0.6f, 2.4f, 1.5f, "boss2");
		b.GetComponent<EnemyAIScript>().speed = 1.2f;
		Animation a = b.GetComponent<Animation>();
		a.AddClip("idle", 2f, WrapMode.Loop);
		a.AddClip("Walk_holding_Club", 1.2f, WrapMode.Loop);
		a.AddClip("Charge", 0.8f, WrapMode.Loop);
		a.AddClip("Dodge_Backwards", 1.0f, WrapMode.Loop);
		a.AddClip("DyingA", 2f, WrapMode.ClampForever);
		a.AddClip("Club_High_Straight_down", 1.4f, WrapMode.Loop);
		a.AddClip("Club_Thrust_Mid", 1.0f, WrapMode.Loop);
		a.AddClip("Club_Swing_Mid_Right", 1.2f, WrapMode.Loop);
		GameObject center = global::Build.Obj("centerPos", b.transform);
		Boss2Script s = b.AddComponent<Boss2Script>();
		s.EnemyAIS = b.GetComponent<EnemyAIScript>();
		s.SoundS = b.GetComponent<EnemySound>();
		s.centerPos = center.transform;
		s.attackRange = 1.2f;
		return Host.Prefab(b);
	}

	// Boss 3: runs with its axe, and now and then slams a line of blasts along the ground.
	public static GameObject Boss3()
	{
		GameObject b = Enemy("boss3", "zombie", 0.6f, 2.4f, 1.5f, "boss3");
		b.GetComponent<EnemyAIScript>().speed = 1.0f;
		Animation a = b.GetComponent<Animation>();
		a.AddClip("idle", 2f, WrapMode.Loop);
		a.AddClip("Walk", 1.2f, WrapMode.Loop);
		a.AddClip("Run_Axe", 0.8f, WrapMode.Loop);
		a.AddClip("Attack_1", 1.2f, WrapMode.Loop);
		a.AddClip("Attack_2", 1.5f, WrapMode.Once);
		a.AddClip("Hit", 0.8f, WrapMode.Once);
		a.AddClip("Death", 2.5f, WrapMode.ClampForever);
		GameObject orora = global::Build.Obj("orora", b.transform);
		orora.AddComponent<Animation>().AddClip("Take 001", 2f, WrapMode.Loop);
		orora.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex("boss3_aurora", 64, 64);
		Boss3Script s = b.AddComponent<Boss3Script>();
		s.EnemyAIS = b.GetComponent<EnemyAIScript>();
		s.SoundS = b.GetComponent<EnemySound>();
		s.orora = orora.GetComponent<Animation>();
		s.attackRange = 1.2f;
		s.ultDelay = 0.5f;
		s.ultNum = 4;
		s.ultDist = 1.5f;
		s.ultEffect = UltBlast();
		return Host.Prefab(b);
	}

	// Boss 4: two slow attacks whose effects fade in and out, and a fire when it dies.
	public static GameObject Boss4()
	{
		GameObject b = Enemy("boss4", "zombie", 0.6f, 2.4f, 1.5f, "boss4");
		b.GetComponent<EnemyAIScript>().speed = 1.2f;
		Animation a = b.GetComponent<Animation>();
		a.AddClip("Idle", 2f, WrapMode.Loop);
		a.AddClip("Walk", 1.4f, WrapMode.Loop);
		a.AddClip("Action01", 1.5f, WrapMode.Once);
		a.AddClip("Action02", 2f, WrapMode.Once);
		a.AddClip("Death", 5f, WrapMode.ClampForever);
		Boss4Script s = b.AddComponent<Boss4Script>();
		s.EnemyAIS = b.GetComponent<EnemyAIScript>();
		s.SoundS = b.GetComponent<EnemySound>();
		s.viewRange = 15;
		s.attackRange = 1.2f;
		s.attack_eff1 = new GameObject[] { Fade2("eff_claw_charge", b.transform), Fade2("eff_claw_slash", b.transform) };
		s.attack_eff2 = new GameObject[] { Fade2("eff_stomp_charge", b.transform), Fade1("eff_stomp_wave", b.transform), Fade1("eff_stomp_dust", b.transform) };
		s.death_eff = Effect("eff_boss4_fire", 0f);
		s.death_eff.AddComponent<destroyThisTimed>().destroyTime = 3f;
		s.skin_Renderer = b.transform.FindChild("zombie").GetComponent<MeshRenderer>();
		return Host.Prefab(b);
	}

	// A short-lived effect; it destroys itself after destroyTime seconds when that is above 0.
	public static GameObject Effect(string name, float destroyTime)
	{
		GameObject e = global::Build.Obj(name);
		e.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex(name, 32, 32);
		if (destroyTime > 0f) e.AddComponent<destroyThisTimed2>().destroyTime = destroyTime;
		return Host.Prefab(e);
	}

	// ---- parts ----

	static GameObject Enemy(string name, string bodyName, float radius, float height, float hitY, string sounds)
	{
		GameObject z = global::Build.Obj(name);
		z.tag = "enemys";
		CharacterController cc = z.AddComponent<CharacterController>();
		cc.center = new Vector3(0, height * 0.5f, 0);
		cc.height = height;
		cc.radius = radius;
		z.AddComponent<Animation>();
		AudioSource source = z.AddComponent<AudioSource>();
		EnemySound sound = z.AddComponent<EnemySound>();
		sound.thisAudio = source;
		sound.idleClips = new AudioClip[] { Art.Clip(sounds + "_idle1", 2.5f), Art.Clip(sounds + "_idle2", 3f) };
		sound.hitClips = new AudioClip[] { Art.Clip(sounds + "_hit", 0.4f) };
		sound.dieClips = new AudioClip[] { Art.Clip(sounds + "_die", 1.2f) };
		sound.attackClips = new AudioClip[] { Art.Clip(sounds + "_attack1", 0.6f), Art.Clip(sounds + "_attack2", 0.8f) };
		EnemyAIScript ai = z.AddComponent<EnemyAIScript>();
		ai.SoundS = sound;
		ai.bloodPticle = Effect("eff_blood_sword", 1f);
		ai.BuffObj = new GameObject[] { Effect("eff_buff_power", 0f), Effect("eff_buff_health", 0f), Effect("eff_buff_speed", 0f) };
		GameObject body = global::Build.Obj(bodyName, z.transform);
		body.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex(name + "_skin", 128, 128);
		global::Build.Obj("EFF_Hit", z.transform, 0, hitY, 0.3f);
		return z;
	}

	// Boss 1's shot: the object stands for its particles; it flies straight and hurts the player
	// it enters.
	static GameObject Bullet()
	{
		GameObject b = global::Build.Obj("boss1_bullet");
		b.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex("boss1_bullet", 16, 16);
		b.AddComponent<ParticleEmitter>();
		b.AddComponent<particleCollider>();
		SimpleBullet move = b.AddComponent<SimpleBullet>();
		move.speed = 10f;
		move.lifeTime = 1f;
		move.dist = 12f;
		return Host.Prefab(b);
	}

	// Boss 3's blast: hurts the player standing on it when it appears.
	static GameObject UltBlast()
	{
		GameObject u = global::Build.Obj("boss3_ult_blast");
		u.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex("boss3_ult_blast", 64, 64);
		AudioSource source = u.AddComponent<AudioSource>();
		source.clip = Art.Clip("boss3_ult_blast", 1f);
		u.AddComponent<Boss3ultSc>();
		u.AddComponent<destroyThisTimed2>().destroyTime = 1.5f;
		return Host.Prefab(u);
	}

	static GameObject Fade2(string name, Transform parent)
	{
		GameObject e = global::Build.Obj(name, parent, 0, 1f, 1f);
		e.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex(name, 64, 64);
		eff_alpha_fade2 f = e.AddComponent<eff_alpha_fade2>();
		f.e_showTimeIn = 0.4f;
		f.e_showTimeDelay = 0.4f;
		f.e_showTimeOut = 0.4f;
		return e;
	}

	static GameObject Fade1(string name, Transform parent)
	{
		GameObject e = global::Build.Obj(name, parent, 0, 0.1f, 1.5f);
		e.AddComponent<MeshRenderer>().material.mainTexture = Art.Tex(name, 64, 64);
		e.AddComponent<eff_alpha_fade>().e_showTime = 1f;
		return e;
	}
}
