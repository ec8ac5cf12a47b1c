/*
 * Drives the scenes from Program through Scenes.Build and Run, and asserts the scripts' visible
 * results after whole frames of simulated time. Each test starts from the Game scene built in the
 * constructor. It places objects directly with Teleport and presses buttons through Press, then
 * reads components, animator flags and audio state back. Input, SceneManager, the static game
 * manager and Scenes hold state shared across tests, so parallel runs are turned off.
 */
using System.Linq;
using ProBuilder2.Common;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;
using static UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    readonly MovementCharacter walk;
    readonly TakeItem take;
    readonly IAPet pet;

    /// <summary>
    /// xUnit makes a new instance per test, so each test begins with cleared axes and a freshly
    /// loaded Game scene. One frame runs before the lookups, as every scene load in these tests is
    /// followed by one.
    /// </summary>
    public Jobs()
    {
        Input.axes.Clear();
        SceneManager.buildScene = Build;
        SceneManager.LoadScene("Game");
        Run(0.02f);
        walk = FindObjectOfType<MovementCharacter>();
        take = FindObjectOfType<TakeItem>();
        pet = FindObjectOfType<IAPet>();
    }

    /// <summary>
    /// Queues one TakeItem press and runs 0.6 s, long enough for the hint's alpha to settle before
    /// asserting.
    /// </summary>
    static void Press()
    {
        Input.buttonsDown.Add("TakeItem");
        Run(0.6f);
    }

    static void Teleport(Component thing, float x, float z) => thing.transform.position = new(x, 0, z);

    [Fact]
    public void WalkSetsVelocityFacingAnimationAndFootsteps()
    {
        (float, float) Steps() => (walk.audioCement.volume, walk.audioParque.volume);
        walk.haveItem = true;
        walk.ChangeMaxSpeed(2);
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
        // With top speed 2, input (1, 1) gives velocity (2, 0, 2), because each axis is scaled
        // rather than the diagonal normalised; after 1 s, z is about 2.
        Run(1);
        Assert.Equal(new Vector3(2, 0, 2), walk.rb.velocity);
        Assert.Equal(2, walk.transform.position.z, 1);
        Assert.Equal((true, true, (1f, 0f)), (walk.anim.GetBool("Run"), walk.anim.GetBool("Obj"), Steps()));
        walk.ChangeZone(true);
        Run(0.1f);
        Assert.Equal((0f, 1f), Steps());
        Input.axes.Clear();
        Run(0.5f);
        // Once input is released, the model faces 180, running stops and both footstep sources go
        // silent.
        Assert.Equal((180f, false, (0f, 0f)), (walk.model.eulerAngles.y, walk.anim.GetBool("Run"), Steps()));
    }

    [Fact]
    public void ItemIsTakenCarriedAndDropped()
    {
        AudioSource source = take.GetComponent<AudioSource>();
        // At x 2 the player is 1 from the bone at x 3, inside the 1.5 collider radius, so the hint
        // shows fully.
        Teleport(take, 2, 0);
        Run(0.6f);
        Transform item = take.itemTransform;
        Assert.Equal(1, take.info.alpha);
        Press();
        Assert.Equal((take.posItem, Vector3.zero, true, true, take.pick, 0.25f),
            (item.parent, item.localPosition, take.withItem, walk.haveItem, source.playing, take.info.alpha));
        Teleport(take, 4, -5);
        Press();
        // Dropping unparents the bone at the player's spot raised to y 1.5 and plays the drop
        // clip; the hint returns to 1 because the bone is within reach again.
        Assert.Equal((null, new Vector3(4, 1.5f, -5), false, false, take.drop, 1f),
            (item.parent, item.position, take.withItem, walk.haveItem, source.playing, take.info.alpha));
        // At (0, -9) the dropped bone is more than 5 away, so the hint hides and the reference
        // clears.
        Teleport(take, 0, -9);
        Run(0.6f);
        Assert.Equal((0f, null), (take.info.alpha, take.itemTransform));
    }

    [Fact]
    public void WhileCarryingAnotherItemIsIgnoredAndLeavingItKeepsTheHeldOne()
    {
        GameObject carrot = new("Carrot") { tag = "Item" };
        Teleport(carrot.AddComponent<Collider>(), 0, -6);
        Teleport(take, 2, 0);
        Run(0.1f);
        Transform bone = take.itemTransform;
        Press();
        Teleport(take, 0, -5);
        Run(0.1f);
        Teleport(take, 0, -9);
        Run(0.6f);
        // Passing the carrot at (0, -6) neither swaps nor drops the bone, so the reference and the
        // dimmed hint stay.
        Assert.Equal((bone, 0.25f), (take.itemTransform, take.info.alpha));
        Press();
        Assert.Equal(new Vector3(0, 1.5f, -9), bone.position);
    }

    [Fact]
    public void ZoneEventsFireForThePlayerOnly()
    {
        // The pet enters the park first, but only the player's entry and exit change isParque.
        Teleport(pet, 0, 8);
        Run(0.1f);
        Assert.False(walk.isParque);
        Teleport(walk, 0, 8);
        Run(0.1f);
        Assert.True(walk.isParque);
        Teleport(walk, 0, 0);
        Run(0.1f);
        Assert.False(walk.isParque);
    }

    [Fact]
    public void MusicFadesOneTrackInAndTheOthersOut()
    {
        MusicManager music = FindObjectOfType<MusicManager>();
        (float, float, float) Volumes() => (music.musicAnimal.volume, music.musicHumam.volume, music.musicParque.volume);
        // The human track fades to between 0.1 and 0.2 after 0.2 s and is silent by 0.4 s, when
        // the park track is at 0.5.
        music.ChangeParque();
        Run(0.2f);
        Assert.InRange(music.musicHumam.volume, 0.1f, 0.2f);
        Run(0.2f);
        Assert.Equal((0f, 0f, 0.5f), Volumes());
        music.ChangeAnimal();
        Run(0.4f);
        Assert.Equal((0.5f, 0f, 0f), Volumes());
        music.ChangeHuman();
        Run(0.4f);
        Assert.Equal((0f, 0.5f, 0f), Volumes());
    }

    [Fact]
    public void PetFollowsItsTargetAndStopsNearIt()
    {
        // From 8 units away the pet runs, then stops 2.3 to 2.5 short of the player.
        Teleport(pet, 0, -8);
        Run(0.5f);
        Assert.True(pet.anim.GetBool("Run"));
        Run(3);
        Assert.Equal((true, false), (pet.pet.isStopped, pet.anim.GetBool("Run")));
        Assert.InRange(pet.pet.remainingDistance, 2.3f, 2.5f);
        Teleport(walk, 8, -5.5f);
        Run(2);
        Assert.Equal(180, pet.model.eulerAngles.y);
    }

    [Fact]
    public void ReunitedPairRisesFadesAndTheNextPairAppears()
    {
        Owner owner = FindObjectOfType<Owner>();
        // While waiting, the owner's model flips from 0 to 180 between 2.9 s and 5.3 s.
        Run(2.9f);
        Assert.Equal(0, owner.model.eulerAngles.y);
        Run(2.4f);
        Assert.Equal(180, owner.model.eulerAngles.y);
        // Player and pet flank owner 0 at (14, 0). Sending the pet to x 30 for one frame and back
        // makes it enter the owner's trigger anew.
        Teleport(walk, 11, 0);
        Teleport(pet, 18, 0);
        Run(0.5f);
        Vector3 at = pet.transform.position;
        Teleport(pet, 30, 0);
        Run(0.02f);
        pet.transform.position = at;
        Run(0.02f);
        Assert.Equal(new[] { 0 }, GameManager.sGameManager.ownerHappy);
        Assert.Equal((IAPet.FOLLOWING.MASTER, owner.transform, 0f), (pet.following, pet.target, owner.model.eulerAngles.y));
        Run(0.5f);
        Assert.Equal((owner.parejaEncontrada, true, true), (owner.GetComponent<AudioSource>().playing, owner.anim.GetBool("Found"), pet.anim.GetBool("Found")));
        // After 7 more seconds both models have risen to y 5 and faded out while owner 0 still
        // exists; half a second later, pair 1 is active and fading in.
        Run(7);
        Assert.Equal((5f, 5f, 0f, 0f, owner), (owner.model.localPosition.y, pet.model.localPosition.y,
            owner.model.GetComponent<SpriteRenderer>().color.a, pet.model.GetComponent<SpriteRenderer>().color.a, FindObjectOfType<Owner>()));
        Run(0.5f);
        Owner next = FindObjectOfType<Owner>();
        Assert.Equal((1, 1), (next.idOwner, FindObjectOfType<IAPet>().idPet));
        Assert.InRange(next.model.GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
    }

    [Fact]
    public void PetOfAnotherOwnerChangesNothing()
    {
        // Pair 1's pet is placed by owner 0; the ids differ, so no reunion is recorded and the pet
        // keeps following the player.
        GameManager.sGameManager.pairs[1].SetActive(true);
        IAPet stranger = GameManager.sGameManager.pairs[1].transform.GetComponentInChildren<IAPet>();
        Teleport(walk, 11, 0);
        Teleport(stranger, 18, 0);
        Run(2);
        Assert.Empty(GameManager.sGameManager.ownerHappy);
        Assert.Equal((IAPet.FOLLOWING.NOTHING, walk.transform), (stranger.following, stranger.target));
    }

    [Fact]
    public void GalleryRevealsOnlyReunitedOwners()
    {
        // Only id 1 is marked as reunited before the Gallery load, so image 1 gets sprite 1 in
        // white and image 0 stays black.
        GameManager.sGameManager.ownerHappy.Add(1);
        SceneManager.LoadScene("Gallery");
        Run(0.02f);
        IlustracionManager gallery = FindObjectOfType<IlustracionManager>();
        Assert.Equal((Color.black, gallery.ilustracionesSprite[1], Color.white),
            (gallery.ilustrations[0].color, gallery.ilustrations[1].sprite, gallery.ilustrations[1].color));
    }

    [Fact]
    public void MenuReplacesTheScene()
    {
        FindObjectOfType<MenuManager>().ChangeScene("HueCube");
        Run(0.02f);
        Assert.Null(FindObjectOfType<MovementCharacter>());
        Assert.NotNull(FindObjectOfType<HueCube>());
    }

    [Fact]
    public void SpritesSortByDepth()
    {
        SpriteRenderer sprite = walk.model.GetComponent<SpriteRenderer>();
        // The sorting order matches the negated z truncated toward zero: 2.7 gives -2 and -3.5
        // gives 3.
        Teleport(walk, 0, 2.7f);
        Run(0.02f);
        Assert.Equal(-2, sprite.sortingOrder);
        Teleport(walk, 0, -3.5f);
        Run(0.02f);
        Assert.Equal(3, sprite.sortingOrder);
    }

    [Fact]
    public void HueCubeGivesEachCornerItsOwnHue()
    {
        SceneManager.LoadScene("HueCube");
        Run(0.02f);
        pb_Object cube = FindObjectOfType<pb_Object>();
        // Each shared group's first vertex color is its hue, and every index in the group must
        // match it; groups 0, 1 and 4 have fixed expected values.
        Color[] hues = cube.sharedIndices.Select(s => cube.meshColors[s.array[0]]).ToArray();
        Assert.All(cube.sharedIndices, (s, i) => Assert.All(s.array, j => Assert.Equal(hues[i], cube.meshColors[j])));
        Assert.Equal((new Color(1, 0, 0, 1), new Color(1, 0.75f, 0, 1), new Color(0, 1, 1, 1)), (hues[0], hues[1], hues[4]));
    }
}
