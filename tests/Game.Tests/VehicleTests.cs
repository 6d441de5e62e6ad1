using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The helicopter mission (k_Peochar_M1, PeocharScene) and the tank mission (k_Sherdil_M2, SherdilScene2),
/// started and played the way the player does it.
/// </summary>
public class VehicleTests : GameTest
{
    // ---- helicopter ----

    /// <summary>Loads the helicopter mission, picks the joystick and takes off (after the intro's pause, as the player does).</summary>
    internal static HelicopterController FlyCobra()
    {
        GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;
        Load("PeocharScene", 100);
        Commands.Call("GUIManagerInGame.JoyStickSelected", null);
        Commands.Call("GUIManagerInGame.LetsFly", null);
        Host.RunFrames(60);
        return GameObject.FindWithTag("Target2").GetComponent<HelicopterController>();
    }

    [Fact]
    public void StickFliesTheCobraForwardAndTurnsIt()
    {
        HelicopterController heli = FlyCobra();
        Vector3 start = heli.transform.position;
        Quaternion rotor = heli.MainRotorController.transform.localRotation;

        Input.SetAxis("Vertical", 1f);
        Host.RunSeconds(3f);
        Input.SetAxis("Vertical", 0f);
        Input.SetAxis("Horizontal", 1f);
        Host.RunSeconds(1f);

        Assert.True(heli.transform.position.z - start.z > 1f, "moved " + (heli.transform.position - start));
        Assert.InRange(heli.transform.position.y, 10f, 30f);
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(0f, heli.transform.eulerAngles.y)) > 5f, "heading " + heli.transform.eulerAngles.y);
        Assert.NotEqual(rotor, heli.MainRotorController.transform.localRotation);
    }

    /// <summary>
    /// The HUD's settings panel (hidden at the start, then opened and closed) keeps the saved sensitivities within its
    /// sliders' ranges, the menu's: the Cobra flies with the first engine power (12) and gyro sensitivity (50).
    /// </summary>
    [Fact]
    public void TheSettingsPanelKeepsTheCobrasEnginePowerAndGyroSensitivity()
    {
        HelicopterController heli = FlyCobra();
        Commands.Call("GUIManagerInGame.SettingsButton", null);
        Commands.Call("GUIManagerInGame.SettingDone", null);
        Host.RunFrames(1);

        Assert.Equal(12f, heli.ForwardForce);
        Assert.Equal(50f, heli.HellicopterSpeedMultiplyerForJoyStick);
        Assert.Equal(12f, PlayerPrefs.GetFloat("enginePowerSensitivity"));
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("Sensitivity"));
    }

    /// <summary>The stick's last push keeps the Cobra going; a held control key eases it back to a hover.</summary>
    [Theory]
    [InlineData(false, 0.9f, 10f)]
    [InlineData(true, -0.1f, 0.1f)]
    public void ControlPanelKeysEaseTheCobraBackToAHover(bool holdKey, float minSpeed, float maxSpeed)
    {
        HelicopterController heli = FlyCobra();
        Input.SetAxis("Vertical", 1f);
        Host.RunSeconds(1f);
        Input.SetAxis("Vertical", 0f);
        float released = heli.HelicopterModel.velocity.z;

        Input.SetKey(KeyCode.W, holdKey);
        Host.RunSeconds(6f);

        Assert.InRange(heli.HelicopterModel.velocity.z / released, minSpeed, maxSpeed);
    }

    /// <summary>
    /// Pitched down by the angle slider and aiming from the cockpit, the Cobra's crosshair finds the first wave's middle
    /// gunner (root tagged Flesh): its guns or a rocket kill him. A rocket on the village house further ahead (tagged
    /// Dirt) counts collateral damage with a warning.
    /// </summary>
    [Theory]
    [InlineData("ShootPressed", 32.6f, 3, "")]
    [InlineData("ShootMissilePressed", 32.6f, 3, "")]
    [InlineData("ShootMissilePressed", 8.5f, 2, "Avoid Collateral Damage")]
    public void AimedDownTheGunsAndRocketsHitTheGunnerOrAHouse(string fire, float pitch, int collateralLeft, string notice)
    {
        HelicopterController heli = FlyCobra();
        Commands.Call("HelicopterController.SwitchCameras", null);
        Commands.Call("HeliHUD/Angle:Slider.set_value", pitch.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Commands.Call("HelicopterController.OnAngleontrollerValueChanged", "@HeliHUD/Angle");
        Host.RunFrames(30);

        Commands.Call("HelicopterController." + fire, null);
        Host.RunSeconds(0.5f);
        Commands.Call("HelicopterController.ShootPointerUp", null);
        Commands.Call("HelicopterController.ShootMissilePointerUp", null);
        Host.RunSeconds(3f);

        Assert.Equal(((int)pitch).ToString(), Mission.Text("HeliHUD/Angle/Value"));
        Assert.Equal(collateralLeft, GameController.Instance.CollateralDamageCount);
        if (notice == "")
            Assert.DoesNotContain(Object.FindObjectsOfType<EnemyGunnerAI>(), g => g.transform.position == new Vector3(0f, 0f, 30f));
        // The warning follows the notices already queued in the banner.
        for (int frame = 0; frame < 600 && !Mission.Text("HUD/Notification/Text").StartsWith(notice); frame++) Host.RunFrames(1);
        Assert.StartsWith(notice, Mission.Text("HUD/Notification/Text"));
    }

    /// <summary>
    /// From the cockpit the crosshair on a village house shows the don't-shoot panel; on the stronghold, guided rockets
    /// on, the locked sprite and the lock indicator. Pitched further down at the open ground, none of them stays up.
    /// </summary>
    [Theory]
    [InlineData(8.5f, true, false)]
    [InlineData(0f, false, true)]
    public void TheCrosshairDropsWhatItShowedOnceItLooksAtNothing(float pitch, bool dontShoot, bool locked)
    {
        FlyCobra();
        Commands.Call("HelicopterController.SwitchCameras", null);
        foreach (float angle in new[] { pitch, 20f })
        {
            Commands.Call("HeliHUD/Angle:Slider.set_value", angle.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Commands.Call("HelicopterController.OnAngleontrollerValueChanged", "@HeliHUD/Angle");
            Host.RunFrames(30);
            Assert.Equal(dontShoot && angle == pitch, Mission.Shows("HeliHUD/DontShoot"));
            Assert.Equal(locked && angle == pitch, Mission.At("HeliHUD/Locked").GetComponent<Image>().enabled);
        }
        Assert.False(Mission.Shows("HeliHUD/CrossHair/Lock"));
    }

    /// <summary>Once the last wave is cleared the Mi-17 flies to its drop point and sets down its commandos one after another, who walk to their posts; then the mission is won.</summary>
    [Fact]
    public void TheMi17DropsItsCommandosOnceTheLastWaveIsClearedAndTheMissionIsWon()
    {
        FlyCobra();
        Assert.False(Mission.Shows("SSG/Commando0"));
        for (int wave = 0; wave < 4; wave++) Mission.KillWave();
        Host.RunSeconds(8f);

        Vector3 dropZone = Mission.At("DropZone").transform.position;
        Assert.All(new[] { 0, 1, 2 }, k => Assert.True(Mission.Shows("SSG/Commando" + k) && Vector3.Distance(Mission.At("SSG/Commando" + k).transform.position, dropZone) > 5f));
        Assert.Equal(GUIManagerInGame.GamePlayState.SUCCESS, GUIManagerInGame.Instance.stateGame);
    }

    [Theory]
    [InlineData("HelicopterController.ShootPressed", 8)]
    [InlineData("HelicopterController.ShootMissilePressed", 7)]
    public void GunsAndRocketsDestroyTheStronghold(string fire, int rocketsLeft)
    {
        HelicopterController heli = FlyCobra();
        DestroyableHouse stronghold = GameObject.Find("Stronghold").GetComponent<DestroyableHouse>();

        Commands.Call(fire, null);
        Host.RunSeconds(0.25f);
        Commands.Call("HelicopterController.ShootPointerUp", null);
        Commands.Call("HelicopterController.ShootMissilePointerUp", null);
        Host.RunSeconds(3f);

        Assert.Equal(-999f, stronghold.health);
        Assert.True(ObjectivesManager.Instance.missionObjectives[1].completed);
        Assert.Equal(rocketsLeft, heli.NoOfRocketsLeft);
        Assert.Equal(rocketsLeft.ToString(), heli.ThirdPersonRocketText.text);
    }

    /// <summary>The first wave's gunners and cover soldier fire at the Cobra (their target, on the hit layer): it wears down and falls.</summary>
    [Fact]
    public void ShotDownCobraFallsWatchedByItsCameraAndFailsTheMission()
    {
        HelicopterController heli = FlyCobra();
        Transform rig = heli.ThirdPersonCamera.transform.parent;
        float height = heli.transform.position.y;
        HeliDamage damage = heli.GetComponent<HeliDamage>();

        Host.RunSeconds(5f);
        Assert.InRange(damage.health, 1f, 990f);
        Assert.Equal(damage.health, Mission.At("HeliHUD/Health").GetComponent<Slider>().value);
        Assert.False(heli.IsDeaad);
        for (int frame = 0; frame < 120 * 60 && !heli.IsDeaad; frame++) Host.RunFrames(1);
        Vector3 rigAt = rig.position;
        Host.RunSeconds(3.5f);

        Assert.True(heli.IsDeaad);
        Assert.True(heli.transform.position.y < height - 5f);
        Assert.Equal(rigAt, rig.position);
        Assert.True(Vector3.Angle(rig.forward, heli.transform.position - rig.position) < 1f);
        Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, GUIManagerInGame.Instance.stateGame);
    }

    /// <summary>
    /// The Mi-17 the Cobra escorts (tag Target3) falls under physics when shot down, and the mission fails.
    /// </summary>
    [Fact]
    public void AShotDownMi17FallsAndFailsTheMission()
    {
        FlyCobra();
        GameObject mi17 = GameObject.FindWithTag("Target3");

        float height = mi17.transform.position.y;

        for (int i = 0; i < 99; i++) mi17.GetComponent<HeliDamage>().ApplyDamage();
        Assert.True(mi17.GetComponent<Rigidbody>().isKinematic);
        mi17.GetComponent<HeliDamage>().ApplyDamage();
        Assert.False(mi17.GetComponent<Rigidbody>().isKinematic);
        Host.RunSeconds(3.5f);

        Assert.True(mi17.transform.position.y < height - 5f);
        Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, GUIManagerInGame.Instance.stateGame);
    }

    /// <summary>With GUIManagerInGame.ShowHeliDebugPanel set (off, as in a release), the tuning panel under the Cobra's HUD shows and its sliders set the Cobra's values.</summary>
    [Fact]
    public void TheHeliDebugPanelsSlidersTuneTheCobra()
    {
        GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;
        SceneManager.LoadScene("PeocharScene");
        Assert.False(GUIManagerInGame.Instance.ShowHeliDebugPanel);
        GUIManagerInGame.Instance.ShowHeliDebugPanel = true;
        Host.RunFrames(100);
        HelicopterController heli = GameObject.FindWithTag("Target2").GetComponent<HelicopterController>();

        foreach (var (slider, value) in new[] { ("TurnForce", "6"), ("StickSpeed", "70"), ("ForwardSpeed", "20"), ("MaxTilt", "45") })
            Commands.Call("HeliHUD/DebugPanel/" + slider + ":Slider.set_value", value);
        Commands.Call("DebudPanelController.OnYaxixRotationChanged", "@HeliHUD/DebugPanel/TurnForce");
        Commands.Call("DebudPanelController.OnXaxixRotationChanged", "@HeliHUD/DebugPanel/StickSpeed");
        Commands.Call("DebudPanelController.OnForwardSpeedChanged", "@HeliHUD/DebugPanel/ForwardSpeed");
        Commands.Call("DebudPanelController.OnMaxMinClampAngleValueChanged", "@HeliHUD/DebugPanel/MaxTilt");

        Assert.Equal(new[] { 6f, 70f, 20f, 45f }, new[] { heli.TurnForce, heli.HellicopterSpeedMultiplyerForJoyStick, heli.ForwardForce, heli.maxZTiltAngle });
        Assert.Equal("20", Mission.Text("HeliHUD/DebugPanel/ForwardSpeed/Value"));
    }

    // ---- tank ----

    /// <summary>Loads the tank mission and closes its help screen, as the player does.</summary>
    internal static TankManager EnterTank()
    {
        GameState.GetInstance.currentMission = GameState.AllMissions.k_Sherdil_M2;
        Load("SherdilScene2", 10);
        Commands.Call("GUIManagerInGame.SwitchOffHelpScreen", null);
        Host.RunFrames(10);
        return TankManager.tankManagerInstance;
    }

    /// <summary>A finger dragged across the right half of the screen, the aiming area, by dx pixels.</summary>
    static void Drag(float dx)
    {
        Vector2 at = new Vector2(900f, 300f);
        foreach (var (phase, x) in new[] { (TouchPhase.Began, 0f), (TouchPhase.Moved, 10f), (TouchPhase.Moved, 10f + dx), (TouchPhase.Ended, 10f + dx) })
        {
            Input.SetTouches(new[] { new Touch { fingerId = 1, phase = phase, position = at + new Vector2(x, 0f) } });
            Host.RunFrames(1);
        }
        Input.SetTouches(null);
    }

    /// <summary>
    /// The waves aim at the player's body inside the tank: the tank (on the hit layer) takes the fire, wears down on its
    /// health bar and fails the mission. The HUD's kill counter stands among the tank's controls. The allies stand aside,
    /// so they do not clear the wave before its fire ends the tank.
    /// </summary>
    [Fact]
    public void TheWavesFireWearsDownTheTankUntilTheMissionFails()
    {
        EnterTank();
        foreach (CoopAI ally in Object.FindObjectsOfType<CoopAI>()) ally.gameObject.SetActive(false);
        TankDamage tank = Object.FindObjectOfType<TankDamage>();
        Host.RunSeconds(2f);
        Mission.KillWave();
        Assert.True(Mission.Shows("HUD/TankControllerUI/KillCounter"));
        Assert.Equal("3 / 9", Mission.Text("HUD/TankControllerUI/KillCounter"));

        for (int frame = 0; frame < 90 * 60 && tank.health == tank.maxHealth; frame++) Host.RunFrames(1);
        Assert.Equal(tank.health, Mission.At("TankUI/Health").GetComponent<Slider>().value);
        for (int frame = 0; frame < 90 * 60 && tank.health > 0f; frame++) Host.RunFrames(1);
        Host.RunSeconds(2.5f);

        Assert.Equal(-9999f, tank.health);
        Assert.Equal(Mission.Player.maximumHitPoints, Mission.Player.hitPoints);
        Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, GUIManagerInGame.Instance.stateGame);
    }

    [Theory]
    [InlineData("CoaxialCamera", false)]
    [InlineData("AntiAirCraftCamera", true)]
    public void DragTurnsTheTurretOfTheGunInUse(string mode, bool antiAir)
    {
        TankManager tank = EnterTank();
        Commands.Call("TankManager." + mode, null);
        Host.RunFrames(1);
        RTCTankGunController inUse = antiAir ? tank.TankAtniAirControl : tank.TankMissileControl;
        RTCTankGunController idle = antiAir ? tank.TankMissileControl : tank.TankAtniAirControl;

        Drag(300f);
        Host.RunSeconds(2f);

        Assert.True(inUse.enabled);
        Assert.False(idle.enabled);
        Assert.Equal(30f, inUse.turret.localEulerAngles.y, 0);
        Assert.Equal(0f, idle.turret.localEulerAngles.y, 0);
    }

    /// <summary>
    /// The anti-aircraft camera looks 15 degrees up (euler pitch 345). Turned on before the first drag, the drag turns it
    /// from there; turned on after it (the drag has set the cameras orbiting), it starts where it looks.
    /// </summary>
    [Theory]
    [InlineData(false, 30f)]
    [InlineData(true, 0f)]
    public void TheAntiAirCameraTurnsFromItsUpwardTilt(bool dragFirst, float heading)
    {
        TankManager tank = EnterTank();
        if (dragFirst)
            Drag(300f);
        Commands.Call("TankManager.AntiAirCraftCamera", null);
        Host.RunFrames(2);
        if (!dragFirst)
            Drag(300f);
        Host.RunFrames(2);

        Vector3 angles = tank.TankAtniAirCamera.transform.eulerAngles;
        Assert.Equal(345f, angles.x, 1);
        Assert.Equal(heading, angles.y, 1);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void GunFireHitsTheStronghold(bool antiAir, bool destroyed)
    {
        TankManager tank = EnterTank();
        RTCTankGunController gun = antiAir ? tank.TankAtniAirControl : tank.TankMissileControl;
        if (antiAir)
            Commands.Call("TankManager.AntiAirCraftCamera", null);
        Host.RunFrames(1);
        DestroyableHouse stronghold = GameObject.Find("Stronghold").GetComponent<DestroyableHouse>();

        gun.Fire();
        gun.Fire();
        Host.RunFrames(1);
        Assert.Single(Object.FindObjectsOfType<RTCTankBullet>());
        Host.RunSeconds(1f);

        Assert.Equal(destroyed, stronghold.health < 0f);
        Assert.Equal(destroyed ? 1 : 0, TankTargetManager.Instance.destroyedargets);
        Assert.Equal(destroyed, GameState.GetInstance.shouldFinishLevel);
    }
}
