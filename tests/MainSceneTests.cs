/*
 * Drives the loaded MainScene through stepped frames and checks each of its jobs as the player
 * sees it: the opening story, camera scrolling and bounds, player damage, movement and dashing,
 * pausing, the ending, game over, effects, the HUD, and each spawner and enemy. The constructor
 * resets the static engine, installs the scene builder, loads MainScene and runs a zero-length
 * first frame, so every test starts from the same fresh scene. Most tests call Fly first to get
 * past the story and then change positions, velocities or input directly. Each test then steps
 * frames and asserts on what came out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The jobs of MainScene, in the scene as the example builds it, frames stepped as the engine would.
public class MainSceneTests {
    /// <summary>
    /// A 60 fps step, so Run(1) steps 60 frames and timings can be written as counts of frames.
    /// </summary>
    const float Frame = 1 / 60f;

    public MainSceneTests() {
        Engine.Reset();
        SceneManager.builder = Scenes.Build;
        SceneManager.LoadScene("MainScene");
        Engine.Frame(0);
    }

    static void Run(float seconds) => SceneJobsTests.Run(seconds, Frame);

    /// <summary>
    /// First throws when no live object has the name, so a missing object fails the test at this
    /// point.
    /// </summary>
    static GameObject Find(string name) => Object.FindObjectsOfType<GameObject>().First(g => g.name == name);

    static bool Playing(string clip) => Find(clip).GetComponent<AudioSource>().isPlaying;

    // Past the story, the player at the camera's centre flying with it.
    static Player Fly() {
        // 2.5 s is long enough for the story to finish and hand control to the player and camera
        // rig.
        Run(2.5f);
        Player player = Player.instance;
        player.transform.position = CameraRig.instance.transform.position;
        // Matches the camera's scroll speed of 5 units per second, which the camera test checks,
        // so the player keeps pace with the view.
        player.movement.rb2d.velocity = new Vector2(5, 0);
        return player;
    }

    /// <summary>
    /// Index 0, 1 and 2 of the spawner's enemy prefab list are used below as the Azyossi, bird and
    /// cat prefabs.
    /// </summary>
    static T Place<T>(int enemy, Vector3 at) where T : Component =>
        Object.Instantiate(Object.FindObjectOfType<SpawnRandomObstacle>().enemyPrefab[enemy], at, Quaternion.identity).GetComponent<T>();

    [Fact]
    public void StoryHidesTheCastWalksToTheTripThenLaunchesThePlayer() {
        StoryManager story = Object.FindObjectOfType<StoryManager>();
        Run(1);
        Assert.False(story.player.activeSelf || story.spinningHappyMan.activeSelf || story.burstParticles.activeSelf || story.cameraRig.enabled);
        // The expected value counts 59 frames of travel at 5 units per second from x = -10, so one
        // of the 60 frames stepped here moves nothing.
        Assert.Equal(-10 + 5 * 59 * Frame, story.transform.position.x, 3);
        while (story.gameObject.activeSelf) Engine.Frame(Frame);
        Assert.True(story.player.activeSelf && story.spinningHappyMan.activeSelf && story.burstParticles.activeSelf && story.cameraRig.enabled);
        Assert.Null(story.burstParticles.transform.parent);
        Assert.Equal(story.burstParticles.transform.position, story.player.transform.position);
        // The launch velocity is (10, 5), which is not the (5, 0) that Fly sets.
        Assert.Equal(new Vector2(10, 5), Player.instance.movement.rb2d.velocity);
        Assert.True(Playing("BGM"));
    }

    [Fact]
    public void CameraScrollsFollowsTheGroundAndMapsTheMouse() {
        Fly();
        Transform camera = CameraRig.instance.transform;
        float x = camera.position.x;
        Run(1);
        // The camera gains exactly 5 on x over one second of frames.
        Assert.Equal(x + 5, camera.position.x, 3);
        camera.position = new Vector3(121, 5);
        Engine.Frame(Frame);
        // At x = 121 the camera height moves from 5 to 3 within a single frame.
        Assert.Equal(3f, camera.position.y, 3);
        camera.position = new Vector3(-30, 3);
        Engine.Frame(Frame);
        Assert.Equal(3f, camera.position.y, 3);
        Input.mousePosition = new Vector3(1280, 720);
        Vector3 cursor = CameraRig.instance.GetWorldCursorPosition();
        // The top-right screen corner maps to the camera position plus half a view height of 5 and
        // half a width of 5·16/9 ≈ 8.89.
        Assert.Equal(camera.position.x + 5 * 16 / 9f, cursor.x, 3);
        Assert.Equal(camera.position.y + 5, cursor.y, 3);
    }

    [Fact]
    public void DamageHurtsSpinsSoundsAndGuardsAShortWhile() {
        Player player = Fly();
        player.energy = 99;
        Engine.Frame(Frame);
        // Energy above the maximum is clamped back within one frame.
        Assert.Equal(player.maxEnergy, player.energy);
        player.Damage(3);
        // Starting health is 10, so 3 damage leaves 7.
        Assert.Equal(7, player.health);
        Assert.Equal(player.movement.maxAngularVelocity, Math.Abs(player.movement.rb2d.angularVelocity));
        Assert.True(Playing("Tear"));
        // One particle copy for each point of damage, as the effects test also shows with 2.
        Assert.Equal(3, Object.FindObjectsOfType<ParticleSystemAutoDestroyer>().Length);
        Engine.Frame(Frame);
        // The static lastKnownHealth only catches up on the next frame.
        Assert.Equal(7, Player.lastKnownHealth);
        Assert.True(player.isInvulnerable);
        Run(0.5f);
        Assert.False(player.isInvulnerable);
    }

    [Fact]
    public void GroundBouncesAndCameraBoundariesHurt() {
        Player player = Fly();
        // Moving 5.5 below the camera centre puts the player into the ground, which costs 1 health
        // and throws it upward.
        player.transform.position += new Vector3(0, -5.5f);
        Engine.Frame(Frame);
        Assert.Equal(8, player.health);
        Assert.True(player.movement.rb2d.velocity.y > 4);
        // Waits out the guard time so that the boundary hit below is counted.
        Run(0.6f);
        // An x offset of 9 lies past the half-width of about 8.89, so the player is beyond the
        // right edge.
        player.transform.position = CameraRig.instance.transform.position + new Vector3(9, 0);
        Engine.Frame(Frame);
        Assert.Equal(7, player.health);
        Assert.True(player.movement.rb2d.velocity.x < 0);
        Run(0.6f);
        player.transform.position = new Vector3(300, 0);
        Engine.Frame(Frame);
        Assert.Equal(7, player.health);
    }

    [Fact]
    public void MovementEasesDashesTowardTheCursorOnEnergyAndSpinsDown() {
        Player player = Fly();
        Rigidbody2D body = player.movement.rb2d;
        body.velocity = new Vector2();
        Engine.Frame(Frame);
        // From rest, one frame adds 5·Frame along the unit vector of (5, -0.5), whose length is
        // √25.25 ≈ 5.03.
        Assert.Equal(5 * Frame * 5 / (float)Math.Sqrt(25.25), body.velocity.x, 4);
        Assert.Equal(-5 * Frame * 0.5f / (float)Math.Sqrt(25.25), body.velocity.y, 4);
        // (640, 720) is the top centre of the screen, so the cursor lies straight above the camera
        // and the dash goes upward.
        Input.mousePosition = new Vector3(640, 720);
        Input.mouseDown = true;
        Engine.Frame(Frame);
        Assert.Equal(2, player.energy);
        Assert.True(body.velocity.y > 5.9f);
        Assert.True(player.GetComponent<Animator>().GetFloat("Speed") > 3.9f);
        Run(1);
        // After one second the spin has settled at its lowest speed.
        Assert.Equal(player.movement.minAngularVelocity, Math.Abs(body.angularVelocity));
        player.energy = 0;
        float y = body.velocity.y;
        Input.mouseDown = true;
        Engine.Frame(Frame);
        Assert.Equal(0, player.energy);
        // With no energy, a click neither spends energy nor lifts the player.
        Assert.True(body.velocity.y <= y);
    }

    [Fact]
    public void EscapePausesAndEscapeResumes() {
        Player player = Fly();
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame(Frame);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.instance.pauseCanvas.gameObject.activeSelf);
        Assert.False(player.enabled || player.movement.enabled);
        Vector3 at = player.transform.position;
        Run(1);
        // With the time scale at 0, a second of frames leaves the player where it was.
        Assert.Equal(at, player.transform.position);
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame(Frame);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.instance.pauseCanvas.gameObject.activeSelf);
        Assert.True(player.enabled && player.movement.enabled);
    }

    [Fact]
    public void CameraPastTheEndPointLoadsTheEnding() {
        Fly();
        // x = 201 lies past the end point, and a single frame is enough to switch scenes.
        CameraRig.instance.transform.position = new Vector3(201, 5);
        Engine.Frame(Frame);
        Assert.Equal("Game Ending", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HealthNeverBelowZeroAndZeroIsGameOver() {
        Player player = Fly();
        player.Damage(20);
        // Damage larger than the remaining health stops at 0.
        Assert.Equal(0, player.health);
        Engine.Frame(Frame);
        // Game over is set one frame after health reaches 0, not inside Damage.
        Assert.True(GameManager.instance.isGameover);
        Assert.False(player.gameObject.activeSelf || CameraRig.instance.enabled);
    }

    [Fact]
    public void EffectsMakeParticleCopiesAndPlayNamedSounds() {
        Engine.Frame(Frame);
        EffectManager.instance.InstantiateDamage(new Vector3(3, 4), 2);
        ParticleSystem[] made = Object.FindObjectsOfType<ParticleSystemAutoDestroyer>().Select(p => p.GetComponent<ParticleSystem>()).ToArray();
        Assert.Equal(2, made.Length);
        Assert.All(made, p => Assert.Equal(new Vector3(3, 4), p.transform.position));
        EffectManager.instance.Play("Cat");
        Assert.True(Playing("Cat"));
    }

    [Fact]
    public void HealthBarShowsOneIconAPointAndDropsTheLastFirst() {
        Player player = Fly();
        Image[] icons = Object.FindObjectsOfType<Image>();
        Assert.Equal(10, icons.Length);
        Assert.All(icons, icon => Assert.Same(Find("Canvas").transform, icon.transform.parent));
        // The icons are 24 apart on x, and their y alternates between 694 and 680.
        Assert.Equal(new Vector3(76, 694), icons[1].transform.position);
        Assert.Equal(new Vector3(100, 680), icons[2].transform.position);
        player.Damage(2);
        Engine.Frame(Frame);
        // Losing 2 health removes the last two icons and leaves the first eight in their order.
        Assert.Equal(icons.Take(8), Object.FindObjectsOfType<Image>());
    }

    [Fact]
    public void WindCountShowsTheEnergy() {
        Fly().energy = 4;
        Engine.Frame(Frame);
        Assert.Equal("x 4", Find("WindCount").GetComponent<Text>().text);
    }

    [Fact]
    public void ObstaclesSpawnAheadButNotWhileTheCameraIsHigh() {
        Player player = Fly();
        // Switched off so the camera stays where the test puts it.
        CameraRig.instance.enabled = false;
        // At y = 11 nothing spawns, even with the player ahead.
        CameraRig.instance.transform.position = new Vector3(0, 11);
        player.transform.position = new Vector3(16, 5);
        Engine.Frame(Frame);
        Func<MonoBehaviour[]> enemies = () => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is Azyossi || b is MovingBird || b is MovingCat).ToArray();
        Assert.Empty(enemies());
        CameraRig.instance.transform.position = new Vector3(0, 5);
        Engine.Frame(Frame);
        Vector3 spawned = Assert.Single(enemies()).transform.position;
        // Enemies appear 20 units ahead of the player, on y = 0.
        Assert.Equal(player.transform.position.x + 20, spawned.x, 3);
        Assert.Equal(0f, spawned.y);
    }

    [Fact]
    public void AzyossiHurtsOnlyOnItsFirstContact() {
        Player player = Fly();
        Azyossi azyossi = Place<Azyossi>(0, player.transform.position);
        Run(0.1f);
        Assert.Equal(9, player.health);
        // Moved out of reach and kept away past the guard time, so a second contact would count if
        // it could.
        azyossi.transform.position = new Vector3(0, -20);
        Run(0.6f);
        azyossi.transform.position = player.transform.position;
        Run(0.1f);
        Assert.Equal(9, player.health);
    }

    [Fact]
    public void BirdCallsHuntsInAWaveHurtsOnceAndGoesFarBehind() {
        Player player = Fly();
        Vector3 start = player.transform.position;
        MovingBird bird = Place<MovingBird>(1, start);
        Run(0.5f);
        Assert.True(Playing("Pigeon0") || Playing("Pigeon1"));
        Assert.True(bird.GetComponent<Animator>().GetBool("Hunt"));
        Assert.Equal(start.x - 1.5f, bird.transform.position.x, 3);
        // The y offset uses 29 frames of elapsed time with amplitude 1.5 and frequency 3 rad/s.
        Assert.Equal(start.y + 1.5f * Mathf.Sin(29 * Frame * 3), bird.transform.position.y, 3);
        Assert.Equal(9, player.health);
        // The bird ends up 33 units behind the player, and destroyed objects compare equal to null
        // in Unity.
        player.transform.position = bird.transform.position + new Vector3(33, 0);
        Run(0.1f);
        Assert.True(bird == null);
    }

    [Fact]
    public void CatLeapsOnceLandsAndHurtsOnContact() {
        Player player = Fly();
        // Placed 5 ahead of the player at y = -0.6, which is also where it lands again.
        MovingCat cat = Place<MovingCat>(2, new Vector3(player.transform.position.x + 5, -0.6f));
        Animator animator = cat.GetComponent<Animator>();
        Run(0.1f);
        Assert.True(animator.GetBool("Jump") && animator.GetBool("isJumping") && Playing("Cat"));
        Assert.True(cat.GetComponent<Rigidbody2D>().velocity.y > 7);
        Run(2);
        Assert.False(animator.GetBool("isJumping"));
        Assert.Equal(-0.6f, cat.transform.position.y, 3);
        cat.transform.position = player.transform.position;
        Run(0.1f);
        Assert.Equal(9, player.health);
    }

    [Fact]
    public void WindSpawnsOnTheGroundAhead() {
        Player player = Fly();
        player.transform.position += new Vector3(6, 0);
        Engine.Frame(Frame);
        Transform jelly = Object.FindObjectsOfType<WindJelly>().First().transform;
        // The jelly may sit under a parent; when it does, the parent's position is checked.
        Vector3 spawned = (jelly.parent ?? jelly).position;
        // The spawn lies 20 + 36 units ahead of the player, and its height follows the player's
        // offset of 6.
        Assert.Equal(player.transform.position.x + 20 + 36, spawned.x, 3);
        Assert.Equal(-1 + 6, spawned.y, 3);
    }

    [Fact]
    public void JellySpinsAndGivesItsEnergyOnContact() {
        Player player = Fly();
        WindSpawner winds = Object.FindObjectOfType<WindSpawner>();
        GameObject jelly = Object.Instantiate(winds.windPrefabs[0], new Vector3(0, -20), Quaternion.identity);
        Run(0.5f);
        // Spinning at 60° per second gives 30° after half a second.
        Assert.Equal(30f, jelly.transform.rotation.eulerAngles.z, 3);
        jelly.transform.position = player.transform.position;
        Run(0.1f);
        Assert.Equal(4, player.energy);
        Assert.True(Playing("JellyBell"));
        // The jelly is destroyed once it hands over its energy.
        Assert.True(jelly == null);
    }
}
