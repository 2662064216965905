/*
 * Drives a GUITexture button's image each frame from the play state, the linked Joystick's touch
 * state and, for the jump and run buttons, the spirit value in _TopScript. Outside the play state
 * the button is hidden. The object named weaponChangeBtn instead runs weaponCh, which picks weapon
 * A or B from the joystick's toggle and pushes that choice to weaponManager and _TopScript every
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BtnChangeSc : MonoBehaviour
{
    public Texture[] Textures;
    public Joystick joystick;
    public weaponManager weaponManager;
    private GUITexture thisGui;
    private Transform thisTransform;

    public _TopScript TopS;

    public virtual void Start()
    {
        if (TopS == null)
        {
            // Falls back to the scene object named "_controll" when nothing was assigned in the
            // inspector, so that object must exist with a _TopScript.
            TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
        }

        if (thisTransform == null) thisTransform = transform;
        thisGui = GetComponent<GUITexture>();
    }

    public virtual void textureChange(int idx)
    {
        // idx must be a valid index into Textures; the branches below use 0 to 3, so
        // weaponChangeBtn needs four textures and the others three.
        thisGui.texture = Textures[idx];
    }

    public virtual void Update()
    {
        if (TopS.pState != PlayState.play)
        {
            guiTexture.enabled = false;
            return;
        }

        if (guiTexture.enabled == false) guiTexture.enabled = true;

        if (joystick != null)
        {
            if (thisTransform.name == "JumpJoystick")
            {
                // Below 15 spirit the jump button shows texture 2 whatever the touch state; the
                // run button uses a threshold of 60 instead.
                if (TopS.GetSpirit() < 15)
                {
                    textureChange(2);
                }
                else
                {
                    if (joystick.getisTouch())
                        textureChange(1);
                    else textureChange(0);
                }
            }
            else if (thisTransform.name == "RunJoystick")
            {
                if (TopS.GetSpirit() < 60)
                {
                    textureChange(2);
                }
                else
                {
                    if (joystick.getisTouch())
                        textureChange(1);
                    else textureChange(0);
                }
            }
            else if (thisTransform.name == "weaponChangeBtn")
            {
                // Returns early so the weapon button skips the generic touch/idle texture swap
                // below.
                weaponCh();
                return;
            }
            else
            {
                if (joystick.getisTouch()) textureChange(1);
                else textureChange(0);
            }
        }
    }

    public virtual void weaponCh()
    {
        // Runs every frame, so changedWeapon and SetWeapon are called again each frame, not only
        // when the toggle flips.
        if (joystick.getweaponChange())
        {
            if (joystick.isPress) textureChange(3);
            else textureChange(1);
            if (this.weaponManager != null) this.weaponManager.changedWeapon(0);
            TopS.SetWeapon("B");
        }
        else
        {
            if (this.weaponManager != null) this.weaponManager.changedWeapon(1);
            if (joystick.isPress) textureChange(2);
            else textureChange(0);
            TopS.SetWeapon("A");
        }
    }

    public virtual void Main()
    {
    }
}
