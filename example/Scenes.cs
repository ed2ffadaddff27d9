/*
 * Builds two scenes for the host: GamePlay, which joins a GameKodlar and MainExitOpener pair to
 * panels, text fields, clips, level prefabs, the tagged rider and the ad object, and Garage, which
 * holds only the ad object and its video button. Each starts with Engine.NewScene, which clears
 * the previous scene's roots and coroutines, so objects made earlier are dropped. Level prefabs
 * and the pain overlay come from Engine.Prefab and stay outside the scene, so their scripts get no
 * Awake, Start or Update unless Object.Instantiate copies them in.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as Unity loads them from the scene files, with every object
/// under the name or tag that the scripts look up. Clips and textures are blank placeholders.
/// </summary>
public static class Scenes
{
    public static GameKodlar GamePlay()
    {
        Engine.NewScene("GamePlay");
        GameObject kodlarObject = new GameObject("kodlar");
        GameKodlar kodlar = kodlarObject.AddComponent<GameKodlar>();
        MainExitOpener exit = kodlarObject.AddComponent<MainExitOpener>();
        kodlar.popupPrefab = Panel("Pause", false);
        kodlar.LevelCompletePrefab = Panel("LevelComplete", false);
        kodlar.FailedPrefab = Panel("Failed", false);
        kodlar.Rate = Panel("Rate", false);
        kodlar.TimeDownMenu = Panel("TimeDownMenu", false);
        kodlar.TimeScrean = Panel("TimeScrean", true);
        kodlar.Minimap = Panel("Minimap", true);
        kodlar.Parkur = Panel("Parkur", false);
        exit.start = Panel("StartDialog", false);
        exit.finish = Panel("FinishDialog", false);
        // Each public Text field gets a new scene object named after the field, and each AudioClip
        // field a one-second clip of that name; fields of other types keep what the lines above
        // set.
        foreach (FieldInfo field in typeof(GameKodlar).GetFields())
        {
            if (field.FieldType == typeof(Text))
            {
                field.SetValue(kodlar, new GameObject(field.Name).AddComponent<Text>());
            }
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(kodlar, new AudioClip { name = field.Name, length = 1 });
            }
        }
        kodlar.Leveller = new GameKodlar.Level();
        // Each public field of Level gets its own prefab with the same layout, named after the
        // field; SetValue throws if a field cannot hold a GameObject.
        foreach (FieldInfo field in typeof(GameKodlar.Level).GetFields())
        {
            field.SetValue(kodlar.Leveller, Level(field.Name));
        }

        // The Player tag is what the host's FindGameObjectWithTag and npc's trigger checks match.
        GameObject player = new GameObject("Rider") { tag = "Player" };
        kopekzarar zarar = player.AddComponent<kopekzarar>();
        // The overlay is a prefab, outside the scene, so its PainFade does nothing until a copy is
        // instantiated.
        zarar.painFadeObj = Engine.Prefab("PainFade");
        zarar.painFadeObj.AddComponent<PainFade>();
        zarar.painTexture = new Texture2D { name = "pain" };
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "death", length = 2 };
        player.AddComponent<BikeAnimation>();
        player.AddComponent<Animation>();
        // This Collider is what the host sends with the trigger messages.
        player.AddComponent<Collider>();

        new GameObject("HealtBar").AddComponent<UIBarScript>();
        new GameObject("CF2-Canvas").AddComponent<Canvas>();
        PelvizaMobilAds ads = Admob();
        ads.FinishW = Panel("FinishW", false);
        ads.PauseW = Panel("PauseW", false);
        ads.FailedW = Panel("FailedW", false);
        ads.RateMenu = Panel("RateMenu", false);
        ads.Loading = Panel("Loading", false);
        return kodlar;
    }

    public static PelvizaMobilAds Garage()
    {
        Engine.NewScene("Garage");
        PelvizaMobilAds ads = Admob();
        ads.buton = Panel("VideoButton", false);
        return ads;
    }

    static PelvizaMobilAds Admob()
    {
        PelvizaMobilAds ads = new GameObject("Admob").AddComponent<PelvizaMobilAds>();
        ads.totalMoneyKey = "Coins";
        ads.totalMoneyText = new GameObject("TotalMoney").AddComponent<Text>();
        return ads;
    }

    /// <summary>
    /// A root scene object with the given active state.
    /// </summary>
    static GameObject Panel(string name, bool active)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>
    /// A level prefab. The rider starts at the origin; the weapon NPC stands 100 units ahead and
    /// the finish NPC 200. The chasing dog waits beside the road and sees the rider on the way.
    /// </summary>
    static GameObject Level(string name)
    {
        GameObject level = Engine.Prefab(name);
        Npc(level, "WeaponNpc", "dialog", 100);
        Npc(level, "FinishNpc", "finish", 200);
        // The weapon marker starts shown; the finish marker keeps isActive false.
        Child(level, "WeaponZone", 0, 100).AddComponent<MapMarker>().isActive = true;
        Child(level, "FinishZone", 0, 200).AddComponent<MapMarker>();

        // At x 40, z 100 the dog stands 40 units to the side of the weapon NPC.
        GameObject dog = Child(level, "ZombieDog", 40, 100);
        kopekzombie zombie = dog.AddComponent<kopekzombie>();
        dog.AddComponent<DamageEnemy>();
        zombie._animation = dog.AddComponent<Animation>();
        zombie.audio = dog.AddComponent<AudioSource>();

        GameObject idleDog = Child(level, "IdleDog", -30, 150);
        idleDog.AddComponent<kopekanimasyonduran>();
        // Child sets world positions, so the model sits exactly on its parent.
        Child(idleDog, "Model", -30, 150).AddComponent<Animation>();
        return level;
    }

    static void Npc(GameObject level, string name, string hangisi, float z)
    {
        GameObject go = Child(level, name, 0, z);
        go.AddComponent<npc>().hangisi = hangisi;
        go.AddComponent<Animation>();
    }

    /// <summary>
    /// The position is set in world coordinates after parenting, always at height 0.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float z)
    {
        GameObject child = Engine.Prefab(name);
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(x, 0, z);
        return child;
    }
}
