/*
 * Runs a per-level countdown bar every frame and watches the car health shared through CarScript's
 * static field. It plays warning animations when time falls below half or health is at 3. When the
 * bar is empty or health is 0, it asks GameManagerScript to show the rewarded dialogue.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{

    public Image TimerImage;
    GameManagerScript gms;
    public Image HealthBar;
	// Use this for initialization
	void Start () {
        gms = FindObjectOfType(typeof(GameManagerScript)) as GameManagerScript;
        HealthBar = HealthBar.GetComponent<Image>();
        TimerImage = TimerImage.GetComponent<Image>();

	}
	
	// Update is called once per frame
	void Update () {
        Timer();
	}

    public void Timer()
    {
        // The amount is taken off once per frame, so the duration depends on frame rate: 0.0002
        // empties a full bar in 5000 frames, about 83 s at 60 fps, while 0.0003 takes about 3333
        // frames and 0.0001 takes 10000. Levels outside 1 to 10 match no case and the bar does not
        // move.
        switch (gms.LevelSelectedByUser)
        {
            case 1:
                TimerImage.fillAmount -= 0.0002f;
                break;

            case 2:
                TimerImage.fillAmount -= 0.0002f;
                break;

            case 3:
                TimerImage.fillAmount -= 0.0002f;
                break;

            case 4:
                TimerImage.fillAmount -= 0.0003f;
                break;

            case 5:
                TimerImage.fillAmount -= 0.0003f;
                break;

            case 6:
                TimerImage.fillAmount -= 0.0001f;
                break;

            case 7:
                TimerImage.fillAmount -= 0.0001f;
                break;
            case 8:
                TimerImage.fillAmount -= 0.0002f;
                break;

            case 9:
                TimerImage.fillAmount -= 0.0002f;
                break;
            case 10:
                TimerImage.fillAmount -= 0.0002f;
                break;

        }

        if (TimerImage.fillAmount < 0.5f)
        {
            TimerImage.GetComponent<Animation>().Play("TimeBarFillerAnimation");
        }

        // Health only changes in whole steps from 5, so this matches exactly while it sits at 3.
        // Play is called again on every frame of that period.
        if (CarScript.TempForCarHealth == 3)
        {
            HealthBar.GetComponent<Animation>().Play("HealthBarFillerAnimation");
        }

        // fillAmount is clamped at 0, so the empty check can be met. Because it is tested every
        // frame, RewardedDialogueShow is called each frame for as long as either condition holds.
        if (TimerImage.fillAmount == 0 || CarScript.TempForCarHealth == 0)
        {
            gms.RewardedDialogueShow();
        }
    }
}
