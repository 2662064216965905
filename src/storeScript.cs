/*
 * Runs a weapon shop screen. Each frame it reads touches, but only while m_popupscript.pstate is
 * idle. A press records which "Button"-tagged child of this object or of the three card objects is
 * under the finger. A release on the same named button is sent to ClickButton, and a long vertical
 * drag over the board scrolls the card window. The shared scroll index cardCount decides which
 * three entries of storeAllWeapon SetCard shows. SetValueAll rebuilds the list and each entry's
 * state, then redraws the cards, the ammo panels and the gold readout; it runs on enable, after
 * equipping, after an ammo refill and from the debug button. Buy and upgrade clicks only open a
 * popup through m_popupscript.moneyPopup.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class storeScript : MonoBehaviour
{
	/// <summary>
	/// State machine that receives the "ShowStage" event when the back button is released.
	/// </summary>
	public PlayMakerFSM behavior;

	/// <summary>
	/// Parent of the "Number_" digit children that show the player's current gold through
	/// SetNumber.
	/// </summary>
	public Transform Obj_Gold;

	/// <summary>
	/// Digit textures indexed by digit value, so '7' in a string shows img_Num[7]; SetNumber reads
	/// them.
	/// </summary>
	public Texture2D[] img_Num = new Texture2D[10];

	/// <summary>
	/// The three visible card slots. Slot i shows storeAllWeapon[cardCount + i], and its child bars
	/// are named with the slot digit ("bar_Buy0", "bar_Update2"), which ClickButton parses back
	/// into a list index.
	/// </summary>
	public GameObject[] Obj_Card = new GameObject[3];

	/// <summary>
	/// Sword ammo panel with "Gold", "Max" and "Value" children; SetPlayerWeapon switches its tag
	/// between "Button" and "Untagged" depending on whether the ammo cap is reached.
	/// </summary>
	public GameObject Obj_S_Val;

	/// <summary>
	/// Gun ammo panel with the same child layout as Obj_S_Val, filled by the gun branch of
	/// SetPlayerWeapon.
	/// </summary>
	public GameObject Obj_G_Val;

	/// <summary>
	/// Name textures for cards, indexed by the entry's absolute position in storeAllWeapon rather
	/// than by slot.
	/// </summary>
	public Texture2D[] card_txt = new Texture2D[6];

	/// <summary>
	/// Textures chosen by a digit d read from a weapon's unlock string, looked up at index d - 1.
	/// </summary>
	public Texture2D[] img_Num2 = new Texture2D[6];

	public WeaponScript weaponS;

	/// <summary>
	/// List entry chosen by the last buy, upgrade or equip click; it is assigned before the popup
	/// opens or ChangeWeapon is called.
	/// </summary>
	public Weapon SelectWeapon;

	/// <summary>
	/// Player loadout from weaponS.getPlayerWeapon, with Sword and Gun entries and an Item that may
	/// be null; it is re-read on every initWeapon.
	/// </summary>
	private playWeapon currentWeapon;

	private int playerLevel;

	/// <summary>
	/// Shop list from weaponS.getWeaponAll_2. initWeapon rewrites each entry's state in place, and
	/// SetCard and ClickButton index it with cardCount + slot.
	/// </summary>
	private UnityScript.Lang.Array storeAllWeapon;

	/// <summary>
	/// Index of the entry shown in slot 0. Scrolling keeps it between 0 and storeAllWeapon.Count -
	/// 1, and OnEnable resets it to 0.
	/// </summary>
	private int cardCount;

	/// <summary>
	/// Cached own transform: set in OnEnable, cleared in OnDisable, and enumerated for top-level
	/// buttons.
	/// </summary>
	private Transform thisTransfrom;

	/// <summary>
	/// Screen y where a press began inside the board area; 0 means no drag is in progress, so a
	/// press exactly at y = 0 never starts one.
	/// </summary>
	private float posY;

	/// <summary>
	/// The "shop_Board" child, whose hit test decides whether a press and release count as a scroll
	/// drag.
	/// </summary>
	private Transform area;

	/// <summary>
	/// Name of the button under the press; a release only fires a click if it lands on a button
	/// with the same name, and it is cleared after every release.
	/// </summary>
	private string selectButtonName;

	/// <summary>
	/// Looks up the board lazily, because it needs thisTransfrom, which OnEnable sets. Input is
	/// skipped entirely while a popup is in any state other than idle.
	/// </summary>
	public virtual void Update()
	{
		if (area == null)
		{
			area = thisTransfrom.FindChild("shop_Board");
		}
		if (m_popupscript.pstate == m_popUpState.idle)
		{
			TouchUpdate();
		}
	}

	/// <summary>
	/// Mouse version of TouchUpdate for the left button. The press frame records the button and
	/// drag start, held frames do nothing, and the release frame fires clicks and evaluates the
	/// swipe.
	/// </summary>
	public virtual void MouseUpdate()
	{
		Transform transform = default(Transform);
		System.Collections.IEnumerator enumerator = default(System.Collections.IEnumerator);
		Transform transform2 = default(Transform);
		System.Collections.IEnumerator enumerator2 = default(System.Collections.IEnumerator);
		Transform transform3 = default(Transform);
		System.Collections.IEnumerator enumerator3 = default(System.Collections.IEnumerator);
		Transform transform4 = default(Transform);
		System.Collections.IEnumerator enumerator4 = default(System.Collections.IEnumerator);
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			enumerator = UnityRuntimeServices.GetEnumerator(thisTransfrom);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				transform = (Transform)current;
				// A child qualifies only if it is tagged "Button", active, has an enabled
				// GUITexture and contains the mouse point. The loop does not stop at a match, so
				// with overlapping buttons the last one in child order wins.
				if (transform.tag != "Button" || !transform.gameObject.active || !transform.guiTexture.enabled || !transform.guiTexture.HitTest(UnityEngine.Input.mousePosition))
				{
					continue;
				}
				selectButtonName = transform.name;
				UnityRuntimeServices.Update(enumerator, transform);
			}
			int num2 = 0;
			for (int length = Obj_Card.Length; num2 < length; num2 = checked(num2 + 1))
			{
				// The same scan over each card's direct children, so card buttons can overwrite a
				// name found among this object's children.
				enumerator2 = UnityRuntimeServices.GetEnumerator(Obj_Card[num2].transform);
				while (enumerator2.MoveNext())
				{
					object current2 = enumerator2.Current;
					transform2 = (Transform)current2;
					if (transform2.tag != "Button" || !transform2.gameObject.active || !transform2.guiTexture.enabled || !transform2.guiTexture.HitTest(UnityEngine.Input.mousePosition))
					{
						continue;
					}
					selectButtonName = transform2.name;
					UnityRuntimeServices.Update(enumerator2, transform2);
				}
			}
			// Remembers the start height only when the press begins inside the board, which later
			// arms the swipe test.
			if (area.guiTexture.HitTest(UnityEngine.Input.mousePosition))
			{
				posY = UnityEngine.Input.mousePosition.y;
			}
			return;
		}
		if (UnityEngine.Input.GetMouseButton(0))
		{
			return;
		}
		if (UnityEngine.Input.GetMouseButtonUp(0))
		{
			enumerator3 = UnityRuntimeServices.GetEnumerator(thisTransfrom);
			while (enumerator3.MoveNext())
			{
				object current3 = enumerator3.Current;
				transform3 = (Transform)current3;
				// Besides the usual hit test, the button name must equal the one recorded on
				// press, so sliding off a button and releasing elsewhere clicks nothing.
				if (transform3.tag != "Button" || !transform3.gameObject.active || !transform3.guiTexture.enabled || !transform3.guiTexture.HitTest(UnityEngine.Input.mousePosition) || !(selectButtonName == transform3.name))
				{
					continue;
				}
				ClickButton(transform3);
				UnityRuntimeServices.Update(enumerator3, transform3);
			}
			int num3 = 0;
			for (int length2 = Obj_Card.Length; num3 < length2; num3 = checked(num3 + 1))
			{
				enumerator4 = UnityRuntimeServices.GetEnumerator(Obj_Card[num3].transform);
				while (enumerator4.MoveNext())
				{
					object current4 = enumerator4.Current;
					transform4 = (Transform)current4;
					if (transform4.tag != "Button" || !transform4.gameObject.active || !transform4.guiTexture.enabled || !transform4.guiTexture.HitTest(UnityEngine.Input.mousePosition) || !(selectButtonName == transform4.name))
					{
						continue;
					}
					ClickButton(transform4);
					UnityRuntimeServices.Update(enumerator4, transform4);
				}
			}
			// A swipe needs a recorded start and a release inside the board, with a vertical
			// travel of more than 20% of screen height. On a 1080-pixel screen the limit is 216: a
			// drop of 300 pixels moves one card back and a rise of 300 moves one forward.
			if (posY > 0f && area.guiTexture.HitTest(UnityEngine.Input.mousePosition))
			{
				if (UnityEngine.Input.mousePosition.y - posY < (float)UnityEngine.Screen.height * -0.2f)
				{
					if (cardCount > 0)
					{
						AudioScript.ClickPlay();
						cardCount = checked(cardCount - 1);
						SetCard();
					}
				}
				else if (UnityEngine.Input.mousePosition.y - posY > (float)UnityEngine.Screen.height * 0.2f && cardCount < checked(storeAllWeapon.Count - 1))
				{
					AudioScript.ClickPlay();
					cardCount = checked(cardCount + 1);
					SetCard();
				}
			}
			// Resetting both fields here stops the next release from reusing an old press.
			selectButtonName = string.Empty;
			posY = 0f;
		}
	}

	/// <summary>
	/// Handles every touch in the frame in index order, but all touches share selectButtonName and
	/// posY. A second finger's Began therefore replaces the first finger's button and drag start.
	/// Only the Began and Ended phases change anything.
	/// </summary>
	public virtual void TouchUpdate()
	{
		int num = default(int);
		int num2 = default(int);
		int touchCount = UnityEngine.Input.touchCount;
		num2 = 0;
		while (num2 < touchCount)
		{
			Touch touch = UnityEngine.Input.GetTouch(num2);
			Vector2 position = touch.position;
			if (touch.phase == TouchPhase.Began)
			{
				Transform transform;
				System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(thisTransfrom);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					transform = (Transform)current;
					// Same qualifying test as the mouse path, using the touch position.
					if (transform.tag != "Button" || !transform.gameObject.active || !transform.guiTexture.enabled || !transform.guiTexture.HitTest(position))
					{
						continue;
					}
					selectButtonName = transform.name;
					UnityRuntimeServices.Update(enumerator, transform);
				}
				num = 0;
				for (int length = Obj_Card.Length; num < length; num = checked(num + 1))
				{
					Transform transform2;
					System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(Obj_Card[num].transform);
					while (enumerator2.MoveNext())
					{
						object current2 = enumerator2.Current;
						transform2 = (Transform)current2;
						if (transform2.tag != "Button" || !transform2.gameObject.active || !transform2.guiTexture.enabled || !transform2.guiTexture.HitTest(position))
						{
							continue;
						}
						selectButtonName = transform2.name;
						UnityRuntimeServices.Update(enumerator2, transform2);
					}
				}
				// The swipe is armed only for touches that begin over the board.
				if (area.guiTexture.HitTest(position))
				{
					posY = position.y;
				}
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				Transform transform3;
				System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(thisTransfrom);
				while (enumerator3.MoveNext())
				{
					object current3 = enumerator3.Current;
					transform3 = (Transform)current3;
					if (transform3.tag != "Button" || !transform3.gameObject.active || !transform3.guiTexture.enabled || !transform3.guiTexture.HitTest(position) || !(selectButtonName == transform3.name))
					{
						continue;
					}
					ClickButton(transform3);
					UnityRuntimeServices.Update(enumerator3, transform3);
				}
				num = 0;
				for (int length2 = Obj_Card.Length; num < length2; num = checked(num + 1))
				{
					Transform transform4;
					System.Collections.IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(Obj_Card[num].transform);
					while (enumerator4.MoveNext())
					{
						object current4 = enumerator4.Current;
						transform4 = (Transform)current4;
						if (transform4.tag != "Button" || !transform4.gameObject.active || !transform4.guiTexture.enabled || !transform4.guiTexture.HitTest(position) || !(selectButtonName == transform4.name))
						{
							continue;
						}
						ClickButton(transform4);
						UnityRuntimeServices.Update(enumerator4, transform4);
					}
				}
				// Swipe test measured from the Began height. Moving more than 20% of screen height
				// down goes to the previous card, and moving up goes to the next, within the same
				// bounds as the arrow buttons.
				if (posY > 0f && area.guiTexture.HitTest(position))
				{
					if (position.y - posY < (float)UnityEngine.Screen.height * -0.2f)
					{
						if (cardCount > 0)
						{
							AudioScript.ClickPlay();
							cardCount = checked(cardCount - 1);
							SetCard();
						}
					}
					else if (position.y - posY > (float)UnityEngine.Screen.height * 0.2f && cardCount < checked(storeAllWeapon.Count - 1))
					{
						AudioScript.ClickPlay();
						cardCount = checked(cardCount + 1);
						SetCard();
					}
				}
				// Both fields are cleared after every ended touch, whether or not anything was
				// clicked.
				selectButtonName = string.Empty;
				posY = 0f;
			}
			num2 = checked(num2 + 1);
		}
	}

	/// <summary>
	/// Acts on a released button, chosen by its name. Card buttons turn the slot digit at the end
	/// of a name into a list index by adding cardCount.
	/// </summary>
	public virtual void ClickButton(Transform OBJ)
	{
		int num = default(int);
		string name = OBJ.name;
		// Back button: sends "ShowStage" to the state machine and changes nothing else here.
		if (name == "B_Back")
		{
			AudioScript.ClickPlay();
			behavior.Fsm.Event("ShowStage");
		}
		else if (name == "Arrow_001")
		{
			if (cardCount > 0)
			{
				AudioScript.ClickPlay();
				cardCount = checked(cardCount - 1);
				SetCard();
			}
		}
		else if (name == "Arrow_002")
		{
			if (cardCount < checked(storeAllWeapon.Count - 1))
			{
				AudioScript.ClickPlay();
				cardCount = checked(cardCount + 1);
				SetCard();
			}
		}
		else if (name == "bar_Buy0" || name == "bar_Buy1" || name == "bar_Buy2")
		{
			AudioScript.ClickPlay();
			num = checked(cardCount + int.Parse(OBJ.name.Substring(OBJ.name.Length - 1, 1)));
			SelectWeapon = (storeAllWeapon[num] as Weapon);
			if (SelectWeapon.gold > controllScript.GetGold())
			{
				m_popupscript.moneyPopup(m_popUpState.money, checked(controllScript.GetGold() - SelectWeapon.gold));
			}
			else
			{
				m_popupscript.moneyPopup(m_popUpState.buy, SelectWeapon.gold);
			}
		}
		else if (name == "bar_Update0" || name == "bar_Update1" || name == "bar_Update2" || name == "bar_Health0" || name == "bar_Health1" || name == "bar_Health2")
		{
			AudioScript.ClickPlay();
			num = checked(cardCount + int.Parse(OBJ.name.Substring(OBJ.name.Length - 1, 1)));
			SelectWeapon = (storeAllWeapon[num] as Weapon);
			if (SelectWeapon.gold > controllScript.GetGold())
			{
				m_popupscript.moneyPopup(m_popUpState.money, checked(controllScript.GetGold() - SelectWeapon.gold));
			}
			else
			{
				m_popupscript.moneyPopup(m_popUpState.buy, SelectWeapon.gold);
			}
		}
		else if (name == "button_Equip0" || name == "button_Equip1" || name == "button_Equip2")
		{
			AudioScript.ClickPlay();
			num = checked(cardCount + int.Parse(OBJ.parent.name.Substring(OBJ.parent.name.Length - 1, 1)));
			SelectWeapon = (storeAllWeapon[num] as Weapon);
			weaponS.ChangeWeapon(SelectWeapon);
			SetValueAll();
		}
		else if (name == "WS_001")
		{
			AudioScript.ClickPlay();
			Bullet bullet = weaponS.getBullet(currentWeapon.Sword.code);
			if (currentWeapon.Sword.balls < 100)
			{
				if (bullet.gold > controllScript.GetGold())
				{
					m_popupscript.moneyPopup(m_popUpState.money, checked(controllScript.GetGold() - bullet.gold));
					return;
				}
				controllScript.SetGold(checked(bullet.gold * -1));
				weaponS.AddBullet(bullet);
				SetValueAll();
			}
		}
		else if (name == "WS_002")
		{
			AudioScript.ClickPlay();
			Bullet bullet2 = weaponS.getBullet(currentWeapon.Gun.code);
			if (currentWeapon.Gun.balls < checked(bullet2.balls * 10))
			{
				if (bullet2.gold > controllScript.GetGold())
				{
					m_popupscript.moneyPopup(m_popUpState.money, checked(controllScript.GetGold() - bullet2.gold));
					return;
				}
				controllScript.SetGold(checked(bullet2.gold * -1));
				weaponS.AddBullet(bullet2);
				SetValueAll();
			}
		}
	}

	/// <summary>
	/// Writes val right to left into children "Number_0", "Number_1" and on, so Number_0 holds the
	/// last character. For "305" with five children, Number_0 to Number_2 show 5, 0 and 3, and
	/// Number_3 and Number_4 are hidden. Extra leading characters beyond the child count are not
	/// drawn. Apart from '/', which uses img_Num[10], each character must parse as an int.
	/// </summary>
	public virtual void SetNumber(Transform Obj, string val)
	{
		Transform transform = null;
		for (int i = 0; i < Obj.childCount; i = checked(i + 1))
		{
			transform = Obj.FindChild(RuntimeServices.op_Addition("Number_", i));
			if (i < val.Length)
			{
				string text = val.Substring(checked(val.Length - 1 - i), 1);
				if (text == "/")
				{
					transform.guiTexture.texture = img_Num[10];
				}
				else
				{
					int num = int.Parse(text);
					transform.guiTexture.texture = img_Num[num];
				}
				transform.guiTexture.enabled = true;
			}
			else
			{
				transform.guiTexture.enabled = false;
			}
		}
	}

	/// <summary>
	/// The order matters: initWeapon refreshes storeAllWeapon and currentWeapon, which SetCard and
	/// SetPlayerWeapon then read.
	/// </summary>
	public virtual void SetValueAll()
	{
		initWeapon();
		SetCard();
		SetPlayerWeapon();
		SetNumber(Obj_Gold, controllScript.GetGold().ToString());
	}

	/// <summary>
	/// Fills the three slots from storeAllWeapon starting at cardCount, choosing the visible bar,
	/// price, pips and equip button from each entry's state. Each branch sets the active state of
	/// every bar it uses, because slots are reused as the window scrolls.
	/// </summary>
	public virtual void SetCard()
	{
		for (int i = 0; i < 3; i = checked(i + 1))
		{
			int num = checked(i + cardCount);
			// Slots past the end of the list are switched off with all their children.
			if (num >= storeAllWeapon.Count)
			{
				Obj_Card[i].SetActiveRecursively(false);
				continue;
			}
			Weapon weapon = storeAllWeapon[num] as Weapon;
			Obj_Card[i].active = true;
			// The weapon's Level string as a number; it lights that many upgrade pips in the Have
			// and Equip layouts.
			int num2 = int.Parse(weapon.Level);
			Transform transform = null;
			transform = Obj_Card[i].transform.FindChild("W");
			transform.guiTexture.texture = weapon.img.on;
			transform.gameObject.active = true;
			Transform transform2 = null;
			switch (weapon.state)
			{
			// Locked: all action bars and the equip button are hidden and the image shows its off
			// texture. The locked bar is untagged so it never qualifies as a button. Characters 0
			// and 2 of weapon.unlock are each read as a digit d and shown with img_Num2[d - 1], so
			// a 1 uses index 0.
			case wState.Lock:
				transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
				transform2.gameObject.SetActiveRecursively(false);
				transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Buy", i));
				transform2.gameObject.SetActiveRecursively(false);
				transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Update", i));
				transform2.gameObject.SetActiveRecursively(false);
				transform2 = Obj_Card[i].transform.FindChild("bar_Locked");
				transform2.gameObject.SetActiveRecursively(true);
				transform2.tag = "Untagged";
				transform.guiTexture.texture = weapon.img.off;
				transform2.FindChild("text_1").guiTexture.texture = img_Num2[checked(int.Parse(weapon.unlock.Substring(0, 1)) - 1)];
				transform2.FindChild("text_2").guiTexture.texture = img_Num2[checked(int.Parse(weapon.unlock.Substring(2, 1)) - 1)];
				Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("button_Equip", i)).gameObject.SetActiveRecursively(false);
				break;
			// Available but not held: codes beginning with "P" show the "bar_Health" bar and all
			// others the "bar_Buy" bar. Either one is tagged "Button" with its price shown, and
			// the equip button stays hidden.
			case wState.Open:
				transform2 = Obj_Card[i].transform.FindChild("bar_Locked");
				transform2.gameObject.SetActiveRecursively(false);
				transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Update", i));
				transform2.gameObject.SetActiveRecursively(false);
				if (weapon.code.StartsWith("P"))
				{
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Buy", i));
					transform2.gameObject.SetActiveRecursively(false);
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
					transform2.gameObject.active = true;
					transform2.tag = "Button";
				}
				else
				{
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
					transform2.gameObject.SetActiveRecursively(false);
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Buy", i));
					transform2.gameObject.active = true;
					transform2.tag = "Button";
					transform = transform2.FindChild("text_W");
					transform.guiTexture.texture = card_txt[num];
					transform.gameObject.active = true;
				}
				transform = transform2.FindChild("press");
				transform.gameObject.active = true;
				transform = transform2.FindChild("Price");
				transform.gameObject.SetActiveRecursively(true);
				SetNumber(transform, weapon.gold.ToString());
				Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("button_Equip", i)).gameObject.SetActiveRecursively(false);
				break;
			// Held, not equipped. "P" codes show an untagged health bar with no price and no equip
			// button. Other codes show the upgrade bar, which is untagged with "Max" at Level "10"
			// and otherwise clickable with its price. Their equip button is tagged clickable, and
			// initButton runs when it is already active.
			case wState.Have:
			{
				transform2 = Obj_Card[i].transform.FindChild("bar_Locked");
				transform2.gameObject.SetActiveRecursively(false);
				transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Buy", i));
				transform2.gameObject.SetActiveRecursively(false);
				if (weapon.code.StartsWith("P"))
				{
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Update", i));
					transform2.gameObject.SetActiveRecursively(false);
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
					transform2.gameObject.active = true;
					transform2.tag = "Untagged";
					transform2.FindChild("Price").gameObject.SetActiveRecursively(false);
					Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("button_Equip", i)).gameObject.SetActiveRecursively(false);
				}
				else
				{
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
					transform2.gameObject.SetActiveRecursively(false);
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Update", i));
					transform2.gameObject.active = true;
					if (weapon.Level == "10")
					{
						transform2.tag = "Untagged";
						transform2.FindChild("Price").gameObject.SetActiveRecursively(false);
						transform2.FindChild("Max").gameObject.active = true;
					}
					else
					{
						transform2.tag = "Button";
						transform = transform2.FindChild("Price");
						transform.gameObject.SetActiveRecursively(true);
						SetNumber(transform, weapon.gold.ToString());
						transform2.FindChild("Max").gameObject.active = false;
					}
					transform = transform2.FindChild("text_W");
					transform.guiTexture.texture = card_txt[num];
					transform.gameObject.active = true;
					transform = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("button_Equip", i));
					transform.tag = "Button";
					if (!transform.gameObject.active)
					{
						transform.gameObject.active = true;
					}
					else
					{
						transform.GetComponent<a_ButtonScript>().initButton();
					}
				}
				// transform2 is whichever bar the branch above left visible, so its "press" and
				// "Upgrade" children belong to that bar.
				transform = transform2.FindChild("press");
				transform.gameObject.active = true;
				transform = transform2.FindChild("Upgrade");
				transform.gameObject.SetActiveRecursively(true);
				// Lights the first num2 pip children and dims the rest: Level "4" with ten pips
				// lights four.
				for (int j = 0; j < transform.childCount; j = checked(j + 1))
				{
					if (j < num2)
					{
						transform.GetChild(j).guiTexture.enabled = true;
					}
					else
					{
						transform.GetChild(j).guiTexture.enabled = false;
					}
				}
				break;
			}
			// Equipped: same bars as the Have layout. The equip button is then shown for every
			// code but untagged, so pressing it again does nothing.
			case wState.Equip:
			{
				transform2 = Obj_Card[i].transform.FindChild("bar_Locked");
				transform2.gameObject.SetActiveRecursively(false);
				transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Buy", i));
				transform2.gameObject.SetActiveRecursively(false);
				if (weapon.code.StartsWith("P"))
				{
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Update", i));
					transform2.gameObject.SetActiveRecursively(false);
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
					transform2.gameObject.active = true;
					transform2.tag = "Untagged";
					transform2.FindChild("Price").gameObject.SetActiveRecursively(false);
				}
				else
				{
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Health", i));
					transform2.gameObject.SetActiveRecursively(false);
					transform2 = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("bar_Update", i));
					transform2.gameObject.active = true;
					if (weapon.Level == "10")
					{
						transform2.tag = "Untagged";
						transform2.FindChild("Price").gameObject.SetActiveRecursively(false);
						transform2.FindChild("Max").gameObject.active = true;
					}
					else
					{
						transform2.tag = "Button";
						transform = transform2.FindChild("Price");
						transform.gameObject.SetActiveRecursively(true);
						SetNumber(transform, weapon.gold.ToString());
						transform2.FindChild("Max").gameObject.active = false;
					}
					transform = transform2.FindChild("text_W");
					transform.guiTexture.texture = card_txt[num];
					transform.gameObject.active = true;
				}
				transform = transform2.FindChild("press");
				transform.gameObject.active = true;
				transform = transform2.FindChild("Upgrade");
				transform.gameObject.SetActiveRecursively(true);
				for (int k = 0; k < transform.childCount; k = checked(k + 1))
				{
					if (k < num2)
					{
						transform.GetChild(k).guiTexture.enabled = true;
					}
					else
					{
						transform.GetChild(k).guiTexture.enabled = false;
					}
				}
				transform = Obj_Card[i].transform.FindChild(RuntimeServices.op_Addition("button_Equip", i));
				transform.tag = "Untagged";
				if (!transform.gameObject.active)
				{
					transform.gameObject.active = true;
				}
				else
				{
					transform.GetComponent<a_ButtonScript>().initButton();
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Redraws the two ammo panels from currentWeapon, so currentWeapon must be set by initWeapon
	/// first. Each panel shows its refill price while under its cap and "Max" with an untagged
	/// panel at the cap.
	/// </summary>
	public virtual void SetPlayerWeapon()
	{
		Bullet bullet = null;
		Transform transform = null;
		bullet = weaponS.getBullet(currentWeapon.Sword.code);
		if (currentWeapon.Sword.balls >= 100)
		{
			Obj_S_Val.tag = "Untagged";
			Obj_S_Val.transform.FindChild("Gold").gameObject.SetActiveRecursively(false);
			Obj_S_Val.transform.FindChild("Max").gameObject.SetActiveRecursively(true);
		}
		else
		{
			Obj_S_Val.tag = "Button";
			transform = Obj_S_Val.transform.FindChild("Gold");
			transform.gameObject.SetActiveRecursively(true);
			SetNumber(transform, bullet.gold.ToString());
			Obj_S_Val.transform.FindChild("Max").gameObject.SetActiveRecursively(false);
		}
		SetNumber(Obj_S_Val.transform.FindChild("Value"), currentWeapon.Sword.balls.ToString());
		bullet = weaponS.getBullet(currentWeapon.Gun.code);
		// Gun ammo is shown as "rounds in pack / spare packs". With a pack of 30, 75 balls gives
		// 15/2. An exact multiple shows a full pack and one fewer spare, so 90 gives 30/2 rather
		// than 0/3, and 0 balls gives 0/0.
		int num = currentWeapon.Gun.balls / bullet.balls;
		int num2 = currentWeapon.Gun.balls % bullet.balls;
		if (currentWeapon.Gun.balls > 0 && num2 == 0)
		{
			num = checked(num - 1);
			num2 = bullet.balls;
		}
		// Cap of ten packs, matching the WS_002 refill check in ClickButton.
		if (currentWeapon.Gun.balls >= checked(bullet.balls * 10))
		{
			Obj_G_Val.tag = "Untagged";
			Obj_G_Val.transform.FindChild("Gold").gameObject.SetActiveRecursively(false);
			Obj_G_Val.transform.FindChild("Max").gameObject.SetActiveRecursively(true);
		}
		else
		{
			Obj_G_Val.tag = "Button";
			transform = Obj_G_Val.transform.FindChild("Gold");
			transform.gameObject.SetActiveRecursively(true);
			SetNumber(transform, bullet.gold.ToString());
			Obj_G_Val.transform.FindChild("Max").gameObject.SetActiveRecursively(false);
		}
		SetNumber(Obj_G_Val.transform.FindChild("Value").transform, RuntimeServices.op_Addition(RuntimeServices.op_Addition(num2, "/"), num));
	}

	/// <summary>
	/// Reloads the list, the loadout and the player level, then gives every entry a state. Entries
	/// for which weaponS.getCodeCheck returns a record become Equip or Have. The rest become Open
	/// or Lock from a per-level table of codes and Level thresholds. A final pass marks
	/// lower-numbered "P" entries as Have when an Item is equipped.
	/// </summary>
	public virtual void initWeapon()
	{
		storeAllWeapon = weaponS.getWeaponAll_2();
		currentWeapon = weaponS.getPlayerWeapon();
		playerLevel = controllScript.GetLevel();
		int num = default(int);
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(storeAllWeapon);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			Weapon weapon = (Weapon)current;
			// A non-null result switches to the getNextGrade weapon when one exists. That object's
			// balls are copied from the returned record, and its state is set to Equip when its
			// code matches the sword, gun or item, or to Have otherwise.
			Weapon weapon2 = weaponS.getCodeCheck(weapon.code);
			UnityRuntimeServices.Update(enumerator, weapon);
			if (weapon2 != null)
			{
				Weapon nextGrade = weaponS.getNextGrade(weapon2);
				if (nextGrade != null)
				{
					weapon = nextGrade;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				weapon.balls = weapon2.balls;
				UnityRuntimeServices.Update(enumerator, weapon);
				if (currentWeapon.Sword.code == weapon.code)
				{
					weapon.state = wState.Equip;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (currentWeapon.Gun.code == weapon.code)
				{
					weapon.state = wState.Equip;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (currentWeapon.Item != null && currentWeapon.Item.code == weapon.code)
				{
					weapon.state = wState.Equip;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else
				{
					weapon.state = wState.Have;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				continue;
			}
			// From player level 6 up every remaining entry is Open. Below that, each level lists
			// codes that are always Open, always Locked, or Locked only when the entry's Level
			// exceeds a limit. At level 5, G03 with Level "4" is Locked and with Level "3" is
			// Open. Codes missing from a level's list keep the state they already had.
			num = default(int);
			if (playerLevel >= 6)
			{
				weapon.state = wState.Open;
				UnityRuntimeServices.Update(enumerator, weapon);
				continue;
			}
			if (playerLevel == 5)
			{
				string code = weapon.code;
				UnityRuntimeServices.Update(enumerator, weapon);
				if (code == "G03")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 3)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "G02" || code == "G01" || code == "G00")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "S00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 8)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "D00" || code == "P00" || code == "P01" || code == "P02")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				continue;
			}
			if (playerLevel == 4)
			{
				string code = weapon.code;
				UnityRuntimeServices.Update(enumerator, weapon);
				if (code == "G03")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "G02")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 8)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "G01" || code == "G00")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "S00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 6)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "D00" || code == "P00" || code == "P01")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "P02")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				continue;
			}
			if (playerLevel == 3)
			{
				string code = weapon.code;
				UnityRuntimeServices.Update(enumerator, weapon);
				if (code == "G03")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "G02")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 0)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "G01" || code == "G00")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "S00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 3)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "D00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 8)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "P00" || code == "P01")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "P02")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				continue;
			}
			if (playerLevel == 2)
			{
				string code = weapon.code;
				UnityRuntimeServices.Update(enumerator, weapon);
				if (code == "G03" || code == "G02")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "G01")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 4)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "G00")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "S00")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "D00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 6)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "P00")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "P01" || code == "P02")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				continue;
			}
			if (playerLevel <= 1)
			{
				string code = weapon.code;
				UnityRuntimeServices.Update(enumerator, weapon);
				if (code == "G03" || code == "G02" || code == "G01")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "G00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 7)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "S00")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "D00")
				{
					num = int.Parse(weapon.Level);
					UnityRuntimeServices.Update(enumerator, weapon);
					if (num > 3)
					{
						weapon.state = wState.Lock;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
					else
					{
						weapon.state = wState.Open;
						UnityRuntimeServices.Update(enumerator, weapon);
					}
				}
				else if (code == "P00")
				{
					weapon.state = wState.Open;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
				else if (code == "P01" || code == "P02")
				{
					weapon.state = wState.Lock;
					UnityRuntimeServices.Update(enumerator, weapon);
				}
			}
		}
		// With no item equipped the "P" entries keep the states set above.
		if (currentWeapon.Item == null)
		{
			return;
		}
		// Reads the two digits after the first character of the item's code. Every "P" entry with
		// a smaller number becomes Have; an item "P02" marks P00 and P01, even if the loop above
		// set them to Open or Lock.
		num = int.Parse(currentWeapon.Item.code.Substring(1, 2));
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(storeAllWeapon);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			Weapon weapon3 = (Weapon)current2;
			if (weapon3.code.StartsWith("P"))
			{
				int num2 = int.Parse(weapon3.code.Substring(1, 2));
				UnityRuntimeServices.Update(enumerator2, weapon3);
				if (num > num2)
				{
					weapon3.state = wState.Have;
					UnityRuntimeServices.Update(enumerator2, weapon3);
				}
			}
		}
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Caches the transform before anything that uses it, and activates each direct child. "Gold",
	/// "WS_001" and "WS_002" are activated with all their descendants, while other children
	/// activate only themselves. Each time the screen is shown it starts at the first entry with
	/// fresh data.
	/// </summary>
	public virtual void OnEnable()
	{
		thisTransfrom = base.transform;
		Transform transform;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(thisTransfrom);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			transform = (Transform)current;
			string name = transform.name;
			UnityRuntimeServices.Update(enumerator, transform);
			if (name == "Gold" || name == "WS_001" || name == "WS_002")
			{
				transform.gameObject.SetActiveRecursively(true);
				UnityRuntimeServices.Update(enumerator, transform);
			}
			else
			{
				transform.gameObject.active = true;
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
		cardCount = 0;
		SetValueAll();
	}

	/// <summary>
	/// Clearing the cache means thisTransfrom is unset until the next OnEnable.
	/// </summary>
	public virtual void OnDisable()
	{
		thisTransfrom = null;
	}

	/// <summary>
	/// Debug-only button that adds 100 gold and redraws, using the same signed SetGold change as
	/// the refills.
	/// </summary>
	public virtual void OnGUI()
	{
		if (controllScript.isDebug && GUI.Button(new Rect((float)UnityEngine.Screen.width * 0.5f, 0f, (float)UnityEngine.Screen.width * 0.1f, 50f), "Gold +100"))
		{
			controllScript.SetGold(100);
			SetValueAll();
		}
	}
}
