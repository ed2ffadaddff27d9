using System;
using System.Linq;
using UnityEngine;

// The start: does the host's part of a run, as Unity and the player would. The level number
// (default 1) goes under "levelno", as the Garage's level list stores it; frames run at 60 a
// second; the rider closes the start panel, rides into the weapon NPC, waits out its countdown,
// closes the finish panel and rides into the finish NPC. Physics' part is the trigger messages.
// In modes 31 and 32 there is no NPC, and three seconds are run.
const float Frame = 1f / 60;
int level = args.Length > 0 ? int.Parse(args[0]) : 1;
PlayerPrefs.SetInt("levelno", level);
GameKodlar kodlar = Scenes.GamePlay();
MainExitOpener exit = kodlar.GetComponent<MainExitOpener>();
GameObject rider = GameObject.FindGameObjectWithTag("Player");
GameObject[] panels = { kodlar.popupPrefab, kodlar.LevelCompletePrefab, kodlar.FailedPrefab, kodlar.Rate, kodlar.TimeDownMenu, kodlar.TimeScrean, kodlar.Minimap, kodlar.Parkur, exit.start, exit.finish };
Engine.Frame(Frame);
GameObject[] npcs = { GameObject.Find("WeaponNpc"), GameObject.Find("FinishNpc") };
Console.WriteLine(npcs[0] == null ? $"mode {level}: no level spawned" : $"level {level} spawned");
bool[] inside = new bool[2];
string shown = null;
for (int frame = 0; frame < (npcs[0] == null ? 180 : 3600) && !kodlar.LevelCompletePrefab.activeSelf && !kodlar.Rate.activeSelf; frame++)
{
    if (exit.start.activeSelf && frame > 60)
    {
        exit.CloseStartDialog();
    }
    if (exit.finish.activeSelf)
    {
        exit.CloseFinishDialog();
    }
    GameObject target = npcs[kodlar.WeaponControl ? 1 : 0];
    if (target != null && !exit.start.activeSelf && frame > 60)
    {
        rider.transform.position = Vector3.MoveTowards(rider.transform.position, target.transform.position, 20 * Frame);
        for (int i = 0; i < 2; i++)
        {
            if (inside[i] != Vector3.Distance(rider.transform.position, npcs[i].transform.position) < 2)
            {
                inside[i] = !inside[i];
                npcs[i].SendMessage(inside[i] ? "OnTriggerEnter" : "OnTriggerExit", rider.GetComponent<Collider>());
            }
        }
    }
    Engine.Frame(Frame);
    string state = $"countdown {kodlar.CountDownText.text}, coins {kodlar.Cointext.text}, open: " + string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name));
    if (state != shown || frame % 60 == 0)
    {
        Console.WriteLine($"{kodlar.TimerText.text}  health {(int)rider.GetComponent<kopekzarar>().zararsayi}, {state}");
        shown = state;
    }
}
if (kodlar.FinishControl)
{
    Console.WriteLine($"saved Coins {PlayerPrefs.GetInt("Coins")}, best time {kodlar.fBestTime}, lv{level + 1} unlocked: {PlayerPrefs.GetInt("lv" + (level + 1))}");
}
