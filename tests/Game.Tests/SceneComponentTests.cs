// Components no code reaches, held by the Lobby and Game scenes and driven as their wired buttons would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact builds its own Play, so no scene state carries between tests. Component methods are
/// invoked by name through "call" strings, and their effects are read back from the scene.
/// </summary>
public class SceneComponentTests
{
    /// <summary>
    /// The gettableinfo reply for a six-seat PlayNow table is given before BtnPlayNow is clicked.
    /// The asserts make every test built on this start in the Game scene with no errors, so a later
    /// failure points at the component under test.
    /// </summary>
    static Play AtTable()
    {
        var play = new Play().InLobby();
        play.Do("reply gettableinfo {\"TableId\":\"T1\",\"LobbyName\":\"PlayNow\",\"MaxPlayer\":6,\"BootAmount\":10,\"CallTime\":\"0\"}", "click BtnPlayNow", "wait 1");
        Assert.Equal("Game", play.Scene);
        Assert.Empty(play.Errors);
        return play;
    }

    /// <summary>
    /// Reads the sprite name of the Image at the path. For example, the third card of "AS,KH,QD"
    /// reads "rnbcards/QD".
    /// </summary>
    static string Card(Play play, string path) { return play.Find(path).GetComponent<Image>().sprite.name; }

    /// <summary>
    /// Collects every Unity log message from the moment it is called. Create it before the calls
    /// whose logs matter; the tests match whole messages such as "warned()".
    /// </summary>
    static List<string> Logs()
    {
        var logs = new List<string>();
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
        return logs;
    }

    [Fact]
    public void TheMainHandDetailShowsTheRoundTableCardsNameAndPoints()
    {
        var play = AtTable();
        // GameRound fills TextTotalHandsCount, and the table name is wrapped as "(ID: T1)". The
        // third card image follows the third entry of Cards.
        play.Do("call ViewMainHandDetail SetGameHandDetail {\"GameRound\":12,\"TableName\":\"T1\",\"IsVisible\":true,\"Cards\":\"AS,KH,QD\",\"Name\":\"Seven\",\"Score\":350}");
        Assert.Equal(new[] { "12", "(ID: T1)", "Seven", "350" },
            new[] { "TextTotalHandsCount", "TextTableDetails", "TextPlayerName", "TextPlayerPoints" }.Select(t => play.Text("ViewMainHandDetail/" + t)));
        Assert.Equal("rnbcards/QD", Card(play, "ViewMainHandDetail/ImgCards[2]"));

        // Hidden cards stay as they were; a hand without a table name shows an unknown ID.
        play.Do("call ViewMainHandDetail SetGameHandDetail {\"GameRound\":13,\"IsVisible\":false,\"Cards\":\"2C,3C,4C\",\"Name\":\"Seven\",\"Score\":-40}");
        Assert.Equal("(ID: Unknown)", play.Text("ViewMainHandDetail/TextTableDetails"));
        // The score shows as its plain number, 350 earlier and -40 here, with no sign added to
        // positives.
        Assert.Equal("-40", play.Text("ViewMainHandDetail/TextPlayerPoints"));
        Assert.Equal("rnbcards/QD", Card(play, "ViewMainHandDetail/ImgCards[2]"));
    }

    [Fact]
    public void AnotherPlayersHandDetailShowsTheirCardsNameAndPoints()
    {
        var play = AtTable();
        play.Do("call ViewOtherHandDetails SetGameHandDetail {\"IsVisible\":true,\"Cards\":\"JS,JH,JD\",\"Name\":\"Nine\",\"Score\":-350}");
        Assert.Equal("Nine", play.Text("ViewOtherHandDetails/TextPlayerName"));
        Assert.Equal("-350", play.Text("ViewOtherHandDetails/TextPlayerPoints"));
        // Index 1 is the second card, so "JS,JH,JD" shows JH.
        Assert.Equal("rnbcards/JH", Card(play, "ViewOtherHandDetails/ImgCards[1]"));
    }

    [Fact]
    public void AHandDetailShowsAWinInGreenWithItsSignAndALossInRed()
    {
        var play = AtTable();
        play.Do("call ViewHandDetail SetData {\"Name\":\"Nine\",\"Score\":\"120\",\"Cards\":\"AS,AH,AD\"}");
        Assert.Equal("Nine", play.Text("ViewHandDetail/txtPlayerName"));
        // txtPlayerWinAmount is found by its name alone, not under ViewHandDetail. Score "120"
        // gains a "+" inside a green rich-text tag, while "-120" keeps its own sign in red.
        Assert.Equal("<color=green>+120</color>", play.Find("txtPlayerWinAmount").GetComponent<Text>().text);
        Assert.Equal("rnbcards/AD", Card(play, "ViewHandDetail/PlayerCard[2]"));
        play.Do("call ViewHandDetail SetData {\"Name\":\"Nine\",\"Score\":\"-120\",\"Cards\":\"2S,2H,2D\"}");
        Assert.Equal("<color=red>-120</color>", play.Find("txtPlayerWinAmount").GetComponent<Text>().text);
    }

    [Fact]
    public void APlayersDetailShowsTheirRowWithTheWinningColouredAndTheBuyInRounded()
    {
        var play = AtTable();
        // BuyIn "150.6" is rounded to "151", and UserId is shown with an "ID: " prefix.
        play.Do("call ViewPlayerDetail SetPlayerListData {\"PlayerName\":\"Nine\",\"UserId\":\"9\",\"PlayerPicURL\":\"\",\"Rack\":\"5\",\"Winning\":\"-30\",\"Hands\":\"12\",\"BuyIn\":\"150.6\"}");
        Assert.Equal(new[] { "Nine", "ID: 9", "5", "-30", "12", "151" },
            new[] { "PlayerName", "UserId", "Rack", "Winning", "Hands", "BuyIn" }.Select(t => play.Text("ViewPlayerDetail/" + t)));
        Assert.Equal(Color.red, play.Find("ViewPlayerDetail/Winning").GetComponent<Text>().color);
        play.Do("call ViewPlayerDetail SetPlayerListData {\"PlayerName\":\"Nine\",\"UserId\":\"9\",\"PlayerPicURL\":\"\",\"Winning\":\"30\",\"BuyIn\":\"0\"}");
        // Winning "30" gains a plus and its text turns green.
        Assert.Equal("+30", play.Text("ViewPlayerDetail/Winning"));
        Assert.Equal(Color.green, play.Find("ViewPlayerDetail/Winning").GetComponent<Text>().color);
    }

    [Fact]
    public void TheCallTimeRingWarnsAtThreeQuartersOfItsTimeThenTimesOut()
    {
        var play = AtTable();
        var logs = Logs();
        // The arguments give the warn and timeout callbacks, then 10 and 0. Three quarters of 10
        // is 7.5 s, which falls between the 6.9 s and 7.6 s checks.
        play.Do("call PlayerCallTimeController OnStartActionTime warned timedout 10 0", "wait 6.9");
        Assert.DoesNotContain("warned()", logs);
        play.Do("wait 0.7");
        Assert.Single(logs, l => l == "warned()");
        Assert.DoesNotContain("timedout()", logs);
        // At 9.6 s into the call the timeout log must appear exactly once, and the ring's fill
        // must be near 1, checked to one decimal place.
        play.Do("wait 2");
        Assert.Single(logs, l => l == "timedout()");
        Assert.Equal(1, play.Find("PlayerCallTimeController/ImgTimeLayer").GetComponent<Image>().fillAmount, 1);
    }

    [Fact]
    public void TheCalendarHandsOnItsDateOnConfirmAndHidesOnCancel()
    {
        var play = new Play().InLobby();
        var logs = Logs();
        Assert.False(play.Shown("CalendarScript"));
        // finalDateText is set just before confirming, so the picked callback receives that text.
        play.Do("call CalendarScript ShowCalender picked cancelled", "call finalDateText set_text 10-12-2026", "click ButtonConfirm");
        Assert.Contains("picked(10-12-2026)", logs);
        Assert.False(play.Shown("CalendarScript"));
        // Reopening the calendar puts it back in view, so the cancel path is tested from a visible
        // state.
        play.Do("call CalendarScript ShowCalender picked cancelled");
        Assert.True(play.Shown("CalendarScript"));
        play.Do("click ButtonCancel");
        Assert.Contains("cancelled()", logs);
        Assert.False(play.Shown("CalendarScript"));
    }

    [Fact]
    public void TheDefinitionDialogClosesItself()
    {
        var play = new Play().InLobby();
        play.Do("click BtnOpenDialogDefination");
        Assert.True(play.Shown("DialogDefination"));
        // Closing here goes through the dialog's own method rather than a button click.
        play.Do("call DialogDefination OnCloseDefinationPopUp");
        Assert.False(play.Shown("DialogDefination"));
    }

    [Fact]
    public void TheBasicsCubeMovesToAndFroForever()
    {
        var play = new Play().InLobby();
        // Sampling starts 20 s in, to show the motion still runs long after the scene opens.
        play.Do("wait 20");
        var cube = play.Find("Basics/cubeA").transform;
        var heights = new List<float>();
        for (int i = 0; i < 20; i++)
        {
            play.Do("wait 0.1");
            // Each sample must lie on y = -2x to three decimals; for example, x = -0.5 gives y =
            // 1.
            Assert.Equal(-2 * cube.position.x, cube.position.y, 3);
            heights.Add(cube.position.y);
        }
        // Within the 2 s of samples the height must come near both 0 and 2, so the cube covers its
        // whole path.
        Assert.InRange(heights.Min(), 0, 0.2f);
        Assert.InRange(heights.Max(), 1.8f, 2);
    }

    [Fact]
    public void TheSequenceMovesAndTurnsItsTargetFourTimesThenRests()
    {
        var play = new Play().InLobby();
        var target = play.Find("Sequences/target").transform;
        var sideways = new List<float>();
        for (int i = 0; i < 20; i++)
        {
            play.Do("wait 0.1");
            // y equals x until x reaches 2, then holds at 2. The turn is 67.5 degrees per unit of
            // height, so a height of 2 gives 135 degrees.
            Assert.Equal(Math.Min(target.position.x, 2), target.position.y, 3);
            Assert.Equal(67.5 * target.position.y, target.localEulerAngles.y, 2);
            sideways.Add(target.position.x);
        }
        // During the first 2 s, x must come within 0.2 of 4.
        Assert.InRange(sideways.Max(), 3.8f, 4);
        // By 10 s the target is back at the origin, and the extra second shows it stays there.
        play.Do("wait 8");
        Assert.Equal(Vector3.zero, target.position);
        play.Do("wait 1");
        Assert.Equal(Vector3.zero, target.position);
    }
}
