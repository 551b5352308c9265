using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The snake on the scene object "Snake": builds its segments, climbs while the game runs, steers
/// the head by the pointer and runs the rocket, magnet and invincible boosts.
/// </summary>
public class SnakeMovement : MonoBehaviour
{
    public static SnakeMovement instance;
    /// <summary>
    /// The skin, an index into ColorManager.ColorModeColors. Static, so it survives a reload as the
    /// mode does.
    /// </summary>
    public static int colorNo;

    public List<Transform> BodyParts = new List<Transform>();
    public GameObject bodyPrefab;
    public int initialAmount = 5;
    public float distance = 0.5f;
    /// <summary>
    /// How fast a segment closes the sideways gap to the one ahead, per second, by lerpIndex.
    /// </summary>
    public float[] lerpTimes = new float[] { 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 };

    public TextMesh SnakeLength;
    public ParticleSystem collisionParticle;
    public ParticleSystem bombParticle;

    public float currSpeed;
    public bool rocketMode, magnetMode, isInvincible, isBarCollided;

    [Header("Boosts")]
    [Space(10)]
    // A rocket run raises speed by this many 0.5 steps, so DecreaseSpeed can step back exactly.
    public int rocketSteps = 4;
    public float rocketTime = 3;
    public float magnetTime = 5;
    public float invincibleTime = 3;

    void Awake()
    {
        instance = this;
        for (int i = 0; i < initialAmount; i++)
        {
            AddBodyPart();
        }
        AssignHead();
    }

    public void StartGame()
    {
        GameController.gameState = GameController.GAMESTATE.GAME;
        currSpeed = GameController.instance.speed;
    }

    void Update()
    {
        if (GameController.gameState != GameController.GAMESTATE.GAME) return;

        Transform head = BodyParts[0];
        if (Input.GetMouseButton(0) && !GameController.instance.IsPointerOverUIObject())
        {
            float half = GameController.instance.ScreenWidth / 2;
            float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            head.localPosition = new Vector3(Mathf.Clamp(x, -half, half), head.localPosition.y, 0);
        }

        // A block being broken or a bar holds the head where it is.
        if (!isBarCollided)
        {
            head.localPosition = head.localPosition + new Vector3(0, currSpeed * Time.deltaTime, 0);
            currSpeed = Mathf.Lerp(currSpeed, GameController.instance.speed, Time.deltaTime);
        }

        float follow = lerpTimes[Mathf.Clamp(GameController.instance.lerpIndex, 0, lerpTimes.Length - 1)] * Time.deltaTime;
        for (int i = 1; i < BodyParts.Count; i++)
        {
            Vector3 ahead = BodyParts[i - 1].localPosition;
            Vector3 pos = BodyParts[i].localPosition;
            BodyParts[i].localPosition = new Vector3(Mathf.Lerp(pos.x, ahead.x, follow), ahead.y - distance, 0);
        }
    }

    public void AddBodyPart()
    {
        Vector3 pos = Vector3.zero;
        if (BodyParts.Count > 0) pos = BodyParts[BodyParts.Count - 1].localPosition - new Vector3(0, distance, 0);

        Transform part = Instantiate(bodyPrefab).transform;
        part.SetParent(transform);
        part.localPosition = pos;
        part.GetComponent<BodyPart>().ChangeSkin(colorNo);
        BodyParts.Add(part);
        SnakeLength.text = (BodyParts.Count - 1).ToString();
    }

    /// <summary>
    /// Takes out the head, which the caller has already hidden.
    /// </summary>
    public void RemoveBodyPart()
    {
        Transform head = BodyParts[0];
        BodyParts.RemoveAt(0);
        Destroy(head.gameObject);
        SnakeLength.text = (BodyParts.Count - 1).ToString();
    }

    public void AssignHead()
    {
        BodyParts[0].tag = "Head";
        SnakeLength.transform.SetParent(BodyParts[0]);
        SnakeLength.transform.localPosition = new Vector3(0, 0.6f, -1);
    }

    public void ChangeHeadColor(int index)
    {
        BodyParts[0].GetComponent<BodyPart>().ChangeSkin(index);
    }

    public void ChangeSkin(int index)
    {
        colorNo = index;
        foreach (Transform part in BodyParts)
        {
            part.GetComponent<BodyPart>().ChangeSkin(index);
        }
    }

    public void StartRocketMode()
    {
        rocketMode = true;
        float speedBefore = GameController.instance.speed;
        GameController.instance.speed += rocketSteps * 0.5f;
        GameController.instance.lerpIndex += rocketSteps;
        BoostBar.instance.StartRocketBar();
        StartCoroutine(Boost_E(rocketTime, true, speedBefore));
    }

    public void StartMagnetMode()
    {
        magnetMode = true;
        BoostBar.instance.StartMagnetBar();
        StartCoroutine(Boost_E(magnetTime, false, 0));
    }

    IEnumerator Boost_E(float duration, bool rocket, float speedBefore)
    {
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            BoostBar.instance.barFill.fillAmount = 1 - t / duration;
            yield return null;
        }
        BoostBar.instance.StopBar();
        // DecreaseSpeed steps back to the speed before and then ends rocket mode.
        if (rocket) GameController.instance.DecreaseSpeed(speedBefore);
        else magnetMode = false;
    }

    /// <summary>
    /// Invoked by GameController.ResumeGame once a rewarded video bought a continue.
    /// </summary>
    void ContinueGame()
    {
        foreach (Transform part in BodyParts)
        {
            part.gameObject.SetActive(true);
        }
        while (BodyParts.Count < initialAmount)
        {
            AddBodyPart();
        }
        AssignHead();
        isBarCollided = false;
        currSpeed = GameController.instance.speed;
        GameController.gameState = GameController.GAMESTATE.GAME;
        StartCoroutine(Invincible_E());
    }

    IEnumerator Invincible_E()
    {
        isInvincible = true;
        foreach (Transform part in BodyParts) part.GetComponent<BodyPart>().StartInvincibleMode();
        yield return new WaitForSeconds(invincibleTime);
        foreach (Transform part in BodyParts) part.GetComponent<BodyPart>().StopInvicibleMode();
        isInvincible = false;
    }

    public void PlayCollisionParticles()
    {
        PlayAtHead(collisionParticle);
    }

    public void PlayBombParticle()
    {
        PlayAtHead(bombParticle);
    }

    void PlayAtHead(ParticleSystem particle)
    {
        particle.transform.position = BodyParts[0].position;
        particle.Play();
    }
}
