// One test per feature, through SampleScene as the host builds it, each from a first run (no saved prefs).
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class GameTests
{
    /// <summary>
    /// Engine state is static, so each test deletes the prefs file for a first run. It also resets
    /// a timeScale that a paused test may have left at 0, and reloads the scene, which destroys
    /// every object left from the last test.
    /// </summary>
    public GameTests()
    {
        File.Delete(PlayerPrefs.path);
        Time.timeScale = 1;
        Load();
    }

    private static GameObject[] Walls => GameObject.FindGameObjectsWithTag("Wall");

    private static GameObject[] Players => GameObject.FindGameObjectsWithTag("Player");

    private static GameTools Tools => GameTools.tools;

    /// <summary>
    /// Looked up by name on each use, so after a Load it gives the new scene's GameCtrl.
    /// </summary>
    private static GameCtrl Game => GameObject.Find("GameCtrl").GetComponent<GameCtrl>();

    /// <summary>
    /// Gives the first Text found depth first from g itself: a wall piece's PieceText child, or the
    /// question's own Text.
    /// </summary>
    private static string TextOf(GameObject g) => g.GetComponentInChildren<Text>().text;

    // Starts a run and waits for the first wall group
    private static WallCTRL FirstGroup()
    {
        Do("click StartBtn");
        // 3.5 seconds is just over the 3.4-second interval of level 2, the first-run default, so
        // one group is out by then.
        Do("wait 3.5");
        return Walls[0].GetComponent<WallCTRL>();
    }

    private static void Hit(WallCTRL w, bool right)
    {
        // FindIndex picks the first piece that shows the sum (right) or doesn't (wrong). Hit
        // counts from 1, hence the +1, and a miss gives hit 0, which Do refuses without running a
        // frame.
        Do("hit " + (w.walls.FindIndex(g => (TextOf(g) == w.sum.ToString()) == right) + 1));
    }

    [Fact]
    public void StartUpShowsFirstRunDefaultsThenSavedSettings()
    {
        Assert.True(Tools.diffLv2.isOn);
        Assert.Equal(3.4f, Game.cdTime);
        Assert.Equal(2f, Tools.numsMoveSpeed.value);
        Assert.True(Tools.startMeun.activeSelf);
        Assert.False(Tools.puaseBtn.gameObject.activeSelf);
        Assert.False(Game.dctrl.endMeun.activeSelf);
        Do("click DiffLv3");
        Do("speed 4");
        // A fresh Load reads the saved level and speed back, and the static WallCTRL.speed takes
        // the saved speed.
        Load();
        Assert.True(Tools.diffLv3.isOn);
        Assert.Equal(2.6f, Game.cdTime);
        Assert.Equal(4f, Tools.numsMoveSpeed.value);
        Assert.Equal(4f, WallCTRL.speed);
    }

    [Fact]
    public void StartButtonStartsARun()
    {
        Do("click StartBtn");
        Assert.False(Tools.startMeun.activeSelf);
        Assert.True(Tools.puaseBtn.gameObject.activeSelf);
        Assert.Single(Players);
        Do("wait 3.5");
        Assert.Single(Walls);
    }

    [Fact]
    public void PauseStopsTimeAndResumeKeepsThePlayer()
    {
        WallCTRL w = FirstGroup();
        Vector3 at = w.transform.position;
        GameObject player = Players[0];
        Do("click PuaseBtn");
        // With timeScale 0 each frame's deltaTime is 0, so five seconds of frames move nothing.
        Do("wait 5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Tools.startMeun.activeSelf);
        Assert.Single(Walls);
        Assert.Equal(at, w.transform.position);
        Do("click StartBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.Same(player, Assert.Single(Players));
    }

    [Fact]
    public void EachLevelSavesItsIntervalAndSwitchingOffChangesNothing()
    {
        float[] cdTimes = { 4f, 3.4f, 2.6f, 1.6f };
        for (int i = 1; i <= 4; i++)
        {
            Do("click DiffLv" + i);
            Assert.Equal(cdTimes[i - 1], Game.cdTime);
            Assert.Equal(i, PlayerPrefs.GetInt("Diffic"));
            Assert.Equal(cdTimes[i - 1], PlayerPrefs.GetFloat("WallCDTime"));
            // Set directly, since Do's click only switches toggles on: turning a level off must
            // not write an interval.
            Game.cdTime = 0;
            GameObject.Find("DiffLv" + i).GetComponent<Toggle>().isOn = false;
            Assert.Equal(0, Game.cdTime);
        }
        Do("click DiffLv4");
        Do("click StartBtn");
        // 3.3 seconds holds two of level 4's 1.6-second intervals but not one of level 2's 3.4, so
        // two groups show the new interval applies.
        Do("wait 3.3");
        Assert.Equal(2, Walls.Length);
    }

    [Fact]
    public void WallSpeedMovesWallsScrollsTheBackgroundAndIsSaved()
    {
        Do("speed 5");
        Assert.Equal("5", TextOf(GameObject.Find("SpeedLabel")));
        Assert.Equal(5f, PlayerPrefs.GetFloat("WallMoveSpeed"));
        WallCTRL w = FirstGroup();
        float x = w.transform.position.x;
        float offset = Tools.bG.material.mainTextureOffset.x;
        Do("wait 1");
        // At speed 5, one second of frames moves the group 5 units left and the background offset
        // 5 × 0.083.
        Assert.Equal(x - 5, w.transform.position.x, 0.01f);
        Assert.Equal(offset + 5 * 0.083f, Tools.bG.material.mainTextureOffset.x, 0.001f);
    }

    [Fact]
    public void EveryWallGroupAsksASumThatExactlyOneWallShows()
    {
        Do("click DiffLv4");
        Do("click StartBtn");
        Do("wait 33");
        foreach (GameObject g in Walls)
        {
            WallCTRL w = g.GetComponent<WallCTRL>();
            // A question such as 3+4 asks for the piece showing 7.
            string[] q = TextOf(w.rightOne).Split('+');
            Assert.Single(w.walls, x => TextOf(x) == (int.Parse(q[0]) + int.Parse(q[1])).ToString());
        }
    }

    [Fact]
    public void TapJumpsAtTheJumpForceWhateverTheFall()
    {
        Do("click StartBtn");
        Do("wait 1");
        // The tap counts in the frame Do runs next. Exact equality holds only if the jump replaces
        // the fall speed built up over a second of falling instead of adding to it.
        Do("tap");
        Assert.Equal(Players[0].GetComponent<Movement>().jumpForce, Players[0].GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void OnlyTheRightWallBreaksTheGroupAndDashesThePlayer()
    {
        WallCTRL w = FirstGroup();
        float x = Players[0].transform.position.x;
        Hit(w, false);
        Assert.Single(Walls);
        Hit(w, true);
        Assert.Empty(Walls);
        Assert.Equal(w.sum.ToString(), TextOf(GameObject.Find("Num")));
        Do("wait 0.5");
        Rigidbody2D body = Players[0].GetComponent<Rigidbody2D>();
        // x was read before the hits: half a second on, the player should stand 1.2 units further
        // right.
        Assert.Equal(x + 1.2f, Players[0].transform.position.x, 0.1f);
        Assert.True(body.simulated);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
    }

    [Fact]
    public void TheFlownNumberIsAddedToTheScore()
    {
        WallCTRL w = FirstGroup();
        Hit(w, true);
        Do("wait 3");
        // The score starts at 0, so it then shows just this group's sum.
        Assert.Equal(w.sum.ToString(), TextOf(GameObject.Find("ScoreNum")));
    }

    [Fact]
    public void DeadZoneRemovesWallsAndEndsTheRunWhenThePlayerFalls()
    {
        FirstGroup();
        Do("pass");
        Assert.Empty(Walls);
        Do("wait 3.5");
        Assert.Single(Walls);
        Do("fall");
        Assert.Empty(Players);
        Assert.Empty(Walls);
        Assert.True(Game.dctrl.endMeun.activeSelf);
        Assert.False(Tools.puaseBtn.gameObject.activeSelf);
        Do("wait 5");
        Assert.Empty(Walls);
    }

    [Fact]
    public void EndMenuRestartsWithSettingsKeptAndQuits()
    {
        Do("click DiffLv4");
        Do("speed 5");
        Hit(FirstGroup(), true);
        Do("wait 3");
        Do("fall");
        Do("click RestartBtn");
        Assert.Equal("0", TextOf(GameObject.Find("ScoreNum")));
        Assert.False(Game.dctrl.endMeun.activeSelf);
        Assert.True(Tools.diffLv4.isOn);
        Assert.Equal(5f, Tools.numsMoveSpeed.value);
        Do("click StartBtn");
        Do("fall");
        Do("click QuitBtn");
        Assert.True(Application.quit);
    }
}
