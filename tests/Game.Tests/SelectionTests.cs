using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class SelectionTests : LevelPlay
    {
        readonly ITestOutputHelper o;
        public SelectionTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Explore()
        {
            NewProfile(0, Unlocked.Append("Tower_HR_Manager").Append("Powerup_Special").ToArray());
            Logic.LoadLevel(LevelIDs.A02);
            Engine.Run(4f);
            o.WriteLine(Do("look"));
            foreach (var s in new[]{"Selector_HR_Junior","Selector_Coffee_Express","Selector_Guard","Selector_HR_Manager","Selector_Statue","Selector_Special"})
                o.WriteLine(Do("tap " + s));
            Engine.Run(1f);
            o.WriteLine(Do("look"));
            o.WriteLine(Do("tap Button_Continue"));
            Engine.Run(3f);
            o.WriteLine(Do("look"));
            o.WriteLine(string.Join("\n", Engine.Errors));
        }
    }
}
