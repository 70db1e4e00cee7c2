// The host's part for shooting and the older controllers: the targets Rima's light bird aims at
// (an obstacle, the condor, the ceiling spider, the ground spider), a plain trigger zone, and the
// first scenes' heroes driven by PlayerMovement and by PlayerController.
using UnityEngine;

public static partial class Scenes
{
    // An "Enemy"-tagged solid box with the "ShootDis" child the bullets steer to.
    static GameObject Target(string name, Vector2 position)
    {
        GameObject go = Make(name, null, "Enemy");
        go.layer = LayerMask.NameToLayer("Enemy");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        Make("ShootDis", go.transform);
        return go;
    }

    /// <summary>A breakable obstacle with Rima in its zone (what its detection sets).</summary>
    public static AbstacleHealth Obstacle(string name, Vector2 position)
    {
        AbstacleHealth health = Target(name, position).AddComponent<AbstacleHealth>();
        health.RimaIn = true;
        return health;
    }

    /// <summary>A condor whose trigger box of the given size is its zone.</summary>
    public static Condor CondorEnemy(string name, Vector2 position, Vector2 zone)
    {
        GameObject go = Target(name, position);
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        box.size = zone;
        box.isTrigger = true;
        return go.AddComponent<Condor>();
    }

    /// <summary>A ceiling spider, idle, with Rima in its zone.</summary>
    public static SpiderCellingShoot CeilingSpider(string name, Vector2 position, RimaMovement rima)
    {
        GameObject go = Target(name, position);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        SpiderCellingShoot spider = go.AddComponent<SpiderCellingShoot>();
        spider.Rima = rima.transform;
        spider.EnemyModel = Make("SpiderModel", go.transform);
        spider.EnemyModel.AddComponent<Animator>();
        Wire(spider, go.transform, "EnterAudio", "ShootAudio", "DeathAudio", "CollisionAudio");
        spider.SpiderBullet = Orb("SpiderBullet", go.transform);
        SpiderBullet bullet = spider.SpiderBullet.AddComponent<SpiderBullet>();
        Wire(bullet, spider.SpiderBullet.transform, "CollisionAudio", "BulletSmoke", "Explode");
        spider.HuvaEnergy = Orb("HuvaEnergy", go.transform);
        spider.HuvaEnergy.AddComponent<HuvaEnergy>();
        rima.SpiderCellingTriggerIn = true;
        return spider;
    }

    // A small put-away body with a circle trigger, as the enemies' bullets and energy orbs are.
    static GameObject Orb(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        go.SetActive(false);
        return go;
    }

    /// <summary>The first scenes: camera, ground, and the hero "Rima" with PlayerMovement.</summary>
    public static PlayerMovement OldLevel(Vector2 position)
    {
        Control();
        MainCamera("MainCamera", CameraClips);
        Ground("Ground", new Vector2(0, -1.5f), new Vector2(200, 1));
        return OldRima(position);
    }

    /// <summary>The hero as PlayerMovement drives it, with its checks, sounds, glide and light bird.</summary>
    public static PlayerMovement OldRima(Vector2 position)
    {
        GameObject rima = Make("Rima", null, "Player");
        rima.layer = LayerMask.NameToLayer("Player");
        rima.transform.position = position;
        rima.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        rima.AddComponent<Rigidbody2D>().gravityScale = 3;
        rima.AddComponent<Animator>();
        PlayerMovement move = rima.AddComponent<PlayerMovement>();
        move.playerMask = 1 << GroundLayer;
        move.BlockJump = true;
        move.GroundCheck = Make("GroundCheck", rima.transform);
        move.GroundCheck.transform.localPosition = new Vector3(0, -1.1f, 0);
        move.GroundCheck.AddComponent<AudioSource>();
        Make("GroundCheck1", rima.transform).transform.localPosition = new Vector3(-0.4f, -1.1f, 0);
        Make("GroundCheck2", rima.transform).transform.localPosition = new Vector3(0.4f, -1.1f, 0);
        Make("BlockedCheck", rima.transform).transform.localPosition = new Vector3(0.7f, 0, 0);
        Make("BlockedCheck1", rima.transform).transform.localPosition = new Vector3(0.7f, -0.7f, 0);
        Make("BlockedCheck2", rima.transform).transform.localPosition = new Vector3(0.7f, 0.7f, 0);
        Wire(move, rima.transform, "AnimeCamera", "AirBlock", "Mash", "LightBirdShootSound", "AttackParticle", "DoubleJumpShap",
            "DoubleJumpSound", "TouchGroundSound", "DustForStop", "DustForUnground", "LightBird", "BirdLight");
        move.BirdLight.AddComponent<Light>().enabled = false;
        move.LightBird.localPosition = new Vector3(-0.5f, 1.5f, 0);
        Animation mash = move.Mash.GetComponent<Animation>();
        mash.AddClip("MashStart", 0.3f);
        mash.AddClip("MashEnd", 0.3f);
        move.Mash.SetActive(false);
        move.DoubleJumpShap.SetActive(false);

        // The bullet prefab: kept under a put-away holder, so only its clones are in play.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        move.LightBullet = Make("LightBullet", prefabs.transform, "LightBullet");
        move.LightBullet.AddComponent<CircleCollider2D>().isTrigger = true;
        move.LightBullet.GetComponent<CircleCollider2D>().radius = 0.2f;
        move.LightBullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        move.LightBullet.AddComponent<ParticleSystem>();
        move.LightBullet.AddComponent<Animation>().AddClip("LightBullet", 0.5f);
        BulletTrigger trigger = move.LightBullet.AddComponent<BulletTrigger>();
        trigger.BulletSmoke = Make("BulletSmoke", move.LightBullet.transform);
        trigger.BulletSmoke.AddComponent<Animation>().AddClip("BulletSmoke", 0.5f);
        return move;
    }

    /// <summary>The ground spider of the first scenes, waiting (not attacking) on the ground.</summary>
    public static SpiderGround GroundSpider(string name, Vector2 position, Transform rima)
    {
        GameObject go = Make(name, null, "Enemy");
        go.layer = LayerMask.NameToLayer("Enemy");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        SpiderGround spider = go.AddComponent<SpiderGround>();
        spider.Rima = rima;
        spider.StartingPoint = Make(name + "Start").transform;
        spider.EnemyModel = Make("SpiderModel", go.transform);
        spider.EnemyModel.AddComponent<Animator>();
        Wire(spider, go.transform, "SpiderGroundReadyAttack", "SpiderGroundDeath", "SpiderGroundAttack", "SpiderGroundFlip");
        return spider;
    }

    /// <summary>The simple controller's hero, standing on a ground, with its ground check under its feet.</summary>
    public static PlayerController SimpleLevel(Vector2 position)
    {
        Control();
        MainCamera("MainCamera");
        Ground("Ground", new Vector2(0, -1.5f), new Vector2(200, 1));
        GameObject hero = Make("Hero", null, "Player");
        hero.layer = LayerMask.NameToLayer("Player");
        hero.transform.position = position;
        hero.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        hero.AddComponent<Rigidbody2D>().gravityScale = 3;
        hero.AddComponent<Animator>();
        PlayerController controller = hero.AddComponent<PlayerController>();
        controller.groundCheck = Make("groundCheck", hero.transform).transform;
        controller.groundCheck.localPosition = new Vector3(0.3f, -1.05f, 0);
        controller.whatIsGround = 1 << GroundLayer;
        return controller;
    }
}
