/*
 * Checks in-game helpers and the selection page's motion: the compass, the parking pointer, the
 * drag-scrolled panel, the bounce animation, GUI texture sizing, language text and reopening the
 * pause page. Most tests enter play through StartLevel. They then move objects, set mouse input or
 * send messages and advance time with Run before asserting on transforms, renderers, text or
 * output.
 */
using UnityEngine;
using Xunit;

public class OtherTests : GameTest
{
    /// <summary>
    /// The level and the pref are set before Load so they are in place when the scene starts, and
    /// the OkButton click is sent only once the scene exists.
    /// </summary>
    static void StartLevel(int level)
    {
        PlayerPrefs.SetInt(GlobalVariables.sShowButtonIns, 1);
        GlobalVariables.iCurrentLevel = level;
        Load("GameScene");
        Send("GamePlayManager", "OnButtonClick", "OkButton");
    }

    [Fact]
    public void TheCompassMarksFollowTheDrivenVehiclesHeading()
    {
        StartLevel(5);
        Find("Tractor").transform.eulerAngles = new Vector3(0, 90, 0);
        Run(0.02f);
        var compass = bl_MMCompass.instance;
        // A mark sits at 0 when it lies straight ahead and at ±180 when it is 90 degrees to a
        // side. Facing 90, North is to the left at -180 and East is centred at 0. Facing 270,
        // North moves to +180 and South to -180.
        Assert.Equal(-180, compass.North.anchoredPosition.x, 3);
        Assert.Equal(0, compass.East.anchoredPosition.x, 3);
        Find("Tractor").transform.eulerAngles = new Vector3(0, 270, 0);
        Run(0.02f);
        Assert.Equal(180, compass.North.anchoredPosition.x, 3);
        Assert.Equal(-180, compass.South.anchoredPosition.x, 3);
    }

    [Fact]
    public void TheDirectionPointerLooksAlongTheWayAndHidesNearTheGoal()
    {
        StartLevel(2);
        Transform pointer = Find("ParkingTrigger").transform;
        Vector3 away = (pointer.position - Find("PlowerPosL1").transform.position).normalized;
        // The pointer must face from PlowerPosL1 toward the trigger, compared as unit vectors
        // within 0.001.
        Assert.True(Vector3.Distance(pointer.rotation * Vector3.forward, away) < 1e-3f);
        Assert.True(pointer.GetComponent<Renderer>().enabled);
        Find("Tractor").transform.position = new Vector3(40, -2, -5);
        Run(0.02f);
        Assert.False(pointer.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void TheScrollPopUpFollowsADragKeepsGoingAndEasesBackInsideItsLimit()
    {
        Load("VehicleSelectionPage");
        Transform panel = Find("dragObj").transform;
        Input.SetMouse(new Vector3(0, 100, 0), true, false);
        Run(0.02f);
        Input.SetMouse(new Vector3(0, 300, 0), false, false);
        Run(0.02f);
        // A 200-pixel upward drag moves the panel to 0.4. After release it keeps moving past 0.8
        // and then settles within 0.05 of 1.
        Assert.Equal(0.4f, panel.position.y, 3);
        Input.SetMouse(new Vector3(0, 300, 0), false, true);
        Run(0.1f);
        Assert.True(panel.position.y > 0.8f);
        Run(3);
        Assert.InRange(panel.position.y, 0.95f, 1.05f);
    }

    [Fact]
    public void TheSpriteBouncesBackToItsSizeAndReportsTheEnd()
    {
        Load("VehicleSelectionPage");
        Run(0.24f);
        Assert.InRange(Find("PlayButton").transform.localScale.x, 1f, 1.2f);
        string said = Output(() => Run(0.5f));
        Assert.Contains("On Aniamtiuon Complete", said);
        Assert.Equal(new Vector3(2, 2, 2), Find("PlayButton").transform.localScale);
        Assert.Null(Find("PlayButton").GetComponent<iTween>());
    }

    [Fact]
    public void GuiTexturesAreSizedForTheScreen()
    {
        Screen.width = 1920;
        StartLevel(5);
        Rect inset = Find("PauseButton").GetComponent<GUITexture>().pixelInset;
        // 384 is a fifth of the 1920 screen width, and the height is a third of that.
        Assert.Equal(384, inset.width, 3);
        Assert.Equal(128, inset.height, 3);
    }

    [Fact]
    public void ALanguageChangeShowsItsText()
    {
        StartLevel(5);
        Send("LanguageText", "OnLanguageChanged", "Hola granjero");
        Assert.Equal("Hola granjero", Text("textHolder"));
    }

    [Fact]
    public void APopUpPageOpensAgainAfterItWasClosed()
    {
        StartLevel(5);
        Transform part = Find("_pausePage/anims1").transform;
        // The second pass proves the parts reach full scale again after a close shrank them to
        // zero.
        for (int opening = 0; opening < 2; opening++)
        {
            Send("GamePlayManager", "OnButtonClick", "Pause");
            Run(1);
            Assert.Equal(Vector3.one, part.localScale);
            Send("GamePlayManager", "OnButtonClick", "Resume");
            Run(1.1f);
            Assert.Equal(Vector3.zero, part.localScale);
        }
    }
}
