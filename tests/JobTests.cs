/*
 * Runs each of the host's jobs on a fresh scene and checks what Host.Run prints or what the
 * managers' fields hold afterwards. Faces print as RRGGBBAA hex and the camera line with two
 * decimals. Tests run one at a time because the engine's scene and input are static and each Host
 * constructor clears them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each on a fresh scene that the example builds, since the engine state is static.
/// </summary>
public class JobTests
{
    private readonly Host host = new Host();

    private string ShowAll()
    {
        // Concatenates the show lines of teeth 1 to 32, so that one comparison covers every tooth.
        return string.Concat(Enumerable.Range(1, 32).Select(nID => host.Run("show " + nID)));
    }

    [Fact]
    public void StartRegistersEveryToothInItsAreaWithDefaultAngles()
    {
        Assert.Equal(16, host.toothMgr.ToothItemTopList.Count);
        Assert.Equal(16, host.toothMgr.ToothItemBottomList.Count);
        for (int nID = 1; nID <= 32; ++nID)
        {
            Assert.Equal(nID > 16 ? -25 : 35, host.toothMgr.GetToothEndAngles(nID, ToothPartType.kTop).y);
        }
        Assert.Contains("ends front=90,0 back=-60,-10 top=0,-25", host.Run("show 30"));
        Assert.Contains("ends front=0,0 back=0,25 top=0,35", host.Run("show 8"));
        // "wait 0" steps Ceiling(0 / deltaTime) = 0 frames, so it only prints the start camera.
        Assert.Equal("camera yaw=0.00 pitch=0.00 distance=4.00 at (0.00, 0.00, -4.00)\n", host.Run("wait 0"));
    }

    [Fact]
    public void ColoursAFaceOfARowOfOneToothAndOfAnArea()
    {
        // Per these checks, row 0 is the upper row (30, not 3), part 2 the top face, and a
        // six-digit colour gets alpha FF.
        host.Run("SetToothColorStrParam 0,2,FF0000");
        Assert.StartsWith("tooth 30 front=FFFFFFFF back=FFFFFFFF top=FF0000FF", host.Run("show 30"));
        Assert.StartsWith("tooth 3 front=FFFFFFFF back=FFFFFFFF top=FFFFFFFF", host.Run("show 3"));

        // Eight digits carry alpha, here 80.
        host.Run("SetToothColorByIDStrParam 3,1,00FF0080");
        Assert.Contains("back=00FF0080", host.Run("show 3"));
        Assert.Contains("back=FFFFFFFF", host.Run("show 4"));

        host.Run("SetToothColorByAreaTypeStrParam 3,0,0000FF");
        Assert.Contains("front=0000FFFF", host.Run("show 6"));
        Assert.Contains("front=0000FFFF", host.Run("show 11"));
        Assert.Contains("front=FFFFFFFF", host.Run("show 12"));

        // A four-digit colour is expected to leave the back white again, not keep 00FF0080.
        host.Run("SetToothColorByIDStrParam 3,1,FF00");
        Assert.Contains("back=FFFFFFFF", host.Run("show 3"));
    }

    [Fact]
    public void ColoursAGradientStepOfARowOfOneToothAndOfAnArea()
    {
        host.Run("SetToothChangeColorByIDStrParam 8,0,000000,FFFFFF,10,5");
        // Step 5 of 10 from black to white is expected to land half way: 7F.
        Assert.Contains("front=7F7F7FFF", host.Run("show 8"));

        host.Run("SetToothChangeColorStrParam 1,2,000000,FF0000,4,1");
        // Step 1 of 4 towards FF0000 gives 3F in red; row 1 here is the lower row, so tooth 17
        // stays white.
        Assert.Contains("top=3F0000FF", host.Run("show 1"));
        Assert.Contains("top=FFFFFFFF", host.Run("show 17"));

        host.Run("SetToothChangeColorByAreaTypeStrParam 4,1,FF0000,00FF00,10,12");
        // Step 12 of 10 is expected to give the end colour.
        Assert.Contains("back=00FF00FF", host.Run("show 17"));
        Assert.Contains("back=FFFFFFFF", host.Run("show 22"));
    }

    [Fact]
    public void SetsRotationSpeedsLimitsMaximumFirstAndDistance()
    {
        host.Run("SetRotationSpeedStrParam 100,50");
        Assert.Equal(100, host.cameraMgr.xSpeed);
        Assert.Equal(50, host.cameraMgr.ySpeed);

        host.Run("SetRotationAnglesStrParam 80,-70,30,-20");
        // The four fields map in order to xMax, xMin, yMax, yMin.
        Assert.Equal(new[] { 80f, -70f, 30f, -20f },
            new[] { host.cameraMgr.xMaxLimit, host.cameraMgr.xMinLimit, host.cameraMgr.yMaxLimit, host.cameraMgr.yMinLimit });

        Assert.EndsWith("distance=6.00 at (0.00, 0.00, -6.00)\n", host.Run("SetDistanceStrParam 6"));
    }

    [Fact]
    public void SetsEndAnglesByToothAndByAreaAndIgnoresAnUnknownTooth()
    {
        host.Run("SetToothEndAnglesByIDStrParam 24,0,30,10");
        // Only the front of tooth 24 changes; its back and tooth 25 keep their start angles.
        Assert.Contains("ends front=30,10 back=0,-25", host.Run("show 24"));
        Assert.Contains("ends front=0,0", host.Run("show 25"));

        host.Run("SetToothEndAnglesByTypeStrParam 5,2,15,40");
        Assert.Contains("top=15,40", host.Run("show 12"));
        Assert.Contains("top=15,40", host.Run("show 16"));
        Assert.Contains("top=0,35", host.Run("show 11"));

        string strBefore = ShowAll();
        // An unknown ID must change no tooth's colours or angles.
        host.Run("SetToothEndAnglesByIDStrParam 99,0,30,10");
        Assert.Equal(strBefore, ShowAll());
    }

    [Fact]
    public void SetsCameraAnglesByJumpOrTweenOnlyWithThreeFields()
    {
        // With two fields nothing moves.
        Assert.Contains("yaw=0.00 pitch=0.00", host.Run("SetAnglesStrParam 30,20"));

        host.Run("SetAnglesStrParam 30,20,1");
        Assert.InRange(host.cameraMgr.x, 0.1f, 29.9f);
        Assert.InRange(host.cameraMgr.y, 0.1f, 19.9f);
        // The third field makes a tween; the assertions above expect it part way after the
        // command's own frame and finished after the wait.
        host.Run("wait 0.5");
        Assert.Equal(30, host.cameraMgr.x);
        Assert.Equal(20, host.cameraMgr.y);

        Assert.Contains("yaw=-10.00 pitch=5.00", host.Run("SetAnglesStrParam -10,5,0"));
    }

    [Fact]
    public void TouchMoveSwitchIsOnOnlyForOne()
    {
        host.Run("SetTouchMoveSwitchStrParam 1");
        Assert.True(host.cameraMgr.bTouchMove);
        host.Run("SetTouchMoveSwitchStrParam 0");
        Assert.False(host.cameraMgr.bTouchMove);
        host.Run("SetTouchMoveSwitchStrParam 1");
        // Only a lone "1" turns the switch on.
        host.Run("SetTouchMoveSwitchStrParam 1,0");
        Assert.False(host.cameraMgr.bTouchMove);
    }

    [Fact]
    public void ClickOrTouchOnAFaceGlidesToThatFacesEndAngles()
    {
        // From (0, 0, -4) this ray meets tooth 30's front face near x = -1.93, y = 0.30, so the
        // camera glides to front=90,0.
        host.Run("click 140 340");
        Assert.Contains("yaw=90.00 pitch=0.00", host.Run("wait 0.5"));

        host.Run("SetAnglesStrParam 0,0,0");
        // At y 320 the ray passes just below that front face and enters tooth 30's top box, giving
        // 0,-25.
        host.Run("touch 140 320");
        Assert.Contains("yaw=0.00 pitch=-25.00", host.Run("wait 0.5"));

        host.Run("SetAnglesStrParam 180,0,0");
        host.Run("click 140 340");
        Assert.Contains("yaw=60.00 pitch=-10.00", host.Run("wait 0.5"));

        host.Run("SetAnglesStrParam 20,5,0");
        // This corner ray misses every box, so the camera keeps its angles.
        host.Run("click 5 595");
        Assert.Contains("yaw=20.00 pitch=5.00", host.Run("wait 0.5"));
    }

    [Fact]
    public void DragOrbitsOnlyWhileTheSwitchIsOnScaledAndClamped()
    {
        Assert.Contains("yaw=0.00 pitch=0.00", host.Run("drag 2 1"));
        host.Run("SetTouchMoveSwitchStrParam 1");
        // Each drag unit adds 5 to yaw and -2.4 to pitch, per these numbers.
        Assert.Contains("yaw=10.00 pitch=-2.40", host.Run("drag 2 1"));
        Assert.Contains("yaw=20.00 pitch=-4.80", host.Run("swipe 2 1"));
        // Yaw clamps at 90 and -90, pitch at 35 and -25.
        Assert.Contains("yaw=90.00 pitch=35.00", host.Run("drag 100 -100"));
        Assert.Contains("yaw=-90.00 pitch=-25.00", host.Run("swipe -50 50"));
    }

    [Fact]
    public void DebugButtonGlidesTheCameraToTenTen()
    {
        // GUI.Button measures y from the top, so 450 becomes 600 - 450 = 150.
        host.Run("click 150 450");
        Assert.Contains("yaw=10.00 pitch=10.00", host.Run("wait 0.5"));
    }
}
