/*
 * Shows the player's rank and the match countdown. UpdatePanelTimeScore sets the total to the bot
 * count plus one in offline mode. It shows last place if the main character died, or else its
 * zero-based rank plus one. TimeCountDownAction starts TimeCountDown only once, guarded by
 * _isCounting. The coroutine ticks each second, writing two-digit minutes, switching the digits
 * between red and their starting color and pulsing imgOverTime's alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelTimeScore : MonoBehaviour
{
    public Text txtRank;
    public Text txtToalBot;
    public GameObject panelTime;
    public bool _isCounting = false;

    public Text txtHour;
    public Text txtDot;
    public Text txtMinutes;

    private float roofColorG;
    private float roofColorB;
    private float roofColorR;

    public Image imgOverTime;





    public static PanelTimeScore Instance;
    private void Awake()
    {
        Instance = this;
    }

    public void UpdatePanelTimeScore()
    {

        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            txtToalBot.text = (PlayerController.Instance.GetTotalBot() + 1).ToString();
        }

        if (MainCharacterController.Instance.YouDie)
        {
            // A dead player is shown in last place, equal to the total.
            txtRank.text = txtToalBot.text;
        }
        else
        {
            // MainRank is zero-based, so a rank of 0 shows as 1.
            txtRank.text = (MainCharacterController.Instance.MainRank + 1).ToString();
        }

     }

    public void TimeCountDownAction()
    {
        if (_isCounting)
            return;
        // The flag is set before the coroutine starts so that a second call during the countdown
        // does not start a parallel one.
        _isCounting = true;
        StartCoroutine(TimeCountDown());
    }


    public IEnumerator TimeCountDown()
    {
        // Example: a default of 10 gives countTurn 9, and the loop then runs ten times, showing 09
        // down to 00.
        int countTurn = ((int)PlayerController.Instance.DefaultTimeCountDown - 1);
        

        // The starting digit color is read from txtHour before the digits turn red, so that even
        // ticks can restore it.
        roofColorR = txtHour.color.r;
        roofColorG = txtHour.color.g;
        roofColorB = txtHour.color.b;

        Color colorRoof = new Color(roofColorR, roofColorG, roofColorB);
        Color colorDef = new Color(1, 0, 0);

        Color imgOV = imgOverTime.color;
        imgOV.a = 0;
        imgOverTime.color = imgOV;


        txtHour.color = colorDef;
        txtDot.color = colorDef;
        txtMinutes.color = colorDef;

        for (int i = countTurn; i > -1; i--)
        {
            // Odd values show red and even values the saved color, so the digits blink once per
            // second.
            if (countTurn % 2 == 0)
            {
                txtHour.color = colorRoof;
                txtDot.color = colorRoof;
                txtMinutes.color = colorRoof;
            }
            else
            {
                txtHour.color = colorDef;
                txtDot.color = colorDef;
                txtMinutes.color = colorDef;
            }

            // Four chained 0.245 s fades (in, out, in, out) take 0.98 s in total, ending just
            // before the one-second wait finishes.
            LeanTween.value(0f, 1f, 0.245f).setEaseLinear().setOnUpdate((float value) =>
            {
                imgOV = imgOverTime.color;
                imgOV.a = value;
                imgOverTime.color = imgOV;

            }).setOnComplete(() 
                => LeanTween.value(1f, 0f, 0.245f).setEaseLinear().setOnUpdate((float value) =>
            {
                imgOV = imgOverTime.color;
                imgOV.a = value;
                imgOverTime.color = imgOV;

            }).setOnComplete(()
                => LeanTween.value(0f, 1f, 0.245f).setEaseLinear().setOnUpdate((float value) =>
            {
                imgOV = imgOverTime.color;
                imgOV.a = value;
                imgOverTime.color = imgOV;

            }).setOnComplete(() 
                => LeanTween.value(1f, 0f, 0.245f).setEaseLinear().setOnUpdate((float value) =>
                {
                    imgOV = imgOverTime.color;
                    imgOV.a = value;
                    imgOverTime.color = imgOV;
                    
                })
                
                )));

            string Minu = countTurn.ToString();
            // Single digits get a leading zero, so 7 shows as 07.
            if (countTurn < 10)
            {
                Minu = string.Format("0{0}", countTurn.ToString());
            }
            txtMinutes.text = Minu;
            // countTurn steps down together with i, so both the parity check and the label follow
            // the loop.
            countTurn--;
            yield return new WaitForSeconds(1f);
            
        }
    }

}
