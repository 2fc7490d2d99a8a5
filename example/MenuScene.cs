using UnityEngine;

public static partial class Scenes
{
    static void MainMenu() { Build.Camera(); }
    static void VideoRecord() { Build.Camera(); }
    static void NguiMenuScene() { Build.Camera(); }
}
