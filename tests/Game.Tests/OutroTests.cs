using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The outro cut-scene after B15: a dialogue moved on by touch, then the map (J29, J30).</summary>
    public class OutroTests : Play
    {
        [Fact]
        public void J29_J30_OutroDialogueGoesOnByTouchThenLoadsTheMap()
        {
            TitleTests.Saved("Ann");
            Load("_OUTRO", 3f);
            Assert.NotNull(Find("Outro_CEO(Clone)"));
            Do("tap Canvas_Dialogue_Touch");
            Engine.Run(3f);
            Assert.Equal("_OUTRO", Application.loadedLevelName);
            Do("tap Canvas_Dialogue_Touch");
            Assert.True(RunUntil(() => Application.loadedLevelName == "_MAP", 4f));
            Assert.Empty(Engine.Errors);
        }
    }
}
