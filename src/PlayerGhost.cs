/*
 * A fading afterimage. Init copies another object's position and scale and shows the given sprite
 * in white at half alpha. About 0.1 seconds later, Update tweens the alpha from 0.5 to 0 over 0.05
 * seconds and destroys the object. Before Init, Update does nothing.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class PlayerGhost : MonoBehaviour
{
    private SpriteRenderer spriteShadow;
    private bool Inited = false;
    /// <summary>
    /// The lifetime counts down by frame time once Init has run.
    /// </summary>
    private float timerLive = 0.1f;
    private float DefaultColor = 1;
    private float DefaultGlow = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
      
      
        if (Inited)
        {
            timerLive -= Time.deltaTime;
            if (timerLive <= 0)
            {
                // Cleared first so the fade tween starts only once.
                Inited = false;
                LeanTween.value(0.5f, 0f, 0.05f)
                         .setEaseLinear()
                         .setOnUpdate((value) =>
                         {
                             Color c = new Color(DefaultColor, DefaultColor, DefaultColor, value);
                             spriteShadow.color = c;
                         }).setOnComplete(() =>
                         {
                            Destroy(gameObject);
                         });
            }
        }
    }

    public void Init(Sprite MainShadow, GameObject MainObject)
    {
        // Needs a SpriteRenderer on the same GameObject.
        spriteShadow = GetComponent<SpriteRenderer>();
        transform.position = MainObject.transform.position;
        transform.localScale = MainObject.transform.localScale;
        spriteShadow.sprite = MainShadow;
        // The Vector4 converts implicitly to a Color.
        spriteShadow.color = new Vector4(DefaultColor, DefaultColor, DefaultColor, DefaultGlow);
        Inited = true;
    }
}
