/*
 * Keeps scene UI references and prefabs in one shared instance, created on the first init call.
 * The private constructor finds scene objects by exact name and loads the player and number
 * prefabs from Resources. The named objects must therefore exist and be active when init first
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTools
{
    public static GameTools tools;
    public Button startBtn;
    public Button puaseBtn;
    public ShowScroe scoreNum;
    public Toggle diffLv1;
    public Toggle diffLv2;
    public Toggle diffLv3;
    public Toggle diffLv4;
    public Slider numsMoveSpeed;
    public MeshRenderer bG;
    public GameObject startMeun, hitfx, player;
    //单例模式 如果是null就新建tools
    public static GameTools init()
    {
        if (tools == null)
        {
            tools = new GameTools();
        }
        return tools;
    }
    //通过名字查找场景中的组件
    private GameTools()
    {

        startBtn = FindObject<Button>("StartBtn");
        puaseBtn = FindObject<Button>("PuaseBtn");
        diffLv1 = FindObject<Toggle>("DiffLv1");
        diffLv2 = FindObject<Toggle>("DiffLv2");
        diffLv3 = FindObject<Toggle>("DiffLv3");
        diffLv4 = FindObject<Toggle>("DiffLv4");
        numsMoveSpeed = FindObject<Slider>("NumsMoveSpeed");
        startMeun = FindObject("StarManu");
        scoreNum = FindObject<ShowScroe>("ScoreNum");
        bG = FindObject< MeshRenderer>("BG");

        //从Resources文件夹加载prefab
        player = Resources.Load("Prefab/Player") as GameObject;
        hitfx = Resources.Load("Prefab/Num") as GameObject;
    }
    //通过名字找到物体再获取组件
    private T FindObject<T>(string name)
    {
        // GameObject.Find returns only active objects; a missing or inactive name gives null, so
        // GetComponent then throws.
        return GameObject.Find(name).GetComponent<T>();
    }
    private GameObject FindObject(string name)
    {
        return GameObject.Find(name);
    }

}
