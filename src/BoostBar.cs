/*
 * Shows the boost bar UI through a static instance set in Awake. Both start methods show the bar
 * at full fill. The magnet picks its icon by celebration mode, and StopBar hides the bar and all
 * three icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostBar : MonoBehaviour
{

    public static BoostBar instance;
    public GameObject BoostParent;
    public Image barFill;
    public GameObject magnetIcon_normal;
    public GameObject magnetIcon_celebration;
    public GameObject rocketIcon_normal;

    void Awake()
    {
        instance = this;
    }
    public void StartMagnetBar()
    {
        BoostParent.SetActive(true);
        // Fill starts at 1 on every start; nothing here lowers it.
        barFill.fillAmount = 1;

        if (GameController.celebrationMode == GameController.CELEBRATIONMODE.NO)
        {
            magnetIcon_normal.SetActive(true);
        }
        else
        {
            magnetIcon_celebration.SetActive(true);
        }

    }
    public void StartRocketBar()
    {
        BoostParent.SetActive(true);
        barFill.fillAmount = 1;
        rocketIcon_normal.SetActive(true);
    }
    public void StopBar()
    {
        BoostParent.SetActive(false);
        magnetIcon_normal.SetActive(false);
        magnetIcon_celebration.SetActive(false);
        rocketIcon_normal.SetActive(false);

    }
}
