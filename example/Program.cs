// Does the host's part: builds the game's scene from its scripts and plays it frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Registers a new object with the engine, tags it and places it on the ground plane at (x, 0, z).
GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
{
    var g = new GameObject(name) { tag = tag };
    g.transform.position = new Vector3(x, 0, z);
    return g;
}

var handler = Make("handler");
var game = handler.AddComponent<gamemanager>();
game.missionCompletePanel = Make("missionCompletePanel");
game.missionFailedPanel = Make("missionFailedPanel");
game.missionCompletePanel.SetActive(false);
game.missionFailedPanel.SetActive(false);
handler.AddComponent<ScoreManager>();
var gui = handler.AddComponent<GuiManagers>();

var cam = Make("camera", 0, 0, "MainCamera");
cam.AddComponent<Camera>();
// The player script sits on the camera object, so it shares the camera's position and gets the
// collision messages sent below.
var hero = cam.AddComponent<player>();
hero.fullHealth = 3;
hero.slider = Make("slider").AddComponent<Slider>();
hero.bloodsplash = Make("bloodsplash");

foreach (var (x, z) in new[] { (20f, 20f), (-20f, 20f), (20f, -20f), (-20f, -20f) })
    Make("point", x, z, "point");

var carno = Make("carnotaurus", 15, 15, "dino");
// An agent steps by speed times deltaTime, so at speed 0 the carnotaurus stays put unless its
// speed is changed.
carno.AddComponent<NavMeshAgent>().speed = 0;
carno.AddComponent<Animation>();
var walker = carno.AddComponent<dinoWalk>();
walker.stoppingDistance = 3;
var raptor = Make("raptor", -25, -25, "dino");
raptor.AddComponent<NavMeshAgent>();
raptor.AddComponent<Animation>();
var chaser = raptor.AddComponent<dinoWalks>();
chaser.stoppingDistance = 2;

var labels = new[] { "scoretxt", "highscoretxt" }.Select(n => Make(n)).ToArray();
foreach (var l in labels) { l.AddComponent<Text>(); l.AddComponent<Highscordisplay>(); }
// Set before the first frame, so ScoreManager's first Update compares 3 with a highscore that
// reads 0 while it is unset.
ScoreManager.enmykilled = 3;

var looker = Make("looker", 8, 0);
looker.AddComponent<Animation>().Play("idle");
looker.AddComponent<Lookat>().Target = cam.transform;
var runner = Make("runner", 0, 900);
runner.transform.LookAt(new Vector3(100, 0, 900));
runner.AddComponent<Fallowme>();
var hidden = Make("hidden", 5, 5);
hidden.AddComponent<MeshRenderer>();
hidden.AddComponent<hideOnStart>();
Make("leaving", -5, 5).AddComponent<hideOnStart1>();

var touching = new HashSet<GameObject>();
int frame = 0;
for (; frame < 1500 && Time.timeScale > 0; frame++)
{
    if (frame == 250) walker.alert = chaser.alert = true;
    Engine.Frame(0.02f);
    // Stands in for physics: a dino coming within 1 unit of the camera sends one OnCollisionEnter,
    // and the set blocks repeats until it is 1 unit or more away again.
    foreach (var dino in new[] { carno, raptor })
        if (Vector3.Distance(dino.transform.position, cam.transform.position) >= 1) touching.Remove(dino);
        else if (touching.Add(dino)) cam.SendMessage("OnCollisionEnter", new Collision { gameObject = dino });
}

// Returns the first of walk, run or bite that is playing, or none, so a clip such as idle prints
// none.
string Clip(GameObject g) => new[] { "walk", "run", "bite" }.FirstOrDefault(g.GetComponent<Animation>().IsPlaying) ?? "none";
Console.WriteLine($"after {frame * 0.02f:F2} s of game time:");
foreach (var g in new[] { carno, raptor, looker, runner })
    Console.WriteLine($"  {g.name} at {g.transform.position}");
Console.WriteLine($"  clips: carnotaurus {Clip(carno)}, raptor {Clip(raptor)}");
Console.WriteLine($"  player health {hero.currentHealth}, slider {hero.slider.value}");
// The failed panel is checked first, so it is the one reported when both are active.
Console.WriteLine($"  panel: {(game.missionFailedPanel.activeSelf ? "mission failed" : game.missionCompletePanel.activeSelf ? "mission complete" : "none")}");
Console.WriteLine($"  labels: score {labels[0].GetComponent<Text>().text}, highscore {labels[1].GetComponent<Text>().text}");
Console.WriteLine($"  GuiManagers: {gui.currentState}");
