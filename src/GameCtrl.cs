/*
 * Runs the menu, the settings and wall spawning. Awake rebuilds the GameTools lookup and seeds
 * PlayerPrefs on first run. It then loads the saved speed and difficulty into the slider and
 * toggles, and hooks listeners that save later changes and update WallCTRL.speed, bgRollSpeed and
 * cdTime. Update scrolls the background and spawns a wall every cdTime seconds while a game runs
 * and DeadCtrl has not flagged the end. Pause and resume toggle Time.timeScale, which also freezes
 * the scaled timer and the scrolling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameCtrl : MonoBehaviour
{
    public GameObject wall;

    public DeadCtrl dctrl;

    //墙壁cd时间 默认4s
    public float cdTime = 4f;

    //背景滚动速度 
    public float bgRollSpeed;
    /// <summary>
    /// Turns wall speed into background texture offset per second; for example, speed 2 gives
    /// 0.166.
    /// </summary>
    public static float speedXiShu = 0.083f;

    private GameObject player;

    private float timer;

    public bool isGaming;

    //难度单选列表
    public List<Toggle> diffs = new List<Toggle>();

    private MeshRenderer backGround;

    private void Awake()
    {
        //重置tools 重新加载场景后重新查找组件
        GameTools.tools = null;
        // The static instance outlives a scene reload but would still point at the old scene's
        // objects, so it is cleared first and rebuilt here.
        GameTools.init();
        backGround = GameTools.init().bG;
        //首次运行时写入默认难度和速度
        if (PlayerPrefs.GetInt("Diffic", -1) == -1)
        {
            // -1 comes back only when the key was never saved; these seeded values match
            // difficulty 2's listener, 3.4 s.
            PlayerPrefs.SetInt("Diffic", 2);
            PlayerPrefs.SetFloat("WallCDTime", 3.4f);//生成的时间间隔越短越接近
            PlayerPrefs.SetFloat("WallMoveSpeed", 2f);
        }

        //开始按钮事件监听
        GameTools.init().startBtn.onClick.AddListener(delegate
        {
            GAMESTART();
        });

        GameTools.init().puaseBtn.onClick.AddListener(delegate
        {
            GAMEPAUSE();
        });

        //墙壁速度滑动条事件监听
        float sp = PlayerPrefs.GetFloat("WallMoveSpeed");

        WallCTRL.speed = sp;
        bgRollSpeed = sp * speedXiShu;
        // The slider is set before its listener is added, so this value is not written back to
        // PlayerPrefs.
        GameTools.init().numsMoveSpeed.value = sp;
        //添加监听
        GameTools.init().numsMoveSpeed.onValueChanged.AddListener(delegate (float speed)
        {
            PlayerPrefs.SetFloat("WallMoveSpeed", speed);
            //背景滚动速度随墙壁速度同步变化
            WallCTRL.speed = speed;
            bgRollSpeed = speed * speedXiShu;
        });

        //难度加载
        cdTime = PlayerPrefs.GetFloat("WallCDTime");
        diffs.Add(GameTools.init().diffLv1);
        diffs.Add(GameTools.init().diffLv2);
        diffs.Add(GameTools.init().diffLv3);
        diffs.Add(GameTools.init().diffLv4);
        // i counts from 1 in the order diffLv1 to diffLv4, matching saved Diffic values 1 to 4;
        // for example, Diffic 3 turns on diffLv3.
        int i = 1;
        //按保存的难度勾选
        foreach (var item in diffs)
        {
            if (PlayerPrefs.GetInt("Diffic") == i)
            {
                // This runs before the toggle listeners are attached, so it does not rewrite
                // cdTime or the saved values.
                item.isOn = true;
            }
            i++;
        }

        //添加监听
        GameTools.init().diffLv1.onValueChanged.AddListener(delegate (bool b)
        {
            // Only switching a toggle on saves anything; its off event is ignored. A lower cdTime
            // spawns walls more often, from 4 s at level 1 down to 1.6 s at level 4.
            if (b)
            {
                cdTime = 4f;
                PlayerPrefs.SetInt("Diffic", 1);
                PlayerPrefs.SetFloat("WallCDTime", cdTime);
            }

        });
        GameTools.init().diffLv2.onValueChanged.AddListener(delegate (bool b)
        {
            if (b)
            {
                cdTime = 3.4f;
                PlayerPrefs.SetInt("Diffic", 2);
                PlayerPrefs.SetFloat("WallCDTime", cdTime);
            }
        });
        GameTools.init().diffLv3.onValueChanged.AddListener(delegate (bool b)
        {
            if (b)
            {
                cdTime = 2.6f;
                PlayerPrefs.SetInt("Diffic", 3);
                PlayerPrefs.SetFloat("WallCDTime", cdTime);
            }
        });
        GameTools.init().diffLv4.onValueChanged.AddListener(delegate (bool b)
        {
            if (b)
            {
                cdTime = 1.6f;
                PlayerPrefs.SetInt("Diffic", 4);
                PlayerPrefs.SetFloat("WallCDTime", cdTime);
            }
        });

        //首次加载先不显示暂停按钮
        GameTools.init().puaseBtn.gameObject.SetActive(false);
    }

    private void Start()
    {

    }

    private void Update()
    {
        //滚动背景
        backGround.material.mainTextureOffset += Vector2.right * bgRollSpeed * Time.deltaTime;
        // After the player dies, isEnd stays true until RE reloads the scene.
        if (dctrl.isEnd == false && isGaming)
        {
            timer += Time.deltaTime;
            // The timer uses scaled deltaTime, so it stops while paused. With cdTime 2.6, a wall
            // appears about every 2.6 s at this object's position, and the count restarts from 0.
            if (timer > cdTime)
            {
                timer = 0;
                Instantiate(wall, transform.position, Quaternion.identity);
            }
        }
    }

    public void GAMESTART()
    {
        GameTools.init().startMeun.SetActive(false);
        GameTools.init().puaseBtn.gameObject.SetActive(true);

        // Resuming after a pause reuses the existing player instead of creating a second one.
        if (player == null)
        {
            player = Instantiate(GameTools.init().player);
        }
        isGaming = true;


        Time.timeScale = 1;


    }
    public void GAMEPAUSE()
    {
        GameTools.init().startMeun.SetActive(true);
        GameTools.init().puaseBtn.gameObject.SetActive(false);
        // A zero timeScale makes deltaTime 0, which halts spawning, scrolling and physics until
        // GAMESTART sets it back to 1.
        Time.timeScale = 0;

    }
    public void RE()
    {
        // Reloading reruns Awake, which rebuilds GameTools and restores settings from PlayerPrefs.
        SceneManager.LoadScene("SampleScene");
    }
    public void END()
    {
        Application.Quit();
    }


}
