/*
 * Keeps the game's sound clips and lets callers find one by name. Init fills two lists in the same
 * order: the 26 clips in ListAudioClip and their names as strings in ListMusicName. A name's index
 * in ListMusicName is therefore the index of its clip in ListAudioClip. Awake keeps the first
 * instance across scene loads and destroys later copies.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicClipDefines : MonoBehaviour
{
    public static MusicClipDefines Instance;
    public AudioClip sfx_breed_button;
    public AudioClip sfx_breed_ok;
    public AudioClip sfx_breed_start;
    public AudioClip sfx_breeding;
    public AudioClip sfx_button_tap;
    public AudioClip sfx_chest_unlock;
    public AudioClip sfx_jump;
    public AudioClip sfx_jump_die;
    public AudioClip sfx_level_up;
    public AudioClip sfx_menu_slide_in;
    public AudioClip sfx_menu_slide_out;
    public AudioClip sfx_stomping_fail;
    public AudioClip sfx_stomping_kill;
    public AudioClip sfx_unboxed;

    public AudioClip sfx_cross_chest_1;
    public AudioClip sfx_cross_chest_2;
    public AudioClip sfx_cross_chest_3;
    public AudioClip sfx_cross_chest_4;

    public AudioClip sfx_timeout;
    public AudioClip sfx_food;
    public AudioClip sfx_food_big;
    public AudioClip sfx_bouncing;
    public AudioClip sfx_revive_counting;
    public AudioClip sfx_purchase_done;
    public AudioClip sfx_use_suns;
    public AudioClip sfx_killing_popup;



    /// <summary>
    /// Must stay in the same order as ListAudioClip. Adding a clip means adding its name at the
    /// same position in InitAudioNameList.
    /// </summary>
    public List<string> ListMusicName;
    public List<AudioClip> ListAudioClip;

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    public void Init() {
        InitAudioList();
        InitAudioNameList();
    }
    /// <summary>
    /// A clip field left empty in the inspector is still added, as null, which keeps both lists
    /// aligned.
    /// </summary>
    public void InitAudioList()
    {
        ListAudioClip = new List<AudioClip>();
        ListAudioClip.Add( sfx_breed_button);
        ListAudioClip.Add( sfx_breed_ok);
        ListAudioClip.Add( sfx_breed_start);
        ListAudioClip.Add( sfx_breeding);
        ListAudioClip.Add( sfx_button_tap);
        ListAudioClip.Add( sfx_chest_unlock);
        ListAudioClip.Add( sfx_jump);
        ListAudioClip.Add( sfx_jump_die);
        ListAudioClip.Add( sfx_level_up);
        ListAudioClip.Add( sfx_menu_slide_in);
        ListAudioClip.Add( sfx_menu_slide_out);
        ListAudioClip.Add( sfx_stomping_fail);
        ListAudioClip.Add( sfx_stomping_kill);
        ListAudioClip.Add( sfx_unboxed);

        ListAudioClip.Add( sfx_cross_chest_1);
        ListAudioClip.Add( sfx_cross_chest_2);
        ListAudioClip.Add( sfx_cross_chest_3);
        ListAudioClip.Add( sfx_cross_chest_4);

        ListAudioClip.Add( sfx_timeout);
        ListAudioClip.Add( sfx_food);
        ListAudioClip.Add( sfx_food_big);
        ListAudioClip.Add( sfx_bouncing);
        ListAudioClip.Add( sfx_revive_counting);
        ListAudioClip.Add( sfx_purchase_done);
        ListAudioClip.Add( sfx_use_suns);
        ListAudioClip.Add( sfx_killing_popup);
    }
    /// <summary>
    /// Each string matches its field name exactly, in the same order as InitAudioList.
    /// </summary>
    public void InitAudioNameList() {
        ListMusicName = new List<string> ();
        ListMusicName.Add("sfx_breed_button");
        ListMusicName.Add("sfx_breed_ok");
        ListMusicName.Add("sfx_breed_start");
        ListMusicName.Add("sfx_breeding");
        ListMusicName.Add("sfx_button_tap");
        ListMusicName.Add("sfx_chest_unlock");
        ListMusicName.Add("sfx_jump");
        ListMusicName.Add("sfx_jump_die");
        ListMusicName.Add("sfx_level_up");
        ListMusicName.Add("sfx_menu_slide_in");
        ListMusicName.Add("sfx_menu_slide_out");
        ListMusicName.Add("sfx_stomping_fail");
        ListMusicName.Add("sfx_stomping_kill");
        ListMusicName.Add("sfx_unboxed");

        ListMusicName.Add("sfx_cross_chest_1");
        ListMusicName.Add("sfx_cross_chest_2");
        ListMusicName.Add("sfx_cross_chest_3");
        ListMusicName.Add("sfx_cross_chest_4");


        ListMusicName.Add("sfx_timeout");
        ListMusicName.Add("sfx_food");
        ListMusicName.Add("sfx_food_big");
        ListMusicName.Add("sfx_bouncing");
        ListMusicName.Add("sfx_revive_counting");
        ListMusicName.Add("sfx_purchase_done");
        ListMusicName.Add("sfx_use_suns");
        ListMusicName.Add("sfx_killing_popup");
    }
    /// <summary>
    /// Linear search with an exact, case-sensitive match. An unknown name returns 0, the index of
    /// sfx_breed_button, so the caller gets that clip instead of an error.
    /// </summary>
    public int ListNameReturnIndex(string name) {
        
        for (int i =0;i< ListMusicName.Count;i++ )
        {
            if (ListMusicName[i] == name)
            {
                return i;
            }
        }
        return 0;
    }




}
