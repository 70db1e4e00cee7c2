// The host's part for the action button and the mission ends: the camera holder that the mission
// scripts look up, an action zone with its button, the object it names and the TriggerDoStuffCDH
// that object reaches, a cave-door cutscene trigger, and each cutscene that ends a mission.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>What a clip's position curve does in the scene (the stand-in's clips move
    /// nothing): while the object's Animation plays Clip, the object stands at To.</summary>
    public class ClipMotion : MonoBehaviour
    {
        public string Clip;
        public Vector3 To;

        void Update()
        {
            if (GetComponent<Animation>().IsPlaying(Clip)) transform.position = To;
        }
    }

    /// <summary>A level with "MainCameraHolder" following Rima, the text camera's "Press" clips
    /// and Rima's legacy clips.</summary>
    public static RimaMovement MissionLevel()
    {
        RimaMovement rima = Level();
        Animation text = rima.TCam.GetComponent<Animation>();
        foreach (string clip in new[] { "PressIntiationButtonFadIn", "PressIntiationButtonFadOut", "TCamCaveDoor" }) text.AddClip(clip, 0.5f);
        Animation legacy = rima.GetComponent<Animation>();
        foreach (string clip in new[] { "RimaIdleLegacy", "RimaSeesTheLight", "RimaSleeps", "RimaMeetsTrex", "RimaEnd" }) legacy.AddClip(clip, 2f);
        return rima;
    }

    /// <summary>An object at a point with a sound and the given clips, put away unless active.</summary>
    public static GameObject Prop(string name, Vector3 position, bool active, params string[] clips)
    {
        GameObject go = Make(name);
        go.transform.position = position;
        go.AddComponent<AudioSource>();
        Animation anim = go.AddComponent<Animation>();
        foreach (string clip in clips) anim.AddClip(clip, 1f);
        go.SetActive(active);
        return go;
    }

    /// <summary>An action zone at x = 4 naming the "Lever", whose "PressLever" clip carries it into
    /// the 3D trigger of the TriggerDoStuffCDH "LeverDoor" (returned, for its fields to be set).</summary>
    public static TriggerDoStuffCDH ActionZoneLevel()
    {
        RimaMovement rima = MissionLevel();
        GameObject canvas = GameObject.Find("InitiationCanvas");
        GameObject button = Make("InitiationButton", canvas.transform);
        button.AddComponent<InitiationButton>();

        GameObject zone = Prop("ActionZone", new Vector3(4, 0, 0), true);
        BoxCollider2D area = zone.AddComponent<BoxCollider2D>();
        area.size = new Vector2(2, 3);
        area.isTrigger = true;
        TriggerGetTouchDoStuffEnabled touch = zone.AddComponent<TriggerGetTouchDoStuffEnabled>();
        touch.InitiationCanvas = canvas;
        touch.IniButton = button;
        touch.cam = rima.TCam;
        touch.Anim = "PressLever";
        touch.Go = "Lever";

        GameObject lever = Prop("Lever", new Vector3(4, 4, 0), true, "PressLever");
        lever.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
        ClipMotion motion = lever.AddComponent<ClipMotion>();
        motion.Clip = "PressLever";
        motion.To = new Vector3(4, 6, 0);

        GameObject door = Prop("LeverDoor", new Vector3(4, 6, 0), true, "DoorOpen");
        BoxCollider box = door.AddComponent<BoxCollider>();
        box.isTrigger = true;
        TriggerDoStuffCDH cdh = door.AddComponent<TriggerDoStuffCDH>();
        cdh.GameObjectTarget = "Lever";
        cdh.cam = rima.TCam;
        cdh.ThisAnim = "DoorOpen";
        cdh.HealthUI = GameObject.Find("HealthUI");
        cdh.ButtonCanvas = GameObject.Find("ButtonCanvas");
        return cdh;
    }

    /// <summary>A cutscene trigger at x = 10 set off when the pushed "CaveDoorButton" (at x = 20)
    /// enters it; "Gate" and "Rocks" are the objects it finds.</summary>
    public static TriggerButtonActiveWDemo CaveDoorLevel()
    {
        RimaMovement rima = MissionLevel();
        GameObject pushed = Make("CaveDoorButton");
        pushed.transform.position = new Vector3(20, 0, 0);
        pushed.AddComponent<BoxCollider2D>();
        pushed.AddComponent<Rigidbody2D>().isKinematic = true;
        Prop("Gate", new Vector3(12, 0, 0), true, "GateOpen");
        Prop("Rocks", new Vector3(13, 0, 0), true, "RocksFall");

        GameObject go = Prop("CaveDoorTrigger", new Vector3(10, 0, 0), true);
        BoxCollider2D area = go.AddComponent<BoxCollider2D>();
        area.size = new Vector2(1, 3);
        area.isTrigger = true;
        TriggerButtonActiveWDemo demo = go.AddComponent<TriggerButtonActiveWDemo>();
        demo.HealthUI = GameObject.Find("HealthUI");
        demo.ButtonCanvas = GameObject.Find("ButtonCanvas");
        demo.TextCam = rima.TCam;
        return demo;
    }

    /// <summary>A level whose mission ends by the given cutscene trigger at x = 5; gives the object
    /// that sets it off when moved there (Rima, or the pushed "CaveDoorButton 2").</summary>
    public static GameObject CutsceneLevel(string kind)
    {
        RimaMovement rima = MissionLevel();
        rima.gameObject.AddComponent<PlayerMovement>().enabled = false;
        GameObject rimaObject = rima.gameObject;
        GameObject health = GameObject.Find("HealthUI"), buttons = GameObject.Find("ButtonCanvas");
        GameObject animeCam = Prop("AnimeCam", Vector3.zero, true), groundCheck = Prop("GroundCheck", Vector3.zero, true);
        GameObject go = Prop(kind, new Vector3(5, 0, 0), true, "EndClip");
        BoxCollider2D area = go.AddComponent<BoxCollider2D>();
        area.size = new Vector2(1, 3);
        area.isTrigger = true;
        switch (kind)
        {
            case "RimaSeesTheLight":
                RimaSeesTheLight light = go.AddComponent<RimaSeesTheLight>();
                light.Rima = rimaObject; light.cam = Camera.main; light.HealthUI = health; light.ButtonCanvas = buttons;
                light.AnimeCam = animeCam; light.GroundCheck = groundCheck;
                light.Light = Prop("Light", Vector3.zero, true, "AndTheLight...");
                break;
            case "EndOfMission1st":
                EndOfMission1st first = go.AddComponent<EndOfMission1st>();
                first.Rima = rimaObject; first.HealthUI = health; first.ButtonCanvas = buttons;
                first.AnimeCam = animeCam; first.GroundCheck = groundCheck;
                Prop("Root6", Vector3.zero, true);
                Prop("Directional light", Vector3.zero, true);
                break;
            case "EndOfMission2nd":
                EndOfMission2nd second = go.AddComponent<EndOfMission2nd>();
                second.Rima = rimaObject; second.AnimeCam = animeCam; second.GroundCheck = groundCheck;
                second.HUDCanvas = Make("HUD Canvas");
                second.HUDCanvas.AddComponent<Animator>();
                Prop("TriggerTrueModeWithBird", Vector3.zero, true, "SoundVolFadeOut");
                Prop("TriggerStartDo", Vector3.zero, true, "SoundVolFadeOut");
                break;
            case "TriggerRimaMeetsTrex":
                TriggerRimaMeetsTrex trex = go.AddComponent<TriggerRimaMeetsTrex>();
                trex.HealthUI = health; trex.ButtonCanvas = buttons; trex.AnimeCam = animeCam; trex.GroundCheck = groundCheck;
                trex.TRex = Prop("TRex", Vector3.zero, false);
                trex.Batham = Prop("Batham", Vector3.zero, false);
                Prop("AnimationEndEnvironment", Vector3.zero, true, "EnvironmentEnd2nd");
                break;
            case "TriggerEndofM4th":
                TriggerEndofM4th fourth = go.AddComponent<TriggerEndofM4th>();
                fourth.HealthUI = health; fourth.ButtonCanvas = buttons; fourth.AnimeCam = animeCam; fourth.GroundCheck = groundCheck;
                fourth.FireElement = Prop("FireElement", Vector3.zero, true, "FireElement");
                fourth.CamAnim = "CamCaveDestroy";
                GameObject pushed = Make("CaveDoorButton 2");
                pushed.transform.position = new Vector3(20, 0, 0);
                pushed.AddComponent<BoxCollider2D>();
                pushed.AddComponent<Rigidbody2D>().isKinematic = true;
                return pushed;
            case "TriggerEndOfMission6th":
                TriggerEndOfMission6th sixth = go.AddComponent<TriggerEndOfMission6th>();
                sixth.HealthUI = health; sixth.ButtonCanvas = buttons; sixth.AnimeCam = animeCam; sixth.GroundCheck = groundCheck;
                sixth.CamAnim = "EndofMission1";
                sixth.RimaAnim = "RimaEnd";
                sixth.LevelName = "Mission 7th";
                break;
        }
        return rimaObject;
    }
}
