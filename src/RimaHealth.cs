/*
 * Tracks Rima's health and energy, draws them as fill bars that ease toward their values, and runs
 * the damage, healing and death flows. Starting values come from GameControl in Awake, and the
 * difficulty read in Start adds to every hit and subtracts from every heal. Other scripts call
 * TakeDamage or trigger heals; Update turns the damaged and Heal flags into screen flashes and
 * calls Death once when health reaches zero. Death fades out audio, shows the death canvas and
 * offers a rewarded ad before reloading the level named in GameControl.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;

public class RimaHealth : MonoBehaviour
{
    public float currentHealth;
    public float currentEnergy;
    public Vector2 DamageEffectPos;
    public Image healthSlider;
    public Image HuvaEnergyImage;
    public AudioClip deathClip;
    public GameObject HealSound;
    public AudioSource HealSoundAudio;

    Animator anim;
    private Animator DeathCanvas;
    private Animator SC;
    AudioSource playerAudio;
    public bool isDead;
    public bool damaged;
    public bool Heal;
    public float Delay = 7f;
    public float Delay1 = 0.5f;
    public float Delay2 = 5.5f;
    Animation Cam;
    Animation HealFlashAnim;
    Animation DamageFlashAnim;
    Animation Rimation;
    Animation HealthCanvasAnim;
    /// <summary>
    /// While false, TakeDamage ignores hits; a hit clears it and WaitHurt sets it again, giving a
    /// short invulnerability window.
    /// </summary>
    public bool Hurt = true;
    Camera CamCo;
    bool AuidoFadeDone;
    public GameObject DeathParticle;
    RimaMovement rimaMovement;
    public GameObject DamageFlash;
    public GameObject HealFlash;
    public GameObject PuaseMenuOb;
    PauseMenu PauseMenuScript;
    public bool LoseEnergy;
    /// <summary>
    /// Added to each hit and subtracted from each health-stone heal: 0 on Easy, 5 on Normal, 10 on
    /// Hard.
    /// </summary>
    public int DifficultyAmount;
    public bool AdDone;
    
    public bool AudioFadeIn = true;
    public enum Fade { In, Out };

    void Start ()
    {
        SC = GameObject.Find("ScreenCloseEffect").GetComponent<Animator>();
        DeathCanvas = GameObject.Find("DeathCanvas").GetComponent<Animator>();
        PauseMenuScript = PuaseMenuOb.GetComponent<PauseMenu>();

        if (GameObject.Find("HealthGainCanvasParticle") != null)
        {
            HealthCanvasAnim = GameObject.Find("HealthGainCanvasParticle").GetComponent<Animation>();
        }

        
        if (AudioFadeIn)
        {
            StartCoroutine(FadeAudio(4, Fade.In));
        }
        
        rimaMovement = GetComponent<RimaMovement>();

        DamageFlashAnim = DamageFlash.GetComponent<Animation>();
        HealFlashAnim = HealFlash.GetComponent<Animation>();

        // Any other Difficulty string leaves DifficultyAmount at its Inspector value.
        if (GameControl.control.Difficulty == "Easy")
        {
            DifficultyAmount = 0;
        }
        if (GameControl.control.Difficulty == "Normal")
        {
            DifficultyAmount = 5;
        }
        if (GameControl.control.Difficulty == "Hard")
        {
            DifficultyAmount = 10;
        }
    }

    void Awake()
    {
        // Awake runs before Start, so silencing here keeps the first frames quiet until the
        // fade-in started in Start raises the volume.
        if (AudioFadeIn)
        {
            AudioListener.volume = 0;
        }

        anim = GetComponent<Animator>();
        Rimation = GetComponent<Animation>();
        playerAudio = GetComponent<AudioSource>();
        HealSoundAudio = HealSound.GetComponent<AudioSource>();
        Cam = Camera.main.GetComponent<Animation>();
        CamCo = Camera.main.GetComponent<Camera>();
        currentHealth = GameControl.control.RimaHealthValue;
        currentEnergy = GameControl.control.HuvaEnergy;
        // Setting the bars directly here keeps them from easing up from their scene values on the
        // first frames.
        healthSlider.fillAmount = currentHealth / 100f;
        HuvaEnergyImage.fillAmount = currentEnergy / 100f;
    }


    void Update ()
    {

        // Each frame the fill moves a fraction Time.deltaTime * 1.2 of the remaining gap: at 50
        // fps with fill 0.8 and health 50, it moves 0.3 * 0.024 = 0.0072.
        healthSlider.fillAmount = Mathf.Lerp(healthSlider.fillAmount, (currentHealth / 100f), Time.deltaTime * 1.2f);
        HuvaEnergyImage.fillAmount = Mathf.Lerp(HuvaEnergyImage.fillAmount, (currentEnergy / 100f), Time.deltaTime * 1.2f);

        // Energy regenerates only when Rima can't shoot or is in multi-attack, and only below 75
        // with LoseEnergy off. It eases toward 75, so from 35 at 50 fps it gains 40 * 0.002 = 0.08
        // this frame.
        if (!rimaMovement.Shootable || rimaMovement.MultiAttack)
        {
            if (currentEnergy < 75 && !LoseEnergy)
            {
                currentEnergy = Mathf.Lerp(currentEnergy, 75f, Time.deltaTime * 0.1f);
            }
        }
        // Heals can push health past 100; it is clamped back here on the next Update.
        if (currentHealth > 100)
        {
            currentHealth = 100;
        }

        if (currentEnergy > 100)
        {
            currentEnergy = 100;
        }

        if (currentHealth > 0)
        {
            DeathParticle.SetActive(false);
        }

        if (currentHealth <= 0)
        {
            rimaMovement.velocity.y = 0f;
        }

        // Heal and damaged are one-frame signals, read here and cleared right after. Restarting
        // the named coroutine restarts its 2-second timer, so a second heal keeps the flash on.
        if (Heal && currentHealth <= 100)
        {
            HealFlashAnim.enabled = true;
            HealFlashAnim.Play("FlashScreen");
            StopCoroutine("WaitHealFalsh");
            StartCoroutine("WaitHealFalsh");
        }

        Heal = false;

        // The hit that kills Rima gets no damage flash.
        if (damaged && currentHealth > 0)
        {
            DamageFlashAnim.enabled = true;
            DamageFlashAnim.Play("DamageFlashScreen");
            StopCoroutine("WaitHurtFalsh");
            StartCoroutine("WaitHurtFalsh");
        }

        damaged = false;

        if (currentHealth <= 0 && !isDead)
        {
            Death();
            rimaMovement.Playable = false;
            anim.SetBool("RimaDie", true);
            anim.Play("RimaDie");
        }
    }

    /// <summary>
    /// Ignores the hit unless Rima is alive, outside the invulnerability window, and either
    /// playable or with the swipe controls active. It cancels jump-related states, applies
    /// knockback and subtracts amount + DifficultyAmount (10 on Hard removes 20). It then moves the
    /// controller one gravity step at once.
    /// </summary>
    public void TakeDamage(int amount)
    {
        if (currentHealth > 0 && Hurt)
        {
            if (rimaMovement.Playable || rimaMovement.SwipeManagerHolder.activeInHierarchy)
            {
                if (rimaMovement.PJuppmMove)
                {
                    rimaMovement.Jump();
                }

                if (rimaMovement.MoonGravityCap && rimaMovement.MoonGravity)
                {
                    rimaMovement.MoonGravityOut();
                }
                rimaMovement.Pulling = false;
                rimaMovement.TimeToMoveBack = false;
                damaged = true;

                if (rimaMovement.DoubleJumpCap && !rimaMovement.DoubleJump)
                {
                    rimaMovement.DoubleJump = true;
                }

                Hurt = false;
                StartCoroutine(WaitHurt());
                // Knockback pushes against the current input; if both hInput and input.x are
                // nonzero, the second assignment wins.
                if (Mathf.Abs(rimaMovement.hInput) > 0)
                {
                    rimaMovement.velocity.x = -rimaMovement.hInput * DamageEffectPos.x;
                }
                if (Mathf.Abs(rimaMovement.input.x) > 0)
                {
                    rimaMovement.velocity.x = -rimaMovement.input.x * DamageEffectPos.x;
                }
                rimaMovement.velocity.y = DamageEffectPos.y;
                anim.Play("RimaHurt");

                // The hurt shake replaces only the idle camera clips, so other camera animations
                // aren't cut off.
                if (Cam.IsPlaying("CamIdle") || Cam.IsPlaying("CamIdleShake"))
                {
                    if (rimaMovement.Playable)
                    {
                        Cam.Play("CamRimaHurt");
                    }
                }

                currentHealth -= (amount  + DifficultyAmount);
                playerAudio.Play();
                rimaMovement.velocity.y += rimaMovement.gravity * Time.deltaTime;
                rimaMovement.controller.Move(rimaMovement.velocity * Time.deltaTime);

            }
        }
    }

    /// <summary>
    /// Hands Rima to the Animator, zeroes input, gives a last knockback, shows the death canvas and
    /// starts the ad flow; AuidoFadeDone keeps the fade-out from starting twice.
    /// </summary>
    void Death()
    {
        rimaMovement.RimaDemoMove = false;

        DeathParticle.SetActive(true);
        rimaMovement.Playable = false;
        if (!AuidoFadeDone)
        {
            StartCoroutine(FadeAudio(3, Fade.Out));
            AuidoFadeDone = true;
        }
        PauseMenuScript.Do = false;
        
        anim.enabled = true;
        Rimation.enabled = false;
        isDead = true;

        if (Mathf.Abs(rimaMovement.hInput) > 0 )
        {
            rimaMovement.velocity.x = -rimaMovement.hInput * DamageEffectPos.x;
        }

        if (Mathf.Abs(rimaMovement.input.x) > 0)
        {
            rimaMovement.velocity.x = -rimaMovement.input.x * DamageEffectPos.x;
        }

        rimaMovement.hInput = 0f;
        rimaMovement.velocity.y = DamageEffectPos.y;

        playerAudio.Play();
        DeathCanvas.enabled = true;

        StartCoroutine(ShowRewardedAd());
    }

    /// <summary>
    /// Disabling the stone's collider first keeps the same stone from healing twice; the effect and
    /// the health gain then run as separate delayed coroutines.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name == "HealthStone")
        {
            col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            col.gameObject.GetComponentInParent<Animation>().Play("RimaHeathGainAnim");
            HealSoundAudio.Play();

            StartCoroutine(HealthStone());
            StartCoroutine(HealTrue());

        }
    }    

    /// <summary>
    /// The canvas particle plays only if it was found in Start.
    /// </summary>
    public IEnumerator HealthStone()
    {

        while (PauseMenuScript.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.15f);
        if (HealthCanvasAnim != null)
        {
            HealthCanvasAnim.Play("HealthGainCanvasParticleAnim");
        }
    }

    /// <summary>
    /// Mathf.Lerp clamps i, so volume ends exactly at the target. Each wait is shorter than a
    /// frame, so the loop in effect advances once per frame: with timer 4, i gains 0.25 per second
    /// and the fade lasts about 4 seconds.
    /// </summary>
    public IEnumerator FadeAudio(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            AudioListener.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    IEnumerator WaitHurt()
    {
        while (PauseMenuScript.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        Hurt = true;
    }

    /// <summary>
    /// Adds 20 - DifficultyAmount after 1.15 s: 20 on Easy, 15 on Normal, 10 on Hard.
    /// </summary>
    public IEnumerator HealTrue()
    {
        while (PauseMenuScript.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.15f);
        Heal = true;
        currentHealth += (20 - DifficultyAmount);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so this delay runs only while Time.timeScale is above zero.
    /// </summary>
    IEnumerator WaitLoadGame()
    {
        yield return new WaitForSeconds(5);
        StartCoroutine(WaitDoLoad());
    }

    IEnumerator WaitDoLoad()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(GameControl.control.LevelName);

        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Real time is used so the 3.2 s delay passes whatever the time scale. If an ad is ready it
    /// pauses the game and leaves resuming and reloading to HandleShowResult; otherwise it restores
    /// the time scale and reloads itself.
    /// </summary>
    IEnumerator ShowRewardedAd()
    {
        yield return new WaitForSecondsRealtime(3.2f);
        AdDone = false;
        SC.enabled = true;

        if (Advertisement.IsReady())
        {
            ShowOptions Show = new ShowOptions();
            Show.resultCallback = HandleShowResult;
            CamCo.enabled = false;
            Advertisement.Show(Show);
            Time.timeScale = 0;
            AdDone = true;
        }

        if (!Advertisement.isShowing && AdDone == false)
        {
            CamCo.enabled = false;
            Time.timeScale = 1;
            StartCoroutine(WaitLoadGame());
        }
    }

    /// <summary>
    /// Every result resumes time and starts the same delayed reload.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Time.timeScale = 1;
                StartCoroutine(WaitLoadGame());
                break;

            case ShowResult.Skipped:
                Time.timeScale = 1;
                StartCoroutine(WaitLoadGame());
                break;

            case ShowResult.Failed:
                Time.timeScale = 1;
                StartCoroutine(WaitLoadGame());
                break;
        }
    }

    /// <summary>
    /// Like WaitHurtFalsh, the 2-second countdown starts only once any pause ends.
    /// </summary>
    IEnumerator WaitHealFalsh()
    {
        while (PauseMenuScript.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2f);
        HealFlashAnim.enabled = false;

    }

    IEnumerator WaitHurtFalsh()
    {
        while (PauseMenuScript.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2f);
        DamageFlashAnim.enabled = false;

    }
}
