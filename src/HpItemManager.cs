/*
 * Makes a one-shot healing button. On each enable it reads TopS.pballs and maps 30, 50 and 100 to
 * HpItems 0, 1 and 2, showing that item's texture and a filled slot image. Any other value hides
 * the button and shows the empty slot. A touch that begins on the button gives the item's
 * ItemUsePoint to TopS.SetHealth and hides the button. It also sets useFlag, which stops all input
 * handling until the next OnEnable.
 */
using System;
using UnityEngine;

[Serializable]
public class HpItem
{
    public string Name;
    public Texture2D ItemTextures;
    public int ItemUsePoint;
}

[Serializable]
public class HpItemManager : MonoBehaviour
{
    public HpItem[] HpItems;
    public Texture2D[] SlotTextures;
    public GUITexture slotTexture;

    /// <summary>
    /// Overwritten with TopS.pballs in OnEnable before any use.
    /// </summary>
    private int currentItem = 100;

    private int currentUsePont;
    private GUITexture thisGuiTexture;
    private bool isSelect;
    /// <summary>
    /// Cleared only in OnEnable, so one enable allows at most one heal.
    /// </summary>
    private bool useFlag;

    public _TopScript TopS;

    public virtual void OnEnable()
    {
        if (TopS == null)
        {
            TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
        }

        useFlag = false;
        thisGuiTexture = guiTexture;
        // HpItems needs at least three entries and SlotTextures two, with index 0 the empty slot
        // and 1 the filled one.
        currentItem = TopS.pballs;

        switch (currentItem)
        {
            case 30:
                if (!thisGuiTexture.enabled) thisGuiTexture.enabled = true;
                thisGuiTexture.texture = HpItems[0].ItemTextures;
                currentUsePont = HpItems[0].ItemUsePoint;
                slotTexture.guiTexture.texture = SlotTextures[1];
                break;
            case 50:
                if (!thisGuiTexture.enabled) thisGuiTexture.enabled = true;
                thisGuiTexture.texture = HpItems[1].ItemTextures;
                currentUsePont = HpItems[1].ItemUsePoint;
                slotTexture.guiTexture.texture = SlotTextures[1];
                break;
            case 100:
                if (!thisGuiTexture.enabled) thisGuiTexture.enabled = true;
                thisGuiTexture.texture = HpItems[2].ItemTextures;
                currentUsePont = HpItems[2].ItemUsePoint;
                slotTexture.guiTexture.texture = SlotTextures[1];
                break;

            // For example, a pballs value of 40 hides the button, so no touch can hit it.
            default:
                thisGuiTexture.enabled = false;
                slotTexture.guiTexture.texture = SlotTextures[0];
                break;
        }
    }

    public virtual void Update()
    {
        // After a heal, touches are ignored entirely until the component is re-enabled.
        if (useFlag)
            return;
        TouchUpdate();
    }

    public virtual void MouseUpdate()
    {
        // Mouse counterpart of TouchUpdate: a click on the button heals and hides it in the same
        // way.
        if (Input.GetMouseButtonDown(0) && thisGuiTexture.HitTest(Input.mousePosition))
        {
            TopS.SetHealth(currentUsePont);
            thisGuiTexture.enabled = false;
            slotTexture.guiTexture.texture = SlotTextures[0];
            isSelect = true;
            useFlag = true;
        }

        if (Input.GetMouseButtonUp(0)) isSelect = false;
    }

    public virtual void TouchUpdate()
    {
        count = Input.touchCount;
        for (var i = 0; i < count; ++i)
        {
            touch = Input.GetTouch(i);
            touchpos = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                if (!useFlag && transform.guiTexture.HitTest(touchpos))
                {
                    // The button hides and the slot empties right after healing, and useFlag keeps
                    // a second touch in the same frame from healing again.
                    TopS.SetHealth(currentUsePont);
                    thisGuiTexture.enabled = false;
                    slotTexture.guiTexture.texture = SlotTextures[0];
                    useFlag = true;
                    isSelect = true;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // Any touch ending clears isSelect, even one that started elsewhere.
                isSelect = false;
            }
        }
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Scratch fields reused by TouchUpdate on every loop pass.
    /// </summary>
    private int count;
    private Touch touch;
    private Vector3 touchpos;
}
