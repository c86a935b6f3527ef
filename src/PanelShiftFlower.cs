/*
 * Plays the result animation for a flower-breeding shift. It copies the two chosen bugs' sprites
 * and textures from PanelShiftBug, slides the two panels together and ramps up a particle burst.
 * It then shows either a flower with a congratulation or a failure message with Back and Try
 * buttons. PanelShiftFlowerMoveIn is the entry point, and it reads PanelShiftBug's current left
 * and right indices, successShift and flowerRare, so those must be set before it is called. Its
 * timing rests on LeanTween delays and DelayMethodCore coroutines that are all started at once.
 * The success path leads through ShowCong and OutCong to PanelShiftFlowerMoveOut, and the failure
 * path leads through ShowFail to Buttonback or ButtonTry.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PanelShiftFlower : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other panels can reach this one; if several copies exist, whichever Awake
    /// runs last owns it.
    /// </summary>
    public static PanelShiftFlower Instance;
    public GameObject PanelMain, PanelSac, FlowerAni, ButtonOut,PanelButtonBreed;

    public Button btnBack, btnTry;
    public Text txtCong;

    public Image imgMain;
    public Image imgSacrifice;
    public Image imgMain1;
    public Image imgSac1;

    public ParticleSystem particleShift;
    public ParticleSystem particleMain, particleSac, particleBump, particleFail, particleLight;

    /// <summary>
    /// The two flags gate the press and release scale tweens, so a new press or release is ignored
    /// until the previous tween completes; ShowFail sets both back to true.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    /// <summary>
    /// Duration in seconds of each button scale tween.
    /// </summary>
    private float timetool = 0.2f;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Stops all six particle systems so none show before the first PanelShiftFlowerMoveIn.
        particleShift.Stop();
        particleMain.Stop();
        particleSac.Stop();
        particleBump.Stop();
        particleFail.Stop();
        particleLight.Stop();
    }

    public void PanelShiftFlowerMoveIn()
    {
        // Resetting first puts panels, images, text and FlowerAni children back in their starting
        // state, so a second run starts clean after a previous success or failure.
        ResetShiftFlower();

        imgMain.sprite = PanelShiftBug.Instance.imgMain.sprite;
        imgSacrifice.sprite = PanelShiftBug.Instance.imgSacrifice.sprite;

        // imgSacrifice takes imgMain's RGB as well as the alpha of 1.
        Color colorImg = imgMain.color;
        colorImg.a = 1f;
        imgMain.color = colorImg;
        imgSacrifice.color = colorImg;



        // Maps BugRare 0 to 4 to a resource folder name; any other value leaves the name empty, so
        // the path has no rarity folder.
        string raremain = string.Empty;
        switch (PanelShiftBug.Instance._listShiftBugModelRight[PanelShiftBug.Instance.curruntRightId].BugRare)
        {
            case 0:
                raremain = "Common";
                break;
            case 1:
                raremain = "Uncommon";
                break;
            case 2:
                raremain = "Rare";
                break;
            case 3:
                raremain = "Epic";
                break;
            case 4:
                raremain = "Legendary";
                break;
            default:
                break;
        }

        string rarityName = string.Empty;
        switch (PanelShiftBug.Instance._listShiftBugModelLeft[PanelShiftBug.Instance.curruntLeftId].BugRare)
        {
            case 0:
                rarityName = "Common";
                break;
            case 1:
                rarityName = "Uncommon";
                break;
            case 2:
                rarityName = "Rare";
                break;
            case 3:
                rarityName = "Epic";
                break;
            case 4:
                rarityName = "Legendary";
                break;
            default:
                break;
        }
        // For example, a left bug with BugRare 2 and BugSkinId 7 gives "Bug/Rare/7"; the left
        // texture goes to particleMain and the right one to particleSac.
        string tempLeft = string.Format("Bug/{0}/{1}", rarityName, PanelShiftBug.Instance._listShiftBugModelLeft[PanelShiftBug.Instance.curruntLeftId].BugSkinId);
        string tempRight = string.Format("Bug/{0}/{1}", raremain, PanelShiftBug.Instance._listShiftBugModelRight[PanelShiftBug.Instance.curruntRightId].BugSkinId);

        Debug.Log("Left  : " + string.Format("Bug/{0}/{1}", rarityName, PanelShiftBug.Instance._listShiftBugModelLeft[PanelShiftBug.Instance.curruntLeftId].BugSkinId));

        particleMain.GetComponent<UIParticleSystem>().currentMaterial.mainTexture = Resources.Load<Texture>(tempLeft);
        particleSac.GetComponent<UIParticleSystem>().currentMaterial.mainTexture = Resources.Load<Texture>(tempRight);

        bool b = particleMain.GetComponent<UIParticleSystem>().Initialize();
        bool b1 = particleSac.GetComponent<UIParticleSystem>().Initialize();

        particleMain.Simulate(0, true);
        particleSac.Simulate(0, true);

        // The panels rise for 0.5 s, then converge for 2.3 s; cleanup runs at 0.5 + 2.3 + 4 = 6.8
        // s.
        float timeCallBlockX = 0.5f;
        float timeBlockZoom = 2.3f;
        float timeBlockZoomIn = 4f;

        // The panels start where ResetShiftFlower placed them. Y reaches 0 first, and the X tweens
        // below wait 0.5 s for it, so both panels meet in the centre.
        LeanTween.moveLocalY(PanelMain, 0, timeCallBlockX).setEaseInOutQuart();
        LeanTween.moveLocalY(PanelSac, 0, timeCallBlockX).setEaseInOutQuart();

        // Read once so every delayed callback below sees the same result.
        bool success = PanelShiftBug.Instance.successShift;

        // On success both bugs' skins go to PanelButton.UpdateSkin, right first, then left; on
        // failure only the right bug's skin does.
        if (success)
        {
            //UPDATE SKIN QUA HOMEBUG
            int skinId = PanelShiftBug.Instance._listShiftBugModelRight[PanelShiftBug.Instance.curruntRightId].BugSkinId;
            int rare = PanelShiftBug.Instance._listShiftBugModelRight[PanelShiftBug.Instance.curruntRightId].BugRare;
            PanelButton.Instance.UpdateSkin(skinId, rare);

            skinId = PanelShiftBug.Instance._listShiftBugModelLeft[PanelShiftBug.Instance.curruntLeftId].BugSkinId;
            rare = PanelShiftBug.Instance._listShiftBugModelLeft[PanelShiftBug.Instance.curruntLeftId].BugRare;
            PanelButton.Instance.UpdateSkin(skinId, rare);
        }
        else
        {
            //UPDATE SKIN QUA HOMEBUG
            int skinId = PanelShiftBug.Instance._listShiftBugModelRight[PanelShiftBug.Instance.curruntRightId].BugSkinId;
            int rare = PanelShiftBug.Instance._listShiftBugModelRight[PanelShiftBug.Instance.curruntRightId].BugRare;
            PanelButton.Instance.UpdateSkin(skinId, rare);
        }

        LeanTween.moveLocalX(PanelMain, 0, timeBlockZoom).setEaseOutExpo().setDelay(timeCallBlockX);
        LeanTween.moveLocalX(PanelSac, 0, timeBlockZoom).
        setEaseOutExpo().setDelay(timeCallBlockX).setOnComplete(() =>
        {
            // Runs when the X slide ends at 2.8 s, and flags PanelTree only on success.
            if (success)
            {
                PanelTree.Instance._isNonAni = true;
            }
        });

        // particleShift starts small and slow, with radius 0.1 and speed 0.1; the delayed block
        // below grows both.
        var shape = particleShift.shape;
        shape.radius = 0.1f;

        var main = particleShift.main;
        main.simulationSpeed = 0.1f;

        // The delay is 2.3 - 1.8 = 0.5 s, so the burst starts together with the X slide.
        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(timeBlockZoom - 1.8f, () =>
        {
            particleShift.Simulate(0, true);

            // Over 3 s the radius rises from 0.1 to 2.5 and the speed from 0.1 to 100. EaseInExpo
            // puts most of the growth near the end, which gives the final rush.
            LeanTween.value(0.1f, 2.5f, 3f).setEaseInExpo().setOnUpdate((float value) =>
            {
                shape = particleShift.shape;
                shape.radius = value;
            });

            LeanTween.value(0.1f, 100f, 3f).setEaseInExpo().setOnUpdate((float value) =>
            {
                main = particleShift.main;
                main.simulationSpeed = value;
            }).setOnComplete(() =>
            {
                // This completion lands at about 3.5 s. After the sound, the result is shown 1.5 s
                // later, about 5 s after PanelShiftFlowerMoveIn started.
                shape.radius = 3f;
                MusicGameController.Instance.PlaySoundOneShort("sfx_breeding", 1f);
                StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(1.5f, () =>
                {

                    if (success)
                    {
                        FlowerAni.SetActive(true);
                        FlowerAni.GetComponent<CanvasGroup>().alpha = 1;
                        FlowerAni.transform.SetLocalPositionX(0);
                        FlowerAni.transform.SetLocalPositionY(0);

                        // The FlowerAni child at index flowerRare holds the SkeletonGraphic as its
                        // third child. Its alpha is set back to 1 because PanelShiftFlowerMoveOut
                        // fades it to 0.
                        SkeletonGraphic sg = FlowerAni.transform.GetChild(PanelShiftBug.Instance.flowerRare).gameObject.transform.GetChild(2).GetComponent< SkeletonGraphic > ();
                        Color colorFlower = sg.color;
                        colorFlower.a = 1;
                        sg.color = colorFlower;

                        particleBump.Simulate(0, true);
                        // Success hides both panels. Failure hides only the sacrifice panel and
                        // the main particle, and imgMain1; ShowFail then shows imgMain again.
                        PanelMain.SetActive(false);
                        PanelSac.SetActive(false);
                        ShowCong(PanelShiftBug.Instance.flowerRare);
                    }
                    else
                    {
                        particleFail.Simulate(0, true);

                        PanelSac.SetActive(false);
                        particleMain.gameObject.SetActive(false);
                        imgMain.gameObject.SetActive(false);
                        imgMain1.gameObject.SetActive(false);
                        ShowFail();
                    }
                    // Stops the burst at about 5 s; the 6.8 s coroutine stops it again together
                    // with particleBump.
                    particleShift.Stop();
                })); ;
            });
        }));

        //SKIN đứng yên
        LeanTween.value(0, 1, timeBlockZoom - 0.5f).setEaseOutExpo().setDelay(timeCallBlockX).setOnUpdate((float value) =>
        {
            Color c = imgMain1.color;
            c.a = value;
            imgMain1.color = c;
            imgSac1.color = c;
        }).setOnComplete(() =>
        {
        });
        //===============================================

        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(timeCallBlockX + timeBlockZoom + timeBlockZoomIn, () =>
        {
            particleShift.Stop();
            particleBump.Stop();
        }));
    }

    public void PanelShiftFlowerMoveOut()
    {
        // Parks the breed buttons off screen; ResetShiftFlower sets x back to 0.
        PanelButtonBreed.transform.SetLocalPositionX(-1000);
        particleLight.Stop();

        //Off ani hoa , Ẩn hoa về lại
        SkeletonGraphic sg = FlowerAni.transform.GetChild(PanelShiftBug.Instance.flowerRare).gameObject.transform.GetChild(2).GetComponent<SkeletonGraphic>();

        // Over 0.2 s FlowerAni fades out and is pinned each frame to the tree's flower slot at
        // flowerIndex. It is then deactivated, which makes the flower seem to settle into the
        // tree.
        LeanTween.value(1f, 0f, 0.2f).setEaseLinear().setOnUpdate((float value) =>
        {
            FlowerAni.GetComponent<CanvasGroup>().alpha = value;
            FlowerAni.transform.SetLocalPositionX(PanelTree.Instance._listFlower[PanelTree.Instance.flowerIndex].transform.localPosition.x);
            FlowerAni.transform.SetLocalPositionY(PanelTree.Instance._listFlower[PanelTree.Instance.flowerIndex].transform.localPosition.y);
        }).setOnComplete(() =>
        {
            FlowerAni.SetActive(false);
        });

        // The skeleton's own alpha fades faster, over 0.1 s, so it is gone before the group fade
        // ends.
        LeanTween.value(1f, 0f, 0.1f).setEaseLinear().setOnUpdate((float value) =>
        {
            Color c = sg.color;
            c.a = value;
            sg.color = c;
        }).setOnComplete(() =>
        {

        });

        PanelTree.Instance.PlayTree();
        // Moves the tree to (0, -370) and scales the habitat back to 1, undoing ShowCong's 1.2
        // zoom.
        LeanTween.moveLocal(PanelTree.Instance.TreeAni, new Vector3(0, -370, 0), 0.5f).setEaseOutQuart();
        LeanTween.scale(PanelTree.Instance.PanelTreeHabi, Vector3.one, 0.5f).setEaseOutQuart().setOnComplete(() =>
        {

        });

        // Brings the main buttons back after 0.2 s, while the fades above are still running.
        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(0.2f, () =>
        {
            PanelButton.Instance.PanelButtonUIIn();
        }));

        // The message text and PanelShiftBug's background fade out together over 0.2 s.
        LeanTween.value(1f, 0f, 0.2f).setEaseLinear().setOnUpdate((float value) =>
        {
            Color c = txtCong.color;
            c.a = value;
            txtCong.color = c;
            PanelShiftBug.Instance.imgBG.GetComponent<CanvasGroup>().alpha = value;

        }).setOnComplete(() =>
        {

        });
    }

    /// <summary>
    /// bugRare receives flowerRare. It picks which FlowerAni child to show and which flower
    /// PanelTree adds.
    /// </summary>
    private void ShowCong(int bugRare)
    {
        txtCong.text = "Congratulations!";
        MusicGameController.Instance.PlaySoundOneShort("sfx_breed_ok", 1f);
        // A time scale of 0.01 almost freezes the tree's skeleton animation while the view zooms.
        PanelTree.Instance.TreeAni.GetComponent<SkeletonGraphic>().timeScale = 0.01f;

        float timeTreeMove = 0.5f;
        // Flower slot 0 calls UpdateF1 and uses a fixed x of 6 with the stored zoom y; every other
        // slot uses its stored zoom vector as it is.
        if (PanelTree.Instance.flowerIndex == 0)
        {
            PanelTree.Instance.UpdateF1();
            LeanTween.moveLocal(PanelTree.Instance.TreeAni, new Vector3(6, PanelTree.Instance._listFlowerZoom[0].y, 0), timeTreeMove).setEaseOutExpo().setOnComplete(() =>
            {
                PanelTree.Instance._isStopUpdateFlower = true;
                PanelTree.Instance.Flower1.transform.SetLocalPositionX(0);
                // ButtonOut appears only after the 0.5 s tree move, so OutCong cannot run before
                // the zoom ends.
                ButtonOut.SetActive(true);
            });
        }
        else
        {
            LeanTween.moveLocal(PanelTree.Instance.TreeAni, PanelTree.Instance._listFlowerZoom[PanelTree.Instance.flowerIndex], timeTreeMove).setEaseOutExpo().setOnComplete(() =>
            {
                PanelTree.Instance._isStopUpdateFlower = true;
                ButtonOut.SetActive(true);
            });
        }

        LeanTween.scale(PanelTree.Instance.PanelTreeHabi, Vector3.one * 1.2f, timeTreeMove).setEaseOutExpo();

        particleLight.Simulate(0, true);
        // ResetShiftFlower hides children 0 to 4, so bugRare is expected to lie in that range.
        FlowerAni.transform.GetChild(bugRare).gameObject.SetActive(true);

        PanelTree.Instance.AddFlower(bugRare);
        LeanTween.value(0, 1, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            Color c = txtCong.color;
            c.a = value;
            txtCong.color = c;
        });
    }

    /// <summary>
    /// Hides ButtonOut so it cannot be pressed twice, brings the tree habitat in, then starts
    /// PanelShiftFlowerMoveOut 0.2 s later.
    /// </summary>
    public void OutCong()
    {
        ButtonOut.SetActive(false);
        PanelTree.Instance.PanelTreeHabiIn();
        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(0.2f, () =>
        {
            PanelShiftFlowerMoveOut();
        }));

    }
    public void Buttonback()
    {
        imgMain.gameObject.SetActive(false);
        txtCong.gameObject.SetActive(false);

        // All running tweens are stopped before the fades below are created, so those fades
        // survive the stop while any unfinished result animation is cut off.
        StartGameManager.Instance.ForceStopAllLeanTween();
        PanelTree.Instance.PanelTreeHabiIn();
        PanelButton.Instance.PanelButtonUIIn();

        // Fades PanelShiftBug's background out over 0.2 s through its CanvasGroup.
        LeanTween.value(1f, 0f, 0.2f).setEaseOutQuart().setOnUpdate((float value) =>
        {
            Color c = PanelShiftBug.Instance.imgBG.color;
            c.a = value;
            PanelShiftBug.Instance.imgBG.GetComponent<CanvasGroup>().alpha = value;
        });

        // The buttons drop to y -500 and are then parked at x -1000. ResetShiftFlower's x of 0 and
        // ShowFail's y of 0 bring them back later.
        LeanTween.moveLocalY(PanelButtonBreed, -500, 0.2f).setEaseOutQuart().setOnComplete(delegate
        {
            PanelButtonBreed.transform.SetLocalPositionX(-1000);
        });
    }
    public void ButtonTry()
    {
        imgMain.gameObject.SetActive(false);
        txtCong.gameObject.SetActive(false);
        // Hands control back to PanelShiftBug so another pair can be chosen.
        PanelShiftBug.Instance.PanelShiftMoveInForFlower();
        LeanTween.moveLocalY(PanelButtonBreed, -500, 0.2f).setEaseOutQuart().setOnComplete(delegate
        {
            PanelButtonBreed.transform.SetLocalPositionX(-1000);
        });
    }
    void ShowFail()
    {
        // The failure text fades in over 0.5 s. Meanwhile the breed buttons slide to y 0 over
        // PanelButton.timeHome, and both button gates are reopened.
        txtCong.text = "Breeding Fail!";
        imgMain.gameObject.SetActive(true);
        LeanTween.value(0, 1, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            Color c = txtCong.color;
            c.a = value;
            txtCong.color = c;

            LeanTween.moveLocalY(PanelButtonBreed, 0, PanelButton.Instance.timeHome).setEaseOutQuart();

            _isBtnDownDone = true;
            _isBtnUpDone = true;
        });
    }
    /// <summary>
    /// Puts everything in its pre-animation state: all particles stopped, buttons at scale 1,
    /// panels and images active but fully transparent, and the text active at alpha 0.
    /// </summary>
    public void ResetShiftFlower()
    {
        particleShift.Stop();
        particleMain.Stop();
        particleSac.Stop();
        particleBump.Stop();
        particleFail.Stop();
        particleLight.Stop();

        btnBack.transform.localScale = Vector3.one;
        btnTry.transform.localScale = Vector3.one;

        PanelMain.SetActive(true);
        PanelSac.SetActive(true);
        particleMain.gameObject.SetActive(true);
        imgMain.gameObject.SetActive(true);
        imgMain1.gameObject.SetActive(true);

        // The panels start exactly over PanelShiftBug's two bug images, so they appear to rise out
        // of that screen.
        PanelMain.transform.localPosition = PanelShiftBug.Instance.imgMain.transform.localPosition;
        PanelSac.transform.localPosition = PanelShiftBug.Instance.imgSacrifice.transform.localPosition;

        FlowerAni.transform.GetChild(0).gameObject.SetActive(false);
        FlowerAni.transform.GetChild(1).gameObject.SetActive(false);
        FlowerAni.transform.GetChild(2).gameObject.SetActive(false);
        FlowerAni.transform.GetChild(3).gameObject.SetActive(false);
        FlowerAni.transform.GetChild(4).gameObject.SetActive(false);

        Color colorImg = imgMain.color;
        colorImg.a = 0;
        imgMain.color = colorImg;
        imgMain1.color = colorImg;
        imgSacrifice.color = colorImg;
        imgSac1.color = colorImg;

        txtCong.gameObject.SetActive(true);

        Color c = txtCong.color;
        c.a = 0;
        txtCong.color = c;

        PanelButtonBreed.transform.SetLocalPositionX(0);
    }

    /// <summary>
    /// Button 0 is Back and button 1 is Try. Pressing plays the tap sound and shrinks the button to
    /// 0.8 over timetool, and the flag reopens when that tween completes.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone) return;
        _isBtnDownDone = false;
        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1f);

        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBack.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 1:
                LeanTween.scale(btnTry.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Releasing scales the button back to 1 with no sound; the release gate is separate from the
    /// press gate, so each can run while the other is still going.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone) return;
        _isBtnUpDone = false;

        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBack.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 1:
                LeanTween.scale(btnTry.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            default:
                break;
        }
    }
}
