/*
 * Runs the game's scripts inside the stub engine and checks, one xUnit fact per behaviour, the
 * positions, clips, health, panels and labels they are expected to produce after a set number of
 * frames. The constructor calls Engine.Clear before each test to drop objects, components and
 * timers and to reset Time.timeScale. The assembly attribute turns off parallel runs because the
 * engine, Time, PlayerPrefs and ScoreManager.enmykilled are static. The helpers build tagged
 * objects, equipped players, dinos and a gamemanager, and Play advances time in 0.02 s frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GuiManagers.MainStates;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests() => Engine.Clear();

    static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    static void Play(float seconds)
    {
        // Runs Math.Round(seconds / 0.02) frames, so Play(1) is 50 frames, Play(1.02f) is 51 and
        // Play(0.02f) is one, whatever small error the float division leaves.
        for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.Frame(0.02f);
    }

    /// <summary>
    /// The agent and the Animation are added before the script, so both already exist when its
    /// Awake runs.
    /// </summary>
    static T Dino<T>(string name, float z = 0) where T : Component, new()
    {
        var g = Make(name, 0, z, "dino");
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<Animation>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Takes dynamic so that one setup serves both player and playerhealth; the three members are
    /// bound at run time, so a type without one of them fails only when the test runs.
    /// </summary>
    static void Equip(dynamic hero, float health)
    {
        hero.fullHealth = health;
        hero.slider = Make("slider").AddComponent<Slider>();
        hero.bloodsplash = Make("splash");
    }

    /// <summary>
    /// Fakes a collision by sending OnCollisionEnter to every MonoBehaviour on cam, with a new
    /// object at the origin carrying the given tag as the other side.
    /// </summary>
    static void Hit(GameObject cam, string tag) => cam.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("x", 0, 0, tag) });

    static gamemanager Handler()
    {
        var game = Make("handler").AddComponent<gamemanager>();
        game.missionCompletePanel = Make("complete");
        game.missionFailedPanel = Make("failed");
        game.missionCompletePanel.SetActive(false);
        game.missionFailedPanel.SetActive(false);
        // Tagged MainCamera so that Camera.main can find it; it stands 5 units along z from the
        // origin.
        Make("camera", 0, 5, "MainCamera").AddComponent<Camera>();
        return game;
    }

    /// <summary>
    /// Text is added after Highscordisplay, so it is missing during that script's Awake but present
    /// by its Start on the first frame.
    /// </summary>
    static Text Label(string name) => Make(name).AddComponent<Highscordisplay>().gameObject.AddComponent<Text>();

    [Fact]
    public void DinoWalkRoamsTowardAPoint()
    {
        var point = Make("point", 10, 0, "point").transform.position;
        var dino = Make("parasaurolophusParent");
        // With speed 0 the agent cannot move the dino, and the Animation sits on a child, so both
        // the movement and the clip checked below come from dinoWalk.
        dino.AddComponent<NavMeshAgent>().speed = 0;
        var body = Make("body");
        body.transform.parent = dino.transform;
        var anim = body.AddComponent<Animation>();
        var walk = dino.AddComponent<dinoWalk>();
        Play(1);
        Assert.Equal((point, point), (dino.GetComponent<NavMeshAgent>().destination, walk.targetPos));
        Assert.True(anim.IsPlaying("walk"));
        Assert.Equal(5, dino.transform.position.x, 0.01);
    }

    [Fact]
    public void DinoWalkChargesBitesAndWalksAgain()
    {
        Handler();
        var point = Make("point", 0, -10, "point").transform.position;
        var walk = Dino<dinoWalk>("carnotaurus", 2);
        var anim = walk.GetComponent<Animation>();
        walk.stoppingDistance = 2;
        Play(0.02f);
        walk.alert = true;
        Play(0.02f);
        Assert.True(anim.IsPlaying("run"));
        for (int i = 0; i < 50 && !anim.IsPlaying("bite"); i++) Play(0.02f);
        Play(1.02f);
        Assert.True(walk.alert && anim.IsPlaying("bite"));
        Play(0.04f);
        Assert.False(walk.alert);
        Assert.True(anim.IsPlaying("walk"));
        Assert.Equal(point, walk.targetPos);
    }

    [Fact]
    public void DinoWalksRoamsThenCatchesThePlayer()
    {
        var game = Handler();
        var point = Make("point", 0, -10, "point").transform.position;
        var walks = Dino<dinoWalks>("raptor");
        walks.stoppingDistance = 1;
        // At the default speed 3.5, 50 frames of 0.02 s make 3.5 units, so the raptor at the
        // origin is expected at z = -3.5 on its way to the point at z = -10.
        Play(1);
        Assert.Equal(point, walks.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(-3.5, walks.transform.position.z, 0.01);
        Assert.True(walks.GetComponent<Animation>().IsPlaying("walk"));
        walks.alert = true;
        Play(3);
        Assert.True(walks.GetComponent<Animation>().IsPlaying("run"));
        Assert.True(game.missionFailedPanel.activeSelf);
    }

    [Fact]
    public void GameManagerShowsPanelsAndPauses()
    {
        // The scale is set below 1 beforehand, so the first frame shows that gamemanager puts it
        // back to 1; it is reset again before missionFailed so that call is seen setting 0 by
        // itself.
        Time.timeScale = 0.5f;
        var game = Handler();
        Play(0.02f);
        Assert.Equal(1, Time.timeScale);
        game.missionComplete();
        Assert.True(game.missionCompletePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Time.timeScale = 1;
        game.missionFailed();
        Assert.True(game.missionFailedPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayerLosesHealthUntilGameOver()
    {
        var gui = Make("gui").AddComponent<GuiManagers>();
        var hero = Make("camera").AddComponent<player>();
        Equip(hero, 2);
        // One frame lets Start run before the first hit.
        Play(0.02f);
        Hit(hero.gameObject, "dino");
        Assert.Equal((1f, 100f, false, Playing), (hero.currentHealth, hero.slider.value, hero.bloodsplash.activeSelf, gui.currentState));
        Hit(hero.gameObject, "dino");
        Assert.Equal((0f, 0f, true, GameOver), (hero.currentHealth, hero.slider.value, hero.bloodsplash.activeSelf, gui.currentState));
        Play(1.02f);
        Assert.False(hero.bloodsplash.activeSelf);
    }

    [Fact]
    public void PlayerHealthLosesHealthThenGameOver()
    {
        var gui = Make("gui").AddComponent<GuiManagers>();
        var hero = Make("camera").AddComponent<playerhealth>();
        Equip(hero, 1);
        Play(0.02f);
        Hit(hero.gameObject, "dino");
        Assert.Equal((0f, 95f, true, Playing), (hero.currentHealth, hero.slider.value, hero.bloodsplash.activeSelf, gui.currentState));
        Play(1.02f);
        Assert.False(hero.bloodsplash.activeSelf);
        Hit(hero.gameObject, "dino");
        Assert.Equal((95f, GameOver), (hero.slider.value, gui.currentState));
    }

    [Fact]
    public void LabelsShowScoreAndHighscore()
    {
        // Engine.Clear does not touch PlayerPrefs, so the stored highscore is zeroed here.
        PlayerPrefs.SetInt("highscore", 0);
        Make("handler").AddComponent<ScoreManager>();
        var score = Label("scoretxt");
        var high = Label("highscoretxt");
        ScoreManager.enmykilled = 3;
        Play(0.02f);
        Assert.Equal(("3", "3"), (score.text, high.text));
        ScoreManager.enmykilled = 1;
        Play(0.02f);
        Assert.Equal(("1", "3"), (score.text, high.text));
    }

    [Fact]
    public void LookAtScriptsRunAtTheirTarget()
    {
        var target = Make("target").transform;
        var a = Make("a", 8, 0);
        a.AddComponent<Lookat>().Target = target;
        var b = Make("b", 0, 8);
        b.AddComponent<Lookatdinoes>().Target = target;
        var c = Make("c", -8, 0);
        c.AddComponent<lookatdino>().Target = target;
        foreach (var g in new[] { a, b, c }) g.AddComponent<Animation>();
        Play(1);
        foreach (var g in new[] { a, b, c })
        {
            Assert.Equal(5, Vector3.Distance(g.transform.position, target.position), 0.01);
            Assert.True(g.GetComponent<Animation>().IsPlaying("run"));
        }
    }

    [Fact]
    public void FallowmeMovesLeftUntilZ950()
    {
        var runner = Make("runner", 0, 900);
        // Facing +x makes the stub's right vector (0, 0, -1), so a leftward Translate moves toward
        // +z, from 900 toward 950.
        runner.transform.LookAt(new Vector3(100, 0, 900));
        runner.AddComponent<Fallowme>();
        Play(1);
        Assert.InRange(runner.transform.position.z, 950, 951.6);
    }

    [Fact]
    public void HideOnStartHidesTheMeshOnly()
    {
        var mesh = Make("rock").AddComponent<MeshRenderer>();
        mesh.gameObject.AddComponent<hideOnStart>();
        Play(0.02f);
        Assert.False(mesh.enabled);
        // Find still returns the object, so only the renderer is expected off, not the object.
        Assert.NotNull(GameObject.Find("rock"));
    }

    [Fact]
    public void HideOnStart1LeavesAfterThreeSeconds()
    {
        Make("intro").AddComponent<hideOnStart1>();
        // 149 frames here and 3 more below make 3.04 s, so the object is expected to be present
        // just before 3 s and gone shortly after.
        Play(2.98f);
        Assert.NotNull(GameObject.Find("intro"));
        Play(0.06f);
        Assert.Null(GameObject.Find("intro"));
    }

    [Fact]
    public void WaypointIsKeptUntilWithinReach()
    {
        var point = Make("point", 10, 0, "point").transform.position;
        var walk = Dino<dinoWalk>("carnotaurus");
        walk.GetComponent<NavMeshAgent>().speed = 0;
        var walks = Dino<dinoWalks>("raptor", 20);
        var agent = walks.GetComponent<NavMeshAgent>();
        walks.stoppingDistance = 1;
        Play(0.02f);
        var far = new Vector3(0, 0, 40);
        walk.targetPos = agent.destination = far;
        Play(0.02f);
        Assert.Equal((far, far), (walk.targetPos, agent.destination));
        walk.targetPos = walk.transform.position + new Vector3(1.9f, 0, 0);
        // Offsets of 1.9 and 2.9 units are expected to count as reached, so both scripts switch to
        // the only point, at (10, 0, 0), while the 40-unit waypoints above are kept.
        agent.destination = walks.transform.position + new Vector3(2.9f, 0, 0);
        Play(0.02f);
        Assert.Equal((point, point), (walk.targetPos, agent.destination));
    }

    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        var game = Handler();
        var cam = GameObject.Find("camera");
        var hero = cam.AddComponent<player>();
        var health = cam.AddComponent<playerhealth>();
        Equip(hero, 1);
        Equip(health, 1);
        var title = Label("title");
        title.text = "title";
        Make("point", 10, 0, "point");
        var walks = Dino<dinoWalks>("raptor", 5);
        walks.stoppingDistance = 1;
        var far = Make("far", 40, 5);
        far.AddComponent<Animation>().Play("idle");
        far.AddComponent<Lookat>().Target = cam.transform;
        Play(0.02f);
        walks.alert = true;
        walks.transform.position = cam.transform.position;
        // Both health scripts share the camera, so this one hit reaches both; a tag other than
        // dino is expected to cost no health.
        Hit(cam, "rock");
        Play(0.5f);
        Assert.Equal((1f, 1f, 100f, 100f), (hero.currentHealth, health.currentHealth, hero.slider.value, health.slider.value));
        Assert.Equal(("title", false), (title.text, game.missionFailedPanel.activeSelf));
        Assert.Equal(new Vector3(40, 0, 5), far.transform.position);
        Assert.True(far.GetComponent<Animation>().IsPlaying("idle"));
    }

    [Fact]
    public void PausedGameStopsMovementAndTimers()
    {
        var game = Handler();
        Make("intro").AddComponent<hideOnStart1>();
        var health = Make("hero").AddComponent<playerhealth>();
        Equip(health, 3);
        var walk = Dino<dinoWalk>("carnotaurus", 4);
        walk.stoppingDistance = 2;
        Make("point", 0, -10, "point");
        Play(0.02f);
        // missionFailed sets Time.timeScale to 0, so every later frame has deltaTime 0 and the
        // clock stops: agents step by 0 units and timers never come due, which keeps the intro
        // object and the blood splash on through the 250 frames below.
        game.missionFailed();
        var at = walk.transform.position;
        Hit(health.gameObject, "dino");
        walk.alert = true;
        Play(5);
        Assert.Equal(at, walk.transform.position);
        Assert.NotNull(GameObject.Find("intro"));
        Assert.True(health.bloodsplash.activeSelf);
        Assert.True(walk.alert && walk.GetComponent<Animation>().IsPlaying("bite"));
    }
}
