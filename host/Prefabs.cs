// The prefabs the game loads from Resources: levels with their props, bonus levels, backgrounds,
// vehicles and the customisation previews. Art is blank placeholder sprites. The ground is on
// layer 8, the vehicles on layer 9; one unit is one metre.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameHost
{
    /// <summary>
    /// Vehicle's whatIsGround mask is 1 &lt;&lt; GroundLayer, which is 256.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// Each loader is registered under the path the game loads it from. The loop variable is copied
    /// into a local declared in the loop body, because a C# for-loop variable is shared by every
    /// lambda that captures it and would read 121 once the loop ends.
    /// </summary>
    static void RegisterPrefabs()
    {
        for (int n = 1; n <= 120; n++)
        {
            int level = n;
            Resources.Register("Levels/Level" + n, () => LevelPrefab(level));
        }
        for (int w = 1; w <= 3; w++)
        {
            int world = w;
            Resources.Register("Bonus/Bonus" + w, () => BonusPrefab(world));
            Resources.Register("Backgrounds/Background" + w + "_1", () => Background(world, 1));
            Resources.Register("Backgrounds/Background" + w + "_2", () => Background(world, 2));
        }
        for (int v = 1; v <= 12; v++)
        {
            int vehicle = v;
            Resources.Register("Prefabs/Vehicle" + v, () => Vehicle(vehicle));
            Resources.Register("Customization/Vehicle" + v + "Customize", () => Customize(vehicle));
        }
    }

    /// <summary>
    /// Positions are local to the parent, with z fixed at 0.
    /// </summary>
    static GameObject Part(string name, Transform parent, float x, float y)
    {
        GameObject go = Placeholders.Child(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Width and height size a BoxCollider2D. A CircleCollider2D takes width / 2 as its radius and
    /// ignores height, so a coin's 1 by 1 gives radius 0.5.
    /// </summary>
    static T Box<T>(GameObject go, float width, float height, bool trigger) where T : Collider2D
    {
        T c = go.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is BoxCollider2D box) box.size = new Vector2(width, height);
        if (c is CircleCollider2D circle) circle.radius = width / 2;
        return c;
    }

    /// <summary>
    /// The box is centred between from and to at y -0.45 and is 1 thick, so its top is at 0.05. The
    /// edge collider runs along that top at local y 0.5. Ground(t, -20, 130) is centred at 55 and
    /// is 150 wide.
    /// </summary>
    static GameObject Ground(Transform level, float from, float to)
    {
        GameObject ground = Part("Ground", level, (from + to) / 2, -0.45f);
        ground.layer = GroundLayer;
        Box<BoxCollider2D>(ground, to - from, 1, false);
        ground.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-(to - from) / 2, 0.5f), new Vector2((to - from) / 2, 0.5f) };
        return ground;
    }

    /// <summary>
    /// Each coin is a trigger circle of radius 0.5 at height 1.
    /// </summary>
    static void Coin(Transform level, float x)
    {
        GameObject coin = Part("Coin", level, x, 1);
        Box<CircleCollider2D>(coin, 1, 1, true);
        coin.AddComponent<Animator>();
        coin.AddComponent<WhosHittingMe>();
    }

    /// <summary>
    /// Frames("tree", 4) gives sprites named tree_1 to tree_4.
    /// </summary>
    static Sprite[] Frames(string name, int count)
    {
        Sprite[] frames = new Sprite[count];
        for (int i = 0; i < count; i++) frames[i] = new Sprite { name = name + "_" + (i + 1) };
        return frames;
    }

    /// <summary>
    /// The root carries the "Level" tag and the timers, and the flag stands at x = length, height
    /// 2.
    /// </summary>
    static GameObject Course(string name, float length, float timer, Vector2 winTimers)
    {
        GameObject level = new GameObject(name) { tag = "Level" };
        LevelVariables variables = level.AddComponent<LevelVariables>();
        variables.timerValue = timer;
        variables.winTimers = winTimers;
        Part("Flag", level.transform, length, 2);
        return level;
    }

    // Levels 1 and 8 to 10 of each vehicle are plain; 2 to 7 hold the props (README).
    static GameObject LevelPrefab(int n)
    {
        // stage is the position within each block of ten levels: level 23 gives (22 % 10) + 1 = 3.
        // Prop stages run 140 m with a timer of 120 and winTimers (100, 60). The others run 100 m
        // with 60 and (40, 20).
        int stage = (n - 1) % 10 + 1;
        bool props = stage >= 2 && stage <= 7;
        float length = props ? 140 : 100;
        GameObject level = Course("Level" + n, length, props ? 120 : 60, props ? new Vector2(100, 60) : new Vector2(40, 20));
        level.GetComponent<LevelVariables>().levelNumber = n;
        Transform t = level.transform;
        // Stage 2 builds its own split ground. Every other stage gets one strip from -20 to length
        // + 30, which is 170 for a prop level.
        if (stage != 2) Ground(t, -20, length + 30);
        foreach (float x in new[] { 10f, 15f, 20f }) Coin(t, x);

        switch (stage)
        {
            case 2:
                // Boost at 30, water from 45 to 55, a 10 m gap at 70 for air time.
                GameObject before = Ground(t, -20, 70);
                // The second strip starts at 80, leaving nothing between 70 and 80.
                Ground(t, 80, length + 30);
                GameObject boost = Part("Boost", t, 30, 1);
                boost.tag = "Boost";
                Box<BoxCollider2D>(boost, 1, 3, true);
                // The boost keeps a reference to the ground strip before the gap.
                BoostVehicle speedUp = boost.AddComponent<BoostVehicle>();
                speedUp.terrain = before;
                speedUp.duration = 1;
                speedUp.maxSpeedMultiply = 1.5f;
                // A 10-wide trigger centred at 50 covers 45 to 55, tagged "water".
                GameObject water = Part("Water", t, 50, 1);
                water.tag = "water";
                Box<BoxCollider2D>(water, 10, 3, true);
                // The SpriteRenderer is what the on and off sprites are shown on.
                GameObject lamp = Part("StreetLight", t, 100, 3);
                StreetLights lights = lamp.AddComponent<StreetLights>();
                lamp.AddComponent<SpriteRenderer>();
                lights.lightsOn = new Sprite { name = "lights_on" };
                lights.lightsOff = new Sprite { name = "lights_off" };
                // Origin and destination share x = 110 and differ by 3 m in height.
                MovingPlatform platform = Part("Platform", t, 110, 4).AddComponent<MovingPlatform>();
                platform.OriginSpot = Part("PlatformOrigin", t, 110, 4).transform;
                platform.DestinationSpot = Part("PlatformDestination", t, 110, 7).transform;
                platform.Speed = 0.05f;
                break;
            case 3:
                // Each carrier's Animator sits on its own object and is stored in the script's
                // field.
                BoatScript boat = Carrier<BoatScript>("Boat", t, 40);
                boat.boat = boat.gameObject.AddComponent<Animator>();
                CraneScript crane = Carrier<CraneScript>("Crane", t, 80);
                crane.crane = crane.gameObject.AddComponent<Animator>();
                break;
            case 4:
                TrainScript train = Carrier<TrainScript>("Train", t, 40);
                train.trainAnimator = train.gameObject.AddComponent<Animator>();
                WhaleScript whale = Carrier<WhaleScript>("Whale", t, 80);
                whale.whaleAnim = whale.gameObject.AddComponent<Animator>();
                break;
            case 5:
                // The balloon and the parachute set the vehicle down 30 m further, on the ground.
                BalloonScript balloon = Part("BalloonStart", t, 40, 1).AddComponent<BalloonScript>();
                // The start trigger is at 40 and the balloon hangs 3 m above it. Its path climbs
                // to (55, 8) and then comes down at (70, 4). The parachute repeats the pattern
                // from 90 through (105, 8) to (120, 4).
                Box<BoxCollider2D>(balloon.gameObject, 1, 3, true);
                balloon.balloon = Part("Balloon", t, 40, 4);
                balloon.rope = Part("Rope", balloon.balloon.transform, 0, -1);
                balloon.rope.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                balloon.path = new[] { Part("BalloonPath1", t, 55, 8).transform, Part("BalloonPath2", t, 70, 4).transform };
                ParachuteScript parachute = Part("ParachuteStart", t, 90, 1).AddComponent<ParachuteScript>();
                Box<BoxCollider2D>(parachute.gameObject, 1, 3, true);
                parachute.parachuteAnimator = Part("ParachuteFlight", t, 90, 4);
                parachute.parachute = Part("Parachute", parachute.parachuteAnimator.transform, 0, 0);
                parachute.parachute.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                parachute.path = new[] { Part("ParachutePath1", t, 105, 8).transform, Part("ParachutePath2", t, 120, 4).transform };
                break;
            case 6:
                // The rope anchor hangs 3 m over its trigger at 40, as a kinematic body with its
                // own Animator.
                RopeScript rope = Part("RopeStart", t, 40, 1).AddComponent<RopeScript>();
                Box<BoxCollider2D>(rope.gameObject, 1, 3, true);
                rope.anchor = Part("RopeAnchor", t, 40, 4);
                rope.anchor.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                rope.ropeAnimator = rope.anchor.AddComponent<Animator>();
                LifterScript lifter = Part("Lifter", t, 70, 1).AddComponent<LifterScript>();
                Box<BoxCollider2D>(lifter.gameObject, 1, 3, true);
                lifter.lifterAnimator = lifter.gameObject.AddComponent<Animator>();
                // The plank sits 3 right and 2 up from the lifter, as a kinematic child.
                lifter.plank = Part("Plank", lifter.transform, 3, 2);
                lifter.plank.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                // The tree and its blocker stand 6 m past the trigger at 100.
                TreeFallingTrigger tree = Part("TreeTrigger", t, 100, 1).AddComponent<TreeFallingTrigger>();
                Box<BoxCollider2D>(tree.gameObject, 1, 3, true);
                tree.tree = Part("Tree", t, 106, 3).AddComponent<SpriteAnimator>();
                tree.tree.frames = Frames("tree", 4);
                tree.blocker = Part("TreeBlocker", t, 106, 1);
                break;
            case 7:
                // Stage 7 has a tent trigger at 30 with three frames and a box at 45. The elevator
                // trigger is at 60, and its platform at (65, 3) is a solid 3 by 0.5 collider.
                GameObject tent = Part("Tent", t, 30, 1);
                Box<BoxCollider2D>(tent, 1, 3, true);
                tent.AddComponent<SpriteAnimator>().frames = Frames("tent", 3);
                tent.AddComponent<TentScript>();
                GameObject crate = Part("Box", t, 45, 1);
                Box<BoxCollider2D>(crate, 1, 2, true);
                crate.AddComponent<Animator>();
                crate.AddComponent<BoxScript>();
                ElevatorScript elevator = Part("ElevatorTrigger", t, 60, 1).AddComponent<ElevatorScript>();
                Box<BoxCollider2D>(elevator.gameObject, 1, 3, true);
                elevator.elevator = Part("Elevator", t, 65, 3);
                Box<BoxCollider2D>(elevator.elevator, 3, 0.5f, false);
                GameObject bridge = Part("Bridge", t, 80, 0);
                // The solid bridge piece is a child of the bridge, and its parent field points
                // back to the bridge object.
                DestroyingBridge piece = Part("BridgePiece", bridge.transform, 0, 0.5f).AddComponent<DestroyingBridge>();
                Box<BoxCollider2D>(piece.gameObject, 4, 2.5f, false);
                piece.parent = bridge;
                WaterSplash splash = Part("Pond", t, 100, 0).AddComponent<WaterSplash>();
                Box<BoxCollider2D>(splash.gameObject, 6, 2, true);
                // The splash animator has playOnEnable set, and its object starts inactive.
                splash.waterAnimation = Part("Splash", t, 100, 0.5f);
                SpriteAnimator drops = splash.waterAnimation.AddComponent<SpriteAnimator>();
                drops.frames = Frames("splash", 4);
                drops.playOnEnable = true;
                splash.waterAnimation.SetActive(false);
                break;
        }
        return level;
    }

    // A boat, crane, train or whale: a trigger that parks the vehicle 6 m further at ground height.
    static T Carrier<T>(string name, Transform level, float x) where T : MonoBehaviour
    {
        // The trigger is 2 by 3 and stands at height 0.5. T is only known to be a MonoBehaviour,
        // so localPos is set by name through reflection. Each of the four carrier types is given
        // the same public localPos field.
        GameObject carrier = Part(name, level, x, 0.5f);
        Box<BoxCollider2D>(carrier, 2, 3, true);
        T script = carrier.AddComponent<T>();
        typeof(T).GetField("localPos").SetValue(script, new Vector3(6, 0.5f, 0));
        return script;
    }

    static GameObject BonusPrefab(int world)
    {
        // A bonus course is 100 long with a timer of 60 and winTimers (60, 0). It has one ground
        // strip from -20 to 130 and the same three coins.
        GameObject level = Course("Bonus" + world, 100, 60, new Vector2(60, 0));
        Ground(level.transform, -20, 130);
        foreach (float x in new[] { 10f, 15f, 20f }) Coin(level.transform, x);
        return level;
    }

    static GameObject Background(int world, int layer)
    {
        // Layer 1 gets the tag "Layer1" and the Background sort layer. Layer 2 gets "Layer2" and
        // the MovingLayer sort layer. In both, orderInLayer equals the layer number.
        GameObject background = new GameObject("Background" + world + "_" + layer) { tag = "Layer" + layer };
        ScrollingLayer scrolling = background.AddComponent<ScrollingLayer>();
        scrolling.mainRenderer = background.AddComponent<SpriteRenderer>();
        scrolling.orderInLayer = layer;
        scrolling.layer = layer == 1 ? ScrollingLayer.SortLayer.Background : ScrollingLayer.SortLayer.MovingLayer;
        return background;
    }

    static GameObject Vehicle(int v)
    {
        // The body and both wheels are on layer 9 and the body is tagged "Player". The
        // HingeJoint2D is added disabled.
        GameObject vehicle = new GameObject("Vehicle" + v) { tag = "Player", layer = 9 };
        vehicle.AddComponent<SpriteRenderer>();
        Rigidbody2D body = vehicle.AddComponent<Rigidbody2D>();
        body.angularDrag = 2;
        Box<BoxCollider2D>(vehicle, 3, 1, false);
        vehicle.AddComponent<AudioSource>();
        vehicle.AddComponent<HingeJoint2D>().enabled = false;
        GameObject[] wheels = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Index 0 is the back wheel at x -1 and index 1 the front at x +1, both 0.5 below the
            // body. That order is what control.wheels receives.
            wheels[i] = Part(i == 0 ? "BackWheel" : "FrontWheel", vehicle.transform, i == 0 ? -1 : 1, -0.5f);
            wheels[i].layer = 9;
            wheels[i].AddComponent<Rigidbody2D>();
            Box<CircleCollider2D>(wheels[i], 1, 1, false);
            wheels[i].AddComponent<SpriteRenderer>();
        }
        Player player = vehicle.AddComponent<Player>();
        // The smoke emitter sits 1.5 m behind the body's centre.
        player.smokeTrail = Part("Smoke", vehicle.transform, -1.5f, 0).AddComponent<ParticleSystem>();
        SimpleControlVehicle control = vehicle.AddComponent<SimpleControlVehicle>();
        control.maxSpeed = 10;
        control.acceleration = 0.1f;
        control.breakForce = 0.3f;
        control.reverse = true;
        control.reverseMaxSpeed = 3;
        control.frontForce = 100;
        control.backForce = 100;
        // Only layer 8 counts as ground for the vehicle.
        control.whatIsGround = 1 << GroundLayer;
        control.wheels = wheels;
        vehicle.AddComponent<MobileControl>();
        return vehicle;
    }

    static GameObject Customize(int v)
    {
        // The preview's sprite is named after the vehicle number, for example vehicle_3_preview.
        GameObject preview = new GameObject("Vehicle" + v + "Customize");
        preview.AddComponent<Image>().sprite = new Sprite { name = "vehicle_" + v + "_preview" };
        for (int i = 0; i < 2; i++)
        {
            RectTransform wheel = (RectTransform)Placeholders.Child("Wheel" + (i + 1), preview.transform).transform;
            // Wheel 1 spans anchors x 0.2 to 0.3 and wheel 2 spans 0.7 to 0.8, both over y 0.1 to
            // 0.3.
            wheel.anchorMin = new Vector2(0.2f + 0.5f * i, 0.1f);
            wheel.anchorMax = new Vector2(0.3f + 0.5f * i, 0.3f);
        }
        return preview;
    }
}
