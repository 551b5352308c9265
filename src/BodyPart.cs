/*
 * Stores a segment's color and plays its invincibility blink. Every 0.4 s a coroutine fades alpha
 * to 0.3 over 0.2 s and then back to 1, filling each interval. StopInvicibleMode cancels the
 * repeats and restores full alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BodyPart : MonoBehaviour
{

    public int colorIndex;
    public void ChangeSkin(int index)
    {
        colorIndex = index;
        // colorIndex indexes ColorModeColors directly, so it must be in that array's range.
        GetComponent<SpriteRenderer>().sprite = ColorManager.instance.ColorModeColors[colorIndex];

    }
    public void StartInvincibleMode()
    {
        InvokeRepeating("InvincibleMode", 0.1f, 0.4f);
    }
    void InvincibleMode()
    {

        StartCoroutine(InvincibleMode_E());

    }
    IEnumerator InvincibleMode_E()
    {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.3f, "time", 0.2f, "includechildren", false));
        yield return new WaitForSeconds(0.2f);
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0.2f, "includechildren", false));
        yield return new WaitForSeconds(0.2f);

    }
    public void StopInvicibleMode()
    {
        CancelInvoke();
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0.2f, "includechildren", false));

    }
}
