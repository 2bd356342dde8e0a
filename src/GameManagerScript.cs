/*
 * Runs one parking level. Awake reads the chosen level and car from PlayerPrefs, activates them
 * and places the car on the level's first child. Start caches the lifter, car and rewarded-video
 * components that the button handlers later call. The handlers drive the pause, fail, complete and
 * navigation dialogs by toggling panels, Time.timeScale and the TimerScript on this object. A
 * static flag lets Update run a countdown on the rewarded-video offer, and the countdown ends in
 * OnLevelFailed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class GameManagerScript : MonoBehaviour
{
    public GameObject[] Wheels;
    public int LevelSelectedByUser;
    public int CarSelectedByUser;
    int UnlockLevels;
    float WheelRotate = 1f;
    public GameObject RCcCamera;
    public RCC_CameraConfig rccConfig;
    public GameObject Levels;
    public GameObject TransparentImage;
    public GameObject PauseDialog;
    public GameObject LevelFailedDialog;
    public GameObject LevelCompleteDialog;
    public GameObject AllLevelCompleteDialog;
    public GameObject RewardedVideoDialogue;
    public GameObject GameOverDialog;
    public static bool isRewardedTime;
    public GameObject[] AllLevels;
    public GameObject[] EmptyGameObjects;
    public GameObject[] Cars;
    public Transform[] Targets;
    public GameObject FadeIn;
    public GameObject FadeOut;
    public GameObject[] UIButtons;
    public GameObject StartEngineButton;
    LifterUpDownScript luds;
    CarScript cs;
    S_Rewardedvideo srv;

    void Awake()
    {
        // The stored level and car numbers are 1-based. The arrays below are indexed with each
        // number minus one, so both keys must hold at least 1 and no more than the matching array
        // length.
        LevelSelectedByUser = PlayerPrefs.GetInt("LevelNo");
        CarSelectedByUser = PlayerPrefs.GetInt("CarKey");
        UnlockLevels = PlayerPrefs.GetInt("UnlockLevels");
        print("LevelSelectedByUser  =  " + LevelSelectedByUser);
        print("CarSelectedByUser  =  " + CarSelectedByUser);

        AllLevels[LevelSelectedByUser - 1].SetActive(true);
        Cars[CarSelectedByUser - 1].SetActive(true);
        // Child 0 of each level object serves as the spawn point. The car copies its position and
        // rotation, and the follow camera is then pointed at this car.
        Cars[CarSelectedByUser - 1].transform.position = AllLevels[LevelSelectedByUser - 1].transform.GetChild(0).gameObject.transform.position;
        Cars[CarSelectedByUser - 1].transform.rotation = AllLevels[LevelSelectedByUser - 1].transform.GetChild(0).gameObject.transform.rotation;
        RCcCamera.GetComponent<RCC_Camera>().playerCar = Cars[CarSelectedByUser - 1].transform;
        if (LevelSelectedByUser == 7)
        {
            print("RccCameras");
            Cars[CarSelectedByUser - 1].GetComponent<RCC_CameraConfig>().distance = 6.4f;
            Cars[CarSelectedByUser - 1].GetComponent<RCC_CameraConfig>().height = 1.3f;
        }
    }

    void Start()
    {
        // Time.timeScale and the static rewarded flag both outlive a scene load. Resetting them
        // here makes the level start at normal speed with no countdown active.
        Time.timeScale = 1;
        isRewardedTime = false;
        gameObject.GetComponent<TimerScript>().enabled = true;
        luds = FindObjectOfType<LifterUpDownScript>();
        cs = FindObjectOfType<CarScript>();
        srv = FindObjectOfType<S_Rewardedvideo>();

       GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "LevelNo: " + LevelSelectedByUser.ToString(), "Car: " + CarSelectedByUser.ToString());

    }

    void Update()
    {
        for (int i = 0; i < Wheels.Length; i++)
        {
            // Each wheel turns 5 degrees about X every frame, not scaled by time. The spin speed
            // therefore follows the frame rate, and the wheels keep turning while the game is
            // paused.
            Wheels[i].transform.Rotate(WheelRotate+4, 0, 0);
        }
        if (isRewardedTime)
        {
            // Removes 0.005 of the fill per frame, so a full bar empties in about 200 frames.
            // Image clamps fillAmount at 0, which lets the exact comparison below succeed.
            RewardedVideoDialogue.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.005f;
            if (RewardedVideoDialogue.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 0)
            {
                isRewardedTime = false;
                RewardedVideoDialogue.SetActive(false);
                OnLevelFailed();
            }
        }
    }

    public void StartButtonAnim()
    {
        StartEngineButton.GetComponent<Image>().color=new Color(0.19f, 1f, 0f, 1f);
        Invoke("OffStartEngineButton",0.2f);
    }
    void OffStartEngineButton()
    {
        StartEngineButton.SetActive(false);
    }
    public void ShowUIButtons()
    {
        for(int i=0;i< UIButtons.Length; i++)
        {
            UIButtons[i].gameObject.SetActive(true);
        }
    }

    public void SoundsOff()
    {
        luds.LifterSoundOff();
    }

    public void OnPause()
    {
        TransparentImage.SetActive(true);
        PauseDialog.SetActive(true);
        gameObject.GetComponent<TimerScript>().enabled = false;
        cs.CarSoundOff();
        Time.timeScale = 0;
    }

    public void OnResume()
    {
        PauseDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        Invoke("FuncResume", 0.1f);
        // Invoke counts scaled time, so 0.1 seconds at a 0.1 time scale gives the button animation
        // about one real second before FuncResume restores full speed.
        Time.timeScale = 0.1f;
    }
    void FuncResume()
    {
        print("FuncResume");
        cs.CarSoundOn();
        PauseDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        TransparentImage.SetActive(false);
        PauseDialog.SetActive(false);
        Time.timeScale = 1;
        gameObject.GetComponent<TimerScript>().enabled = true;
    }


    public void RewardVideoBtn()
    {
        print("RWD");
        Time.timeScale = 1;
        isRewardedTime = false;
        // A reward restores car health to 5 and refills the health, timer and countdown bars, so
        // the next offer starts its countdown from full.
        CarScript.TempForCarHealth = 5;
        cs.HealthBar.fillAmount = 1;
        gameObject.GetComponent<TimerScript>().TimerImage.fillAmount = 1;
        RewardedVideoDialogue.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
        RewardedVideoDialogue.SetActive(false);
        gameObject.GetComponent<TimerScript>().enabled = true;
        cs.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        cs.CarSoundOn();
    }
    public void OkButtonClick()
    {
        // Used when no video can be shown: the no-video notice and the offer are both closed, and
        // the failed dialog replaces them.
        srv.NovideoAvlaible_Dialog.SetActive(false);
        RewardedVideoDialogue.SetActive(false);
        LevelFailedDialog.SetActive(true);
    }
    public void OnRestart()
    {
        PauseDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        LevelFailedDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        Time.timeScale = 0;
        StartCoroutine(FuncRestart());
    }
    IEnumerator FuncRestart()
    {
        // Time is stopped, so only a realtime wait advances here. It gives the pressed-button
        // state half a second before the scene loads.
        yield return new WaitForSecondsRealtime(0.5f);
        PauseDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        LevelFailedDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        TransparentImage.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene("CarParkingScene");
    }
    public void OnHome()
    {
        PauseDialog.transform.GetChild(0).transform.GetChild(2).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        LevelFailedDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        LevelCompleteDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        AllLevelCompleteDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        Time.timeScale = 0;
        StartCoroutine(FuncHome());
    }
    IEnumerator FuncHome()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        PauseDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        LevelFailedDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        LevelCompleteDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        AllLevelCompleteDialog.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        TransparentImage.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
    public void OnNext()
    {
        LevelCompleteDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", true);
        Invoke("FuncNext", 0.1f);
        Time.timeScale = 0.1f;
    }
    void FuncNext()
    {
        LevelCompleteDialog.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("ButtonScale", false);
        Time.timeScale = 1;
        TransparentImage.SetActive(false);
        // Reloads this scene. Awake then reads the LevelNo that OnLevelComplete stored, so the
        // next level loads.
        SceneManager.LoadScene("CarParkingScene");
    }
    public void RewardedDialogueShow()
    {
        RewardedVideoDialogue.SetActive(true);
        isRewardedTime = true;
        cs.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        StartCoroutine(TimeScaleOne());
        // Time is stopped after the coroutine starts, and its realtime one-second wait restores
        // full speed. Meanwhile Update's countdown keeps running, because it is counted in frames.
        Time.timeScale = 0f;
    }
    IEnumerator TimeScaleOne()
    {
        yield return new WaitForSecondsRealtime(1f);
        Time.timeScale = 1;
    }
    public void OnLevelFailed()
    {
        Time.timeScale = 0f;
        TransparentImage.SetActive(true);
        LevelFailedDialog.SetActive(true);
        gameObject.GetComponent<TimerScript>().enabled = false;
        cs.CarSoundOff();
    }
    public void OnLevelComplete()
    {
        // Level 10 is the last level. It shows the all-levels dialog after one second, in place of
        // the normal complete dialog, and writes no progress.
        if (LevelSelectedByUser == 10)
        { Invoke("AllLevelsComplete", 1f); }
        else
        {
            if (LevelSelectedByUser < 10)
            {
                // For levels 1 to 9, LevelNo moves to the next level: finishing 3 stores 4 and
                // raises UnlockLevels to at least 4. Any level above 10 sets LevelNo back to 1.
                PlayerPrefs.SetInt("LevelNo", LevelSelectedByUser + 1);
                // Replaying a lower level keeps the levels already open.
                PlayerPrefs.SetInt("UnlockLevels", System.Math.Max(UnlockLevels, LevelSelectedByUser + 1));
            }
            else PlayerPrefs.SetInt("LevelNo", 1);
            StartCoroutine(LevelComplete());
        }
    }
    public void AllLevelsComplete()
    {
        TransparentImage.SetActive(true);
        AllLevelCompleteDialog.SetActive(true);
        Time.timeScale = 0;
        gameObject.GetComponent<TimerScript>().enabled = false;
    }
    IEnumerator LevelComplete()
    {
        // The half second passes at the current time scale. The dialog then appears through a
        // 0.1-second Invoke at a 0.1 time scale, about one real second later.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0.1f;
        Invoke("FuncLevelComplete", 0.1f);
    }
    void FuncLevelComplete()
    {
        TransparentImage.SetActive(true);
        LevelCompleteDialog.SetActive(true);
        // Writes the unlock again only when this level was the highest one open. With UnlockLevels
        // 3 on level 3 it writes 4, the same value OnLevelComplete already stored from the cached
        // field.
        if (UnlockLevels == LevelSelectedByUser && LevelSelectedByUser != 10)
        {
            PlayerPrefs.SetInt("UnlockLevels", UnlockLevels + 1);
        }
        gameObject.GetComponent<TimerScript>().enabled = false;
        cs.CarSoundOff();
    }
}
