// The host's part for Rima's health and the hazards that hurt her: a level with the saved health,
// energy and difficulty, the death and screen-close canvases off until death, a health stone, the
// rewarded-ad button's messages, falling-stone spawners and their triggers, a falling edge and the
// dust storm with its check point, each wired as the level scenes would hold them.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A level whose GameControl holds the given difficulty, health and energy.</summary>
    public static RimaHealth HealthLevel(string difficulty, float health, float energy)
    {
        RimaMovement move = Level();
        GameControl control = GameObject.Find("GameControl").GetComponent<GameControl>();
        control.Difficulty = difficulty;
        control.RimaHealthValue = health;
        control.HuvaEnergy = energy;
        Camera.main.GetComponent<Animation>().AddClip("CamShake1", 0.5f);
        Make("HealthGainCanvasParticle").AddComponent<Animation>().AddClip("HealthGainCanvasParticleAnim", 1f);
        RimaHealth rima = move.GetComponent<RimaHealth>();
        rima.DamageEffectPos = new Vector2(6, 10);
        rima.HealFlash.GetComponent<Animation>().AddClip("FlashScreen", 0.5f);
        rima.DamageFlash.GetComponent<Animation>().AddClip("DamageFlashScreen", 0.5f);
        return rima;
    }

    /// <summary>A health stone (a trigger named "HealthStone" under an animated holder).</summary>
    public static GameObject HealthStone(Vector2 position)
    {
        GameObject holder = Make("HealthStoneHolder");
        holder.transform.position = position;
        holder.AddComponent<Animation>().AddClip("RimaHeathGainAnim", 1f);
        GameObject stone = Make("HealthStone", holder.transform);
        stone.AddComponent<BoxCollider2D>().isTrigger = true;
        return stone;
    }

    /// <summary>The rewarded-ad button with its three messages, hidden.</summary>
    public static RewardedAds RewardedAdButton()
    {
        GameObject button = Make("RewardedAdButton");
        RewardedAds ads = button.AddComponent<RewardedAds>();
        Wire(ads, button.transform, "SuccesMessege", "FailedMessege", "FullMessege");
        ads.SuccesMessege.SetActive(false);
        ads.FailedMessege.SetActive(false);
        ads.FullMessege.SetActive(false);
        return ads;
    }

    /// <summary>A falling stone, put away as a prefab until a StoneInstantiator makes one.</summary>
    public static GameObject FallingStonePrefab()
    {
        GameObject stone = Make("FallingStone");
        stone.AddComponent<CircleCollider2D>().isTrigger = true;
        stone.AddComponent<Rigidbody2D>();
        stone.AddComponent<SpriteRenderer>();
        stone.AddComponent<AudioSource>();
        stone.AddComponent<Animation>().AddClip("StoneCrush", 1f);
        FallingStone falling = stone.AddComponent<FallingStone>();
        falling.ThisAnim = "StoneCrush";
        Wire(falling, stone.transform, "Smoke", "ColParticle", "CollisionAudio");
        falling.ColParticle.SetActive(false);
        falling.CollisionAudio.SetActive(false);
        stone.SetActive(false);
        return stone;
    }

    /// <summary>An object named "StoneInstantiator" at the given point making stones every delay seconds.</summary>
    public static StoneInstantiator StoneSpawner(Vector2 position, float delay, Transform parent = null)
    {
        GameObject go = Make("StoneInstantiator", parent);
        go.transform.position = position;
        go.AddComponent<AudioSource>();
        StoneInstantiator spawner = go.AddComponent<StoneInstantiator>();
        spawner.Stone = FallingStonePrefab();
        spawner.Delay = delay;
        return spawner;
    }

    /// <summary>The quake trigger: a spawner above, off until Rima enters the trigger's box.</summary>
    public static TrigerEarthQueck EarthQuake(Vector2 trigger, Vector2 spawner, float delay)
    {
        GameObject go = Make("TrigerEarthQueck");
        go.transform.position = trigger;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        TrigerEarthQueck quake = go.AddComponent<TrigerEarthQueck>();
        quake.StoneInstantiator = StoneSpawner(spawner, delay).gameObject;
        quake.StoneInstantiator.SetActive(false);
        quake.WoodBodyAudio = Make("WoodBodyAudio");
        quake.WoodBodyAudio.AddComponent<AudioSource>();
        return quake;
    }

    /// <summary>A spawner seen on screen: OnBComeVisibleGetStoneIns turns it on only while seen.</summary>
    public static StoneInstantiator SeenSpawner(Vector2 position, float delay)
    {
        StoneInstantiator spawner = StoneSpawner(position, delay);
        spawner.gameObject.AddComponent<SpriteRenderer>();
        spawner.gameObject.AddComponent<OnBComeVisibleGetStoneIns>();
        spawner.enabled = false;
        return spawner;
    }

    /// <summary>A seen object whose particle child holds the spawner (OnBComeVisiBleSetActive).</summary>
    public static OnBComeVisiBleSetActive SeenParticleSpawner(Vector2 position, float delay)
    {
        GameObject go = Make("StoneFallArea");
        go.transform.position = position;
        go.AddComponent<SpriteRenderer>();
        OnBComeVisiBleSetActive seen = go.AddComponent<OnBComeVisiBleSetActive>();
        seen.PS = Make("PS", go.transform);
        seen.PS.AddComponent<ParticleSystem>();
        StoneSpawner(position, delay, seen.PS.transform);
        seen.Instantioator = true;
        return seen;
    }

    /// <summary>A trigger box that holds a spawner which OnEnterGetScriptOn runs while Rima is inside.</summary>
    public static StoneInstantiator EnteredSpawner(Vector2 position, Vector2 size, float delay)
    {
        StoneInstantiator spawner = StoneSpawner(position, delay);
        spawner.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        spawner.GetComponent<BoxCollider2D>().size = size;
        spawner.gameObject.AddComponent<OnEnterGetScriptOn>();
        spawner.enabled = false;
        return spawner;
    }

    /// <summary>A falling edge: its RimaPassEdge trigger drops from the given point to the ground.</summary>
    public static RimaPassEdge FallingEdge(Vector2 position)
    {
        GameObject go = Make("Edge");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Rigidbody2D>();
        return go.AddComponent<RimaPassEdge>();
    }

    /// <summary>The dust storm following Rima, with a check point trigger at the given point.</summary>
    public static DustCoolDownCheckPoint DustStorm(Vector2 checkPoint, bool stopFollow)
    {
        GameObject rima = GameObject.Find("Rima");
        GameObject dust = Make("DustStorm", rima.transform);
        DustFollowML follow = dust.AddComponent<DustFollowML>();
        follow.projectile = rima.transform;
        follow.DustHolder = Make("DustHolder", dust.transform).transform;
        GameObject point = Make("DustCoolDownCheckPoint");
        point.transform.position = checkPoint;
        point.AddComponent<BoxCollider2D>().isTrigger = true;
        DustCoolDownCheckPoint check = point.AddComponent<DustCoolDownCheckPoint>();
        check.DustFollow = follow;
        check.StopFollow = stopFollow;
        return check;
    }
}
