/*
 * Drives one selectable bug-skin entry in a two-sided list, the right or left side. Init must run
 * first: it fetches the child images by index, tints the background by rarity, fills the label,
 * encodes side and ids into the GameObject name and wires the button to the matching click
 * handler. A press shown through AniButtonDown sets _isSelect. Update then waits for the mouse
 * release and calls AniButtonUp, which routes to onClickRight or onClickLeft. Those handlers
 * report the side and Id to PanelShiftBug.Instance unless _isDisable is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShiftBugModel : MonoBehaviour
{
    public int Id { get; set; }
    public int BugRare { get; set; }
    public int BugSkinId { get; set; }
    public int Number { get; set; }
    public bool IsRight { get; set; }

    public Image imgBug { get; set; }
    public Image imgNoActive { get; set; }
    public Image imgActive { get; set; }
    public Image imgSelect { get; set; }
    public Image imgDisable { get; set; }

    public bool _isActive = false;
    public bool _isInited = false;

    public bool _isSelect = false;
    public bool _isDisable = false;

    private bool _isEnter = false;

    private string splitChar = ";";

    /// <summary>
    /// Once a press is in progress, releasing the left mouse button anywhere ends it through
    /// AniButtonUp.
    /// </summary>
    private void Update()
    {
        if (_isInited)
        {
            if (_isSelect)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    AniButtonUp();
                }
            }
        }
    }

    /// <summary>
    /// Relies on child order: 0 is the inactive background, 1 the active highlight, 2 the select
    /// overlay, 3 the bug image, 4 the label Text and 5 the disable overlay.
    /// </summary>
    public void Init(GameObject content, int bugRare, int bugSkinId, bool _isRight, int id, int number)
    {
        Id = id;
        BugRare = bugRare;
        BugSkinId = bugSkinId;
        IsRight = _isRight;
        Number = number;

        var sprite = SkinManager.Instance.getBugSprite(bugSkinId, bugRare);

        imgBug = this.gameObject.transform.GetChild(3).GetComponent<Image>();
        imgSelect = this.gameObject.transform.GetChild(2).GetComponent<Image>();

        this.imgBug.sprite = sprite;
        this.gameObject.transform.SetParent(content.transform);
        this.gameObject.transform.localScale = Vector3.one;

        imgNoActive = this.gameObject.transform.GetChild(0).GetComponent<Image>();
        var color = this.imgNoActive.color;
        // Rarities 1 to 4 pick a tint whose alpha rises from 0.2 to 0.35, and any other rarity
        // keeps the color the image already had.
        switch (bugRare)
        {
            case 1:
                color = new Color(0.35f, 1f, 0.15f, 0.2f);
                break;
            case 2:
                color = new Color(1f, 1f, 0f, 0.25f);
                break;
            case 3:
                color = new Color(0.14f, 0.75f, 1f, 0.3f);
                break;
            case 4:
                color = new Color(0.93f, 0.16f, 1f, 0.35f);
                break;
        }
        this.imgNoActive.color = color;

        imgActive = this.gameObject.transform.GetChild(1).GetComponent<Image>();
        imgDisable = this.gameObject.transform.GetChild(5).GetComponent<Image>();

        imgActive.gameObject.SetActive(false);
        imgSelect.gameObject.SetActive(false);
        imgDisable.gameObject.SetActive(false);

        // An entry with a count of 0 or 1 starts disabled, so its click handlers do nothing.
        if (Number < 2)
        {
            imgDisable.gameObject.SetActive(true);
            _isDisable = true;
        }

        var name = SkinManager.Instance.getSkinName(bugSkinId, bugRare);
        // A 14-character name keeps its first 10 characters plus "...", giving 13 characters.
        if (name.Length > 10)
        {
            name = name.Substring(0, 10) + "...";
        }

        this.gameObject.transform.GetChild(4).GetComponent<Text>().text = string.Format("{0} <color=#D6B40FFF> ({1}) </color>", name, number.ToString());

        if (_isRight)
        {
            // Prefix 0 marks the right side, so rarity 2 with skin 7 becomes "0;2;7".
            this.gameObject.name = "0" + splitChar + bugRare + splitChar + bugSkinId;
            this.gameObject.GetComponent<Button>().onClick.AddListener(onClickRight);

            // The entry matching the panel's current right id starts highlighted, and _isActive
            // makes the press animations skip it.
            if(id == PanelShiftBug.Instance.curruntRightId)
            {
                this.Active();
                _isActive = true;
            }
        }
        else
        {
            // Prefix 1 marks the left side, with the same layout as the right.
            this.gameObject.name = "1" + splitChar + bugRare + splitChar + bugSkinId;
            this.gameObject.GetComponent<Button>().onClick.AddListener(onClickLeft);

            if (id == PanelShiftBug.Instance.curruntLeftId)
            {
                this.Active();
                _isActive = true;
            }
        }

        _isInited = true;
    }

    public void Disable()
    {
        _isDisable = true;
        this.imgDisable.gameObject.SetActive(true);
    }
    
    public void Enable()
    {
        _isDisable = false;
        this.imgDisable.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignored while disabled; otherwise highlights this entry and tells the panel the right side
    /// picked Id.
    /// </summary>
    public void onClickRight()
    {
        if (!_isDisable)
        {
            Active();
            PanelShiftBug.Instance.onClickShiftBug(true, Id);
        }
    }

    public void onClickLeft()
    {
        if (!_isDisable)
        {
            Active();
            PanelShiftBug.Instance.onClickShiftBug(false, Id);
        }
    }

    /// <summary>
    /// Hides both the highlight and the select overlay but leaves _isActive as it is.
    /// </summary>
    public void DisActive()
    {
        this.imgActive.gameObject.SetActive(false);
        this.imgSelect.gameObject.SetActive(false);
    }

    public void Active()
    {
        this.imgActive.gameObject.SetActive(true);
        this.imgSelect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only an initialized, non-active entry shows the select overlay and sets the flag that Update
    /// watches.
    /// </summary>
    public void AniButtonDown()
    {
        if (_isActive == false)
        {
            if (_isInited)
            {
                imgSelect.gameObject.SetActive(true);
                _isSelect = true;
            }
        }
    }

    public void AniButtonUp()
    {
        // Cleared first so that Update stops calling back, even for an active entry.
        _isSelect = false;
        if (_isActive == false)
        {
            if (_isInited)
            {
                imgSelect.gameObject.SetActive(false);
                if (this.IsRight)
                {
                    this.onClickRight();
                }
                else
                {
                    this.onClickLeft();
                }
            }
        }
    }
}
