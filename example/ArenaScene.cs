// Scene 1, the arena, as the editor would have laid it out.
using UnityEngine;
using UnityEngine.AI;

public static class ArenaScene
{
    /// <summary>
    /// Every Root made here starts inactive, so all components are added and wired before WakeScene
    /// at the end activates the roots in the order they were made.
    /// </summary>
    public static void Build()
    {
        GameObject match = SceneKit.Root("MatchController");
        MatchController controller = match.AddComponent<MatchController>();
        // Team 0 goes to Local_Net at x = 22 and team 1 to Visitor_Net at x = -22, mirrored across
        // x = 0; swapping the arguments swaps which team each trigger carries.
        controller.Local_Net = Net("Local_Net", 0, 22f);
        controller.Visitor_Net = Net("Visitor_Net", 1, -22f);

        // Prefabs is made inactive and WakeScene only activates roots, so the Player template
        // under it stays inactive in the hierarchy and is reachable only through _Player_Prefab.
        GameObject prefabs = SceneKit.Child(match, "Prefabs", false);
        GameObject player = SceneKit.Child(prefabs, "Player");
        player.AddComponent<Animator>();
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<PlayerBehaviour>();
        player.AddComponent<mPlayerControl>();
        player.AddComponent<IKControl>().ikActive = true;
        player.AddComponent<SphereCollider>().radius = 1f;
        controller._Player_Prefab = player;

        // The ball gets a 0.3 radius trigger, while each net's trigger is 1.5.
        GameObject ball = SceneKit.Root("Ball");
        ball.tag = "Ball";
        ball.AddComponent<PhotonView>();
        ball.AddComponent<mBall>();
        SphereCollider ball_Collider = ball.AddComponent<SphereCollider>();
        ball_Collider.radius = 0.3f;
        ball_Collider.isTrigger = true;

        SceneKit.Root("MatchStateManager").AddComponent<MatchStateManager>();
        SceneKit.Root("BallStateManager").AddComponent<mBallStateManager>();
        SceneKit.Root("GlobalControl").AddComponent<GlobalControl>();
        SceneKit.Sound();
        SceneKit.Camera();

        GameObject hud = SceneKit.Root("HUD");
        mMatchUI ui = hud.AddComponent<mMatchUI>();
        // Joysticks and Playing start inactive, so their labels and buttons stay out of Host's
        // searches and output until something activates them.
        ui._Joysticks = SceneKit.Child(hud, "Joysticks", false);
        SceneKit.Label(ui._Joysticks, "Joystick", "Joystick");
        ui._Playing_Container = SceneKit.Child(hud, "Playing", false);
        ui._Score_Text = SceneKit.Label(ui._Playing_Container, "Score");
        ui._Clock_Text = SceneKit.Label(ui._Playing_Container, "Clock");
        // The lambdas read MatchController.instance when clicked, not the local controller, so
        // they reach whatever that static field holds at that moment.
        SceneKit.Button(ui._Playing_Container, "Pass", () => MatchController.instance.Pass());
        SceneKit.Button(ui._Playing_Container, "Shoot", () => MatchController.instance.Shoot());
        ui._Transition_Image = SceneKit.Add<UnityEngine.UI.Image>(hud, "Transition");
        ui._Transition_Image.gameObject.SetActive(false);

        SceneKit.WakeScene();
    }

    /// <summary>
    /// Places a root at (x, 1, 0) with a score trigger set to team and a 1.5 radius trigger sphere,
    /// and returns it so Build can store it on the controller.
    /// </summary>
    static GameObject Net(string name, int team, float x)
    {
        GameObject net = SceneKit.Root(name);
        net.transform.position = new Vector3(x, 1f, 0f);
        net.AddComponent<mScoreTrigger>().TEAM_ID = team;
        SphereCollider trigger = net.AddComponent<SphereCollider>();
        trigger.radius = 1.5f;
        trigger.isTrigger = true;
        return net;
    }
}
