// The host's part: the cutscene and level triggers of the missions, and the cave door puzzle of
// the third, as their scenes hold them. Each builds on a level from TriggersLevel(): Scenes.Level()
// with Rima also carrying the PlayerMovement that the cutscenes freeze, the camera holder's clips
// and a "Props" root under which the objects that the triggers switch are kept (so
// that the inactive ones can be found too). A trigger is a box at TriggerX that Rima sets off by
// being moved into it. The tests of the triggers use these.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Where the triggers stand.</summary>
    public const float TriggerX = 5f;
    /// <summary>How long the scenes make the freeze-and-restore cutscenes last.</summary>
    public const float CutsceneDelay = 6f;

    /// <summary>The main camera's clips that the trigger scenes add.</summary>
    public static readonly string[] TriggerCameraClips = {
        "CamDestroyOther", "CamMagicStone", "CamCaveButton", "CamCaveDoor", "CameraRimaFeltDown", "BathamVsTrex",
        "RimaDarknessRises", "CamEnvironmentDestroy", "CamSizeIn", "CamSizeOut", "CamObjective1", "CamObjective2",
        "CamObjective3", "CamPillar" };

    /// <summary>A level for the triggers; gives Rima's PlayerMovement.</summary>
    public static PlayerMovement TriggersLevel()
    {
        // Level() supplies Rima with her RimaMovement and its TCam, and everything below hangs
        // extra parts on that same object rather than building a second Rima.
        RimaMovement move = Level();
        GameObject rima = move.gameObject;
        Animation clips = rima.GetComponent<Animation>();
        // Three of these clip names are also kinds that OneShotCutscene builds, so a scene with
        // one of those triggers finds a clip of the same name already on Rima.
        foreach (string clip in new[] { "RimaIdleLegacy", "RimaFallsOffTheHill", "RimaMeetsBatham", "OutOfTheCave" }) clips.AddClip(clip, 2f);
        // These two names are the ones the TriggerAfterUnderCave case later gives as CamAnim and
        // CamAnimExit, together with this same TCam.
        move.TCam.GetComponent<Animation>().AddClip("CamUnderCave", 1f);
        move.TCam.GetComponent<Animation>().AddClip("CamUnderCaveOut", 1f);

        // PlayerMovement sits beside RimaMovement on the one GameObject, and Cast later reads it
        // back through GetComponent to copy its GroundCheck and AnimeCamera into each trigger.
        PlayerMovement player = rima.AddComponent<PlayerMovement>();
        // A mask with only the GroundLayer bit set, so PlayerMovement's checks consider ground
        // colliders and nothing else.
        player.playerMask = 1 << GroundLayer;
        player.MashFlayBool = true;
        // BlockedCheck2 sits 0.8 ahead of and 0.8 above Rima's origin.
        Make("BlockedCheck2", rima.transform).transform.localPosition = new Vector3(0.8f, 0.8f, 0);
        Wire(player, rima.transform, "GroundCheck", "AnimeCamera", "AirBlock", "Mash", "DustForStop", "TouchGroundSound", "DustForUnground");
        // This relies on Wire having filled GroundCheck with an object just above. It moves that
        // object 1.1 below Rima's origin.
        player.GroundCheck.transform.localPosition = new Vector3(0, -1.1f, 0);

        Camera cam = Camera.main;
        // Camera.main must already carry an Animation. These are the names that the CamAnim,
        // CamChangeSize and TCamAnimation fields below refer to, such as CamMagicStone, CamSizeIn
        // and CamObjective1.
        foreach (string clip in TriggerCameraClips) cam.GetComponent<Animation>().AddClip(clip, 1f);
        // GameObject.Find only sees active objects, so the holder must be active at this point.
        // CrossFadeTrigger looks it up by the same name.
        Animation holder = GameObject.Find("MainCameraHolder").GetComponent<Animation>();
        holder.AddClip("MCHCaveReverb", 1f);
        holder.AddClip("MCHCaveReverbOut", 1f);
        // The root is looked up by name in Prop and in the RimaMeetsBatham case, so any of those
        // calls made before TriggersLevel finds nothing and fails on .transform.
        Make("Props");
        return player;
    }

    /// <summary>An object that a trigger switches, under "Props", with a sound and the given clips.</summary>
    public static GameObject Prop(string name, bool active = true, params string[] clips)
    {
        // Find works here because Props itself stays active. Only its children are ever switched
        // off.
        GameObject go = Make(name, GameObject.Find("Props").transform);
        go.AddComponent<AudioSource>();
        Animation anim = go.AddComponent<Animation>();
        foreach (string clip in clips) anim.AddClip(clip, 1f);
        // Activation is set last, so an inactive prop still carries its AudioSource and Animation
        // with all clips.
        go.SetActive(active);
        return go;
    }

    /// <summary>A trigger box named after its component, with a sound and an Animation, at the given x.</summary>
    public static T TriggerZone<T>(float x = TriggerX) where T : MonoBehaviour
    {
        // The GameObject takes the component's type name. For example,
        // TriggerZone<TriggerGreenLight>() gives a 2 by 4 box called "TriggerGreenLight" placed at
        // (5, 0).
        GameObject go = Zone(typeof(T).Name, new Vector2(x, 0), new Vector2(2, 4));
        go.AddComponent<AudioSource>();
        go.AddComponent<Animation>();
        // Only the component is returned, and callers reach the box through it, for example with
        // GetComponent<Animation>().
        return go.AddComponent<T>();
    }

    // The fields that the cutscenes share: Rima, the HUD, her ground and footstep sounds, the camera.
    static T Cast<T>(T trigger) where T : MonoBehaviour
    {
        // This needs a Rima built by TriggersLevel. Without one the PlayerMovement lookup gives
        // null and reading GroundCheck throws.
        GameObject rima = GameObject.Find("Rima");
        PlayerMovement player = rima.GetComponent<PlayerMovement>();
        // Set skips any name the trigger type lacks or cannot hold, so this one list serves every
        // trigger class. That is also why both "cam" and "Camera" receive Camera.main.
        Set(trigger, "Rima", rima);
        Set(trigger, "GroundCheck", player.GroundCheck);
        Set(trigger, "AnimeCam", player.AnimeCamera);
        Set(trigger, "HealthUI", GameObject.Find("HealthUI"));
        Set(trigger, "ButtonCanvas", GameObject.Find("ButtonCanvas"));
        Set(trigger, "cam", Camera.main);
        Set(trigger, "Camera", Camera.main);
        return trigger;
    }

    static void Set(object owner, string field, object value)
    {
        // GetField with no flags finds public fields only, by exact case. IsInstanceOfType is
        // false for null, so a GameObject.Find that found nothing leaves the field untouched. A
        // boxed float such as CutsceneDelay is written only into a float field, and an int field
        // of the same name is left alone.
        FieldInfo f = owner.GetType().GetField(field);
        if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(owner, value);
    }

    /// <summary>One of the cutscenes that freeze Rima and the HUD and give them back after CutsceneDelay.</summary>
    public static MonoBehaviour FreezeCutscene(string kind)
    {
        // A kind that Freezer does not know gives null, and Set then throws on owner.GetType().
        MonoBehaviour t = Freezer(kind);
        // TriggerCaveDestroy keeps its restore time in Delay1, and every other freezer keeps it in
        // Delay.
        Set(t, t is TriggerCaveDestroy ? "Delay1" : "Delay", CutsceneDelay);
        return t;
    }

    static MonoBehaviour Freezer(string kind)
    {
        // Each case builds the zone, then the props it switches, then passes the trigger through
        // Cast. Any other string falls through to null.
        switch (kind)
        {
            case "TriggerCaveDestroy":
            {
                TriggerCaveDestroy t = TriggerZone<TriggerCaveDestroy>();
                // These two props are only created under Props and are not assigned to any field.
                Prop("CaveDestroySound");
                Prop("CaveDestroyMusic");
                // The three objects this trigger switches start inactive, so turning them on can
                // be observed.
                t.CaveStones = Prop("CaveStones", false);
                t.TriggerCamChangeSize = Prop("TriggerCamChangeSize", false);
                t.TriggerOutOfHole = Prop("TriggerOutOfHole", false);
                return Cast(t);
            }
            case "TriggerDarknessOver":
                return Cast(TriggerZone<TriggerDarknessOver>());
            case "TriggerDestroyOtherGameObjectAndCamAnim":
            {
                TriggerDestroyOtherGameObjectAndCamAnim t = TriggerZone<TriggerDestroyOtherGameObjectAndCamAnim>();
                t.AnimCam = "CamDestroyOther";
                // AnimToBeDestroyed names the same "Crumble" clip the prop was given. AnimCam
                // names a clip that TriggersLevel added to the main camera.
                t.ToBeDestroyed = Prop("ToBeDestroyed", true, "Crumble");
                t.AnimToBeDestroyed = "Crumble";
                t.GoToBeActivated = Prop("GoToBeActivated", false);
                return Cast(t);
            }
            case "TriggerForActivatingTheDoor":
                // The prop is created before the zone here. The "LightMagic" made in the
                // TriggerGreenLight case carries a different clip.
                Prop("LightMagic", true, "LightBirdGreenLightActivating");
                return Cast(TriggerZone<TriggerForActivatingTheDoor>());
            case "TriggerGreenLight":
            {
                TriggerGreenLight t = TriggerZone<TriggerGreenLight>();
                Prop("LightMagic", true, "LightBirdGreenLight");
                Prop("NestStone");
                // TriggerDoorBlocked starts active while the button and cave-destroy triggers
                // start inactive.
                t.TriggerDoorBlocked = Prop("TriggerDoorBlocked");
                t.TriggerCaveButton = Prop("TriggerCaveButton", false);
                t.TriggerCaveDestroy = Prop("TriggerCaveDestroy", false);
                return Cast(t);
            }
            case "TriggerIntroducingZuki":
                Prop("IntroducingZukiAudio2");
                return Cast(TriggerZone<TriggerIntroducingZuki>());
            case "TriggerMagicStone":
            {
                TriggerMagicStone t = TriggerZone<TriggerMagicStone>();
                t.CamAnim = "CamMagicStone";
                t.NextToBeActived = Prop("NextToBeActived", false);
                return Cast(t);
            }
            case "TriggerCaveButtonM3rd":
            {
                TriggerCaveButtonM3rd t = TriggerZone<TriggerCaveButtonM3rd>();
                // GoToBeCol is the name that Cast looks up, the name of the Rima built by Level.
                t.GoToBeCol = "Rima";
                t.CamAnim = "CamCaveButton";
                t.NextToBeActived = Prop("NextToBeActived", false);
                return Cast(t);
            }
        }
        return null;
    }

    /// <summary>One of the cutscenes that play once and are gone.</summary>
    public static MonoBehaviour OneShotCutscene(string kind, float x = TriggerX)
    {
        // Unlike the freezers, these take an x, so a test can put the zone further along Rima's
        // way. An unknown kind returns null.
        switch (kind)
        {
            case "RimaFallsOffTheHill":
                Prop("TreeRFOTH");
                return Cast(TriggerZone<RimaFallsOffTheHill>(x));
            case "RimaMeetsBatham":
            {
                RimaMeetsBatham t = TriggerZone<RimaMeetsBatham>(x);
                t.TRex = Prop("TRex", true, "TrexFirstScene");
                t.Batham = Prop("Batham", true, "BathamArrival");
                t.TreeBody = Prop("TreeBody", true, "BreakableTree");
                // The spawner is placed 6 right of and 8 above the trigger, at (11, 8) for the
                // default x of 5, and is parented under Props.
                StoneSpawner(new Vector2(x + 6, 8), 2, GameObject.Find("Props").transform);
                return Cast(t);
            }
            case "OutOfTheCave":
            {
                OutOfTheCave t = TriggerZone<OutOfTheCave>(x);
                t.NameFadeIn = Prop("NameFadeIn", true, "GameNameFadeIn");
                t.LightDrop = Prop("LightDrop", true, "LightDrop");
                return Cast(t);
            }
            case "TriggerOutOfHole":
            {
                TriggerOutOfHole t = TriggerZone<TriggerOutOfHole>(x);
                t.TriggerAfterUnderCave = Prop("TriggerAfterUnderCave", false);
                Prop("HoleBlocker", true, "HoleBlocker");
                Prop("CaveDestroySound", true, "CaveDestroySound");
                Prop("CaveDestroyMusic", true, "CaveDestroySound");
                // This trigger is returned without Cast, so the shared Rima, HUD and camera fields
                // stay as they are.
                return t;
            }
            case "TriggerTrueModeWithBird":
            {
                TriggerTrueModeWithBird t = TriggerZone<TriggerTrueModeWithBird>(x);
                // The fade clip goes on the trigger's own Animation, the one TriggerZone added.
                t.GetComponent<Animation>().AddClip("TriggerMusicFadeIn", 1f);
                t.HudParticles = Prop("HudParticles", false);
                t.LightBird = Prop("LightBirdHolder");
                LightBirdFollow bird = t.LightBird.AddComponent<LightBirdFollow>();
                // The follower is added disabled, so its Start and Update do not run until
                // something enables it.
                bird.enabled = false;
                bird.Rima = GameObject.Find("Rima").transform;
                bird.TalkWave = Prop("TalkWave");
                // TalkWave is given a ParticleSystem so the bird has one to drive.
                bird.TalkWave.AddComponent<ParticleSystem>();
                bird.HopePS = Prop("HopePS", false);
                Prop("Talk");
                return Cast(t);
            }
        }
        return null;
    }

    /// <summary>One of the general level triggers, with what it switches.</summary>
    public static MonoBehaviour LevelTrigger(string kind)
    {
        // None of these triggers goes through Cast, so the shared fields are never filled for
        // them. An unknown kind returns null.
        switch (kind)
        {
            case "TriggerEnterSetActive":
            {
                TriggerEnterSetActive t = TriggerZone<TriggerEnterSetActive>();
                // The prop carries both clips, and the enter and exit animation fields name them.
                t.ToBeActive = Prop("ToBeActive", false, "Rise", "Sink");
                t.ToBeActiveAnim = "Rise";
                t.ToBeActiveAnimExit = "Sink";
                t.ActiveAnim = true;
                t.OnExit = true;
                t.BeMulticol = true;
                t.DelayActive = 1f;
                return t;
            }
            case "TriggerEnterAndExitGetAnim":
            {
                TriggerEnterAndExitGetAnim t = TriggerZone<TriggerEnterAndExitGetAnim>();
                // The swing clip sits on the trigger box itself, and Anim names it.
                t.GetComponent<Animation>().AddClip("Swing", 0.5f);
                t.Anim = "Swing";
                return t;
            }
            case "TriggerEnvironmentDestroy":
            {
                TriggerEnvironmentDestroy t = TriggerZone<TriggerEnvironmentDestroy>();
                t.GoToBeActived = Prop("Boulder", false, "BoulderFalls");
                t.GoToBeActivedAnim = "BoulderFalls";
                t.CamAnim = "CamEnvironmentDestroy";
                return t;
            }
            case "TriggerAfterUnderCave":
            {
                TriggerAfterUnderCave t = TriggerZone<TriggerAfterUnderCave>();
                // This is the TCam that received CamUnderCave and CamUnderCaveOut in
                // TriggersLevel.
                t.TCam = GameObject.Find("Rima").GetComponent<RimaMovement>().TCam;
                t.CamAnim = "CamUnderCave";
                t.CamAnimExit = "CamUnderCaveOut";
                t.OnExitBool = true;
                t.ColliderOnEnter = false;
                // The next trigger starts inactive and the wall starts active, the opposite
                // states.
                t.TriggerForActivating = Prop("NextTrigger", false);
                t.GoDeactive = Prop("CaveWall");
                return t;
            }
            case "TriggerChangeCameraSizeEnterAndExit":
            {
                TriggerChangeCameraSizeEnterAndExit t = TriggerZone<TriggerChangeCameraSizeEnterAndExit>();
                t.CamChangeSizeIn = "CamSizeIn";
                t.CamChangeSizeOut = "CamSizeOut";
                return t;
            }
            case "TriggerMusicForDarkness":
                return TriggerZone<TriggerMusicForDarkness>();
            case "TriggerForSandWorm":
            {
                TriggerForSandWorm t = TriggerZone<TriggerForSandWorm>();
                // The sand's sound is on the hole that holds its particles.
                t.SandParticle = Make("SandParticle", Prop("SandHole").transform);
                t.SandParticle.AddComponent<ParticleSystem>();
                t.SandWorm = Prop("SandWorm");
                t.SandWorm.AddComponent<Animator>();
                return t;
            }
            case "MaceGearSound":
            {
                MaceGearSound t = TriggerZone<MaceGearSound>();
                // The sound starts silent and with its AudioSource switched off.
                t.GetComponent<AudioSource>().volume = 0;
                t.GetComponent<AudioSource>().enabled = false;
                return t;
            }
            case "TriggerActiveTimer":
            {
                // Set off by a pushed stone (3D colliders), not by Rima.
                GameObject go = Make("TriggerActiveTimer");
                // The box spans x 4 to 6. Stone's default 1-unit box spans 19.5 to 20.5, so the
                // stone has to be moved about 14 to the left before it touches the box.
                go.transform.position = new Vector3(TriggerX, 0, 0);
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = new Vector3(2, 4, 2);
                go.AddComponent<AudioSource>();
                go.AddComponent<Animation>().AddClip("Tick", 1f);
                TriggerActiveTimer t = go.AddComponent<TriggerActiveTimer>();
                t.GameObjectTarget = "Stone";
                t.ThisAnim = "Tick";
                t.Delay = 4f;
                t.NextToBeActivated = Prop("TimedDoor");
                // TimedDoor's 2D collider starts off.
                t.NextToBeActivated.AddComponent<BoxCollider2D>().enabled = false;
                Block3D("Stone", 20);
                return t;
            }
            case "TimerM6th":
            {
                // A rock above Rima's way: a solid box, and a trigger reaching down to her.
                GameObject go = Make("FallingRock");
                go.transform.position = new Vector3(TriggerX, 6, 0);
                // The kinematic body keeps the rock in place. The first BoxCollider2D is the solid
                // one, with the default size.
                go.AddComponent<Rigidbody2D>().isKinematic = true;
                go.AddComponent<BoxCollider2D>();
                BoxCollider2D reach = go.AddComponent<BoxCollider2D>();
                reach.isTrigger = true;
                reach.offset = new Vector2(0, -3);
                // Centred 3 below the rock at y 6 and 7 tall, the trigger reaches from y -0.5 to
                // 6.5, which covers Rima standing at y 0.
                reach.size = new Vector2(2, 7);
                go.AddComponent<AudioSource>();
                TimerM6th t = go.AddComponent<TimerM6th>();
                t.ColObject = "Rima";
                t.Delay = 1f;
                t.GoToBeActive = Prop("RockDust", false);
                t.GoToDeActive = Prop("RockHolder");
                t.ParticleS = Prop("RockParticles", false);
                return t;
            }
            case "OnStartSetDeActive":
                // Unlike the other cases, this adds the component to an active prop and not to a
                // trigger box.
                return Prop("Flash").AddComponent<OnStartSetDeActive>();
        }
        return null;
    }

    // A block with a 3D box collider, at the given x.
    static GameObject Block3D(string name, float x)
    {
        GameObject go = Make(name);
        go.transform.position = new Vector3(x, 0, 0);
        // A 3D collider, so the block meets only the 3D trigger boxes and not Rima's 2D ones.
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>Three objectives (crystals taken by OnEnterGetAnim triggers at x = 5, 10, 15)
    /// counted by a TriggerManager that cues the camera after each and opens a gate and an exit.</summary>
    public static TriggerManager Objectives()
    {
        GameObject managerObject = Make("TriggerManager");
        TriggerManager manager = managerObject.AddComponent<TriggerManager>();
        // The three TCamAnimation names are clips that TriggersLevel put on this camera.
        manager.TCam = Camera.main;
        manager.TCamAnimation1 = "CamObjective1";
        manager.TCamAnimation2 = "CamObjective2";
        manager.TCamAnimation3 = "CamObjective3";
        manager.FirstToBeActivated = Prop("Gate", false);
        manager.FirstActiveDelay = 1f;
        manager.LastToBeActivated = Prop("Exit", false);
        manager.LastActiveDelay = 1f;
        manager.DeActiveFirstActive = true;
        // All three takers play the same "ShrineGlow" clip on this one shrine.
        GameObject shrine = Prop("Shrine", true, "ShrineGlow");
        GameObject[] crystals = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            crystals[i] = Prop("Crystal" + (i + 1));
            // The zones land at x = 5, 10 and 15 for i = 0, 1 and 2.
            OnEnterGetAnim take = TriggerZone<OnEnterGetAnim>(TriggerX * (i + 1));
            // Setting a component's name renames its GameObject, replacing the type name that
            // TriggerZone gave it.
            take.name = "TakeCrystal" + (i + 1);
            take.GoToDeactive = crystals[i];
            take.DestoryIt = true;
            take.ToPlayAnim = shrine;
            take.Anim = "ShrineGlow";
            take.Delay = 0.2f;
            take.TriggerManagerActive = true;
            // Each taker points at the manager's GameObject and not at the component.
            take.TriggerManagerGo = managerObject;
        }
        // The manager's three triggers are the same crystal objects that the takers deactivate.
        manager.TriggerOne = crystals[0];
        manager.TriggerTwo = crystals[1];
        manager.TriggerThree = crystals[2];
        return manager;
    }

    /// <summary>An OnEnterGetCrossFadeAnim that fells a pillar, drops a bridge and a rope, cues the
    /// camera and takes the camera holder to a spot, and with rimaDies kills Rima after 2 s.</summary>
    public static OnEnterGetCrossFadeAnim CrossFadeTrigger(bool rimaDies)
    {
        OnEnterGetCrossFadeAnim t = TriggerZone<OnEnterGetCrossFadeAnim>();
        Prop("Pillar", true, "PillarFalls");
        // G1ToGetAnim is a name string that matches the prop created just above, not a reference
        // to it.
        t.G1ToGetAnim = "Pillar";
        t.G1Anim = "PillarFalls";
        t.G1Audio = true;
        t.GoToDeactive = Prop("Bridge");
        t.GoToDestroy = Prop("Rope");
        t.CamBool = true;
        t.CamAnim = "CamPillar";
        t.CamAnimDelay = 0.5f;
        t.TransferCamera = true;
        t.MainCamHolder = GameObject.Find("MainCameraHolder");
        t.CamTransPos = Prop("CamSpot").transform;
        // The spot is moved after Prop creates it, so the camera holder is sent to world (50, 20,
        // -10).
        t.CamTransPos.position = new Vector3(50, 20, -10);
        t.RimaDies = rimaDies;
        t.RimaDeathDelay = 2f;
        t.ThisAudioBool = true;
        return Cast(t);
    }

    /// <summary>The cave door puzzle: a changer at x = 5 set off by BlockA, three buttons, and a
    /// puzzle trigger at x = 15 (3D) set off by BlockB that presses ButtonA and plays a cutscene.</summary>
    public static TriggerM3rdPuzzle CaveDoorPuzzle()
    {
        GameObject[] buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Indexing the string gives a char, which makes the names "ButtonA", "ButtonB" and
            // "ButtonC".
            buttons[i] = Prop("Button" + "ABC"[i], true, "ButtonUp");
            buttons[i].AddComponent<CaveDoorButtun>();
        }
        TriggerM3rdCVDChanger changer = TriggerZone<TriggerM3rdCVDChanger>();
        // ButtonName matches the 2D block built below at (20, 5), which starts 15 to the right of
        // the changer at x = 5.
        changer.ButtonName = "BlockA";
        changer.FalseButtonToGetCompleted = buttons[0];
        changer.FalseButtonToGetCompletedAnim = "ButtonUp";
        changer.False1ButtonToGetCompleted = buttons[1];
        changer.False1ButtonToGetCompletedAnim = "ButtonUp";
        // The third button is the true one and has no animation name set.
        changer.TrueButtonToGetCompleted = buttons[2];
        changer.NextToGetBoxCol2DOn = Prop("NextChanger");
        // NextChanger's collider starts off and OldChanger's starts on, so the changer can hand
        // over between them.
        changer.NextToGetBoxCol2DOn.AddComponent<BoxCollider2D>().enabled = false;
        changer.NextToGetBoxCol2DOff = Prop("OldChanger");
        changer.NextToGetBoxCol2DOff.AddComponent<BoxCollider2D>();
        changer.LastGo = Prop("DoorTrigger");
        changer.LastGo.AddComponent<BoxCollider2D>().enabled = false;
        GameObject blockA = Make("BlockA");
        blockA.transform.position = new Vector3(20, 5, 0);
        // A kinematic body with a 2D box lets BlockA meet the changer's 2D trigger once it is
        // moved there.
        blockA.AddComponent<Rigidbody2D>().isKinematic = true;
        blockA.AddComponent<BoxCollider2D>();

        GameObject go = Make("TriggerM3rdPuzzle");
        go.transform.position = new Vector3(3 * TriggerX, 5, 0);
        // This is a 3D trigger cube of default size at (15, 5, 0). BlockB is built at (30, 0, 0),
        // so it must be moved to reach the cube.
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<AudioSource>();
        TriggerM3rdPuzzle puzzle = go.AddComponent<TriggerM3rdPuzzle>();
        puzzle.GoTarget = "BlockB";
        // GoWithCVDscript is ButtonA, which carries the CaveDoorButtun added above.
        puzzle.GoWithCVDscript = buttons[0];
        puzzle.NextTobeActived = Prop("PuzzleNext");
        puzzle.NextTobeActived.AddComponent<BoxCollider2D>().enabled = false;
        puzzle.Completed = true;
        puzzle.CamAnim = "CamCaveDoor";
        puzzle.Delay = CutsceneDelay;
        Block3D("BlockB", 30);
        // Cast fills the shared Rima, HUD and camera fields on the puzzle trigger, as it does for
        // the freezers.
        return Cast(puzzle);
    }
}
