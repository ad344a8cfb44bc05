/*
 * Checks the small behaviours of the scenes that hold no Player, each on its own bare GameObject,
 * by stepping engine frames directly. The constructor resets the engine and clears the scene
 * builder, so any load brings up an empty scene. Run and AssertLoadsAfter are the shared helpers,
 * and MainSceneTests also calls Run with its own frame length. Most expected values are elapsed
 * time multiplied by a speed, taken from the chosen steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs whose scenes hold no Player, driven frame by frame as the engine would.
public class SceneJobsTests {
    public SceneJobsTests() {
        Engine.Reset();
        SceneManager.builder = null;
    }

    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The 1e-4 margin stops float drift from adding an extra frame; for example, Run(0.3) with a
    /// step of 0.1 steps exactly 3 frames.
    /// </summary>
    internal static void Run(float seconds, float step = 0.1f) {
        for (float t = 0; t < seconds - 1e-4f; t += step) Engine.Frame(step);
    }

    // The scene is not loaded shortly before seconds have passed since T started, and is shortly after.
    static void AssertLoadsAfter<T>(float seconds, string scene) where T : Component, new() {
        Make<T>(typeof(T).Name);
        Run(seconds - 0.1f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Run(0.4f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AlwaysRotateTurnsByTheFirstFramesStep() {
        AlwaysRotate logo = Make<AlwaysRotate>("Logo");
        Engine.Frame(0.1f);
        Engine.Frame(0.5f);
        // -1° reads back as 359° because Euler angles wrap into 0–360.
        Assert.Equal(359f, logo.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void SceneSkipperLoadsDrLeeSceneAfterThreeSeconds() {
        AssertLoadsAfter<SceneSkipper>(3, "DrLeeScene");
    }

    [Fact]
    public void SuperSingletonSurvivesLoadsAloneAndEndsInMainScene() {
        SuperSingleton first = Make<SuperSingleton>("Music");
        // Each load now builds a fresh duplicate, and only the first copy may survive it.
        SceneManager.builder = scene => Make<SuperSingleton>("Music");
        Engine.Frame(0.1f);
        SceneManager.LoadScene("Shop");
        Run(0.2f);
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<SuperSingleton>()));
        SceneManager.builder = null;
        SceneManager.LoadScene("MainScene");
        Run(0.2f);
        // Loading MainScene ends even the surviving copy.
        Assert.True(first == null);
    }

    [Fact]
    public void QuoteControllerShowsAQuoteThenGoes() {
        QuoteController quote = Make<QuoteController>("Quote");
        Text text = quote.gameObject.AddComponent<Text>();
        quote.quoteList = new List<string> { "a", "b" };
        Run(2f);
        // For the first two seconds no quote is set.
        Assert.Null(text.text);
        Run(0.2f);
        Assert.Contains(text.text, quote.quoteList);
        Run(2f);
        Assert.True(quote.gameObject == null);
    }

    [Fact]
    public void BasicPaperNotPhysicsCrossesInOneSecondThenGoes() {
        BasicPaperNotPhysics paper = Make<BasicPaperNotPhysics>("Paper");
        paper.endPoint = new Vector3(10, 0);
        Engine.Frame(0.1f);
        Run(0.5f);
        // After 0.6 s of frames in total, the paper has covered half the way to x = 10.
        Assert.Equal(5f, paper.transform.position.x, 3);
        Run(0.6f);
        Assert.True(paper == null);
    }

    [Fact]
    public void BasicFallControllerDriftsWhileItsFallEases() {
        BasicFallController paper = Make<BasicFallController>("FallingPaper");
        Run(0.2f);
        // It drifts at 10 units per second on x.
        Assert.Equal(2f, paper.transform.position.x, 3);
        Assert.Equal(-1.95f, paper.transform.position.y, 3);
        Run(3f);
        float y = paper.transform.position.y;
        Run(1f);
        // After about 3.2 s the fall has stopped.
        Assert.Equal(y, paper.transform.position.y, 3);
    }

    [Fact]
    public void SkipLoadsShopAfterEightSeconds() {
        AssertLoadsAfter<SkipToShop>(8, "Shop");
    }

    [Fact]
    public void MoveSceneButtonLoadsTheNamedScene() {
        MoveScene button = Make<MoveScene>("StartButton");
        button.name = "MainScene";
        Engine.Frame(0.1f);
        button.Button();
        Run(0.5f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SpinningHappyManFliesSpinsAndFalls() {
        SpinningHappyMan man = Make<SpinningHappyMan>("HappyMan");
        man.velocity = new Vector3(2, 0);
        man.angularVelocity = 90;
        // Two frames of half a second each.
        Run(1f, 0.5f);
        Assert.Equal(2f, man.transform.position.x, 3);
        Assert.Equal(-2.25f, man.transform.position.y, 3);
        Assert.Equal(90f, man.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void SkyScrollerMovesRight() {
        SkyScroller sky = Make<SkyScroller>("Sky");
        Run(0.5f);
        // It moves 1 unit in 0.5 s, which is 2 units per second.
        Assert.Equal(1f, sky.transform.position.x, 3);
    }

    [Fact]
    public void ParticleObjectGoesOnceItsParticlesDie() {
        ParticleSystemAutoDestroyer particle = Make<ParticleSystemAutoDestroyer>("particleDamage");
        particle.gameObject.AddComponent<ParticleSystem>();
        Run(0.9f);
        // The object is still there at 0.9 s and gone by 1.1 s.
        Assert.False(particle == null);
        Run(0.2f);
        Assert.True(particle == null);
    }

    [Theory]
    [InlineData(3, 7)]
    [InlineData(0, 12)]
    public void GradeControllerShowsTheGradeOfTheLastHealth(int health, int grade) {
        Player.lastKnownHealth = health;
        GradeController controller = Make<GradeController>("Grade");
        Text text = controller.gameObject.AddComponent<Text>();
        controller.gradeList = new List<string>();
        for (int i = 0; i <= 12; i++) controller.gradeList.Add("grade " + i);
        Run(6.5f);
        // No grade is shown until somewhere between 6.5 and 6.8 s.
        Assert.Null(text.text);
        Run(0.3f);
        Assert.Equal("grade " + grade, text.text);
    }

    [Fact]
    public void FloatUpMovesAlongItsUp() {
        FloatUp credits = Make<FloatUp>("Credits");
        credits.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        Run(0.2f);
        // Rotated by 90°, the object's up points along -x, so it moves 9 units in 0.2 s.
        Assert.Equal(-9f, credits.transform.position.x, 3);
        Assert.Equal(0f, credits.transform.position.y, 3);
    }

    [Fact]
    public void ReturnToStartLoadsStartSceneAfterTwentySecondsOrOnAKey() {
        AssertLoadsAfter<ReturnToStart>(20, "StartScene");

        Make<ReturnToStart>("Back");
        Engine.Frame(0.1f);
        // A Return press loads the scene within that same frame, without waiting out the timer.
        Input.keysDown.Add(KeyCode.Return);
        Engine.Frame(0.1f);
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
    }
}
