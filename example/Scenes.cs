using UnityEngine;

// The host's scenes, built in code in build order: 0 Splash, 1 MainMenu, then the rest by name.
public static partial class Scenes
{
    public static void RegisterAll()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("videoRecord", VideoRecord);
        Engine.RegisterScene("NguiMenu", NguiMenuScene);
        Engine.RegisterScene("Controls", Controls);
        RegisterFights();
    }

    static void Splash()
    {
        Build.Camera();
        Build.Obj("Splash").AddComponent<Splash>();
        Build.Obj("AdManager").AddComponent<AdManager>();
        Build.Obj("AndroidInterface").AddComponent<AndroidInterface>();
    }

    // The CN Controls sample: a character moved by the on-screen joystick or d-pad.
    static void Controls()
    {
        // Tilted like a third-person camera, so the vertical axis moves the character forward.
        Build.Camera().transform.rotation = Quaternion.Euler(30, 0, 0);
        GameObject player = Build.Obj("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<ThidPersonExampleController>();
        Build.Obj("Joystick", null, -4, -3).AddComponent<CnControls.SensitiveJoystick>();
        GameObject dpad = Build.Obj("Dpad", null, 4, -3);
        CnControls.Dpad pad = dpad.AddComponent<CnControls.Dpad>();
        pad.DpadAxis = new[] { DpadAxis(dpad, "Right", 1, 0, "Horizontal", 1), DpadAxis(dpad, "Left", -1, 0, "Horizontal", -1),
            DpadAxis(dpad, "Up", 0, 1, "Vertical", 1), DpadAxis(dpad, "Down", 0, -1, "Vertical", -1) };
    }

    static CnControls.DpadAxis DpadAxis(GameObject dpad, string name, float x, float y, string axis, float multiplier)
    {
        GameObject go = Build.Obj(name, dpad, x, y);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(0.9f, 0.9f);
        CnControls.DpadAxis a = go.AddComponent<CnControls.DpadAxis>();
        a.AxisName = axis;
        a.AxisMultiplier = multiplier;
        return a;
    }
}
