// Makes each scene's objects with the scripts and their values when it loads; prefabs are inactive.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Layer index of the camera boundaries, used as their object layer and, shifted, as the bit 1
    /// &lt;&lt; 10 = 1024 in the player's mask.
    /// </summary>
    const int Boundary = 10;

    /// <summary>
    /// Runs through SceneManager.builder at the end of the frame that switched scenes, after the
    /// old root objects not marked kept were removed; an unknown name builds nothing.
    /// </summary>
    public static void Build(string scene) {
        switch (scene) {
            case "StartScene":
                Make("Music").AddComponent<SuperSingleton>();
                Make("Logo").AddComponent<AlwaysRotate>();
                Make("Splash").AddComponent<SceneSkipper>();
                break;
            case "DrLeeScene":
                GameObject quote = Make("Quote", 0, 3);
                quote.AddComponent<Text>();
                quote.AddComponent<QuoteController>().quoteList = new List<string> {
                    "Ride the wind.", "Light things travel far.", "Mind the cats." };
                BasicPaperNotPhysics paper = Make("Paper").AddComponent<BasicPaperNotPhysics>();
                paper.startPoint = new Vector3(-8, 2);
                paper.endPoint = new Vector3(8, -2);
                BasicFallController fall = Make("FallingPaper", -8, 4).AddComponent<BasicFallController>();
                fall.startYVelocity = 3;
                fall.YvelocityDecay = 1;
                Make("Skip").AddComponent<SkipToShop>();
                break;
            case "Shop":
                Make("Music").AddComponent<SuperSingleton>();
                // Sets the MoveScene component's own name field; the game object stays named
                // StartButton.
                Make("StartButton").AddComponent<MoveScene>().name = "MainScene";
                break;
            case "MainScene":
                MainScene();
                break;
            case "Game Ending":
                GameObject grade = Make("Grade");
                grade.AddComponent<Text>();
                // Split on spaces into 13 grades, A+ first and F last.
                grade.AddComponent<GradeController>().gradeList = new List<string>("A+ A A- B+ B B- C+ C C- D+ D D- F".Split(' '));
                // Starts 10 units below the origin, and FloatUp moves it up at 45 units per
                // second.
                Make("Credits", 0, -10).AddComponent<FloatUp>();
                Make("Back").AddComponent<ReturnToStart>();
                break;
        }
    }

    static void MainScene() {
        // The first ground spans x -20 to 120 with its top at y -1, the second x 120 to 280 with
        // its top at y -3: a 2-unit step down at x 120.
        Box(Make("Ground", 50, -2, null, (int)Layer.GROUND), 140, 2);
        Box(Make("Ground", 200, -4, null, (int)Layer.GROUND), 160, 2);

        GameObject cameraObject = Make("Main Camera", 0, 5);
        cameraObject.AddComponent<Camera>();
        CameraRig rig = cameraObject.AddComponent<CameraRig>();
        // A child of the camera at world (0, 5) + (0, -6) = (0, -1), so it follows the camera.
        rig.groundPoint = Make("GroundPoint", 0, -6, cameraObject.transform).transform;
        rig.whatIsGround = 1 << (int)Layer.GROUND;
        // Trigger boxes on the Boundary layer that move with the camera, at world x -9.4 and 9.4,
        // and a 20-wide box at y 10.5.
        Box(Make("LeftBoundary", -9.4f, 0, cameraObject.transform, Boundary), 1, 12, true);
        Box(Make("RightBoundary", 9.4f, 0, cameraObject.transform, Boundary), 1, 12, true);
        Box(Make("TopBoundary", 0, 5.5f, cameraObject.transform, Boundary), 20, 1, true);

        GameObject playerObject = Make("Player", 0, 2, null, (int)Layer.PLAYER);
        // A solid box, so the physics step rests the player on top of any ground box it sinks
        // into.
        Box(playerObject, 0.5f, 0.5f);
        // With a zero gravity scale the physics step adds no gravity to this body.
        playerObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        playerObject.AddComponent<Animator>();
        Player player = playerObject.AddComponent<Player>();
        player.health = 10;
        player.energy = 3;
        player.maxEnergy = 5;
        player.whatIsGround = 1 << (int)Layer.GROUND;
        player.whatIsCameraBoundary = 1 << Boundary;
        PlayerMovement movement = playerObject.AddComponent<PlayerMovement>();
        movement.gravity = Vector3.down;
        movement.gravityModifier = 0.5f;
        movement.baseVelocity = new Vector3(5, 0);
        movement.dampingMagnitudePerSecond = 5;
        movement.maxAngularVelocity = 720;
        movement.minAngularVelocity = 90;
        movement.dashMagnitude = 6;

        GameObject managerObject = Make("GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        // Inactive from the start, so the canvas does not wake, start or show up in
        // FindObjectsOfType until activated.
        GameObject pause = Make("PauseCanvas", 0, 0, managerObject.transform);
        manager.pauseCanvas = pause.AddComponent<Canvas>();
        pause.SetActive(false);
        manager.gameEndPoint = Make("EndPoint", 200, 0, managerObject.transform);

        GameObject effects = Make("EffectManager");
        // Each AudioSource gets a child named after its clip, the name the stub prints when it
        // plays.
        foreach (string clip in new[] { "Tear", "Cat", "Pigeon0", "Pigeon1", "JellyBell", "BGM" })
            Make(clip, 0, 0, effects.transform).AddComponent<AudioSource>();
        // Prefabs are inactive roots, so their scripts never run and finds skip them; Instantiate
        // makes active copies.
        GameObject damage = Prefab("particleDamage");
        damage.AddComponent<ParticleSystem>();
        damage.AddComponent<ParticleSystemAutoDestroyer>();
        effects.AddComponent<EffectManager>().particleDamage = damage;

        GameObject canvas = Make("Canvas");
        HealthBar healthBar = canvas.AddComponent<HealthBar>();
        healthBar.canvas = canvas.AddComponent<Canvas>();
        healthBar.healthImage = Prefab("Heart").AddComponent<Image>();
        healthBar.healthIconPosition = new Vector2(40, 680);
        GameObject windCount = Make("WindCount", 0, 0, canvas.transform);
        windCount.AddComponent<Text>();
        windCount.AddComponent<WindCountManager>();

        Make("Sky", 0, 6).AddComponent<SkyScroller>();

        GameObject azyossi = Prefab("Azyossi");
        Box(azyossi, 1, 2, true);
        azyossi.AddComponent<Azyossi>();
        GameObject bird = Prefab("Pigeon");
        Box(bird, 1, 0.6f, true);
        bird.AddComponent<Animator>();
        MovingBird flight = bird.AddComponent<MovingBird>();
        flight.moveSpeed = 3;
        flight.boundary = 8;
        flight.frequency = 3;
        flight.magnitude = 1.5f;
        GameObject cat = Prefab("Cat");
        cat.AddComponent<Rigidbody2D>();
        // A solid box that the physics step keeps on the ground, plus a trigger box of the same
        // size for trigger messages.
        Box(cat, 1, 0.8f);
        Box(cat, 1, 0.8f, true);
        cat.AddComponent<Animator>();
        MovingCat leap = cat.AddComponent<MovingCat>();
        leap.boundary = 6;
        leap.jumpPower = 9;
        SpawnRandomObstacle obstacles = Make("Obstacles").AddComponent<SpawnRandomObstacle>();
        obstacles.randomObstaclesPerMeter = 15;
        obstacles.enemyPrefab = new List<GameObject> { azyossi, bird, cat };

        GameObject group = Prefab("WindGroup");
        // Three jellies at local (0, 0), (2, 1) and (4, 0); copying the group copies them too.
        for (int i = 0; i < 3; i++) Jelly(Make("WindJelly", 2 * i, i % 2, group.transform));
        WindSpawner winds = Make("Winds").AddComponent<WindSpawner>();
        winds.whatIsGround = 1 << (int)Layer.GROUND;
        // The lone jelly prefab and the group; Jelly returns its argument so it can be built
        // inline.
        winds.windPrefabs = new List<GameObject> { Jelly(Prefab("WindJelly")), group };

        GameObject story = Make("Story", -10, 0);
        StoryManager storyManager = story.AddComponent<StoryManager>();
        storyManager.burstParticles = Make("Burst", 0, 3, story.transform);
        storyManager.burstParticles.AddComponent<ParticleSystem>();
        storyManager.spinningHappyMan = Make("HappyMan");
        SpinningHappyMan happyMan = storyManager.spinningHappyMan.AddComponent<SpinningHappyMan>();
        happyMan.velocity = new Vector3(4, 8);
        happyMan.angularVelocity = 360;
        storyManager.tripOverPosition = Make("TripOver").transform;
        storyManager.cameraRig = rig;
        storyManager.player = playerObject;
    }

    // x and y are taken from the parent's position.
    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, int layer = 0) {
        GameObject made = new GameObject(name) { layer = layer };
        // The parent goes first because its setter keeps the world position, so the next line can
        // then place the object relative to the parent.
        made.transform.parent = parent;
        made.transform.position = (parent ? parent.position : new Vector3()) + new Vector3(x, y);
        return made;
    }

    static GameObject Prefab(string name) {
        GameObject prefab = Make(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Each call adds another collider instead of resizing one, so an object can carry a solid box
    /// and a trigger box.
    /// </summary>
    static void Box(GameObject owner, float width, float height, bool isTrigger = false) {
        Collider2D box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }

    static GameObject Jelly(GameObject jelly) {
        Box(jelly, 1, 1, true);
        jelly.AddComponent<WindJelly>();
        return jelly;
    }
}
