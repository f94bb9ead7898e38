// The host, standing in for the engine's player: builds SampleScene and the prefabs (blank, no art),
// then plays them from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private static DeadCtrl dead;
    private static Text speedLabel;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load();
        Console.WriteLine(Status());
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Do(line));
        }
    }

    public static void Load()
    {
        SceneManager.scenes["SampleScene"] = SampleScene;
        Resources.prefabs["Prefab/Player"] = GameObject.Prefab(Player);
        Resources.prefabs["Prefab/Num"] = GameObject.Prefab(Num);
        SceneManager.LoadScene("SampleScene");
        Loop.Frame();
    }

    // One command, then a frame
    public static string Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").Append("").ToArray();
        GameObject player = GameObject.FindGameObjectsWithTag("Player").FirstOrDefault();
        GameObject group = GameObject.FindGameObjectsWithTag("Wall").FirstOrDefault();
        List<GameObject> walls = group?.GetComponent<WallCTRL>().walls;
        GameObject shown = GameObject.Find(w[1]);
        switch (w[0])
        {
            case "click" when shown?.GetComponent<Button>() is Button b:
                b.onClick.Invoke();
                break;
            case "click" when shown?.GetComponent<Toggle>() is Toggle t:
                // A click only switches a Toggle on, unlike a Unity toggle, which flips isOn on
                // every click.
                t.isOn = true;
                break;
            case "speed" when int.TryParse(w[1], out int n) && GameObject.Find("NumsMoveSpeed") != null:
                GameTools.tools.numsMoveSpeed.value = n;
                break;
            case "tap":
                Input.tapped = true;
                break;
            case "wait" when float.TryParse(w[1], out float s) && s >= 0:
                Loop.Run(s);
                return Status();
            // The stub bodies detect no collisions, so contacts come only from hit, pass and fall;
            // hit numbers a group's pieces from 1 in list order.
            case "hit" when player != null && int.TryParse(w[1], out int k) && k >= 1 && k <= walls?.Count:
                Loop.Contact(player, walls[k - 1]);
                break;
            case "pass" when group != null:
                Loop.Contact(group, dead.gameObject);
                break;
            case "fall" when player != null:
                Loop.Contact(player, dead.gameObject);
                break;
            default:
                return "can't do that now: " + line;
        }
        Loop.Frame();
        return Status();
    }

    public static string Status()
    {
        GameTools t = GameTools.tools;
        Toggle[] levels = { t.diffLv1, t.diffLv2, t.diffLv3, t.diffLv4 };
        string s = $"score {t.scoreNum.GetComponent<Text>().text} | menu {t.startMeun.activeSelf} | pause {t.puaseBtn.gameObject.activeSelf}"
            + $" | end {dead.endMeun.activeSelf} | level {Array.FindIndex(levels, l => l.isOn) + 1} | speed {speedLabel.text} | bg {t.bG.material.mainTextureOffset.x:0.00}";
        foreach (GameObject p in GameObject.FindGameObjectsWithTag("Player"))
        {
            Vector3 at = p.transform.position;
            Vector2 v = p.GetComponent<Rigidbody2D>().velocity;
            s += $" | player ({at.x:0.00}, {at.y:0.00}) v ({v.x:0.00}, {v.y:0.00})";
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Wall"))
        {
            WallCTRL c = g.GetComponent<WallCTRL>();
            s += $" | walls at {g.transform.position.x:0.00}: {c.rightOne.GetComponentInChildren<Text>().text} = "
                + string.Join(" ", c.walls.Select(x => x.GetComponentInChildren<Text>().text));
        }
        return s;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    private static void SampleScene()
    {
        GameObject menu = Make("StarManu");
        Make("StartBtn", menu).AddComponent<Button>();
        List<Toggle> levels = new List<Toggle>();
        for (int i = 1; i <= 4; i++)
        {
            levels.Add(Make("DiffLv" + i, menu).AddComponent<Toggle>());
            levels[i - 1].group = levels;
        }
        levels[1].isOn = true;
        GameObject label = Make("SpeedLabel", menu);
        speedLabel = label.AddComponent<Text>();
        speedLabel.text = "0";
        label.AddComponent<ShowSpeed>().wSpeed = Make("NumsMoveSpeed", menu).AddComponent<Slider>();
        Make("PuaseBtn").AddComponent<Button>();
        GameObject score = Make("ScoreNum");
        score.AddComponent<Text>();
        score.AddComponent<ShowScroe>();
        Make("BG").AddComponent<MeshRenderer>();
        GameObject zone = Make("DeadZone");
        zone.AddComponent<Collider2D>().isTrigger = true;
        dead = zone.AddComponent<DeadCtrl>();
        dead.endMeun = Make("EndMenu");
        GameCtrl game = Make("GameCtrl", null, 12, 0).AddComponent<GameCtrl>();
        game.wall = GameObject.Prefab(Wall);
        game.dctrl = dead;
        Make("RestartBtn", dead.endMeun).AddComponent<Button>().onClick.AddListener(game.RE);
        Make("QuitBtn", dead.endMeun).AddComponent<Button>().onClick.AddListener(game.END);
    }

    private static GameObject Player()
    {
        GameObject p = Make("Player");
        p.tag = "Player";
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<Collider2D>();
        p.AddComponent<Animation>();
        p.AddComponent<Movement>();
        return p;
    }

    // The pop-up number: its clip ends with the SelfDes event
    private static GameObject Num()
    {
        GameObject n = Make("Num");
        n.AddComponent<SimpleNumCtrl>();
        n.AddComponent<Animation>().endEvent = "SelfDes";
        Make("NumText", n).AddComponent<Text>();
        return n;
    }

    // The wall group: its numbered pieces stand three levels below the root
    private static GameObject Wall()
    {
        GameObject root = Make("Wall");
        root.tag = "Wall";
        root.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        root.AddComponent<Collider2D>();
        WallCTRL c = root.AddComponent<WallCTRL>();
        c.rightOne = Make("Question", root);
        c.rightOne.AddComponent<Text>();
        GameObject row = Make("Row", Make("Pieces", root));
        c.walls = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = Make("Piece" + (i + 1), row, 0, 3 - i * 2);
            piece.AddComponent<Collider2D>();
            Make("PieceText", piece).AddComponent<Text>();
            c.walls.Add(piece);
        }
        return root;
    }
}
