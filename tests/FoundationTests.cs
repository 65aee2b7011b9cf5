/*
 * Tests the engine-level pieces the game depends on: language lookup in LocaCodes, recursive
 * activation with GOActivator and the timed StartSequence countdown. Each test builds its own
 * objects on the clean engine that EngineTest sets up.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class FoundationTests : EngineTest
{
    [Fact]
    public void TextsComeInFourLanguagesAndAnUnknownCodeKeepsThePreviousOne()
    {
        LocaCodes.CurrentLanguage = "de";
        Assert.Equal("Weiter", LocaCodes.Get(LocaCodes.BUTTON_CONTINUE));
        LocaCodes.CurrentLanguage = "fr";
        Assert.Equal("ContFr", LocaCodes.Get(LocaCodes.BUTTON_CONTINUE));
        // French has a continue text but an empty first-place headline.
        Assert.Equal("", LocaCodes.Get(LocaCodes.LEVELEND_HEAD_1ST));
        LocaCodes.CurrentLanguage = "hu";
        Assert.Equal("Tovább", LocaCodes.Get(LocaCodes.BUTTON_CONTINUE));
        LocaCodes.CurrentLanguage = "en";
        // An unknown language code is ignored, so English stays current.
        LocaCodes.CurrentLanguage = "es";
        Assert.Equal("en", LocaCodes.currentLanguage);
        Assert.Equal("Congratulations!", LocaCodes.Get(LocaCodes.LEVELEND_HEAD_1ST));
    }

    [Fact]
    public void ATreeSwitchedOffAndOnAgainTellsItsComponentsAndFindFollows()
    {
        GameObject root = Make("root");
        Probe top = root.AddComponent<Probe>();
        Probe leaf = Make<Probe>("leaf", Make("branch", root));
        // AddComponent on an active object already sends one OnEnable.
        Assert.Equal(1, leaf.enables);

        GOActivator.SetActiveRecursively(root, false);
        Assert.Equal(1, top.disables);
        Assert.Equal(1, leaf.disables);
        // Once switched off, the leaf can no longer be found by path.
        Assert.Null(GameObject.Find("root/branch/leaf"));

        GOActivator.SetActiveRecursively(root, true);
        Assert.Equal(2, top.enables);
        Assert.Equal(2, leaf.enables);
        // After switching the tree back on, a partial path that leaves out root also finds the
        // leaf.
        Assert.Same(leaf.gameObject, GameObject.Find("branch/leaf"));
    }

    [Fact]
    public void TheStartSequenceCountsDownAndAgainWhenSwitchedOn()
    {
        GameObject sequence = Make("start_sequence");
        UISprite[] sprites = new UISprite[5];
        EngineHost.Build(() =>
        {
            StartSequence start = sequence.AddComponent<StartSequence>();
            for (int i = 0; i < 5; i++) sprites[i] = Make<UISprite>("sprite_" + i, sequence);
            start.spriteStartSequence1 = sprites[0];
            start.spriteStartSequence2 = sprites[1];
            start.spriteStartSequence3 = sprites[2];
            start.spriteStartSequence4 = sprites[3];
            start.spriteStartSequence5 = sprites[4];
        });
        Assert.True(StartSequence.sequenceRunning);
        Assert.Equal("start_sequence_solo_1", sprites[4].spriteName);

        // At 2.4 s the first sprite shows step 1. At 2.6 s the third sprite shows step 2. At 3.9 s
        // the sequence is still running, and at 4.1 s the fourth sprite shows step 3 and the
        // sequence stops.
        EngineHost.Seconds(2.4f);
        Assert.Equal("start_sequence_solo_1", sprites[0].spriteName);
        EngineHost.Seconds(0.2f);
        Assert.Equal("start_sequence_solo_2", sprites[2].spriteName);
        EngineHost.Seconds(1.3f);
        Assert.True(StartSequence.sequenceRunning);
        EngineHost.Seconds(0.2f);
        Assert.Equal("start_sequence_solo_3", sprites[3].spriteName);
        Assert.False(StartSequence.sequenceRunning);
        Assert.InRange(StartSequence.startTimeStamp, 4f, 4.1f);

        EngineHost.Seconds(1.1f);
        // 1.1 s after the end, the sequence has moved up to y = 1000.
        Assert.Equal(1000f, sequence.transform.localPosition.y, 3);
        sequence.SetActive(false);
        // Switching it off and on again restarts the countdown from y = 0, and it again ends
        // within 4.1 s.
        sequence.SetActive(true);
        Assert.True(StartSequence.sequenceRunning);
        Assert.Equal(0f, sequence.transform.localPosition.y);
        EngineHost.Seconds(4.1f);
        Assert.False(StartSequence.sequenceRunning);
    }
}
