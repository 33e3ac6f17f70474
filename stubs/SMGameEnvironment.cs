// Stand-in for the scene-manager asset: LoadScreen asks the engine stand-in for the scene at the end of the frame.
public class SMGameEnvironment
{
    public static SMGameEnvironment Instance { get; } = new SMGameEnvironment();
    public SMSceneManager SceneManager { get; } = new SMSceneManager();
}

public class SMSceneManager
{
    public void LoadScreen(string name) => UnityEngine.World.pendingScene = name;
}
