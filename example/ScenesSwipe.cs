// The host's part for the swipe battles: Rima with her SwipeManager and RimaSwipeController, the
// text camera that shows the swipe prompts, the raptor chase (raptor, its area, its swipe trigger
// and its jaws), the boss quick-time fights and a scripted stop.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Clips of the text camera that shows and fades the swipe prompts.</summary>
    public static readonly string[] TextCamClips = {
        "SwipeFade", "SwipeFadeTutorial", "TCamSwipeRight", "TCamSwipeLeft", "TCamSwipeUp", "TCamSwipeDown" };

    public static Camera TextCam()
    {
        Camera cam = Make("TextCam").AddComponent<Camera>();
        Animation anim = cam.gameObject.AddComponent<Animation>();
        foreach (string clip in TextCamClips) anim.AddClip(clip, 1f);
        return cam;
    }

    /// <summary>A level whose Rima fights with swipes: her SwipeManager holder is on.</summary>
    public static RimaSwipeController SwipeLevel()
    {
        RimaMovement move = Level();
        move.SwipeManagerHolder.SetActive(true);
        move.SwipeManagerHolder.AddComponent<SwipeManager>();
        RimaSwipeController swipe = move.gameObject.AddComponent<RimaSwipeController>();
        swipe.SwipeManagerHolder = move.SwipeManagerHolder;
        swipe.TextCam = TextCam();
        swipe.SwipeAudio = Make("SwipeAudio", move.transform).AddComponent<AudioSource>();
        return swipe;
    }

    /// <summary>The raptor chase: Rima at the origin, the raptor 35 behind her, facing her,
    /// inside its area, which is high enough for her swipe jump; where it strikes, its swipe
    /// trigger (window Up) and its jaws.</summary>
    public static DinoMoveSwipeBattle RaptorChase()
    {
        RimaSwipeController swipe = SwipeLevel();
        RimaMovement rima = swipe.GetComponent<RimaMovement>();
        rima.Playable = false;
        AudioSource music = Make("Music").AddComponent<AudioSource>();

        GameObject raptor = Make("Raptor", null, "Enemy");
        raptor.layer = LayerMask.NameToLayer("Enemy");
        raptor.transform.position = new Vector3(-35, 0.5f, 0);
        raptor.AddComponent<BoxCollider2D>().size = new Vector2(4, 3);
        DinoMoveSwipeBattle dino = raptor.AddComponent<DinoMoveSwipeBattle>();
        raptor.GetComponent<Controller2D>().collisionMask = 1 << GroundLayer;
        dino.playerMask = 1 << GroundLayer;
        dino.Rima = rima.transform;
        // The model is turned about y as the raptor turns it, so its checks lie at -x.
        dino.DinoModel = Make("Allosaurus_01", raptor.transform);
        dino.DinoModel.transform.localRotation = new Quaternion(0, 1, 0, 0);
        dino.DinoModel.AddComponent<Animator>();
        Transform model = dino.DinoModel.transform;
        Make("BlockedCheck", model).transform.localPosition = new Vector3(-2.5f, 0, 0);
        Make("BlockedCheck1", model).transform.localPosition = new Vector3(-2.5f, 2, 0);
        Make("GroundCheck", model).transform.localPosition = new Vector3(-0.5f, -1.7f, 0);
        Make("GroundCheck1", model).transform.localPosition = new Vector3(0.5f, -1.7f, 0);
        Make("HoleJump", model).transform.localPosition = new Vector3(-3, -3, 0);
        Wire(dino, raptor.transform, "RunAudio", "WalkAudio", "DeathAudio", "FlipAudio", "RunAttackAudio", "AttackAudio",
            "RoarAudio", "RepIntro");

        // Where the raptor strikes: the swipe trigger it switches on as it lunges, where Rima runs,
        // and its jaws on the ground just beyond, which a jump clears.
        dino.SwipeBattle = Zone("SwipeUp", new Vector2(1, 0), new Vector2(6, 4));
        dino.SwipeBattle.tag = "Swipe";
        dino.SwipeBattle.GetComponent<BoxCollider2D>().enabled = false;
        SwipeBattleController battle = dino.SwipeBattle.AddComponent<SwipeBattleController>();
        battle.SwipeManagerHolder = rima.SwipeManagerHolder;
        battle.UpSwipeTime = true;
        battle.TargetMusic = music;
        battle.TextCam = swipe.TextCam;
        battle.TextCamAnimation = "TCamSwipeUp";
        rima.SwipeManagerHolder.GetComponent<SwipeManager>().SwipeBattle = true;

        Zone("Jaws", new Vector2(5, -0.5f), new Vector2(2, 1)).AddComponent<AbstacleAttack>().DefinitHurt = true;

        GameObject area = Zone("RaptorArea", new Vector2(0, 18), new Vector2(100, 40));
        DinoTriggerDetectionSwipe detection = area.AddComponent<DinoTriggerDetectionSwipe>();
        detection.Raptor = raptor;
        detection.RaptorAnim = dino.DinoModel;
        detection.SwipeTime = true;
        detection.SwipeBattle = battle;
        return dino;
    }

    /// <summary>A boss fight on the quick-time swipes: LouhaSwipeController (ten prompts) or,
    /// with ml, LouhaSwipeML (three).</summary>
    public static MonoBehaviour BossFight(bool ml)
    {
        SwipeLevel();
        Camera.main.GetComponent<Animation>().AddClip(ml ? "MCamRazLouhaTrunkMLEdited" : "CamMFireFightBegins", 60f);
        GameObject louha = Make("Louha");
        Animation scene = louha.AddComponent<Animation>();
        if (ml)
        {
            LouhaSwipeML boss = louha.AddComponent<LouhaSwipeML>();
            boss.TextCam = TextCam();
            boss.LouhaScene = scene;
            boss.LouhaTrunk = Make("LouhaTrunk").AddComponent<Animation>();
            scene.AddClip("LouhaMLJupmsEdited", 60f);
            boss.LouhaTrunk.AddClip("RazLouhaTrunkEdited", 60f);
            return boss;
        }
        LouhaSwipeController fire = louha.AddComponent<LouhaSwipeController>();
        fire.TextCam = TextCam();
        fire.PitchAudio = Make("BossMusic").AddComponent<AudioSource>();
        scene.AddClip("LouhaFireScene", 60f);
        return fire;
    }

    /// <summary>A scripted stop ahead of Rima (at x = 3): she halts and looks up, two objects
    /// appear after 1 and 2 seconds, the swipe controls go off and the pause button is shown or
    /// hidden by the given clip.</summary>
    public static OnEnterMove0SetActive ScriptedStop(string pauseClip)
    {
        RimaSwipeController swipe = SwipeLevel();
        GameObject zone = Zone("StopHere", new Vector2(3, 0), new Vector2(1, 4));
        OnEnterMove0SetActive stop = zone.AddComponent<OnEnterMove0SetActive>();
        stop.hInputZero = true;
        stop.GoToBeActive = Make("Sign");
        stop.GoToBeActive.SetActive(false);
        stop.DelayGo = 1f;
        stop.Go1ToBeActive = Make("Door");
        stop.Go1ToBeActive.SetActive(false);
        stop.DelayGo1 = 2f;
        stop.SwipeManagerOff = true;
        stop.SwipeManagerHolder = swipe.SwipeManagerHolder;
        stop.PuaseMenuOb = GameObject.Find("PuaseCanvas");
        stop.DelayPMDisplay = 0.5f;
        stop.PuaseMenuAnim = pauseClip;
        return stop;
    }
}
