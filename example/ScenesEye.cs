// The host's part: levels watched by Razgon's eye, as their scenes would hold them. On a level
// (Scenes.Level: Rima at the origin) the eye's sight is a trigger from x 6 to 18; RazgonEye's
// sight holds three places (x 6-10, 10-14, 14-18), each telling the eye where Rima stands; a
// hiding place lies from x 11 to 13. The death and screen-close canvases are off until a death.
using UnityEngine;

public static partial class Scenes
{
    public const float EyeFirstPlaceX = 8, EyeSecondPlaceX = 11, EyeHidingX = 13, EyeThirdPlaceX = 16;

    /// <summary>A level with a RazgonEye: looks for 3.5 s, rests for 6.5 s.</summary>
    public static RazgonEye EyeLevel()
    {
        Level();
        RazgonEye eye = Zone("RazgonEye", new Vector2(12, 0), new Vector2(12, 4)).AddComponent<RazgonEye>();
        eye.Razgon = Razgon();
        eye.SwipeFram = Make("SwipeFram");
        eye.SwipeFram.SetActive(false);
        GameObject cam = GameObject.Find("MainCamera");
        eye.SightEffect = cam.AddComponent<SimpleChromaticAberration>();
        eye.SightEffect.enabled = false;
        Animation camAnim = cam.GetComponent<Animation>();
        for (int i = 1; i <= 3; i++)
        {
            camAnim.AddClip("CamBusted" + i, 1f);
            RazgonPlaceLook place = Zone("RazgonPlace" + i, new Vector2(4 + 4 * i, 0), new Vector2(4, 4)).AddComponent<RazgonPlaceLook>();
            place.RazEye = eye;
            place.FirstPlace = i == 1;
            place.SecondPlace = i == 2;
            place.ThirdPlace = i == 3;
        }
        eye.MCamAnim1 = "CamBusted1"; eye.BustedAnim1 = "RazgonBusted1";
        eye.MCamAnim2 = "CamBusted2"; eye.BustedAnim2 = "RazgonBusted2";
        eye.MCamAnim3 = "CamBusted3"; eye.BustedAnim3 = "RazgonBusted3";
        HidingPlace().razEye = eye;
        return eye;
    }

    /// <summary>A level with a RazgonEyeML: suspicious when it sees Rima, catches her 4.5 s later.</summary>
    public static RazgonEyeML EyeMLLevel()
    {
        Level();
        RazgonEyeML eye = Zone("RazgonEyeML", new Vector2(12, 0), new Vector2(12, 4)).AddComponent<RazgonEyeML>();
        eye.Razgon = Razgon();
        eye.IdleAnim = "RazgonIdle";
        eye.SuspectAnim = "RazgonSuspect";
        eye.TooLateAnim = "RazgonTooLate";
        eye.SwipeFram = Make("SwipeFram");
        eye.SwipeFram.SetActive(false);
        eye.DetectionAudio = Make("DetectionAudio").AddComponent<AudioSource>();
        eye.DetectionAudio.loop = true;
        OnEnterExitRimaVisibilty hiding = HidingPlace();
        hiding.ML = true;
        hiding.RazEyeMl = eye;
        eye.Visiblity = hiding;
        return eye;
    }

    static GameObject Razgon()
    {
        GameObject razgon = Make("Razgon");
        razgon.transform.position = new Vector3(12, 6, 0);
        Animation anim = razgon.AddComponent<Animation>();
        anim.AddClip("RazgonIdle", 2f, true);
        anim.AddClip("RazgonSuspect", 1f);
        anim.AddClip("RazgonTooLate", 1f);
        for (int i = 1; i <= 3; i++) anim.AddClip("RazgonBusted" + i, 1f);
        return razgon;
    }

    static OnEnterExitRimaVisibilty HidingPlace()
    {
        return Zone("HidingPlace", new Vector2(EyeHidingX, 0), new Vector2(1.2f, 4)).AddComponent<OnEnterExitRimaVisibilty>();
    }
}
