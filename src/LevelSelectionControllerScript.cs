using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu car and level choice. Levels up to "UnlockLevels" are open, and level 1 always is.
/// </summary>
public class LevelSelectionControllerScript : MonoBehaviour
{
    public void OnCarSelect(int car)
    {
        PlayerPrefs.SetInt("CarKey", car);
    }

    public void OnLevelSelect(int level)
    {
        if (level > 1 && level > PlayerPrefs.GetInt("UnlockLevels"))
        {
            print("Level " + level + " is locked");
            return;
        }
        PlayerPrefs.SetInt("LevelNo", level);
        SceneManager.LoadScene("CarParkingScene");
    }

    /// <summary>
    /// Opens the next locked level. With nothing saved only level 1 is open, so the first unlock
    /// saves 2; level 10 is the last.
    /// </summary>
    public void unLockNectLevel()
    {
        int UnlockLevels = System.Math.Max(PlayerPrefs.GetInt("UnlockLevels"), 1);
        if (UnlockLevels < 10)
        {
            PlayerPrefs.SetInt("UnlockLevels", UnlockLevels + 1);
        }
    }
}
