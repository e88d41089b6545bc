/*
 * Plays scenarios on the race track: checkpoint order, the guiding arrow, which levels have a
 * race, AI robot spawning, the robot's change into a vehicle and back, grabbing and throwing
 * traffic, fly car deaths, the explosion's push and the flying bike. Track reaches the scene
 * through the menu, and the city tests reuse it. Trigger contacts are sent as OnTriggerEnter
 * messages, and time moves only through Engine.Frame and Host.RunSecond.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
    /// <summary>Chooses level, car and mode in the menu, then goes to the track.</summary>
    internal static Transformation Track(int level, int car, int mode = 0)
    {
        MenuTests.OpenMenu(("SelectedPlayerCarIndex", car));
        Host.Press("SelectLevel:" + level);
        Host.Press("SelectMode:" + mode);
        Host.Press("SelectCarAndGo");
        return Object.FindObjectOfType<Transformation>();
    }

    internal static void AssertFacing(Transform from, Vector3 target)
    {
        // Dividing by the length gives a unit direction, so target (0, 0, 5) seen from the origin
        // gives (0, 0, 1), which must lie within 0.001 of forward; a target at the transform's own
        // position gives NaN and fails.
        var direction = target - from.position;
        Assert.True(Vector3.Distance(direction / direction.magnitude, from.forward) < 0.001f, from.forward + " toward " + target);
    }

    /// <summary>
    /// Stands in for a physics contact by calling OnTriggerEnter on the vehicle with the marker's
    /// collider.
    /// </summary>
    static void Enter(GameObject vehicle, GameObject marker) => vehicle.SendMessage("OnTriggerEnter", marker.GetComponent<Collider>());

    [Fact]
    public void CheckpointRaceShowsEachNextMarkerUntilTheSuccessDialog()
    {
        var rig = Track(level: 2, car: 0).Player_Selection[0];
        var manage = CheckPointsManage.checkpoint_ins;
        var markers = manage.checkpointPreb;
        // Each spawned marker stands at its CheckPointPosition entry, and only the first is shown.
        Assert.Equal(manage.CheckPointPosition.Select(p => p.transform.position), markers.Select(m => m.transform.position));
        Assert.Equal(new[] { true, false, false, false, false }, markers.Select(m => m.activeSelf));

        var dialog = GameDialogs_robot325.instance.SuccessDialog;
        // Entering marker i hides it and shows i + 1; the success dialog stays hidden until the
        // fourth entry has shown the last marker, index 4.
        for (int i = 0; i < 4; i++)
        {
            Assert.False(dialog.activeSelf);
            Enter(rig, markers[i]);
            Assert.False(markers[i].activeSelf);
            Assert.True(markers[i + 1].activeSelf);
        }
        Assert.True(dialog.activeSelf);
        Enter(rig, markers[4]);
        Assert.Equal(4, CheckPoints.checkpoint_ins.m_currentPoint);
    }

    [Fact]
    public void ArrowTurnsTowardTheCheckpointToReachNext()
    {
        var rig = Track(level: 2, car: 1).Player_Selection[1];
        var arrows = ArrowDirection.arrow_ins.Arrow;
        var markers = CheckPointsManage.checkpoint_ins.checkpointPreb;
        // Of the three arrows only index 1 is shown, and it points at the first marker.
        Assert.Equal(new[] { false, true, false }, arrows.Select(a => a.activeSelf));
        AssertFacing(arrows[1].transform, markers[0].transform.position);

        Enter(rig, markers[0]);
        // A frame must pass before the arrow turns to the next marker.
        Engine.Frame();
        AssertFacing(arrows[1].transform, markers[1].transform.position);
    }

    [Fact]
    public void LevelsFiveSevenAndNineUseTheirOwnPositionsAndOtherLevelsHaveNoRace()
    {
        foreach (var (level, positions) in new[] { (5, "Level2"), (7, "Level6"), (9, "Level8") })
        {
            Track(level, car: 0);
            var manage = CheckPointsManage.checkpoint_ins;
            // The expected positions are read from public fields by name through reflection, so
            // renaming those fields breaks this test.
            var expected = (GameObject[])typeof(CheckPointsManage).GetField(positions).GetValue(manage);
            Assert.Equal(expected.Select(p => p.transform.position), manage.checkpointPreb.Select(m => m.transform.position));
        }

        Track(level: 3, car: 0);
        // Level 3 has no race: every marker slot is null and no arrow is shown.
        Assert.All(CheckPointsManage.checkpoint_ins.checkpointPreb, Assert.Null);
        Assert.All(ArrowDirection.arrow_ins.Arrow, a => Assert.False(a.activeSelf));
    }

    [Fact]
    public void AiRobotsAreSpawnedWiredAndCutToTheLevelsCountInFreeMode()
    {
        Track(level: 1, car: 0, mode: 1);
        var ai = AIRobotManag.AiRoboIns;
        // Uses Unity-style ==, which holds for a destroyed object as well as a missing one.
        Assert.True(ai.EnemyAi == null);
        for (int i = 0; i < 11; i++)
        {
            var robot = ai.AiRobot[i];
            Assert.Equal("AI Robot " + i + "(Clone)", robot.name);
            Assert.Equal(ai.Spwanpoint[i].transform.position, robot.transform.position);
            Assert.Equal("Path " + i, robot.GetComponent<hoMove>().pathContainer.name);
            Assert.Equal("Health Bar " + i, robot.GetComponent<DamageManager>().HealthBar.name);
            // In mode 1 only the first totalenemy robots stay active; with 4, robots 0-3 are shown
            // and 4-10 hidden. Each robot's spawn point, path and health bar share its index.
            Assert.Equal(i < GlobalScripts.totalenemy, robot.activeSelf);
        }

        Track(level: 1, car: 0, mode: 0);
        Assert.All(AIRobotManag.AiRoboIns.AiRobot, r => Assert.True(r.activeSelf));
    }

    [Fact]
    public void RobotTurnsIntoTheSelectedVehicleAndBackCarryingHealth()
    {
        var t = Track(level: 1, car: 2);
        var form = t.TransformedList[2];
        // With car 2 chosen, only rig 2 is shown and the mini-map follows it.
        Assert.Equal(new[] { false, false, true }, t.Player_Selection.Select(p => p.activeSelf));
        Assert.Same(t.Player_Selection[2], bl_MiniMap.bl_miniInstance.m_Target);
        Assert.Same(form.TransformedObj.transform, form.Cam.GetComponent<VehicleCamera>().target);

        t.Robot.transform.position = new Vector3(3, 0, 4);
        t.Robot.GetComponent<DamageManager>().hp = 60;
        Host.Press("TransformRobot:0");
        Assert.False(t.Robot.activeSelf);
        Assert.False(t.GenericObj.activeSelf);
        Assert.True(form.TransformedObj.activeSelf && form.Controls.activeSelf && form.Cam.GetComponent<Camera>().enabled);
        // The vehicle appears one unit above the robot's (3, 0, 4), takes over its 60 hp, and both
        // spawners now target it.
        Assert.Equal(new Vector3(3, 1, 4), form.TransformedObj.transform.position);
        Assert.True(t.BikeCam.activeSelf);
        Assert.False(t.RobotCam.activeSelf);
        Assert.Same(form.TransformedObj, t.AISpawner.Target);
        Assert.Same(form.TransformedObj, t.AiSpawner.Target);
        Assert.Equal(60, form.TransformedObj.GetComponent<DamageManager>().hp);

        form.TransformedObj.GetComponent<DamageManager>().hp = 40;
        Host.Press("TransFormBack");
        Assert.False(form.TransformedObj.activeSelf);
        Assert.True(t.Robot.activeSelf && t.RobotCam.activeSelf && t.Controls.activeSelf);
        Assert.False(t.BikeCam.activeSelf);
        // Going back puts the robot at the vehicle's (3, 1, 4), hands it the vehicle's 40 hp, and
        // points the cameras, spawners and mini-map at the robot again.
        Assert.Equal(new Vector3(3, 1, 4), t.Robot.transform.position);
        Assert.Same(t.RobotHead, t.RoboCam.target);
        Assert.Same(t.Robot, t.AISpawner.Target);
        Assert.Same(t.Robot, t.AiSpawner.Target);
        Assert.Same(t.Robot, bl_MiniMap.bl_miniInstance.m_Target);
        Assert.Equal(40, t.Robot.GetComponent<DamageManager>().hp);

        Host.Press("TransformRobot:0");
        Host.RunSecond();
        Assert.True(form.TransformedObj.activeSelf && form.Cam.GetComponent<VehicleCamera>().enabled);
    }

    [Fact]
    public void AnArmedRobotWaitsHalfASecondBeforeTransforming()
    {
        var t = Track(level: 1, car: 0);
        // An armed robot delays the change: it is still a robot after 20 frames and has become the
        // generic object after 30, a wait the test name puts at half a second.
        t.Robot.GetComponent<MyThirdPersonUserControl>().armed = 1;
        t.TransformRobot(0);
        for (int i = 0; i < 20; i++)
            Engine.Frame();
        Assert.True(t.Robot.activeSelf);
        for (int i = 0; i < 10; i++)
            Engine.Frame();
        Assert.False(t.Robot.activeSelf);
        Assert.True(t.GenericObj.activeSelf);
    }

    [Fact]
    public void HandGrabsATrafficCarAndThrowsItOnceAlongTheRobotsFacing()
    {
        var t = Track(level: 1, car: 0);
        // A yaw of 90 turns the robot's forward from (0, 0, 1) to (1, 0, 0), the direction the
        // throw is checked along.
        t.Robot.transform.rotation = Quaternion.Euler(0, 90, 0);
        var hand = t.Robot.GetComponentInChildren<HandPickUp>();
        var traffic = GameObject.FindWithTag("TrafficCar");
        hand.gameObject.SendMessage("OnTriggerEnter", traffic.GetComponent<Collider>());

        // The hand's trigger takes the car: the original is hidden, the hand's collider disabled,
        // and a clone held at Ref's local position without gravity.
        Assert.False(traffic.activeSelf);
        Assert.False(hand.GetComponent<BoxCollider>().enabled);
        var car = hand.gameObject.GetComponentInChildren<Rigidbody>();
        Assert.Equal("TrafficCar(Clone)", car.gameObject.name);
        Assert.Same(hand.transform, car.transform.parent);
        Assert.Equal(hand.Ref.localPosition, car.transform.localPosition);
        Assert.False(car.useGravity);

        var before = car.velocity;
        hand.ParentAnim.Play("car throw", 2);
        // Ten frames into the throw animation the car is still held; a second later it is loose
        // and heavy, and its velocity has gained (64, 0, 0), along the robot's facing.
        for (int i = 0; i < 10; i++)
            Engine.Frame();
        Assert.Same(hand.transform, car.transform.parent);
        Host.RunSecond();
        Assert.Null(car.transform.parent);
        Assert.True(car.useGravity && !car.isKinematic && car.mass == 2500);
        Assert.True(Vector3.Distance(before + new Vector3(64, 0, 0), car.velocity) < 0.01f);
    }

    [Fact]
    public void FlyCarDiesIntoAWreckPushedAlongThePlayersFacing()
    {
        var t = Track(level: 1, car: 0);
        t.Robot.transform.rotation = Quaternion.Euler(0, 90, 0);
        var flyCar = Object.FindObjectOfType<FlyCarDestroy>();
        Host.Press("onHit");
        Assert.True(flyCar.anim.GetBool("Hit"));

        flyCar.Die();
        Engine.Frame();
        Assert.False(flyCar.gameObject.activeSelf);
        Assert.True(flyCar.dead);
        // Both shoot references compare equal to null, which with Unity-style == also holds once
        // they are destroyed.
        Assert.True(flyCar.shoot1 == null && flyCar.shoot2 == null);
        var wreck = Object.FindObjectsOfType<Transform>().Single(w => w.gameObject.name == "FlyCar Wreck(Clone)").gameObject;
        Assert.Equal(flyCar.transform.position, wreck.transform.position);
        // The wreck appears where the fly car was, and each of its bodies moves at (20, 0, 0),
        // along the robot's +x facing.
        Assert.All(wreck.GetComponentsInChildren<Rigidbody>(), rb => Assert.True(Vector3.Distance(new Vector3(20, 0, 0), rb.velocity) < 0.01f));
        Host.RunSecond();
        // The wreck outlives one second but is gone after three.
        Assert.True(wreck);
        Host.RunSecond();
        Host.RunSecond();
        Assert.False(wreck);
    }

    [Fact]
    public void ExplosionPushesBodiesOutwardWithFalloffThenRemovesItself()
    {
        Track(level: 1, car: 0);
        // By the time the track has loaded, the explosion has already pushed and removed itself,
        // so only its effect on the traffic car is checked.
        Assert.Null(Object.FindObjectOfType<MyExplosion>());
        // The traffic car stands 4 units east of the explosion, whose radius is 10 and push 50000.
        var pushed = GameObject.FindWithTag("TrafficCar").GetComponent<Rigidbody>();
        Assert.True(Vector3.Distance(new Vector3(600, 300, 0), pushed.velocity) < 0.01f, pushed.velocity.ToString());
    }

    [Fact]
    public void FlyingBikeMovesForwardAndFollowsItsCamerasHeading()
    {
        var t = Track(level: 1, car: 1);
        Host.Press("TransformRobot:0");
        var bike = t.TransformedList[1].TransformedObj.transform;
        t.TransformedList[1].Cam.transform.eulerAngles = new Vector3(20, 90, 0);
        var start = bike.position;
        Host.RunSecond();
        // After a second the bike has moved 11 units along z and taken on the camera's angles to
        // within 0.1 degrees.
        Assert.True(Vector3.Distance(start + new Vector3(0, 0, 11), bike.position) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(20, 90, 0), bike.eulerAngles) < 0.1f, bike.eulerAngles.ToString());
    }
}
