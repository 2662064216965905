/*
 * Runs a stage-select screen: a strip of pages (Obj_Stage) is swiped sideways and snaps to a page,
 * with indicator dots, a per-page title texture and a digit display of the player's gold. Tapping
 * a stage button opens a sub-panel whose step buttons take their look and tappability from that
 * stage's character array. Picking a step writes "stage-step" to PlayerPrefs and sends an event to
 * the PlayMaker FSM. Update feeds input through TouchUpdate, which shares pos, beforepos,
 * This_page, before_page and _SelectStage with ClickButton, SetPage and the sub-panel methods;
 * MouseUpdate does the same work for the mouse. OnEnable must run first, since it fills
 * this_transform, childcount and Arr_stage.
 */
using UnityEngine;

[System.Serializable]
public partial class stageScript : MonoBehaviour
{
	/// <summary>
	/// Receives the FSM events "ShowMain", "ShowStore", "ShowHelp" and "GoPlay" that move the game
	/// to other screens.
	/// </summary>
	public PlayMakerFSM behavior;

    /// <summary>
    /// One entry per stage, each coerced to a char[] of step states in ShowSub and read at index
    /// stage - 1; it is filled in OnEnable.
    /// </summary>
    private UnityScript.Lang.Array Arr_stage;
	public Transform Obj_Stage;
	public Texture2D[] img_Stage = new Texture2D[5];
    public GameObject Obj_sub;
    public GUITexture[] Obj_page = new GUITexture[4];
    public Texture2D[] img_point = new Texture2D[2];
    public GUITexture Obj_txt;
    public Texture2D[] img_txt = new Texture2D[4];
    public Transform Obj_Gold;
    public Texture2D[] img_Num = new Texture2D[10];
    /// <summary>
    /// 0 while no sub-panel is open; otherwise the stage number, 1 to 4, whose panel is showing,
    /// which also forms the first half of the "stage-step" string.
    /// </summary>
    private int _SelectStage;
    private int _state;
    private int childcount;
    private Transform this_transform;
    /// <summary>
    /// Screen x at the moment of press; compared with the release x to tell a tap from a swipe and
    /// to find the swipe direction.
    /// </summary>
    private float pos;
    /// <summary>
    /// Strip x at press, used as the drag origin; on release it is reused to hold the distance
    /// scrolled.
    /// </summary>
    private float beforepos;
    /// <summary>
    /// Width of one page in the strip's local x units; page n rests at x = -n * size.
    /// </summary>
    private float size = 0.527f;
    /// <summary>
    /// Last page for which the click sound played and the sub-panel was closed, so a swipe that
    /// lands on the same page stays silent.
    /// </summary>
    private int before_page;
    /// <summary>
    /// Current page; it also indexes Obj_page and img_txt, so it must stay below both their
    /// lengths.
    /// </summary>
    private int This_page;

    public virtual void Update()
    {
        // 2D native version uses touch input
        TouchUpdate();
    }

    public virtual void MouseUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            beforepos = Obj_Stage.localPosition.x;
            pos = Input.mousePosition.x;
        }
        else if (Input.GetMouseButton(0))
        {
            // Drag offset is measured in screen widths: on a 1000 px screen a 500 px drag moves
            // the strip 0.5, just short of one page.
            float x = beforepos + (Input.mousePosition.x - pos) / Screen.width;
            Vector3 stagePos = Obj_Stage.localPosition;
            stagePos.x = x;
            Obj_Stage.localPosition = stagePos;
            if (Obj_sub.active)
            {
                Vector3 subPos = Obj_sub.transform.localPosition;
                subPos.x = (Input.mousePosition.x - pos) / Screen.width;
                Obj_sub.transform.localPosition = subPos;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Vector3 subPos = Obj_sub.transform.localPosition;
            subPos.x = 0;
            Obj_sub.transform.localPosition = subPos;
            beforepos = Obj_Stage.localPosition.x;
            if (beforepos > 0)
            {
                This_page = 0;
            }
            else
            {
                beforepos *= -1;
                // The scrolled distance divided by page width, then truncated, gives the page; a
                // leftward swipe moves on to the next page once more than 20% of a page is passed.
                This_page = (int)(beforepos / size);
                if (Input.mousePosition.x < pos && (beforepos % size) > (size * 0.2f))
                    This_page += 1;
                if (This_page > (childcount - 1))
                    This_page = (childcount - 1);
            }
            if (before_page != This_page)
            {
                AudioScript.ClickPlay();
                before_page = This_page;
                HiddenSub();
            }
            SetPage();
            if (_SelectStage == 0)
            {
                // A release within 5% of the screen width of the press counts as a tap, so swipes
                // do not press page buttons.
                if (Mathf.Abs(pos - Input.mousePosition.x) < (Screen.width * 0.05f))
                {
                    foreach (Transform child in Obj_Stage)
                    {
                        if (child.tag == "Button" && child.guiTexture.HitTest(Input.mousePosition))
                            ClickButton(child);
                    }
                }
            }
            else
            {
                if (Mathf.Abs(pos - Input.mousePosition.x) < (Screen.width * 0.05f))
                {
                    foreach (Transform child in Obj_sub.transform)
                    {
                        if (child.tag == "Button" && child.guiTexture.HitTest(Input.mousePosition))
                            ClickButton(child);
                    }
                }
            }
            foreach (Transform child in this_transform)
            {
                if (child.tag == "Button" && child.guiTexture.enabled && child.guiTexture.HitTest(Input.mousePosition))
                    ClickButton(child);
            }
        }
    }

    /// <summary>
    /// Handles only the first touch, and only its Began, Moved and Ended phases; a canceled touch
    /// leaves the strip where it was dragged.
    /// </summary>
    public virtual void TouchUpdate()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector2 touchPos = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                beforepos = Obj_Stage.localPosition.x;
                pos = touchPos.x;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // Same mapping as the mouse path: the strip follows the finger by the drag
                // distance as a fraction of the screen width.
                float x = beforepos + (touchPos.x - pos) / Screen.width;
                Vector3 stagePos = Obj_Stage.localPosition;
                stagePos.x = x;
                Obj_Stage.localPosition = stagePos;
                // The open sub-panel moves by the drag offset alone and is snapped back to x = 0
                // when the finger lifts.
                if (Obj_sub.active)
                {
                    Vector3 subPos = Obj_sub.transform.localPosition;
                    subPos.x = (touchPos.x - pos) / Screen.width;
                    Obj_sub.transform.localPosition = subPos;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                Vector3 subPos = Obj_sub.transform.localPosition;
                subPos.x = 0;
                Obj_sub.transform.localPosition = subPos;
                beforepos = Obj_Stage.localPosition.x;
                // Dragged right past the first page, so it snaps back to page 0.
                if (beforepos > 0)
                {
                    This_page = 0;
                }
                else
                {
                    beforepos *= -1;
                    // Example with size 0.527: released at x = -0.7 gives 0.7 / 0.527 → page 1
                    // with 0.173 left over; that is more than 0.1054, so a leftward swipe goes to
                    // page 2. Released at -0.6, the remainder 0.073 keeps page 1.
                    This_page = (int)(beforepos / size);
                    if (touchPos.x < pos && (beforepos % size) > (size * 0.2f))
                        This_page += 1;
                    // Clamps to the last page, so a swipe past the end shows the final page.
                    if (This_page > (childcount - 1))
                        This_page = (childcount - 1);
                }
                if (before_page != This_page)
                {
                    AudioScript.ClickPlay();
                    before_page = This_page;
                    HiddenSub();
                }
                SetPage();
                // With no sub-panel open, taps go to the stage buttons on the strip; otherwise
                // they go only to the open panel's step buttons.
                if (_SelectStage == 0)
                {
                    if (Mathf.Abs(pos - touchPos.x) < (Screen.width * 0.05f))
                    {
                        foreach (Transform child in Obj_Stage)
                        {
                            if (child.tag == "Button" && child.guiTexture.HitTest(touchPos))
                                ClickButton(child);
                        }
                    }
                }
                else
                {
                    if (Mathf.Abs(pos - touchPos.x) < (Screen.width * 0.05f))
                    {
                        foreach (Transform child in Obj_sub.transform)
                        {
                            if (child.tag == "Button" && child.guiTexture.HitTest(touchPos))
                                ClickButton(child);
                        }
                    }
                }
                // Fixed buttons under this object are checked on every release, even after a
                // swipe, but only if their texture is enabled, and not once a step above has
                // switched this page off.
                if (this_transform != null)
                    foreach (Transform child in this_transform)
                    {
                        if (child.tag == "Button" && child.guiTexture.enabled && child.guiTexture.HitTest(touchPos))
                            ClickButton(child);
                    }
            }
        }
    }

    public virtual void OnEnable()
    {
        // This_page is not reset here, so the screen reopens on the page it last showed;
        // childcount must be set before SetPage and the arrows use it.
        this_transform = transform;
        childcount = Obj_Stage.childCount;
        Arr_stage = controllScript.GetStage();
        SetPage();
        SetGold();
        HiddenSub();
    }

    public virtual void OnDisable()
    {
        HiddenSub();
        // Cleared here; the fixed-button loop on release is skipped until OnEnable sets it
        // again.
        this_transform = null;
    }

    /// <summary>
    /// Dispatches by the tapped object's name; names not listed do nothing.
    /// </summary>
    public virtual void ClickButton(Transform OBJ)
    {
        string _OBJ_Name = OBJ.name;
        switch (_OBJ_Name)
        {
            case "B_Back":
                AudioScript.ClickPlay();
                behavior.Fsm.Event("ShowMain");
                break;
            case "B_Shop":
                AudioScript.ClickPlay();
                behavior.Fsm.Event("ShowStore");
                break;
            case "Arrow_L":
                // The arrows move one page within 0 to childcount - 1 and close any open sub-panel
                // before repositioning.
                if (This_page > 0)
                {
                    This_page -= 1;
                    HiddenSub();
                    AudioScript.ClickPlay();
                    SetPage();
                }
                break;
            case "Arrow_R":
                if (This_page < (childcount - 1))
                {
                    This_page += 1;
                    HiddenSub();
                    AudioScript.ClickPlay();
                    SetPage();
                }
                break;
            case "Select_001":
                ShowSub(1);
                break;
            case "Select_002":
                ShowSub(2);
                break;
            case "Select_003":
                ShowSub(3);
                break;
            case "Select_004":
                ShowSub(4);
                break;
            case "Select_sub_1":
                // On the first ever tap of step 1, the help screen opens instead of play, with
                // "1-0" stored as the play stage.
                if (!CheckHelp())
                {
                    PlayerPrefs.SetString("playStage", "1-0");
                    behavior.Fsm.Event("ShowHelp");
                }
                else
                {
                    GoPaly(1);
                }
                break;
            case "Select_sub_2":
                GoPaly(2);
                break;
            case "Select_sub_3":
                GoPaly(3);
                break;
            case "Select_sub_4":
                GoPaly(4);
                break;
            case "Select_sub_5":
                GoPaly(5);
                break;
            case "Select_sub_6":
                GoPaly(6);
                break;
        }
    }

    public virtual bool CheckHelp()
    {
        string prefKey_viewHelp = "ViewHelp";
        // "n" is the default when the key is absent; the first call stores "y", so only that call
        // returns false.
        string key = PlayerPrefs.GetString(prefKey_viewHelp, "n");
        if (key == "n")
        {
            PlayerPrefs.SetString(prefKey_viewHelp, "y");
            return false;
        }
        return true;
    }

    public virtual void SetPage()
    {
        for (int i = 0; i < Obj_page.Length; i++)
        {
            // The current page's dot gets img_point[0] and every other dot gets img_point[1].
            if (i == This_page)
                Obj_page[i].guiTexture.texture = img_point[0];
            else
                Obj_page[i].guiTexture.texture = img_point[1];
        }
        // Snaps the strip to the page's rest position, for example page 2 → x = -1.054.
        float sPos = This_page * size * (-1);
        Vector3 stagePos = Obj_Stage.localPosition;
        stagePos.x = sPos;
        Obj_Stage.localPosition = stagePos;
        Obj_txt.texture = img_txt[This_page];
    }

    public virtual void SetGold()
    {
        // Digits are laid out from the right: child i shows the i-th digit from the end, so gold
        // 305 puts 5, 0 and 3 on children 0, 1 and 2 and hides the rest.
        string _gold = controllScript.GetGold().ToString();
        for (int i = 0; i < Obj_Gold.childCount; i++)
        {
            if (i < _gold.Length)
            {
                string _str = _gold.Substring(_gold.Length - 1 - i, 1);
                int _int = int.Parse(_str);
                Obj_Gold.GetChild(i).guiTexture.texture = img_Num[_int];
                Obj_Gold.GetChild(i).guiTexture.color = new Color(0.64f, 0.39f, 0.24f, 0.5f);
                Obj_Gold.GetChild(i).guiTexture.enabled = true;
            }
            else
            {
                Obj_Gold.GetChild(i).guiTexture.enabled = false;
            }
        }
    }

    public virtual void HiddenSub()
    {
        _SelectStage = 0;
        // Guarded because it runs from OnEnable, OnDisable and page changes, where the panel
        // reference may be unset.
        if (Obj_sub != null)
            Obj_sub.SetActiveRecursively(false);
    }

    public virtual void ShowSub(int stage)
    {
        AudioScript.ClickPlay();
        _SelectStage = stage;
        Obj_sub.SetActiveRecursively(true);
        // Stage numbers start at 1, so stage 1 reads entry 0; a value that is not already a char[]
        // goes through the Boo runtime's conversion.
        object buf = Arr_stage[stage - 1];
        if (!(buf is char[])) buf = Boo.Lang.Runtime.RuntimeServices.Coerce(buf, typeof(char[]));
        char[] steps = (char[])buf;
        for (int i = 0; i < steps.Length; i++)
        {
            // Step i maps to the child named "Select_sub_(i+1)", so the panel needs one such child
            // for each character in the stage's array.
            Transform child = Obj_sub.transform.FindChild("Select_sub_" + (i + 1));
            // 'A' locked, 'B' open, 'C' cleared pick img_Stage 0, 1, 2. A locked step is left
            // untagged, so a tap on it is ignored.
            if (steps[i] == 'A')
                child.tag = "Untagged";
            else
                child.tag = "Button";
            child.guiTexture.texture = img_Stage[steps[i] - 'A'];
        }
    }

    public virtual void GoPaly(int sub)
    {
        // Records the choice as "stage-step", for example stage 2, step 3 → "2-3", before the FSM
        // switches to play.
        PlayerPrefs.SetString("playStage", _SelectStage + "-" + sub);
        behavior.Fsm.Event("GoPlay");
        Resources.UnloadUnusedAssets();
    }
}
